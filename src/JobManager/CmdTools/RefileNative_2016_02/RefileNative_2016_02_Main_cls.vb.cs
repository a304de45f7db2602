/*
 * Chooses the run by the parsed SubAction: PartByPart hands the shared argument object to
 * PartByPart_and_EVAL_cls and returns its result, while any other value, including one that fails
 * to parse and maps to UnKown, returns an object carrying only an error message.
 */
using VALSALOR.Tools;
using JobManager.CmdTools.DomainModel;

namespace JobManager.CmdTools.RefileNative_2016_02 {
	/// <summary>
	/// Mainclass of RefileNative_2016_02.exe
	///  </summary>
	public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool {
		private CLAs_cls CLAs_Obj;
		public string VersionStamp { get { return "(V2018-03-22.01/X.Dev)"; } }
		public string CmdToolName { get { return "RefileNative_2016_02"; } }
		public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs {
			get { return CLAs_Obj; }
		}
		public Main_cls(CLAs_cls CLAs_Obj_p) {
			CLAs_Obj = CLAs_Obj_p;
		}

		public JF_Return_cls MainExecute() {
			JF_Return_cls returnObj = new JF_Return_cls();
			switch (CLAs_Obj.SubAction_Enum) {
				case CLAs_cls.SubAction_Enums.PartByPart:
					// The arguments go by ref, so the callee can replace CLAs_Obj for this
					// instance.
					returnObj = new PartByPart_and_EVAL_cls(ref CLAs_Obj).Run();
					break;
				default:
					returnObj.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
					break;
			}
			return returnObj;
		}
	}
}
