using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using Microsoft.VisualBasic;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
	/// <summary>
	/// Evaluates the CMM run: each I-deas/Pro dataset of the job (the objects CMM_InpListGen passes to CMM) gets the
	/// result of its section in the job's *_cmm.log; then the job result is written.
	/// </summary>
	public class CMM_ResultEval
	{
		private readonly CLAs_cls CLAs_Obj;
		private CMM_ResultEval(CLAs_cls clAsObj_p)
		{
			this.CLAs_Obj = clAsObj_p;
		}
		public static JF_Return_cls Run(CLAs_cls clAsObj_p)
		{
			return new CMM_ResultEval(clAsObj_p).Run();
		}
		private JF_Return_cls Run()
		{
			JobDataObjectsPackage_cls jobDataObjectsPackage_cls = this.CLAs_Obj.Globals.JobData1ToProcess;
			MigCmm3DNX_22_CMM_ResultEval_ParseLog_cls parseLog_Obj = new MigCmm3DNX_22_CMM_ResultEval_ParseLog_cls();
			foreach (ObjectData_cls current in jobDataObjectsPackage_cls.ObjectDataSet_Obj.Values)
			{
				if (!(current.ObjectType.ToUpper().StartsWith("IDEAS") | current.ObjectType.ToUpper().StartsWith("PRO")))
				{
					continue;
				}
				ObjectData_cls objectData_cls = current;
				parseLog_Obj.forObjectData(ref objectData_cls);
				objectData_cls.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
				objectData_cls.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_cls, jobDataObjectsPackage_cls.JobData_Obj);
			}
			this.CLAs_Obj.Globals.JobData2Result_Write(jobDataObjectsPackage_cls);
			return parseLog_Obj.Result_r;
		}
	}
}
