/*
 * Reads a text file of result records into CB_Result_cls objects and decides which record belongs
 * to a given object data set. CBResultReadFromFiles first joins physical lines into logical
 * records, using one of two line layouts picked from the second line, then splits each record on
 * ";" into four fields. ObjectCliNameForCB_get derives the name an object is expected to carry in
 * such a record, from the loaded config's file-name schema or else from the object's integration
 * type. ObjectCli_DataSet_compare_with_CBResults compares that name with a record's ObjectCLI,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.CBTools
{
    internal class CBMethodes
    {
        /// <summary>
        /// Resolved once, when the class is first used, from the container returned by
        /// JF_Unity.GetUnityContainer.
        /// </summary>
        static private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal = VALSALOR.Tools.JF_Unity.Resolve<JobManager.CmdTools.Contracts.ICLAGlobal>(VALSALOR.Tools.JF_Unity.GetUnityContainer());

        /// <summary>
        /// Returns one CB_Result_cls per logical record that splits into at least four fields. A
        /// record with fewer fields is logged as an error and dropped, and a file with no records
        /// yields an empty list, not null.
        /// </summary>
        public static List<CB_Result_cls> CBResultReadFromFiles(string CB_Result_DPNE)
        {
            VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls fp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(CB_Result_DPNE);
            List<CB_Result_cls> CB_R_Obj_List = new List<CB_Result_cls>();
            List<string> R_Global_List = new List<string>();

            fp.FileReadAllText();

            // INFO: Load BEGIN/END CB_Result_DPNE
            bool BEGIN_END_Exit = false;
            // The layout is chosen from the second line only. If it starts with "@DB", every "@"
            // line opens a record. Otherwise path lines open records and the first line is
            // skipped, so a one-line file yields no records.
            if ((fp.ListOfString.Count > 1))
            {
                if ((fp.ListOfString[1].StartsWith("@DB")))
                {
                    BEGIN_END_Exit = true;
                }
            }
            JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CbExtractTypeIsFromTc", BEGIN_END_Exit, true);

            int LineNumber = 0;
            foreach (string R_Line in fp.ListOfString)
            {
                LineNumber += 1;
                if (BEGIN_END_Exit)
                {
                    // Lines before the first "@" line have no record to join and are dropped.
                    // Continuation lines are appended with no separator, so a field broken across
                    // lines is rejoined as one string.
                    if ((R_Line.StartsWith("@")))
                    {
                        // INFO: Next Line
                        R_Global_List.Add(R_Line);
                    }
                    else
                    {
                        // INFO: Append Current Line
                        if ((R_Global_List.Count > 0))
                        {
                            R_Global_List[R_Global_List.Count - 1] = R_Global_List[R_Global_List.Count - 1] + R_Line;
                        }
                    }
                }
                else
                {
                    // In this layout the first line is skipped even when it looks like a path.
                    if (LineNumber != 1)
                    {
                        // An entry starts at a UNC path ("\\..."), a drive path ("C:\...") or, under
                        // Mono, a rooted Unix path ("/...").
                        // Because of operator precedence, the Length > 2 check guards only the UNC
                        // test. A line shorter than three characters reaches Substring(1, 2) and
                        // throws.
                        if (((R_Line.Length > 2) && (R_Line.StartsWith(@"\\")) | (R_Line.Substring(1, 2) == @":\") | R_Line.StartsWith("/")))
                        {
                            // FileName Component
                            R_Global_List.Add(R_Line);
                        }
                        else
                        {
                            // Now add Component-Data
                            if ((R_Global_List.Count > 0))
                            {
                                // For example, "C:\temp\a.prt;0;ok;C:\temp\a.xml" opens a record
                                // because characters 1 and 2 are ":\", and a following line "x" is
                                // appended to its last field. An empty line leaves the record
                                // unchanged.
                                R_Global_List[R_Global_List.Count - 1] = R_Global_List[R_Global_List.Count - 1] + R_Line;
                            }
                        }

                    }
                }
            }

            foreach (string R_CB_EXTRACT_all_GlobalLine in R_Global_List)
            {
                // Fields are taken by position. Fields past the fourth are ignored, and a ";"
                // inside a value shifts every later field.
                string[] R_Arr = R_CB_EXTRACT_all_GlobalLine.Split(Convert.ToChar(";"));
                if ((R_Arr.Length > 3))
                {
                    CB_Result_cls R_CB_Result_Obj = new CB_Result_cls();
                    R_CB_Result_Obj.ObjectCLI = R_Arr[0];
                    R_CB_Result_Obj.ResultCode = R_Arr[1];
                    R_CB_Result_Obj.ResultMsg = R_Arr[2];
                    R_CB_Result_Obj.CBxml_DPNE = R_Arr[3];
                    CB_R_Obj_List.Add(R_CB_Result_Obj);
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, "CB_Result_Obj:Read-OK", R_CB_Result_Obj.ToString(), true);
                }
                else
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "CB_Result_Obj:Read-ERR", R_CB_EXTRACT_all_GlobalLine, true);
                }
            }
            return CB_R_Obj_List;
        }

        /// <summary>
        /// True when the record's ObjectCLI equals the name from ObjectCliNameForCB_get, ignoring
        /// case. For UGMASTER data sets a second try compares that name against ObjectCLI passed
        /// through StringTrimRNChars with 7.
        /// </summary>
        public static bool ObjectCli_DataSet_compare_with_CBResults(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p, CB_Result_cls CB_Result_Obj_p, CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_Obj_p, string NXNativParts_DP_p)
        {
            if ((ObjectCliNameForCB_get(ObjectDataSet_Obj_p, CBConfig_Settings_Obj_p, NXNativParts_DP_p).ToUpper() == CB_Result_Obj_p.ObjectCLI.ToUpper()))
            {
                return true;
            }
            else if ((ObjectDataSet_Obj_p.ObjectType.ToUpper() == VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString()))
            {
                // ObjectType is upper-cased and compared with the enum member's name, so any
                // casing of UGMASTER takes this branch. The expected name is derived a second time
                // here.
                return (ObjectCliNameForCB_get(ObjectDataSet_Obj_p, CBConfig_Settings_Obj_p, NXNativParts_DP_p).ToUpper() == VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(CB_Result_Obj_p.ObjectCLI, 7).ToUpper());
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Settings that are null or not loaded, a schema other than NATIV or SAP, or an empty
        /// ObjectFs_NE all fall through to the rule based on IsIntegrationType. Only the empty
        /// string counts as "no directory" in NXNativParts_DP_p.
        /// </summary>
        public static string ObjectCliNameForCB_get(VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_Obj_p, CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_Obj_p, string NXNativParts_DP_p)
        {

            if ((CBConfig_Settings_Obj_p != null))
            {
                if ((CBConfig_Settings_Obj_p.LoadOk))
                {
                    switch (CBConfig_Settings_Obj_p.JobMgrDataOrg_FileNameSchema)
                    {
                        case VALSALOR.PlmJobManager.JobServer.IntegrationType_enum.NATIV:
                            {
                                if ((ObjectDataSet_Obj_p.ObjectFs_NE != ""))
                                {
                                    if ((NXNativParts_DP_p != ""))
                                    {
                                        // Example: directory "C:\nx" and ObjectFs_NE "a.prt" give
                                        // "C:\nx\a.prt".
                                        return System.IO.Path.Combine(NXNativParts_DP_p, ObjectDataSet_Obj_p.ObjectFs_NE);
                                    }
                                    else
                                    {
                                        return ObjectDataSet_Obj_p.ObjectFs_DPNE;
                                    }
                                }
                                break;
                            }
                        case VALSALOR.PlmJobManager.JobServer.IntegrationType_enum.SAP:
                            {
                                if (ObjectDataSet_Obj_p.ObjectFs_NE != "")
                                {
                                    if (NXNativParts_DP_p != "")
                                    {
                                        return System.IO.Path.Combine(NXNativParts_DP_p, ObjectDataSet_Obj_p.ObjectFs_NE);
                                    }
                                    else
                                    {
                                        // Unlike NATIV, SAP returns ObjectFs_NE rather than
                                        // ObjectFs_DPNE when no directory is given.
                                        return ObjectDataSet_Obj_p.ObjectFs_NE;
                                    }
                                }
                                break;
                            }
                    }
                }
            }

            // Unlike the schema branches, a TC object with a directory is combined with
            // ObjectFs_NE even when ObjectFs_NE is empty, and Path.Combine then returns the
            // directory alone.
            if (ObjectDataSet_Obj_p.IsIntegrationType == VALSALOR.PlmJobManager.JobServer.IntegrationType_enum.TC)
            {
                if (NXNativParts_DP_p != "")
                {
                    return System.IO.Path.Combine(NXNativParts_DP_p, ObjectDataSet_Obj_p.ObjectFs_NE);
                }
                else
                {
                    if ((ObjectDataSet_Obj_p.ObjectType.ToUpper() == "UGMASTER"))
                    {
                        return ObjectDataSet_Obj_p.ObjectCliNameParse_Obj.IrNameCLI;
                    }
                    else
                    {
                        return ObjectDataSet_Obj_p.ObjectCliName;
                    }
                }
            }
            else
            {
                return ObjectDataSet_Obj_p.ObjectFs_DPNE;
            }
        }

    }
}
