/*
 * Entry point of the command tool: it keeps the parsed arguments, exposes the tool name and
 * version text, and dispatches on the sub-action enum to the check runner, returning its result or
 * one carrying an error message.
 */
using JobManager.CmdTools.TCDataQuality_2016_09;
using VALSALOR.Tools;
using JobManager.CmdTools.Contracts;
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.DomainModel;
namespace JobManager.CmdTools.TCDataQuality_2016_09
{
	public class Main_cls : ICmdTool
	{
		public string VersionStamp
		{
			get
			{
				return VersionStampShared;
			}
		}
		public static string VersionStampShared
		{
			get
			{
				return "(V2018-05-15.01/A.Miller+B.Stone)";
			}
		}
		public string CmdToolName
		{
			get
			{
				return "TCDataQuality_2016_09";
			}
		}
		/// <summary>
		/// Passed by ref to the runner, so after MainExecute this field may refer to a different
		/// object.
		/// </summary>
		private CLAs_cls CLAs_Obj;
		public CLA_Base_cls LocalCLAs
		{
			get
			{
				return CLAs_Obj;
			}
		}
		public Main_cls( CLAs_cls CLAs_Obj_p)
		{
			CLAs_Obj = CLAs_Obj_p;
		}
		public VALSALOR.Tools.JF_Return_cls MainExecute()
		{
			VALSALOR.Tools.JF_Return_cls ReturnCode = new VALSALOR.Tools.JF_Return_cls();
			switch (CLAs_Obj.SubAction_Enum)
			{
				case CLAs_cls.SubAction_Enums.TCDataQualityCheckVer1:
					// The result object created at the start is replaced by the runner's own.
					ReturnCode = new TCDataQualityCheckVer1_cls(ref CLAs_Obj).Run();
					break;
				default:
					// Reached for UnKown and for numeric values outside the enum; a null SubAction
					// formats as an empty value.
					ReturnCode.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction" + "\r\n#Debug Info: Value was [-SubAction {0}]", CLAs_Obj.SubAction);
					break;
			}
			return ReturnCode;
		}
	}
}
