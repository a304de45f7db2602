/*
 * Command tool entry point that validates its own argument set and then runs each flow whose flag
 * is set, in a fixed sequence: generate checkout request package, analyze checkout result, analyze
 * checkin/unlock result, generate checkin/unlock package, refile files, checkbox extract, custom
 * tool. The flags are tested independently, so one call can chain several flows, always in this
 * order. Only a validation failure puts an error message into the returned object. This method
 * records nothing when a flow runs.
 */
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.QuaneTo_2012_03.Flows;
using Microsoft.VisualBasic;
using System;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class Main_cls : ICmdTool
    {
        /// <summary>
        /// Both set once by the constructor; the global arguments supply the action name used in
        /// the error text.
        /// </summary>
        private readonly CLAs_cls CLAs_Obj;
        private readonly ICLAGlobal CLAGlobal_Obj;

        public string CmdToolName
        {
            get
            {
                return "QuaneTo_2012_03";
            }
        }

        /// <summary>
        /// Static so the stamp can be read without an instance; the instance property VersionStamp
        /// returns the same value.
        /// </summary>
        public static string VersionStampGet()
        {
            return "(V2013-02-18.01/A.Miller+B.Smith)";
        }

        public static string DescriptionGet()
        {
            return "WELNEVIK Refile Nx7.5 and Data Upgrade";
        }

        public string VersionStamp
        {
            get
            {
                return VersionStampGet();
            }
        }

        public static string Description
        {
            get
            {
                return DescriptionGet();
            }
        }

        /// <summary>
        /// Joins description and version stamp with a single space.
        /// </summary>
        public static string DescriptionAndVersionGet()
        {
            return string.Format("{0} {1}", Description, VersionStampGet());
        }


        /// <summary>
        /// Exposes this tool's own arguments through their base type.
        /// </summary>
        public CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }

        public Main_cls(CLAs_cls cla, ICLAGlobal claGlobal)
        {
            CLAs_Obj = cla;
            CLAGlobal_Obj = claGlobal;
        }

        public JF_Return_cls MainExecute()
        {
            JF_Return_cls ret_Obj = new JF_Return_cls();
            string explainStr = null;

            // On failure, Validate fills explainStr through ref, and that text is appended to the
            // error message.
            if (CLAs_Obj.Validate(ref explainStr))
            {
                if (CLAs_Obj.GenerateCheckoutRequestObjectsPackage)
                {
                    // The tool's version stamp is passed on to the package generation.
                    GenerateCheckoutRequestObjectsPackageFlow.Process(CLAs_Obj.JobData1ToProcess_xml_FileInfo,
                        CLAs_Obj.JobData2Result_xml_FileInfo,
                        CLAs_Obj.ProcessingObjectsPackage_xml_FileInfo,
                        CLAs_Obj.CheckoutWithAttributeXml,
                        VersionStamp);
                }

                if (CLAs_Obj.AnalyzeCheckoutResult)
                {
                    AnalyzeCheckoutResultFlow.Process(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo);
                }

                if (CLAs_Obj.AnalyzeCheckinUnlockResult)
                {
                    AnalyzeCheckinUnlockResultFlow.Process(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo, CLAs_Obj.ProcessModeEnum, CLAs_Obj.JobMgrDataOrg_ErrorRoot_DP, CLAs_Obj);
                }

                if (CLAs_Obj.GenerateCheckinUnlockRequestObjectsPackage)
                {
                    GenerateCheckinUnlockObjectsPackageFlow.Process(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo, CLAs_Obj.ProcessingObjectsPackage_xml_FileInfo);
                }

                if (CLAs_Obj.NxRefileFiles)
                {
                    NxRefileFilesFlow.Process(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj, CLAGlobal_Obj, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo);
                }

                if (CLAs_Obj.NxCheckBoxExtract)
                {
                    NxCheckBoxFlow.ProcessCBExtract(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj, CLAGlobal_Obj, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo);
                }
                
                if (CLAs_Obj.NxCustomToolExecute)
                {
                    NxCustomToolFlow.Process(CLAs_Obj.JobData2Result_xml_FileInfo, CLAs_Obj, CLAGlobal_Obj, CLAs_Obj.ProcessedObjectsPackage_xml_FileInfo);
                }
            }
            else
            {
                // The action name goes in brackets, and the validation explanation starts on a new
                // line.
                ret_Obj.ErrMsg = string.Format("ERR:Running Action:[-{0}]: Parsing the command line:{1}", CLAGlobal_Obj.Action, Environment.NewLine + explainStr);
            }
            return ret_Obj;
        }
    }
}
