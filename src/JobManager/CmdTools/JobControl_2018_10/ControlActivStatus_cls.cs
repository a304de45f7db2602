/*
 * Carries out the ControlActivStatus sub-action by adding one job-control status entry to the
 * job's process-info XML. Run first checks type, status, name and JobRoot_DP. Each failed check
 * sets a result code, appends a message and prints an error, and Run stops if the result is then
 * no longer OK. A valid set is passed on to the static ControlActivStatusSet. That method can swap
 * the special name #Current# for a value from the current job or machine. It then loads
 * zzJobProcessInfo.xml from the top level of the job root, appends the stamped entry and writes
 * the whole file back. Both methods read shared state from the CLAGlobal.Instance singleton.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.JobControl_2018_10
{
    public class ControlActivStatus_cls
    {
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Keeps the caller's argument object; the ref parameter is only read and never reassigned
        /// here.
        /// </summary>
        public ControlActivStatus_cls(ref CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        public void ResetToDefaultValues()
        {
        }

        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            //check parameter
            if (CLAs_Obj.Type_Enum == VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.UNK)
            {
                // Every check runs, even after an earlier one fails, so all messages accumulate;
                // the result code left behind comes from the last failing check, e.g. a bad type
                // plus an empty name ends with 300.
                Return_Obj_pr.ResultCode = 100;
                string tempStr = string.Format("Check parameter type, current value [{0}]", CLAs_Obj.Type);
                Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
            }
            if (CLAs_Obj.Status_Enum == VALSALOR.PlmJobManager.JobServer.JobControlActivStatusEnum.UNK)
            {
                Return_Obj_pr.ResultCode = 200;
                string tempStr = string.Format("Check parameter status, current value [{0}]", CLAs_Obj.Status);
                Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
            }
            if (string.IsNullOrEmpty(CLAs_Obj.Name))
            {
                Return_Obj_pr.ResultCode = 300;
                string tempStr = string.Format("Check parameter name, current value [{0}]", CLAs_Obj.Name);
                Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
            }
            // This check reads JobRoot_DP through the argument object's Globals, while
            // ControlActivStatusSet later searches CLAGlobal.Instance.JobRoot_DP.
            if (string.IsNullOrEmpty(CLAs_Obj.Globals.JobRoot_DP))
            {
                Return_Obj_pr.ResultCode = 400;
                string tempStr = string.Format("Check parameter JobRoot_DP, current value [{0}]", CLAs_Obj.Globals.JobRoot_DP);
                Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
            }
            //all check are ok
            if (!Return_Obj_pr.ResultIsEverythingOk)
                return Return_Obj_pr;
            //start from here
            return ControlActivStatusSet(new VALSALOR.PlmJobManager.JobServer.JobControlActivStatus_cls(CLAs_Obj.Type_Enum, CLAs_Obj.Name, CLAs_Obj.Status_Enum, CLAs_Obj.Description), Return_Obj_pr);
        }

        /// <summary>
        /// Public and static so it can be called without Run; when no result object is given it
        /// makes a new one. On success it sets ResultCode 0, and any exception in the file step
        /// sets ResultCode 100 and stores the exception in Ex.
        /// </summary>
        public static VALSALOR.Tools.JF_Return_cls ControlActivStatusSet(VALSALOR.PlmJobManager.JobServer.JobControlActivStatus_cls JobControlActivStatusObj_p, VALSALOR.Tools.JF_Return_cls Return_Obj_pr = null)
        {
            string targetFileDPNE;
            if (Return_Obj_pr == null)
                Return_Obj_pr = new VALSALOR.Tools.JF_Return_cls();
            // Returns the result untouched when the object's IsActiv is false, so nothing is
            // written to the file.
            if (JobControlActivStatusObj_p.IsActiv == false)
                return Return_Obj_pr;

            //check if the the rule have to update to the name of the computer
            if (JobControlActivStatusObj_p.Name.ToUpper().Equals("#Current#".ToUpper()))
            {
                switch (JobControlActivStatusObj_p.Type)
                {
                    case VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.JobRule:
                        {
                            try
                            {
                                //typical format: "01_10_240_MBU_445120T_02_A1_NX_PLM_CKG"
                                //remove first values
                                string tempStr = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessPacketName.ToUpper();
                                string SiteID = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnSiteID.ToUpper();
                                // Worked example: packet "S1_RULE_X_01_A1" with site "S1" becomes
                                // "RULE_X_01_A1" here, and the two cuts below give "RULE_X_01" and
                                // then "RULE_X"; Replace removes every occurrence of "S1_", not
                                // only the leading one.
                                tempStr = tempStr.Replace(string.Format("{0}_", SiteID), "");
                                // remove last 2 values
                                tempStr = tempStr.Substring(0, tempStr.LastIndexOf("_"));
                                tempStr = tempStr.Substring(0, tempStr.LastIndexOf("_"));
                                JobControlActivStatusObj_p.Name = tempStr;
                            }
                            catch (Exception tempExc)
                            {
                            }
                            break;
                        }

                    case VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.JobComputer:
                        {
                            JobControlActivStatusObj_p.Name = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%ComputerName%");
                            break;
                        }

                    case VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.JobGroup:
                        {
                            JobControlActivStatusObj_p.Name = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                            break;
                        }

                    case VALSALOR.PlmJobManager.JobServer.JobControlActivStatusTypeEnum.Site:
                        {
                            JobControlActivStatusObj_p.Name = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessOnSiteID;
                            break;
                        }
                }
            }
            try
            {
                // first get the file that denote the current job step
                targetFileDPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(CLAGlobal.Instance.JobRoot_DP, "zzJobProcessInfo.xml", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
                if (File.Exists(targetFileDPNE) == false)
                {
                    Return_Obj_pr.ResultCode = 500;
                    string tempStr = string.Format("File {0} was not found in JobRoot_DP [{1}]", "zzJobProcessInfo.xml", CLAGlobal.Instance.JobRoot_DP);
                    Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
                    return Return_Obj_pr;
                }
                // read the file
                VALSALOR.PlmJobManager.JobServer.JobProcessInfo JobProcessInfo_Obj = VALSALOR.PlmJobManager.JobServer.JobProcessInfo.LoadFromFile(targetFileDPNE);
                // A null from LoadFromFile is reported as code 600 and stops before anything is
                // written.
                if (JobProcessInfo_Obj == null)
                {
                    Return_Obj_pr.ResultCode = 600;
                    string tempStr = string.Format("Could not deserialize File {0} to JobProcessInfo object]", targetFileDPNE);
                    Return_Obj_pr.ResultMsgAdd(tempStr, "\r\n");
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, tempStr, true, "");
                    return Return_Obj_pr;
                }
                // set the information
                JobControlActivStatusObj_p.JobPacketName = JobProcessInfo_Obj.JobPacketName;
                JobControlActivStatusObj_p.TimeStamp = System.DateTime.Now;
                // Each call appends a new entry without looking for an existing one with the same
                // name, so repeated runs leave several entries, each with its own local-time
                // TimeStamp.
                JobProcessInfo_Obj.JobControlActiveStatusList.Add(JobControlActivStatusObj_p);
                // The whole object is written back over the same file it was read from, which
                // replaces its earlier content.
                JobProcessInfo_Obj.WriteToFile(targetFileDPNE);
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("Rule: {0}", JobControlActivStatusObj_p.ToString()), true, "");
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintOK, string.Format("successfully added to file {0}", targetFileDPNE), true, "");
                Return_Obj_pr.ResultCode = 0;
            }
            catch (Exception tempExc)
            {
                Return_Obj_pr.ResultCode = 100;
                Return_Obj_pr.Ex = tempExc;
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "Rule ERR", string.Format("{0}", JobControlActivStatusObj_p.ToString()), true, "");
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, "Exception:", string.Format("{0}", tempExc.Message), true, "");
            }
            return Return_Obj_pr;
        }
    }
}
