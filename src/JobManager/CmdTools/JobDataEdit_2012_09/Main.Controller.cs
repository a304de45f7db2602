using System;
using System.IO;

namespace JobManager.CmdTools.JobDataEdit_2012_09
{
    public class Main_cls : JobManager.CmdTools.Contracts.ICmdTool
    {
        private CLAs_cls CLAs_Obj;


        public string VersionStamp
        {
            get
            {
                return "(V2019-04-23.01/M.Muster)";
            }
        }

        public string CmdToolName
        {
            get
            {
                return "JobDataEdit_2012_09";
            }
        }

        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs
        {
            get
            {
                return this.CLAs_Obj;
            }
        }

        public Main_cls(CLAs_cls CLAs_Obj_p)
        {
            CLAs_Obj = CLAs_Obj_p;
        }


        /// <summary>
        /// this funktion is called from the command executing main controller.
        /// It returns the result as a 'JF_Return_cls', on Is_OK = True the process was successful executed.
        /// Failures will be returned on "[JF_Return_cls].ErrMsg" as a message string.
        /// </summary>
        /// <returns>A [JF_Return_cls] - "Is_OK = True" on success,  Failures will be returned on "[JF_Return_cls].ErrMsg" as a message string.</returns>
        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            VALSALOR.Tools.JF_Return_cls MainExecuteResult = new VALSALOR.Tools.JF_Return_cls();

            // Only on Mono are '~' characters turned into spaces, so on Windows any '~' in these
            // values reaches the XML files unchanged.
            if (VALSALOR.Tools.JF_Tools.IsRunningInMono())
            {
                //~ has to be replaced with a Space for CLA interpreting on Unix/MonoRuntime
                CLAs_Obj.ResultProcessState = CLAs_Obj.ResultProcessState.Replace('~', ' ');
                CLAs_Obj.ResultMessage = CLAs_Obj.ResultMessage.Replace('~', ' ');
                CLAs_Obj.ResultExtData = CLAs_Obj.ResultExtData.Replace('~', ' ');
                CLAs_Obj.ResultMessageAppendSeparator = CLAs_Obj.ResultMessageAppendSeparator.Replace('~', ' ');
                CLAs_Obj.ResultCode = CLAs_Obj.ResultCode.Replace('~', ' ');

                CLAs_Obj.ObjProcessState = CLAs_Obj.ObjProcessState.Replace('~', ' ');
                CLAs_Obj.ObjProcessResultMsg = CLAs_Obj.ObjProcessResultMsg.Replace('~', ' ');
                CLAs_Obj.ObjProcessResultCode = CLAs_Obj.ObjProcessResultCode.Replace('~', ' ');
                CLAs_Obj.ResultLink = CLAs_Obj.ResultLink.Replace('~', ' ');
            }

            string ErrMsg = null;

            //check existence of target file - if it is not existing, then create it first -in case of a step6 prepress job
            try
            {
                // This existence check runs before the SubAction switch, so even the UnKown and
                // EditObjects paths may create JobData2Result.xml as a side effect.
                if (File.Exists(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.get_JobDataXml_DPNE(CLAGlobal.Instance.JobRoot_DP, VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml)) == false)
                {
                    // Empty code, state and message are passed, so the file is created without
                    // setting a process value. Its return value is discarded, so a failed creation
                    // goes unnoticed here.
                    JobManager.CmdTools.Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget(VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml, "", "", "");
                }
            }
            catch (Exception)
            {
                //do nothing
            }

            switch (CLAs_Obj.SubAction_Enum)
            {
                case CLAs_cls.SubAction_Enums.UnKown:
                    MainExecuteResult.ErrMsg = string.Format("No valid value vor SubAction found. Please check value of parameter: -SubAction\r\n#Debug Info: Value was [-SubAction {0}]",
                                                             CLAs_Obj.SubAction);
                    break;


                case CLAs_cls.SubAction_Enums.EditObjects:
                    // Validate fills ErrMsg through ref, and that text is used only when it
                    // returns false.
                    if (CLAs_Obj.Validate(ref ErrMsg))
                    {
                        // With EditResults false, a valid EditObjects call changes nothing and
                        // still reports success.
                        if (CLAs_Obj.EditResults)
                        {
                            JobDataEdit_11_EditResults.Process(CLAs_Obj);
                        }
                        // A fresh result object is returned here, skipping the shared return at
                        // the end of the method.
                        return new VALSALOR.Tools.JF_Return_cls();
                    }
                    MainExecuteResult.ErrMsg = "Error parsing the command line: [" + Environment.NewLine + ErrMsg + "]";
                    break;


                case CLAs_cls.SubAction_Enums.JobData2ResultsSetProcessValue:
                    // This branch and the JobData3Temp branch differ only in which XML file type
                    // is targeted. Both replace the default result with the one the helper
                    // returns.
                    MainExecuteResult = JobManager.CmdTools.Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget
                        (
                          VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData2Result_xml
                        , CLAs_Obj.ObjProcessResultCode
                        , CLAs_Obj.ObjProcessState
                        , CLAs_Obj.ObjProcessResultMsg
                        );
                    break;


                case CLAs_cls.SubAction_Enums.JobData3TempSetProcessValue:
                    MainExecuteResult = JobManager.CmdTools.Controller.Tools.JobData1ToProcessReadUpdateResults_and_WriteToNewTarget
                        (
                          VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls.JobDataXmlFileType.JobData3Temp_xml
                        , CLAs_Obj.ObjProcessResultCode
                        , CLAs_Obj.ObjProcessState
                        , CLAs_Obj.ObjProcessResultMsg
                        );
                    break;

                case CLAs_cls.SubAction_Enums.JobData4ResultsReadFromFile:
                    // The result object is passed by ref and also assigned from the return value,
                    // so whatever Run returns overwrites what it set through the ref.
                    MainExecuteResult = JobDataEdit_12_JobData4ResultsReadFromFile.Run(ref MainExecuteResult, CLAs_Obj);
                    break;

            }


            // An enum value without a case leaves the default result object with no ErrMsg set.
            return MainExecuteResult;
        } //MainExecute


    }


}
