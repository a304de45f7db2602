/*
 * Fills the settings form from whichever grid row the user enters. The row's CBSettings table cell
 * holds a clsCBSetting object. The handler casts that object, records it as the current setting
 * and customer, then copies its string fields into text boxes, check boxes, radio buttons and
 * combo boxes. Most flags are stored as strings and count as on only when they are exactly "1". A
 * few settings also enable or show dependent controls, such as the hourly-report buttons and timer
 * or the job-filter group, and nothing is written back to the object here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel.ConfigSettings;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using static System.Windows.Forms.LinkLabel;
using static System.Net.Mime.MediaTypeNames;
using Infragistics.Win.UltraWinEditors;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;



namespace CBSettingsMgr
{
    partial class Main
    {

    /// <summary>
    /// Runs on each RowEnter of the settings grid. eventArgs.RowIndex is used as a position in the
    /// CBSettings table's default view, and nothing is loaded unless it falls inside that table's
    /// row count.
    /// </summary>
    private void dgCloudBridgeSettings_RowEnter(System.Object eventSender, DataGridViewCellEventArgs eventArgs)
    {

            // When IgnoreRowEnter is set, the handler leaves before showing the hourglass or
            // touching any control, so the form keeps whatever the previous row loaded.
            if (this.IgnoreRowEnter)
            {
                return;
            }

            Hourglass(true);


            clsCBSetting CBSettingObj;

            int RowNumber = eventArgs.RowIndex;


            // Only indexes from 0 to Rows.Count - 1 load anything. For example, with 3 rows, a
            // RowIndex of -1 or 3 leaves every control unchanged.
            if (RowNumber < 0)
            {
                //this happens when datagrid is being filled
            }
            else if (RowNumber > mDataSet.Tables["CBSettings"].Rows.Count - 1)
            {
                //this happens when datagrid is being filled
            }
            else
            {
                Hourglass(true);

                // The CBSetting column holds the whole clsCBSetting object rather than separate
                // values. Indexing DefaultView means the row follows the view's current sort or
                // filter order rather than the table's stored order.
                CBSettingObj = (clsCBSetting)this.mDataSet.Tables["CBSettings"].DefaultView[RowNumber].Row["CBSetting"];
                // This is stored before any control is filled, so code that reads mCBSettingsObj,
                // such as the combo SelectedIndexChanged handlers and the CBSettingsObj property,
                // sees this row's object.
                this.mCBSettingsObj = CBSettingObj;
                this.mCustomer = mCBSettingsObj.CustomerName;

                this.shTxtColumns[1].Text = CBSettingObj.SAPSystem;
                this.shTxtColumns[0].Text = CBSettingObj.CustomerName;
                // Some values fill more than one control: JobserverTableName also fills
                // txtJobserverTableName, SchemaName fills txtCloudBridgeDatabase, and PrinterName
                // fills txtCloudBridgePrinterName.
                this.txtOSTableName.Text = CBSettingObj.JobserverTableName;
                this.txtSchemaName.Text = CBSettingObj.SchemaName;
                this.lblID.Text = CBSettingObj.ID.ToString();
                this.txtPrinterName.Text = CBSettingObj.PrinterName;

            // Boolean settings are strings, and only an exact "1" checks a box, so "0", "", null
            // or "1 " all leave it unchecked.
            this.chk64BitSystem.Checked = CBSettingObj.Is64BitsSystem == "1" ;
            this.chkAcceptDebugingSessions.Checked = CBSettingObj.AcceptDebugingSessions == "1" ;
            this.chkAcceptNewLogFiles.Checked = CBSettingObj.AcceptNewLogFiles == "1" ;
            this.chkCreateErrorDoFile.Checked = CBSettingObj.CreateErrorDoFile == "1" ;
            this.chkCreateInformationalDoFile.Checked = CBSettingObj.CreateInformationalDoFile == "1" ;
            this.chkDeleteLogFile.Checked = CBSettingObj.DeleteLogFile == "1" ;
            this.chkJARequestProces.Checked = CBSettingObj.JARequestProcessing == "1" ;
            this.chkProcessNewJobsOnTablePolling.Checked = CBSettingObj.ProcessNewJobsOnTablePolling == "1" ;
            this.chkRetrieveJobLogWhenJobAborts.Checked = CBSettingObj.RetrieveJobLogWhenJobAborts == "1" ;
            this.chkRunningJobRerunAfterLongRun.Checked = CBSettingObj.RunningJobRerunAfterLongRun == "1" ;
            this.chkRunningJobReportStepEndsToOpcon.Checked = CBSettingObj.RunningJobReportStepEndsToOpcon == "1" ;
            this.chkSaveAppServerToManageSystemFile.Checked = CBSettingObj.SaveAppServerToManageSystemFile == "1" ;
            this.chkSaveRecipientToManageSystemFile.Checked = CBSettingObj.SaveRecipientToManageSystemFile == "1" ;
            this.chkSaveSpoolNumberToManageSystemFile.Checked = CBSettingObj.SaveSpoolNumberToManageSystemFile == "1" ;
            this.chkSaveTaskNameToManageSystemFile.Checked =CBSettingObj.SaveTaskNameToManageSystemFile == "1" ;
            this.chkSendSOSNotifications.Checked = CBSettingObj.SendSOSNotifications == "1" ;
            this.chkSetMessagesFilesToCurrent.Checked = CBSettingObj.SetMessagesFilesToCurrent == "1" ;
            this.chkUseBatchPriority.Checked = CBSettingObj.UseBatchPriority == "1" ;
            this.chkUseJobQueue.Checked = CBSettingObj.UseJobQueue == "1" ;
            this.chkUsePrinterNameFromSystemFile.Checked = CBSettingObj.UsePrinterNameFromSystemFile == "1" ;
            this.chkUseSOSPrefixFromConnectionManager.Checked = CBSettingObj.UseSosPrefix =="1" ;
            // Only "4" selects rb4Digit; any other value sets it false, and no other digit option
            // is set here.
            this.rb4Digit.Checked = CBSettingObj.ReplaceableRcDigits =="4" ;
            // JobLogIDformat is compared exactly and case-sensitively. A value that is neither
            // "JobstreamGlobal" nor "JobstreamLocal" sets both options false.
            this.rbJobStreamGlobal.Checked = CBSettingObj.JobLogIDformat == "JobstreamGlobal" ;
            this.rbJobStreamLocal.Checked = CBSettingObj.JobLogIDformat =="JobstreamLocal" ;
            // The same exact-match rule applies: ReplaceableReferenceDateTextType must be
            // "Message" or "Number" for either option to end up checked.
            this.rbMessage.Checked = CBSettingObj.ReplaceableReferenceDateTextType == "Message" ;
            this.rbNumber.Checked = CBSettingObj.ReplaceableReferenceDateTextType == "Number" ;
            // Text fields take the stored strings as they are, with no parsing, so numeric
            // settings such as LogHistoryDays stay as text here.
            this.txtADOConnectString.Text =CBSettingObj.AdoConnectString;
            this.txtAppendLogText.Text = CBSettingObj.AppendLogText;
            this.txtCloudBridgeDatabase.Text =CBSettingObj.SchemaName;
            this.txtCloudBridgePrinterName.Text =CBSettingObj.PrinterName;
            this.txtConfirmText.Text =CBSettingObj.ConfirmText;
            this.txtCustomer.Text =CBSettingObj.CustomerName;
            this.txtEmailCC.Text = CBSettingObj.EmailsInCC;
            this.txtEmailRecipient.Text = CBSettingObj.EmailRecipient;
            this.txtHourlyReport.Text =CBSettingObj.HourlyReport;
            this.txtHourlyReportRecipient.Text = CBSettingObj.HourlyReportRecipient;
            this.txtJobsCustomText.Text =CBSettingObj.JobsCustomText;
            this.txtJobServer.Text = CBSettingObj.JobServer;
            this.txtJobserverTableName.Text =CBSettingObj.JobserverTableName;
            this.txtJobStartedCount.Text =CBSettingObj.JobStartCount;
            this.txtLogFileLocation.Text =CBSettingObj.LogFileLocation;
            this.txtLogHistoryDays.Text =CBSettingObj.LogHistoryDays;
            this.txtOpconActPrefixText.Text =CBSettingObj.OpconActPrefixText;
            this.txtOpconBackupLocation.Text = CBSettingObj.OpconBackupLocation;
            this.txtOpconSAPWErrors.Text =CBSettingObj.OpconSAPWErrors;
            this.txtOpconWrongErrors.Text =CBSettingObj.OpconWrongADDErrors;
            this.txtPlatform.Text = CBSettingObj.Platform;
            this.txtPrinterName.Text =CBSettingObj.PrinterName;
            this.txtRecipientSystemFilePath.Text =CBSettingObj.RecipientSystemFilePath;
            this.txtRemoveProcessedDataOlderThan.Text =CBSettingObj.RemoveProcessedDataOlderThan;
            this.txtSAPSystemFilePath.Text = CBSettingObj.SAPSystemFilePath;
            this.txtSenderTimeZone.Text =CBSettingObj.SenderTimeZone;
            this.txtSubmitApperarStatusCode.Text = CBSettingObj.SubmitApperarStatusCode;
            this.txtUnsubmittedRemoveAfter.Text =CBSettingObj.UnsubmittedRemoveAfter;
            this.txtWaitStepContents.Text =CBSettingObj.WaitStepContents;


            // Combo boxes are given the raw stored strings through Text; no mapping from a value
            // to an item index is done here.
            cboGetSpoolArchive.Text = CBSettingObj.GetSpoolArchive;
            cboMaxSAPJobCountEquals.Text =CBSettingObj.MaxSAPJobCountEquals;
            cboAlwaysEmailSpoolFile.Text =CBSettingObj.AlwaysEmailSpoolFile;
            cboCharacterSetEncoding.Text = CBSettingObj.CharacterSetEncoding;
            cboCheckMaxSAPJobCount.Text = CBSettingObj.CheckMaxSAPJobCount;
            cboCheckOpconSAPMode.Text =CBSettingObj.CheckOpconSAPMode;
            cboCombineMulitpleJobLogs.Text =CBSettingObj.CombineMulitpleJobLogs;
            cboDeleteEmptyReleasedJoblog.Text = CBSettingObj.DeleteEmptyReleasedJoblog;
            cboLogGroupForUnMsgFile.Text= CBSettingObj.LogGroupForUnMsgFile;
            // cboLogID shows the same JobLogIDformat string that drives the two JobStream radio
            // buttons above.
            cboLogID.Text =CBSettingObj.JobLogIDformat;
            cboLongRunJobTimeTest.Text = CBSettingObj.LongRunJobTimeTest;
            cboMissingFromHeaderIsEmpty.Text = CBSettingObj.MissingFromHeaderIsEmpty;
            cboMissingReplyToHeaderSameAsFromHeader.Text =CBSettingObj.MissingReplyToHeaderSameAsFromHeader;
            cboMoveLogFileToErrorFolder.Text =CBSettingObj.MoveLogFileToErrorFolder;
            cboOpenSAPRFC.Text = CBSettingObj.OpenSAPRFC;
            cboPriority.Text =CBSettingObj.Priority;
            cboRecipientSystemFileType.Text = CBSettingObj.RecipientSystemFileType;
            cboReportChangesInRunningJobToOpcon.Text = CBSettingObj.ReportChangesInRunningJobToOpcon;
            cboReportStepToOpconHowOften.Text =CBSettingObj.ReportStepToOpconHowOften;
            cboSAPSystemFileType.Text =CBSettingObj.SAPSystemFileType;
            cboSaveRecipient.Text = CBSettingObj.SaveRecipient;
            cboSAveSpoolNumber.Text =CBSettingObj.SaveSpoolNumber;
            cboSaveTaskName.Text =CBSettingObj.SaveTaskName;
            cboSendJobStartedToOpcon.Text= CBSettingObj.SendJobStartedToOpcon;
            cboSenderDefaultTimeZone.Text =CBSettingObj.SenderDefaultTimeZone;
            cboSpoolJobToPrinter.Text =CBSettingObj.SpoolJobToPrinter;
            cboTakeJoblogFromArchiving.Text = CBSettingObj.TakeJoblogFromArchiving;
            cboTakePlatform.Text =CBSettingObj.TakePlatform;
            cboTraceMode.Text =CBSettingObj.TraceMode;
            cboUnsubmittedJoblogMissingID.Text =CBSettingObj.UnsubmittedJoblogMissingID;
            cboWrongADDNAME.Text = CBSettingObj.WrongADDNAME;





            // A ProcessHourlyReport of "1" turns on the check box, both send-report buttons and
            // the hourly timer; any other value turns all of them off.
            if (CBSettingObj.ProcessHourlyReport == "1")
            {
                this.chkProcessHourlyReport.Checked = true;
                this.chkProcessHourlyReport.ForeColor = Color.Black;
                
                this.btnSendReportNow.Enabled = true;
                this.btnSendReport.Enabled = true;

                // The timer copies the check box that was just set, so it runs exactly when the
                // stored flag is "1".
                this.mHourlyReportTimer.Enabled = this.chkProcessHourlyReport.Checked;
            }
            else
            {
                this.chkProcessHourlyReport.Checked = false;

                this.chkProcessHourlyReport.ForeColor = Color.Black;


                this.btnSendReportNow.Enabled = false;
                this.btnSendReport.Enabled = false;

                this.mHourlyReportTimer.Enabled = this.chkProcessHourlyReport.Checked;
            }


            // A non-empty WaitStepContents turns the wait-step option on; null and "" both clear
            // it.
            if (string.IsNullOrEmpty(CBSettingObj.WaitStepContents))
            {
                chkWaitStepContents.CheckState = CheckState.Unchecked;
            }
            else
            {
                chkWaitStepContents.CheckState = CheckState.Checked;
            }

            //IF we have a value in these jobtext overwrite controls, check the Process Find Replace box
            if (string.IsNullOrEmpty(CBSettingObj.FindReplaceEmailSubject) | string.IsNullOrEmpty(CBSettingObj.FindReplaceJoblogMsg) | string.IsNullOrEmpty(CBSettingObj.FindReplaceDataMsg) | string.IsNullOrEmpty(CBSettingObj.FindReplaceEmailBody))
            {
                // This branch is reached when any one of the four find/replace texts is null or
                // empty. The non-short-circuit | evaluates all four checks, so the box is checked
                // only when every one of them has a value.
                ckbFindReplaceText.CheckState = CheckState.Unchecked;
            }
            else
            {
                ckbFindReplaceText.CheckState = CheckState.Checked;
            }



            // This check has the opposite sense to the others here: an empty or null MsgColorsType
            // checks message coloring, and any stored value unchecks it.
            if (string.IsNullOrEmpty(CBSettingObj.MsgColorsType))
            {
                chkMessageColoring.CheckState = CheckState.Checked;
            }
            else
            {
                chkMessageColoring.CheckState = CheckState.Unchecked;
            }

            cboDeleteEmptyReleasedJoblog.Text=CBSettingObj.DeleteEmptyReleasedJoblog;
            // OpconActpointStatus and AssociatedArchiving are loaded only in this group of
            // assignments.
            cboOpconActpointStatus.Text=CBSettingObj.OpconActpointStatus;
            cboAssociatedArchiving.Text =CBSettingObj.AssociatedArchiving;
            cboPriority.Text=CBSettingObj.Priority;
            cboReportChangesInRunningJobToOpcon.Text=CBSettingObj.ReportChangesInRunningJobToOpcon;
            cboReportStepToOpconHowOften.Text =CBSettingObj.ReportStepToOpconHowOften;
            cboSAPSystemFileType.Text=CBSettingObj.SAPSystemFileType;
            cboSaveSpoolNumber.Text=CBSettingObj.SaveSpoolNumber;
            cboSenderDefaultTimeZone.Text =CBSettingObj.SenderDefaultTimeZone;
            cboSpoolJobToPrinter.Text =CBSettingObj.SpoolJobToPrinter;
            cboTraceMode.Text=CBSettingObj.TraceMode;
            cboUnsubmittedJoblogMissingID.Text =CBSettingObj.UnsubmittedJoblogMissingID;


            // When ProcessOnlyTheseJobsSwitch is "1", the process-all box is cleared and
            // grpProcessTheseJobs is shown. Any other value checks process-all and hides the
            // group.
            if (CBSettingObj.ProcessOnlyTheseJobsSwitch == "1")
            {
                chkProcessAllLogfiles.CheckState = CheckState.Unchecked;
                grpProcessTheseJobs.Visible = true;
            }
            else
            {
                chkProcessAllLogfiles.CheckState = CheckState.Checked;
                grpProcessTheseJobs.Visible = false;
            }


            //IF we have a value in these jobtext overwrite controls, check the Process Find Replace box
            if (string.IsNullOrEmpty(CBSettingObj.FindReplaceEmailSubject) | string.IsNullOrEmpty(CBSettingObj.FindReplaceJoblogMsg) | string.IsNullOrEmpty(CBSettingObj.FindReplaceDataMsg) | string.IsNullOrEmpty(CBSettingObj.FindReplaceEmailBody))
            {
                ckbFindReplaceText.CheckState = CheckState.Unchecked;
            }
            else
            {
                ckbFindReplaceText.CheckState = CheckState.Checked;
            }

        }

        } // dgCloudBridgeSettings_RowEnter

    }
}
