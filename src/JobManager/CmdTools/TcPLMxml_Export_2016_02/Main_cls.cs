/*
 * Entry point of the TcPLMxml_Export_2016_02 tool. MainExecute maps each of four sub-action values
 * to a handler class, builds that handler with the parsed arguments by ref and returns what its
 * Run produces. Any other value yields a return object that carries only an error message echoing
 * the raw -SubAction text.
 */
namespace JobManager.CmdTools.TcPLMxml_Export_2016_02
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        private JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj;

        private CLAs_cls CLAs_Obj;
        public string VersionStamp { get { return "(V2016-09-13.02/M.Muster)"; } }
        public string CmdToolName { get { return "TcPLMxml_Export_2016_02"; } }
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs { get { return CLAs_Obj; } }

        /// <summary>
        /// Both the parsed tool arguments and the global-argument object are stored as given, with
        /// no null check.
        /// </summary>
        public Main_cls(CLAs_cls CLAs_Obj_p, JobManager.CmdTools.Contracts.ICLAGlobal CLAGlobal_Obj_p) {
            this.CLAs_Obj = CLAs_Obj_p;
            this.CLAGlobal_Obj = CLAGlobal_Obj_p;
        }


        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            // Each case creates a new handler per call, so no handler state carries over between
            // MainExecute calls.
            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.EXPORT:
                    SubAction_EXPORT_and_EVAL_cls SubAction_EXPORT_and_EVAL_Obj = new SubAction_EXPORT_and_EVAL_cls(ref CLAs_Obj);
                    JF_Return_Obj = SubAction_EXPORT_and_EVAL_Obj.Run();
                    break;
                case CLAs_cls.SubAction_Enums.TcXmlExport:
                    TcXml_EXPORT_and_EVAL_cls TcXml_EXPORT_and_EVAL_Obj = new TcXml_EXPORT_and_EVAL_cls(ref CLAs_Obj);
                    JF_Return_Obj = TcXml_EXPORT_and_EVAL_Obj.Run();
                    break;
                case CLAs_cls.SubAction_Enums.TcXmlImport:
                    TcXml_IMPORT_and_EVAL_cls TcXml_IMPORT_and_EVAL_Obj = new TcXml_IMPORT_and_EVAL_cls(ref CLAs_Obj);
                    JF_Return_Obj = TcXml_IMPORT_and_EVAL_Obj.Run();
                    break;
                case CLAs_cls.SubAction_Enums.TcXmlConfirmExport:
                    TcXml_ConfirmExport_and_EVAL_cls TcXml_ConfirmExport_and_EVAL_Obj = new TcXml_ConfirmExport_and_EVAL_cls(ref CLAs_Obj);
                    JF_Return_Obj = TcXml_ConfirmExport_and_EVAL_Obj.Run();
                    break;
                // Reached for any value without a case; with -SubAction Foo, the message ends in
                // "[-SubAction Foo]".
                default:

                    JF_Return_Obj.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
                    break;
            }
            return JF_Return_Obj;

        }  

    }
}
