/*
 * Evaluates the results of a native refile run for every part in a job, then checks good parts
 * back in and unlocks the rest through a command-line mql call. MainExecute reads
 * CLAs_Obj.RfResultEvalCustom and runs one of three evaluations: MxGB, the attribute update for
 * plain parts, or the part-family update. Each evaluation first reads a part's checkout row
 * through RfResultEvalCustom_MxGB_CoCi_CoListEval, which caches the checkout log in the field blz.
 * It then reads its own logs and sorts parts into a check-in list and an unlock list. Check-in
 * runs before unlock, each evaluation stamps times and process state on every part, and
 * CLAGlobal_Obj.JobData2Result_Write comes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;
 
using VB = JobManager.CmdTools.Controller.Tools;
using JFSystem = VALSALOR.Tools.JF_ToolsString;
using JFFile = VALSALOR.Tools;
using SystemIOTools = VALSALOR.Tools.JF_ToolsFile;
using SData = VALSALOR.PlmJobManager.JobServer;
using SContracts = JobManager.CmdTools.Contracts;
using JFCLA =  VALSALOR.Tools.CLA;
using GBCore = JobManager.CmdTools.Custom.GB;

namespace JobManager.CmdTools
{
    namespace RefileNative_2012_01
    {
		/// <summary>
		/// The command tool is built with two option objects and then driven by a single
		/// MainExecute call. The instance holds state between calls: the lazily read checkout log
		/// in blz, and the option objects every evaluation reads.
		/// </summary>
		public class Main_cls: SContracts.ICmdTool
		{
			RefileTools_cls RefileTools_Obj;
			/// <summary>
			/// Tool-local options read in this class: the evaluation mode, CBData_DP for the
			/// check-box files, mql_exe_DPNE, MatrixSiteId, mxCoRun_Log_DPNE for the checkout log,
			/// and the CoCi_CiDoAsBool and CoCi_CiExtraSavedFilesAsBool switches.
			/// </summary>
			CLAs_cls CLAs_Obj;
			/// <summary>
			/// Job-wide data: the job package with its part set, the part directories
			/// Parts_RfDONE_DP and Parts_RfNONE_DP, the refile and syslog file objects, the
			/// attribute log path LogFile, the archive root, the command-line text, and the Test
			/// flag that stops files being copied or deleted and changes which logs are read.
			/// </summary>
			SContracts.ICLAGlobal CLAGlobal_Obj;

			private const string AttrUpLogKey = "AttrUp";
			private const string COKey = "CO";
			private const string CIKey = "CI";
			/// <summary>
			/// Placed in every part's result message before evaluation, so a message that still
			/// equals or starts with this text shows the part was not given a result of its own.
			/// </summary>
			private const string NpKey = "[PControl:Not.Proc]";
			/// <summary>
			/// A line from the attribute-update log counts as a success only when it ends with
			/// exactly this text, with its three dots and capital D.
			/// </summary>
			private const string DoneOk = "...Done";
 
			/// <summary>
			/// Static so the version can be read without an instance; the instance property
			/// VersionStamp forwards to it and is written into the start and end banner of each
			/// evaluation.
			/// </summary>
			public static string VersionStampGet()
			{
				return "(V2018-03-22.01/A.Dev)";
			}
            public static string DescriptionGet()
			{
				return "NX.Refile:Nativ";
			}

            /// <summary>
            /// Instance wrapper that ICmdTool callers use; it always returns the same text as
            /// VersionStampGet.
            /// </summary>
            public string VersionStamp
            {
                get { return VersionStampGet(); }
            }
            public static string Description
            {
                get { return DescriptionGet(); }
            }
            /// <summary>
            /// Joins the two static texts with one space, the description first.
            /// </summary>
            public static string DescriptionAndVersionGet()
            {
                return string.Format("{0} {1}", DescriptionGet(), VersionStampGet());
            }
            /// <summary>
            /// Fixed tool name written into the start and end banner lines of every evaluation.
            /// </summary>
            public string CmdToolName
            {
                get { return "RefileNative_2012_01"; }
            }
 
 
            /// <summary>
            /// Exposes the constructor's CLAs_cls object through its base type, so callers reach
            /// the tool's options without knowing the concrete class.
            /// </summary>
            public JFCLA.CLA_Base_cls LocalCLAs
            {
                get { return CLAs_Obj; }
            }
 
			/// <summary>
			/// Stores both option objects as given, with no null check; every evaluation path
			/// dereferences them, so a null argument fails later, inside MainExecute, not here.
			/// </summary>
			public Main_cls(CLAs_cls CLAs_Obj_p, SContracts.ICLAGlobal CLAGlobal_Obj_p)
			{
                RefileTools_Obj = new RefileTools_cls();

                CLAs_Obj = CLAs_Obj_p;
                CLAGlobal_Obj = CLAGlobal_Obj_p;
			}
			
			/// <summary>
			/// Finds part files that were saved during the refile but are not in the job, so the
			/// check-in can add them. Each syslog line that starts with the save marker gives the
			/// quoted path between the first pair of double quotes. Only .prt files are kept, keyed
			/// by RfNativPartkey of the file name. All keys that belong to job parts are then
			/// removed. Example: the line Completed save of "D:\w\Abc.prt" gives key abc.prt; if
			/// the job holds a part named ABC, the key is removed and the file is not treated as
			/// extra.
			/// </summary>
			private Dictionary<string, string> RfNativ_ExtraSavedFiles_GetFrom_Nx_Syslog(ref SData.ObjectDataSet_cls ObjectDataSets_p)
            {
                // The marker is upper-cased because each line is compared after ToUpper and Trim,
                // which makes the match case-insensitive and lets the marker sit after leading
                // blanks.
                string SavedFilesKey = global::Microsoft.VisualBasic.Strings.UCase("Completed save of ");

                // One file-definition object is reused for every line; after File_DPNE is set, its
                // File_N and File_E are read from that same object for the key and the extension
                // test.
                JFFile.JF_FileDef_cls ftemp = new JFFile.JF_FileDef_cls();
                Dictionary<string,string> RfNativ_ExtraSavedFiles_Dict_r = new Dictionary<string,string>();

                RfNativ_ExtraSavedFiles_Dict_r.Clear();
                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiExS: #DebugInfo #Start :Me.CLAs_Obj.RfNxSysLog_fp.FileDef.File_DPNE:[{0}]", CLAGlobal_Obj.RfNxSysLog_fp.FileDef.File_DPNE));

                foreach (string TextLineCur_t in CLAGlobal_Obj.RfNxSysLog_fp.ListOfString_LinesWithOutEmpty_TextLines)
                {
                    if (TextLineCur_t.ToUpper().Trim().StartsWith(SavedFilesKey) )
                    {
                        // The path is the text between the double quotes; a matching line without
                        // quotes gives whatever StringFindNextWordBetweenCharLR returns for it.
                        ftemp.File_DPNE = JFSystem.StringFindNextWordBetweenCharLR(TextLineCur_t, "\"", "\"");
                        string PartkeyCur_t = RfNativPartkey(ftemp.File_N);
                        // The extension is lower-cased before a case-sensitive compare, so .PRT
                        // and .Prt count as well, and every other saved file type is ignored.
                        if (string.Compare(ftemp.File_E.ToLower(), ".prt", false) == 0)
                        {
                            // A part saved more than once keeps the path from its last save line,
                            // because a second hit overwrites the value and adds no new key.
                            if (!RfNativ_ExtraSavedFiles_Dict_r.ContainsKey(PartkeyCur_t))
                            {
                                RfNativ_ExtraSavedFiles_Dict_r.Add(PartkeyCur_t, ftemp.File_DPNE);
                            }
                            else
                            {
                                RfNativ_ExtraSavedFiles_Dict_r[PartkeyCur_t] = ftemp.File_DPNE;
                            }
                        }
                    }

                }

                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("RfSav: --- #Analyse Result."));
                if (RfNativ_ExtraSavedFiles_Dict_r.Count > 0)
                {
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("RfSav: --- #List of all Parts that was saved during refile process."), null);
                    foreach(KeyValuePair<string,string> PartSavedCur_t in RfNativ_ExtraSavedFiles_Dict_r)
                    {
                        VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("RfSav: #Part:[{0}] #File:[{1}]", PartSavedCur_t.Key, PartSavedCur_t.Value),null);
                    }
                }

                
                // Removing the job's own parts leaves only the extra saves; both sides use
                // RfNativPartkey, so a difference in case between the syslog name and ObjectName
                // does not stop the match.
                foreach (KeyValuePair<SData.ObjectDataUniqueIdentifier_cls, SData.ObjectData_cls> ObjectCur_t in ObjectDataSets_p)
                {
                    string PartkeyCur_t = RfNativPartkey(ObjectCur_t.Value);

                    if ( RfNativ_ExtraSavedFiles_Dict_r.ContainsKey(PartkeyCur_t))
                    {
                        RfNativ_ExtraSavedFiles_Dict_r.Remove(PartkeyCur_t);
                    }
                }
                
                // This second listing shows only what is left after the job parts were removed, so
                // it can be shorter than the first listing.
                if (RfNativ_ExtraSavedFiles_Dict_r.Count > 0)
                {
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiExS: --- #List of Parts that was 'EXTRA' saved during refile process. During Ci Process we will Ci this parts."), null);
                    foreach (KeyValuePair<string, string> PartSavedCur_t in RfNativ_ExtraSavedFiles_Dict_r)
                    {
                        VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiExS: #Part saved EXTRA:[{0}] #File:[{1}]", PartSavedCur_t.Key, PartSavedCur_t.Value), null);
                    }
                }

                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("RfSav: --- #Analyse Result:PartSaved_Dict_r.Count:[{0}]", RfNativ_ExtraSavedFiles_Dict_r.Count));
                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("RfSav: #DebugInfo #End:Me.CLAs_Obj.RfNxSysLog_fp.FileDef.File_DPNE:[{0}]", CLAGlobal_Obj.RfNxSysLog_fp.FileDef.File_DPNE));

                VB.Pause("", false);
                // The dictionary goes back to RfNativ_ExtraSavedFiles via the check-in method; an
                // empty dictionary means no extra files are added.
                return RfNativ_ExtraSavedFiles_Dict_r;
            }
			
			/// <summary>
			/// Gives the key for a job part from its ObjectName, in the same form as the keys built
			/// from syslog file names.
			/// </summary>
			public string RfNativPartkey(SData.ObjectData_cls ObjectDataset_p)
			{
				return RfNativPartkey(ObjectDataset_p.ObjectName);
			}
			/// <summary>
			/// Lower-cases the name and appends .prt, so for example Bracket_A becomes
			/// bracket_a.prt; a null name throws on ToLower.
			/// </summary>
			public string RfNativPartkey(string ObjectName_p)
			{
				return ObjectName_p.ToLower() + ".prt";
			}
			
			/// <summary>
			/// Selects the evaluation from CLAs_Obj.RfResultEvalCustom. The GB test uses the raw
			/// value; the two attribute-update tests upper-case both sides. Each evaluation writes
			/// the job results itself. A value that matches none of them returns a new
			/// JF_Return_cls and writes nothing. A null value passes the first Compare as unequal
			/// and then throws NullReferenceException on ToUpper in the second test.
			/// </summary>
			public JFFile.JF_Return_cls MainExecute()
			{
				JFFile.JF_Return_cls Result_Return;
				
				// Only the exact value "DRAVOVIA" is compared case-sensitively. The other two modes
				// ignore case. Any unknown value returns a default result and does no work.
				if (string.Compare(CLAs_Obj.RfResultEvalCustom, "GB", false) == 0)
				{
					Result_Return = RfResultEvalCustom_MxGB();
				}
				
				else if (string.Compare(CLAs_Obj.RfResultEvalCustom.ToUpper(), "GB_AttrUpdate_PARTS".ToUpper(), false) == 0)
				{
					Result_Return = RfResultEvalCustom_GB_AttrUpdate_PARTS();
				}
				
				else if (string.Compare(CLAs_Obj.RfResultEvalCustom.ToUpper(), "GB_AttrUpdate_PFM".ToUpper(), false) == 0)
				{
					Result_Return = RfResultEvalCustom_GB_AttrUpdate_PFM();
				}
				
				else
				{
					Result_Return = new JFFile.JF_Return_cls();
				}
				
				return Result_Return;
			}
			
			
			/// <summary>
			/// Scores one result section from one log line. Only a line that starts with the
			/// section key, compared case-sensitively and without trimming, changes the section;
			/// the method then returns the section's ToString text. Any other line leaves the
			/// section unchanged and returns an empty string.
			/// </summary>
			private string RfResultEvalCustom_GB_AttrUpdate_PARTS_CheckResult(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj_p, string TextLineCur_p, ref JobManagerResultSections.ResultSec_cls ResultSec_Obj_p)
			{
				
				// rs_Obj_t refers to the same section object as the ref argument, so the code and
				// message set below reach the caller's section list.
				JobManagerResultSections.ResultSec_cls rs_Obj_t = ResultSec_Obj_p;
				
				string ReturnString_Return = "";
				
				if (TextLineCur_p.StartsWith(rs_Obj_t.TextLineCur_StartsWith_Key))
				{
					// The section is OK only if the line ends with "...Done"; any other ending
					// gives DRAVOVIA-ERR-01. The last matching line decides the result.
					if (TextLineCur_p.EndsWith(DoneOk))
					{
						rs_Obj_t.ResCode = "0";
						rs_Obj_t.ResMsg = "OK";
					}
					else
					{
                        rs_Obj_t.ResCode = "GB-ERR-01";
                        rs_Obj_t.ResMsg = "ERR";
					}
					
					// The return value is only informational; the caller ignores it and reads the
					// section objects afterwards.
					ReturnString_Return = ResultSec_Obj_p.ToString();
				}
				else
				{
					// Setting the local to null only clears this method's alias; the caller's
					// section object is not touched.
					rs_Obj_t = null;
					ReturnString_Return = "";
				}
				
				return ReturnString_Return;
				
			}
			
			/// <summary>
			/// Attribute-update evaluation for plain parts. All parts are first marked not
			/// processed, then the attribute log is read once. For each part the checkout row
			/// decides whether it is looked at further. Parts checked out well are scored on five
			/// log sections and placed on the check-in or unlock list. A part whose checkout failed
			/// joins neither list and keeps its CO code. Check-in, unlock, the final stamping and
			/// the result write follow in that order.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_GB_AttrUpdate_PARTS()
            {
                JFFile.JF_Return_cls Return_Obj_t = new JFFile.JF_Return_cls();
                JFFile.JF_Return_cls BreakReturn_t = new JFFile.JF_Return_cls(false);
                // The attribute log is the file named by CLAGlobal_Obj.LogFile; it is read once at
                // the end of the init region and shared by every part in the loop below.
                JFFile.JF_ToolsFile.JF_FileProcessing_cls AttrUp_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal_Obj.LogFile);

                List<SData.ObjectData_cls> CheckinList_t = new List<SData.ObjectData_cls>();
                CheckinList_t.Clear();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls CheckInFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");

                List<SData.ObjectData_cls> UnlockList_t = new List<SData.ObjectData_cls>();
                UnlockList_t.Clear();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls UnLockFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");

                #region "...Init"
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- Start: #Action:[{0}] #Ver:[{1}] #Evaluate:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                
                // The marker is set on every part before any part is evaluated, so a part the loop
                // skips because of an exception still carries a result.
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Every part starts as "not processed" (DRAVOVIA-100), so a part the loop never
                    // reaches keeps that marker.
                    ObjectDataSetCur_Obj.ObjectIsTcObject = false;
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = NpKey;
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "GB-100";
                }
                AttrUp_fp_t.FileReadAllText();
                #endregion
                // always Eval CoList, CiList, ...
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_loop in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // A foreach variable cannot be passed by ref in C#, so it is copied into a
                    // local before the ref calls to the section check and to
                    // ProcessStateInterpreted.
                    SData.ObjectData_cls ObjectDataSetCur_Obj_t = ObjectDataSetCur_Obj_loop;
                    try
                    {
                        // Init ObjectDataSetCur
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ResetToDefaultValues();

                        // The five sections built below are each added to ResultSecs_Obj_t, so the
                        // evaluation loop checks every one of them.
                        JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_t = new JobManagerResultSections.ResultSecs_cls("GB-Attr-101", "GB-Attr-101");

                        // Each section key is matched against the start of the untrimmed log line;
                        // a line that starts with a blank or a tab matches no section.
                        JobManagerResultSections.ResultSec_cls ResultSec_Obj_t = new JobManagerResultSections.ResultSec_cls("Attr.OCF");
                        ResultSec_Obj_t.TextLineCur_StartsWith_Key = "Opening Configuration File";
                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSec_Obj_t);

                        ResultSec_Obj_t = new JobManagerResultSections.ResultSec_cls("Attr.CHK");
                        ResultSec_Obj_t.TextLineCur_StartsWith_Key = "Checking";
                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSec_Obj_t);

                        ResultSec_Obj_t = new JobManagerResultSections.ResultSec_cls("Attr.SAT");
                        ResultSec_Obj_t.TextLineCur_StartsWith_Key = "Setting Attribute";
                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSec_Obj_t);

                        ResultSec_Obj_t = new JobManagerResultSections.ResultSec_cls("Attr.CLO");
                        ResultSec_Obj_t.TextLineCur_StartsWith_Key = "Closing";
                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSec_Obj_t);

                        ResultSec_Obj_t = new JobManagerResultSections.ResultSec_cls("Attr.SAV");
                        ResultSec_Obj_t.TextLineCur_StartsWith_Key = "Saving";
                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSec_Obj_t);

                        // The checkout result replaces the marker message and the GB-100 code for
                        // every part that reaches this point, so from here on a part's result
                        // starts from its checkout row.
                        BreakReturn_t = RfResultEvalCustom_MxGB_CoCi_CoListEval(ObjectDataSetCur_Obj_t);
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = BreakReturn_t.ResultMsg;
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = BreakReturn_t.ResultCodeAsString;

                        // A failed checkout leaves the part off both lists, so neither mql call
                        // touches it and its code stays the one from the checkout log, such as
                        // GB-CO-900.
                        if (BreakReturn_t.ResultIsEverythingOk)
                        {
                            // When the attribute-update log could not be read, every part with a
                            // good checkout is unlocked with DRAVOVIA-101. The format names the file
                            // name as an argument, but the format string does not use it.
                            if (AttrUp_fp_t.Result.ResultIsEverythingOk == false)
                            {
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg += string.Format("[{0}:ERR:Logf.Empty]", AttrUpLogKey, AttrUp_fp_t.FileDef.File_NE);
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = string.Format("GB-101");
                                UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                            }
                            else
                            {
                                // have to eval every part
                                foreach (string TextLineCur_t in AttrUp_fp_t.ListOfString_LinesWithOutEmpty_TextLines)
                                {
                                    // A line belongs to this part when it contains a backslash
                                    // followed by the part name anywhere in the line; the test is
                                    // a plain substring test and is case-sensitive.
                                    if (TextLineCur_t.Contains(@"\" + ObjectDataSetCur_Obj_t.ObjectName))
                                    {
                                        // Every matching line is offered to all five sections, but
                                        // a section only changes when the line starts with its own
                                        // key, so one line normally scores at most one section.
                                        foreach (JobManagerResultSections.ResultSec_cls ResultSecCur_Obj_loop in ResultSecs_Obj_t.ResultSec_Objs)
                                        {
                                            // Copied into a local because the foreach variable
                                            // cannot be passed by ref.
                                            JobManagerResultSections.ResultSec_cls ResultSecCur_Obj_t = ResultSecCur_Obj_loop;
                                            RfResultEvalCustom_GB_AttrUpdate_PARTS_CheckResult(ref ObjectDataSetCur_Obj_t, TextLineCur_t, ref ResultSecCur_Obj_t);

                                        }
                                    }
                                }
                                VB.PrintMsg(VB.PrintType_enum.Verbose, ResultSecs_Obj_t.ResultEntire(), true, "");

                                // The messages of all sections are appended to the checkout
                                // message, and the code becomes the section codes joined with a
                                // colon, which replaces the checkout code.
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg += ResultSecs_Obj_t.EntireResMsg(false);
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj_t.EntireResCodes(false, ':');

                                // The part file is looked up by name plus .prt under the
                                // refile-done directory; the empty string that comes back when
                                // nothing is found blocks check-in below.
                                ObjectDataSetCur_Obj_t.ObjectFs_DPNE = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.Parts_RfDONE_DP, ObjectDataSetCur_Obj_t.ObjectName + ".prt");

                                // Check-in needs both conditions: every section OK and a file
                                // found. For example, all five sections OK but no file in the done
                                // directory sends the part to the unlock list.
                                if ((ResultSecs_Obj_t.EntireResOK()) & (string.Compare(ObjectDataSetCur_Obj_t.ObjectFs_DPNE, "", false) != 0))
                                {
                                    CheckinList_t.Add(ObjectDataSetCur_Obj_t);
                                }
                                else
                                {
                                    UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text is appended to whatever message the part has so far.
                        // Because the list add is the last step in the try block, a part that
                        // throws before it joins neither list.
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg += JFFile.JF_ErrHandler_cls.MyAppl_ExToStr(JFFile.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "RfResultEvalCustom_MxGB");
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = string.Format("GB-EX-100");
                    }
                    // Only a message that starts with the marker and has more text after it is
                    // cut; the cut starts at NpKey.Length - 1, so the text kept begins with the
                    // marker's closing bracket.
                    if (string.Compare(ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, NpKey, false) != 0 & ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg.StartsWith(NpKey))
                    {
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg.Substring(NpKey.Length - 1);
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #Wrn:[{3}] #Lnk:[{4}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultHasWarning, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink), null);
                }
                // CoCiCu_MxGB
                RfResultEvalCustom_MxGB_CoCi_Ci(ref CheckinList_t, false);
                // Check-in runs first with false, so the check-in list holds bare file paths
                // without result messages; then the unlock list goes out with messages.
                RfResultEvalCustom_MxGB_CoCi_CU(ref UnlockList_t);

                // global final Part Results
                CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: - - - - - - - - - - - - #Final - - - - - - - - - - - - - - - - - - - - - "), null);
                // The final stamping loop covers every job part, listed or not, so each part gets
                // the job's start and end time, its command line and an interpreted process state.
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_loop in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    SData.ObjectData_cls ObjectDataSetCur_Obj_t = ObjectDataSetCur_Obj_loop;
                    ObjectDataSetCur_Obj_t.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    // ProcessStateInterpreted takes the part by ref, which is why the loop
                    // variable is copied into a local first.
                    ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur = VB.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj_t, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeStart = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeEnd = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessCMDLine = CLAGlobal_Obj.JobParaInfoForProcessCMDLine;

                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #PState:[{3}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur), null);
                }

                // final, write jobresults
                CLAGlobal_Obj.JobData2Result_Write();
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- End..: #Action:[{0}] #Ver:[{1}] #RfResultEvalCustom:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                return Return_Obj_t;
            }
			/// <summary>
			/// Part-family evaluation. All parts are marked not processed and the family log is
			/// read. If any part's checkout failed, the family step is skipped and every part is
			/// unlocked. Otherwise each template is checked with its members against the log. A
			/// whole family then goes to check-in or to unlock together. A final pass puts each
			/// part's checkout message in front of its other messages before check-in, unlock, the
			/// stamping and the result write.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_GB_AttrUpdate_PFM()
            {
                JFFile.JF_Return_cls Return_Obj_t = new JFFile.JF_Return_cls();
                JFFile.JF_Return_cls BreakReturn_t = new JFFile.JF_Return_cls(false);
                // Like the attribute mode, the family log is the file named by
                // CLAGlobal_Obj.LogFile, read once before any family is evaluated.
                JFFile.JF_ToolsFile.JF_FileProcessing_cls PFT_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls(CLAGlobal_Obj.LogFile);
                JFFile.JF_Return_cls ResCO_t = new JFFile.JF_Return_cls(true);
                JFFile.JF_Return_cls ResCI_t = new JFFile.JF_Return_cls(true);
                JFFile.JF_Return_cls ResCU_t = new JFFile.JF_Return_cls(true);

                List<SData.ObjectData_cls> CheckinList_t = new List<SData.ObjectData_cls>();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls CheckInFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
                // Stays true only when every part in the job has a good checkout row; a single
                // failure blocks the family evaluation for all parts.
                bool try_again_t = true;

                List<SData.ObjectData_cls> UnlockList_t = new List<SData.ObjectData_cls>();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls UnLockFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");

                #region "...Init"

                CheckinList_t.Clear();
                UnlockList_t.Clear();

                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- Start: #Action:[{0}] #Ver:[{1}] #Evaluate:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectDataSetCur_Obj.ObjectIsTcObject = false;
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultMsg = NpKey;
                    ObjectDataSetCur_Obj.ProcessData_Obj.ProcessResultCode = "GB-100";
                }
                PFT_fp_t.FileReadAllText();
                #endregion
                // always Eval CoList, CiList, ...
                // CoCheck PARTS
                List<SData.ObjectData_cls> PartsCoCheck_t = new List<SData.ObjectData_cls>();
                try_again_t = true;
                // This pass only sets the flag; the checkout messages are discarded here and read
                // again in the final pass.
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    BreakReturn_t = RfResultEvalCustom_MxGB_CoCi_CoListEval(ObjectDataSetCur_Obj_t);
                    if (BreakReturn_t.ResultIsEverythingOk == false)
                    {
                        try_again_t = false;
                    }
                }
                // When the flag is false nothing below runs, so no part reaches the check-in list
                // and all parts are added to the unlock list in the final pass.
                if (try_again_t)
                {
                    foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        // A template is a part whose name equals its own family name; every such
                        // part in the job starts one family check.
                        if (string.Compare(ObjectDataSetCur_Obj_t.ObjectName, ObjectDataSetCur_Obj_t.ObjectUgMaster_PartFamMemName, false) == 0)
                        {
                            PartsCoCheck_t.Add(ObjectDataSetCur_Obj_t);
                        }
                    }

                    foreach (SData.ObjectData_cls PartsCoCheck_Obj_t in PartsCoCheck_t)
                    {
                        int PartCnt_t = 0;
                        List<SData.ObjectData_cls> Part_Members_coll = new List<SData.ObjectData_cls>();
                        foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                        {
                            // Members share the template's family name but have a name different
                            // from it, so no template is ever counted as a member. Example:
                            // template T with parts M1 and M2 whose family name is T gives two
                            // members.
                            if (string.Compare(ObjectDataSetCur_Obj_t.ObjectUgMaster_PartFamMemName, PartsCoCheck_Obj_t.ObjectUgMaster_PartFamMemName, false) == 0 & string.Compare(ObjectDataSetCur_Obj_t.ObjectName, ObjectDataSetCur_Obj_t.ObjectUgMaster_PartFamMemName, false) != 0)
                            {
                                Part_Members_coll.Add(ObjectDataSetCur_Obj_t);
                            }
                        }
                        string TextLineCur_t;
                        foreach (string TextLineCur_tloop in PFT_fp_t.ListOfString_LinesWithOutEmpty_TextLines)
                        {
                            TextLineCur_t = TextLineCur_tloop.Trim();
                            // Lines are trimmed first; a line counts when it starts with the
                            // family name and contains .prt followed by two spaces and an opening
                            // parenthesis. With two members the log must hold exactly two such
                            // lines for the family to go on.
                            if (TextLineCur_t.StartsWith(PartsCoCheck_Obj_t.ObjectUgMaster_PartFamMemName) & TextLineCur_t.Contains(".prt  ("))
                            {
                                PartCnt_t += 1;
                            }
                        }
                        // On a count mismatch the template and its members go to the unlock list
                        // and get DRAVOVIA-PFU-001. The loop below runs over the whole unlock list,
                        // so entries added by earlier families are overwritten too. The continue
                        // then moves on to the next family.
                        if ((PartCnt_t != Part_Members_coll.Count))
                        {
                            UnlockList_t.Add(PartsCoCheck_Obj_t);
                            foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in Part_Members_coll)
                            {
                                UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                            }
                            foreach (SData.ObjectData_cls UnlockList_Obj_t in UnlockList_t)
                            {
                                UnlockList_Obj_t.ProcessData_Obj.ProcessResultCode = "GB-PFU-001";
                                UnlockList_Obj_t.ProcessData_Obj.ProcessResultMsg = string.Format("[PFU:ERR Count differs PFM:Job.Obj.n:'{0}'<> PFM.Log.Results.n:'{1}']", Part_Members_coll.Count, PartCnt_t);
                            }
                            continue;
                        }

                        JobManagerResultSections.ResultSec_cls ResultSec_UpdateMember_t = new JobManagerResultSections.ResultSec_cls("PFT.UpdateMember");
                        // Section keys begin with ;0; and are matched directly after the template
                        // name, so a line such as T;0;Successfully saved PartFamilyTemplatePart
                        // marks the save section OK for template T.
                        ResultSec_UpdateMember_t.TextLineCur_StartsWith_Key = @";0;" + "Successfully updated member entries for new attribute within PartFamilyTemplate";

                        JobManagerResultSections.ResultSec_cls ResultSec_CreateNewAttr_t = new JobManagerResultSections.ResultSec_cls("PFT.CreateNewAttr");
                        ResultSec_CreateNewAttr_t.TextLineCur_StartsWith_Key = ";0;" + "Successfully created new attribute within PartFamilyTemplate";

                        JobManagerResultSections.ResultSec_cls ResultSec_RecreatPFM_t = new JobManagerResultSections.ResultSec_cls("PFT.RecreatPFM");
                        ResultSec_RecreatPFM_t.TextLineCur_StartsWith_Key = ";0;" + "Successfully recreated PartFamilyMembers";

                        JobManagerResultSections.ResultSec_cls ResultSec_SavePFT_t = new JobManagerResultSections.ResultSec_cls("PFT.SavePFT");
                        ResultSec_SavePFT_t.TextLineCur_StartsWith_Key = ";0;" + "Successfully saved PartFamilyTemplatePart";

                        JobManagerResultSections.ResultSecs_cls ResultSecs_Obj_t = new JobManagerResultSections.ResultSecs_cls("GB-PFT", "GB-PFT-101");
                        // The section list belongs to the ResultSecs_cls object; clearing and
                        // filling it through this reference fills the collection the later calls
                        // read.
                        List<JobManagerResultSections.ResultSec_cls> ResultSec_Objs_t = ResultSecs_Obj_t.ResultSec_Objs;
                        ResultSec_Objs_t.Clear();
                        ResultSec_Objs_t.Add(ResultSec_UpdateMember_t);
                        ResultSec_Objs_t.Add(ResultSec_CreateNewAttr_t);
                        ResultSec_Objs_t.Add(ResultSec_RecreatPFM_t);
                        ResultSec_Objs_t.Add(ResultSec_SavePFT_t);

                        foreach (string TextLineCur_tloop in PFT_fp_t.ListOfString_LinesWithOutEmpty_TextLines)
                        {
                            TextLineCur_t = TextLineCur_tloop.Trim();
                            foreach (JobManagerResultSections.ResultSec_cls ResultSecCur_Obj_t in ResultSecs_Obj_t.ResultSec_Objs)
                            {
                                // A matching line only ever sets a section to OK; a section with
                                // no matching line keeps whatever its constructor set, and
                                // EntireResOK decides later from those values.
                                if (TextLineCur_t.StartsWith(PartsCoCheck_Obj_t.ObjectName + ResultSecCur_Obj_t.TextLineCur_StartsWith_Key))
                                {
                                    ResultSecCur_Obj_t.ResCode = "0";
                                    ResultSecCur_Obj_t.ResMsg = "OK";
                                }
                            }
                        }

                        JobManagerResultSections.ResultSec_cls ResultSec_ff_t = new JobManagerResultSections.ResultSec_cls("PFT.ff");
                        ResultSec_ff_t.TextLineCur_StartsWith_Key = "PFT Partfile exist";
                        JobManagerResultSections.ResultSec_cls ResultSecCur_Obj_tt = ResultSec_ff_t;

                        // The template file is searched under the family name plus .prt; the fifth
                        // section records the result of that search, OK when a file is found and
                        // code 1 with ERR fnf when not.
                        PartsCoCheck_Obj_t.ObjectFs_DPNE = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.Parts_RfDONE_DP, PartsCoCheck_Obj_t.ObjectUgMaster_PartFamMemName + ".prt");
                        if (string.Compare(PartsCoCheck_Obj_t.ObjectFs_DPNE, "", false) != 0)
                        {
                            ResultSecCur_Obj_tt.ResCode = "0";
                            ResultSecCur_Obj_tt.ResMsg = "OK";
                        }
                        else
                        {
                            ResultSecCur_Obj_tt.ResCode = "1";
                            ResultSecCur_Obj_tt.ResMsg = "ERR fnf";
                        }

                        ResultSecs_Obj_t.ResultSec_Objs.Add(ResultSecCur_Obj_tt);

                        // Every trimmed line is tested against every member. A line counts for a
                        // member when it starts with the family name and contains a backslash, the
                        // member name and .prt; the last such line decides that member's result.
                        foreach (string TextLineCur_tloop in PFT_fp_t.ListOfString_LinesWithOutEmpty_TextLines)
                        {
                            TextLineCur_t = TextLineCur_tloop.Trim();
                            foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in Part_Members_coll)
                            {
                                if (TextLineCur_t.StartsWith(PartsCoCheck_Obj_t.ObjectUgMaster_PartFamMemName) & TextLineCur_t.Contains(@"\" + ObjectDataSetCur_Obj_t.ObjectName + ".prt"))
                                {
                                    // Both texts must be present: a line without Successfully
                                    // updated Instance, or one that ends with any error count
                                    // other than zero, gives GB-PFM-002 with the line itself in
                                    // the message.
                                    if (TextLineCur_t.Contains("Successfully updated Instance") & TextLineCur_t.EndsWith("(0 errors)"))
                                    {
                                        // Even a successful line gives code 0 only when the
                                        // member's file is found under the done directory;
                                        // otherwise the member gets GB-PFM-001.
                                        ObjectDataSetCur_Obj_t.ObjectFs_DPNE = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.Parts_RfDONE_DP, ObjectDataSetCur_Obj_t.ObjectName + ".prt");
                                        if (string.Compare(ObjectDataSetCur_Obj_t.ObjectFs_DPNE, "", false) != 0)
                                        {
                                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = "0";
                                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = "[PFM:OK]";
                                        }
                                        else
                                        {
                                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = "GB-PFM-001";
                                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = "[PFM:ERR fnf]";
                                        }
                                    }
                                    else
                                    {
                                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = "GB-PFM-002";
                                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = string.Format("[PFM:ERR {0}]", TextLineCur_t);
                                    }
                                }
                            }
                        }

                        // The template's message becomes the full section report and its code the
                        // section codes joined with a colon; with all five sections OK the check
                        // below finds the text 0.
                        PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultMsg = ResultSecs_Obj_t.ResultEntire();
                        PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultCode = ResultSecs_Obj_t.EntireResCodes(false, ':');

                        // StrComp with the binary method compares exactly; on success the long
                        // report is printed and then replaced by the short tag [PFT:OK].
                        if (Microsoft.VisualBasic.Strings.StrComp(PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultCode, "0", CompareMethod.Binary)== 0)
                        {
                            VB.PrintObjectValue(VB.PrintType_enum.DoPrintOK, "PFT OK " + PartsCoCheck_Obj_t.ObjectName, string.Format("{0}", PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultMsg), true, "");
                            PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultMsg = "[PFT:OK]";
                        }
                        else
                        {
                            VB.PrintObjectValue(VB.PrintType_enum.DoPrintERR, "PFT ERR " + PartsCoCheck_Obj_t.ObjectName, string.Format("{0}", PartsCoCheck_Obj_t.ProcessData_Obj.ProcessResultMsg), true, "");
                        }
                        // A member with no matching log line still holds the GB-100 code set at
                        // init, since this mode does not reset parts, so it fails this test and
                        // blocks check-in for the whole family.
                        bool CIok_t = true;
                        foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in Part_Members_coll)
                        {
                            if (Microsoft.VisualBasic.Strings.StrComp(ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, "0", CompareMethod.Binary)!= 0)
                            {
                                VB.PrintObjectValue(VB.PrintType_enum.DoPrintERR, "PFM ERR " + ObjectDataSetCur_Obj_t.ObjectName, string.Format("{0}", ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg), true, "");
                                CIok_t = false;
                            }
                        }

                        // The family is never split: all its parts go to check-in, or all go to
                        // unlock, together with the template.
                        if ((CIok_t & ResultSecs_Obj_t.EntireResOK()))
                        {
                            VB.PrintObjectValue(VB.PrintType_enum.Verbose, "add to CoCiCu_Ci", PartsCoCheck_Obj_t.ToString(), true, "");
                            CheckinList_t.Add(PartsCoCheck_Obj_t);
                            foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in Part_Members_coll)
                            {
                                VB.PrintObjectValue(VB.PrintType_enum.Verbose, "add to CoCiCu_Ci", ObjectDataSetCur_Obj_t.ToString(), true, "");
                                CheckinList_t.Add(ObjectDataSetCur_Obj_t);
                            }
                        }
                        else
                        {
                            VB.PrintObjectValue(VB.PrintType_enum.Verbose, "add to CoCiCu_Cu", PartsCoCheck_Obj_t.ToString(), true, "");
                            UnlockList_t.Add(PartsCoCheck_Obj_t);

                            foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in Part_Members_coll)
                            {
                                VB.PrintObjectValue(VB.PrintType_enum.Verbose, "add to CoCiCu_Cu", ObjectDataSetCur_Obj_t.ToString(), true, "");
                                UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                            }
                        }
                        
                        // This loop and the next run over the whole check-in or unlock list built
                        // so far; an entry added by an earlier family gets its tag appended again
                        // for each later family.
                        foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in CheckinList_t)
                        {
                            SData.ObjectProcessData_cls ObjectProcessingCur_Obj = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            ObjectProcessingCur_Obj.ProcessResultMsg += "[PFU:OK]";
                        }
                        // After a failed family, a part still coded 0, such as a good member in a
                        // failed family, gets GB-PFU-002 while its message gets [PFU:ERR].
                        foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in UnlockList_t)
                        {
                            SData.ObjectProcessData_cls ObjectProcessingCur_Obj = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            ObjectProcessingCur_Obj.ProcessResultMsg += "[PFU:ERR]";
                            // A part in the unlock list that still holds code 0 gets
                            // DRAVOVIA-PFU-002, so the unlock cannot show up as success.
                            if (string.Compare(ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, "0", false) == 0)
                            {
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = "GB-PFU-002";
                            }
                        }
                    }
                }

                // Final Eval
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Each part's checkout message is put in front of its message. A part that is
                    // neither a template nor a member of a template in the job keeps the init
                    // marker and the GB-100 code and joins no list.
                    BreakReturn_t = RfResultEvalCustom_MxGB_CoCi_CoListEval(ObjectDataSetCur_Obj_t);
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = BreakReturn_t.ResultMsg + ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg;

                    // With a failed checkout anywhere in the job, every part is prefixed with the
                    // packet error and added to the unlock list, which the CU evaluation then sets
                    // to GB-CU-911.
                    if (try_again_t == false)
                    {
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg = "[CO:ERR CheckOut in Packet]" + ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg;
                        UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                    }

                    // The link to the family log is set only when that file exists; the link text
                    // comes from JobLog_lnkGen.
                    if (PFT_fp_t.FileDef.File_Exists)
                    {
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink = VB.JobLog_lnkGen(PFT_fp_t.FileDef.File_DPNE);
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #Wrn:[{3}] #Lnk:[{4}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultHasWarning, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink), null);
                }

                // MxGB_CoCiCu
                RfResultEvalCustom_MxGB_CoCi_Ci(ref CheckinList_t, false);
                // As in the attribute mode, check-in gets bare paths (false) and runs before the
                // unlock.
                RfResultEvalCustom_MxGB_CoCi_CU(ref UnlockList_t);
                // global final Part Results
                CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: - - - - - - - - - - - - #Final - - - - - - - - - - - - - - - - - - - - - "), null);
                // Same stamping as the other modes: times, command line and interpreted state for
                // every job part, whether or not it was listed.
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_loop in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    SData.ObjectData_cls ObjectDataSetCur_Obj_t = ObjectDataSetCur_Obj_loop;
                    ObjectDataSetCur_Obj_t.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur = VB.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj_t, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeStart = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeEnd = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessCMDLine = CLAGlobal_Obj.JobParaInfoForProcessCMDLine;

                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #PState:[{3}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur), null);
                }

                // final, write jobresults
                CLAGlobal_Obj.JobData2Result_Write();
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- End..: #Action:[{0}] #Ver:[{1}] #RfResultEvalCustom:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                return Return_Obj_t;
            }
			
			/// <summary>
			/// Returns the part name with .prt appended and its case kept.
			/// </summary>
			private string zzRfResultEvalCustom_MxGB_Get_Part_N(SData.ObjectData_cls ObjectDataSet_Obj_p)
			{
				return ObjectDataSet_Obj_p.ObjectName + ".prt";
			}
			
			/// <summary>
			/// Builds the archive folder as root, then a folder made of the first eight characters
			/// of the name padded with underscores, then the full name. Example: AB12 gives
			/// root\AB12____\AB12, and ABCDEFGHIJ gives root\ABCDEFGH\ABCDEFGHIJ.
			/// </summary>
			private string zzRfResultEvalCustom_MxGB_Get_CB_Archiv_DP(SData.ObjectData_cls ObjectDataSet_Obj_p)
			{
                return System.IO.Path.Combine(System.IO.Path.Combine(CLAGlobal_Obj.JobMgrDataOrg_Root_DP, (ObjectDataSet_Obj_p.ObjectName + global::Microsoft.VisualBasic.Strings.StrDup(8, '_')).Substring(0, 8)), ObjectDataSet_Obj_p.ObjectName);
			}
			
			/// <summary>
			/// Compares two check-box data files for one part and archives them. An empty label
			/// suppresses the per-file message for that file. A missing file gives CBC-01 and a NO
			/// tag. Otherwise the compare runs, and its assembly code is used only when it reports
			/// an error. When an archive root is set, both files are copied and the full report is
			/// written there; CBC-02 marks a failed folder creation and CBC-03 a failed report
			/// write. The report path is returned in ReturnString.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB_CBCompare(SData.ObjectData_cls ObjectDataSetCur_Obj_p, string CB1_DPNE, string CB2_DPNE, string CB_CompName, string CB1_Name, string CB2_Name)
			{
				JFFile.JF_Return_cls Return_Return = new JFFile.JF_Return_cls();
				
				// Default
				string CBMsg_t = "";
				string CBCode_t = "0";
				
				try
				{
					// The evaluator is built from the global check-box settings file; it is
					// created before the file checks, so a failure to construct it lands in the
					// catch with Ex set.
					JobManager.CmdTools.CBTools_2012_05.CheckBox_EvaluateResult_cls CheckBox_EvaluateResult_Obj_t = new JobManager.CmdTools.CBTools_2012_05.CheckBox_EvaluateResult_cls(CLAGlobal_Obj.CB_Setting_DPNE, new JobManager.CmdTools.CheckBox.CBReportSettings_cls(), "");
                    
					// For a missing file its own label is reported as NO, but only when a label
					// was passed; the pre-to-post compare passes an empty first label, so nothing
					// is reported for CB2 there.
					if (string.Compare(CB1_DPNE, "", false) == 0 & string.Compare(CB1_Name, "", false) != 0)
					{
						CBMsg_t += string.Format("[{0}:{1}]", CB1_Name, "NO");
					}
					
					if (string.Compare(CB2_DPNE, "", false) == 0 & string.Compare(CB2_Name, "", false) != 0)
					{
						CBMsg_t += string.Format("[{0}:{1}]", CB2_Name, "NO");
					}
					
					// The non-short-circuit OR tests both paths. In this branch the code and
					// message stay in local variables; only the last two lines of the else branch
					// copy them into the returned object.
					if ((string.Compare(CB1_DPNE, "", false) == 0 | string.Compare(CB2_DPNE, "", false) == 0))
					{
						CBCode_t = "CBC-01";
						CBMsg_t += string.Format("[{0}:{1}]", CB_CompName, "NO");
					}
					else
					{
						CheckBox_EvaluateResult_Obj_t.CB_DataFile1_DPNE = CB1_DPNE;
						CheckBox_EvaluateResult_Obj_t.CB_DataFile2_DPNE = CB2_DPNE;
						VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CheckBox_EvaluateResult_Obj.CB_DataFile1_DPNE: [{0}]", CheckBox_EvaluateResult_Obj_t.CB_DataFile1_DPNE), null);
						VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CheckBox_EvaluateResult_Obj.CB_DataFile2_DPNE: [{0}]", CheckBox_EvaluateResult_Obj_t.CB_DataFile2_DPNE), null);
						
						SData.CheckBoxDataCollection_cls CheckBoxDataCollection_t = new SData.CheckBoxDataCollection_cls();
						CheckBoxConfigSettings.CBConfig_Settings_cls CBConfig_Settings_t = new CheckBoxConfigSettings.CBConfig_Settings_cls();
						CheckBox_EvaluateResult_Obj_t.CB_CompareExcute(ObjectDataSetCur_Obj_p, ref CheckBoxDataCollection_t, ref CBConfig_Settings_t);
						
						// With no error the code stays 0, so a comparison with differences but no
						// hasError flag still counts as successful here.
						if (CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CheckBoxData_CompairResult.AssemblyDataRes.SpecificRes.hasError)
	                    {
	                        CBCode_t = CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CheckBoxData_CompairResult.AssemblyDataRes.ResultCode;
	                    }
						
						if (string.Compare(CB1_Name, "", false) != 0)
						{
	                        CBMsg_t += string.Format("[{0}:{1}]", CB1_Name, CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CbData1.ExecutingReturn.ResultMsgEvaluate); 
						}
						
						if (string.Compare(CB2_Name, "", false) != 0)
						{
	                        CBMsg_t += string.Format("[{0}:{1}]", CB2_Name, CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CbData2.ExecutingReturn.ResultMsgEvaluate);
						}

	                    CBMsg_t += string.Format("[{0}:AS.Check:{1}]", CB_CompName, CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CheckBoxData_CompairResult.AssemblyDataRes.ResultMsgShort);
						
						// Archiving needs JobMgrDataOrg_Root_DP; without it an error is printed,
						// nothing is copied, and the compare result is still returned.
						if (string.Compare(CLAGlobal_Obj.JobMgrDataOrg_Root_DP, "", false) != 0)
						{
	                        string CB_Archiv_DP_t =GBCore.Globals.RfResultEvalCustom_MxGB_Get_CB_Archiv_DP(ObjectDataSetCur_Obj_p);
							
	                        string CB1_Archiv_DPNE_t = System.IO.Path.Combine(CB_Archiv_DP_t, SystemIOTools.ParsePath_NE(CB1_DPNE));
	                        string CB2_Archiv_DPNE_t = System.IO.Path.Combine(CB_Archiv_DP_t, SystemIOTools.ParsePath_NE(CB2_DPNE));
							
							VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("JobMgrDataOrg_Root_DP: [{0}]", CLAGlobal_Obj.JobMgrDataOrg_Root_DP),null);
							VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CB_Archiv_DP: [{0}]", CB_Archiv_DP_t));
							VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CB1_Archiv_DPNE: [{0}]", CB1_Archiv_DPNE_t));
							VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CB2_Archiv_DPNE: [{0}]", CB2_Archiv_DPNE_t));
							
							Return_Return.ReturnString = CB_Archiv_DP_t;
							// From here the returned object is the DirCreate result. On full
							// success its ReturnString becomes the archived report path, which the
							// MxGB evaluation uses as the part's link.
							Return_Return = JFFile.JF_ToolsFile.DirCreate(CB_Archiv_DP_t);
							if (Return_Return.ResultIsEverythingOk)
							{
								// Both copies overwrite files of the same name in the archive
								// folder; the archived names keep the source file names and
								// extensions.
								My.MyProject.Computer.FileSystem.CopyFile(CB1_DPNE, CB1_Archiv_DPNE_t, true);
								My.MyProject.Computer.FileSystem.CopyFile(CB2_DPNE, CB2_Archiv_DPNE_t, true);
								string Next_FN_t = System.IO.Path.Combine(CB_Archiv_DP_t, JFFile.JF_ToolsFile.ParsePath_NE(CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CompairEntireResultFile_DPNE));
								CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_ToResultFile_DPNE(Next_FN_t);
								if (CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_Result.ResultIsEverythingOk)
								{
									Return_Return.ReturnString = Next_FN_t;
								}
								else
								{
									CBCode_t = "CBC-03";
									CBMsg_t += string.Format("{0}", CheckBox_EvaluateResult_Obj_t.CB_Tools_Obj.CB_ResultReportEntire_DoWrite_Result.ResultMsg);
								}
							}
							else
							{
								CBCode_t = "CBC-02";
								CBMsg_t += string.Format("ERR: Create CB-Archiv.Dir:[{0}],[{1}]", CB_Archiv_DP_t, Return_Return.ResultMsgEvaluate);
							}
						}
						else
						{
							VB.PrintObjectValue(VB.PrintType_enum.DoPrintERR, "JobMgrDataOrg_Root_DP", "Missing", true, "");
						}
						
						// A compare that produced no message at all is reported as UnKnown, so the
						// caller never appends an empty tag.
						if (string.Compare(CBMsg_t, "", false) == 0)
						{
							CBMsg_t = "UnKnown";
						}
						
						VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CBRes: #Part:[{0}] #RCode:[{1}] #RMsg:{2}", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_p) + " " + ObjectDataSetCur_Obj_p.ObjectStrucCompactInfoForOutput, CBCode_t, CBMsg_t));
						// Only this branch moves the local code and message into the returned
						// object; for CBC-02 and CBC-03 the text code then overrides the DirCreate
						// result.
						Return_Return.ResultCodeAsString = CBCode_t;
						Return_Return.ResultMsg = CBMsg_t;
					}
				}
				catch (Exception ex)
				{
					// An exception is stored on the result object and the method still returns
					// normally, so the caller decides from the result state.
					Return_Return.Ex = ex;
				}

				VB.Pause("#ToDo: Please Check:[CBRes]", false);
				return Return_Return;
				
			}
			
			/// <summary>
			/// Evaluation for the GB mode. For each part: reset, read the checkout row, compare CB1
			/// with CB2 as a warning-only check, evaluate the refile result, then compare CB2 with
			/// CB3 after the refile. A part goes to check-in only when both the refile and the
			/// CB2-3 compare are OK, and otherwise to unlock. Messages are appended in the order
			/// CO, CB1-2, RF and CB2-3. Check-in includes the messages, then unlock, stamping, the
			/// deletion of the check-box files unless in Test, and the result write.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB()
            {
                JFFile.JF_Return_cls ResultEval_Return = new JFFile.JF_Return_cls();
                JFFile.JF_Return_cls BreakReturn_t = new JFFile.JF_Return_cls(false);
                JFFile.JF_Return_cls ResAllDone_t = new JFFile.JF_Return_cls(false);
                JFFile.JF_Return_cls CreUrlLinkReturn_t = new JFFile.JF_Return_cls(true);
                JFFile.JF_Return_cls CreUrlLinkReturn23_t = new JFFile.JF_Return_cls(true);

                List<SData.ObjectData_cls> CheckinList_t = new List<SData.ObjectData_cls>();
                CheckinList_t.Clear();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls CheckInFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");

                List<SData.ObjectData_cls> UnlockList_t = new List<SData.ObjectData_cls>();
                UnlockList_t.Clear();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls UnLockFile_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");

                // These file paths are shared across all loop iterations; a part whose search does
                // not run keeps the previous part's paths, and the deletion at the end only sees
                // the last values.
                string CB1_FNCur_t = "";
                string CB2_FNCur_t = "";
                string CB3_FNCur_t = "";

                #region "...Init"
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- Start: #Action:[{0}] #Ver:[{1}] #RfResultEvalCustom:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    ObjectDataSetCur_Obj.ObjectIsTcObject = false;
                }
                #endregion
                // Unlike the other modes, this mode sets no marker first; each part's message and
                // code are built from its reset values within the loop.
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_loop in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    SData.ObjectData_cls ObjectDataSetCur_Obj_t = ObjectDataSetCur_Obj_loop;
                    try
                    {
                        // Init ObjectDataSetCur
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ResetToDefaultValues();

                        // The checkout result gates everything else: with a failed checkout the
                        // part gets no compare and no refile evaluation, and lands on the unlock
                        // list.
                        BreakReturn_t = RfResultEvalCustom_MxGB_CoCi_CoListEval(ObjectDataSetCur_Obj_t);
                        CreUrlLinkReturn_t.ResultMsg = "[CB1:][CB2:][CBC1-2:]";
                        CreUrlLinkReturn_t.ResultCodeAsString = "0";

                        if (BreakReturn_t.ResultIsEverythingOk)
                        {
                            // The first file under CBData_DP that matches the part name, any text,
                            // _CB1, any text, .xml is used; for part P100 a file P100_x_CB1_y.xml
                            // matches.
                            CB1_FNCur_t = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAs_Obj.CBData_DP, ObjectDataSetCur_Obj_t.ObjectName + "*_CB1*.xml");
                            CB2_FNCur_t = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAs_Obj.CBData_DP, ObjectDataSetCur_Obj_t.ObjectName + "*_CB2*.xml");
                            if (string.Compare(CB1_FNCur_t, "", false) != 0 & string.Compare(CB2_FNCur_t, "", false) != 0)
                            {
                                CreUrlLinkReturn_t = RfResultEvalCustom_MxGB_CBCompare(ObjectDataSetCur_Obj_t, CB1_FNCur_t, CB2_FNCur_t, "CBC1-2", "CB1", "CB2");
                                // Error markers in the CB1-2 result become WRN markers, so this
                                // compare can only raise the warning flag and never changes the
                                // part's code or list.
                                CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("Err:", "WRN:");
                                CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("ERR:", "WRN:");
                            }

                            // The command-line test is case-insensitive. The replacement turns
                            // [CB1: into [CB1:DrwSnapCr:YES, so an empty [CB1:] becomes
                            // [CB1:DrwSnapCr:YES] and escapes the NP replacement below.
                            if ((string.Compare(CB1_FNCur_t, "", false) != 0) && CLAGlobal_Obj.JobParaInfoForProcessCMDLine.ToUpper().Contains("RunCB1:YES:DrwSnapCr:YES".ToUpper()))
                            {
                                CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("[CB1:", "[CB1:DrwSnapCr:YES");
                            }

                            if ((string.Compare(CB2_FNCur_t, "", false) != 0) && CLAGlobal_Obj.JobParaInfoForProcessCMDLine.ToUpper().Contains("RunCB2:YES:DrwSnapCr:YES".ToUpper()))
                            {
                                CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("[CB2:", "[CB2:DrwSnapCr:YES");
                            }
                        }
                        // Tags that are still empty become NP; with a failed checkout the message
                        // is [CB1:NP][CB2:NP][CBC1-2:NP].
                        CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("[CB1:]", "[CB1:NP]");
                        CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("[CB2:]", "[CB2:NP]");
                        CreUrlLinkReturn_t.ResultMsg = CreUrlLinkReturn_t.ResultMsg.Replace("[CBC1-2:]", "[CBC1-2:NP]");

                        // Default refile tag for parts whose checkout failed; a successful
                        // checkout replaces it with the refile result wrapped in [RF:...].
                        ResAllDone_t.ResultMsg = "[RF:Not.eval]";
                        if (BreakReturn_t.ResultIsEverythingOk)
                        {
                            RefileTools_cls RfTools_Obj_t = new RefileTools_cls();
                            string CB_Archiv_DP_t = GBCore.Globals.RfResultEvalCustom_MxGB_Get_CB_Archiv_DP(ObjectDataSetCur_Obj_t);
                            string ObjectName = ObjectDataSetCur_Obj_t.ObjectName;
                            RefileTools_cls.Rf_Convert_branelor_Res_cls branelor_Res_Obj_t = new RefileTools_cls.Rf_Convert_branelor_Res_cls();
                            JFFile.JF_ToolsFile.JF_FileProcessing_cls RfLog_fp = CLAGlobal_Obj.RfLog_fp_Obj;
                            JFFile.JF_ToolsFile.JF_FileProcessing_cls RfBRANELORLog_fp = CLAGlobal_Obj.RfBRANELORLog_fp_Obj;
                            string Parts_RfDONE_DP = CLAGlobal_Obj.Parts_RfDONE_DP;
                            string Parts_RfNONE_DP = CLAGlobal_Obj.Parts_RfNONE_DP;
                            JobManagerResultSections.ResultSec_cls ResultSec_Obj_t = null;

                            // The refile result for one part comes from the refile log, the second
                            // refile log object, the done and none directories and the part's
                            // archive folder; the two ref objects are created fresh for each part.
                            ResAllDone_t = RfTools_Obj_t.RfNativ_ResultEval_For_Object(ref ObjectDataSetCur_Obj_t, RfLog_fp, RfBRANELORLog_fp, Parts_RfDONE_DP, Parts_RfNONE_DP, CB_Archiv_DP_t, ObjectName
                                , ref branelor_Res_Obj_t, ref ResultSec_Obj_t);
                            ResAllDone_t.ResultMsg = string.Format("[RF:{0}]", ResAllDone_t.ResultMsg);
                        }

                        //init
                        CreUrlLinkReturn23_t.ResultMsg = "[CB3:][CBC2-3:]";
                        // Reset for each part before the CB2-3 compare, so a part that skips the
                        // compare reports [CB3:NP][CBC2-3:NP] with code 0.
                        CreUrlLinkReturn23_t.ResultCodeAsString = "0";

                        if (ResAllDone_t.ResultIsEverythingOk)
                        {
                            // CB3 is searched only after a successful refile. The compare uses the
                            // CB2 file found earlier and an empty first label, so only CB3 gets a
                            // per-file tag.
                            CB3_FNCur_t = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAs_Obj.CBData_DP, ObjectDataSetCur_Obj_t.ObjectName + "*_CB3*.xml");
                            if (string.Compare(CB2_FNCur_t, "", false) != 0 & string.Compare(CB3_FNCur_t, "", false) != 0)
                            {
                                CreUrlLinkReturn23_t = RfResultEvalCustom_MxGB_CBCompare(ObjectDataSetCur_Obj_t, CB2_FNCur_t, CB3_FNCur_t, "CBC2-3", "", "CB3");
                            }

                            if ((string.Compare(CB3_FNCur_t, "", false) != 0) && CLAGlobal_Obj.JobParaInfoForProcessCMDLine.ToUpper().Contains("RunCB3:YES:DrwSnapCr:YES".ToUpper()))
                            {
                                CreUrlLinkReturn23_t.ResultMsg = CreUrlLinkReturn23_t.ResultMsg.Replace("[CB3:", "[CB3:DrwSnapCr:YES");
                            }
                        }

                        CreUrlLinkReturn23_t.ResultMsg = CreUrlLinkReturn23_t.ResultMsg.Replace("[CB3:]", "[CB3:NP]");
                        CreUrlLinkReturn23_t.ResultMsg = CreUrlLinkReturn23_t.ResultMsg.Replace("[CBC2-3:]", "[CBC2-3:NP]");

                        // A part with a successful refile is still unlocked when the CB2-3 compare
                        // fails; a CB1-2 difference alone never unlocks a part.
                        if (ResAllDone_t.ResultIsEverythingOk & CreUrlLinkReturn23_t.ResultIsEverythingOk)
                        {
                            CheckinList_t.Add(ObjectDataSetCur_Obj_t);
                        }
                        else
                        {
                            UnlockList_t.Add(ObjectDataSetCur_Obj_t);
                            if (!ResAllDone_t.ResultIsEverythingOk)
                            {
                                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CoCi.: #Part:[{0}] Cu because part has Rf.Error: #RfCode:[{1}] #RfMsg:{2}", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ResAllDone_t.ResultCode, ResAllDone_t.ResultMsg), null);
                            }
                            if (!CreUrlLinkReturn23_t.ResultIsEverythingOk)
                            {
                                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CoCi.: #Part:[{0}] Cu because part has CB2-3.Error: #CBCode:[{1}] #CBMsg:{2}", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, CreUrlLinkReturn23_t.ResultCode, CreUrlLinkReturn23_t.ResultMsg), null);
                            }
                        }

                        // The checkout message is appended to the reset message, and the checkout
                        // code becomes the part's code before the later steps may replace it.
                        SData.ObjectProcessData_cls ObjectProcessingCur_Obj = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                        ObjectProcessingCur_Obj.ProcessResultMsg += BreakReturn_t.ResultMsg;
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = BreakReturn_t.ResultCodeAsString;
                        // Code priority: the checkout code stays unless the refile failed, in
                        // which case the refile code wins; the CB2-3 code is used only when the
                        // refile succeeded and the compare failed.
                        if (BreakReturn_t.ResultIsEverythingOk)
                        {
                            SData.ObjectProcessData_cls ObjectProcessingCur_Obj1 = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            ObjectProcessingCur_Obj1.ProcessResultMsg += CreUrlLinkReturn_t.ResultMsg;
                            if (!CreUrlLinkReturn_t.ResultIsEverythingOk)
                            {
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultHasWarning = true;
                            }

                            SData.ObjectProcessData_cls ObjectProcessingCur_Obj2 = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            ObjectProcessingCur_Obj2.ProcessResultMsg += ResAllDone_t.ResultMsg;
                            if (!ResAllDone_t.ResultIsEverythingOk)
                            {
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = ResAllDone_t.ResultCodeAsString;
                            }

                            SData.ObjectProcessData_cls ObjectProcessingCur_Obj3 = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            ObjectProcessingCur_Obj3.ProcessResultMsg += CreUrlLinkReturn23_t.ResultMsg;
                            // The link is the CB2-3 return string, the archived report path when
                            // archiving succeeded, and can therefore be empty.
                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink = CreUrlLinkReturn23_t.ReturnString;
                            if ((!CreUrlLinkReturn23_t.ResultIsEverythingOk) && ResAllDone_t.ResultIsEverythingOk)
                            {
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = CreUrlLinkReturn23_t.ResultCodeAsString;
                            }
                        }

                        // An empty link falls back to the part's archive folder, so every part
                        // reached here ends with some link.
                        if (string.Compare(ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink, "", false) == 0)
                        {
                            ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink = GBCore.Globals.RfResultEvalCustom_MxGB_Get_CB_Archiv_DP(ObjectDataSetCur_Obj_t);
                        }
                    }
                    catch (Exception e)
                    {
                        // A thrown exception appends its text to the message and overrides the
                        // code with GB-EX-100. The list add is near the end of the try block, so a
                        // part that throws earlier joins neither list.
                        SData.ObjectProcessData_cls ObjectProcessingCur_Obj4 = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                        ObjectProcessingCur_Obj4.ProcessResultMsg += JFFile.JF_ErrHandler_cls.MyAppl_ExToStr(JFFile.JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, e, "RfResultEvalCustom_MxGB");
                        ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = string.Format("GB-EX-100");
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #Wrn:[{3}] #Lnk:[{4}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultHasWarning, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultLink), null);
                }

                // True adds each part's result message to its check-in line, unlike the other two
                // modes.
                RfResultEvalCustom_MxGB_CoCi_Ci(ref CheckinList_t, true);
                RfResultEvalCustom_MxGB_CoCi_CU(ref UnlockList_t);

                // global final Part Results
                CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: - - - - - - - - - - - - #Final - - - - - - - - - - - - - - - - - - - - - "), null);
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_loop in CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    SData.ObjectData_cls ObjectDataSetCur_Obj_t = ObjectDataSetCur_Obj_loop;
                    ObjectDataSetCur_Obj_t.ObjectDataTableProcStateCol = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                    ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur = VB.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref ObjectDataSetCur_Obj_t, CLAGlobal_Obj.JobData1ToProcess.JobData_Obj);
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeStart = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessTimeEnd = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd;
                    ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessCMDLine = CLAGlobal_Obj.JobParaInfoForProcessCMDLine;

                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("P.Res: #Part:[{0}] #RCode:[{1}] #RMsg:{2} #PState:[{3}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg, ObjectDataSetCur_Obj_t.ObjectProcStateColStatusCur), null);
                }
                // The check-box files are deleted only outside Test mode and only for the paths
                // left in the shared variables after the loop.
                if (!CLAGlobal_Obj.Test)
                {
                    if (string.Compare(CB1_FNCur_t, "", false) != 0)
                    {
                        JFFile.JF_ToolsFile.FileDelete(CB1_FNCur_t);
                    }
                    if (string.Compare(CB2_FNCur_t, "", false) != 0)
                    {
                        JFFile.JF_ToolsFile.FileDelete(CB2_FNCur_t);
                    }
                    if (string.Compare(CB3_FNCur_t, "", false) != 0)
                    {
                        JFFile.JF_ToolsFile.FileDelete(CB3_FNCur_t);
                    }
                }
                CLAGlobal_Obj.JobData2Result_Write();
                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("------------- End..: #Action:[{0}] #Ver:[{1}] #RfResultEvalCustom:[{2}] ---------------", CmdToolName, VersionStamp, CLAs_Obj.RfResultEvalCustom), null);
                return ResultEval_Return;
            }
			
			/// <summary>
			/// Writes the check-in list and runs the check-in program through mql, then scores each
			/// listed part from the run log. One line per part holds its file path, plus its quoted
			/// message when the flag is set. When the extra-save switch is on, files saved during
			/// the refile that are not job parts are added with the job start time. Nothing is
			/// written or run when the list stays empty.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB_CoCi_Ci(ref List<SData.ObjectData_cls> ObjectDataSets_CiCo_Ci_p, bool CiList_ProcessResultMsg_Add_p)
			{
				JFFile.JF_Return_cls Return_Obj_t = new JFFile.JF_Return_cls();
				JFFile.JF_ToolsFile.JF_FileProcessing_cls CiList_MxFP_Obj_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
				
				JFFile.JF_ToolsFile.JF_FileProcessing_cls CiRun_log_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
				JFFile.JF_FileDef_cls File_Ftemp_t = new JFFile.JF_FileDef_cls();
				JFFile.JF_FileDef_cls File_Ftemp1_t = new JFFile.JF_FileDef_cls();
				
				// The list file sits in the refile-done directory, and environment values in the
				// path are expanded by StringEnvironValuesGet.
				CiList_MxFP_Obj_t.FileDef.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_30_CiList.txt"));
                // The log read after a real run is this path derived from the list file name; it
                // is not the stdout or stderr file passed to mql.
                string CiRun_log_DPNE_t = SystemIOTools.ParsePath_E_Replace(SystemIOTools.ParsePath_NExtendAtEnd(CiList_MxFP_Obj_t.FileDef.File_DPNE, "_mx_checkin"), ".log");

				
				CiRun_log_fp_t.FileDef.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_31_CiRun_stdOut.txt"));
				File_Ftemp_t.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_32_CiRun_stdErr.txt"));
				
				foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in ObjectDataSets_CiCo_Ci_p)
				{
                    string PartKeyCur_t = RfNativPartkey(ObjectDataSetCur_Obj_t);

                    // StringTemp is a scratch field of the list object, rebuilt for each part
                    // before it is added as a line.
                    CiList_MxFP_Obj_t.StringTemp = ObjectDataSetCur_Obj_t.ObjectFs_DPNE;
                    if (CiList_ProcessResultMsg_Add_p)
                    {
                        CiList_MxFP_Obj_t.StringTemp += string.Format(";'{0}'", ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg);
                    }
                    CiList_MxFP_Obj_t.ListOfString_AddString(CiList_MxFP_Obj_t.StringTemp);
                    VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiLis: #Part:[{0}] #CiInfo:[{1}]", PartKeyCur_t + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, CiList_MxFP_Obj_t.StringTemp));

				}

                Dictionary<string, string> RfNativ_ExtraSavedFiles_Dict_t=new Dictionary<string,string>();
                JFFile.JF_FileDef_cls RfNativ_ExtraSavedFiles_File_Ftemp_t = new JFFile.JF_FileDef_cls();
                JFFile.JF_FileDef_cls RfNativ_ExtraSavedFiles_File_Ftemp1_t = new JFFile.JF_FileDef_cls();
                string PartKeyCur_t1;

                // Extra saved files are looked for only when this switch is on; their check-in
                // outcome is not scored, since the evaluation below only covers the parts passed
                // in.
                if (CLAs_Obj.CoCi_CiExtraSavedFilesAsBool)
                {
                    RfNativ_ExtraSavedFiles_Dict_t=new Dictionary<string,string>();
                    VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiExS: #Debug: Bevor Start: Me.CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj"));
                    SData.JobDataObjectsPackage_cls JobData1ToProcess_t = CLAGlobal_Obj.JobData1ToProcess;
                    SData.ObjectDataSet_cls ObjectDataSet_t = JobData1ToProcess_t.ObjectDataSet_Obj;
                    // The part set is passed by ref through a local and assigned back to the
                    // package afterwards; the syslog method reads it without replacing it.
                    RfNativ_ExtraSavedFiles_Dict_t = RfNativ_ExtraSavedFiles_GetFrom_Nx_Syslog(ref ObjectDataSet_t);
                    JobData1ToProcess_t.ObjectDataSet_Obj = ObjectDataSet_t;
                    VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiExS: #Debug: After Start: Me.CLAGlobal_Obj.JobData1ToProcess.ObjectDataSet_Obj:RfNativ_ExtraSavedFiles_Dict.Count:[{0}]", RfNativ_ExtraSavedFiles_Dict_t.Count));


                    if (RfNativ_ExtraSavedFiles_Dict_t.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> RfNativ_ExtraSavedFilesCur_Dict_t in RfNativ_ExtraSavedFiles_Dict_t)
                        {
                            PartKeyCur_t1 = RfNativ_ExtraSavedFilesCur_Dict_t.Key;
                            RfNativ_ExtraSavedFiles_File_Ftemp_t.File_DPNE = RfNativ_ExtraSavedFilesCur_Dict_t.Value;
                            // The copy target is the folder that ParsePath_PTopReplace builds from
                            // the done directory and 05-Parts_ExtraSaved, keeping the saved file's
                            // name and extension.
                            RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE = System.IO.Path.Combine(SystemIOTools.ParsePath_PTopReplace(CLAGlobal_Obj.Parts_RfDONE_DP, "05-Parts_ExtraSaved"), RfNativ_ExtraSavedFiles_File_Ftemp_t.File_NE);
                            if (SystemIOTools.DirCreate(RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DP).ResultIsEverythingOk)
                            {
                                try
                                {
                                    // In Test mode nothing is copied; a failed copy is only logged
                                    // and the code falls back to the original file below.
                                    if (!CLAGlobal_Obj.Test)
                                    {
                                        My.MyProject.Computer.FileSystem.CopyFile(RfNativ_ExtraSavedFiles_File_Ftemp_t.File_DPNE, RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE, true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiExS: Copy Start from:[{0}] to:[{1}]", RfNativ_ExtraSavedFiles_File_Ftemp_t.File_DPNE, RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE), null);
                                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiExS: |-> Copy:ERR:[{0}]", ex.Message), null);
                                }

                            }
                            // When no copy exists, the original saved path goes into the check-in
                            // list instead.
                            if( !System.IO.File.Exists(RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE))
                            {
                                RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE=RfNativ_ExtraSavedFiles_File_Ftemp_t.File_DPNE;
                                VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiExS: Use Origin Files [{0}]",RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE), null);
                            }
                            
                            // The non-short-circuit OR adds the line in Test mode even when the
                            // file does not exist, so a test run still shows the extra entry.
                            if (CLAGlobal_Obj.Test | System.IO.File.Exists(RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE))
                            {
                                DateTime JobCreateDate_Dt = CLAGlobal_Obj.JobData1ToProcess.JobData_Obj.ProcessEntireTimeStart;
                                // The job start time is converted to local time and written as
                                // day.month.year:hour:minute:second, with two-digit fields and a
                                // four-digit year.
                                string CiEx_CheckinTime_t = JobCreateDate_Dt.ToLocalTime().Day.ToString("00") + "." + JobCreateDate_Dt.ToLocalTime().Month.ToString("00") + "." + JobCreateDate_Dt.ToLocalTime().Year.ToString("0000") + ":" + JobCreateDate_Dt.ToLocalTime().Hour.ToString("00") + ":" + JobCreateDate_Dt.ToLocalTime().Minute.ToString("00") + ":" + JobCreateDate_Dt.ToLocalTime().Second.ToString("00");
                                CiList_MxFP_Obj_t.StringTemp = string.Format("{0}" + ";;" + "{1}", RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE, CiEx_CheckinTime_t);
                                CiList_MxFP_Obj_t.ListOfString_AddString(CiList_MxFP_Obj_t.StringTemp);
                                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiExt: #Part:[{0}] #CiDPNE:[{1}] #CiCheckDate:[{2}]", PartKeyCur_t1, RfNativ_ExtraSavedFiles_File_Ftemp1_t.File_DPNE,CiEx_CheckinTime_t));
                            }
                                
                        }
                    }
                }

                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CiLis: #CiList_fp:[nLines:{0}/File_DPNE:{1}] ", CiList_MxFP_Obj_t.nLines, CiList_MxFP_Obj_t.FileDef.File_DPNE));
                // With an empty list no file is written, no command runs and no part gets a CI
                // result.
                if (CiList_MxFP_Obj_t.nLines > 0)
                {
                    CiList_MxFP_Obj_t.FileWriteAllText(false);
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiLis: #CiList_fp: - - - - - - - - - - - - Inhalt Start - - - - - - - - - - - - ", CiList_MxFP_Obj_t.FileDef.File_DPNE, CiList_MxFP_Obj_t.nLines), null);
                    foreach (string TextLineCur_t in CiList_MxFP_Obj_t.ListOfString)
                    {
                        VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiLis: {0}", TextLineCur_t), null);
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiLis: #CiList_fp: - - - - - - - - - - - - Inhalt Ende  - - - - - - - - - - - - ", CiList_MxFP_Obj_t.FileDef.File_DPNE, CiList_MxFP_Obj_t.nLines), null);

                    string MxCommand_mql_cmdpath_t =JFSystem.StringEnvironValuesGet(CLAs_Obj.mql_exe_DPNE) ;
                    // The command runs the program SYS_RefilePart with checkin and the list file
                    // as input, sends stdout and stderr to the two numbered files, and has
                    // environment values expanded across the whole argument string.
                    string MxCommand_mql_Cmd_t = JFSystem.StringEnvironValuesGet("-b " + CLAs_Obj.MatrixSiteId + " -t -v -c " + ResetOwningSite_cls.QuoteArg("exec prog " + "SYS_RefilePart" + " checkin -i " + ResetOwningSite_cls.MqlQuote(CiList_MxFP_Obj_t.FileDef.File_DPNE)) + " -stdout:" + ResetOwningSite_cls.QuoteArg(CiRun_log_fp_t.FileDef.File_DPNE) + " -stderr:" + ResetOwningSite_cls.QuoteArg(File_Ftemp_t.File_DPNE));
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CiMql: #CiMqlCmd:[{0} {1}]", MxCommand_mql_cmdpath_t, MxCommand_mql_Cmd_t), null);
                    
                    // The program runs only with the check-in switch on and outside Test mode;
                    // otherwise Return_Obj_t stays the object created at the start, and the
                    // evaluation reads its state.
                    if (CLAs_Obj.CoCi_CiDoAsBool & !CLAGlobal_Obj.Test)
                    {
                        bool ShellRef_Bool_t = false;
                        string ShellRef_Str1_t = "";
                        string ShellRef_Str2_t = "";
                        Return_Obj_t = VB.ShellExecute("MQL CoCiCu:Ci", MxCommand_mql_cmdpath_t, MxCommand_mql_Cmd_t, ref ShellRef_Bool_t, ref ShellRef_Str1_t, ref ShellRef_Str2_t, 1200000, null, null, "", "", "");
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("MqlCi: #CiMqlCmdRunResult:[{0}]", Return_Obj_t.ResultMsgEvaluate), null);

                    
                    // Test mode scores the check-in from the checkout log at mxCoRun_Log_DPNE, so
                    // rows from that log stand in for check-in rows.
                    if (CLAGlobal_Obj.Test)
                    {
                        RfResultEvalCustom_MxGB_CoCiCu_Eval(CoCiCu_Enum.CI, ref ObjectDataSets_CiCo_Ci_p, CLAs_Obj.mxCoRun_Log_DPNE, Return_Obj_t);
                    }
                    else
                    {
                        //now do log eval 
                        RfResultEvalCustom_MxGB_CoCiCu_Eval(CoCiCu_Enum.CI, ref ObjectDataSets_CiCo_Ci_p, CiRun_log_DPNE_t, Return_Obj_t);
                    }
                }

                return Return_Obj_t;
				
			}
			public enum CoCiCu_Enum
			{
			    /// <summary>
			    /// The values are powers of two (1, 2, 4). ToString() gives the names used in the
			    /// "DRAVOVIA-CO", "DRAVOVIA-CI" and "DRAVOVIA-CU" code prefixes and in the messages.
			    /// </summary>
			    CO = 1
                , CI = 2
                , CU = 4
			}
			
			/// <summary>
			/// Scores each listed part from a run log in CSV form. Each part starts as -901 with an
			/// Unkown tag, for example GB-CI-901. A failed mql return gives -902 and an unreadable
			/// log gives -903; in both cases the part's own result is left as it was and the
			/// outcome only goes to the trace log. Otherwise the first row with at least three
			/// cells whose first cell's file name matches the part name, ignoring case, supplies
			/// the code and message; no such row gives -904.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB_CoCiCu_Eval(CoCiCu_Enum CoCiCu_p, ref List<SData.ObjectData_cls> ObjectDataSets_p, string CoCiCu_log_DPNE_p, JFFile.JF_Return_cls CiMqlProcessReturn_Obj_r)
            {
                JFFile.JF_Return_cls Return_Obj_t = new JFFile.JF_Return_cls();

                // The log is read only inside the try block, so a read that throws stores the
                // exception on the return object and skips all parts still left.
                JFFile.JF_ToolsFile.JF_FileProcessing_cls CiRun_log_fp = new JFFile.JF_ToolsFile.JF_FileProcessing_cls(CoCiCu_log_DPNE_p);
                string Data_Ret_Code_t = "";
                string Data_ResponseMsg_t = "";
                bool Data_Found_t = false;
                // For example, CI gives the prefix "DRAVOVIA-CI", so a missing row becomes
                // "DRAVOVIA-CI-904".
                string Results_code_pre_ext_t = "GB-" + CoCiCu_p.ToString();

                try
                {
                    CiRun_log_fp.FileReadAllText();

                    // Result aus Log Datei lesen
                    foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in ObjectDataSets_p)
                    {
                        string Item_WSFilename_FullPath = ObjectDataSetCur_Obj_t.ObjectName + ".prt";
                        Data_Found_t = false;

                        Data_ResponseMsg_t = string.Format("[{0}:Unkown]", CoCiCu_p.ToString());
                        Data_Ret_Code_t = Results_code_pre_ext_t + "-901";

                        // The mql return is checked before the log, so a failed run reports -902
                        // even when an older log file could be read.
                        if (CiMqlProcessReturn_Obj_r.ResultIsEverythingOk == false)
                        {
                            Data_Ret_Code_t = Results_code_pre_ext_t + "-902";
                            Data_ResponseMsg_t = string.Format("[{0}:{1}:{2}:{3}]", CoCiCu_p.ToString(), Data_Ret_Code_t, CoCiCu_p.ToString() + ".Mql.Err", CiMqlProcessReturn_Obj_r.ResultMsgEvaluate);
                        }
                        else if (CiRun_log_fp.Result.ResultIsEverythingOk == false)
                        {
                            Data_Ret_Code_t = Results_code_pre_ext_t + "-903";
                            Data_ResponseMsg_t = string.Format("[{0}:{1}:{2}]", CoCiCu_p.ToString(), Data_Ret_Code_t, CoCiCu_p.ToString() + ".Data not found");
                        }
                        else
                        {
                            foreach (JFFile.JF_ToolsFile.csv_cls.csvLine_cls TextLineCur_t in CiRun_log_fp.csv_Obj.csvLines)
                            {
                                // Example: a row whose first cell is a path to p100.prt, with
                                // second cell 0 and third cell done, matches part P100 and gives
                                // code 0 and message [CI:done].
                                if (TextLineCur_t.csvRowCell.Count >= 3 && String.Compare(SystemIOTools.ParsePath_N(TextLineCur_t.csvRowCell[0]).ToUpper(), ObjectDataSetCur_Obj_t.ObjectName.ToUpper(), false) == 0)
                                {
                                    Data_Found_t = true;
                                    Data_Ret_Code_t = TextLineCur_t.csvRowCell[1];
                                    Data_ResponseMsg_t = string.Format("[{0}:{1}]", CoCiCu_p.ToString(), TextLineCur_t.csvRowCell[2]);
                                    break;
                                }
                            }
                            if (Data_Found_t == false)
                            {
                                // The message names the log as .. followed by its top folder and
                                // file name, which keeps the full path out of the part result.
                                Data_Ret_Code_t = Results_code_pre_ext_t + "-904";
                                Data_ResponseMsg_t = string.Format("[{0}:{1}:{2}]", CoCiCu_p.ToString(), Data_Ret_Code_t, CoCiCu_p.ToString() + ".ERR:NO Result found in: .." + Path.DirectorySeparatorChar + SystemIOTools.ParsePath_PTop(CiRun_log_fp.FileDef.File_DPNE) + Path.DirectorySeparatorChar + CiRun_log_fp.FileDef.File_NE);
                            }

                            SData.ObjectProcessData_cls ObjectProcessData_Cur_Obj = ObjectDataSetCur_Obj_t.ProcessData_Obj;
                            // The tag is appended, so a part keeps all earlier tags and gains one
                            // for each run it takes part in.
                            ObjectProcessData_Cur_Obj.ProcessResultMsg += Data_ResponseMsg_t;

                            //Save that only one was not ok
                            if (string.Compare(Data_Ret_Code_t, "0", false) != 0 & string.Compare(ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode, "0", false) == 0)
                            {
                                // Only a part still coded 0 takes the new code. Example: a part
                                // that already holds GB-CO-900 keeps it even when the check-in row
                                // gives 1, so the first failure stays visible.
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = Data_Ret_Code_t;
                            }

                            // After an unlock every part is forced to DRAVOVIA-CU-911, whatever the
                            // log says, so an unlocked part is never reported as success.
                            if (CoCiCu_p == CoCiCu_Enum.CU)
                            {
                                Data_Ret_Code_t = Results_code_pre_ext_t + "-911";
                                ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultCode = Data_Ret_Code_t;
                            }
                        }
                        VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("{0}Res: #Part:[{1}] #RCode:[{2}] #RMsg:{3}", CoCiCu_p.ToString(), Item_WSFilename_FullPath + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, Data_Ret_Code_t, Data_ResponseMsg_t));
                    }
                }
                catch (Exception ex)
                {
                    Return_Obj_t.Ex = ex;
                }
                return Return_Obj_t;
            }

			/// <summary>
			/// The name keeps its case here, unlike RfNativPartkey, and is used for log output and
			/// for the file search in the unlock step.
			/// </summary>
			private string RfResultEvalCustom_MxGB_Get_Part_N(SData.ObjectData_cls ObjectDataSet_Obj_p)
            {
                return ObjectDataSet_Obj_p.ObjectName + ".prt";
            }
			
			
			/// <summary>
			/// Writes the unlock list and runs the unlock program through mql, then scores the
			/// parts through the CU evaluation. Each line holds the part's file path and its quoted
			/// result message. A part with no existing file is searched for again under the none
			/// directory, and if still not found the bare file name is used. The command runs only
			/// outside Test mode.
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB_CoCi_CU(ref  List<SData.ObjectData_cls>  ObjectDataSets_CiCo_Cu_p)
            {
                JFFile.JF_Return_cls MxCmd_Return = new JFFile.JF_Return_cls();
                JFFile.JF_ToolsFile.JF_FileProcessing_cls UnlockList_MxFP_Obj_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
                JFFile.JF_ToolsFile.JF_FileProcessing_cls UnLockRun_log_fp_t = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
                JFFile.JF_FileDef_cls File_Ftemp_t = new JFFile.JF_FileDef_cls();
                JFFile.JF_FileDef_cls File_Ftemp1_t = new JFFile.JF_FileDef_cls();

                // The list file sits next to the check-in list in the refile-done directory, with
                // its own stdout and stderr files and a derived log path for the evaluation.
                UnlockList_MxFP_Obj_t.FileDef.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_40_CuList.txt"));
                string UnlockRun_log_DPNE_t = SystemIOTools.ParsePath_E_Replace(SystemIOTools.ParsePath_NExtendAtEnd(UnlockList_MxFP_Obj_t.FileDef.File_DPNE, "_mx_unlock"), ".log");

                UnLockRun_log_fp_t.FileDef.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_41_CuRun_stdOut.txt"));
                File_Ftemp_t.File_DPNE = JFSystem.StringEnvironValuesGet(System.IO.Path.Combine(CLAGlobal_Obj.Parts_RfDONE_DP, "_42_CuRun_stdErr.txt"));

                // FileExist file
                foreach (SData.ObjectData_cls ObjectDataSetCur_Obj_t in ObjectDataSets_CiCo_Cu_p)
                {
                    // File.Exists returns false for an empty or null path, so parts whose file was
                    // never found are searched for again as well.
                    if (!System.IO.File.Exists(ObjectDataSetCur_Obj_t.ObjectFs_DPNE))
                    {
                        // try again: found
                        ObjectDataSetCur_Obj_t.ObjectFs_DPNE = JFFile.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal_Obj.Parts_RfNONE_DP, RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t));
                        if (string.Compare(ObjectDataSetCur_Obj_t.ObjectFs_DPNE, "", false) == 0)
                        {
                            // When the second search also fails, the bare name with .prt is
                            // written, so the list never has an empty path field.
                            ObjectDataSetCur_Obj_t.ObjectFs_DPNE = RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t);
                        }
                    }
                    // Every part gets a line, whatever its state, so the list has as many lines as
                    // parts passed in.
                    UnlockList_MxFP_Obj_t.StringTemp = string.Format("{0};'{1}'", ObjectDataSetCur_Obj_t.ObjectFs_DPNE, ObjectDataSetCur_Obj_t.ProcessData_Obj.ProcessResultMsg);
                    UnlockList_MxFP_Obj_t.ListOfString_AddString(UnlockList_MxFP_Obj_t.StringTemp);
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CuLis: #Part:[{0}] #CuInfo:[{1}]", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj_t) + " " + ObjectDataSetCur_Obj_t.ObjectStrucCompactInfoForOutput, UnlockList_MxFP_Obj_t.StringTemp), null);
                }

                if (UnlockList_MxFP_Obj_t.nLines > 0)
                {
                    UnlockList_MxFP_Obj_t.FileWriteAllText(false);
                    string MxCommand_mql_cmdpath_t = JFSystem.StringEnvironValuesGet(CLAs_Obj.mql_exe_DPNE);
                    string MxCommand_mql_Cmd_t = JFSystem.StringEnvironValuesGet("-b " + CLAs_Obj.MatrixSiteId + " -t -v -c " + ResetOwningSite_cls.QuoteArg("exec prog " + "SYS_RefilePart" + " unlock -i " + ResetOwningSite_cls.MqlQuote(UnlockList_MxFP_Obj_t.FileDef.File_DPNE)) + " -stdout:" + ResetOwningSite_cls.QuoteArg(UnLockRun_log_fp_t.FileDef.File_DPNE) + " -stderr:" + ResetOwningSite_cls.QuoteArg(File_Ftemp_t.File_DPNE));
                    // In Test mode the command is only logged and never run, and MxCmd_Return
                    // stays the object created at the start.
                    if (CLAGlobal_Obj.Test)
                    {
                        VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CuMql: #CuRun_log_DPNE:[{0}] #found:[{1}]", UnlockRun_log_DPNE_t, System.IO.File.Exists(UnlockRun_log_DPNE_t)));
                        VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CuMql: #CuMqlCmd:#Debug:[{0} {1}]", MxCommand_mql_cmdpath_t, MxCommand_mql_Cmd_t));
                    }
                    else
                    {
                        VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CuMql: #CuMqlCmd:[{0} {1}]", MxCommand_mql_cmdpath_t, MxCommand_mql_Cmd_t), null);
                        if (!CLAGlobal_Obj.Test)
                        {
                            bool ShellRef_Bool_t = false;
                            string ShellRef_Str1_t = "";
                            string ShellRef_Str2_t = "";
                            MxCmd_Return = VB.ShellExecute("MQL CoCiCu:Cu", MxCommand_mql_cmdpath_t, MxCommand_mql_Cmd_t, ref ShellRef_Bool_t, ref ShellRef_Str1_t, ref ShellRef_Str2_t, 1200000, null, null, "", "", "");
                        }
                    }
                    VB.LogFilesWrite_zzTracActionInfo_logS(string.Format("CuMql: #CuMqlCmdRunResult:[{0}]", MxCmd_Return.ResultMsgEvaluate), null);

                    // Test mode again reads the checkout log; in every case the CU evaluation then
                    // sets each part to GB-CU-911 unless the -902 or -903 branch applied.
                    if (CLAGlobal_Obj.Test)
                    {
                        RfResultEvalCustom_MxGB_CoCiCu_Eval(CoCiCu_Enum.CU, ref ObjectDataSets_CiCo_Cu_p, CLAs_Obj.mxCoRun_Log_DPNE, MxCmd_Return);
                    }
                    else
                    {
                        //now do log eval
                        RfResultEvalCustom_MxGB_CoCiCu_Eval(CoCiCu_Enum.CU, ref ObjectDataSets_CiCo_Cu_p, UnlockRun_log_DPNE_t, MxCmd_Return);
                    }
                }
                return MxCmd_Return;
			}
			
			/// <summary>
			/// Looks up the part's row in the checkout log. The log is read once and kept in blz,
			/// so later calls for other parts reuse the parsed rows. The first row with at least
			/// three cells whose first cell's file name matches the part name, ignoring case, is
			/// used. Code text 0 resets the result to OK, and any other code gives numeric code 1.
			/// The message is [CO: plus the third cell plus ]. Example: row …\P100.prt, 0, ok for
			/// part p100 gives code 0 and [CO:ok].
			/// </summary>
			private JFFile.JF_Return_cls RfResultEvalCustom_MxGB_CoCi_CoListEval(SData.ObjectData_cls ObjectDataSetCur_Obj)
            {
                JFFile.JF_Return_cls Return_Obj_t = new JFFile.JF_Return_cls();
                // 3/2018: optimize parse code only once for coco
                if (blz == null)
                    blz = new JFFile.JF_ToolsFile.JF_FileProcessing_cls("");
                // The log path is set and read only while the cached object has an empty path, so
                // the first call decides which file is used for the life of the instance.
                JFFile.JF_ToolsFile.JF_FileProcessing_cls blz_t = blz;
                if (string.Compare(blz_t.FileDef.File_DPNE, "", false) == 0)
                {
                    blz_t.FileDef.File_DPNE = CLAs_Obj.mxCoRun_Log_DPNE;
                    blz_t.FileReadAllText();
                }

                string ProcessResultMessage_t = "";
                string Results_code_t = "";
                bool Data_Found_t = false;

                foreach (JFFile.JF_ToolsFile.csv_cls.csvLine_cls TextLineCur_t in blz_t.csv_Obj.csvLines)
                {
                    // Only the first matching row counts because of the break; a second row for
                    // the same part is ignored.
                    if (TextLineCur_t.csvRowCell.Count >= 3 && String.Compare(SystemIOTools.ParsePath_N(TextLineCur_t.csvRowCell[0]).ToUpper(), (ObjectDataSetCur_Obj.ObjectName.ToUpper()), false) == 0)
                    {
                        Data_Found_t = true;
                        Results_code_t = TextLineCur_t.csvRowCell[1];
                        ProcessResultMessage_t += string.Format("[CO:{1}]", CoCiCu_Enum.CO.ToString(), TextLineCur_t.csvRowCell[2]);

                        // The code is compared as exact text, so 00 or a code with blanks counts
                        // as a failure.
                        if (string.Compare(Results_code_t, "0", false) == 0)
                        {
                            Return_Obj_t.ResetResultValuesToOk();
                        }
                        else
                        {
                            Return_Obj_t.ResultCode = 1;
                        }
                        break;
                    }
                }

                // A part with no row in the checkout log gets the numeric code 900 and the text
                // code DRAVOVIA-CO-900, which marks its checkout as failed.
                if (Data_Found_t == false)
                {
                    Return_Obj_t.ResultCode = 900;
                    Results_code_t = "GB-CO-900";
                    // This replaces any message built so far with the error text, which names the
                    // log by its top folder and file name.
                    ProcessResultMessage_t = string.Format("[CO:{0}:{1}]", Results_code_t, "ERR:NO Co Result found in: .." + Path.DirectorySeparatorChar + SystemIOTools.ParsePath_PTop(blz_t.FileDef.File_DPNE) + Path.DirectorySeparatorChar + blz_t.FileDef.File_NE);
                }

                // Only the local reference is cleared; the field blz keeps the parsed log for the
                // next call.
                blz_t = null;
                Return_Obj_t.ResultCodeAsString = Results_code_t;
                Return_Obj_t.ResultMsg = ProcessResultMessage_t;
                VB.LogFilesWrite_zzTracActionInfo_logV(string.Format("CoRes: #Part:[{0}] #RCode:[{1}] #RMsg:{2}", RfResultEvalCustom_MxGB_Get_Part_N(ObjectDataSetCur_Obj) + " " + ObjectDataSetCur_Obj.ObjectStrucCompactInfoForOutput, Results_code_t, ProcessResultMessage_t));

                return Return_Obj_t;
            }
            /// <summary>
            /// Per-instance cache of the parsed checkout log, null until the first checkout lookup;
            /// every evaluation mode shares it.
            /// </summary>
            private JFFile.JF_ToolsFile.JF_FileProcessing_cls blz;
		}
	}
}
