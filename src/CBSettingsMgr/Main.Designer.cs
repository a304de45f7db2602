using System.Windows.Forms;

namespace CBSettingsMgr
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    partial class Main : System.Windows.Forms.Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataGridView dgCloudBridgeSettings;
        public System.Windows.Forms.DataGridViewTextBoxColumn colCustomerName;
        public System.Windows.Forms.DataGridViewTextBoxColumn colSAPSystem;
        public System.Windows.Forms.TextBox _shTxtColumns_0;
        public System.Windows.Forms.TextBox _shTxtColumns_1;
        public System.Windows.Forms.TextBox[] shTxtColumns;
        public System.Windows.Forms.TextBox txtADOConnectString;
        public System.Windows.Forms.TextBox txtAppendLogText;
        public System.Windows.Forms.TextBox txtCloudBridgeDatabase;
        public System.Windows.Forms.TextBox txtCloudBridgePrinterName;
        public System.Windows.Forms.TextBox txtConfirmText;
        public System.Windows.Forms.TextBox txtCustomer;
        public System.Windows.Forms.TextBox txtEmailCC;
        public System.Windows.Forms.TextBox txtEmailRecipient;
        public System.Windows.Forms.TextBox txtHourlyReport;
        public System.Windows.Forms.TextBox txtHourlyReportRecipient;
        public System.Windows.Forms.TextBox txtJobServer;
        public System.Windows.Forms.TextBox txtJobStartedCount;
        public System.Windows.Forms.TextBox txtJobsCustomText;
        public System.Windows.Forms.TextBox txtJobserverTableName;
        public System.Windows.Forms.TextBox txtLogFileLocation;
        public System.Windows.Forms.TextBox txtLogHistoryDays;
        public System.Windows.Forms.TextBox txtOSTableName;
        public System.Windows.Forms.TextBox txtOpconActPrefixText;
        public System.Windows.Forms.TextBox txtOpconBackupLocation;
        public System.Windows.Forms.TextBox txtOpconSAPWErrors;
        public System.Windows.Forms.TextBox txtOpconWrongErrors;
        public System.Windows.Forms.TextBox txtPlatform;
        public System.Windows.Forms.TextBox txtPrinterName;
        public System.Windows.Forms.TextBox txtRecipientSystemFilePath;
        public System.Windows.Forms.TextBox txtRemoveProcessedDataOlderThan;
        public System.Windows.Forms.TextBox txtSAPSystemFilePath;
        public System.Windows.Forms.TextBox txtSchemaName;
        public System.Windows.Forms.TextBox txtSenderTimeZone;
        public System.Windows.Forms.TextBox txtSubmitApperarStatusCode;
        public System.Windows.Forms.TextBox txtUnsubmittedRemoveAfter;
        public System.Windows.Forms.TextBox txtWaitStepContents;
        public System.Windows.Forms.ComboBox cboAlwaysEmailSpoolFile;
        public System.Windows.Forms.ComboBox cboAssociatedArchiving;
        public System.Windows.Forms.ComboBox cboCharacterSetEncoding;
        public System.Windows.Forms.ComboBox cboCheckMaxSAPJobCount;
        public System.Windows.Forms.ComboBox cboCheckOpconSAPMode;
        public System.Windows.Forms.ComboBox cboCombineMulitpleJobLogs;
        public System.Windows.Forms.ComboBox cboDeleteEmptyReleasedJoblog;
        public System.Windows.Forms.ComboBox cboGetSpoolArchive;
        public System.Windows.Forms.ComboBox cboLogGroupForUnMsgFile;
        public System.Windows.Forms.ComboBox cboLogID;
        public System.Windows.Forms.ComboBox cboLongRunJobTimeTest;
        public System.Windows.Forms.ComboBox cboMaxSAPJobCountEquals;
        public System.Windows.Forms.ComboBox cboMissingFromHeaderIsEmpty;
        public System.Windows.Forms.ComboBox cboMissingReplyToHeaderSameAsFromHeader;
        public System.Windows.Forms.ComboBox cboMoveLogFileToErrorFolder;
        public System.Windows.Forms.ComboBox cboOpconActpointStatus;
        public System.Windows.Forms.ComboBox cboOpenSAPRFC;
        public System.Windows.Forms.ComboBox cboPriority;
        public System.Windows.Forms.ComboBox cboRecipientSystemFileType;
        public System.Windows.Forms.ComboBox cboReportChangesInRunningJobToOpcon;
        public System.Windows.Forms.ComboBox cboReportStepToOpconHowOften;
        public System.Windows.Forms.ComboBox cboSAPSystemFileType;
        public System.Windows.Forms.ComboBox cboSAveSpoolNumber;
        public System.Windows.Forms.ComboBox cboSaveRecipient;
        public System.Windows.Forms.ComboBox cboSaveSpoolNumber;
        public System.Windows.Forms.ComboBox cboSaveTaskName;
        public System.Windows.Forms.ComboBox cboSendJobStartedToOpcon;
        public System.Windows.Forms.ComboBox cboSenderDefaultTimeZone;
        public System.Windows.Forms.ComboBox cboSpoolJobToPrinter;
        public System.Windows.Forms.ComboBox cboTakeJoblogFromArchiving;
        public System.Windows.Forms.ComboBox cboTakePlatform;
        public System.Windows.Forms.ComboBox cboTraceMode;
        public System.Windows.Forms.ComboBox cboUnsubmittedJoblogMissingID;
        public System.Windows.Forms.ComboBox cboWrongADDNAME;
        public System.Windows.Forms.CheckBox chk64BitSystem;
        public System.Windows.Forms.CheckBox chkAcceptDebugingSessions;
        public System.Windows.Forms.CheckBox chkAcceptNewLogFiles;
        public System.Windows.Forms.CheckBox chkCreateErrorDoFile;
        public System.Windows.Forms.CheckBox chkCreateInformationalDoFile;
        public System.Windows.Forms.CheckBox chkDeleteLogFile;
        public System.Windows.Forms.CheckBox chkJARequestProces;
        public System.Windows.Forms.CheckBox chkMessageColoring;
        public System.Windows.Forms.CheckBox chkProcessAllLogfiles;
        public System.Windows.Forms.CheckBox chkProcessHourlyReport;
        public System.Windows.Forms.CheckBox chkProcessNewJobsOnTablePolling;
        public System.Windows.Forms.CheckBox chkRetrieveJobLogWhenJobAborts;
        public System.Windows.Forms.CheckBox chkRunningJobReportStepEndsToOpcon;
        public System.Windows.Forms.CheckBox chkRunningJobRerunAfterLongRun;
        public System.Windows.Forms.CheckBox chkSaveAppServerToManageSystemFile;
        public System.Windows.Forms.CheckBox chkSaveRecipientToManageSystemFile;
        public System.Windows.Forms.CheckBox chkSaveSpoolNumberToManageSystemFile;
        public System.Windows.Forms.CheckBox chkSaveTaskNameToManageSystemFile;
        public System.Windows.Forms.CheckBox chkSendSOSNotifications;
        public System.Windows.Forms.CheckBox chkSetMessagesFilesToCurrent;
        public System.Windows.Forms.CheckBox chkUseBatchPriority;
        public System.Windows.Forms.CheckBox chkUseJobQueue;
        public System.Windows.Forms.CheckBox chkUsePrinterNameFromSystemFile;
        public System.Windows.Forms.CheckBox chkUseSOSPrefixFromConnectionManager;
        public System.Windows.Forms.CheckBox chkWaitStepContents;
        public System.Windows.Forms.CheckBox ckbFindReplaceText;
        public System.Windows.Forms.Panel pnlRcDigits;
        public System.Windows.Forms.RadioButton rb4Digit;
        public System.Windows.Forms.Panel pnlJobLogIDformat;
        public System.Windows.Forms.RadioButton rbJobStreamGlobal;
        public System.Windows.Forms.RadioButton rbJobStreamLocal;
        public System.Windows.Forms.Panel pnlReferenceDateTextType;
        public System.Windows.Forms.RadioButton rbMessage;
        public System.Windows.Forms.RadioButton rbNumber;
        public System.Windows.Forms.Label lblID;
        public System.Windows.Forms.Button btnSendReport;
        public System.Windows.Forms.Button btnSendReportNow;
        public System.Windows.Forms.GroupBox grpProcessTheseJobs;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgCloudBridgeSettings = new System.Windows.Forms.DataGridView();
            this.colCustomerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSAPSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._shTxtColumns_0 = new System.Windows.Forms.TextBox();
            this._shTxtColumns_1 = new System.Windows.Forms.TextBox();
            this.txtADOConnectString = new System.Windows.Forms.TextBox();
            this.txtAppendLogText = new System.Windows.Forms.TextBox();
            this.txtCloudBridgeDatabase = new System.Windows.Forms.TextBox();
            this.txtCloudBridgePrinterName = new System.Windows.Forms.TextBox();
            this.txtConfirmText = new System.Windows.Forms.TextBox();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.txtEmailCC = new System.Windows.Forms.TextBox();
            this.txtEmailRecipient = new System.Windows.Forms.TextBox();
            this.txtHourlyReport = new System.Windows.Forms.TextBox();
            this.txtHourlyReportRecipient = new System.Windows.Forms.TextBox();
            this.txtJobServer = new System.Windows.Forms.TextBox();
            this.txtJobStartedCount = new System.Windows.Forms.TextBox();
            this.txtJobsCustomText = new System.Windows.Forms.TextBox();
            this.txtJobserverTableName = new System.Windows.Forms.TextBox();
            this.txtLogFileLocation = new System.Windows.Forms.TextBox();
            this.txtLogHistoryDays = new System.Windows.Forms.TextBox();
            this.txtOSTableName = new System.Windows.Forms.TextBox();
            this.txtOpconActPrefixText = new System.Windows.Forms.TextBox();
            this.txtOpconBackupLocation = new System.Windows.Forms.TextBox();
            this.txtOpconSAPWErrors = new System.Windows.Forms.TextBox();
            this.txtOpconWrongErrors = new System.Windows.Forms.TextBox();
            this.txtPlatform = new System.Windows.Forms.TextBox();
            this.txtPrinterName = new System.Windows.Forms.TextBox();
            this.txtRecipientSystemFilePath = new System.Windows.Forms.TextBox();
            this.txtRemoveProcessedDataOlderThan = new System.Windows.Forms.TextBox();
            this.txtSAPSystemFilePath = new System.Windows.Forms.TextBox();
            this.txtSchemaName = new System.Windows.Forms.TextBox();
            this.txtSenderTimeZone = new System.Windows.Forms.TextBox();
            this.txtSubmitApperarStatusCode = new System.Windows.Forms.TextBox();
            this.txtUnsubmittedRemoveAfter = new System.Windows.Forms.TextBox();
            this.txtWaitStepContents = new System.Windows.Forms.TextBox();
            this.cboAlwaysEmailSpoolFile = new System.Windows.Forms.ComboBox();
            this.cboAssociatedArchiving = new System.Windows.Forms.ComboBox();
            this.cboCharacterSetEncoding = new System.Windows.Forms.ComboBox();
            this.cboCheckMaxSAPJobCount = new System.Windows.Forms.ComboBox();
            this.cboCheckOpconSAPMode = new System.Windows.Forms.ComboBox();
            this.cboCombineMulitpleJobLogs = new System.Windows.Forms.ComboBox();
            this.cboDeleteEmptyReleasedJoblog = new System.Windows.Forms.ComboBox();
            this.cboGetSpoolArchive = new System.Windows.Forms.ComboBox();
            this.cboLogGroupForUnMsgFile = new System.Windows.Forms.ComboBox();
            this.cboLogID = new System.Windows.Forms.ComboBox();
            this.cboLongRunJobTimeTest = new System.Windows.Forms.ComboBox();
            this.cboMaxSAPJobCountEquals = new System.Windows.Forms.ComboBox();
            this.cboMissingFromHeaderIsEmpty = new System.Windows.Forms.ComboBox();
            this.cboMissingReplyToHeaderSameAsFromHeader = new System.Windows.Forms.ComboBox();
            this.cboMoveLogFileToErrorFolder = new System.Windows.Forms.ComboBox();
            this.cboOpconActpointStatus = new System.Windows.Forms.ComboBox();
            this.cboOpenSAPRFC = new System.Windows.Forms.ComboBox();
            this.cboPriority = new System.Windows.Forms.ComboBox();
            this.cboRecipientSystemFileType = new System.Windows.Forms.ComboBox();
            this.cboReportChangesInRunningJobToOpcon = new System.Windows.Forms.ComboBox();
            this.cboReportStepToOpconHowOften = new System.Windows.Forms.ComboBox();
            this.cboSAPSystemFileType = new System.Windows.Forms.ComboBox();
            this.cboSAveSpoolNumber = new System.Windows.Forms.ComboBox();
            this.cboSaveRecipient = new System.Windows.Forms.ComboBox();
            this.cboSaveSpoolNumber = new System.Windows.Forms.ComboBox();
            this.cboSaveTaskName = new System.Windows.Forms.ComboBox();
            this.cboSendJobStartedToOpcon = new System.Windows.Forms.ComboBox();
            this.cboSenderDefaultTimeZone = new System.Windows.Forms.ComboBox();
            this.cboSpoolJobToPrinter = new System.Windows.Forms.ComboBox();
            this.cboTakeJoblogFromArchiving = new System.Windows.Forms.ComboBox();
            this.cboTakePlatform = new System.Windows.Forms.ComboBox();
            this.cboTraceMode = new System.Windows.Forms.ComboBox();
            this.cboUnsubmittedJoblogMissingID = new System.Windows.Forms.ComboBox();
            this.cboWrongADDNAME = new System.Windows.Forms.ComboBox();
            this.chk64BitSystem = new System.Windows.Forms.CheckBox();
            this.chkAcceptDebugingSessions = new System.Windows.Forms.CheckBox();
            this.chkAcceptNewLogFiles = new System.Windows.Forms.CheckBox();
            this.chkCreateErrorDoFile = new System.Windows.Forms.CheckBox();
            this.chkCreateInformationalDoFile = new System.Windows.Forms.CheckBox();
            this.chkDeleteLogFile = new System.Windows.Forms.CheckBox();
            this.chkJARequestProces = new System.Windows.Forms.CheckBox();
            this.chkMessageColoring = new System.Windows.Forms.CheckBox();
            this.chkProcessAllLogfiles = new System.Windows.Forms.CheckBox();
            this.chkProcessHourlyReport = new System.Windows.Forms.CheckBox();
            this.chkProcessNewJobsOnTablePolling = new System.Windows.Forms.CheckBox();
            this.chkRetrieveJobLogWhenJobAborts = new System.Windows.Forms.CheckBox();
            this.chkRunningJobReportStepEndsToOpcon = new System.Windows.Forms.CheckBox();
            this.chkRunningJobRerunAfterLongRun = new System.Windows.Forms.CheckBox();
            this.chkSaveAppServerToManageSystemFile = new System.Windows.Forms.CheckBox();
            this.chkSaveRecipientToManageSystemFile = new System.Windows.Forms.CheckBox();
            this.chkSaveSpoolNumberToManageSystemFile = new System.Windows.Forms.CheckBox();
            this.chkSaveTaskNameToManageSystemFile = new System.Windows.Forms.CheckBox();
            this.chkSendSOSNotifications = new System.Windows.Forms.CheckBox();
            this.chkSetMessagesFilesToCurrent = new System.Windows.Forms.CheckBox();
            this.chkUseBatchPriority = new System.Windows.Forms.CheckBox();
            this.chkUseJobQueue = new System.Windows.Forms.CheckBox();
            this.chkUsePrinterNameFromSystemFile = new System.Windows.Forms.CheckBox();
            this.chkUseSOSPrefixFromConnectionManager = new System.Windows.Forms.CheckBox();
            this.chkWaitStepContents = new System.Windows.Forms.CheckBox();
            this.ckbFindReplaceText = new System.Windows.Forms.CheckBox();
            this.pnlRcDigits = new System.Windows.Forms.Panel();
            this.rb4Digit = new System.Windows.Forms.RadioButton();
            this.pnlJobLogIDformat = new System.Windows.Forms.Panel();
            this.rbJobStreamGlobal = new System.Windows.Forms.RadioButton();
            this.rbJobStreamLocal = new System.Windows.Forms.RadioButton();
            this.pnlReferenceDateTextType = new System.Windows.Forms.Panel();
            this.rbMessage = new System.Windows.Forms.RadioButton();
            this.rbNumber = new System.Windows.Forms.RadioButton();
            this.lblID = new System.Windows.Forms.Label();
            this.btnSendReport = new System.Windows.Forms.Button();
            this.btnSendReportNow = new System.Windows.Forms.Button();
            this.grpProcessTheseJobs = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgCloudBridgeSettings)).BeginInit();
            this.SuspendLayout();
            // 
            // dgCloudBridgeSettings
            // 
            this.dgCloudBridgeSettings.AllowUserToAddRows = false;
            this.dgCloudBridgeSettings.AllowUserToDeleteRows = false;
            this.dgCloudBridgeSettings.AutoGenerateColumns = false;
            this.dgCloudBridgeSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colCustomerName, this.colSAPSystem });
            this.dgCloudBridgeSettings.Location = new System.Drawing.Point(12, 12);
            this.dgCloudBridgeSettings.MultiSelect = false;
            this.dgCloudBridgeSettings.Name = "dgCloudBridgeSettings";
            this.dgCloudBridgeSettings.ReadOnly = true;
            this.dgCloudBridgeSettings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgCloudBridgeSettings.Size = new System.Drawing.Size(736, 160);
            this.dgCloudBridgeSettings.TabIndex = 0;
            this.dgCloudBridgeSettings.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgCloudBridgeSettings_RowEnter);
            // 
            // colCustomerName
            // 
            this.colCustomerName.DataPropertyName = "CustomerName";
            this.colCustomerName.HeaderText = "Customer";
            this.colCustomerName.Name = "colCustomerName";
            this.colCustomerName.Width = 300;
            // 
            // colSAPSystem
            // 
            this.colSAPSystem.DataPropertyName = "SAPSystem";
            this.colSAPSystem.HeaderText = "SAP System";
            this.colSAPSystem.Name = "colSAPSystem";
            this.colSAPSystem.Width = 300;
            // 
            // _shTxtColumns_0
            // 
            this._shTxtColumns_0.Location = new System.Drawing.Point(12, 184);
            this._shTxtColumns_0.Name = "_shTxtColumns_0";
            this._shTxtColumns_0.ReadOnly = true;
            this._shTxtColumns_0.Size = new System.Drawing.Size(240, 23);
            this._shTxtColumns_0.TabIndex = 1;
            // 
            // _shTxtColumns_1
            // 
            this._shTxtColumns_1.Location = new System.Drawing.Point(260, 184);
            this._shTxtColumns_1.Name = "_shTxtColumns_1";
            this._shTxtColumns_1.ReadOnly = true;
            this._shTxtColumns_1.Size = new System.Drawing.Size(240, 23);
            this._shTxtColumns_1.TabIndex = 2;
            // 
            // txtADOConnectString
            // 
            this.txtADOConnectString.Location = new System.Drawing.Point(12, 218);
            this.txtADOConnectString.Name = "txtADOConnectString";
            this.txtADOConnectString.Size = new System.Drawing.Size(240, 23);
            this.txtADOConnectString.TabIndex = 3;
            // 
            // txtAppendLogText
            // 
            this.txtAppendLogText.Location = new System.Drawing.Point(260, 218);
            this.txtAppendLogText.Name = "txtAppendLogText";
            this.txtAppendLogText.Size = new System.Drawing.Size(240, 23);
            this.txtAppendLogText.TabIndex = 4;
            // 
            // txtCloudBridgeDatabase
            // 
            this.txtCloudBridgeDatabase.Location = new System.Drawing.Point(508, 218);
            this.txtCloudBridgeDatabase.Name = "txtCloudBridgeDatabase";
            this.txtCloudBridgeDatabase.Size = new System.Drawing.Size(240, 23);
            this.txtCloudBridgeDatabase.TabIndex = 5;
            // 
            // txtCloudBridgePrinterName
            // 
            this.txtCloudBridgePrinterName.Location = new System.Drawing.Point(756, 218);
            this.txtCloudBridgePrinterName.Name = "txtCloudBridgePrinterName";
            this.txtCloudBridgePrinterName.Size = new System.Drawing.Size(240, 23);
            this.txtCloudBridgePrinterName.TabIndex = 6;
            // 
            // txtConfirmText
            // 
            this.txtConfirmText.Location = new System.Drawing.Point(12, 245);
            this.txtConfirmText.Name = "txtConfirmText";
            this.txtConfirmText.Size = new System.Drawing.Size(240, 23);
            this.txtConfirmText.TabIndex = 7;
            // 
            // txtCustomer
            // 
            this.txtCustomer.Location = new System.Drawing.Point(260, 245);
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(240, 23);
            this.txtCustomer.TabIndex = 8;
            // 
            // txtEmailCC
            // 
            this.txtEmailCC.Location = new System.Drawing.Point(508, 245);
            this.txtEmailCC.Name = "txtEmailCC";
            this.txtEmailCC.Size = new System.Drawing.Size(240, 23);
            this.txtEmailCC.TabIndex = 9;
            // 
            // txtEmailRecipient
            // 
            this.txtEmailRecipient.Location = new System.Drawing.Point(756, 245);
            this.txtEmailRecipient.Name = "txtEmailRecipient";
            this.txtEmailRecipient.Size = new System.Drawing.Size(240, 23);
            this.txtEmailRecipient.TabIndex = 10;
            // 
            // txtHourlyReport
            // 
            this.txtHourlyReport.Location = new System.Drawing.Point(12, 272);
            this.txtHourlyReport.Name = "txtHourlyReport";
            this.txtHourlyReport.Size = new System.Drawing.Size(240, 23);
            this.txtHourlyReport.TabIndex = 11;
            // 
            // txtHourlyReportRecipient
            // 
            this.txtHourlyReportRecipient.Location = new System.Drawing.Point(260, 272);
            this.txtHourlyReportRecipient.Name = "txtHourlyReportRecipient";
            this.txtHourlyReportRecipient.Size = new System.Drawing.Size(240, 23);
            this.txtHourlyReportRecipient.TabIndex = 12;
            // 
            // txtJobServer
            // 
            this.txtJobServer.Location = new System.Drawing.Point(508, 272);
            this.txtJobServer.Name = "txtJobServer";
            this.txtJobServer.Size = new System.Drawing.Size(240, 23);
            this.txtJobServer.TabIndex = 13;
            // 
            // txtJobStartedCount
            // 
            this.txtJobStartedCount.Location = new System.Drawing.Point(756, 272);
            this.txtJobStartedCount.Name = "txtJobStartedCount";
            this.txtJobStartedCount.Size = new System.Drawing.Size(240, 23);
            this.txtJobStartedCount.TabIndex = 14;
            // 
            // txtJobsCustomText
            // 
            this.txtJobsCustomText.Location = new System.Drawing.Point(12, 299);
            this.txtJobsCustomText.Name = "txtJobsCustomText";
            this.txtJobsCustomText.Size = new System.Drawing.Size(240, 23);
            this.txtJobsCustomText.TabIndex = 15;
            // 
            // txtJobserverTableName
            // 
            this.txtJobserverTableName.Location = new System.Drawing.Point(260, 299);
            this.txtJobserverTableName.Name = "txtJobserverTableName";
            this.txtJobserverTableName.Size = new System.Drawing.Size(240, 23);
            this.txtJobserverTableName.TabIndex = 16;
            // 
            // txtLogFileLocation
            // 
            this.txtLogFileLocation.Location = new System.Drawing.Point(508, 299);
            this.txtLogFileLocation.Name = "txtLogFileLocation";
            this.txtLogFileLocation.Size = new System.Drawing.Size(240, 23);
            this.txtLogFileLocation.TabIndex = 17;
            // 
            // txtLogHistoryDays
            // 
            this.txtLogHistoryDays.Location = new System.Drawing.Point(756, 299);
            this.txtLogHistoryDays.Name = "txtLogHistoryDays";
            this.txtLogHistoryDays.Size = new System.Drawing.Size(240, 23);
            this.txtLogHistoryDays.TabIndex = 18;
            // 
            // txtOSTableName
            // 
            this.txtOSTableName.Location = new System.Drawing.Point(12, 326);
            this.txtOSTableName.Name = "txtOSTableName";
            this.txtOSTableName.Size = new System.Drawing.Size(240, 23);
            this.txtOSTableName.TabIndex = 19;
            // 
            // txtOpconActPrefixText
            // 
            this.txtOpconActPrefixText.Location = new System.Drawing.Point(260, 326);
            this.txtOpconActPrefixText.Name = "txtOpconActPrefixText";
            this.txtOpconActPrefixText.Size = new System.Drawing.Size(240, 23);
            this.txtOpconActPrefixText.TabIndex = 20;
            // 
            // txtOpconBackupLocation
            // 
            this.txtOpconBackupLocation.Location = new System.Drawing.Point(508, 326);
            this.txtOpconBackupLocation.Name = "txtOpconBackupLocation";
            this.txtOpconBackupLocation.Size = new System.Drawing.Size(240, 23);
            this.txtOpconBackupLocation.TabIndex = 21;
            // 
            // txtOpconSAPWErrors
            // 
            this.txtOpconSAPWErrors.Location = new System.Drawing.Point(756, 326);
            this.txtOpconSAPWErrors.Name = "txtOpconSAPWErrors";
            this.txtOpconSAPWErrors.Size = new System.Drawing.Size(240, 23);
            this.txtOpconSAPWErrors.TabIndex = 22;
            // 
            // txtOpconWrongErrors
            // 
            this.txtOpconWrongErrors.Location = new System.Drawing.Point(12, 353);
            this.txtOpconWrongErrors.Name = "txtOpconWrongErrors";
            this.txtOpconWrongErrors.Size = new System.Drawing.Size(240, 23);
            this.txtOpconWrongErrors.TabIndex = 23;
            // 
            // txtPlatform
            // 
            this.txtPlatform.Location = new System.Drawing.Point(260, 353);
            this.txtPlatform.Name = "txtPlatform";
            this.txtPlatform.Size = new System.Drawing.Size(240, 23);
            this.txtPlatform.TabIndex = 24;
            // 
            // txtPrinterName
            // 
            this.txtPrinterName.Location = new System.Drawing.Point(508, 353);
            this.txtPrinterName.Name = "txtPrinterName";
            this.txtPrinterName.Size = new System.Drawing.Size(240, 23);
            this.txtPrinterName.TabIndex = 25;
            // 
            // txtRecipientSystemFilePath
            // 
            this.txtRecipientSystemFilePath.Location = new System.Drawing.Point(756, 353);
            this.txtRecipientSystemFilePath.Name = "txtRecipientSystemFilePath";
            this.txtRecipientSystemFilePath.Size = new System.Drawing.Size(240, 23);
            this.txtRecipientSystemFilePath.TabIndex = 26;
            // 
            // txtRemoveProcessedDataOlderThan
            // 
            this.txtRemoveProcessedDataOlderThan.Location = new System.Drawing.Point(12, 380);
            this.txtRemoveProcessedDataOlderThan.Name = "txtRemoveProcessedDataOlderThan";
            this.txtRemoveProcessedDataOlderThan.Size = new System.Drawing.Size(240, 23);
            this.txtRemoveProcessedDataOlderThan.TabIndex = 27;
            // 
            // txtSAPSystemFilePath
            // 
            this.txtSAPSystemFilePath.Location = new System.Drawing.Point(260, 380);
            this.txtSAPSystemFilePath.Name = "txtSAPSystemFilePath";
            this.txtSAPSystemFilePath.Size = new System.Drawing.Size(240, 23);
            this.txtSAPSystemFilePath.TabIndex = 28;
            // 
            // txtSchemaName
            // 
            this.txtSchemaName.Location = new System.Drawing.Point(508, 380);
            this.txtSchemaName.Name = "txtSchemaName";
            this.txtSchemaName.Size = new System.Drawing.Size(240, 23);
            this.txtSchemaName.TabIndex = 29;
            // 
            // txtSenderTimeZone
            // 
            this.txtSenderTimeZone.Location = new System.Drawing.Point(756, 380);
            this.txtSenderTimeZone.Name = "txtSenderTimeZone";
            this.txtSenderTimeZone.Size = new System.Drawing.Size(240, 23);
            this.txtSenderTimeZone.TabIndex = 30;
            // 
            // txtSubmitApperarStatusCode
            // 
            this.txtSubmitApperarStatusCode.Location = new System.Drawing.Point(12, 407);
            this.txtSubmitApperarStatusCode.Name = "txtSubmitApperarStatusCode";
            this.txtSubmitApperarStatusCode.Size = new System.Drawing.Size(240, 23);
            this.txtSubmitApperarStatusCode.TabIndex = 31;
            // 
            // txtUnsubmittedRemoveAfter
            // 
            this.txtUnsubmittedRemoveAfter.Location = new System.Drawing.Point(260, 407);
            this.txtUnsubmittedRemoveAfter.Name = "txtUnsubmittedRemoveAfter";
            this.txtUnsubmittedRemoveAfter.Size = new System.Drawing.Size(240, 23);
            this.txtUnsubmittedRemoveAfter.TabIndex = 32;
            // 
            // txtWaitStepContents
            // 
            this.txtWaitStepContents.Location = new System.Drawing.Point(508, 407);
            this.txtWaitStepContents.Name = "txtWaitStepContents";
            this.txtWaitStepContents.Size = new System.Drawing.Size(240, 23);
            this.txtWaitStepContents.TabIndex = 33;
            // 
            // cboAlwaysEmailSpoolFile
            // 
            this.cboAlwaysEmailSpoolFile.Location = new System.Drawing.Point(756, 407);
            this.cboAlwaysEmailSpoolFile.Name = "cboAlwaysEmailSpoolFile";
            this.cboAlwaysEmailSpoolFile.Size = new System.Drawing.Size(240, 23);
            this.cboAlwaysEmailSpoolFile.TabIndex = 34;
            // 
            // cboAssociatedArchiving
            // 
            this.cboAssociatedArchiving.Location = new System.Drawing.Point(12, 434);
            this.cboAssociatedArchiving.Name = "cboAssociatedArchiving";
            this.cboAssociatedArchiving.Size = new System.Drawing.Size(240, 23);
            this.cboAssociatedArchiving.TabIndex = 35;
            // 
            // cboCharacterSetEncoding
            // 
            this.cboCharacterSetEncoding.Location = new System.Drawing.Point(260, 434);
            this.cboCharacterSetEncoding.Name = "cboCharacterSetEncoding";
            this.cboCharacterSetEncoding.Size = new System.Drawing.Size(240, 23);
            this.cboCharacterSetEncoding.TabIndex = 36;
            // 
            // cboCheckMaxSAPJobCount
            // 
            this.cboCheckMaxSAPJobCount.Location = new System.Drawing.Point(508, 434);
            this.cboCheckMaxSAPJobCount.Name = "cboCheckMaxSAPJobCount";
            this.cboCheckMaxSAPJobCount.Size = new System.Drawing.Size(240, 23);
            this.cboCheckMaxSAPJobCount.TabIndex = 37;
            // 
            // cboCheckOpconSAPMode
            // 
            this.cboCheckOpconSAPMode.Location = new System.Drawing.Point(756, 434);
            this.cboCheckOpconSAPMode.Name = "cboCheckOpconSAPMode";
            this.cboCheckOpconSAPMode.Size = new System.Drawing.Size(240, 23);
            this.cboCheckOpconSAPMode.TabIndex = 38;
            // 
            // cboCombineMulitpleJobLogs
            // 
            this.cboCombineMulitpleJobLogs.Location = new System.Drawing.Point(12, 461);
            this.cboCombineMulitpleJobLogs.Name = "cboCombineMulitpleJobLogs";
            this.cboCombineMulitpleJobLogs.Size = new System.Drawing.Size(240, 23);
            this.cboCombineMulitpleJobLogs.TabIndex = 39;
            // 
            // cboDeleteEmptyReleasedJoblog
            // 
            this.cboDeleteEmptyReleasedJoblog.Location = new System.Drawing.Point(260, 461);
            this.cboDeleteEmptyReleasedJoblog.Name = "cboDeleteEmptyReleasedJoblog";
            this.cboDeleteEmptyReleasedJoblog.Size = new System.Drawing.Size(240, 23);
            this.cboDeleteEmptyReleasedJoblog.TabIndex = 40;
            // 
            // cboGetSpoolArchive
            // 
            this.cboGetSpoolArchive.Location = new System.Drawing.Point(508, 461);
            this.cboGetSpoolArchive.Name = "cboGetSpoolArchive";
            this.cboGetSpoolArchive.Size = new System.Drawing.Size(240, 23);
            this.cboGetSpoolArchive.TabIndex = 41;
            // 
            // cboLogGroupForUnMsgFile
            // 
            this.cboLogGroupForUnMsgFile.Location = new System.Drawing.Point(756, 461);
            this.cboLogGroupForUnMsgFile.Name = "cboLogGroupForUnMsgFile";
            this.cboLogGroupForUnMsgFile.Size = new System.Drawing.Size(240, 23);
            this.cboLogGroupForUnMsgFile.TabIndex = 42;
            // 
            // cboLogID
            // 
            this.cboLogID.Location = new System.Drawing.Point(12, 488);
            this.cboLogID.Name = "cboLogID";
            this.cboLogID.Size = new System.Drawing.Size(240, 23);
            this.cboLogID.TabIndex = 43;
            // 
            // cboLongRunJobTimeTest
            // 
            this.cboLongRunJobTimeTest.Location = new System.Drawing.Point(260, 488);
            this.cboLongRunJobTimeTest.Name = "cboLongRunJobTimeTest";
            this.cboLongRunJobTimeTest.Size = new System.Drawing.Size(240, 23);
            this.cboLongRunJobTimeTest.TabIndex = 44;
            // 
            // cboMaxSAPJobCountEquals
            // 
            this.cboMaxSAPJobCountEquals.Location = new System.Drawing.Point(508, 488);
            this.cboMaxSAPJobCountEquals.Name = "cboMaxSAPJobCountEquals";
            this.cboMaxSAPJobCountEquals.Size = new System.Drawing.Size(240, 23);
            this.cboMaxSAPJobCountEquals.TabIndex = 45;
            // 
            // cboMissingFromHeaderIsEmpty
            // 
            this.cboMissingFromHeaderIsEmpty.Location = new System.Drawing.Point(756, 488);
            this.cboMissingFromHeaderIsEmpty.Name = "cboMissingFromHeaderIsEmpty";
            this.cboMissingFromHeaderIsEmpty.Size = new System.Drawing.Size(240, 23);
            this.cboMissingFromHeaderIsEmpty.TabIndex = 46;
            // 
            // cboMissingReplyToHeaderSameAsFromHeader
            // 
            this.cboMissingReplyToHeaderSameAsFromHeader.Location = new System.Drawing.Point(12, 515);
            this.cboMissingReplyToHeaderSameAsFromHeader.Name = "cboMissingReplyToHeaderSameAsFromHeader";
            this.cboMissingReplyToHeaderSameAsFromHeader.Size = new System.Drawing.Size(240, 23);
            this.cboMissingReplyToHeaderSameAsFromHeader.TabIndex = 47;
            // 
            // cboMoveLogFileToErrorFolder
            // 
            this.cboMoveLogFileToErrorFolder.Location = new System.Drawing.Point(260, 515);
            this.cboMoveLogFileToErrorFolder.Name = "cboMoveLogFileToErrorFolder";
            this.cboMoveLogFileToErrorFolder.Size = new System.Drawing.Size(240, 23);
            this.cboMoveLogFileToErrorFolder.TabIndex = 48;
            // 
            // cboOpconActpointStatus
            // 
            this.cboOpconActpointStatus.Location = new System.Drawing.Point(508, 515);
            this.cboOpconActpointStatus.Name = "cboOpconActpointStatus";
            this.cboOpconActpointStatus.Size = new System.Drawing.Size(240, 23);
            this.cboOpconActpointStatus.TabIndex = 49;
            // 
            // cboOpenSAPRFC
            // 
            this.cboOpenSAPRFC.Location = new System.Drawing.Point(756, 515);
            this.cboOpenSAPRFC.Name = "cboOpenSAPRFC";
            this.cboOpenSAPRFC.Size = new System.Drawing.Size(240, 23);
            this.cboOpenSAPRFC.TabIndex = 50;
            // 
            // cboPriority
            // 
            this.cboPriority.Location = new System.Drawing.Point(12, 542);
            this.cboPriority.Name = "cboPriority";
            this.cboPriority.Size = new System.Drawing.Size(240, 23);
            this.cboPriority.TabIndex = 51;
            this.cboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPriority.Items.AddRange(new object[] { "", "1", "2", "3", "4", "5" });
            this.cboPriority.SelectedIndexChanged += new System.EventHandler(this.cboPriority_SelectedIndexChanged);
            // 
            // cboRecipientSystemFileType
            // 
            this.cboRecipientSystemFileType.Location = new System.Drawing.Point(260, 542);
            this.cboRecipientSystemFileType.Name = "cboRecipientSystemFileType";
            this.cboRecipientSystemFileType.Size = new System.Drawing.Size(240, 23);
            this.cboRecipientSystemFileType.TabIndex = 52;
            // 
            // cboReportChangesInRunningJobToOpcon
            // 
            this.cboReportChangesInRunningJobToOpcon.Location = new System.Drawing.Point(508, 542);
            this.cboReportChangesInRunningJobToOpcon.Name = "cboReportChangesInRunningJobToOpcon";
            this.cboReportChangesInRunningJobToOpcon.Size = new System.Drawing.Size(240, 23);
            this.cboReportChangesInRunningJobToOpcon.TabIndex = 53;
            this.cboReportChangesInRunningJobToOpcon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReportChangesInRunningJobToOpcon.Items.AddRange(new object[] { "", "0", "1" });
            this.cboReportChangesInRunningJobToOpcon.SelectedIndexChanged += new System.EventHandler(this.cboReportChangesInRunningJobToOpcon_SelectedIndexChanged);
            // 
            // cboReportStepToOpconHowOften
            // 
            this.cboReportStepToOpconHowOften.Location = new System.Drawing.Point(756, 542);
            this.cboReportStepToOpconHowOften.Name = "cboReportStepToOpconHowOften";
            this.cboReportStepToOpconHowOften.Size = new System.Drawing.Size(240, 23);
            this.cboReportStepToOpconHowOften.TabIndex = 54;
            // 
            // cboSAPSystemFileType
            // 
            this.cboSAPSystemFileType.Location = new System.Drawing.Point(12, 569);
            this.cboSAPSystemFileType.Name = "cboSAPSystemFileType";
            this.cboSAPSystemFileType.Size = new System.Drawing.Size(240, 23);
            this.cboSAPSystemFileType.TabIndex = 55;
            // 
            // cboSAveSpoolNumber
            // 
            this.cboSAveSpoolNumber.Location = new System.Drawing.Point(260, 569);
            this.cboSAveSpoolNumber.Name = "cboSAveSpoolNumber";
            this.cboSAveSpoolNumber.Size = new System.Drawing.Size(240, 23);
            this.cboSAveSpoolNumber.TabIndex = 56;
            // 
            // cboSaveRecipient
            // 
            this.cboSaveRecipient.Location = new System.Drawing.Point(508, 569);
            this.cboSaveRecipient.Name = "cboSaveRecipient";
            this.cboSaveRecipient.Size = new System.Drawing.Size(240, 23);
            this.cboSaveRecipient.TabIndex = 57;
            // 
            // cboSaveSpoolNumber
            // 
            this.cboSaveSpoolNumber.Location = new System.Drawing.Point(756, 569);
            this.cboSaveSpoolNumber.Name = "cboSaveSpoolNumber";
            this.cboSaveSpoolNumber.Size = new System.Drawing.Size(240, 23);
            this.cboSaveSpoolNumber.TabIndex = 58;
            // 
            // cboSaveTaskName
            // 
            this.cboSaveTaskName.Location = new System.Drawing.Point(12, 596);
            this.cboSaveTaskName.Name = "cboSaveTaskName";
            this.cboSaveTaskName.Size = new System.Drawing.Size(240, 23);
            this.cboSaveTaskName.TabIndex = 59;
            // 
            // cboSendJobStartedToOpcon
            // 
            this.cboSendJobStartedToOpcon.Location = new System.Drawing.Point(260, 596);
            this.cboSendJobStartedToOpcon.Name = "cboSendJobStartedToOpcon";
            this.cboSendJobStartedToOpcon.Size = new System.Drawing.Size(240, 23);
            this.cboSendJobStartedToOpcon.TabIndex = 60;
            // 
            // cboSenderDefaultTimeZone
            // 
            this.cboSenderDefaultTimeZone.Location = new System.Drawing.Point(508, 596);
            this.cboSenderDefaultTimeZone.Name = "cboSenderDefaultTimeZone";
            this.cboSenderDefaultTimeZone.Size = new System.Drawing.Size(240, 23);
            this.cboSenderDefaultTimeZone.TabIndex = 61;
            // 
            // cboSpoolJobToPrinter
            // 
            this.cboSpoolJobToPrinter.Location = new System.Drawing.Point(756, 596);
            this.cboSpoolJobToPrinter.Name = "cboSpoolJobToPrinter";
            this.cboSpoolJobToPrinter.Size = new System.Drawing.Size(240, 23);
            this.cboSpoolJobToPrinter.TabIndex = 62;
            this.cboSpoolJobToPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpoolJobToPrinter.Items.AddRange(new object[] { "", "0", "1" });
            this.cboSpoolJobToPrinter.SelectedIndexChanged += new System.EventHandler(this.cboSpoolJobToPrinter_SelectedIndexChanged);
            // 
            // cboTakeJoblogFromArchiving
            // 
            this.cboTakeJoblogFromArchiving.Location = new System.Drawing.Point(12, 623);
            this.cboTakeJoblogFromArchiving.Name = "cboTakeJoblogFromArchiving";
            this.cboTakeJoblogFromArchiving.Size = new System.Drawing.Size(240, 23);
            this.cboTakeJoblogFromArchiving.TabIndex = 63;
            // 
            // cboTakePlatform
            // 
            this.cboTakePlatform.Location = new System.Drawing.Point(260, 623);
            this.cboTakePlatform.Name = "cboTakePlatform";
            this.cboTakePlatform.Size = new System.Drawing.Size(240, 23);
            this.cboTakePlatform.TabIndex = 64;
            // 
            // cboTraceMode
            // 
            this.cboTraceMode.Location = new System.Drawing.Point(508, 623);
            this.cboTraceMode.Name = "cboTraceMode";
            this.cboTraceMode.Size = new System.Drawing.Size(240, 23);
            this.cboTraceMode.TabIndex = 65;
            // 
            // cboUnsubmittedJoblogMissingID
            // 
            this.cboUnsubmittedJoblogMissingID.Location = new System.Drawing.Point(756, 623);
            this.cboUnsubmittedJoblogMissingID.Name = "cboUnsubmittedJoblogMissingID";
            this.cboUnsubmittedJoblogMissingID.Size = new System.Drawing.Size(240, 23);
            this.cboUnsubmittedJoblogMissingID.TabIndex = 66;
            // 
            // cboWrongADDNAME
            // 
            this.cboWrongADDNAME.Location = new System.Drawing.Point(12, 650);
            this.cboWrongADDNAME.Name = "cboWrongADDNAME";
            this.cboWrongADDNAME.Size = new System.Drawing.Size(240, 23);
            this.cboWrongADDNAME.TabIndex = 67;
            // 
            // chk64BitSystem
            // 
            this.chk64BitSystem.Location = new System.Drawing.Point(260, 650);
            this.chk64BitSystem.Name = "chk64BitSystem";
            this.chk64BitSystem.Size = new System.Drawing.Size(240, 23);
            this.chk64BitSystem.TabIndex = 68;
            this.chk64BitSystem.Text = "64BitSystem";
            // 
            // chkAcceptDebugingSessions
            // 
            this.chkAcceptDebugingSessions.Location = new System.Drawing.Point(508, 650);
            this.chkAcceptDebugingSessions.Name = "chkAcceptDebugingSessions";
            this.chkAcceptDebugingSessions.Size = new System.Drawing.Size(240, 23);
            this.chkAcceptDebugingSessions.TabIndex = 69;
            this.chkAcceptDebugingSessions.Text = "AcceptDebugingSessions";
            // 
            // chkAcceptNewLogFiles
            // 
            this.chkAcceptNewLogFiles.Location = new System.Drawing.Point(756, 650);
            this.chkAcceptNewLogFiles.Name = "chkAcceptNewLogFiles";
            this.chkAcceptNewLogFiles.Size = new System.Drawing.Size(240, 23);
            this.chkAcceptNewLogFiles.TabIndex = 70;
            this.chkAcceptNewLogFiles.Text = "AcceptNewLogFiles";
            // 
            // chkCreateErrorDoFile
            // 
            this.chkCreateErrorDoFile.Location = new System.Drawing.Point(12, 677);
            this.chkCreateErrorDoFile.Name = "chkCreateErrorDoFile";
            this.chkCreateErrorDoFile.Size = new System.Drawing.Size(240, 23);
            this.chkCreateErrorDoFile.TabIndex = 71;
            this.chkCreateErrorDoFile.Text = "CreateErrorDoFile";
            // 
            // chkCreateInformationalDoFile
            // 
            this.chkCreateInformationalDoFile.Location = new System.Drawing.Point(260, 677);
            this.chkCreateInformationalDoFile.Name = "chkCreateInformationalDoFile";
            this.chkCreateInformationalDoFile.Size = new System.Drawing.Size(240, 23);
            this.chkCreateInformationalDoFile.TabIndex = 72;
            this.chkCreateInformationalDoFile.Text = "CreateInformationalDoFile";
            // 
            // chkDeleteLogFile
            // 
            this.chkDeleteLogFile.Location = new System.Drawing.Point(508, 677);
            this.chkDeleteLogFile.Name = "chkDeleteLogFile";
            this.chkDeleteLogFile.Size = new System.Drawing.Size(240, 23);
            this.chkDeleteLogFile.TabIndex = 73;
            this.chkDeleteLogFile.Text = "DeleteLogFile";
            // 
            // chkJARequestProces
            // 
            this.chkJARequestProces.Location = new System.Drawing.Point(756, 677);
            this.chkJARequestProces.Name = "chkJARequestProces";
            this.chkJARequestProces.Size = new System.Drawing.Size(240, 23);
            this.chkJARequestProces.TabIndex = 74;
            this.chkJARequestProces.Text = "JARequestProces";
            // 
            // chkMessageColoring
            // 
            this.chkMessageColoring.Location = new System.Drawing.Point(12, 704);
            this.chkMessageColoring.Name = "chkMessageColoring";
            this.chkMessageColoring.Size = new System.Drawing.Size(240, 23);
            this.chkMessageColoring.TabIndex = 75;
            this.chkMessageColoring.Text = "MessageColoring";
            // 
            // chkProcessAllLogfiles
            // 
            this.chkProcessAllLogfiles.Location = new System.Drawing.Point(260, 704);
            this.chkProcessAllLogfiles.Name = "chkProcessAllLogfiles";
            this.chkProcessAllLogfiles.Size = new System.Drawing.Size(240, 23);
            this.chkProcessAllLogfiles.TabIndex = 76;
            this.chkProcessAllLogfiles.Text = "ProcessAllLogfiles";
            // 
            // chkProcessHourlyReport
            // 
            this.chkProcessHourlyReport.Location = new System.Drawing.Point(508, 704);
            this.chkProcessHourlyReport.Name = "chkProcessHourlyReport";
            this.chkProcessHourlyReport.Size = new System.Drawing.Size(240, 23);
            this.chkProcessHourlyReport.TabIndex = 77;
            this.chkProcessHourlyReport.Text = "ProcessHourlyReport";
            // 
            // chkProcessNewJobsOnTablePolling
            // 
            this.chkProcessNewJobsOnTablePolling.Location = new System.Drawing.Point(756, 704);
            this.chkProcessNewJobsOnTablePolling.Name = "chkProcessNewJobsOnTablePolling";
            this.chkProcessNewJobsOnTablePolling.Size = new System.Drawing.Size(240, 23);
            this.chkProcessNewJobsOnTablePolling.TabIndex = 78;
            this.chkProcessNewJobsOnTablePolling.Text = "ProcessNewJobsOnTablePolling";
            // 
            // chkRetrieveJobLogWhenJobAborts
            // 
            this.chkRetrieveJobLogWhenJobAborts.Location = new System.Drawing.Point(12, 731);
            this.chkRetrieveJobLogWhenJobAborts.Name = "chkRetrieveJobLogWhenJobAborts";
            this.chkRetrieveJobLogWhenJobAborts.Size = new System.Drawing.Size(240, 23);
            this.chkRetrieveJobLogWhenJobAborts.TabIndex = 79;
            this.chkRetrieveJobLogWhenJobAborts.Text = "RetrieveJobLogWhenJobAborts";
            // 
            // chkRunningJobReportStepEndsToOpcon
            // 
            this.chkRunningJobReportStepEndsToOpcon.Location = new System.Drawing.Point(260, 731);
            this.chkRunningJobReportStepEndsToOpcon.Name = "chkRunningJobReportStepEndsToOpcon";
            this.chkRunningJobReportStepEndsToOpcon.Size = new System.Drawing.Size(240, 23);
            this.chkRunningJobReportStepEndsToOpcon.TabIndex = 80;
            this.chkRunningJobReportStepEndsToOpcon.Text = "RunningJobReportStepEndsToOpcon";
            // 
            // chkRunningJobRerunAfterLongRun
            // 
            this.chkRunningJobRerunAfterLongRun.Location = new System.Drawing.Point(508, 731);
            this.chkRunningJobRerunAfterLongRun.Name = "chkRunningJobRerunAfterLongRun";
            this.chkRunningJobRerunAfterLongRun.Size = new System.Drawing.Size(240, 23);
            this.chkRunningJobRerunAfterLongRun.TabIndex = 81;
            this.chkRunningJobRerunAfterLongRun.Text = "RunningJobRerunAfterLongRun";
            // 
            // chkSaveAppServerToManageSystemFile
            // 
            this.chkSaveAppServerToManageSystemFile.Location = new System.Drawing.Point(756, 731);
            this.chkSaveAppServerToManageSystemFile.Name = "chkSaveAppServerToManageSystemFile";
            this.chkSaveAppServerToManageSystemFile.Size = new System.Drawing.Size(240, 23);
            this.chkSaveAppServerToManageSystemFile.TabIndex = 82;
            this.chkSaveAppServerToManageSystemFile.Text = "SaveAppServerToManageSystemFile";
            // 
            // chkSaveRecipientToManageSystemFile
            // 
            this.chkSaveRecipientToManageSystemFile.Location = new System.Drawing.Point(12, 758);
            this.chkSaveRecipientToManageSystemFile.Name = "chkSaveRecipientToManageSystemFile";
            this.chkSaveRecipientToManageSystemFile.Size = new System.Drawing.Size(240, 23);
            this.chkSaveRecipientToManageSystemFile.TabIndex = 83;
            this.chkSaveRecipientToManageSystemFile.Text = "SaveRecipientToManageSystemFile";
            // 
            // chkSaveSpoolNumberToManageSystemFile
            // 
            this.chkSaveSpoolNumberToManageSystemFile.Location = new System.Drawing.Point(260, 758);
            this.chkSaveSpoolNumberToManageSystemFile.Name = "chkSaveSpoolNumberToManageSystemFile";
            this.chkSaveSpoolNumberToManageSystemFile.Size = new System.Drawing.Size(240, 23);
            this.chkSaveSpoolNumberToManageSystemFile.TabIndex = 84;
            this.chkSaveSpoolNumberToManageSystemFile.Text = "SaveSpoolNumberToManageSystemFile";
            // 
            // chkSaveTaskNameToManageSystemFile
            // 
            this.chkSaveTaskNameToManageSystemFile.Location = new System.Drawing.Point(508, 758);
            this.chkSaveTaskNameToManageSystemFile.Name = "chkSaveTaskNameToManageSystemFile";
            this.chkSaveTaskNameToManageSystemFile.Size = new System.Drawing.Size(240, 23);
            this.chkSaveTaskNameToManageSystemFile.TabIndex = 85;
            this.chkSaveTaskNameToManageSystemFile.Text = "SaveTaskNameToManageSystemFile";
            // 
            // chkSendSOSNotifications
            // 
            this.chkSendSOSNotifications.Location = new System.Drawing.Point(756, 758);
            this.chkSendSOSNotifications.Name = "chkSendSOSNotifications";
            this.chkSendSOSNotifications.Size = new System.Drawing.Size(240, 23);
            this.chkSendSOSNotifications.TabIndex = 86;
            this.chkSendSOSNotifications.Text = "SendSOSNotifications";
            // 
            // chkSetMessagesFilesToCurrent
            // 
            this.chkSetMessagesFilesToCurrent.Location = new System.Drawing.Point(12, 785);
            this.chkSetMessagesFilesToCurrent.Name = "chkSetMessagesFilesToCurrent";
            this.chkSetMessagesFilesToCurrent.Size = new System.Drawing.Size(240, 23);
            this.chkSetMessagesFilesToCurrent.TabIndex = 87;
            this.chkSetMessagesFilesToCurrent.Text = "SetMessagesFilesToCurrent";
            // 
            // chkUseBatchPriority
            // 
            this.chkUseBatchPriority.Location = new System.Drawing.Point(260, 785);
            this.chkUseBatchPriority.Name = "chkUseBatchPriority";
            this.chkUseBatchPriority.Size = new System.Drawing.Size(240, 23);
            this.chkUseBatchPriority.TabIndex = 88;
            this.chkUseBatchPriority.Text = "UseBatchPriority";
            // 
            // chkUseJobQueue
            // 
            this.chkUseJobQueue.Location = new System.Drawing.Point(508, 785);
            this.chkUseJobQueue.Name = "chkUseJobQueue";
            this.chkUseJobQueue.Size = new System.Drawing.Size(240, 23);
            this.chkUseJobQueue.TabIndex = 89;
            this.chkUseJobQueue.Text = "UseJobQueue";
            // 
            // chkUsePrinterNameFromSystemFile
            // 
            this.chkUsePrinterNameFromSystemFile.Location = new System.Drawing.Point(756, 785);
            this.chkUsePrinterNameFromSystemFile.Name = "chkUsePrinterNameFromSystemFile";
            this.chkUsePrinterNameFromSystemFile.Size = new System.Drawing.Size(240, 23);
            this.chkUsePrinterNameFromSystemFile.TabIndex = 90;
            this.chkUsePrinterNameFromSystemFile.Text = "UsePrinterNameFromSystemFile";
            // 
            // chkUseSOSPrefixFromConnectionManager
            // 
            this.chkUseSOSPrefixFromConnectionManager.Location = new System.Drawing.Point(12, 812);
            this.chkUseSOSPrefixFromConnectionManager.Name = "chkUseSOSPrefixFromConnectionManager";
            this.chkUseSOSPrefixFromConnectionManager.Size = new System.Drawing.Size(240, 23);
            this.chkUseSOSPrefixFromConnectionManager.TabIndex = 91;
            this.chkUseSOSPrefixFromConnectionManager.Text = "UseSOSPrefixFromConnectionManager";
            // 
            // chkWaitStepContents
            // 
            this.chkWaitStepContents.Location = new System.Drawing.Point(260, 812);
            this.chkWaitStepContents.Name = "chkWaitStepContents";
            this.chkWaitStepContents.Size = new System.Drawing.Size(240, 23);
            this.chkWaitStepContents.TabIndex = 92;
            this.chkWaitStepContents.Text = "WaitStepContents";
            // 
            // ckbFindReplaceText
            // 
            this.ckbFindReplaceText.Location = new System.Drawing.Point(508, 812);
            this.ckbFindReplaceText.Name = "ckbFindReplaceText";
            this.ckbFindReplaceText.Size = new System.Drawing.Size(240, 23);
            this.ckbFindReplaceText.TabIndex = 93;
            this.ckbFindReplaceText.Text = "FindReplaceText";
            // 
            // pnlRcDigits
            // 
            this.pnlRcDigits.Controls.AddRange(new System.Windows.Forms.Control[] { this.rb4Digit });
            this.pnlRcDigits.Location = new System.Drawing.Point(756, 812);
            this.pnlRcDigits.Name = "pnlRcDigits";
            this.pnlRcDigits.Size = new System.Drawing.Size(240, 23);
            this.pnlRcDigits.TabIndex = 94;
            // 
            // rb4Digit
            // 
            this.rb4Digit.Location = new System.Drawing.Point(0, 0);
            this.rb4Digit.Name = "rb4Digit";
            this.rb4Digit.Size = new System.Drawing.Size(240, 23);
            this.rb4Digit.TabIndex = 0;
            this.rb4Digit.Text = "4Digit";
            // 
            // pnlJobLogIDformat
            // 
            this.pnlJobLogIDformat.Controls.AddRange(new System.Windows.Forms.Control[] { this.rbJobStreamGlobal, this.rbJobStreamLocal });
            this.pnlJobLogIDformat.Location = new System.Drawing.Point(12, 839);
            this.pnlJobLogIDformat.Name = "pnlJobLogIDformat";
            this.pnlJobLogIDformat.Size = new System.Drawing.Size(240, 23);
            this.pnlJobLogIDformat.TabIndex = 95;
            // 
            // rbJobStreamGlobal
            // 
            this.rbJobStreamGlobal.Location = new System.Drawing.Point(0, 0);
            this.rbJobStreamGlobal.Name = "rbJobStreamGlobal";
            this.rbJobStreamGlobal.Size = new System.Drawing.Size(120, 23);
            this.rbJobStreamGlobal.TabIndex = 0;
            this.rbJobStreamGlobal.Text = "JobStreamGlobal";
            // 
            // rbJobStreamLocal
            // 
            this.rbJobStreamLocal.Location = new System.Drawing.Point(120, 0);
            this.rbJobStreamLocal.Name = "rbJobStreamLocal";
            this.rbJobStreamLocal.Size = new System.Drawing.Size(120, 23);
            this.rbJobStreamLocal.TabIndex = 1;
            this.rbJobStreamLocal.Text = "JobStreamLocal";
            // 
            // pnlReferenceDateTextType
            // 
            this.pnlReferenceDateTextType.Controls.AddRange(new System.Windows.Forms.Control[] { this.rbMessage, this.rbNumber });
            this.pnlReferenceDateTextType.Location = new System.Drawing.Point(260, 839);
            this.pnlReferenceDateTextType.Name = "pnlReferenceDateTextType";
            this.pnlReferenceDateTextType.Size = new System.Drawing.Size(240, 23);
            this.pnlReferenceDateTextType.TabIndex = 96;
            // 
            // rbMessage
            // 
            this.rbMessage.Location = new System.Drawing.Point(0, 0);
            this.rbMessage.Name = "rbMessage";
            this.rbMessage.Size = new System.Drawing.Size(120, 23);
            this.rbMessage.TabIndex = 0;
            this.rbMessage.Text = "Message";
            // 
            // rbNumber
            // 
            this.rbNumber.Location = new System.Drawing.Point(120, 0);
            this.rbNumber.Name = "rbNumber";
            this.rbNumber.Size = new System.Drawing.Size(120, 23);
            this.rbNumber.TabIndex = 1;
            this.rbNumber.Text = "Number";
            // 
            // lblID
            // 
            this.lblID.Location = new System.Drawing.Point(508, 839);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(240, 23);
            this.lblID.TabIndex = 97;
            this.lblID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // btnSendReport
            // 
            this.btnSendReport.Location = new System.Drawing.Point(756, 839);
            this.btnSendReport.Name = "btnSendReport";
            this.btnSendReport.Size = new System.Drawing.Size(240, 23);
            this.btnSendReport.TabIndex = 98;
            this.btnSendReport.Text = "SendReport";
            // 
            // btnSendReportNow
            // 
            this.btnSendReportNow.Location = new System.Drawing.Point(12, 866);
            this.btnSendReportNow.Name = "btnSendReportNow";
            this.btnSendReportNow.Size = new System.Drawing.Size(240, 23);
            this.btnSendReportNow.TabIndex = 99;
            this.btnSendReportNow.Text = "SendReportNow";
            // 
            // grpProcessTheseJobs
            // 
            this.grpProcessTheseJobs.Location = new System.Drawing.Point(260, 866);
            this.grpProcessTheseJobs.Name = "grpProcessTheseJobs";
            this.grpProcessTheseJobs.Size = new System.Drawing.Size(240, 60);
            this.grpProcessTheseJobs.TabIndex = 100;
            this.grpProcessTheseJobs.Text = "ProcessTheseJobs";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1000, 720);
            this.Controls.Add(this.dgCloudBridgeSettings);
            this.Controls.Add(this._shTxtColumns_0);
            this.Controls.Add(this._shTxtColumns_1);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.txtADOConnectString,
                this.txtAppendLogText,
                this.txtCloudBridgeDatabase,
                this.txtCloudBridgePrinterName,
                this.txtConfirmText,
                this.txtCustomer,
                this.txtEmailCC,
                this.txtEmailRecipient,
                this.txtHourlyReport,
                this.txtHourlyReportRecipient,
                this.txtJobServer,
                this.txtJobStartedCount,
                this.txtJobsCustomText,
                this.txtJobserverTableName,
                this.txtLogFileLocation,
                this.txtLogHistoryDays,
                this.txtOSTableName,
                this.txtOpconActPrefixText,
                this.txtOpconBackupLocation,
                this.txtOpconSAPWErrors,
                this.txtOpconWrongErrors,
                this.txtPlatform,
                this.txtPrinterName,
                this.txtRecipientSystemFilePath,
                this.txtRemoveProcessedDataOlderThan,
                this.txtSAPSystemFilePath,
                this.txtSchemaName,
                this.txtSenderTimeZone,
                this.txtSubmitApperarStatusCode,
                this.txtUnsubmittedRemoveAfter,
                this.txtWaitStepContents,
                this.cboAlwaysEmailSpoolFile,
                this.cboAssociatedArchiving,
                this.cboCharacterSetEncoding,
                this.cboCheckMaxSAPJobCount,
                this.cboCheckOpconSAPMode,
                this.cboCombineMulitpleJobLogs,
                this.cboDeleteEmptyReleasedJoblog,
                this.cboGetSpoolArchive,
                this.cboLogGroupForUnMsgFile,
                this.cboLogID,
                this.cboLongRunJobTimeTest,
                this.cboMaxSAPJobCountEquals,
                this.cboMissingFromHeaderIsEmpty,
                this.cboMissingReplyToHeaderSameAsFromHeader,
                this.cboMoveLogFileToErrorFolder,
                this.cboOpconActpointStatus,
                this.cboOpenSAPRFC,
                this.cboPriority,
                this.cboRecipientSystemFileType,
                this.cboReportChangesInRunningJobToOpcon,
                this.cboReportStepToOpconHowOften,
                this.cboSAPSystemFileType,
                this.cboSAveSpoolNumber,
                this.cboSaveRecipient,
                this.cboSaveSpoolNumber,
                this.cboSaveTaskName,
                this.cboSendJobStartedToOpcon,
                this.cboSenderDefaultTimeZone,
                this.cboSpoolJobToPrinter,
                this.cboTakeJoblogFromArchiving,
                this.cboTakePlatform,
                this.cboTraceMode,
                this.cboUnsubmittedJoblogMissingID,
                this.cboWrongADDNAME,
                this.chk64BitSystem,
                this.chkAcceptDebugingSessions,
                this.chkAcceptNewLogFiles,
                this.chkCreateErrorDoFile,
                this.chkCreateInformationalDoFile,
                this.chkDeleteLogFile,
                this.chkJARequestProces,
                this.chkMessageColoring,
                this.chkProcessAllLogfiles,
                this.chkProcessHourlyReport,
                this.chkProcessNewJobsOnTablePolling,
                this.chkRetrieveJobLogWhenJobAborts,
                this.chkRunningJobReportStepEndsToOpcon,
                this.chkRunningJobRerunAfterLongRun,
                this.chkSaveAppServerToManageSystemFile,
                this.chkSaveRecipientToManageSystemFile,
                this.chkSaveSpoolNumberToManageSystemFile,
                this.chkSaveTaskNameToManageSystemFile,
                this.chkSendSOSNotifications,
                this.chkSetMessagesFilesToCurrent,
                this.chkUseBatchPriority,
                this.chkUseJobQueue,
                this.chkUsePrinterNameFromSystemFile,
                this.chkUseSOSPrefixFromConnectionManager,
                this.chkWaitStepContents,
                this.ckbFindReplaceText,
                this.pnlRcDigits,
                this.pnlJobLogIDformat,
                this.pnlReferenceDateTextType,
                this.lblID,
                this.btnSendReport,
                this.btnSendReportNow,
                this.grpProcessTheseJobs });
            this.Name = "Main";
            this.Text = "CB Settings Manager";
            ((System.ComponentModel.ISupportInitialize)(this.dgCloudBridgeSettings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            this.shTxtColumns = new System.Windows.Forms.TextBox[] { this._shTxtColumns_0, this._shTxtColumns_1 };
        }
    }
}
