/*
 * Holds one set of configuration values as auto-properties with no logic, validation or defaults,
 * so each property returns exactly what was last assigned. The string properties start as null
 * rather than empty, while SqlcommandTimeout and mCount start at 0. Apart from those two numbers,
 * counts, day numbers, paths and addresses are held as text and must be parsed or checked by the
 * code that reads them. Two properties of the same type can link an instance to a parent and a
 * child instance.
 */
using JobManager.CmdTools.DomainModel.ConfigSettings;


namespace JobManager.CmdTools.DomainModel.ConfigSettings
{
    /// <summary>
    /// Holds one customer's settings row. Almost every field is a string, and flags use "1" for on,
    /// so callers compare text rather than parse booleans.
    /// </summary>
    public class clsCBSetting
    {

        /// <summary>
        /// Stored as a string; the form shows it through ToString, and it can be null when no ID
        /// was loaded.
        /// </summary>
        public string ID { get; set; }
        public string CustomerName { get; set; }
        public string SchemaName { get; set; }

        public string PrinterName { get; set; }

        public string PrinterID { get; set; }

        public string JobLogIDformat { get; set; }

        public string JARequestProcessing { get; set; }

        public string SAPSystem { get; set; }

        public string ProcessOnlyTheseJobsSwitch { get; set; }

        public string JobServer { get; set; }

        public string DeleteEmptyReleasedJoblog { get; set; }

        public string BatchdbCommitSizeChange { get; set; }

        public string EventLogType { get; set; }

        public string OpconActpointStatus { get; set; }

        public string ReportStepToOpconHowOften { get; set; }

        public string LogGroupForUnMsgFile { get; set; }

        public string SAPSystemFileType { get; set; }

        public string CharacterSetEncoding { get; set; }

        public string Priority { get; set; }

        public string MoveLogFileToErrorFolder { get; set; }

        public string UnsubmittedJoblogMissingID { get; set; }

        public string CustomerSettingsFound { get; set; }

        public string NewJoblogReferenceD2RO { get; set; }

        public string ReportEDICustomerStatistics { get; set; }

        public string EmailJoblog { get; set; }

        public string EmailSpoolFile { get; set; }

        public string ReferencedJoblog { get; set; }

        public string ActiveTransitionDbdata { get; set; }

        public string OpconRestStepMessage { get; set; }

        public string CheckMaxSAPJobCount { get; set; }

        /// <summary>
        /// A count in meaning only; held as text, so a reader must parse it and deal with null,
        /// empty or non-numeric values before comparing against a job count.
        /// </summary>
        public string MaxSAPJobCountEquals { get; set; }


        public string DoNotUseSOSArchivingControlFile { get; set; }

        public string UseJoblogDate { get; set; }

        public string HourlyReport { get; set; }


        public string HourlyReportRecipient { get; set; }

        public string KeepErrorMoveFile { get; set; }

        public string RuntimeExpression { get; set; }

        /// <summary>
        /// A day count held as text, with the same parsing duty as the other count settings; it
        /// stays null until assigned.
        /// </summary>
        public string DeleteLogRowProcessedDays { get; set; }

        public string SubmitApperarStatusCode { get; set; }

        public string TakeJoblogFromArchiving { get; set; }

        public string ConfirmText { get; set; }

        public string WaitStepContents { get; set; }

        public string SeIndJoblogInComment { get; set; }

        public string TakePlatform { get; set; }

        public string LongRunJobTimeTest { get; set; }

        public string JobStartCount { get; set; }

        public string MissingFromHeaderIsEmpty { get; set; }

        public string MissingReplyToHeaderSameAsFromHeader { get; set; }

        public string OpconWaitMessage { get; set; }

        /// <summary>
        /// A path held as plain text; nothing here checks that it exists or is well formed.
        /// </summary>
        public string SAPSystemFilePath { get; set; }

        public string OpconBackupLocation { get; set; }

        public string LogFileLocation { get; set; }

        public string ProcessMessageColor { get; set; }

        public string UseSosPrefix { get; set; }

        public string OpconActPrefixText { get; set; }

        public string ErrorRerunTask { get; set; }

        public string NotReportEndTimeAndRC { get; set; }

        public string UnsubmittedRemoveAfter { get; set; }

        public string ReportChangesInRunningJobToOpcon { get; set; }

        public string RunningJobReportStepEndsToOpcon { get; set; }

        public string RunningJobRerunAfterLongRun { get; set; }

        public string WrongADDNAME { get; set; }

        public string OpconSAPWErrors { get; set; }

        public string OpconWrongADDErrors { get; set; }

        public string SaveRecipient { get; set; }

        public string SaveSpoolNumber { get; set; }

        public string SaveTaskName { get; set; }

        /// <summary>
        /// Another day count stored as a string, so arithmetic on it needs a parse that tolerates
        /// null and empty values.
        /// </summary>
        public string LogHistoryDays { get; set; }

        public string SAPSchemaName { get; set; }

        public string CheckOpconSAPMode { get; set; }

        public string MessageByShortDumpError { get; set; }

        public string JobsCustomText { get; set; }

        public string SendJobStartedToOpcon { get; set; }

        public string GetSpoolArchive { get; set; }

        public string CombineMulitpleJobLogs { get; set; }

        public string RetrieveJobLogWhenJobAborts { get; set; }

        public string AlwaysEmailSpoolFile { get; set; }

        /// <summary>
        /// Recipients are held as one string; any splitting into several addresses is left to the
        /// code that reads it.
        /// </summary>
        public string JobLogEmailTo { get; set; }

        public string SpoolEmailTo { get; set; }

        public string UseJoblogNameAttachedSpoolfileName { get; set; }

        public string NewFileIndicator { get; set; }

        public string EmailJobOutputWarningJobcountIsNotDivided { get; set; }

        public string EmailsInCC { get; set; }

        public string EmailRecipient { get; set; }

        public string RG { get; set; }

        public string CD2PJobCookie { get; set; }

        public string MessageWhenSaveReferenceNumber { get; set; }

        public string SaveOutputFileFormat { get; set; }

        public string CheckDeployEdosFileLength { get; set; }

        public string IndPrintPrevious { get; set; }

        public string RecipientSystemFileType { get; set; }

        public string RecipientSystemFilePath { get; set; }

        public string UseJoblogDateToIdetifyNewJoblog { get; set; }

        public string SmtpServerIsEmptyMessage { get; set; }

        public string SenderDefaultTimeZone { get; set; }

        public string InternetMailGatewayAddress { get; set; }

        public string SenderTimeZone { get; set; }

        public string WrongADDCommand { get; set; }

        public string AppendLogText { get; set; }

        public string SpoolJobToPrinter { get; set; }

        public string PrintViaSapioAndPrinter { get; set; }

        public string ReplaceableReferenceDateTextType { get; set; }

        public string ReplaceableRcDigits { get; set; }

        public string SaveSpoolNumberToManageSystemFile { get; set; }

        public string SaveTaskNameToManageSystemFile { get; set; }

        public string SaveRecipientToManageSystemFile { get; set; }

        public string SaveAppServerToManageSystemFile { get; set; }

        public string UsePrinterNameFromSystemFile { get; set; }

        /// <summary>
        /// Stored and returned exactly as assigned; no parsing or validation of the connection text
        /// happens here.
        /// </summary>
        public string AdoConnectString { get; set; }

        public string JobReportingTo { get; set; }

        public string AccessDatabaseWhenJobLogIDChangeConstantNumberUpdate { get; set; }

        public string JobserverTableName { get; set; }

        public string Traceyn { get; set; }

        public string RecordArchiveStatus { get; set; }

        public string ReportTime { get; set; }

        public string RestText { get; set; }

        public string OpconRestStepRc { get; set; }

        public string JobSubmitRunandwait { get; set; }

        public string JriRestFlag { get; set; }

        public string ViaApperarMode { get; set; }

        public string TraceMode { get; set; }

        public string OpenSAPRFC { get; set; }

        public string WrongADDDBNAME { get; set; }

        public string TableOptPlanning { get; set; }

        public string UseJoblogDateToComparseJobcount { get; set; }

        public string ProcessNewJobsOnTablePolling { get; set; }

        public string ProcessHourlyReport { get; set; }

        public string SendSOSNotifications { get; set; }

        public string AcceptNewLogFiles { get; set; }

        public string SendJoblogMailOnlyOnDateChange { get; set; }

        public string sbJoblogToMail { get; set; }

        public string SbPrintJoblogAfterMailing { get; set; }

        public string SpoolToMail { get; set; }

        /// <summary>
        /// An empty value is read by the form as "message colouring on".
        /// </summary>
        public string MsgColorsType { get; set; }



        public string AlwaysConnectToSap { get; set; }

        public string SendEmailAfterCloudbridgeFolderMoveFail { get; set; }

        public string ShowSAPQuestions { get; set; }

        public string SubmitMasterback { get; set; }

        public string AssociatedArchiving { get; set; }

        public string AutostartBrowserP { get; set; }

        /// <summary>
        /// This is the one numeric setting besides mCount; it defaults to 0 when not set.
        /// </summary>
        public int SqlcommandTimeout { get; set; }

        public string ActivateNotifyFunction { get; set; }

        public string RemoveProcessedDataOlderThan { get; set; }

        /// <summary>
        /// These four strings form one default run time only when a caller combines them; nothing
        /// here checks ranges such as minutes below 60.
        /// </summary>
        public string DefaultSapMaxRunTimeDay { get; set; }

        public string DefaultSapMaxRunTimeHour { get; set; }

        public string DefaultSapMaxRunTimeMinute { get; set; }

        public string DefaultSapMaxRunTimeSecond { get; set; }

        public string CreateInformationalDoFile { get; set; }

        public string SetMessagesFilesToCurrent { get; set; }

        public string SetInformationalDoFilesToCurrent { get; set; }

        public string SendSOSPoolerNotifications { get; set; }

        public string CreateErrorDoFile { get; set; }

        public string SetErrorDoFilesToCurrent { get; set; }

        public string SendCompletionAndUserMessageData { get; set; }

        public string ProcessOutputNoBackup { get; set; }

        public string UseJobQueue { get; set; }

        public string UseBatchPriority { get; set; }

        public string JoblogFromArchiving { get; set; }

        public string Use64BitDatabaseAccess { get; set; }

        public string Platform { get; set; }

        public string RecordOutputFileCreation { get; set; }

        public string PrintEmptyJobLog { get; set; }

        public string PrintEdosFile { get; set; }

        public string Is64BitsSystem { get; set; }

        public string AcceptDebugingSessions { get; set; }

        public string RunningAutomationCsmupdateWhenAutostart { get; set; }

        public string DeleteLogFile { get; set; }



        /// <summary>
        /// Unsigned, so it starts at 0 and can never hold a negative count; it is the only uint
        /// property in the class.
        /// </summary>
        public uint mCount { get; set; }

        /// <summary>
        /// Optional links to related settings objects. Nothing shown keeps the parent and child
        /// links consistent with each other.
        /// </summary>
        public clsCBSetting ParentClsCBSetting { get; set; }

        public clsCBSetting ChildClsCBSetting { get; set; }

        /// <summary>
        /// The four FindReplace fields together decide the find/replace checkbox, and all four must
        /// be non-empty for it to be checked.
        /// </summary>
        public string FindReplaceEmailSubject { get; set; }

        public string FindReplaceJoblogMsg { get; set; }

        public string FindReplaceDataMsg { get; set; }

        public string FindReplaceEmailBody { get; set; }
    }
}
