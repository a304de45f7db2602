/*
 * Describes the files of one job: the script inside and outside the archive, the object list
 * packets with their names, paths and texts, flags for which generated files go into the archive,
 * custom files, and the path of the result archive. Setting the server script path also updates a
 * status that records whether that script is in use and whether its file exists.
 * JobCustomFileDef_cls derives a file name from a prefix and an extension when no name is set, and
 * reports whether it has enough data to be written.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class JobFile_cls
    {
        // ************ Job *****************
        // Job Archiv (JobData1.zip)
        string JobDestRootDir_DP_lp;

        // Scriptdatei in Zip
        public string JobScriptZip_PPNE;
        // Scriptdatei außerhalb von Zip
        public string JobScript_DPNE;

        // ObjectPacket in der Zip
        public string JobObjectsPacket_NE;
        public string JobObjectsPacket_DPNE;
        // Text des Objects
        public string JobObjectsPacket_TEXT;
        private bool _JobAddFile_ObjectsList_txt; // Datei In Zip hinzufügen: "JobData1_ObjectsList.txt"
        private bool _JobAddFile_ObjectsListAllDetails_txt; // Datei In Zip hinzufügen: "JobData1_ObjectsListAllDetails.txt"
        private bool _JobAddFile_JobData1ToProcess_xml;


        // ObjectPacket mit allen Details
        public string JobObjectsPacketAllDetails_NE;
        public string JobObjectsPacketAllDetails_DPNE;
        public string JobObjectsPacketAllDetails_TEXT;


        // Dateien für Download im die Zip hinzufügen (liegt im Temp-Ordner des Jobs)
        public List<JobCustomFileDef_cls> JobCustomFiles;


        // vom Rückgabe archiv in eine Datei entpacken: "JobMgrClientJobResultData1.zip"
        public string JobAllFiles_AsSingleCompressedArchiv_DPNE;

        /// <summary>
        /// The order matters: JobCustomFiles must exist before ResetToDefaultValue calls Clear on
        /// it, and the backing script path starts as "" so that the setter has a value to compare
        /// against.
        /// </summary>
        public JobFile_cls()
        {
            JobAddFile_ObjectsList_txt = true;
            JobAddFile_ObjectsListAllDetails_txt = true;
            JobAddFile_JobData1ToProcess_xml = true;

            JobCustomFiles = new List<JobCustomFileDef_cls>();

            JobServerScript_DPNE_lp = "";

            ResetToDefaultValue();
        }

        /// <summary>
        /// JobScript_DPNE, JobDestRootDir_DP and JobServerScriptParameters are not touched here and
        /// keep their values.
        /// </summary>
        public void ResetToDefaultValue()
        {
            JobScriptZip_PPNE = "";

            // Goes through the property setter, whose empty-string branch sets JobServerScript_use
            // to ScriptNotInUse.
            JobServerScript_DPNE = "";

            JobObjectsPacket_NE = "";
            JobObjectsPacket_DPNE = "";
            JobObjectsPacket_TEXT = "";

            JobObjectsPacketAllDetails_NE = "";
            JobObjectsPacketAllDetails_DPNE = "";
            JobObjectsPacketAllDetails_TEXT = "";

            JobAllFiles_AsSingleCompressedArchiv_DPNE = "";

            JobAddFile_ObjectsList_txt = true;
            JobAddFile_ObjectsListAllDetails_txt = true;
            JobAddFile_JobData1ToProcess_xml = true;

            JobCustomFiles.Clear();
        }



        // ***** Job *****

        public string JobDestRootDir_DP
        {
            get { return JobDestRootDir_DP_lp; }
            set { JobDestRootDir_DP_lp = value; }
        }


        public bool JobAddFile_ObjectsList_txt
        {
            get { return _JobAddFile_ObjectsList_txt; }
            set { _JobAddFile_ObjectsList_txt = value; }
        }

        public bool JobAddFile_ObjectsListAllDetails_txt
        {
            get { return _JobAddFile_ObjectsListAllDetails_txt; }
            set { _JobAddFile_ObjectsListAllDetails_txt = value; }
        }


        /// <summary>
        /// Derived, with no backing field: true when at least one of the two object list files is
        /// added.
        /// </summary>
        public bool JobAddFile_ObjectsProcessData_xml
        {
            get { return JobAddFile_ObjectsList_txt || JobAddFile_ObjectsListAllDetails_txt; }
        }


        public bool JobAddFile_JobData1ToProcess_xml
        {
            get { return _JobAddFile_JobData1ToProcess_xml; }

            set { _JobAddFile_JobData1ToProcess_xml = value; }
        }




        private string _JobServerScriptParameters;

        public string JobServerScriptParameters
        {
            get { return _JobServerScriptParameters; }

            set { _JobServerScriptParameters = value; }
        }


        string JobServerScript_DPNE_lp;

        public string JobServerScript_DPNE
        {
            get { return JobServerScript_DPNE_lp; }
            set
            {
                // vbTextCompare makes both comparisons case-insensitive.
                if (Strings.StrComp(value, "", Constants.vbTextCompare) == 0)
                {
                    JobServerScript_use = ScriptInUse_enum.ScriptNotInUse;
                }
                else if (Strings.StrComp(value, JobServerScript_DPNE_lp, Constants.vbTextCompare) != 0)
                {
                    if (File.Exists(value))
                    {
                        JobServerScript_use = ScriptInUse_enum.ScriptFileOkFound;
                    }
                    else
                    {
                        JobServerScript_use = ScriptInUse_enum.ScriptFileErrNotFound;
                    }
                }

                // The value is stored in every branch, including an unchanged path or a missing
                // file.
                JobServerScript_DPNE_lp = value;
            }
        }


        // ***** Job *****

        // Skript von Client dem Server bekannt machen
        private ScriptInUse_enum _JobServerScript_use;

        public ScriptInUse_enum JobServerScript_use
        {
            get { return _JobServerScript_use; }
            set { _JobServerScript_use = value; }
        }






        public enum ScriptInUse_enum
        {
            ScriptNotInUse,
            ScriptFileOkFound,
            ScriptFileErrNotFound
        }



        /// <summary>
        /// One extra file for the job archive. It holds the file's name parts and its text content.
        /// </summary>
        public class JobCustomFileDef_cls
        {
            public string PreFixName;
            public string File_E;
            public string File_PPNE;
            public string File_TEXT;


            private string File_NE_lp;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="PreFixNameIn"></param>
            public JobCustomFileDef_cls(string PreFixNameIn, string File_E_In)
            {
                // Clears all fields first, so File_NE starts empty and the getter falls back to
                // PreFixName + File_E.
                ResetToDefaultValues();
                PreFixName = PreFixNameIn;
                File_E = File_E_In;
            }



            public void ResetToDefaultValues()
            {
                File_E = "";
                File_NE = "";
                File_PPNE = "";
                File_TEXT = "";
                PreFixName = "";
            }


            public string File_NE
            {
                get
                {
                    // An explicitly set name wins. Otherwise, for example, prefix "Job_" and
                    // extension ".log" give "Job_.log".
                    if (Strings.StrComp(File_NE_lp, "", Constants.vbTextCompare) != 0)
                    {
                        return File_NE_lp;
                    }
                    else
                    {
                        return PreFixName + File_E;
                    }
                }
                set { File_NE_lp = value; }
            }

            public bool DoWriteFile
            {
                // True only when the prefix, the effective name from File_NE and the text are all
                // non-empty, each compared ignoring case.
                get { return Strings.StrComp(PreFixName, "", Constants.vbTextCompare) != 0 && Strings.StrComp(File_NE, "", Constants.vbTextCompare) != 0 && Strings.StrComp(File_TEXT, "", Constants.vbTextCompare) != 0; }
            }
        }
    }
}
