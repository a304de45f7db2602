/*
 * Deletes files selected by rules read from an XML settings file. Run checks the settings path
 * from the command-line arguments: with no path it only sets an error, with a missing file it
 * writes a template holding one rule and stops, and with an existing file it deserializes
 * FileCleanSelector_cls and calls FilesClean. FilesClean first gathers every file matched by Keep
 * rules, then for each Delete rule deletes the files FilesFind returns that are not in that set.
 * FilesFind resolves a rule's root directory, searches it recursively for each mask and applies an
 * optional size limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools.SystemTools_2017_07
{
    public class CleanJobFiles_cls
    {

        private CLAs_cls CLAs_Obj;
        /// <summary>
        /// Starts as an empty selector from the constructor; Run either replaces it with the
        /// settings file content or fills it with the template rule.
        /// </summary>
        private FileCleanSelector_cls FileCleanSelector_Obj;

        #region FileCleanSelector_XML-Definition

        /// <summary>
        /// One rule: a root directory, ';'-separated file masks, an optional size limit and the
        /// action for matches. The nested classes are serialized to and from the settings XML.
        /// </summary>
        [TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
        [Serializable()]
        public class FileIdentification_cls
        {
            /// <summary>
            /// Only Delete removes files. Keep protects its matches from every Delete rule, and
            /// Move is reported as unsupported and skipped.
            /// </summary>
            public enum FiActions_Enum
            {
                FiAc01_Delete = 1,
                FiAc02_Move = 2,
                FiAc03_Keep = 4

            }
            /// <summary>
            /// The masks stay null here, which FilesFind treats as no masks at all.
            /// </summary>
            public FileIdentification_cls()
            {
                SizeGreaterThenByte = null;
                ResetToDefaultValues();
            }
            public void ResetToDefaultValues()
            {
                // #JobRoot_DP# is replaced in FilesFind, and Path.GetFullPath resolves the
                // trailing '..' there; for example, C:\Jobs\J1\.. becomes C:\Jobs.
                DirRoot = "#JobRoot_DP#\\..";
                SizeGreaterThenByte = null;
                FiAction = FiActions_Enum.FiAc01_Delete;
            }
            public FiActions_Enum FiAction
            {
                get{ return _FiAction; }
                set{ _FiAction = value; }
            }
            private FiActions_Enum _FiAction;
            public string DirRoot
            {
                get { return _DirRoot; }
                set { _DirRoot = value; }
            }
            private string _DirRoot;
            public string fileNE_SearchMasks
            {
                get { return _fileNE_SearchMasks; }
                set { _fileNE_SearchMasks = value; }
            }
            private string _fileNE_SearchMasks;
            /// <summary>
            /// Null means no size condition. Otherwise a file must be strictly larger, so with
            /// 10000 a file of exactly 10000 bytes is not selected.
            /// </summary>
            public Nullable<long> SizeGreaterThenByte
            {
                get { return _SizeGreaterThenByte; }
                set{ _SizeGreaterThenByte = value; }
            }
            private Nullable<long> _SizeGreaterThenByte;

            /// <summary>
            /// Serves as the rule text in result and error messages, for example "FiAc01_Delete
            /// Dir:#JobRoot_DP#\.. SearchMask:*.syslog Cond:SizeGt:10000 byte"; a null size prints
            /// as empty text.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} Dir:{1} SearchMask:{2} Cond:SizeGt:{3} byte",
                    this.FiAction.ToString(), DirRoot, this.fileNE_SearchMasks, this.SizeGreaterThenByte);              
            }
        }
        /// <summary>
        /// The constructor sets an empty list, so rules can be added directly.
        /// </summary>
        public class FileIdentifications_cls
        {
            public FileIdentifications_cls()
            {
                fileSearchMasks = new System.Collections.Generic.List<FileIdentification_cls>();
            }

            public System.Collections.Generic.List<FileIdentification_cls> fileSearchMasks
            {
                get { return this._fileSearchMasks; }
                set { this._fileSearchMasks = value; }
            }
            private System.Collections.Generic.List<FileIdentification_cls> _fileSearchMasks; 
        }
        /// <summary>
        /// Root object written to and read from the settings XML.
        /// </summary>
        public class FileCleanSelector_cls
        {
            public FileCleanSelector_cls()
            {
                FileIdentifications = new FileIdentifications_cls();
            }

            public FileIdentifications_cls FileIdentifications
            {
                get { return _FileIdentifications; }
                set { _FileIdentifications = value; }
            }
            private FileIdentifications_cls _FileIdentifications;

        }
        #endregion

        #region Constructors

        public CleanJobFiles_cls(ref CLAs_cls CLAs_Obj_p)
        {
            FileCleanSelector_Obj = new FileCleanSelector_cls();
            this.CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        #endregion constructors

        #region Initialization

        public void ResetToDefaultValues()
        {
            
        }
        /// <summary>
        /// Adds a sample rule to the current selector: delete *.syslog files larger than 10000
        /// bytes under the default root. Run calls this only when the settings file is missing,
        /// just before writing the selector out as the template.
        /// </summary>
        public void TemplateCreate()
        { 
            var x = this.FileCleanSelector_Obj;
            var y = new FileIdentification_cls();

            var xList = x.FileIdentifications.fileSearchMasks;
            var xSearchMask = new FileIdentification_cls() ;
            xSearchMask.fileNE_SearchMasks = "*.syslog";
            xSearchMask.FiAction = FileIdentification_cls.FiActions_Enum.FiAc01_Delete;
            xSearchMask.SizeGreaterThenByte = 10000;
            xList.Add(xSearchMask);
        }
        
        #endregion

        #region Execution

        /// <summary>
        /// Ausführung der Sub-Action CleanJobFiles.
        /// </summary>
        /// <param name="Return_Obj_pr">Rückgabe wird per Ref gereicht</param>
        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            try
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "",
                    this.CLAs_Obj.CleanJobSettings_DPNE);


                // Empty path: only an error is set, and nothing is read or deleted.
                if (string.IsNullOrEmpty(this.CLAs_Obj.CleanJobSettings_DPNE))
                {
                    Return_Obj_pr.ErrMsg = "ERR -CleanJobDef_xml_DPNE = ''";
                }
                else if (File.Exists(this.CLAs_Obj.CleanJobSettings_DPNE) == false)
                {
                    // Missing file: an error is set, then the template is built, its directory is
                    // created and the template is written, so the next run finds a file. No files
                    // are cleaned in this run.
                    Return_Obj_pr.ErrMsg = string.Format("ERR:fnf:{0} ", this.CLAs_Obj.CleanJobSettings_DPNE);
                    this.TemplateCreate();
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(
                        this.CLAs_Obj.CleanJobSettings_DPNE));
                    Return_Obj_pr.ResultMsgAdd(string.Format("Autocreate Template:{0}",
                        this.CLAs_Obj.CleanJobSettings_DPNE), "\r\n");
                    Controller.Tools.ObjectSerialization.WriteToXML_DPNE(this.FileCleanSelector_Obj, this.CLAs_Obj.CleanJobSettings_DPNE);
                }
                else
                {
                   
                    // An existing file replaces the in-memory selector completely before cleaning.
                    this.FileCleanSelector_Obj =
                       Controller.Tools.ObjectSerialization.ReadFromXML_DPNE<FileCleanSelector_cls>(this.CLAs_Obj.CleanJobSettings_DPNE);
                    this.FilesClean(ref Return_Obj_pr);
                }




            }

            catch (Exception ex)
            {
                // Any exception, including ones from deserializing or deleting, is stored on the
                // return object instead of being thrown; files deleted before it stay deleted.
                Return_Obj_pr.Ex = ex;
            }
            // Returns the same object that was passed in by reference.
            return Return_Obj_pr;
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Sucht die Dateien jeder FileIdentification (Suchmasken durch ';' getrennt, unter DirRoot samt Unterverzeichnissen,
        /// größer als SizeGreaterThenByte, wo gesetzt) und führt ihre FiAction aus. Dateien einer Keep-Identifikation bleiben.
        /// </summary>
        private void FilesClean(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            var FileIds_l = this.FileCleanSelector_Obj.FileIdentifications.fileSearchMasks;
            // Protection works by exact full-path strings under the default case-sensitive
            // comparer, so it applies when the Keep rule's root resolves to the same spelling as
            // the Delete rule's root.
            var Keep_l = new HashSet<string>();
            // Keep rules are collected before any Delete rule runs, so a Keep rule protects files
            // wherever it stands in the list.
            foreach (FileIdentification_cls FileId_l in FileIds_l.FindAll(f => f.FiAction == FileIdentification_cls.FiActions_Enum.FiAc03_Keep))
            {
                Keep_l.UnionWith(this.FilesFind(FileId_l));
            }
            foreach (FileIdentification_cls FileId_l in FileIds_l)
            {
                if (FileId_l.FiAction == FileIdentification_cls.FiActions_Enum.FiAc02_Move)
                {
                    // A Move rule sets the error and then falls through to the skip below, like
                    // any other non-Delete rule.
                    Return_Obj_pr.ErrMsg = string.Format("ERR:{0}: the action Move is not supported", FileId_l);
                }
                if (FileId_l.FiAction != FileIdentification_cls.FiActions_Enum.FiAc01_Delete)
                {
                    continue;
                }
                // Counts deletions for each rule; for example, 5 matches with 2 in the keep set
                // give "3 files deleted" in the message.
                int Count_l = 0;
                foreach (string File_DPNE_l in this.FilesFind(FileId_l))
                {
                    if (Keep_l.Contains(File_DPNE_l))
                    {
                        continue;
                    }
                    Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.Verbose, "Delete:" + File_DPNE_l);
                    // An exception here leaves FilesClean, so the remaining rules are not
                    // processed.
                    File.Delete(File_DPNE_l);
                    Count_l++;
                }
                Return_Obj_pr.ResultMsgAdd(string.Format("{0}: {1} files deleted", FileId_l, Count_l));
            }
        }

        private List<string> FilesFind(FileIdentification_cls FileId_p)
        {
            var Files_l = new List<string>();
            // The root token is replaced by the job root from the arguments' globals, and the path
            // is made absolute.
            string DirRoot_DP_l = Path.GetFullPath(FileId_p.DirRoot.Replace("#JobRoot_DP#", this.CLAs_Obj.Globals.JobRoot_DP));
            if (!Directory.Exists(DirRoot_DP_l))
            {
                // A missing root directory yields no files rather than an error.
                return Files_l;
            }
            // Masks are split on ';', empty pieces are dropped and each piece is trimmed, so
            // "*.syslog; *.tmp" gives two searches and a null mask string gives none. A file
            // matching two masks is listed twice.
            foreach (string Mask_l in (FileId_p.fileNE_SearchMasks ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // SearchOption.AllDirectories includes every subdirectory below the root.
                foreach (string File_DPNE_l in Directory.GetFiles(DirRoot_DP_l, Mask_l.Trim(), SearchOption.AllDirectories))
                {
                    if (FileId_p.SizeGreaterThenByte == null || new FileInfo(File_DPNE_l).Length > FileId_p.SizeGreaterThenByte)
                    {
                        Files_l.Add(File_DPNE_l);
                    }
                }
            }
            return Files_l;
        }

        #endregion Implementation
    }

}
