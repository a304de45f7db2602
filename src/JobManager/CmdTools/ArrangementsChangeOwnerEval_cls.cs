/*
 * Merges the outcome of an arrangement owner change, read from a semicolon-separated result log,
 * into each object's process result and then writes the job result. Run takes the result package
 * if it already holds objects, otherwise the to-process package, and in that second case resets
 * the codes of UGMASTER objects first. For each UGMASTER object it looks in the cached log for a
 * line whose first field equals the object's ir_puid, appends tagged messages and accumulates
 * non-zero codes joined by semicolons. Afterwards every object gets its interpreted process state
 * and end time, and the package is stored in CLAGlobal before JobData2Result_Write gives the
 * return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Logging;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    public class ArrangementsChangeOwnerEval_cls
    {
        /// <summary>
        /// Argument holder given to the constructor; Run reads only its ArrangementsResultLog_DPNE
        /// path.
        /// </summary>
        private CustomCmdTools_2016_04.CLAs_cls CLAs_Obj;

        public ArrangementsChangeOwnerEval_cls(ref CustomCmdTools_2016_04.CLAs_cls CLAs_Obj_p)
        {
            this.CLAs_Obj = CLAs_Obj_p;
        }
        public VALSALOR.Tools.JF_Return_cls Run()
        {

            VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData_Obj = default(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls);
            bool hasToRecover = false;
            // A non-empty result package is extended as it is; otherwise the unprocessed package
            // is used and hasToRecover marks that its UGMASTER codes must be reset before anything
            // is appended.
            if (CLAGlobal.Instance.JobData2Result.ObjectDataSet_Obj.Count > 0)
            {
                JobData_Obj = CLAGlobal.Instance.JobData2Result;
            }
            else
            {
                JobData_Obj = CLAGlobal.Instance.JobData1ToProcess;
                hasToRecover = true;
            }

            //Load Result File
            List<string> m_CachedResultContent = new List<string>();
            try
            {
                // If reading fails the list stays empty, so every UGMASTER object later takes the
                // AR-101 branch instead of a per-line lookup.
                m_CachedResultContent.AddRange(System.IO.File.ReadAllLines(CLAs_Obj.ArrangementsResultLog_DPNE));
            }
            catch (Exception ex)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on reading file [" + this.CLAs_Obj.ArrangementsResultLog_DPNE + "]");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
            }


            // Tag put in front of every message appended here, e.g. message "done" becomes
            // "[ArrOwCh:done]".
            string eventId = "ArrOwCh";


            //now iterate inside datarows of the importedJobDataExport
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectRow in JobData_Obj.ObjectDataSet_Obj.Values)
            {
                // Only UGMASTER objects are evaluated against the log; other types keep their
                // result but still go through the state interpretation below.
                if (objectRow.ObjectType.ToUpper().Equals(VALSALOR.PlmJobManager.JobServer.NameMapping.UgDataSetTypeNamesTc_Enum.UGMASTER.ToString().ToUpper()))
                {
                    if (hasToRecover)
                    {
                        // The reset matters because the code below reads "0" as no error so far
                        // when it chooses between replacing and appending a code.
                        objectRow.ProcessData_Obj.ProcessResultCode = "0";
                        objectRow.ProcessData_Obj.ProcessResultMsg = "";
                    }

                    //Parse file
                    if (m_CachedResultContent.Count > 0)
                    {
                        bool foundLine = false;
                        foreach (string resultLine in m_CachedResultContent)
                        {
                            if (!string.IsNullOrEmpty(resultLine.Trim()))
                            {
                                try
                                {
                                    // Each line is read as puid;?;code;message, and field 1 is not
                                    // used. A non-empty line with fewer than four fields throws
                                    // here and is handled in the catch.
                                    string irPuid = resultLine.Split(';')[0];
                                    string returnCode = resultLine.Split(';')[2];
                                    string returnMsg = resultLine.Split(';')[3];
                                    if (irPuid.Equals(objectRow.ObjectIr.ir_puid))
                                    {
                                        // A "0" from the log only appends its message. Other codes
                                        // replace a "0" or are appended, e.g. existing "5" plus
                                        // log code "7" gives "5;7".
                                        if (returnCode.Equals("0"))
                                        {
                                            objectRow.ProcessData_Obj.ProcessResultMsg = objectRow.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:{1}]", eventId, returnMsg);
                                        }
                                        else
                                        {
                                            objectRow.ProcessData_Obj.ProcessResultMsg = objectRow.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:{1}]", eventId, returnMsg);
                                            //Set the code
                                            if (objectRow.ProcessData_Obj.ProcessResultCode.Equals("0"))
                                            {
                                                objectRow.ProcessData_Obj.ProcessResultCode = returnCode;
                                            }
                                            else
                                            {
                                                objectRow.ProcessData_Obj.ProcessResultCode = objectRow.ProcessData_Obj.ProcessResultCode + ";" + returnCode;
                                            }

                                        }
                                        foundLine = true;
                                        // Only the first matching line counts; later lines with
                                        // the same puid are ignored.
                                        break;

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The split runs before the puid comparison, so a malformed
                                    // line adds "[ArrOwCh:EX]" and AR-100 to every object scanned
                                    // past it, whatever puid it holds. The scan then goes on with
                                    // the next line.
                                    objectRow.ProcessData_Obj.ProcessResultMsg = objectRow.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:EX]", eventId);
                                    if (objectRow.ProcessData_Obj.ProcessResultCode.Equals("0"))
                                    {
                                        objectRow.ProcessData_Obj.ProcessResultCode = "AR-100";
                                    }
                                    else
                                    {
                                        objectRow.ProcessData_Obj.ProcessResultCode = objectRow.ProcessData_Obj.ProcessResultCode + ";AR-100";
                                    }


                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing line for object " + objectRow.ObjectCliName + ", line [" + resultLine + "]");
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message);
                                }


                            }

                        }


                        // A missing puid is only a warning: the code stays unchanged and the
                        // warning flag is set.
                        if (!foundLine)
                        {
                            //No line found in resulting log
                            objectRow.ProcessData_Obj.ProcessResultMsg = objectRow.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:WRN:irPuid not found in log]", eventId);
                            objectRow.ProcessData_Obj.ProcessResultHasWarning = true;
                        }
                    }
                    else
                    {
                        // An empty list, from a failed read or an empty file, is an error. AR-101
                        // is combined with earlier codes the same way as log codes.
                        objectRow.ProcessData_Obj.ProcessResultMsg = objectRow.ProcessData_Obj.ProcessResultMsg + string.Format("[{0}:ERR:result file error]", eventId);

                        //Set the code
                        if (objectRow.ProcessData_Obj.ProcessResultCode.Equals("0"))
                        {
                            objectRow.ProcessData_Obj.ProcessResultCode = "AR-101";
                        }
                        else
                        {
                            objectRow.ProcessData_Obj.ProcessResultCode = objectRow.ProcessData_Obj.ProcessResultCode + ";AR-101";
                        }

                    }



                }

            }

            //the interpreted procState is included in the object
            VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls ProcInterpreter = new VALSALOR.PlmJobManager.JobServer.ProcessStateInterpreted_cls();

            // Runs over all objects, UGMASTER or not, so each one gets its current state and end
            // time.
            foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls obReportEntry in JobData_Obj.ObjectDataSet_Obj.Values)
            {
                VALSALOR.PlmJobManager.JobServer.ObjectData_cls obReportField = obReportEntry;

                // The job's proc-state column is copied onto the object before the interpreter
                // receives the object by ref together with the job data.
                obReportField.ObjectDataTableProcStateCol = JobData_Obj.JobData_Obj.ProcessProcStateCol;
                obReportField.ObjectProcStateColStatusCur = ProcInterpreter.ProcessStateInterpreted(ref obReportField, JobData_Obj.JobData_Obj);
                obReportField.ProcessData_Obj.ProcessTimeEnd = DateTime.Now;

            }



            //END FOREACH
            JobData_Obj.JobData_Obj.ProcessEntireTimeEnd = DateTime.Now;

            //Write the result
            CLAGlobal.Instance.JobData1ToProcess = JobData_Obj;
            // The merged package is assigned to JobData1ToProcess just before JobData2Result_Write
            // runs, and that call's return value is passed back to the caller.
            return CLAGlobal.Instance.JobData2Result_Write();
        }
    }
}
