/*
 * Scans a job's CMM log for the section that belongs to one object and turns what it finds into
 * that object's process result. Construction first finds the first *_cmm.log below the job root
 * and reads it. It then builds a classification engine with three extra error rules. If no log is
 * found, Result_r carries a file-not-found error and forObjectData only prints it. Otherwise
 * forObjectData picks a section header prefix and a name key from the object type and walks the
 * log lines. It classifies ' *** ' lines against the rules, keeps the latest progress line via
 * CMMProgressFromLogGet, and writes message, extended data, code and warning flag into the
 * object's ProcessData_Obj.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using JobManagerResultClassification;
using jMgrTcl = JobManagerResultClassification;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.JobControl_2018_10;
using VALSALOR.PlmJobManager.JobServer;

/*
~ Source file description:

   eval CMM.log for eRROR and WARNINGS
*/

namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    public class MigCmm3DNX_22_CMM_ResultEval_ParseLog_cls 
	{
		/// <summary>
		/// Engine that holds the rules loaded from the configured classification file plus the
		/// three CMMLog rules added in Initial; forObjectData skips classification while it is
		/// null.
		/// </summary>
		private JobManagerResultClassification.ResultClassificationEngine_cls ResCl_Obj;
		private JF_ToolsFile.JF_FileProcessing_cls _cmm_log_fp;
		private JF_Return_cls _Result_r;
		/// <summary>
		/// Key shared by the three added rules; ResultMsg and ResultCode are later searched for it
		/// with Contains, to tell the first finding for this key from later ones.
		/// </summary>
		const string CMMLogKeyName = "CMMLog";

		public JF_ToolsFile.JF_FileProcessing_cls cmm_log_fp
		{
			get { return _cmm_log_fp; }
			set { _cmm_log_fp = value; }
		}
		public JF_Return_cls Result_r
		{
			get { return _Result_r; }
			set { _Result_r = value; }
		}
		#region Class construction etc.

			/// <summary>
			/// Initial runs here, so the log is located and read once per instance; the empty path
			/// given to the file helper is replaced there.
			/// </summary>
			public MigCmm3DNX_22_CMM_ResultEval_ParseLog_cls() : base()
            {
				this.ResCl_Obj = null;
				this.cmm_log_fp = new JF_ToolsFile.JF_FileProcessing_cls("");
				this.Result_r = new JF_Return_cls();
				this.Initial();
		    }

			/// <summary>
			/// Returns Result_r, which carries no error when a log path was found. The three rules
			/// all use key CMMLog and status ERR, each with a contains-text condition and codes
			/// CMMLog-100 to CMMLog-102.
			/// </summary>
			public JF_Return_cls Initial()
			{
				this.cmm_log_fp.FileDef.File_DPNE = this.cmm_log_DPNE_get();
				this.ResCl_Obj = new jMgrTcl.ResultClassificationEngine_cls(Main_cls.CLAs_Obj.Globals.ResultClassification_DPNE);
				this.ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(
										new jMgrTcl.ResultClassiRule_cls()
										{
											Name = "CMM timeout",
											Key = CMMLogKeyName,
											ResultStatus = jMgrTcl.ResultStatus_enum.ERR,
											ConditionTextContainsKey = "Terminating process upon timeout",
											ConditionTextMatchesKey = "",
											ResultCode = CMMLogKeyName+"-100",                                            
											ResultMsg = "timOut"
										}
					);
				
				this.ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(
										new jMgrTcl.ResultClassiRule_cls() 
										{
											Name = "NX part not created",
											Key = CMMLogKeyName,
											ResultStatus = jMgrTcl.ResultStatus_enum.ERR,
											ConditionTextContainsKey = "*** Failed to create NX part",
											ConditionTextMatchesKey = "",
											ResultCode = CMMLogKeyName+"-101",                                            
											ResultMsg = "fail.cr.NX.prt"
										} 
					);
				this.ResCl_Obj.ResultClassi_Obj.ResultClassiRules_Obj.Add(
										new jMgrTcl.ResultClassiRule_cls()
										{
											Name = "BOMView is checked out",
											Key = CMMLogKeyName,
											ResultStatus = jMgrTcl.ResultStatus_enum.ERR,
											ConditionTextContainsKey = "(BOMView Revision) is checked out",
											ConditionTextMatchesKey = "",
											ResultCode = CMMLogKeyName+"-102",
											ResultMsg = "Bom.Is.CO"
										}
					);

				// An empty path means no *_cmm.log was found. The file is then not read, and
				// Result_r gets the error that makes forObjectData return early.
				if (Operators.CompareString(this.cmm_log_fp.FileDef.File_DPNE, "", false) != 0)
				{
					this.cmm_log_fp.FileReadAllText();
				}
				else
				{
					this.Result_r.ErrMsg = string.Format("NO Job*_cmm.log ff below dir:[{0}]", Main_cls.CLAs_Obj.Globals.JobRoot_DP);
					this.Result_r.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
				}

				return this.Result_r;
			}
			private string cmm_log_DPNE_get()
			{
				// Searches the job root's subfolders for *_cmm.log; Initial treats an empty return
				// as no log found.
				return JF_ToolsFile.FileFindFirstFileInSubDir(Main_cls.CLAs_Obj.Globals.JobRoot_DP, "*_cmm.log");
			}
		#endregion
		/// <summary>
		/// Only lines between this object's section header and the next line starting with '   *
		/// Processing' are classified, while lines before the header only feed progress. The
		/// object's result stays OK unless a ' *** ' line in the section matches an ERR or WRN
		/// rule.
		/// </summary>
		public  void forObjectData(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectData_Obj_p)
        {
            // Without a log there is nothing to parse, so the object's process data is left
            // untouched.
            if (!Result_r.ResultIsEverythingOk)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0}", Result_r.ErrMsg));
                return;
            }
		
			bool boRun = false;
			string[] lineCurSplitItems_Ar = new string[]{""};
			string procedureSectionStartStr = "";
			string keyCmmName ="";

			// Drawings are keyed by item revision plus '-' plus object name, under any '   *
			// Processing' header; ProDrw narrows this to the item revision and '   * Processing
			// drawing:'. Parts and assemblies use the item revision followed by '-'. For a type in
			// neither list the prefix stays empty, and since every line starts with '', the first
			// line containing ': ' plus the key opens the section.
			if ((Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.IdeasDrawing.ToString(), false) == 0 | Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.ProDrw.ToString(), false) == 0))
			{
				keyCmmName = ObjectData_Obj_p.ObjectIr.ItemNameRev + "-" + ObjectData_Obj_p.ObjectCliNameParse_Obj.ObjectName;
				procedureSectionStartStr = "   * Processing";
				if (Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.ProDrw.ToString(), false) == 0)
				{
					keyCmmName = ObjectData_Obj_p.ObjectIr.ItemNameRev;
					procedureSectionStartStr = "   * Processing drawing:";
				}
			}
			else
			{
				keyCmmName = ObjectData_Obj_p.ObjectIr.ItemNameRev + "-";
				if (Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.IdeasPart.ToString(), false) == 0 | Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.ProPrt.ToString(), false) == 0)
				{
					procedureSectionStartStr = "   * Processing part";
				}
				if (Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly.ToString(), false) == 0 | Operators.CompareString(ObjectData_Obj_p.ObjectType, VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.ProCyretix.ToString(), false) == 0)
				{
					procedureSectionStartStr = "   * Processing assembly";
				}
			}
			// Counts lines from 1 and is used in printed and stored line references.
			long num = 0L;
            var resultRuleTempContainer_cls = new jMgrTcl.ResultClassiRule_cls();
			resultRuleTempContainer_cls.ResultStatus = jMgrTcl.ResultStatus_enum.OK;
			// Both names refer to the same object; it starts as OK and collects every finding for
			// this object.
			jMgrTcl.ResultClassiRule_cls resultRuleJobContainer_cls_r = resultRuleTempContainer_cls;
			// Holds only the latest progress text set by CMMProgressFromLogGet.
			jMgrTcl.ResultClassiRule_cls progressContainer_cls = new jMgrTcl.ResultClassiRule_cls() { ResultStatus = jMgrTcl.ResultStatus_enum.OK };

			// The link is the log link base, the log's folder relative to the job root, and the
			// file name. The Substring drops the root and its separator, e.g. root R with folder
			// R\J7\log gives J7\log, so the folder path must be longer than the root path.
			ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = string.Format("{0}\\{1}\\{2}", new object[]
			{
				VALSALOR.PlmJobManager.JobServer.JobControlNamesGlobal.JobLog_lnk,
				cmm_log_fp.FileDef.File_DP.Substring(Main_cls.CLAs_Obj.Globals.JobRoot_DP.Length + 1),
				this.cmm_log_fp.FileDef.File_NE
			});
			JobManager.CmdTools.Controller.Tools.PrintLine(Tools.PrintType_enum.Verbose, '-');
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parse CMM.log file", this.cmm_log_fp.FileDef.File_DPNE);
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parse for", ObjectData_Obj_p.ObjectCliNameCompactInfoForOutput);
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parse keyCmmType", procedureSectionStartStr);
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Parse keyCmmName", keyCmmName);
			JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Proce.Lnk", ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink);
			foreach (string current in this.cmm_log_fp.ListOfString)
			{
				num += 1L;
				if (!boRun)
				{
					// The header line itself also goes to CMMProgressFromLogGet below, since that
					// call runs whether or not the section has started.
					if (current.StartsWith(procedureSectionStartStr) & current.Contains(": " + keyCmmName))
					{
						JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ProcSecSta:", string.Format("found via:StartWith:('{0}') + Contains(': {1}')", procedureSectionStartStr, keyCmmName));
						JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("Process Line:{0}", num), string.Format("{0}", current));
						boRun = true;
					}
					CMMProgressFromLogGet( ref progressContainer_cls, current, lineCurSplitItems_Ar, keyCmmName);
				}
				else
				{
					JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("Process Line:{0}", num), string.Format("{0}", current));
					// Any later header, including one for another object type, closes the section
					// and stops the scan.
					if (current.StartsWith("   * Processing"))
					{
						JobManager.CmdTools.Controller.Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "ProcSecEnd", string.Format("[found via:StartWith:('   * Processing')", new object[]{}));
						JobManager.CmdTools.Controller.Tools.Pause(string.Format("********** END OF SECTION **********", new object[]{}));
						break;
					}
					// Message lines are classified and never used as progress lines, because every
					// path through this block ends in continue.
					if (current.StartsWith(" *** "))
					{
						if (this.ResCl_Obj == null)
						{
							continue;
						}
						// The matched result supplies status, key, message, code, warning flag and
						// job control activity rules.
						var StringMatch_r = jMgrTcl.ResultClassificationEngine_cls.StringMatch(this.ResCl_Obj.ResultClassi_Obj, current, default(jMgrTcl.ResultStatus_enum));
						if (StringMatch_r.ResultStatus == jMgrTcl.ResultStatus_enum.ERR | StringMatch_r.ResultStatus == jMgrTcl.ResultStatus_enum.WRN)
						{
							JobManager.CmdTools.Controller.Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0} found in:{1} {2}", StringMatch_r.ResultStatus, num, current));

							var resultClassiRuleContainer_cls = StringMatch_r;
							// ERR is sticky: once set, a later WRN does not lower it, while an ERR
							// replaces an earlier WRN.
							if (resultRuleJobContainer_cls_r.ResultStatus != jMgrTcl.ResultStatus_enum.ERR) resultRuleJobContainer_cls_r.ResultStatus = StringMatch_r.ResultStatus;

							// The first finding for a key opens brackets such as
							// [CMMLog:ERR:timOut] and [CMMLog:ERR:LiNr:12*** Failed to create NX
							// part ...]. Later findings with the same key pass through
							// StringTrimRNChars and append //msg], giving e.g.
							// [CMMLog:ERR:timOut]//Bom.Is.CO].
							if (!resultRuleJobContainer_cls_r.ResultMsg.Contains(resultClassiRuleContainer_cls.Key))
							{
								resultRuleJobContainer_cls_r.ResultMsg = resultRuleJobContainer_cls_r.ResultMsg + string.Format("[{0}:{1}:{2}]"
										, resultClassiRuleContainer_cls.Key
										, StringMatch_r.ResultStatus.ToString()
										, resultClassiRuleContainer_cls.ResultMsg);
								resultRuleJobContainer_cls_r.ResultMsgExtData = resultRuleJobContainer_cls_r.ResultMsgExtData + string.Format("[{0}:{1}:LiNr:{2}{3}]"
									, resultClassiRuleContainer_cls.Key
									, StringMatch_r.ResultStatus.ToString()
                                    , num
                                    , current.Trim());
							}
							else
							{
								resultRuleJobContainer_cls_r.ResultMsg = JF_ToolsString.StringTrimRNChars(resultRuleJobContainer_cls_r.ResultMsg);
								resultRuleJobContainer_cls_r.ResultMsg = resultRuleJobContainer_cls_r.ResultMsg + string.Format("//{2}]"
									,resultClassiRuleContainer_cls.Key
									,StringMatch_r.ResultStatus.ToString()
									,resultClassiRuleContainer_cls.ResultMsg);
								resultRuleJobContainer_cls_r.ResultMsgExtData = JF_ToolsString.StringTrimRNChars(resultRuleJobContainer_cls_r.ResultMsgExtData);
								resultRuleJobContainer_cls_r.ResultMsgExtData = resultRuleJobContainer_cls_r.ResultMsgExtData + string.Format("//LiNr:{2}{3}]"
									,resultClassiRuleContainer_cls.Key
									,StringMatch_r.ResultStatus.ToString()
									,num
                                    ,current.Trim());
							}

							// Only the first matching rule per key sets the code and warning flag,
							// so a later CMMLog-102 match does not replace an earlier CMMLog-100.
							if (!resultRuleJobContainer_cls_r.ResultCode.Contains(resultClassiRuleContainer_cls.Key))
							{
								resultRuleJobContainer_cls_r.ResultHasWaring = resultClassiRuleContainer_cls.ResultHasWaring;
								resultRuleJobContainer_cls_r.ResultCode = string.Format("{0}", resultClassiRuleContainer_cls.ResultCode);
							}
						}

						// UNK results skip the activity rules; any other status, OK included,
						// applies the matched rule's job control activity rules.
						if (StringMatch_r.ResultStatus == jMgrTcl.ResultStatus_enum.UNK)	
						{ 
							continue;
						}

						foreach (var current2 in StringMatch_r.JobControlActivStatusRules)
						{
					  		JobManager.CmdTools.JobControl_2018_10.ControlActivStatus_cls.ControlActivStatusSet(current2);
						}
						continue;
					}
					// Ordinary lines inside the section can update the progress text too.
					CMMProgressFromLogGet( ref progressContainer_cls, current, lineCurSplitItems_Ar, keyCmmName);
				}
			}
			// Progress is merged only when a progress line was found. Alone it becomes
			// [CMMLog:progress]; beside findings without CMMLog it is added with the job status;
			// beside CMMLog findings it is chained with //.
			if (Operators.CompareString(progressContainer_cls.ResultMsg, "", false) != 0)
			{
				if (Operators.CompareString(resultRuleJobContainer_cls_r.ResultMsg, "", false) == 0)
				{
					resultRuleJobContainer_cls_r.ResultMsg = string.Format("[{0}:{1}]", CMMLogKeyName, progressContainer_cls.ResultMsg);
					resultRuleJobContainer_cls_r.ResultMsgExtData = resultRuleJobContainer_cls_r.ResultMsgExtData + string.Format("//{0}]", progressContainer_cls.ResultMsgExtData);
				}
				else if (!resultRuleJobContainer_cls_r.ResultMsg.Contains(CMMLogKeyName))
				{
					resultRuleJobContainer_cls_r.ResultMsg = resultRuleJobContainer_cls_r.ResultMsg + string.Format("[{0}:{1}:{2}]"
							,CMMLogKeyName
							,resultRuleJobContainer_cls_r.ResultStatus.ToString()
							,progressContainer_cls.ResultMsg);
					resultRuleJobContainer_cls_r.ResultMsgExtData = resultRuleJobContainer_cls_r.ResultMsgExtData + string.Format("//{0}]", progressContainer_cls.ResultMsgExtData);
				}
				else
				{
					resultRuleJobContainer_cls_r.ResultMsg = JF_ToolsString.StringTrimRNChars(resultRuleJobContainer_cls_r.ResultMsg);
					resultRuleJobContainer_cls_r.ResultMsg = resultRuleJobContainer_cls_r.ResultMsg + string.Format("//{0}]", progressContainer_cls.ResultMsg);
					resultRuleJobContainer_cls_r.ResultMsgExtData = JF_ToolsString.StringTrimRNChars(resultRuleJobContainer_cls_r.ResultMsgExtData);
					resultRuleJobContainer_cls_r.ResultMsgExtData = resultRuleJobContainer_cls_r.ResultMsgExtData + string.Format("//{0}]", progressContainer_cls.ResultMsg);
				}
			}
			ObjectProcessData_cls processData = ObjectData_Obj_p.ProcessData_Obj;
			// A found section replaces any earlier ProcessResultMsg with the execute marker;
			// without a section, the messages below are appended to what was already there.
			if (boRun)
			{
				processData.ProcessResultMsg = "[CMM:DoExecute:YES]";
			}
			// For an OK result only the message changes, wrapped in a CMMLog bracket unless it
			// already starts with one, and code, warning flag and extended data are left as they
			// were. ERR or WRN also append the extended data and copy the first rule's code and
			// its warning flag.
			if (resultRuleJobContainer_cls_r.ResultStatus == jMgrTcl.ResultStatus_enum.OK)
			{
				if (Operators.CompareString(resultRuleJobContainer_cls_r.ResultMsg, "", false) == 0)
				{
					processData.ProcessResultMsg = processData.ProcessResultMsg + string.Format("[{0}:{1}]", CMMLogKeyName, "NO data found in cmm.log");
				}
				else if (!resultRuleJobContainer_cls_r.ResultMsg.StartsWith("[CMMLog"))
				{
					processData.ProcessResultMsg = processData.ProcessResultMsg + string.Format("[{0}:{1}]", CMMLogKeyName, resultRuleJobContainer_cls_r.ResultMsg);
				}
				else
				{
					processData.ProcessResultMsg = processData.ProcessResultMsg + string.Format("{0}", resultRuleJobContainer_cls_r.ResultMsg);
				}
			}
			else
			{
				processData.ProcessResultMsg = processData.ProcessResultMsg + resultRuleJobContainer_cls_r.ResultMsg;
				processData.ProcessResultExtendedData = processData.ProcessResultExtendedData + resultRuleJobContainer_cls_r.ResultMsgExtData;
				processData.ProcessResultCode = resultRuleJobContainer_cls_r.ResultCode;
				processData.ProcessResultHasWarning = resultRuleJobContainer_cls_r.ResultHasWaring;
			}
		}
		/// <summary>
		/// Accepts a line that contains ': ' plus the key and ends with '%' after trimming, splits
		/// it on single spaces, and stores the last two tokens as 'second-last:last'; e.g. 'Status:
		/// K done 80%' with key K gives done:80%. Lines with two tokens or fewer leave the text
		/// unchanged, and runs of spaces yield empty tokens.
		/// </summary>
		private void CMMProgressFromLogGet( ref jMgrTcl.ResultClassiRule_cls cmm_Res2_Obj_p_r, string LineCur_p, string[] LineCurSplitItems_p, string keyCmmName_p)
		{
			if (LineCur_p.Contains(": " + keyCmmName_p) & LineCur_p.Trim().EndsWith("%"))
			{
				LineCurSplitItems_p = LineCur_p.Trim().Split(new char[]{' '});
				int num = checked(LineCurSplitItems_p.Length);
				checked
				{
					if (num > 2)
					{
						cmm_Res2_Obj_p_r.ResultMsg = string.Format("{0}:{1}", LineCurSplitItems_p[num - 2], LineCurSplitItems_p[num - 1]);
					}
				}
			}
		}
	}
}
