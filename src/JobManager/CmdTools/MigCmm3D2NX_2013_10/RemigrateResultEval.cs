/*
 * Rebuilds a job's per-object process results from the data extract read from
 * TcDataSetExtract_DPNE. For each of the job's item revisions found exactly once in the extract,
 * Validate grades its CMM 3D and 2D datasets by release state, and the grades are copied onto the
 * job objects with the same puid. Every object still without a result code is then marked with
 * error code 2, and the whole package is written back through JobData2Result_Write.
 */
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.TcExtractData_2013_10;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Linq;

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
	public class RemigrateResultEval
	{
		private readonly CLAs_cls CLAs_Obj;
		private RemigrateResultEval(CLAs_cls clAsObj_p)
		{
			this.CLAs_Obj = clAsObj_p;
		}
		/// <summary>
		/// Only entry point; the private constructor ties each evaluation to one CLAs_cls.
		/// </summary>
		public static JF_Return_cls Run(CLAs_cls clAsObj_p)
		{
			return new RemigrateResultEval(clAsObj_p).Run();
		}
		private JF_Return_cls Run()
		{

			JobDataObjectsPackage_cls jobDataObjectsPackage_cls = this.CLAs_Obj.Globals.JobData1ToProcess;
			TcExtractedData_cls tcExtractedData_cls = TcExtractedData_cls.ReadFromXml(this.CLAs_Obj.TcDataSetExtract_DPNE);
			// A null extract skips the copy pass, so every object ends up in the error pass below.
			if (tcExtractedData_cls != null)
			{
				foreach (string text in (from objectData in jobDataObjectsPackage_cls.ObjectDataSet_Obj
									   select objectData.Value.ObjectIr.ir_puid).Distinct<string>())
				{
					// When the extract holds no revision, or more than one, with this puid, it is
					// skipped, so its objects fall into the error pass below.
					ObjectDataSetOfItemRevision[] matchingRevisions = (from element in tcExtractedData_cls.ObjectDataSetOfItemRevisions
						where Operators.CompareString(element.IR_Puid, text, false) == 0
						select element).ToArray<ObjectDataSetOfItemRevision>();
					if (matchingRevisions.Length != 1)
					{
						continue;
					}
					ObjectDataSetOfItemRevision objectDataSetOfItemRevision = matchingRevisions[0];
					objectDataSetOfItemRevision = this.Validate(objectDataSetOfItemRevision);
					foreach (ObjectData_cls current in objectDataSetOfItemRevision.GetCmm3D2DDatasets())
					{
						// SingleOrDefault yields null when no job object has the puid, which skips
						// the dataset, and throws when more than one does.
						ObjectData_cls objectData_cls = (from jds in jobDataObjectsPackage_cls.ObjectDataSet_Obj.Values
											  where Operators.CompareString(jds.ObjectPuid, current.ObjectPuid, false) == 0
											  select jds).SingleOrDefault<ObjectData_cls>();
						if (objectData_cls != null)
						{
							objectData_cls.ProcessData_Obj.ProcessResultCodeBinary = current.ProcessData_Obj.ProcessResultCodeBinary;
							ObjectProcessData_cls processData = objectData_cls.ProcessData_Obj;
							long processResultCodeBinary = objectData_cls.ProcessData_Obj.ProcessResultCodeBinary;
							// The text code mirrors the binary one, e.g. 1 becomes "1"; a
							// non-empty code also keeps the object out of the error pass below.
							processData.ProcessResultCode = processResultCodeBinary.ToString();
							objectData_cls.ProcessData_Obj.ProcessResultMsg = current.ProcessData_Obj.ProcessResultMsg;
							objectData_cls.ProcessData_Obj.ProcessResultHasWarning = current.ProcessData_Obj.ProcessResultHasWarning;
							objectData_cls.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
							objectData_cls.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData_cls, jobDataObjectsPackage_cls.JobData_Obj);
						}
					}
				}
			}
			foreach (System.Collections.Generic.KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls> current2 in jobDataObjectsPackage_cls.ObjectDataSet_Obj)
			{
				ObjectProcessData_cls processData = current2.Value.ProcessData_Obj;
				// CompareString treats null as empty, so objects whose code was never set are
				// caught too; code 2 sets them apart from the 0 and 1 set by Validate.
				if (Operators.CompareString(processData.ProcessResultCode, "", false) == 0)
				{
					processData.ProcessResultCodeBinary = 2L;
					long processResultCodeBinary = processData.ProcessResultCodeBinary;
					processData.ProcessResultCode = processResultCodeBinary.ToString();
					processData.ProcessResultMsg = "[Status:ERR:no status info extracted form TC. Please !Chk data in TC!]";
					processData.ProcessResultHasWarning = false;
					processData.ProcessTimeEnd = DateAndTime.Now;
					ObjectData_cls objectData = current2.Value;
					current2.Value.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectData, jobDataObjectsPackage_cls.JobData_Obj);
				}
			}
			this.CLAs_Obj.Globals.JobData2Result_Write(jobDataObjectsPackage_cls);
			// A fresh JF_Return_cls is returned every time; problems are reported per object, not
			// here.
			return new JF_Return_cls();
		}
		/// <summary>
		/// Grades every CMM 3D/2D dataset of the revision by release state. An empty state gives
		/// [Status:OK], and a state without CMM in any letter case gives [Status:OK:state]. A state
		/// containing CMM, such as Released_CMM, gives code 1 and [Status:ERR:wrong:state]. The
		/// same object is returned.
		/// </summary>
		public ObjectDataSetOfItemRevision Validate(ObjectDataSetOfItemRevision objectDataSet_p)
		{
			new VerificationAndEvalTools_cls(objectDataSet_p);
			objectDataSet_p.GetCmm3DPartsAndAssemblies();
			objectDataSet_p.GetCmm2DDrawings();
			var cmm3D2DDatasets = objectDataSet_p.GetCmm3D2DDatasets();
			foreach (ObjectData_cls current in cmm3D2DDatasets)
			{
				// The reset runs before grading, so datasets whose state holds no CMM end with
				// code 0.
				current.ProcessData_Obj.ProcessResultCodeBinary = 0L;
			}
			foreach (ObjectData_cls current2 in cmm3D2DDatasets)
			{
				if (Operators.CompareString(current2.ObjectReleaseState, "", false) == 0)
				{
					current2.ProcessData_Obj.ProcessResultMsg = "[Status:OK]";
				}
				else if (!current2.ObjectReleaseState.ToUpper().Contains("CMM"))
				{
					current2.ProcessData_Obj.ProcessResultMsg = "[Status:OK:" + current2.ObjectReleaseState + "]";
				}
				else
				{
					current2.ProcessData_Obj.ProcessResultCodeBinary = 1L;
					current2.ProcessData_Obj.ProcessResultMsg = "[Status:ERR:wrong:" + current2.ObjectReleaseState + "]";
				}
			}
			return objectDataSet_p;
		}
	}
}
