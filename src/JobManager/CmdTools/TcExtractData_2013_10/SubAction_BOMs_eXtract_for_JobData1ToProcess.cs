/*
 * Extracts BOM data from the Tc database for every distinct IR found in the job's object data and
 * writes each BOM to an XML file; it also builds the paths those BOM XML files use. The static Run
 * builds an instance and calls the private Run. That method picks a source SiteDef_cls from
 * CLAGlobal.Instance and opens one BOM_Extract_cls for the whole batch. For each IR it reads the
 * BOM, names the file with XmlFileJob_DPNE_Get and saves it. A failing IR is logged and skipped,
 * and only a failure outside the per-IR block reaches the returned Ex. The other two path helpers
 * name files under an object-data directory instead, with a counter that is either counted up or
 * fixed at 0.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Microsoft.VisualBasic;
using System.IO;
using System.Runtime.InteropServices;
using JobManager.CmdTools.Contracts;
using System.Transactions;

// ReSharper disable InconsistentNaming
namespace JobManager.CmdTools.TcExtractData_2013_10
{
    public class SubAction_BOMs_eXtract_for_JobData1ToProcess
    {
        /// <summary>
        /// Prefix used by all three file-name builders below. XmlFileNew_DPNE_Get also spells the
        /// same text literally in its search pattern, so both must change together.
        /// </summary>
        public const string BOMExtractFileNamePrefix = "#BOM";
        private CLAs_cls CLAs_Obj;
        private ICLAGlobal CLAGlobal_Obj;

        /// <summary>
        /// Only copies the references. Neither ref argument is reassigned here, so the caller's
        /// variables are left as they were.
        /// </summary>
        public SubAction_BOMs_eXtract_for_JobData1ToProcess(ref CLAs_cls CLAs_Obj_p, ref ICLAGlobal CLAGlobal_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
            this.CLAGlobal_Obj = CLAGlobal_Obj_p;
        }

        /// <summary>
        /// Entry point that builds a one-shot instance and runs it. dbConnection_p and cmd_p are
        /// passed on by ref to BOM_Extract_cls. The returned JF_Return_cls has Ex set only when the
        /// run as a whole failed, not when single IRs failed.
        /// </summary>
        public static JF_Return_cls Run(CLAs_cls clAsObj_p, ref ICLAGlobal CLAGlobal_Obj_p, bool GetDBConnection_p, [Optional] [DefaultParameterValue(null)] ref DbConnection dbConnection_p, [Optional] [DefaultParameterValue(null)] ref DbCommand cmd_p)
        {

            return new SubAction_BOMs_eXtract_for_JobData1ToProcess(ref clAsObj_p, ref CLAGlobal_Obj_p).Run(GetDBConnection_p, ref dbConnection_p, ref cmd_p);
        }

        private JF_Return_cls Run(bool GetDBConnection_p, [Optional] [DefaultParameterValue(null)] ref DbConnection dbConnection_p, [Optional] [DefaultParameterValue(null)] ref DbCommand cmd_p)
        {
            JF_Return_cls Return_Obj_r = new JF_Return_cls();


            try
            {
                SiteDef_cls localSiteDef_Obj;
                // An explicit source site ID takes priority. When it is null or empty, the site of
                // the job package is used.
                if (!string.IsNullOrEmpty(CLAGlobal.Instance.extract_FromSiteID))
                {
                    localSiteDef_Obj =
                    CLAGlobal.Instance.GetSiteDefObj(CLAGlobal.Instance.extract_FromSiteID);
                }
                else
                {
                    localSiteDef_Obj =
                    CLAGlobal.Instance.GetSiteDefObjOfJobPackage(); // Get source native SiteDef_cls
                }
                // One extractor serves every IR in the loop and is disposed when the loop ends or
                // when an exception leaves it.
                using (var BOM_Extract_Obj = new BOM_Extract_cls(CLAs_Obj, localSiteDef_Obj, GetDBConnection_p, ref dbConnection_p, ref cmd_p))
                {
                    // Several object data entries can share one IR. Distinct, using the IR type's
                    // default equality, keeps each IR once so its BOM is read and written once.
                    var lIrs = CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Values.Select(objectData => objectData.ObjectIr).Distinct();
                    foreach(var ir_obj_l in lIrs)
                    {
                        Ir_cls ir_l = ir_obj_l;
                        // Per-IR guard: an exception here is logged and the loop moves on to the
                        // next IR, so Return_Obj_r.Ex stays unset for that IR.
                        try
                        {
                            // Fresh null locals are handed in for each IR rather than the caller's
                            // dbConnection_p and cmd_p.
                            DbConnection dbConnection_l = null;
                            DbCommand cmd_l = null;
                            BOMData_cls bomData = BOM_Extract_Obj.BOM_Data_ReadFromTcDb(ir_l, null, ref dbConnection_l, ref cmd_l);
                            // The path depends only on the IR name and the extract method, so a
                            // later run for the same IR and method targets the same file.
                            string XmlFileName_DPNE = XmlFileJob_DPNE_Get(ref ir_l, CLAs_Obj.ExtractMethod_Enum);
                            bomData.SaveAsXml(XmlFileName_DPNE);
                            // The existence check is the only success test after saving. A missing
                            // file is reported as an error but raises nothing.
                            if (File.Exists(XmlFileName_DPNE))
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.Verbose, string.Format("BOM Data of IR:[{0}] saved to File:{1}", ir_l.ItemNameRev, XmlFileName_DPNE), true, "");
                            }
                            else
                            {
                                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, string.Format("BOM Data of IR:[{0}] not extracted", ir_l.ItemNameRev), true, "");
                            }
                        }
                        catch (Exception BOM_Extract_Obj_Ex)
                        {
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "EXP in BOM extract\r\n" + BOM_Extract_Obj_Ex.Message, true, "");
                            JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, VALSALOR.Tools.JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, BOM_Extract_Obj_Ex, ""), true, "");
                        }
                    }
                }

            }
            catch (Exception ExMain)
            {
                // Reached for failures outside the per-IR block, such as the site lookup,
                // extractor construction or reading the object data set.
                Return_Obj_r.Ex = ExMain;
            }
            return Return_Obj_r;
        }


        #region XmlFile Path-Directory-Name methodes
        /// <summary>
        /// Returns the next free counted BOM file path in the object data's directory. Existing
        /// files matching #BOM_&lt;digit&gt;&lt;method&gt;_*.xml are scanned for the highest
        /// trailing counter, and the result is one above it. Example with post: files
        /// #BOM_2post_0.xml and #BOM_2post_3.xml give #BOM_2post_4.xml, and no matching files give
        /// #BOM_2post_0.xml.
        /// </summary>
        public static string XmlFileNew_DPNE_Get(ref ObjectData_cls ObjectData_obj_p, string JobMgrDataOrg_Root_DP, CLAs_cls.ExtractMethodEnum ExtractMethod_Enum_p)
        {
            string xmlFileDP = JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectData_obj_p, JobMgrDataOrg_Root_DP);
            if (!Directory.Exists(xmlFileDP))
            {
                // Creation errors are swallowed, and the path is still returned even if the
                // directory could not be made.
                try
                {
                    Directory.CreateDirectory(xmlFileDP);
                }
                catch (Exception ex)
                {

                }
            }

            var FileNameList = new List<string>();
            // post maps to digit 2 and every other method to 1, and ToString appends the enum
            // member name, matching the format built at the return.
            var SubFileNames = VALSALOR.Tools.JF_ToolsFile.FileFindAllFilesInSubDir(xmlFileDP, "#BOM_" + (ExtractMethod_Enum_p == CLAs_cls.ExtractMethodEnum.post ? "2" : "1") + ExtractMethod_Enum_p.ToString() + "_" + "*.xml", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
            if (SubFileNames != null)
            {
                FileNameList.AddRange(SubFileNames);
            }
            int number = 0;
            if (FileNameList.Count > 0)
            {
                foreach (string item in FileNameList)
                {
                    int SubNumOfObjectData;
                    // The last part after splitting on '_' is the counter; a name that does not
                    // parse counts as 0.
                    int.TryParse(VALSALOR.Tools.JF_ToolsFile.ParsePath_N(item).Split('_').Last(), out SubNumOfObjectData);
                    if (SubNumOfObjectData > number)
                    {
                        number = SubNumOfObjectData;
                    }
                }
                // If files are present but no counter above 0 is parsed, number becomes 1, so only
                // a directory with no matching files yields counter 0.
                number += 1;
            }

            return Path.Combine(xmlFileDP, string.Format("{0}_{1}{2}_{3}.xml", BOMExtractFileNamePrefix, (ExtractMethod_Enum_p == CLAs_cls.ExtractMethodEnum.post ? "2" : "1"), ExtractMethod_Enum_p.ToString(), number));
        }

        /// <summary>
        /// Uses the same directory and naming as XmlFileNew_DPNE_Get, but with the counter fixed at
        /// 0 and without looking at existing files. It returns the first name in that counted
        /// series.
        /// </summary>
        public static string XmlFileFirst_DPNE_Get(ref ObjectData_cls ObjectData_obj_p, string JobMgrDataOrg_Root_DP, CLAs_cls.ExtractMethodEnum ExtractMethod_Enum_p)
        {
            string xmlFileDP = JobManager.CmdTools.Controller.Tools.JobMgrDataOrg_ObjectDataSet_GetRootDir_DP(ObjectData_obj_p, JobMgrDataOrg_Root_DP);
            if (!Directory.Exists(xmlFileDP))
            {
                try
                {
                    Directory.CreateDirectory(xmlFileDP);
                }
                catch (Exception ex)
                {

                }
            }

            int number = 0;


            return Path.Combine(xmlFileDP, string.Format("{0}_{1}{2}_{3}.xml", BOMExtractFileNamePrefix, (ExtractMethod_Enum_p == CLAs_cls.ExtractMethodEnum.post ? "2" : "1"), ExtractMethod_Enum_p.ToString(), number));
        }

        /// <summary>
        /// Builds the per-IR file name {ItemNameRev}_#BOM_{digit}{method}.xml under
        /// BOMs_eXtract_IrData_Root_DP, with no counter. ItemNameRev first passes through
        /// FileNameRemoveForbiddenChars with "_" as the replacement. The ref parameter is only
        /// read.
        /// </summary>
        public static string XmlFileJob_DPNE_Get(ref Ir_cls ir_obj_p, CLAs_cls.ExtractMethodEnum ExtractMethod_Enum_p)
        {
            string ItemNameRev = VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(ir_obj_p.ItemNameRev, "_");
            string xmlFileDP = CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP;

            return Path.Combine(xmlFileDP, string.Format("{0}_{1}_{2}{3}.xml", ItemNameRev, BOMExtractFileNamePrefix, (ExtractMethod_Enum_p == CLAs_cls.ExtractMethodEnum.post ? "2" : "1"), ExtractMethod_Enum_p.ToString()));
        }
        #endregion

    }
}
