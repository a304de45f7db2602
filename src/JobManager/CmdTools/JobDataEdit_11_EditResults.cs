/*
 * Loads a job data package from the XML file named in the command-line arguments and selects
 * objects whose cli name or PUID appears in semicolon-separated argument lists, or every object
 * when both lists are empty. Each selected object's process data is then edited in memory: result
 * code, message and extended data only when their arguments are given, and warning flag, link and
 * process state always. Optionally, the object's process-state column is recomputed. Each object
 * gets a local end time. The whole package is saved back over the same file once, after all edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.JobDataEdit_2012_09;
namespace JobManager.CmdTools
{
    public class JobDataEdit_11_EditResults
    {
        public JobDataEdit_11_EditResults()
        { }

        public static void Process(CLAs_cls CLAObj_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Loading JobData XML...");
            JobDataObjectsPackage_cls jobDataObjectsPackage = JobDataObjectsPackage_cls.ReadFromXml(CLAObj_p.JobData_xml_FileInfo.FullName);

            // Empty entries and duplicates are dropped, so "A;;B;A" yields A and B; the query is
            // lazy and is re-run by each Count() and Contains() call below.
            IEnumerable<string> filteredAndSelectedCliNames = CLAObj_p.ObjectCliNames.Split(';').Where(cliName => !string.IsNullOrEmpty(cliName)).Distinct().Select(cliName => cliName);
            IEnumerable<string> filteredAndSelectedPUIDs = CLAObj_p.ObjectPUIDs.Split(';').Where(puid => !string.IsNullOrEmpty(puid)).Distinct().Select(puid => puid);

            ObjectData_cls[] objDatas_Arr;
            // With no names and no PUIDs given, the edit applies to every object in the package.
            if (filteredAndSelectedCliNames.Count() == 0 && filteredAndSelectedPUIDs.Count() == 0)
            {
                objDatas_Arr = jobDataObjectsPackage.ObjectDataSet_Obj.Values.ToArray();
            }
            else
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Selecting objects to be edited via Cli names:");
                var objDatasViaCliNames_Arr = jobDataObjectsPackage.ObjectDataSet_Obj.Values.Where(objdata => filteredAndSelectedCliNames.Contains(objdata.ObjectCliName)).ToArray();
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Count: " + objDatasViaCliNames_Arr.Count().ToString());

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Selecting objects to be edited via PUIDs:");
                var objDatasViaPuids_Arr = jobDataObjectsPackage.ObjectDataSet_Obj.Values.Where(objdata => filteredAndSelectedPUIDs.Contains(objdata.ObjectPuid)).ToArray();
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Count: " + objDatasViaPuids_Arr.Count().ToString());

                List<ObjectData_cls> objDataList = new List<ObjectData_cls>();
                objDataList.AddRange(objDatasViaCliNames_Arr);
                objDataList.AddRange(objDatasViaPuids_Arr);
                // Distinct relies on ObjectData_cls equality to drop an object that was matched
                // both by cli name and by PUID.
                objDatas_Arr = objDataList.Distinct().ToArray();
            }

            // Requested is the count of distinct names plus distinct PUIDs, so a name and a PUID
            // pointing at the same object count twice; found can be lower when some entries match
            // nothing.
            string msg = string.Format("Objects requested: {0} / Objects found: {1}", filteredAndSelectedCliNames.Count() + filteredAndSelectedPUIDs.Count(), objDatas_Arr.Count());
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, msg);
            msg = string.Format("Edit {0} selected objects.", objDatas_Arr.Count());
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, msg);
            foreach (ObjectData_cls objData in objDatas_Arr)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Edit object {0} ...", objData.ObjectCliNameCompactInfoForOutput));
                EditObject(objData.ProcessData_Obj, CLAObj_p);
                // Runs after EditObject, so the process state is interpreted from the object as it
                // was just edited.
                if (CLAObj_p.UpdateProcessState)
                {
                    UpdateProcessState(objData, jobDataObjectsPackage);
                }
                // Every selected object gets a new end time, whichever fields were actually
                // changed.
                objData.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now.ToLocalTime();
            }

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Saving edited JobData XML...");
            // The input file is overwritten in place; edits exist only in memory until this call.
            jobDataObjectsPackage.WriteToXml(CLAObj_p.JobData_xml_FileInfo.FullName);
        }

        /// <summary>
        /// A numeric ResultCodeValue takes precedence, and the string ResultCode is used only when
        /// ResultCodeValue is null and the string is not blank. Message and extended data are
        /// skipped when blank after trimming. Warning flag, link and process state are always
        /// written, even with empty or false values.
        /// </summary>
        private static void EditObject(ObjectProcessData_cls ObjectProcessData_Obj_p, CLAs_cls cla)
        {
            if (cla.ResultCodeValue != null)
            {
                EditObjectResultCode(ObjectProcessData_Obj_p, cla.ResultCodeValue.Value, cla.ResultCodeIncreaseOnly, cla);
            }
            else if (!string.IsNullOrEmpty(cla.ResultCode.Trim()))
            {
                EditObjectResultCode(ObjectProcessData_Obj_p, cla.ResultCode);
            }

            if (!string.IsNullOrEmpty(cla.ResultMessage.Trim()))
            {
                EditObjectMessage(ObjectProcessData_Obj_p, cla.ResultMessage, cla.ResultMessageAppend, cla.ResultMessageAppendSeparator);
            }

            if (!string.IsNullOrEmpty(cla.ResultExtData.Trim()))
            {
                EditObjectExtData(ObjectProcessData_Obj_p, cla.ResultExtData, cla.ResultExtDataAppend, cla.ResultExtDataAppendSeparator);
            }

            EditObjectResultIsWarning(ObjectProcessData_Obj_p, cla.ResultHasWarning);

            EditObjectResultLink(ObjectProcessData_Obj_p, cla.ResultLink);

            EditObjectResultProcessState(ObjectProcessData_Obj_p, cla.ResultProcessState);
        }

        /// <summary>
        /// Copies the job-level process-state column name onto the object, then stores the state
        /// the interpreter derives from the object and the job data.
        /// </summary>
        private static void UpdateProcessState(ObjectData_cls objectToBeEdited, JobDataObjectsPackage_cls jobDataObjectsPackage)
        {
            objectToBeEdited.ObjectDataTableProcStateCol = jobDataObjectsPackage.JobData_Obj.ProcessProcStateCol;
            objectToBeEdited.ObjectProcStateColStatusCur = Tools.ProcessStateInterpreted_Obj.ProcessStateInterpreted(ref objectToBeEdited, jobDataObjectsPackage.JobData_Obj);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("- set ProcStateCol [{0}] to [{1}]", objectToBeEdited.ObjectDataTableProcStateCol, objectToBeEdited.ObjectProcStateColStatusCur));
        }

        private static void EditObjectResultIsWarning(ObjectProcessData_cls ObjectProcessData_Obj_p, bool ResultHasWarning_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("- set ResultIsWarning [{0}] to [{1}]", ObjectProcessData_Obj_p.ProcessResultHasWarning.ToString(), ResultHasWarning_p.ToString()));
            ObjectProcessData_Obj_p.ProcessResultHasWarning = ResultHasWarning_p;
        }

        private static void EditObjectResultLink(ObjectProcessData_cls ObjectProcessData_Obj_p, string ResultLink_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("- set ResultLink [{0}] to [{1}]", ObjectProcessData_Obj_p.ProcessResultLink, ResultLink_p));
            ObjectProcessData_Obj_p.ProcessResultLink = ResultLink_p;
        }

        private static void EditObjectResultProcessState(ObjectProcessData_cls ObjectProcessData_Obj_p, string ResultProcessState_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("- set ResultProcessState [{0}] to [{1}]", ObjectProcessData_Obj_p.ProcessState, ResultProcessState_p));
            ObjectProcessData_Obj_p.ProcessState = ResultProcessState_p;
        }

        /// <summary>
        /// Stores the string as given, with no parsing and no increase-only check.
        /// </summary>
        private static void EditObjectResultCode(ObjectProcessData_cls ObjectProcessData_Obj_p, string resultCode_p)
        {
            ObjectProcessData_Obj_p.ProcessResultCode = resultCode_p;
        }

        /// <summary>
        /// A current code that does not parse as Int32 is first reset to "0" and treated as 0. For
        /// example, with increaseOnly set, "abc" with new code 2 becomes "0" and then "2". Current
        /// 5 with new 3 keeps 5, and an equal code is also kept, because only a strictly greater
        /// value replaces it.
        /// </summary>
        private static void EditObjectResultCode(ObjectProcessData_cls ObjectProcessData_Obj_p, int resultCode, bool increaseOnly, CLAs_cls cla)
        {
            int currResultCode;
            if (!Int32.TryParse(ObjectProcessData_Obj_p.ProcessResultCode, out currResultCode))
            {
                currResultCode = 0;
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format(" - set invalid result code [{0}] to [0]", ObjectProcessData_Obj_p.ProcessResultCode));
                ObjectProcessData_Obj_p.ProcessResultCode = "0";
            }
            if (!increaseOnly || resultCode > currResultCode)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format(" - set result code from [{0}] to [{1}]", ObjectProcessData_Obj_p.ProcessResultCode, resultCode));
                ObjectProcessData_Obj_p.ProcessResultCode = resultCode.ToString();
            }
            else
            {
                if (increaseOnly)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format(" - keep existing result code [{0}] because new code [{1}] is lower.", ObjectProcessData_Obj_p.ProcessResultCode, resultCode));
                }
            }
        }

        /// <summary>
        /// Replaces the message outright, with no append handling.
        /// </summary>
        private static void EditObjectMessage(ObjectProcessData_cls ObjectProcessData_Obj_p, string message_p)
        {
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, " - set result message to " + message_p);
            ObjectProcessData_Obj_p.ProcessResultMsg = message_p;
        }

        private static void EditObjectMessage(ObjectProcessData_cls ObjectProcessData_Obj_p, string message, bool append, string appendSeparator)
        {
            System.Text.StringBuilder combinedMsg = new System.Text.StringBuilder();
            // Appends only when the current message is non-empty. Current "A", separator " | " and
            // message "B" give "A | B", while an empty current message gives just "B", with no
            // leading separator.
            if (append & !string.IsNullOrEmpty(ObjectProcessData_Obj_p.ProcessResultMsg))
            {
                combinedMsg.Append(ObjectProcessData_Obj_p.ProcessResultMsg);
                combinedMsg.Append(appendSeparator);
            }
            combinedMsg.Append(message);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, " - set result message to " + combinedMsg.ToString());
            ObjectProcessData_Obj_p.ProcessResultMsg = combinedMsg.ToString();
        }

        /// <summary>
        /// Same replace-or-append rule as the message edit, applied to the extended data field.
        /// </summary>
        private static void EditObjectExtData(ObjectProcessData_cls ObjectProcessData_Obj_p, string message, bool append, string appendSeparator)
        {
            System.Text.StringBuilder combinedMsg = new System.Text.StringBuilder();
            if (append & !string.IsNullOrEmpty(ObjectProcessData_Obj_p.ProcessResultExtendedData))
            {
                combinedMsg.Append(ObjectProcessData_Obj_p.ProcessResultExtendedData);
                combinedMsg.Append(appendSeparator);
            }
            combinedMsg.Append(message);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, " - set result extended data to " + combinedMsg.ToString());
            ObjectProcessData_Obj_p.ProcessResultExtendedData = combinedMsg.ToString();
        }
    }
}
