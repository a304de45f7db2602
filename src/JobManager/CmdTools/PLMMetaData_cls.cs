/*
 * Loads the metadata for one part file from a matching XML file and exposes its attributes as
 * public fields, with the outcome recorded in Result. The constructor stores the source path and
 * CLAs_Obj and then calls ReadMetaData. ReadMetaData first reads SourceMetadata_fd, whose getter
 * runs GetMetaDataSource. That call locates the XML file and, as side effects, sets isAfPart and
 * TempRevision, which ReadMetaData relies on afterwards. The static helpers are separate from this
 * flow: getRevision turns numeric revisions into letters, and ReadExcel builds the
 * code-to-material map that ReadMetaData takes as Materials_p.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Infragistics.Documents.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
    /// <summary>
    /// Errors are not thrown out of the constructor; callers must check Result.ResultBol and
    /// Result.ResultCodeAsString after construction.
    /// </summary>
    public class PLMMetaData_cls
    {
        public string Filename;
        public string OldPartNumber;
        public string Name;
        public string Description;
        public string Revision;
        public string ModifiedBy;
        public string ModifiedOn;
        public string Material;
        public string Rohteil;
        public string DenomIng;
        public string Surface;
        public string WaermeBeh;
        /// <summary>
        /// Written only by GetMetaDataSource in NxFileImport mode. It holds the raw PROI_REVISION
        /// text of the chosen file, such as "03", and is "00" if no file carried a higher number.
        /// </summary>
        private string TempRevision;
        public string Location;
        public string TcName;
        /// <summary>
        /// Set to true by GetMetaDataSource when the source name matches the _af pattern; nothing
        /// in this class sets it back to false. It decides whether TcName comes from renameAfParts
        /// or from CreateCustomPartName.
        /// </summary>
        public bool isAfPart;
        /// <summary>
        /// Result codes used here are "01" with ResultMsg "fnf" when the metadata file does not
        /// exist, and "02" with ResultMsg "ERR" when reading or mapping it threw.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Result = new VALSALOR.Tools.JF_Return_cls();
        private JobManager.CmdTools.NxDataProcessing_2013_09.CLAs_cls CLAs_Obj;
        private VALSALOR.Tools.JF_FileDef_cls SourceObject_fd_lp = new VALSALOR.Tools.JF_FileDef_cls();
        private VALSALOR.Tools.JF_FileDef_cls SourceMetadata_fd_lp = new VALSALOR.Tools.JF_FileDef_cls();
        /// <summary>
        /// Cache key for SourceMetadata_fd: it holds the source path for which the metadata
        /// location was last resolved.
        /// </summary>
        private VALSALOR.Tools.JF_FileDef_cls LastSourceObject_fd_lp = new VALSALOR.Tools.JF_FileDef_cls();

        /// <summary>
        /// Assigning a new object does not reread metadata. Only the next SourceMetadata_fd read
        /// notices a changed File_DPNE and resolves the location again.
        /// </summary>
        public VALSALOR.Tools.JF_FileDef_cls SourceObject_fd
        {
            get
            {
                return SourceObject_fd_lp;
            }
            set
            {
                SourceObject_fd_lp = value;
            }
        }

        public VALSALOR.Tools.JF_FileDef_cls SourceMetadata_fd
        {
            get
            {
                // GetMetaDataSource searches the disk and can change isAfPart and TempRevision, so
                // it runs only when the source path differs from the one last resolved. Repeated
                // reads reuse the stored location.
                if (Operators.CompareString(LastSourceObject_fd_lp.File_DPNE, SourceObject_fd.File_DPNE, false) != 0)
                {
                    SourceMetadata_fd_lp.File_DPNE = GetMetaDataSource(SourceObject_fd);
                    LastSourceObject_fd_lp.File_DPNE = SourceObject_fd.File_DPNE;
                }
                return SourceMetadata_fd_lp;
            }
        }

        /// <summary>
        /// Source_DPNE_p is passed by ref but is only read here. CLAs_Obj must be assigned before
        /// ReadMetaData, because GetMetaDataSource and the naming helpers read its SubAction,
        /// MetaDataSource_DP and TC_PartName.
        /// </summary>
        public PLMMetaData_cls(ref string Source_DPNE_p, System.Collections.Generic.Dictionary<string, string> Materials_p, NxDataProcessing_2013_09.CLAs_cls CLA_Obj_p)
        {
            SourceObject_fd.File_DPNE = Source_DPNE_p;
            CLAs_Obj = CLA_Obj_p;
            ReadMetaData(Materials_p);
        }

        private void ReadMetaData(System.Collections.Generic.Dictionary<string, string> Materials_p)
        {
            // Reading this property triggers the location lookup, so isAfPart and TempRevision are
            // valid only after this line.
            if (SourceMetadata_fd.File_Exists)
            {
                try
                {
                    var Parser = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(SourceMetadata_fd.File_DPNE);
                    Parser.FileReadAllText();

                    int i = 0;

                    // Before deserializing, each line holding a Name or Filename attribute is
                    // cleaned. A token between '<' and '>' is looked for inside the attribute
                    // value, and every "<token>" in that line is then removed, so the value
                    // reaches the deserializer as plain text.
                    for (i = 0; i <= Parser.ListOfString.Count - 1; i++)
                    {
                        if (Parser.ListOfString[i].Contains("<attribute name=\"Name\">"))
                        {
                            var ValToReplace = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenChar(VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(Parser.ListOfString[i], "<attribute name=\"Name\">", "</attribute>", true, 0, ""), "<", ">", true, 0);
                            Parser.ListOfString[i] = Parser.ListOfString[i].Replace("<" + ValToReplace + ">", "");
                        }
                        if (Parser.ListOfString[i].Contains("<attribute name=\"Filename\">"))
                        {
                            var ValToReplace = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenChar(VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(Parser.ListOfString[i], "<attribute name=\"Filename\">", "</attribute>", true, 0, ""), "<", ">", true, 0);
                            Parser.ListOfString[i] = Parser.ListOfString[i].Replace("<" + ValToReplace + ">", "");
                        }
                    }

                    // From here on, each Find that matches no attribute returns null, and .Text
                    // then throws into the outer catch with code "02". Only DENOM has its own try,
                    // which falls back to an empty Description.
                    var MetaDataObject = VALSALOR.Tools.JF_Tools.ObjectFromXml<NxDataProcessing_2013_09.StepToNxXmlModel>(Parser.ListOfString_TextString);
                    Filename = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "Filename", false) == 0)).Text;
                    OldPartNumber = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "CODE", false) == 0)).Text;
                    try
                    {
                        Description = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "DENOM", false) == 0)).Text;
                        // Double quotes are stripped from the description, for example "Bracket
                        // \"A\"" becomes "Bracket A".
                        if (Description.Contains("\""))
                        {
                            Description = Description.Replace("\"", "");
                        }
                    }
                    catch (Exception ex)
                    {
                        Description = "";
                    }

                    // The non-short-circuit | evaluates both sides. A null MAT text or a missing
                    // materials map gives an empty Material; an absent MAT attribute still throws
                    // before the test.
                    if (MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "MAT", false) == 0)).Text == null | Materials_p == null)
                    {
                        Material = "";
                    }
                    else
                    {
                        try
                        {
                            // A MAT code that is not in the map raises KeyNotFoundException, which
                            // is caught below and leaves Material empty.
                            Material = Materials_p[MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "MAT", false) == 0)).Text];
                        }
                        catch (Exception ex)
                        {
                            Material = "";
                        }
                    }
                    // In NxFileImport mode the revision comes from the file search, the highest
                    // PROI_REVISION among the candidates, rather than from the deserialized file
                    // itself.
                    if (Operators.CompareString(CLAs_Obj.SubAction, "NxFileImport", false) == 0)
                    {
                        Revision = getRevision(TempRevision);
                    }
                    else
                    {
                        Revision = getRevision(MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "PROI_REVISION", false) == 0)).Text);
                    }
                    ModifiedBy = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "MODIFICADO_POR", false) == 0)).Text;
                    ModifiedOn = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "MODIFICADO_EL", false) == 0)).Text;
                    Location = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "PROI_LOCATION", false) == 0)).Text;
                    Name = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "Name", false) == 0)).Text;
                    DenomIng = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "DENOM_ING", false) == 0)).Text;
                    // Surface only records whether ACABADO_SUPERFICIAL has any text, giving
                    // "Pintado" or an empty string; the attribute's own value is not kept.
                    if (MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "ACABADO_SUPERFICIAL", false) == 0)).Text != string.Empty && MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "ACABADO_SUPERFICIAL", false) == 0)).Text != null)
                    {
                        Surface = "Pintado";
                    }
                    else
                    {
                        Surface = "";
                    }
                    Rohteil = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "MODELO", false) == 0)).Text;
                    WaermeBeh = MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "TRATAMIENTO_TERMICO", false) == 0)).Text;
                    // Keeps the first 20 characters. Substring throws for shorter or null text,
                    // and the empty catch then leaves WaermeBeh as read: a 25-character value
                    // becomes 20 characters, while a 12-character value is unchanged.
                    try
                    {
                        var ReplaceCharsWaermeBeh = WaermeBeh.Substring(0, 20);
                        WaermeBeh = ReplaceCharsWaermeBeh;
                    }
                    catch (Exception ex)
                    {
                    }

                    // isAfPart was set by GetMetaDataSource when SourceMetadata_fd was first read
                    // above.
                    if (isAfPart)
                    {
                        TcName = renameAfParts(SourceObject_fd.File_DPNE);
                    }
                    else
                    {
                        TcName = CreateCustomPartName(MetaDataObject.StepToNxAttributes.attribute.Find((x => Operators.CompareString(x.Name, "Name", false) == 0)).Text);
                    }

                    // Reached only when every attribute lookup above succeeded.
                    Result.ResultBol = true;
                    Result.ResultMsg = "Ok";
                }
                catch (Exception Exc)
                {
                    Result.ResultCodeAsString = "02";
                    Result.ErrMsg = Exc.Message;
                    Result.Ex = Exc;
                    Result.ResultBol = false;
                    Result.ResultMsg = "ERR";
                    // The exception is printed here as well as stored in Result.
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Error creating Metadata", Exc, true);
                }
            }
            else
            {
                // No exception is raised when the metadata is missing, and every attribute field
                // stays unassigned.
                Result.ResultCodeAsString = "01";
                Result.ErrMsg = "MetaData not Found";
                Result.ResultBol = false;
                Result.ResultMsg = "fnf";
            }
        }

        /// <summary>
        /// Builds the part name from the CLAs_Obj.TC_PartName template. With "PRJ_#filename#" and
        /// the name "abc" it returns "PRJ_ABC". With an empty template it returns "ABC". Any other
        /// template is returned unchanged.
        /// </summary>
        private string CreateCustomPartName(string MetaDataName_p)
        {
            string TC_PartName = CLAs_Obj.TC_PartName;
            if (TC_PartName.ToLower().Contains("#filename#"))
            {
                // The test is case-insensitive but Replace matches only the exact lowercase
                // "#filename#". The metadata name is upper-cased here, while renameAfParts inserts
                // it unchanged.
                TC_PartName = TC_PartName.Replace("#filename#", MetaDataName_p.ToUpper());
            }
            string TC_PartName_Tmp = null;
            if (Operators.CompareString(TC_PartName, "", false) == 0)
            {
                TC_PartName_Tmp = MetaDataName_p.ToUpper();
            }
            else
            {
                TC_PartName_Tmp = TC_PartName;
            }

            return TC_PartName_Tmp;
        }

        /// <summary>
        /// Example: for "abc_af3.prt", objectName is "abc" and afObjectName is "af3". The result is
        /// objectName_af3_ followed by ParsePath_PTop of the path, with objectName replaced by the
        /// placeholder-expanded template when one is configured.
        /// </summary>
        public string renameAfParts(string partname_DPNE)
        {
            string fileName = VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(partname_DPNE);
            // Takes the text before the first underscore, so "abc_def_af3.prt" gives "abc".
            string objectName = fileName.Split('_')[0];
            int i = fileName.ToLower().IndexOf("_af");
            // The name must contain "_af" and a later ".prt", compared case-insensitively.
            // Otherwise a negative start or length makes Substring throw; from ReadMetaData that
            // becomes result code "02".
            string afObjectName = fileName.Substring(i + 1, fileName.ToLower().IndexOf(".prt", i + 1) - i - 1);

            string TC_PartName = CLAs_Obj.TC_PartName;
            string newName = null;
            if (TC_PartName.ToLower().Contains("#filename#"))
            {
                TC_PartName = TC_PartName.Replace("#filename#", objectName);
                newName = TC_PartName + "_" + afObjectName + "_" + VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(partname_DPNE);
            }
            else
            {
                // Without a placeholder, a non-empty TC_PartName template plays no part in the
                // name.
                newName = objectName + "_" + afObjectName + "_" + VALSALOR.Tools.JF_ToolsFile.ParsePath_PTop(partname_DPNE);
            }

            return newName;
        }

        /// <summary>
        /// Decides where the XML lives and, as side effects, sets isAfPart and, in NxFileImport
        /// mode, TempRevision.
        /// </summary>
        private string GetMetaDataSource(VALSALOR.Tools.JF_FileDef_cls SourceObject_fd_p)
        {
            string MetaDataName = SourceObject_fd_p.File_NE;
            // ParsePath_N is applied at least once and repeated until ParsePath_E reports no
            // remaining extension for the result.
            do
                MetaDataName = VALSALOR.Tools.JF_ToolsFile.ParsePath_N(MetaDataName);
            while (!(VALSALOR.Tools.JF_ToolsFile.ParsePath_E(MetaDataName) == ""));

            // This pattern is unanchored, so "_af" followed by one or more digits anywhere after
            // the first character marks an _af part, for example "abc_af12".
            Regex pattern = new Regex(@".+_af(\d)+.?");
            Match matchName = pattern.Match(MetaDataName.ToLower());
            // The lazy objectName group stops at the first "_afN", "_prt" or "_cyretix", and
            // everything from there on is dropped. For example, "abc_af12" and "abc_prt_x" both
            // yield "abc".
            Regex exp = new Regex(@"^(?<objectName>.*?)((_af\d+|_prt|_cyretix).*)?$");
            Match matchObjectName = exp.Match(MetaDataName.ToLower());

            if (matchName.Success)
            {
                isAfPart = true;
            }

            // .NET numbers unnamed groups before named ones. Groups 1 and 2 are the optional
            // suffix groups, so index 3 is objectName. The name is lower-cased at this point.
            MetaDataName = matchObjectName.Groups[3].Value;
            string MetaDataName_tmp = MetaDataName + ".xml";
            string MetaDataSource = "";

            // In NxFileImport mode the XML may sit anywhere under MetaDataSource_DP, so every file
            // with this name is searched and compared by revision. Otherwise it is expected beside
            // the source file.
            if (Operators.CompareString(CLAs_Obj.SubAction, "NxFileImport", false) == 0)
            {
                double max = 0;

                // If no file is found, MetaDataSource stays empty and TempRevision keeps "00",
                // which getRevision maps to "0".
                TempRevision = "00";

                var fileListTmp = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(CLAs_Obj.MetaDataSource_DP, MetaDataName_tmp, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
                if (fileListTmp != null && fileListTmp.Count > 0)
                {
                    // The first hit is the default. It is replaced only by a file with a strictly
                    // higher revision, so among equal revisions the earliest listed file is kept.
                    MetaDataSource = fileListTmp[0];
                    foreach (var filepath in fileListTmp)
                    {
                        // Each candidate is read in full only to pull out its PROI_REVISION text.
                        string strRevision = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(System.IO.File.ReadAllText(filepath), "<attribute name=\"PROI_REVISION\">", "</attribute>", true, 0, "");
                        int maxTmp = 0;
                        // Text that is not an integer parses as 0, so such a file never replaces
                        // the first hit.
                        int.TryParse(strRevision, out maxTmp);
                        if (max < maxTmp)
                        {
                            max = maxTmp;
                            TempRevision = strRevision;
                            MetaDataSource = filepath;
                        }
                    }

                }
            }
            else
            {
                MetaDataSource = Path.Combine(SourceObject_fd.File_DP, MetaDataName_tmp);
            }

            JobManager.CmdTools.Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.DoPrint, "Metadata DPNE", MetaDataSource, true);
            return MetaDataSource;
        }

        public static string getRevision(string revision)
        {
            // Leading zeros are dropped before matching, so "03" and "3" both give "C". An
            // all-zero value such as "00" trims to an empty string and falls through to "0". A
            // null argument makes TrimStart throw.
            string revTmp = revision.TrimStart('0');
            string returnRevTest = "";
            switch (revTmp)
            {
                case object _ when Operators.CompareString(revTmp, "1", false) == 0:
                    {
                        returnRevTest = "A";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "2", false) == 0:
                    {
                        returnRevTest = "B";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "3", false) == 0:
                    {
                        returnRevTest = "C";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "4", false) == 0:
                    {
                        returnRevTest = "D";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "5", false) == 0:
                    {
                        returnRevTest = "E";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "6", false) == 0:
                    {
                        returnRevTest = "F";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "7", false) == 0:
                    {
                        returnRevTest = "G";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "8", false) == 0:
                    {
                        returnRevTest = "H";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "9", false) == 0:
                    {
                        returnRevTest = "J";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "10", false) == 0:
                    {
                        returnRevTest = "K";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "11", false) == 0:
                    {
                        returnRevTest = "L";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "12", false) == 0:
                    {
                        returnRevTest = "M";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "13", false) == 0:
                    {
                        returnRevTest = "N";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "14", false) == 0:
                    {
                        returnRevTest = "P";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "15", false) == 0:
                    {
                        returnRevTest = "Q";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "16", false) == 0:
                    {
                        returnRevTest = "R";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "17", false) == 0:
                    {
                        returnRevTest = "S";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "18", false) == 0:
                    {
                        returnRevTest = "T";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "19", false) == 0:
                    {
                        returnRevTest = "U";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "20", false) == 0:
                    {
                        returnRevTest = "V";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "21", false) == 0:
                    {
                        returnRevTest = "W";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "22", false) == 0:
                    {
                        returnRevTest = "X";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "23", false) == 0:
                    {
                        returnRevTest = "Y";
                        break;
                    }

                case object _ when Operators.CompareString(revTmp, "24", false) == 0:
                    {
                        returnRevTest = "Z";
                        break;
                    }

                // Covers empty input, values above 24 and any non-numeric text.
                default:
                    {
                        returnRevTest = "0";
                        break;
                    }
            }
            return returnRevTest;
        }

        /// <summary>
        /// Reads column A as the key and column B as the value from every row of the first
        /// worksheet, including any header row. Both cells are trimmed, and the keys are later
        /// looked up by MAT attribute text.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> ReadExcel(string ExcelWorkbook_DPNE)
        {
            Workbook ExcelWorkbook = Workbook.Load(ExcelWorkbook_DPNE);
            var Materials = new System.Collections.Generic.Dictionary<string, string>();
            foreach (WorksheetRow Row in ExcelWorkbook.Worksheets[0].Rows)
            {
                string Key = Row.Cells[0].GetText().Trim();
                string Value = Row.Cells[1].GetText().Trim();
                // When a key repeats, the first row's value is kept and later rows are skipped
                // instead of throwing.
                if (!Materials.ContainsKey(Key))
                {
                    Materials.Add(Key, Value);
                }
            }
            return Materials;
        }
    }
}
