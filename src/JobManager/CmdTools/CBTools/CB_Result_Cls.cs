/*
 * Holds one record of the result file read by CBMethodes: the object name, result code, message
 * and path of an XML report, plus file definitions and partially read report data. XmlIsCorrupt
 * lazily reads the report at CBxml_DPNE, once per distinct path. It checks that the report's first
 * and last tags match and copies a fixed set of tag values into CBData_PartialRead_Obj on the way.
 * ToString writes the same four ";"-separated fields that CBResultReadFromFiles reads back.
 */
using System;
using System.IO;

namespace JobManager.CmdTools.CBTools
{
    public class CB_Result_cls
    {
        // No Colon ";" in Names, Values, and str-contents allowed !!
        // --------------------------------------------------------------
        // H_900084_wheel_axial_rear_turning_b_gear_03.prt;blocked
        // C:\temp\H_900084_wheel_axial_rear_turning_b_gear_03.prt
        // "ObjectCLI" & ";" & ResultCode & ";" & ResultMsg & ";" & CBxml_DPNE, 
        //

        public string ObjectCLI { get; set; }
        public string ResultCode { get; set; }
        public string ResultMsg { get; set; }
        public string CBxml_DPNE { get; set; }
        public bool ObjectCLIRefObjFound { get; set; }
        //
        public string CBxml_N { get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CBxml_DPNE); } }
        /// <summary>
        /// Both derived names are recomputed from CBxml_DPNE on every read, so they follow any
        /// change to it.
        /// </summary>
        public string CBxml_NE { get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(CBxml_DPNE); } }
        //
        public JobManager.CmdTools.CheckBox.Data_cls.PLMJobManager_CheckBoxData CBData_PartialRead_Obj { get; set; }
        /// <summary>
        /// Built empty by the constructor together with CBData_PartialRead_Obj, so these are not
        /// null after construction unless replaced through their setters.
        /// </summary>
        public VALSALOR.Tools.JF_FileDef_cls CBxmlArchiv_fd { get; set; }
        public VALSALOR.Tools.JF_FileDef_cls CBxmlSourceFound_fd { get; set; }

        /// <summary>
        /// Created on first parse with an empty path and then reused. Its FileDef.File_DPNE
        /// remembers the last report read and serves as the cache key for CBxml_isCorrupt.
        /// </summary>
        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls CBxml_fp;
        private bool CBxml_isCorrupt = false;

        /// <summary>
        /// Returns the cached flag when CBxml_DPNE_p is the path last read. For a path whose file
        /// does not exist nothing is read, and the previous flag is returned (false if nothing was
        /// read before). Otherwise the path is recorded before reading, so a read or parse failure
        /// stays cached as corrupt for that path.
        /// </summary>
        private bool CBxml_ParseValues_and_Check_ifIsCorrupt(string CBxml_DPNE_p)
        {
            if (CBxml_fp == null)
            {
                CBxml_fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
            }
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = CBxml_fp;
            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("CBxml_ParseValues_and_Check_ifIsCorrupt.:CBxml_DPNE_p:[{0}] ff:[{1}]", CBxml_DPNE_p, File.Exists(CBxml_DPNE_p)), true);
            if ((fp.FileDef.File_DPNE == CBxml_DPNE_p))
            {
                return CBxml_isCorrupt;
            }
            else if (File.Exists(CBxml_DPNE_p))
            {
                fp.FileDef.File_DPNE = CBxml_DPNE_p;
                try
                {
                    fp.FileReadAllText();
                    // Line 1 is taken as the first element after the XML declaration; its tag name
                    // is the text after "<" up to the first space or ">". This throws when the file has
                    // fewer than two lines, and the catch below then marks the report as corrupt.
                    string firstTag = fp.ListOfString[1].Substring(1, fp.ListOfString[1].Length - 1).Split(' ', '>')[0];
                    int lastLineLength = fp.ListOfString[fp.ListOfString.Count - 1].Length;
                    // The last line must be a closing tag with nothing after it. For "<Root
                    // a="1">" the first tag is "Root", and "</Root>" has length 7, so Substring(2,
                    // 4) also gives "Root". A last line shorter than three characters makes
                    // Substring throw, which marks the report corrupt.
                    string lastTag = fp.ListOfString[fp.ListOfString.Count - 1].Substring(2, lastLineLength - 3);
                    bool fTakeOnlyFirstNameFromZip = false;
                    // The report is corrupt when the first and last tags do not match.
                    CBxml_isCorrupt = !firstTag.Equals(lastTag);
                    // The tag comparison above is case-sensitive. The scan covers every line,
                    // including the first, and stops right after the first PartHistory_3.
                    foreach (string line in fp.ListOfString)
                    {
                        if (fTakeOnlyFirstNameFromZip)
                        {
                            break;
                        }
                        String tagName = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenChar(line, "<", ">").ToUpper();
                        // Closing tags are skipped. Names match ignoring case, and a tag seen
                        // twice overwrites the earlier value.
                        if (!tagName.StartsWith("/"))
                        {
                            String tagValue = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenChar(line, ">", "<");
                            var R_CBData = CBData_PartialRead_Obj;
                            string tagNameUpper = tagName.ToUpper();
                            if (tagNameUpper == "PartHistory_1".ToUpper())
                            {
                                R_CBData.CheckBoxData.PartHeader.PartHistory_1 = tagValue;
                            }
                            else if (tagNameUpper == "PartHistory_2".ToUpper())
                            {
                                R_CBData.CheckBoxData.PartHeader.PartHistory_2 = tagValue;
                            }
                            else if (tagNameUpper == "PartHistory_3".ToUpper())
                            {
                                R_CBData.CheckBoxData.PartHeader.PartHistory_3 = tagValue;
                                // Tags after this one are not copied and keep whatever value they
                                // had.
                                fTakeOnlyFirstNameFromZip = true;
                            }
                            else if (tagNameUpper == "CliName".ToUpper())
                            {
                                R_CBData.CheckBoxData.PartHeader.CliName = tagValue;
                            }
                            else if (tagNameUpper == "NXSyslogfilename".ToUpper())
                            {
                                R_CBData.NxData.NXSyslogfilename = tagValue;
                            }
                            else if (tagNameUpper == "NXRelease".ToUpper())
                            {
                                R_CBData.NxData.NXRelease = tagValue;
                            }
                            else if (tagNameUpper == "NXVersion".ToUpper())
                            {
                                R_CBData.NxData.NXVersion = tagValue;
                            }
                            else if (tagNameUpper == "ProgramName".ToUpper())
                            {
                                R_CBData.ProgramData.ProgramName = tagValue;
                            }
                            else if (tagNameUpper == "ProgramRelease".ToUpper())
                            {
                                R_CBData.ProgramData.ProgramRelease = tagValue;
                            }
                            else if (tagNameUpper == "BuildDate".ToUpper())
                            {
                                R_CBData.ProgramData.BuildDate = tagValue;
                            }
                            else if (tagNameUpper == "CustomLicense".ToUpper())
                            {
                                R_CBData.ProgramData.CustomLicense = tagValue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading or parsing marks the report corrupt. Values copied
                    // before the failure stay in CBData_PartialRead_Obj.
                    CBxml_isCorrupt = true;
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, string.Format(VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(VALSALOR.Tools.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, ex, "CBxml_ParseValues")), true);
                }
            }
            return CBxml_isCorrupt;
        }
        private bool isCorrupt = false;
        private string isCorrupt_last = "";

        /// <summary>
        /// Parses only when CBxml_DPNE differs from the last path checked here, so the initial
        /// empty path returns false without reading. The path is remembered even when its file is
        /// missing, so a file created later at that path is not checked until CBxml_DPNE changes.
        /// </summary>
        public bool XmlIsCorrupt
        {
            get
            {
                if ((CBxml_DPNE != isCorrupt_last))
                {
                    isCorrupt = CBxml_ParseValues_and_Check_ifIsCorrupt(CBxml_DPNE);
                    isCorrupt_last = CBxml_DPNE;
                }
                return isCorrupt;
            }
        }

        public CB_Result_cls()
        {
            CBData_PartialRead_Obj = new JobManager.CmdTools.CheckBox.Data_cls.PLMJobManager_CheckBoxData();
            CBxmlArchiv_fd = new VALSALOR.Tools.JF_FileDef_cls();
            CBxmlSourceFound_fd = new VALSALOR.Tools.JF_FileDef_cls();
            ObjectCLI = "";
            ResultCode = "";
            ResultMsg = "";
            CBxml_DPNE = "";
            ObjectCLIRefObjFound = false;

            // Clears again the fields already set above. ResultCode keeps its empty value because
            // ResetToDefaultValues leaves it alone.
            ResetToDefaultValues();
        }

        /// <summary>
        /// Leaves ResultCode, the file definitions, CBData_PartialRead_Obj and the cached
        /// corruption state untouched.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ObjectCLIRefObjFound = false;
            ObjectCLI = "";
            ResultMsg = "";
            CBxml_DPNE = "";
        }

        public string[] cgm_searchFileMask_N
        {
            // Builds a new one-element array on each read: ParsePath_N of the report path with
            // "_*.cgm" appended, the same prefix CBxml_N returns.
            get { return new string[] { VALSALOR.Tools.JF_ToolsFile.ParsePath_N(CBxml_DPNE) + @"_*.cgm" }; }
        }


        // ; can not be used
        public string ToString()
        {
            // Gives the four fields in the order CBResultReadFromFiles expects, so a ";" inside
            // any value would shift the fields when the line is read back. This method hides
            // object.ToString rather than overriding it, so it runs only through a
            // CB_Result_cls-typed reference.
            return ObjectCLI + ";" + ResultCode + ";" + ResultMsg + ";" + CBxml_DPNE;

        }
    }
}
