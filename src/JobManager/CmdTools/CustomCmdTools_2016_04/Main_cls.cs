/*
 * Hands one command-line tool run to a sub-action handler. The constructor stores the argument
 * object. MainExecute switches on its SubAction_Enum, builds the matching handler with that object
 * passed by ref, and returns the handler's Run() result unchanged. LocalCLAs exposes the same
 * argument object through its base type. When no case matches, the caller gets a fresh
 * JF_Return_cls that carries only an error message quoting the raw SubAction text.
 */
using System.Diagnostics;

namespace JobManager.CmdTools.CustomCmdTools_2016_04
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        public string VersionStamp
        {
            get
            {
                return "(V2019-05-20.02/J.Doe)";
            }
        }

        /// <summary>
        /// Every handler receives this field by ref, so a handler constructor that reassigned its
        /// parameter would replace this field too.
        /// </summary>
        private CLAs_cls CLAs_Obj;
        public string CmdToolName
        {
            get
            {
                return "CustomCmdTools_2016_04";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return CLAs_Obj;
            }
        }

        public Main_cls(CLAs_cls cla)
        {
            CLAs_Obj = cla;
        }

        /// <summary>
        /// Each matching branch replaces this default return object, so the caller only sees it
        /// when the default branch runs.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls jfRet = new VALSALOR.Tools.JF_Return_cls();

            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.ArrangementsChangeOwnerEval:
                    jfRet = new ArrangementsChangeOwnerEval_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.RefileRepair_PrtOverwrite:
                    jfRet = new RefileRepair_PrtOverwrite_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.ResetOwningSite:
                    jfRet = new ResetOwningSite_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.AttributeSync:
                    jfRet = new AttributeSync_NX_TC_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.ChangeOwnerShipIrToI:
                    jfRet = new ChangeOwnerShipIrToItem_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.PropertySwap:
                    jfRet = new PropertySwap_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.PLMEasyBatchRenameForItem:
                    jfRet = new PLMEasyBatchRenameForItem_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.VPMapProTextExportFromTif:
                    jfRet = new VPMapProTextExportFromTif_cls(ref CLAs_Obj).Run();
                    break;
                case CLAs_cls.SubAction_Enums.ASMLNXPartAndCBExport:
                    jfRet = new NXExportFromTC_CheckBoxExtr_cls(ref CLAs_Obj).Run();
                    break;

                default:
                    // Values with no matching case end up here, and the message embeds the raw
                    // text: SubAction "Foo" gives "[-SubAction Foo]".
                    jfRet.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]"
                                                      , CLAs_Obj.SubAction);
                    break;
            }
            return jfRet;
        }
    }
}
