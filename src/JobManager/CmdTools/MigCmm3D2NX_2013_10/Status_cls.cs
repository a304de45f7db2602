/*
 * Builds the input-list files for three steps of a migration job from the job data in
 * CLAs_Obj.Globals.JobData1ToProcess. Each public static entry point wraps the options object in a
 * new Status_cls and runs one generator. The initial and remigrate generators walk the job
 * datasets and turn each IDEAS or PRO object into one text line. They drop repeated lines with
 * ListHoldsLine and write the result to Status_initial_InpList_DPNE. The initial generator also
 * reads the extract at TcDataSetExtract_DPNE and leaves out datasets that already have the
 * approved status. The final generator groups datasets by item revision, checks each one against
 * the extract, records result codes on every dataset, writes the list and then checkpoints the job
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using System.Linq;
using System.Text;

using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;

using JobManager.CmdTools.Controller;
using static JobManager.CmdTools.Controller.Tools;

using VALSALOR.PlmJobManager.JobServer;
using static JobManager.CmdTools.GlobalTools_OS;
using JobManager.CmdTools.TcExtractData_2013_10;


namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
	public class Status_cls
	{
		/// <summary>
		/// Run options given to the entry point. They supply the extract path, the line format, the
		/// force flag and the job data. The output paths of the initial and remigrate lists are
		/// read from Main_cls.CLAs_Obj instead.
		/// </summary>
		private CLAs_cls CLAs_Obj;

		/// <summary>
		/// Private, so an instance only comes from the static entry points, each of which builds
		/// one for a single run.
		/// </summary>
		private Status_cls(CLAs_cls clAsObj_p)
		{
			this.CLAs_Obj = clAsObj_p;
		}

		/// <summary>
		/// Whether the list already holds line_p as a whole line, so a line that only starts or ends
		/// another one is still added.
		/// </summary>
		private static bool ListHoldsLine(StringBuilder list_p, string line_p)
		{
			// AppendLine ends every stored line with NewLine, and the prepended NewLine gives the
			// first line a leading one too, so only a complete line matches. Example: with the
			// list holding A|1| plus NewLine, a search for A| looks for NewLine A| NewLine, which
			// is not found in NewLine A|1| NewLine, so the result is false.
			return (Environment.NewLine + list_p.ToString()).Contains(Environment.NewLine + line_p + Environment.NewLine);
		}

		public static JF_Return_cls Initial_InpListGen(CLAs_cls clAsObj_p)
		{
			return new Status_cls(clAsObj_p).Status_initial_InpListGen();
		}

		/// <summary>
		/// Builds the initial input list with one formatted line per distinct IDEAS or PRO dataset,
		/// skipping datasets whose extract counterpart has the approved status. It returns the
		/// DirCreate result, with any caught exception in Ex.
		/// </summary>
		public JF_Return_cls Status_initial_InpListGen()
		{
			JF_Return_cls result = new JF_Return_cls();
			StringBuilder stringBuilder = new StringBuilder();
			string text = "Status initial InputList";
			Tools.PrintType_enum doPrint = Tools.PrintType_enum.DoPrint;
			PrintObjectValue(doPrint, text, "Start", true);
			PrintLine(doPrint, '.', "");
			string path = CLAs_Obj.TcDataSetExtract_DPNE;
			JF_Return_cls jF_Return_cls = null;
			// The outcome of this existence check lands in jF_Return_cls and is not read again;
			// the branch below decides only on whether the path string is empty.
			GlobalTools_OS.Files.Exist("Read TcDataSetExtract_DPNE", path, ref jF_Return_cls, doPrint);
			TcExtractedData_cls tcExtractedData_cls;
			// With no path, tcExtractedData_cls stays null, so every dataset below takes the
			// no-extract branch and no approved-status filtering happens.
			if (!string.IsNullOrEmpty(CLAs_Obj.TcDataSetExtract_DPNE))
			{
				tcExtractedData_cls = TcExtractedData_cls.ReadFromXml(CLAs_Obj.TcDataSetExtract_DPNE);
				PrintMsg(doPrint, "OK");
			}
			else
			{
				tcExtractedData_cls = null;
				PrintMsg(doPrint, "OK");
			}
			// Called before the empty check, so it runs even when the job data holds no datasets.
			JobData2ResultWrite_DoneU("Initial:");
			// Empty job data skips both the loop and the file write, so no file is written and the
			// returned result is the JF_Return_cls created at the start.
			if (CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Any<KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls>>())
			{

                {
                    var withBlock = CLAs_Obj.Globals.JobData1ToProcess;
                    checked
                    {
                        Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator enumerator = default(Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator);
                        try
                        {
                            // The value enumerator is driven by hand and disposed in finally, the
                            // same steps a foreach over Values performs.
                            enumerator = withBlock.ObjectDataSet_Obj.Values.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                ObjectData_cls nxObjectDataSet = enumerator.Current;
                                ObjectDataSetOfItemRevision TcDataSetExtract;
                                if (tcExtractedData_cls != null)
                                {
                                    // FirstOrDefault gives null when the extract holds no entry
                                    // for this IR, and the first entry when it holds more than one.
                                    TcDataSetExtract = tcExtractedData_cls.ObjectDataSetOfItemRevisions.Where(elm => elm.IR_Puid == nxObjectDataSet.ObjectIr.ir_puid).FirstOrDefault();
                                }
                                else
                                {
                                    TcDataSetExtract = null;
                                }
                                string outputLine = "";
                                ObjectData_cls InputListItem = nxObjectDataSet;
                                // Only object types starting with IDEAS or PRO, compared
                                // upper-cased, get a line. Any other type leaves outputLine empty
                                // and ends in the NO branch.
                                if (InputListItem.ObjectType.ToUpper().StartsWith("IDEAS") | InputListItem.ObjectType.ToUpper().StartsWith("PRO"))
                                {
                                    {
                                        var withBlock1 = InputListItem.ObjectCliNameParse_Obj;
                                        // FillGitterVar takes the dataset by ref, so
                                        // nxObjectDataSet can refer to a different object
                                        // afterwards. The ObjectPuid lookup and the printed name
                                        // below use that value.
                                        outputLine = FinalResultEval.FillGitterVar(CLAs_Obj.finalInputListFormat, ref nxObjectDataSet);
                                    }
                                }
                                PrintObjectValue(doPrint, nxObjectDataSet.ObjectCliNameFromSiteIdForOutput, "add..", false);
                                // Precedence groups this as (no extract entry & non-empty line) &&
                                // not yet listed. A repeated line with no extract entry also fails
                                // the else-if, which needs an extract entry, and prints NO.
                                if ((TcDataSetExtract == null) & (outputLine != "") && !ListHoldsLine(stringBuilder, outputLine))
                                {
                                    stringBuilder.AppendLine(outputLine);
                                    PrintMsg(doPrint, string.Format("YES Line:[{0}]", outputLine));
                                }
                                else if ((TcDataSetExtract != null) & (outputLine != "") && !ListHoldsLine(stringBuilder, outputLine))
                                {
                                    // SingleOrDefault gives null when the extract IR has no
                                    // Cmm3D/2D dataset with this puid and throws when it has
                                    // several. That throw is outside the catch around the file
                                    // write, so it leaves this method.
                                    ObjectData_cls Cmm3DDataset_Obj = TcDataSetExtract.GetCmm3D2DDatasets().Where(Cmm3DDs => Cmm3DDs.ObjectPuid == nxObjectDataSet.ObjectPuid).SingleOrDefault();
                                    var TcDataSetExtractDataSetEval = new VerificationAndEvalTools_cls(TcDataSetExtract);
                                    // Only an approved status holds the line back; otherwise it is
                                    // added exactly as in the branch above.
                                    if (TcDataSetExtractDataSetEval.DatasetHasCmmApprovedStatus(Cmm3DDataset_Obj))
                                    {
                                        PrintMsg(doPrint, string.Format("NO, object has approved status " + CLAs_Obj.Status_CMMApproved));
                                    }
                                    else
                                    {
                                        stringBuilder.AppendLine(outputLine);
                                        PrintMsg(doPrint, string.Format("YES Line:[{0}]", outputLine));
                                    }
                                }
                                else
                                {
                                    PrintMsg(doPrint, string.Format("NO"));
                                }
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }

                        try
                        {
                            // When DirCreate reports a problem the file is not written, and result
                            // carries that DirCreate return to the caller.
                            result = JF_ToolsFile.DirCreate(Main_cls.CLAs_Obj.Status_initial_InpList_DP);
                            if (result.ResultIsEverythingOk)
                            {
                                // File.WriteAllText replaces any existing file, so a run where
                                // every dataset printed NO still leaves an empty file.
                                File.WriteAllText(Main_cls.CLAs_Obj.Status_initial_InpList_DPNE, stringBuilder.ToString());
                                PrintObjectValue(doPrint, string.Format("{0} generated", text), "YES");
                            }
                            else
                            {
                                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, result.Ex, text));
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception from DirCreate or the write is stored in result.Ex and
                            // not rethrown. SetProjectError and ClearProjectError keep the Visual
                            // Basic Err object in step with the catch.
                            ProjectData.SetProjectError(ex);
                            result.Ex = ex;
                            ProjectData.ClearProjectError();
                        }
                        
                    }
                }
            }
			else
			{
				PrintObjectValue(doPrint, string.Format("{0}.List generated", text), string.Format("NO because NO valid Data contained in JobData", text));
			}
			PrintObjectValue(doPrint, text, "End");
			PrintLine(doPrint, '.', "");
			return result;
		}

		public static JF_Return_cls Final_InpListGen(CLAs_cls CLAsObj_p)
		{
			return new Status_cls(CLAsObj_p).Status_final_InpListGen();
		}

		/// <summary>
		/// Builds the final input list, one line per item revision. An IR is listed when every
		/// Cmm3D/2D dataset the extract gives for it has a matching NX dataset and the CMM initial
		/// status, or when force is set. Failures are recorded in each dataset's ProcessData_Obj as
		/// message text and codes 1, 2, 4 or 8.
		/// </summary>
		public JF_Return_cls Status_final_InpListGen()
		{
			string gitterVarFormattedString = "";
			var JobData = this.CLAs_Obj.Globals.JobData1ToProcess;
			// Unlike the initial list, the extract is read without an empty-path check, and it is
			// used below for every IR.
			var tcDataSetExtract = TcExtractedData_cls.ReadFromXml(this.CLAs_Obj.TcDataSetExtract_DPNE);
			var outputForFinalInputlist = new StringBuilder();
			var irs = new List<Ir_cls>();
			// Collects each IR once by ir_puid and keeps the first ObjectIr seen. Each entry is
			// scanned against the whole list, so the cost grows with the square of the dataset
			// count.
			foreach (KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls> kvp in JobData.ObjectDataSet_Obj)
			{
				bool isDuplicate = false;
				foreach (Ir_cls ir0 in irs)
				{
					if (ir0.ir_puid == kvp.Value.ObjectIr.ir_puid)
					{
						isDuplicate = true;
					}
				}

				if (!isDuplicate)
					irs.Add(kvp.Value.ObjectIr);
			}
			int n = 0;
			foreach (Ir_cls ir in irs)
			{
				n = checked(n + 1);
				bool bIr2FinalInputlist = true;
				// The ItemName and Rev match on the next line is used only when the puid match
				// finds nothing. jobDatasets[0] is read below, so at least one entry is needed
				// here.
				List<ObjectData_cls> jobDatasets = JobData.ObjectDataSet_Obj.Values.Where(jobDataset => jobDataset.ObjectIr.ir_puid == ir.ir_puid).ToList();
				if ((jobDatasets.Count == 0))
					jobDatasets = JobData.ObjectDataSet_Obj.Values.Where(jobDataset => (jobDataset.ObjectIr.ItemName == ir.ItemName) & (jobDataset.ObjectIr.Rev == ir.Rev)).ToList();
				// FirstOrDefault yields null when the extract does not hold this IR. The eval
				// object is built in either case but used only in the non-null branch.
				ObjectDataSetOfItemRevision tcDataSetExtractIr = tcDataSetExtract.ObjectDataSetOfItemRevisions.Where(objectDataSetOfIR => objectDataSetOfIR.IR_Puid == ir.ir_puid).FirstOrDefault();
				var tcDataSetExtractIrEvals = new VerificationAndEvalTools_cls(tcDataSetExtractIr);
				// Clearing message, extended data and code for this IR's job datasets first makes
				// the codes added below describe only this run's checks.
				if (tcDataSetExtractIr != null)
				{
					//*DS ExtCheck
					foreach (ObjectData_cls jobDataset in jobDatasets)
					{
						//Null Error Processdata
						jobDataset.ProcessData_Obj.ProcessResultMsg = "";
						jobDataset.ProcessData_Obj.ProcessResultExtendedData = "";
						jobDataset.ProcessData_Obj.ProcessResultCodeBinary = 0L;
					}

					foreach (ObjectData_cls jobDataset2 in tcDataSetExtractIr.GetCmm3D2DDatasets())
					{
						string cmm3DPuid = jobDataset2.ObjectPuid;
						// Gives null when this extract dataset is not among the IR's job datasets,
						// and throws if two of them share its puid.
						ObjectData_cls cmm3DDatasetInJobData_Obj = jobDatasets.Where(jobDs => jobDs.ObjectPuid == cmm3DPuid).SingleOrDefault();


						// Either failed check clears bIr2FinalInputlist for the whole IR, even
						// when the Cmm3D dataset is not in the job data. The block below repeats
						// both checks only to record them on a dataset that is.
						if (tcDataSetExtractIrEvals.Cmm3DDatasetHasMatchingNxDataset(jobDataset2) == ProcessResult_enum.ERR)
							bIr2FinalInputlist = false;
						if (!tcDataSetExtractIrEvals.DatasetHasCmmInitialStatus(jobDataset2))
							bIr2FinalInputlist = false;

						if (cmm3DDatasetInJobData_Obj != null)
						{
							if (tcDataSetExtractIrEvals.Cmm3DDatasetHasMatchingNxDataset(jobDataset2) == ProcessResult_enum.ERR)
							{
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultMsg = cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultMsg + "[final:Execute:NO:NX.Dataset does not exist]";
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultExtendedData = cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultExtendedData + "[There was NO corresponding NX.Dataset found for the Cmm3D.Dataset]";
								// Value 1 marks a missing NX dataset and value 2 below marks a
								// wrong status, so a dataset failing both holds 3 at this point.
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultCodeBinary = checked(cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultCodeBinary + 1L);
								bIr2FinalInputlist = false;
							}
							if (!tcDataSetExtractIrEvals.DatasetHasCmmInitialStatus(jobDataset2))
							{
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultMsg = cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultMsg + "[final:Execute:NO:Wrong Status " + jobDataset2.ObjectReleaseState + "]";
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultExtendedData = cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultExtendedData + string.Format("[The Cmm3D.Dataset does not have the {0} status]", Main_cls.CLAs_Obj.Status_CMMInitial);
								cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultCodeBinary = checked(cmm3DDatasetInJobData_Obj.ProcessData_Obj.ProcessResultCodeBinary + 2L);
								bIr2FinalInputlist = false;
							}
						}
					}
				}
				else
				{
					// Value 4 marks an IR absent from the extract. Every job dataset of the IR
					// gets it, and the IR is kept off the list.
					foreach (ObjectData_cls jobDataset in jobDatasets)
					{
						jobDataset.ProcessData_Obj.ProcessResultMsg = jobDataset.ProcessData_Obj.ProcessResultMsg + "[final:Execute:NO:IR NOT found in extracted TcData]";
						jobDataset.ProcessData_Obj.ProcessResultExtendedData = jobDataset.ProcessData_Obj.ProcessResultExtendedData + "[The IR does not exist within the Extracted TC Data]";
						jobDataset.ProcessData_Obj.ProcessResultCodeBinary = checked(jobDataset.ProcessData_Obj.ProcessResultCodeBinary + 4L);
					}

					bIr2FinalInputlist = false;
				}

				//*IR2OutputData
				if (bIr2FinalInputlist | this.CLAs_Obj.force)
				{
					// Reached when all checks passed or force is set; force also lists IRs that
					// failed or were missing from the extract. Only the first job dataset is
					// formatted, which gives one line per IR.
					ObjectData_cls firstJobDataset = jobDatasets[0];
					gitterVarFormattedString = FinalResultEval.FillGitterVar(CLAs_Obj.finalInputListFormat, ref firstJobDataset);
					// FillGitterVar can replace the object through ref, so the result is put back
					// into the list. This does not change the dictionary entry.
					jobDatasets[0] = firstJobDataset;
					// Append followed by AppendLine ends each line with NewLine, the form
					// ListHoldsLine matches against.
					if (!ListHoldsLine(outputForFinalInputlist, gitterVarFormattedString))
						outputForFinalInputlist.Append(gitterVarFormattedString).AppendLine();
				}
				else
				{
					foreach (ObjectData_cls jobDataset in jobDatasets)
					{
						// Only job datasets of class DS receive the failure note; other classes
						// keep whatever codes were set above.
						if (jobDataset.ObjectClass.Equals("DS"))
						{
							jobDataset.ProcessData_Obj.ProcessResultMsg = jobDataset.ProcessData_Obj.ProcessResultMsg + "[final:Execute:NO:ItemRev NOT completly migrated]";
							jobDataset.ProcessData_Obj.ProcessResultExtendedData = jobDataset.ProcessData_Obj.ProcessResultExtendedData + "[The IR is NOT completly migrated. Because at leased one DS of IR has: 'wrong Status' -or- 'NO corresponding NX.Dataset found for DS']";
							// Assignment, not addition: a DS that collected 1 + 2 = 3 above ends
							// with code 8 here.
							jobDataset.ProcessData_Obj.ProcessResultCodeBinary = 8L;
						}
					}
				}
				// n counts IRs, so this verbose line is printed for the first IR only.
				if (n == 1)
					PrintMsg(Tools.PrintType_enum.Verbose, string.Format("addIR:{0} toInputList:[{1}]", ir.ToString(), bIr2FinalInputlist));
			}

			//*Summarize Processdata into ProcessData_Obj.ProcessResultCode
			foreach (ObjectData_cls currentJobDataset in JobData.ObjectDataSet_Obj.Values)
			{
				ObjectData_cls jobDataset = currentJobDataset;
                {
                    var withBlock2 = jobDataset.ProcessData_Obj;
                    checked
                    {
                        // Each dataset's numeric code becomes its decimal string; for example, 4
                        // gives "4" and 3 gives "3". This covers every job dataset, including
                        // those of listed IRs.
                        withBlock2.ProcessResultCode = jobDataset.ProcessData_Obj.ProcessResultCodeBinary.ToString();
                    }
                }

				// Called after this dataset's ProcessResultCode is filled in. The end time is then
				// stamped on every dataset.
				jobDataset.ObjectProcStateColStatusCur = ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref jobDataset, JobData.JobData_Obj);
				jobDataset.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;
			}


			//*WriteOutput2File
			var fInp = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls("");
			// When both paths are non-empty, the ChangeOwner path is assigned second and wins.
			// When both are empty, the path stays as constructed from the empty string.
			if (Main_cls.CLAs_Obj.Status_final_InpList_DPNE != "")
				fInp.FileDef.File_DPNE = Main_cls.CLAs_Obj.Status_final_InpList_DPNE;
			if (Main_cls.CLAs_Obj.ChangeOwner_InpList_DPNE != "")
				fInp.FileDef.File_DPNE = Main_cls.CLAs_Obj.ChangeOwner_InpList_DPNE;
			fInp.ListOfString_AddString(outputForFinalInputlist.ToString());

			JF_Return_cls functionReturnValue = new JF_Return_cls();
			try
			{
				functionReturnValue = JF_ToolsFile.DirCreate(fInp.FileDef.File_DP);
				if (functionReturnValue.ResultIsEverythingOk)
				{
					// An empty buffer means no IR produced a line. The output then goes to the
					// target path extended with _Err_NoIrFoundToProcess, and the normal path is
					// not written.
					if (outputForFinalInputlist.Length > 0)
					{ //* if output buffer is not empty
                        fInp.FileWriteAllText(false);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintOK, string.Format("{0} generated: [{1}]", "Status final InputList gen.", "YES"));
					}
					else
					{
						fInp.FileWriteAllText(JF_ToolsFile.ParsePath_NExtendAtEnd(fInp.FileDef.File_DPNE, "_Err_NoIrFoundToProcess"), false);
						Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("{0} generated: [{1}]", "Status final InputList gen.", "NO"));
					}
				}
				else
				{
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, functionReturnValue.Ex, "Status final InputList gen."));
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				// A failure is returned in functionReturnValue.Ex rather than thrown, so the
				// checkpoint below still runs.
				functionReturnValue.Ex = ex;
				ProjectData.ClearProjectError();
			}

			//Checkpoint!
			this.CLAs_Obj.Globals.JobData3ResultTemp_Write(JobData);
			return functionReturnValue;
		}

		public static JF_Return_cls remigrate_InpListGen(CLAs_cls clAsObj_p)
		{
			return new Status_cls(clAsObj_p).remigrate_InpListGenRun();
		}

		/// <summary>
		/// Builds the remigrate list from job data alone, without any extract: one Item|Rev| line
		/// per distinct IDEAS or PRO dataset. It writes to the same Status_initial_InpList_DPNE
		/// path as the initial list, so either run replaces the other's file.
		/// </summary>
		public JF_Return_cls remigrate_InpListGenRun()
		{
			JF_Return_cls result = new JF_Return_cls();
			StringBuilder stringBuilder = new StringBuilder();
			string text = "Status Remigrate InputList";
			// As in the initial list, this is called before the empty check and so runs even for
			// empty job data.
			JobData2ResultWrite_DoneU("Remigrate:");
			PrintLine(Tools.PrintType_enum.Verbose, '.', "");
			if (CLAs_Obj.Globals.JobData1ToProcess.ObjectDataSet_Obj.Any<KeyValuePair<ObjectDataUniqueIdentifier_cls, ObjectData_cls>>())
			{
				PrintObjectValue(Tools.PrintType_enum.Verbose, text, CLAs_Obj.Globals);

                {
                    var withBlock = CLAs_Obj.Globals.JobData1ToProcess;
                    checked
                    {
                        Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator enumerator = default(Dictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>.ValueCollection.Enumerator);
                        try
                        {
                            enumerator = withBlock.ObjectDataSet_Obj.Values.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                ObjectData_cls InputListItem = enumerator.Current;
                                string outputLine = "";
                                {
                                    var withBlock2 = InputListItem;
                                    if (withBlock2.ObjectType.ToUpper().StartsWith("IDEAS") | withBlock2.ObjectType.ToUpper().StartsWith("PRO"))
                                    {
                                        {
                                            var withBlock3 = withBlock2.ObjectCliNameParse_Obj;
                                            // Example: Item A100 and Rev B give A100|B|. Several
                                            // datasets of one item revision yield the same line,
                                            // and ListHoldsLine keeps only one.
                                            outputLine = string.Format("{0}|{1}|", withBlock3.Item, withBlock3.Rev);
                                        }
                                    }
                                    PrintMsg(Tools.PrintType_enum.Verbose, JF_ToolsString.StringPadRight(" |-> add to Status Remigrate Input List:" + InputListItem.ObjectCliNameFromSiteIdForOutput, 80, '.', ": ", '~'), false, "");
                                    // An empty outputLine, from a type other than IDEAS or PRO, or
                                    // a line already listed, prints NO.
                                    if (System.String.Compare(outputLine, "", System.StringComparison.Ordinal) != 0 && !ListHoldsLine(stringBuilder, outputLine))
                                    {
                                        stringBuilder.AppendLine(outputLine);
                                        PrintMsg(Tools.PrintType_enum.Verbose, string.Format("YES Line:[{0}]", outputLine), true, "");
                                    }
                                    else
                                    {
                                        PrintMsg(Tools.PrintType_enum.Verbose, string.Format("NO"), true, "");
                                    }
                                }
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }

                        try
                        {
                            result = JF_ToolsFile.DirCreate(Main_cls.CLAs_Obj.Status_initial_InpList_DP);
                            if (result.ResultIsEverythingOk)
                            {
                                File.WriteAllText(Main_cls.CLAs_Obj.Status_initial_InpList_DPNE, stringBuilder.ToString());
                                PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("{0} generated", text), "YES");
                            }
                            else
                            {
                                PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, result.Ex, text));
                            }
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            result.Ex = ex;
                            ProjectData.ClearProjectError();
                        }
                        
                    }
                }
            }
			else
			{
				PrintObjectValue(Tools.PrintType_enum.Verbose, string.Format("{0}.List generated", text), string.Format("NO because NO valid Data contained in JobData"));
			}
			return result;
		}
	}
}
