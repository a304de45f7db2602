/*
 * Connects the job server to an SAP PLM web service and imports the returned document metadata
 * into the JobManager data source. Every call builds an XML request with Request_cls, sends it
 * through WebService_Obj.execute, and writes the request and the response to log files. Responses
 * are turned into DSCData_cls tables, found by table name. Column positions are read from each
 * table header into the shared *_idx fields before any row is mapped, and Map_SAP_To_DS_andIr
 * turns each DOCUMENTDATA row into a Datasets_and_Irs_cls for Datasource_Obj to import. DoImport
 * fetches blocks in a background task: each block starts at SiteDef_Obj.ImportIrLastModDateBegin,
 * which MapAndImportToJobMgr moves past the newest check-in date and saves. Check-out, check-in,
 * existence check, unlock and component queries hand back the raw response XML instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using VALSALOR.PlmJobManager.JobServer.DSC_SAPWebService;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using System.Xml.Serialization;
using System.IO;
using static VALSALOR.Tools.JF_ToolsFile;
using VALSALOR.PlmJobManager.JobServer.DataSourceConnector;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.SAPPLM
{
    /// <summary>
    /// SAP PLM Data Source Connector
    /// </summary>
    public class SAPDataSourceConnector_cls : IDataSourceConnector_cls
    {
        #region "Var, Tab, Prop"

        /// <summary>
        /// Static logger shared by all instances. Several methods only build their debug text when
        /// IsDebugEnabled is true, to avoid formatting work.
        /// </summary>
        private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        //Obj-Related

        /// <summary>
        /// Name of the document data table
        /// </summary>
        public string DocumentData { get { return _DocumentData; } }
        /// <summary>
        /// Each property returns one of the table names set in the constructors. Responses are
        /// searched with TABLE.Find(x =&gt; x.NAME == ...) against these exact strings, so they
        /// must match the NAME attribute the service sends.
        /// </summary>
        public string AdditionalData { get { return _AdditionalData; } }
        public string ObjectMessages { get { return _ObjectMessages; } }
        public string ProcessMessages { get { return _ProcessMessages; } }
        public string DocumentExistece { get { return _DocumentExistece; } }
        public string CheckInDates { get { return _CheckInDates; } }
        public string DocumentCheckOutInfo { get { return _DocumentCheckOutInfo; } }
        public string BillOfDocuments { get { return _BillOfDocuments; } }


        //private
        private string _DocumentData;
        /// <summary>
        /// Backing fields for the table name properties. Both constructors assign the same fixed
        /// names, and nothing in this class changes them afterwards.
        /// </summary>
        private string _AdditionalData;
        private string _ObjectMessages;
        private string _ProcessMessages;
        private string _DocumentExistece;
        private string _CheckInDates;
        private string _DocumentCheckOutInfo;
        private string _BillOfDocuments;

        /// <summary>
        /// Label width passed to StringPadRight in PrintImportSettings and to the stopwatch
        /// summary, so labels and values line up in columns in the info panel.
        /// </summary>
        private const int InfoLineWith = 34;

        //Obj
        /// <summary>
        /// Web service to access SAP system
        /// </summary>
        public PlmWebFunctionHandlerService WebService_Obj;
        /// <summary>
        /// Collects the two stopwatches below. DoImport prints and logs its summary after each
        /// imported block and then resets it, so each printout covers a single block.
        /// </summary>
        JF_Stopwatchs_cls PerfsColector;
        JF_Stopwatch_cls PerfSAPWebServiceGetData;
        JF_Stopwatch_cls PerfImportToJobMgr;

        /// <summary>
        /// Replaced by the caller's settings at the start of DoImport. MapAndImportToJobMgr then
        /// passes it on when it saves the site's import begin date.
        /// </summary>
        ImportControlSettings_cls ImportControlSettings_Obj;

        //Obj-inp
        private Settings_cls ServerSettings_Obj;

        /// <summary>
        /// JobMgr settings who are read with "MyAppl_Config_cls"
        /// </summary>
        public MyAppl_DataSource_cls Datasource_Obj;

        /// <summary>
        /// Newest check-in date seen in any mapped row, including rows skipped for being past the
        /// end date. It starts at the 1900-01-01 sentinel, and DoImport compares it with
        /// ImportIrLastModDateEnd to decide when to stop fetching blocks.
        /// </summary>
        private DateTime ObjectLastModDateFromAllObjects_max;
        /// <summary>
        /// Running count of rows passed to Map_SAP_To_DS_andIr. It is only reset in the
        /// constructors, so it adds up across DoImport calls on the same instance. DoImport takes
        /// one off when an import fails.
        /// </summary>
        private int NumberOfObjects;

        /// <summary>
        /// This flag is the handshake between DoImport's wait loop and the import task; the task
        /// clears it to end the wait. It is set to true in the constructors and before each import
        /// task starts.
        /// </summary>
        private volatile bool ContinueImport;

        /// <summary>
        /// Backing field of SiteDef_Obj. It is passed by ref to
        /// Sites_tbl_Update_ImportIrLastModDateBegin, so that call can replace the site definition
        /// instance this connector uses.
        /// </summary>
        private SiteDef_cls _SiteDef_Obj;

        /// <summary>
        /// Output panel for status, progress and errors. Some methods check it for null. DoImport,
        /// PrintImportSettings and the constructor's error path call it directly and so need a
        /// non-null panel.
        /// </summary>
        Valsalor.InfoSys.IInfoSysPanel InfoSys_Obj;

        /// <summary>
        /// Base folder for the high-duration logs written by DoImport. Only the three-argument
        /// constructor sets it.
        /// </summary>
        private string LogFiles_DP;





        //Var-Column "ided" by Name
        //DocumentData
        #region "DocumentData - Columns"
        public int SAPKEY_idx;
        /// <summary>
        /// Like SAPKEY_idx, each of these holds the zero-based position of the named column within
        /// a DOCUMENTDATA row's VALUE list. GetIDFromDocumentDataHeaderNames fills them from the
        /// response header, because the service keeps column names fixed but not their order.
        /// </summary>
        public int DOC_NUMBER_idx;
        public int DOC_NUMBER_EXTERNAL_idx;
        public int DOC_PART_idx;
        public int DOC_TYPE_idx;
        public int DOC_VERSION_idx;
        public int DTYPE_idx;
        public int USER_idx;
        public int DESCRIPTION_idx;
        public int STATUS_idx;
        public int CREATE_DATE_idx;
        public int CHECKIN_DATE_idx;
        public int STORAGE_CATEGORY_idx;
        public int FILENAME_idx;
        public int FILE_idx;
        public int STR_LEVELS_idx;
        public int STR_COMP_FIRST_LEVEL_idx;
        public int STR_COMP_FIRST_LEVEL_UNIQUE_idx;
        public int STR_COMP_COMPONENTS_idx;
        public int STR_COMP_COMPONENTS_UNIQUE_idx;
        public int CAD_ENVIRONMENT_idx;
        public int CAD_VERSION_idx;
        public int CAD_VERSION_EXT_idx;
        #endregion
        #region "DocumentMessages - Columns"
        /// <summary>
        /// Positions of the SAPKEY, MESSAGE_TYPE, MESSAGE_KEY and MESSAGE columns in
        /// OBJECT_MESSAGES rows. GetIDFromObjectMessagesHeaderNames sets them before rows are
        /// matched to their document by SAP key.
        /// </summary>
        public int OM_SAPKey_idx;
        public int OM_MessageType_idx;
        public int OM_MessageKey_idx;
        public int OM_Message_idx;
        #endregion


        /// <summary>
        /// Site definition that supplies the SAP URL, block size, selection settings and the import
        /// date window. MapAndImportToJobMgr writes the advanced begin date back into it.
        /// </summary>
        public SiteDef_cls SiteDef_Obj { get => _SiteDef_Obj; set => _SiteDef_Obj = value; }

        #endregion

        #region "New"

        /// <summary>
        /// SAP PLM dataSource connector
        /// </summary>
        public SAPDataSourceConnector_cls()
        {
            //To Be Defined by API
            _DocumentData = "DOCUMENTDATA";
            // Parameterless setup: table names, web service proxy, stopwatches and an empty site
            // definition. ServerSettings_Obj and LogFiles_DP stay null, so DoImport, UpdateData
            // and getAllComponentsOfAssemblyAsList need the three-argument constructor.
            _AdditionalData = "ADDITIONAL_DATA";
            _ObjectMessages = "OBJECT_MESSAGES";
            _ProcessMessages = "PROCESS_MESSAGES";
            _DocumentExistece = "DOCUMENT_EXISTENCE";
            _CheckInDates = "CHECKINDATES";
            _DocumentCheckOutInfo = "DOCUMENTS_CHECKOUT_INFO";
            _BillOfDocuments = "BILL_OF_DOCUMENTS";

            //Obj
            WebService_Obj = new PlmWebFunctionHandlerService();
            PerfsColector = new JF_Stopwatchs_cls("SAPConnector");
            PerfSAPWebServiceGetData = PerfsColector.AddNewStopWatch("SAP Serv get data");
            PerfImportToJobMgr = PerfsColector.AddNewStopWatch("Import To JobMgr");
            ImportControlSettings_Obj = new ImportControlSettings_cls();
            Datasource_Obj = new MyAppl_DataSource_cls("SAPDataSourceConnector_cls");

            //Memeber var init
            ObjectLastModDateFromAllObjects_max = new DateTime(1900, 1, 1);
            // 1900-01-01 is the same sentinel that ConvertStringToDateTime returns for a null
            // date, so any real check-in date compares as later than this starting maximum.
            NumberOfObjects = 0;
            ContinueImport = true;
            InfoSys_Obj = null;

            //Props init
            SiteDef_Obj = new SiteDef_cls();

        }

        /// <summary>
        /// SAP PLM dataSource connector
        /// </summary>
        public SAPDataSourceConnector_cls(SiteDef_cls SiteDef_p,
                                          Valsalor.InfoSys.IInfoSysPanel InfoSys_Obj_p, Settings_cls ServerSettings_Obj_p)

        {
            //To Be Defined by API
            _DocumentData = "DOCUMENTDATA";
            _AdditionalData = "ADDITIONAL_DATA";
            _ObjectMessages = "OBJECT_MESSAGES";
            _ProcessMessages = "PROCESS_MESSAGES";
            _DocumentExistece = "DOCUMENT_EXISTENCE";
            _CheckInDates = "CHECKINDATES";
            _DocumentCheckOutInfo = "DOCUMENTS_CHECKOUT_INFO";
            _BillOfDocuments = "BILL_OF_DOCUMENTS";

            //Obj
            WebService_Obj = new PlmWebFunctionHandlerService();
            PerfsColector = new JF_Stopwatchs_cls("SAPConnector");
            PerfSAPWebServiceGetData = PerfsColector.AddNewStopWatch("SAP Serv get data");
            PerfImportToJobMgr = PerfsColector.AddNewStopWatch("Import To JobMgr");
            ImportControlSettings_Obj = new ImportControlSettings_cls();
            Datasource_Obj = new MyAppl_DataSource_cls("SAPDataSourceConnector_cls");

            //Memeber var init
            ObjectLastModDateFromAllObjects_max = new DateTime(1900, 1, 1);
            NumberOfObjects = 0;
            ContinueImport = true;
            InfoSys_Obj = null;

            //Props init
            SiteDef_Obj = SiteDef_p;

            InfoSys_Obj = InfoSys_Obj_p;

            ServerSettings_Obj = ServerSettings_Obj_p;
            // Server log folder. The high-duration logs of DoImport go into a
            // JobMgr_SAPConnector_Logs subfolder below it.
            LogFiles_DP = ServerSettings_Obj.ServerSettings.ServerSysLog_DP();


            //Init SAPWebservice
            try
            {
                // Points the proxy at the site's evaluated SAP URL. Any failure here is only
                // reported on the panel and logged, so the connector is still created.
                WebService_Obj.Url = SiteDef_Obj.SAPSystemSettings.URLEvaluated;
                WebService_Obj.Timeout = 36000000; //10 hours
            }
            catch (Exception ex)
            {
                string ErrText = "Error: " + ex.Message;
                InfoSys_Obj.Print(ref ErrText);
                Debug_NLog.Debug(ex);
            }
        }
        #endregion

        #region "Public Functions"

        /// <summary>
        /// Check whether the webservice is availabe as expected here.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> WebServiceIsAvailableAsync()
        {
            // Checks the service without blocking the caller by downloading the URL's content on a
            // worker thread. It returns false and colours the status panel white, green or red
            // depending on the outcome.
            string StatusText;
            Color StatusColor;

            if (Debug_NLog.IsDebugEnabled)
            {
                Debug_NLog.Debug(string.Format("URLEvaluated: {0}", this.SiteDef_Obj.SAPSystemSettings.URLEvaluated));
            }

            // An unset URL counts as unavailable without any network call. The status bar then
            // shows "No Host defined" on a white background.
            if (string.IsNullOrEmpty(this.SiteDef_Obj.SAPSystemSettings.URLEvaluated))
            {
                if (this.InfoSys_Obj != null)
                {
                    StatusColor = Color.White;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "No Host defined";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                return false;
            }

            // Built outside any try block, so a URL that is not a valid absolute URI throws to the
            // caller instead of returning false.
            Uri WebServiceUri = new Uri(this.SiteDef_Obj.SAPSystemSettings.URLEvaluated);

            if (this.InfoSys_Obj != null)
            {
                StatusText = "test connection...";
                this.InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                StatusColor = Color.Yellow;
                this.InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
            }

            Debug_NLog.Debug(string.Format("Connecting to {0}", this.SiteDef_Obj.SAPSystemSettings.URLEvaluated));

            bool ws_is_avib = false;
            // Placeholder so Ex_ref.Message can be read in the failure branch. The worker replaces
            // it with the real exception when the download fails.
            Exception Ex_ref = new Exception();
            System.Net.WebClient objWebclient = new System.Net.WebClient();

            // Only the blocking download runs on the worker. The result comes back through the
            // captured ws_is_avib and Ex_ref variables, which are read only after the await has
            // finished.
            await Task.Run(() =>
            {
                try
                {

                    objWebclient.DownloadString(WebServiceUri);
                    ws_is_avib = true;
                }
                catch (Exception ex)
                {
                    Ex_ref = ex;
                    ws_is_avib = false;
                }
            });




            //all was okay
            if (ws_is_avib)
            {
                // Any response body counts as success, since only an exception from DownloadString
                // marks the service as unavailable.
                if (this.InfoSys_Obj != null)
                {
                    StatusText = "WebService is available";
                    InfoSys_Obj.PrintInfoLine(ref StatusText);
                    StatusColor = Color.Green;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "WebService is availabe";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                Debug_NLog.Debug("Connected. WebService is available");
                return true;
            }
            //something had failed there
            else
            {
                // The exception message goes to the info panel so the user can see why the request
                // failed, followed by an empty line and a red status bar.
                if (this.InfoSys_Obj != null)
                {
                    StatusText = string.Format("Please check the basic SAP settings, an issue appeard: {0} ", Ex_ref.Message);
                    InfoSys_Obj.PrintInfoLine(ref StatusText);
                    StatusText = "";
                    InfoSys_Obj.Print(ref StatusText);
                    StatusColor = Color.Red;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "WebService is not availabe, please check the SAP Settings";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                Debug_NLog.Debug(Ex_ref);
                return false;
            }
        }

        /// <summary>
        /// Check whether the webservice is availabe as expected here.
        /// </summary>
        /// <returns></returns>
        public bool WebServiceIsAvailable()
        {
            // Blocking version of WebServiceIsAvailableAsync, with the same status panel updates
            // and results. Here a failing download is handled by the surrounding catch instead of
            // captured variables.
            string StatusText;
            Color StatusColor;

            if (Debug_NLog.IsDebugEnabled)
            {
                Debug_NLog.Debug(string.Format("URLEvaluated: {0}", this.SiteDef_Obj.SAPSystemSettings.URLEvaluated));
            }

            if (string.IsNullOrEmpty(this.SiteDef_Obj.SAPSystemSettings.URLEvaluated))
            {
                if (this.InfoSys_Obj != null)
                {
                    StatusColor = Color.White;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "No Host defined";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                return false;
            }

            Uri WebServiceUri = new Uri(this.SiteDef_Obj.SAPSystemSettings.URLEvaluated);

            if (this.InfoSys_Obj != null)
            {
                StatusText = "test connection...";
                this.InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                StatusColor = Color.Yellow;
                this.InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
            }

            Debug_NLog.Debug(string.Format("Connecting to {0}", this.SiteDef_Obj.SAPSystemSettings.URLEvaluated));

            System.Net.WebClient objWebclient = new System.Net.WebClient();
            try
            {

                // A successful download of the URL's content is the whole availability test, and
                // its body is discarded.
                objWebclient.DownloadString(WebServiceUri);

                //all was okay
                if (this.InfoSys_Obj != null)
                {
                    StatusText = "WebService is available";
                    InfoSys_Obj.PrintInfoLine(ref StatusText);
                    StatusColor = Color.Green;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "WebService is availabe";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                Debug_NLog.Debug("Connected. WebService is available");
                return true;
            }
            //something had failed there
            catch (Exception ex)
            {
                if (this.InfoSys_Obj != null)
                {
                    StatusText = string.Format("Please check the basic SAP settings, an issue appeard: {0} ", ex.Message);
                    InfoSys_Obj.PrintInfoLine(ref StatusText);
                    StatusText = "";
                    InfoSys_Obj.Print(ref StatusText);
                    StatusColor = Color.Red;
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3_BackColor(ref StatusColor);
                    StatusText = "WebService is not availabe, please check the SAP Settings";
                    InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref StatusText);
                }
                Debug_NLog.Debug(ex);
                return false;
            }
        }



        /// <summary>
        /// DoImport
        /// </summary>
        /// <param name="ImportControlSettings_p"></param>
        public void DoImport(ImportControlSettings_cls ImportControlSettings_p)
        {
            // Runs a full import from SAP. It collects the search names, checks the date window,
            // prints the settings, then starts a task that fetches and imports blocks until no
            // data is left, the end date is passed, an error occurs or the user cancels. This
            // thread then waits for the task to clear ContinueImport.
            Debug_NLog.Debug("Get all SAPImportSettings");

            ImportControlSettings_Obj = ImportControlSettings_p;
            // The import always runs with site data update switched on, whatever the caller
            // passed. PrintImportSettings shows this value as "Update.Site.Data during Import".
            ImportControlSettings_Obj.SiteDefDataUpdate = true;

            // Kept as text and converted with Convert.ToInt16 inside the task. A value that is not
            // numeric or is above 32767 raises an exception there, which ends the import through
            // the task's catch block.
            string BlockSize = SiteDef_Obj.SAPSystemSettings.BlockSize;
            List<string> SearchNames_Ar = new List<string>();

            // With the DTYPE selection range, the search names are the kue values of every DType
            // of every configured object type. Otherwise they are the object types'
            // ObjectTypeNameForSQLSelect names.
            if (SiteDef_Obj.SAPSystemSettings.SelectionRange == SAPSelectionRange_Enum.DTYPE)
            {
                foreach (DatsetObjectTyp ot in SiteDef_Obj.SAPSystemSettings.ObjectTypeLists.Items)
                {
                    foreach (DType oDtype in ot.DTypes)
                    {
                        SearchNames_Ar.Add(oDtype.kue);
                    }
                }
            }
            else
            {
                foreach (DatsetObjectTyp ot in SiteDef_Obj.SAPSystemSettings.ObjectTypeLists.Items)
                {
                    SearchNames_Ar.Add(ot.ObjectTypeNameForSQLSelect);
                }

            }

            // Extra data selector from the site's SAP settings, passed unchanged into each
            // MetaDataSelect request. This local hides the AdditionalData table name property.
            string AdditionalData = SiteDef_Obj.SAPSystemSettings.AdditionalData;



            Stopwatch sw = new Stopwatch();
            string InfoText;

            //by last release and last mod set end, each date can be just compared in each connector
            if ((SiteDef_Obj.ImportIrLastModDateEndIsSet) & (DateTime.Compare(SiteDef_Obj.ImportIrLastModDateBegin, SiteDef_Obj.ImportIrLastModDateEnd) > 0))
            {
                // A begin date later than a set end date would select nothing. ContinueImport is
                // cleared so the wait loop below ends at once and only the end messages are
                // printed.
                InfoText = "The Date where the import should start is higher as the date where it should end";
                InfoSys_Obj.PrintInfoLine(ref InfoText);
                ContinueImport = false;
            }
            else
            {


                // Starts the progress bar and prints the settings before any request is sent.
                PrintImportSettings(ImportControlSettings_p);

                InfoText = "Start import from SAP to JobManager";
                InfoSys_Obj.PrintInfoLine(ref InfoText);

                Debug_NLog.Debug("Start Watch");
                sw.Start();

                Debug_NLog.Debug("Starting Task...");
                InfoText = "importing...";
                InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref InfoText);
                // Must be true before the task starts, because the wait loop below ends as soon as
                // it reads false.
                ContinueImport = true;
                // The task fetches blocks one after another. Each MapAndImportToJobMgr call moves
                // ImportIrLastModDateBegin past the newest check-in date it imported, so the next
                // MetaDataSelect starts where the previous block ended.
                Task.Run(() =>
                {
                    Debug_NLog.Debug("Start a task requesting the WebService in a loop");

                    // Four-minute limit. A block whose measured time exceeds it gets a log file
                    // listing its rows and the timings.
                    TimeSpan highStopWatchDuration = new TimeSpan(0, 4, 0);

                    while (true)
                    {


                        // The cancel flag is checked before each block. MapAndImportToJobMgr
                        // checks it again between rows.
                        if (InfoSys_Obj.StopCurActionState)
                        {
                            InfoSys_Obj.PrintObject("Import from SAP", "Cancelled by user", true);
                            ContinueImport = false;
                            break;
                        }

                        //Limit Objects by imprtDate
                        try
                        {
                        // The begin date goes into the request as a 14-digit SAP timestamp from
                        // ConvertDateToSAPString. It is read again on every pass, so it reflects
                        // the value advanced by the previous block.
                        string SAPReq = Request_cls.MetaDataSelect(Convert.ToInt16(BlockSize), SiteDef_Obj.SAPSystemSettings.SelectionRange.ToString(), SearchNames_Ar, AdditionalData, ConvertDateToSAPString(SiteDef_Obj.ImportIrLastModDateBegin));
                        // ServerSysLog_DPNE builds the request and response log paths. The request
                        // is written before the service call, so a failing call still leaves its
                        // request on disk.
                        string ReqPath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("MetaDataSelectInput");
                        string ResPath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("MetaDataSelectOutput");

                        Debug_NLog.Debug("Req saved under: " + ReqPath);

                        using (StreamWriter requestWriter = new StreamWriter(ReqPath))
                        {
                            requestWriter.Write(SAPReq);
                        }

                            // Times only the service call and parsing. Import time is measured
                            // separately by PerfImportToJobMgr.
                            PerfSAPWebServiceGetData.Start(true);
                            Debug_NLog.Debug(string.Format("Start from: {0}", SiteDef_Obj.ImportIrLastModDateBegin));
                            Debug_NLog.Debug(string.Format("Start from as sapstring: {0}", ConvertDateToSAPString(SiteDef_Obj.ImportIrLastModDateBegin)));
                            Debug_NLog.Debug("Executing WebService: " + SiteDef_Obj.ImportIrLastModDateBegin);
                            // Blocking SOAP call. The proxy timeout set in the constructor bounds
                            // how long a single block may take.
                            string SAPResp = WebService_Obj.execute(SAPReq);

                            using (StreamWriter responseWriter = new StreamWriter(ResPath))
                            {
                                responseWriter.Write(SAPResp);
                            }

                            // Parsed from the response string that was also written to ResPath, so
                            // the log file holds exactly what was parsed.
                            DSCData_cls DSC_Data_Obj = JF_Tools.ObjectFromXml<DSCData_cls>(SAPResp );

                            // A PROCESS_MESSAGES table marks a failed request. It is checked
                            // first, so an error response ends the import even if it also carries
                            // document rows.
                            if ((DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ProcessMessages) != null))
                            {
                                InfoSys_Obj.PrintObject("Error", "requesting the webservice", true);
                                // Shows the text of the third value of the first process message
                                // row. A response with an empty PROCESS_MESSAGES table throws here
                                // and ends the import through the catch block.
                                var CurObjectState1 = DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ProcessMessages).ROWS.SAPDIS.FirstOrDefault().VALUE[2].Text;
                                InfoSys_Obj.Print(ref CurObjectState1);
                                ContinueImport = false;
                                break;
                            }
                            else if ((DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).ROWS.SAPDIS.Any()))
                            {
                                //some data was sent
                                PerfImportToJobMgr.Start(true);
                                // Imports the whole block and advances the begin date. A response
                                // without a DOCUMENTDATA table throws in the condition above
                                // instead and ends the loop through the catch block.
                                if (MapAndImportToJobMgr(SAPResp, true).ResultIsEverythingOk == false)
                                {
                                    // Map_SAP_To_DS_andIr already counted the row that failed to
                                    // import, so it is taken off again before the final "Objects
                                    // imported" message.
                                    NumberOfObjects -= 1;
                                    ContinueImport = false;
                                    break;
                                }
                                PerfImportToJobMgr.Stop();

                                // The same stopwatch summary goes to the debug log and to the info
                                // panel, together with the running row count.
                                Debug_NLog.Debug(string.Format("{0}", PerfsColector.ResultsPrint(-1, InfoLineWith)));

                                InfoSys_Obj.PrintObject("BOM Lines traced", string.Format("{0} n", NumberOfObjects), true);
                                string PerfText = PerfsColector.ResultsPrint(-1, InfoLineWith);
                                InfoSys_Obj.Print(ref PerfText);

                                //make log if duration was too high
                                if (PerfsColector[-1]> highStopWatchDuration) {

                                    // One numbered line per row of the slow block with its SAP
                                    // key, assembly levels, first-level and total component
                                    // counts, e.g. "1) SAPKey: K | AP-Levels: 0 | ...", followed
                                    // by a separator and the timings.
                                    string LogToFile2 = "";
                                    int AddLines = 1;
                                    foreach (SAPDIS xRow in DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == "DOCUMENTDATA").ROWS.SAPDIS)
                                    {
                                        LogToFile2 += string.Format("{0}) SAPKey: {1} | AP-Levels: {2} | First-Level-Comp {3} | Components: {4} {5}", AddLines, xRow.VALUE[SAPKEY_idx].Text, xRow.VALUE[STR_LEVELS_idx].Text, xRow.VALUE[STR_COMP_FIRST_LEVEL_idx].Text, xRow.VALUE[STR_COMP_COMPONENTS_idx].Text, Environment.NewLine);
                                        AddLines += 1;
                                    }

                                    LogToFile2 += string.Format("--------------------------------{0}", Environment.NewLine);
                                    LogToFile2 += PerfsColector.ResultsPrint(-1, InfoLineWith);

                                    // Earlier logs are never overwritten: MakeUniqueFileName adds
                                    // a counter suffix when the name is taken, and the folder is
                                    // created when missing.
                                    string fsPath = MakeUniqueFileName(System.IO.Path.Combine(this.LogFiles_DP, "JobMgr_SAPConnector_Logs", "SAPConnector_HighDur.log"));

                                    if (!Directory.Exists(System.IO.Path.GetDirectoryName(fsPath)))
                                    {
                                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fsPath));
                                    }

                                    using (StreamWriter responseWriter = new StreamWriter(fsPath))
                                    {
                                        responseWriter.Write(LogToFile2);
                                    }


                                     InfoSys_Obj.PrintObject("Duration of GetData was to high. Log created: ", fsPath, true);
                                }




                                // Clears the timings so the next block is measured from zero.
                                PerfsColector.ResetAll();

                                //abort 
                                if (this.SiteDef_Obj.ImportIrLastModDateEndIsSet &
                                    (DateTime.Compare(ObjectLastModDateFromAllObjects_max, SiteDef_Obj.ImportIrLastModDateEnd) > 0))
                                {
                                    //all data was up to date
                                    ContinueImport = false;
                                    // The newest check-in date seen is past the end of the window,
                                    // so later blocks could only hold rows that
                                    // MapAndImportToJobMgr would skip.
                                    break;
                                }

                            }
                            else
                            {
                                //returned data is empty
                                ContinueImport = false;
                                // An empty DOCUMENTDATA table means no rows are left after the
                                // current begin date, which is the normal end of an import.
                                break;
                            }


                        }

                        catch (Exception ex)
                        {
                            // Any exception in a pass, from parsing, conversion, file writing or
                            // the service, is shown and ends the import instead of retrying the
                            // block.
                            string DispText = "";
                            JF_ErrHandler_cls.Appl_ErrMsg_Enum ErrMsgType = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                            InfoSys_Obj.PrintEx(ref ex, DispText, ref ErrMsgType);
                            Debug_NLog.Debug(ex);
                            ContinueImport = false;
                            break;
                        }
                    }
                    Debug_NLog.Debug("Requesting the WebService finished. Task stopped");
                });

            }

            // Blocks the calling thread until the task clears ContinueImport. Every exit from the
            // task loop clears it before breaking. On an invalid date window it is already false,
            // so the loop ends at once.
            while (ContinueImport)
            {
                //wait for import/update finish
            }

            //status displays
            InfoSys_Obj.StatusBarProzessBarStop();
            // The progress bar is stopped and the status reset whatever way the import ended.
            InfoText = "Import End";
            InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref InfoText);

            //end
            sw.Stop();
            // Uses the running NumberOfObjects, which counts rows mapped by this instance,
            // together with the time elapsed since the stopwatch started.
            InfoText = string.Format("{0} Objects imported sucessfully. Time Elapsed: {1}", NumberOfObjects, sw.Elapsed);
            InfoSys_Obj.PrintInfoLine(ref InfoText);

        }

        /// <summary>
        /// Returns the path unchanged when no file exists there. Otherwise it adds _0, _1 and so on
        /// before the extension until the name is free, e.g. "SAPConnector_HighDur.log" becomes
        /// "SAPConnector_HighDur_0.log" and then "SAPConnector_HighDur_1.log".
        /// </summary>
        public  string MakeUniqueFileName(string path)
        {
            string dir = System.IO.Path.GetDirectoryName(path);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            string ext = System.IO.Path.GetExtension(path);
            var i = 0;

            // Each try is built from the original name, so the suffixes never pile up into names
            // like _0_1.
            while (System.IO.File.Exists(path))
            {
                path = System.IO.Path.Combine(dir, fileName + "_" + (i++) + ext);
            }

            return path;
        }



        /// <summary>
        /// Fetches the current metadata for the given SAP keys and imports every returned
        /// DOCUMENTDATA row. Unlike MapAndImportToJobMgr, it does not touch the import date window
        /// or save the begin date. Errors are logged and printed, not thrown.
        /// </summary>
        public void UpdateData(List<string> SAPKeys, SiteDef_cls sitedef_p, string localworkspace_DP)
        {
            try
            {

                // MetaDataGet asks for the given keys directly, with no block size or date filter.
                string EvaluteResult = Request_cls.MetaDataGet(SAPKeys);

                string ReqPath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("UpdateMetaDataRequest");
                string ResPath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("UpdateMetaDataResult");

                using (StreamWriter requestWriter = new StreamWriter(ReqPath))
                {
                    requestWriter.Write(EvaluteResult);
                }


               string serviceResult = WebService_Obj.execute(EvaluteResult);

                using (StreamWriter responseWriter = new StreamWriter(ResPath))
                {
                    responseWriter.Write(serviceResult);
                }

                DSCData_cls DSC_Data_Obj = JF_Tools.ObjectFromXml<DSCData_cls>(serviceResult);

                // Column positions are read from this response's headers before any row is mapped,
                // because the shared *_idx fields may still hold positions from an earlier
                // response.
                if ((DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData) != null))
                {
                    this.GetIDFromDocumentDataHeaderNames(DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).HEADER);
                }

                if ((DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages) != null))
                {
                    this.GetIDFromObjectMessagesHeaderNames(DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages).HEADER);
                }

                //SAP to JM
                List<SAPDIS> Row_OfObjectMessages = new List<SAPDIS>();
                // A response without a DOCUMENTDATA table throws here. The outer catch then
                // reports it as an error.
                foreach (SAPDIS xRow in DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).ROWS.SAPDIS)
                {
                    try
                    {
                        // Collects the message rows whose SAPKEY column equals this document row's
                        // SAPKEY, so each mapped object only carries its own messages.
                        Row_OfObjectMessages = DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages).ROWS.SAPDIS.Where(x => x.VALUE[OM_SAPKey_idx].Text == xRow.VALUE[SAPKEY_idx].Text).ToList();
                    }
                    catch (Exception ex)
                    {
                    }


                    Datasets_and_Irs_cls Datasets_and_Irs_Obj = null;
                    var HeaderNamesForAttributenam = DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).HEADER;

                    var dd = DSC_Data_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages)?.HEADER;

                    // A null Datasets_and_Irs_Obj makes the mapper create a new instance for each
                    // row.
                    Map_SAP_To_DS_andIr(ref Datasets_and_Irs_Obj, xRow, Row_OfObjectMessages, HeaderNamesForAttributenam);

                    //import data
                    JF_Stopwatch_cls ImportStopwatch = null;
                    // The same mapped object is passed as both arguments, and the import result is
                    // not checked here.
                    Datasource_Obj.Datasets_and_Irs_Import(Datasets_and_Irs_Obj, Datasets_and_Irs_Obj, SiteDef_Obj, ref ImportStopwatch);


                }




            }

            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);
                string ErrText = ex.Message;
                InfoSys_Obj.Print(ref ErrText);
            }
        }

        /// <summary>
        /// Checks out the listed objects. It sends one request for the Puid of each header, and the
        /// request and response go to fixed file names in the check-out folder. It returns the raw
        /// response XML, or an empty string when any step throws.
        /// </summary>
        public string DoCheckOut(List<ObjectHeaderData_cls> CheckOut_SAPDIS_List_p,
                               bool CheckOutStatusSet_p,
                               string CheckOut_DP_p,
                               string Cache_DP_p,
                               bool AttributesExport_p,
                               string IncludeExcludeStateAsString = null)
        {
            string EvaluteResult = "";
            try
            {

                List<string> SAPKeysList = new List<string>();
                // The Puid of each header is sent as its SAP key, in list order.
                foreach (var oRow in CheckOut_SAPDIS_List_p )
                    SAPKeysList.Add(oRow.Puid);

                string ReqPath = System.IO.Path.Combine(CheckOut_DP_p, "01-CheckOutRequest.xml");
                string ResPath = System.IO.Path.Combine(CheckOut_DP_p, "02-CheckOutResult.xml");

                // JF_FileProcessing_cls both writes the request file and supplies the text that is
                // sent, so the file holds exactly the request body.
                JF_FileProcessing_cls SAPReqFile = new JF_FileProcessing_cls(System.IO.Path.Combine(CheckOut_DP_p, "01-CheckOutRequest.xml"));
                JF_FileProcessing_cls SAPResFile = new JF_FileProcessing_cls(System.IO.Path.Combine(CheckOut_DP_p, "02-CheckOutResult.xml"));

                SAPReqFile.ContentSetByString(Request_cls.SAPCheckOutCommandGen(CheckOutStatusSet_p, SAPKeysList, CheckOut_DP_p, Cache_DP_p, AttributesExport_p,
                    IncludeExcludeStateAsString));
                SAPReqFile.FileWriteAllText(false);



                // The request body is read back from the file object's text after writing.
                EvaluteResult = WebService_Obj.execute(SAPReqFile.ListOfString_TextString);

                SAPResFile.ContentSetByString(EvaluteResult);
                SAPResFile.FileWriteAllText(false);



            }
            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);
            }

            // An empty string means the call or one of the file writes failed. The exception is
            // only written to the debug log.
            return EvaluteResult;
        }

        /// <summary>
        /// Asks SAP whether the given keys exist, with check-in dates when GetCheckInDates is true.
        /// It logs the request as 05 and the response as 06 under LogDP_p and returns the raw XML.
        /// On failure it writes the exception text to 05-ExistenceCheckEX.xml and returns an empty
        /// string.
        /// </summary>
        public string CheckExistence(bool GetCheckInDates, List<string> SAPKeys_p, string LogDP_p)
        {

            string EvaluteResult = "";
            try
            {


                string ReqPath = System.IO.Path.Combine(LogDP_p, "05-ExistenceCheckRequest.xml");
                string ResPath = System.IO.Path.Combine(LogDP_p, "06-ExistenceCheckResult.xml");

                JF_FileProcessing_cls SAPReqFile = new JF_FileProcessing_cls(ReqPath);
                JF_FileProcessing_cls SAPResFile = new JF_FileProcessing_cls(ResPath);

                SAPReqFile.ContentSetByString(Request_cls.ExistsCheck(GetCheckInDates, SAPKeys_p));
                SAPReqFile.FileWriteAllText(false);

                // Same pattern as DoCheckOut: the request text is read back from the file object
                // that was just written.
                EvaluteResult = WebService_Obj.execute(SAPReqFile.ListOfString_TextString);

                SAPResFile.ContentSetByString(EvaluteResult);
                SAPResFile.FileWriteAllText(false);



            }
            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);

                // Kept in the same folder as the request log so the failed call can be traced next
                // to its request.
                string ExceptionPath = System.IO.Path.Combine(LogDP_p, "05-ExistenceCheckEX.xml");
                JF_FileProcessing_cls SAPResFile = new JF_FileProcessing_cls(ExceptionPath);
                SAPResFile.ContentSetByString(ex.ToString());
                SAPResFile.FileWriteAllText(false);
            }

            return EvaluteResult;
        }

        /// <summary>
        /// Checks in the given objects, optionally with extra parameters, tables and a status
        /// filter passed on to Request_cls.SAPCheckIn. Request and response are logged as 03 and 04
        /// under Logs_DP. It returns the raw response, or an empty string if it failed before the
        /// service answered.
        /// </summary>
        public string DoCheckIn(bool IgnoreChecks,
                                SiteDef_cls SiteDef_p, List<SAPObjectForCI_cls> SAPObjectsForCI,
                                string Logs_DP,
                                string IncludeExcludeStateAsString=null,
                                PARAMETERS additionalParameters_p =null,
                                List<TABLE> additionalTables_p= null)
        {
            string EvaluteResult = "";

            try
            {
                Debug_NLog.Debug("Checking in...");
                // IgnoreChecks and the optional extras go unchanged into the request builder. Null
                // extras are passed through as null.
                string originalXmlStringBuilderContent = Request_cls.SAPCheckIn(IgnoreChecks,SAPObjectsForCI, 
                                                                additionalParameters_p,
                                                                additionalTables_p,
                                                                IncludeExcludeStateAsString);

                string requestFile = System.IO.Path.Combine(Logs_DP, "03-CheckInRequest.xml");
                string responseFile = System.IO.Path.Combine(Logs_DP, "04-CheckInResult.xml");

                using (StreamWriter requestWriter = new StreamWriter(requestFile))
                {
                    requestWriter.Write(originalXmlStringBuilderContent);
                }


                // The result is stored before the response file is written, so a later failure
                // still returns the service's answer.
                EvaluteResult = WebService_Obj.execute(originalXmlStringBuilderContent);

                Debug_NLog.Debug("Documents Checked in");


                using (StreamWriter responseWriter = new StreamWriter(responseFile))
                {
                    responseWriter.Write(EvaluteResult);
                }


                // The response is parsed and its first table is tested for the name
                // DOCUMENTS_CHECKIN. Parse errors are only written to the debug log, and the raw
                // response is still returned.
                DSCData_cls DSC_Data_Obj = JF_Tools.ObjectFromXml<DSCData_cls>(EvaluteResult);
                if ((DSC_Data_Obj.TABLES.TABLE.Count > 0) && (DSC_Data_Obj.TABLES.TABLE.FirstOrDefault().NAME == "DOCUMENTS_CHECKIN"))
                {
                    try
                    {
                        List<string> SAPKeys = new List<string>();
                        foreach (SAPObjectForCI_cls oZeile in SAPObjectsForCI)
                        {
                            SAPKeys.Add(oZeile.SAPKey);
                        }


                    }
                    catch (Exception ex)
                    {
                        Debug_NLog.Debug(ex);
                    }
                }

            }
            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);
            }


            return EvaluteResult;

        }

        /// <summary>
        /// Cancels the check-out of the given SAP keys and returns the raw response. The request is
        /// written before the try block, so a failure writing UnLockRequest.xml reaches the caller.
        /// Errors in the service call or the response write only give an empty result.
        /// </summary>
        public string UnlockSAPDIS(List<string> SAPKeys, string localworkspace_DP)
        {
            string EvaluteResult = "";

            string requestPath = Path.Combine(localworkspace_DP, "UnLockRequest.xml");
            string responsePath = Path.Combine(localworkspace_DP, "UnLockResult.xml");
            // Typed as object and written as such. StreamWriter.Write(object) writes its ToString
            // text, which is the same text sent after Conversions.ToString.
            object EvaluteString = Request_cls.CancelCheckOut(SAPKeys);
            using (StreamWriter requestWriter = new StreamWriter(requestPath))
            {
                requestWriter.Write(EvaluteString);
            }

            // Only the service call and the response log are guarded. A failure leaves
            // EvaluteResult empty.
            try
            {
                EvaluteResult = WebService_Obj.execute(Conversions.ToString(EvaluteString));
                using (StreamWriter responseWriter = new StreamWriter(responsePath))
                {
                    responseWriter.Write(EvaluteResult);
                }
            }
            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);
            }

            return EvaluteResult;
        }

        /// <summary>
        /// Lists the component SAP keys of an assembly from the BILL_OF_DOCUMENTS table, one per
        /// row in response order, keeping duplicates. Nothing here is caught, so a failed call or a
        /// missing table or column reaches the caller.
        /// </summary>
        public List<string> getAllComponentsOfAssemblyAsList(string SAPKey_p)
        {
            List<string> ComponentsList = new List<string>();

            string requestPath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("GetAllCompsRequest");
            string responsePath = ServerSettings_Obj.ServerSettings.ServerSysLog_DPNE("GetAllCompsResponse");

            object ReadComponentsJson = Request_cls.ReadComponents(SAPKey_p);
            using (StreamWriter requestWriter = new StreamWriter(requestPath))
            {
                requestWriter.Write(ReadComponentsJson);

            }

            string AllComponentsResponse = WebService_Obj.execute(Conversions.ToString(ReadComponentsJson));

            using (StreamWriter responseWriter = new StreamWriter(responsePath))
            {

                responseWriter.Write(AllComponentsResponse);
            }



            DSCData_cls MetaData_DSC_Obj = JF_Tools.ObjectFromXml<DSCData_cls>(AllComponentsResponse);

            // Collect all Column Names and Positions of wished Infos
            List<NAME> HeaderNames_SAP = MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == "BILL_OF_DOCUMENTS").HEADER.NAME;

            // The column position comes as text in the header's Idx and is converted with
            // Conversions.ToInteger for each row below.
            string SAPKEY_COMPONENT_idx = (HeaderNames_SAP.Find(x => x.Text == "SAPKEY_COMPONENT").Idx);




            //SAP to JM
            foreach (SAPDIS xRow in MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == "BILL_OF_DOCUMENTS").ROWS.SAPDIS)
            {


                // Each BOM row adds its SAPKEY_COMPONENT value, so the list has one entry per row
                // of the table.
                ComponentsList.Add(xRow.VALUE[Conversions.ToInteger(SAPKEY_COMPONENT_idx)].Text);


            }



            return ComponentsList;
        }

        /// <summary>
        /// Map all SAP Meta Data to JobManager Meta Data
        /// </summary>
        /// <param name="SAPDataFromService_p">data that are rturned from ex. SAP webservice</param>
        public JF_Return_cls MapAndImportToJobMgr(string SAPDataFromService_p, bool RefreshLastModDateBegin_p)
        {
            // Imports every DOCUMENTDATA row of one response. When RefreshLastModDateBegin_p is
            // true, it also moves the site's begin date to one second after the newest check-in
            // date. After processing it saves that begin date for the site. It returns the last
            // import result, or the first failed one.
            JF_Return_cls returnObj = new JF_Return_cls();
            string InfoText;

            try
            {

                // A response that fails to parse ends up in the catch block below. The save at the
                // end still runs in that case.
                DSCData_cls MetaData_DSC_Obj = JF_Tools.ObjectFromXml<DSCData_cls>(SAPDataFromService_p);

                // An empty document table skips all mapping, and the begin date is saved
                // unchanged.
                if (MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).ROWS.SAPDIS.Any())
                {



                    //status
                    long NumberOfObjectsInDSC_Data_Obj = MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).ROWS.SAPDIS.Count;
                    if (InfoSys_Obj != null)
                    {
                        InfoText = string.Format("Response contains {0} metadata infos", NumberOfObjectsInDSC_Data_Obj);
                        InfoSys_Obj.PrintInfoLine(ref InfoText);
                        InfoSys_Obj.PrintTrennPunkteLinie(1);
                    }
                    // Zero-based index of the current row, used for progress output and as the
                    // counter for the print interval.
                    int ActObjectsInDSC_Data_Obj = 0;

                    //Get additional columns, can be nothing
                    if ((MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData) != null))
                    {
                        // The column positions must come from this response's header before the
                        // first row is read, because every *_idx lookup below depends on them.
                        this.GetIDFromDocumentDataHeaderNames(MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).HEADER);
                    }

                    if ((MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages) != null))
                    {
                        this.GetIDFromObjectMessagesHeaderNames(MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages).HEADER);
                    }

                    List<SAPDIS> Row_OfObjectMessages = new List<SAPDIS>();
                    // Rows are handled in response order. The begin date can only move forward,
                    // because it is raised only when a newer check-in date turns up.
                    foreach (SAPDIS xRow in MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).ROWS.SAPDIS)
                    {
                        try
                        {
                            // Selects the OBJECT_MESSAGES rows that belong to this document by
                            // comparing SAP key columns.
                            Row_OfObjectMessages = MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == ObjectMessages).ROWS.SAPDIS.Where(x => x.VALUE[OM_SAPKey_idx].Text == xRow.VALUE[SAPKEY_idx].Text).ToList();
                        }
                        catch (Exception ex)
                        {
                            Debug_NLog.Debug(ex.Message);
                        }

                        Debug_NLog.Debug(string.Format("SAPKey: {0} | AP-Levels: {1} | First-Level-Comp {2} | Components: {3}", xRow.VALUE[SAPKEY_idx].Text, xRow.VALUE[STR_LEVELS_idx].Text, xRow.VALUE[STR_COMP_FIRST_LEVEL_idx].Text, xRow.VALUE[STR_COMP_COMPONENTS_idx].Text));

                        Datasets_and_Irs_cls Datasets_and_Irs_Obj = null;
                        var HeaderNamesForAttributenam = MetaData_DSC_Obj.TABLES.TABLE.Find(x => x.NAME == DocumentData).HEADER;

                        Map_SAP_To_DS_andIr(ref Datasets_and_Irs_Obj, xRow, Row_OfObjectMessages, HeaderNamesForAttributenam);

                        //abort if required
                        if ((SiteDef_Obj.ImportIrLastModDateEndIsSet &
                            (DateTime.Compare(Datasets_and_Irs_Obj.ObjectLastModDate, SiteDef_Obj.ImportIrLastModDateEnd) > 0)))
                        {
                            // A row past the end date is not imported, but it still raises the
                            // maximum date. DoImport stops after this block when the maximum is
                            // past the end.
                            if (DateTime.Compare(ObjectLastModDateFromAllObjects_max, Datasets_and_Irs_Obj.ObjectLastModDate) < 0)
                            {
                                ObjectLastModDateFromAllObjects_max = Datasets_and_Irs_Obj.ObjectLastModDate;
                            }
                            continue;
                        }

                        //import data
                        if (RefreshLastModDateBegin_p) {

                            Debug_NLog.Debug("BEFORE SiteDef_Obj.ImportIrLastModDateBegin: "+ SiteDef_Obj.ImportIrLastModDateBegin);

                            // Only a row newer than every row seen so far moves the maximum and,
                            // with it, the begin date.
                            if (DateTime.Compare(ObjectLastModDateFromAllObjects_max, Datasets_and_Irs_Obj.ObjectLastModDate) < 0)
                            {
                                ObjectLastModDateFromAllObjects_max = Datasets_and_Irs_Obj.ObjectLastModDate;

                                if (DateTime.Compare(SiteDef_Obj.ImportIrLastModDateBegin, ObjectLastModDateFromAllObjects_max) < 0)
                                {
                                    // One second is added so the next MetaDataSelect does not
                                    // fetch this newest row again. E.g. a newest check-in of
                                    // 10:05:00 sets the begin to 10:05:01 when the begin was
                                    // earlier than 10:05:00.
                                    SiteDef_Obj.ImportIrLastModDateBegin = ObjectLastModDateFromAllObjects_max.AddSeconds(1);
                                }


                            }


                            Debug_NLog.Debug("After SiteDef_Obj.ImportIrLastModDateBegin: " + SiteDef_Obj.ImportIrLastModDateBegin);

                        }


                        JF_Stopwatch_cls ImportStopwatch = null;
                        // Each row is imported as soon as it is mapped, so the rows before a
                        // failing row have already been imported when it fails.
                        returnObj = Datasource_Obj.Datasets_and_Irs_Import(Datasets_and_Irs_Obj, Datasets_and_Irs_Obj, SiteDef_Obj, ref ImportStopwatch);
                        Debug_NLog.Debug("JM.DB_ImportResult: " + returnObj.ResultIsEverythingOk);

                        if (returnObj.ResultIsEverythingOk == false)
                        {
                            // The three messages of the failed result go to the debug log before
                            // the exception is shown on the panel. The early return skips the
                            // begin date save at the end of the method.
                            Debug_NLog.Debug("ErrMsg: " + returnObj.ErrMsg);
                            Debug_NLog.Debug("ExMsg: " + returnObj.ExMsg);
                            Debug_NLog.Debug("ExitMsg " + returnObj.ExitMsg);

                            InfoText = "Import to JM.DB Failed";
                            InfoSys_Obj.Print(ref InfoText);
                            Exception ImportEx = returnObj.Ex;
                            JF_ErrHandler_cls.Appl_ErrMsg_Enum ErrMsgType = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                            InfoSys_Obj.PrintEx(ref ImportEx, "", ref ErrMsgType);
                            returnObj.Ex = ImportEx;
                            return returnObj;
                        }
                        else
                        {
                            Debug_NLog.Debug("Import to JM.DB was okay!");
                        }





                        if (InfoSys_Obj != null)
                        {
                            // A progress line is printed when the user has cancelled or when
                            // EveryTimeDoEvaluate accepts the current index for the
                            // ImportMsgAfterNImports interval and the last index. It shows e.g.
                            // "3/50" and the object's SAP type text.
                            if (InfoSys_Obj.StopCurActionState || JF_Tools.EveryTimeDoEvaluate(ActObjectsInDSC_Data_Obj, SiteDef_Obj.ImportMsgAfterNImports, NumberOfObjectsInDSC_Data_Obj - 1))
                            {
                                InfoSys_Obj.PrintObject(string.Format("{0}/{1}", ActObjectsInDSC_Data_Obj + 1, NumberOfObjectsInDSC_Data_Obj), Print_CurDataInfo(Datasets_and_Irs_Obj), true);
                            }

                            ActObjectsInDSC_Data_Obj += 1;

                            // Cancelling stops after the current row is imported. The rows
                            // imported so far stay imported, and the begin date reached is saved
                            // below.
                            if (InfoSys_Obj.StopCurActionState)
                            {
                                break;
                            }
                        }
                    }

                    if (InfoSys_Obj != null)
                    {
                        InfoSys_Obj.PrintTrennPunkteLinie(1);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug_NLog.Debug(ex);
                if (InfoSys_Obj != null)
                {
                    JF_ErrHandler_cls.Appl_ErrMsg_Enum ErrMsgType = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    InfoSys_Obj.PrintEx(ref ex, string.Format("SAP Import:  {0}", ex.Message), ref ErrMsgType);
                }
            }


            //save state
            string UpdateInfo = null;
            string UpdateErr = null;
            // Saves the site's current begin date, which may have been advanced above.
            // Sites_tbl_Update_ImportIrLastModDateBegin gets the site definition by ref along with
            // the import settings, a 1900-01-01 value and DateTime.MinValue.
            Datasource_Obj.Sites_tbl_Update_ImportIrLastModDateBegin(ref _SiteDef_Obj, ImportControlSettings_Obj, SiteDef_Obj.ImportIrLastModDateBegin, new DateTime(1900, 1, 1), DateTime.MinValue, ref UpdateInfo, ref UpdateErr);


            return returnObj;

        }

        /// <summary>
        /// Formats a date as a 14-digit SAP timestamp, e.g. 1900-01-01 00:00:00 becomes
        /// "19000101000000". ConvertStringToDateTime reads this layout back.
        /// </summary>
        public string ConvertDateToSAPString(DateTime DateTime_p)
        {
            return string.Format("{0}", DateTime_p.ToString("yyyyMMddHHmmss"));
        }

        /// <summary>
        /// Parses a 14-digit yyyyMMddHHmmss timestamp by fixed positions: year 0-3, month 4-5, day
        /// 6-7, hour 8-9, minute 10-11, second 12-13.
        /// </summary>
        public DateTime ConvertStringToDateTime(string SAPDate)
        {

            DateTime ConvertReturn;

            // A null date maps to the 1900-01-01 sentinel, which compares as older than any real
            // date.
            if (SAPDate == null)
            {
                ConvertReturn = new DateTime(1900, 1, 1);

            }

            else
            {
                // A string shorter than 14 characters makes Substring throw, and non-digit text
                // makes Convert.ToInt32 throw. The caller has to handle both.
                string Year = SAPDate.Substring(0, 4);
                string Month = SAPDate.Substring(4, 2);
                string Day = SAPDate.Substring(6, 2);
                string Hour = SAPDate.Substring(8, 2);
                string Minute = SAPDate.Substring(10, 2);
                string Second = SAPDate.Substring(12, 2);

                ConvertReturn = new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Day), Convert.ToInt32(Hour), Convert.ToInt32(Minute), Convert.ToInt32(Second));
            }

            return ConvertReturn;
        }

        #endregion

        #region "Private"

        /// <summary>
        /// Text shown next to each progress counter in MapAndImportToJobMgr.
        /// </summary>
        private string Print_CurDataInfo(Datasets_and_Irs_cls Datasets_and_Irs_Obj_p)
        {
            return Datasets_and_Irs_Obj_p.ObjTypeSAP_01ForOutput;
        }


        /// <summary>
        /// Finds each known column by its exact header name and stores the header's Idx, converted
        /// to int, in the matching field. The assignments run in order, so a name missing from the
        /// header stops the lookup there, and that field and all later ones keep their previous
        /// values.
        /// </summary>
        private void GetIDFromDocumentDataHeaderNames(HEADER SAP_Header_Obj_p)
        {
            //Ids are always the same but not the positions
            try
            {
                // Document row columns are read by these positions in Map_SAP_To_DS_andIr, so each
                // lookup must succeed for the mapping to read the right values.
                this.SAPKEY_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "SAPKEY").Idx);
                this.DOC_NUMBER_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DOC_NUMBER").Idx);
                this.DOC_NUMBER_EXTERNAL_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DOC_NUMBER_EXTERNAL").Idx);
                this.DOC_PART_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DOC_PART").Idx);
                this.DOC_TYPE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DOC_TYPE").Idx);
                this.DOC_VERSION_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DOC_VERSION").Idx);
                this.DTYPE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DTYPE").Idx);
                this.USER_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "USER").Idx);
                this.DESCRIPTION_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "DESCRIPTION").Idx);
                this.STATUS_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STATUS").Idx);
                this.CREATE_DATE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "CREATE_DATE").Idx);
                this.CHECKIN_DATE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "CHECKIN_DATE").Idx);
                this.STORAGE_CATEGORY_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STORAGE_CATEGORY").Idx);
                this.FILENAME_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "FILENAME").Idx);
                // FILE_idx takes the position of the column named TYPE.
                this.FILE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "TYPE").Idx);
                this.STR_LEVELS_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STR_LEVELS").Idx);
                this.STR_COMP_FIRST_LEVEL_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STR_COMP_FIRST_LEVEL").Idx);
                this.STR_COMP_FIRST_LEVEL_UNIQUE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STR_COMP_FIRST_LEVEL_UNIQUE").Idx);
                this.STR_COMP_COMPONENTS_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STR_COMP_COMPONENTS").Idx);
                this.STR_COMP_COMPONENTS_UNIQUE_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "STR_COMP_COMPONENTS_UNIQUE").Idx);
                this.CAD_ENVIRONMENT_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "CAD_ENVIRONMENT").Idx);
                this.CAD_VERSION_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "CAD_VERSION").Idx);
                this.CAD_VERSION_EXT_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "CAD_VERSION_EXT").Idx);


            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same lookup by name for the OBJECT_MESSAGES header. A missing name leaves that field and
        /// the ones after it unchanged.
        /// </summary>
        private void GetIDFromObjectMessagesHeaderNames(HEADER SAP_Header_Obj_p)
        {
            try
            {
                this.OM_SAPKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "SAPKEY").Idx);
                this.OM_MessageType_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "MESSAGE_TYPE").Idx);
                this.OM_MessageKey_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "MESSAGE_KEY").Idx);
                this.OM_Message_idx = Conversions.ToInteger(SAP_Header_Obj_p.NAME.Find(c => c.Text == "MESSAGE").Idx);
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Starts the progress bar and prints the import settings as padded label-value lines,
        /// between dotted separators. DoImport calls it before the first request.
        /// </summary>
        private void PrintImportSettings(ImportControlSettings_cls ImportControlSettings_p)
        {
            SiteDef_cls oSite = this.SiteDef_Obj;
            string PrintText;
            // The progress bar label carries the site's short import info, e.g. "Imp/Upd:"
            // followed by ImportInfoShort.
            this.InfoSys_Obj.StatusBarProgressBarStart(string.Format("Imp/Upd:{0}", SiteDef_Obj.ImportInfoShort));
            PrintText = "Step:[Init Process]";
            InfoSys_Obj.StatusBarSetCurrActionStatusInfo_Panel3(ref PrintText);
            PrintText = "Import/Update Data for Site : " + oSite.SiteInfoWith_SiteId_and_pName;
            this.InfoSys_Obj.PrintInfoListClear(ref PrintText);
            this.InfoSys_Obj.PrintTrennPunkteLinie(1);
            PrintText = "Import settings:";
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Names", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + oSite.ImportItemSearchNames;
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("WebService", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + this.SiteDef_Obj.SAPSystemSettings.URLEvaluated;
            this.InfoSys_Obj.Print(ref PrintText);
            // A date equal to the 1900-01-01 sentinel is printed as "Not Aktive". Any other date
            // uses the DDMMYYHM format.
            PrintText = Tools.JF_ToolsString.StringPadRight("Last IR Modify date begin (left)", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(DateTime.Compare(oSite.ImportIrLastModDateBegin, new DateTime(1900, 1, 1)) == 0, "Not Aktive", JF_ToolsFile.DateTimeFormat(oSite.ImportIrLastModDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Last IR Modify date end  (right)", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(DateTime.Compare(oSite.ImportIrLastModDateEnd, new DateTime(1900, 1, 1)) == 0, "Not Aktive", JF_ToolsFile.DateTimeFormat(oSite.ImportIrLastModDateEnd, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Last DS Modify date begin (left)", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(DateTime.Compare(oSite.ImportIrLastModDateBegin, new DateTime(1900, 1, 1)) == 0, "Not Aktive", JF_ToolsFile.DateTimeFormat(oSite.ImportDsLastModDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Last Release date begin (left)", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(DateTime.Compare(oSite.ImportIrLastModDateBegin, new DateTime(1900, 1, 1)) == 0, "Not Aktive", JF_ToolsFile.DateTimeFormat(oSite.ImportIrLastReleaseDateBegin, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
            this.InfoSys_Obj.Print(ref PrintText);

            PrintText = Tools.JF_ToolsString.StringPadRight("Time info", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + SiteDef_Obj.ImportInfoShort;
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Info after every ", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + SiteDef_Obj.ImportMsgAfterNImports + " Obj.";
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Blocksize of DIS", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + this.SiteDef_Obj.SAPSystemSettings.BlockSize;
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import (DocTypes) Document Types", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + this.SiteDef_Obj.SAPSystemSettings.SelectionRange.ToString();
            this.InfoSys_Obj.Print(ref PrintText);
            // Object type names are joined with commas and the trailing comma is trimmed, e.g.
            // "A,B," prints as "A,B".
            string DsTypesPrint = Tools.JF_ToolsString.StringPadRight("Import (DTypes) Document Types", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~"));
            foreach (DatsetObjectTyp ot in this.SiteDef_Obj.SAPSystemSettings.ObjectTypeLists.Items)
            {
                DsTypesPrint += ot.ObjectTypeNameForSQLSelect + ",";
            }
            PrintText = DsTypesPrint.TrimEnd(',');
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Additional Data", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + this.SiteDef_Obj.SAPSystemSettings.AdditionalData;
            this.InfoSys_Obj.Print(ref PrintText);
            // Zero or negative limits print as "all". Positive limits print as their number.
            PrintText = Tools.JF_ToolsString.StringPadRight("Max assembly level", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(oSite.ImportAssembMaxLev > 0, oSite.ImportAssembMaxLev, "all");
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Max component count", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Interaction.IIf(oSite.ImportAssembMaxComp > 0, oSite.ImportAssembMaxComp, "all");
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Item Data 'All'", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(oSite.ImportItemDataAll, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import MultiSite Data", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(oSite.ImportMultiSiteData, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import File Proterties (File Size)", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(oSite.ImportFs_Properties, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Update condition", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + ImportControlSettings_p.ImpUpdCond.ToString();
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Import Methode", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + ImportControlSettings_p.ImportMethode.ToString();
            this.InfoSys_Obj.Print(ref PrintText);

            PrintText = Tools.JF_ToolsString.StringPadRight("Sync.Site.Data", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(ImportControlSettings_p.SyncSiteData, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Sync.Site.Run.Need.Upd", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(ImportControlSettings_p.SyncSiteData_NeedUpdateRun, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Sync.Site.Run.Need.Upd and Stop", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(ImportControlSettings_p.SyncSiteData_NeedUpdateRunAndStop, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Update.Site.Data during Import", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(ImportControlSettings_p.SiteDefDataUpdate, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            PrintText = Tools.JF_ToolsString.StringPadRight("Debug during Import", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(this.SiteDef_Obj.Import_Settings3_Obj.DebugDuringImport, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
            this.InfoSys_Obj.Print(ref PrintText);
            if (SiteDef_Obj.ObjectAttrDefs_Obj.HasAnyActivObjectDef)
            {
                PrintText = Tools.JF_ToolsString.StringPadRight("Object Attributes uses", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + this.SiteDef_Obj.ObjectAttrDefs_Obj.ActiveDefList;
                this.InfoSys_Obj.Print(ref PrintText);
            }
            else
            {
                PrintText = Tools.JF_ToolsString.StringPadRight("Object Attributes", InfoLineWith, Conversions.ToChar("."), ": ", Conversions.ToChar("~")) + Tools.JF_Tools.BoolToTxt(this.SiteDef_Obj.ObjectAttrDefs_Obj.HasAnyActivObjectDef, Tools.JF_Tools.BoolToTxtType_enum.YesNo, Tools.JF_Tools.BoolTxtFormat_enum.Default);
                this.InfoSys_Obj.Print(ref PrintText);
            }
            this.InfoSys_Obj.PrintTrennPunkteLinie(1);
            oSite = null;
        }

        /// <summary>
        /// Map SAP to JM
        /// </summary>
        /// <param name="SAP_ROW_Obj_p"></param>
        /// <param name="ObjectMessages_p"></param>
        /// <returns></returns>
        public bool Map_SAP_To_DS_andIr(ref Datasets_and_Irs_cls Datasets_and_Irs_Obj_p, SAPDIS SAP_ROW_Obj_p, List<SAPDIS> ObjectMessages_p, HEADER SAP_Header_Obj_p)
        {
            //Check Options for Xrow:
            string DSTypOf_XRowObj = SAP_ROW_Obj_p.VALUE[DOC_TYPE_idx].Text;

            // Fills one Datasets_and_Irs_cls from a DOCUMENTDATA row. Item, revision and dataset
            // fields all come from the same row, through the *_idx positions of the current
            // header. With debug logging on, it first dumps every column as e.g. " 1/25 SAPKEY :
            // value", pairing header name i with value i.
            if (Debug_NLog.IsDebugEnabled)
            {
                for (int i = 0; i <= SAP_ROW_Obj_p.VALUE.Count - 1; i++)
                {
                    Debug_NLog.Debug(string.Format("{0,2}/{1} {2,-30}: {3}", i + 1, SAP_ROW_Obj_p.VALUE.Count, SAP_Header_Obj_p.NAME[i].Text, SAP_ROW_Obj_p.VALUE[i].Text));
                }
            }

            // A passed-in object is reset and reused. Callers in this class pass null, so each row
            // gets a new object.
            if (Datasets_and_Irs_Obj_p == null)
            {
                Datasets_and_Irs_Obj_p = new Datasets_and_Irs_cls();
            }
            else
            {
                Datasets_and_Irs_Obj_p.ResetToDefaultValue();
            }

            string DefaultText;
            string FallbackText;
            int DefaultInt;
            int FallbackInt;

            // Every site field is set to the importing site, so each object is recorded as owned
            // by that site.
            Datasets_and_Irs_Obj_p.ObjectFromSiteID = SiteDef_Obj.SiteID;
            Datasets_and_Irs_Obj_p.ObjectOwningSiteID = SiteDef_Obj.SiteID;
            Datasets_and_Irs_Obj_p.ItemOwningSiteID = SiteDef_Obj.SiteID;
            Datasets_and_Irs_Obj_p.IrOwningSiteID = SiteDef_Obj.SiteID;

            //ItemName > DOCUMENTNUMBER - SAPRequest SAP-Key without Version aka Item
            Datasets_and_Irs_Obj_p.ItemName = SAP_ROW_Obj_p.VALUE[DOC_NUMBER_idx].Text;
            //ItemPuid
            Datasets_and_Irs_Obj_p.ItemPuid = Datasets_and_Irs_Obj_p.ItemName;
            //ItemState
            Datasets_and_Irs_Obj_p.ItemLastModDate =
                this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CHECKIN_DATE_idx].Text);
            // Item, revision and dataset all take their modified date from CHECKIN_DATE and their
            // created date from CREATE_DATE. ObjectLastModDate is the value that drives the date
            // window in MapAndImportToJobMgr.
            Datasets_and_Irs_Obj_p.ItemCreateDate = 
                this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CREATE_DATE_idx].Text);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.ItemLastModUser = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[USER_idx].Text, ref DefaultText, ref FallbackText);
            //Item also needs ObjectType
            Datasets_and_Irs_Obj_p.ItemType = DSTypOf_XRowObj;

            //ObjectSaveVersion
            if (CAD_VERSION_idx > 0)
            {
                // Built only when the CAD_VERSION position is above zero, as version, extension
                // and environment joined by spaces.
                Datasets_and_Irs_Obj_p.ObjectSaveVersion = SAP_ROW_Obj_p.VALUE[CAD_VERSION_idx].Text + " " + SAP_ROW_Obj_p.VALUE[CAD_VERSION_EXT_idx].Text + " " + SAP_ROW_Obj_p.VALUE[CAD_ENVIRONMENT_idx].Text;
            }


            //IrName
            Datasets_and_Irs_Obj_p.IrNameRevContent = Datasets_and_Irs_cls.IrNameRevContent_enum.IrId;
            //IrState
            Datasets_and_Irs_Obj_p.IrRev = Datasets_and_Irs_Obj_p.ItemName + "/" + SAP_ROW_Obj_p.VALUE[DOC_VERSION_idx].Text;
            // The revision id joins document number and version with a slash, e.g. number "A" and
            // version "00" give "A/00". It is also used as the revision Puid.
            Datasets_and_Irs_Obj_p.IrPuid = Datasets_and_Irs_Obj_p.IrRev;
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.IrDescription = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[DESCRIPTION_idx].Text, ref DefaultText, ref FallbackText);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.IrReleaseState = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[STATUS_idx].Text, ref DefaultText, ref FallbackText);
            Datasets_and_Irs_Obj_p.IrLastModDate =
                this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CHECKIN_DATE_idx].Text);
            Datasets_and_Irs_Obj_p.IrCreateDate =
               this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CREATE_DATE_idx].Text);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.IrLastModUser = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[USER_idx].Text, ref DefaultText, ref FallbackText);
            // The revision's display name is generated from item name and revision id. The dataset
            // name further down gets the same treatment with more parts.
            Datasets_and_Irs_Obj_p.IrCliName = ObjectCliName_cls.ObjectCliName_gen(Datasets_and_Irs_Obj_p.ItemName, Datasets_and_Irs_Obj_p.IrRev);

            //Ds
            Datasets_and_Irs_Obj_p.ObjectPuid = SAP_ROW_Obj_p.VALUE[SAPKEY_idx].Text;
            // Dataset name from number, type, part and version joined by underscores, e.g.
            // "A_B_000_00". It matches what SAPGenerateObjectName builds.
            Datasets_and_Irs_Obj_p.ObjectName = string.Format("{0}", SAP_ROW_Obj_p.VALUE[DOC_NUMBER_idx].Text);
            Datasets_and_Irs_Obj_p.ObjectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_TYPE_idx].Text);
            Datasets_and_Irs_Obj_p.ObjectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_PART_idx].Text);
            Datasets_and_Irs_Obj_p.ObjectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_VERSION_idx].Text);
            //ds is fs-related 
            DefaultText = ""; FallbackText = "";
            // File name and storage category are kept as the dataset's file name and volume.
            Datasets_and_Irs_Obj_p.ObjectFs_NE = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[FILENAME_idx].Text, ref DefaultText, ref FallbackText);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.ObjectFs_Vol = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[STORAGE_CATEGORY_idx].Text, ref DefaultText, ref FallbackText);
            //ObjectState
            Datasets_and_Irs_Obj_p.ObjectReleaseState = SAP_ROW_Obj_p.VALUE[STATUS_idx].Text;
            Datasets_and_Irs_Obj_p.ObjectLastModDate =
                this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CHECKIN_DATE_idx].Text);
            Datasets_and_Irs_Obj_p.ObjectCreateDate =
                this.ConvertStringToDateTime(SAP_ROW_Obj_p.VALUE[CREATE_DATE_idx].Text);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.ObjectLastModUser = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[USER_idx].Text, ref DefaultText, ref FallbackText);

            //ObjectUgMaster
            DefaultInt = 0; FallbackInt = -1;
            // The five BOM counts are converted to int with 0 as default and -1 as fallback.
            Datasets_and_Irs_Obj_p.ObjectUgMaster_APLevels = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(SAP_ROW_Obj_p.VALUE[STR_LEVELS_idx].Text, ref DefaultInt, ref FallbackInt);
            DefaultInt = 0; FallbackInt = -1;
            Datasets_and_Irs_Obj_p.ObjectUgMaster_Lev1CompN = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(SAP_ROW_Obj_p.VALUE[STR_COMP_FIRST_LEVEL_idx].Text, ref DefaultInt, ref FallbackInt);
            DefaultInt = 0; FallbackInt = -1;
            Datasets_and_Irs_Obj_p.ObjectUgMaster_Lev1CompUniqueN = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(SAP_ROW_Obj_p.VALUE[STR_COMP_FIRST_LEVEL_UNIQUE_idx].Text, ref DefaultInt, ref FallbackInt);
            DefaultInt = 0; FallbackInt = -1;
            Datasets_and_Irs_Obj_p.ObjectUgMaster_CompCount = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(SAP_ROW_Obj_p.VALUE[STR_COMP_COMPONENTS_idx].Text, ref DefaultInt, ref FallbackInt);
            DefaultInt = 0; FallbackInt = -1;
            Datasets_and_Irs_Obj_p.ObjectUgMaster_CompCountUnique = VALSALOR.Tools.JF_Tools.CTypeTryDefault<int>(SAP_ROW_Obj_p.VALUE[STR_COMP_COMPONENTS_UNIQUE_idx].Text, ref DefaultInt, ref FallbackInt);
            DefaultText = ""; FallbackText = "";
            Datasets_and_Irs_Obj_p.ObjectDescription = VALSALOR.Tools.JF_Tools.CTypeTryDefault<string>(SAP_ROW_Obj_p.VALUE[DESCRIPTION_idx].Text, ref DefaultText, ref FallbackText);
            Datasets_and_Irs_Obj_p.ObjectUgMaster_ApBOM_isPrecise = true;
            if (Datasets_and_Irs_Obj_p.ObjectUgMaster_APLevels == 0)
            {
                // Assembly levels decide the type: zero gives SP, a positive count gives AP, and a
                // negative value gives NP.
                Datasets_and_Irs_Obj_p.ObjectUgMaster_Type = "SP";
            }
            else if (Datasets_and_Irs_Obj_p.ObjectUgMaster_APLevels > 0)
            {
                Datasets_and_Irs_Obj_p.ObjectUgMaster_Type = "AP";
            }
            else
            {
                Datasets_and_Irs_Obj_p.ObjectUgMaster_Type = "NP";
            }

            if (DSTypOf_XRowObj == "UGD")
            {
                // The SAP type codes UGD and UGM map to the UGPART and UGMASTER dataset type
                // names. Any other code is stored as it is.
                Datasets_and_Irs_Obj_p[ObjectAttrDefs_cls.DatsetObjectType_AttrCN] = DatsetObjectTypes.UGPART.Name;
            }
            else if (DSTypOf_XRowObj == "UGM")
            {
                Datasets_and_Irs_Obj_p[ObjectAttrDefs_cls.DatsetObjectType_AttrCN] = DatsetObjectTypes.UGMASTER.Name;
            }
            else
            {
                Datasets_and_Irs_Obj_p[ObjectAttrDefs_cls.DatsetObjectType_AttrCN] = DSTypOf_XRowObj;
            }

            //ErrorList  ObjectMessages_p
            foreach (SAPDIS oRow in ObjectMessages_p)
            {
                // The type text comes from the MESSAGE_KEY position and the message text from the
                // MESSAGE position.
                string Message_Type = oRow.VALUE[OM_MessageKey_idx].Text;
                string Message_Key = oRow.VALUE[OM_Message_idx].Text;

                if (Message_Type == null)
                    Message_Type = "ERR";

                if (Message_Key == null)
                    Message_Key = "";

                // Removes the first seven characters when the text contains "addplm.", so a type
                // of "addplm.X" is recorded as "X".
                if (Message_Type.Contains("addplm."))
                    Message_Type = Message_Type.Remove(0, "addplm.".Length);

                // Messages are appended in row order as "[type: text] ", so several messages end
                // up side by side in ImportObjectErr.
                Datasets_and_Irs_Obj_p.ImportObjectErr = Datasets_and_Irs_Obj_p.ImportObjectErr + string.Format("[{0}: {1}] ", Message_Type, Message_Key);
            }

            //overrides

            //MUST BE OVERRIDEN IN CALLING PROCESS
            Datasets_and_Irs_Obj_p.ObjectClass = ObjectClass_enum.DS;
            // The dataset's display name combines item, revision, dataset name and the dataset
            // type attribute set above, so that attribute must be set first.
            Datasets_and_Irs_Obj_p.ObjectCliName = ObjectCliName_cls.ObjectCliName_gen(Datasets_and_Irs_Obj_p.ItemName, Datasets_and_Irs_Obj_p.IrRev, Datasets_and_Irs_Obj_p.ObjectName, Datasets_and_Irs_Obj_p[ObjectAttrDefs_cls.DatsetObjectType_AttrCN]);

            //Actions

            Datasets_and_Irs_Obj_p.DoImportItemData = true;
            // All three parts, item data, revision and dataset, are marked for import.
            Datasets_and_Irs_Obj_p.DoImportIr = true;
            Datasets_and_Irs_Obj_p.DoImportDs = true;

            if (Datasets_and_Irs_Obj_p.ObjectName.Trim() == "")
            {
                Datasets_and_Irs_Obj_p.DoImportItemData = false;
                Datasets_and_Irs_Obj_p.DoImportIr = false;
                Datasets_and_Irs_Obj_p.DoImportDs = false;
                Datasets_and_Irs_Obj_p.Result_Obj_r.ErrMsg = "ObjectName is empty";
            }


            //user counter
            NumberOfObjects += 1;

            // The row has already been counted in NumberOfObjects at this point, before it is
            // imported, which is why DoImport takes one off after a failed import.
            return true;
        }

        public string SAPGenerateObjectName(SAPDIS SAP_ROW_Obj_p)
        {
            // Builds the same underscore-joined name as the dataset name in Map_SAP_To_DS_andIr,
            // using the current *_idx positions. E.g. "A", "B", "000" and "00" give "A_B_000_00".
            string objectName = string.Format("{0}", SAP_ROW_Obj_p.VALUE[DOC_NUMBER_idx].Text);
            objectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_TYPE_idx].Text);
            objectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_PART_idx].Text);
            objectName += string.Format("_{0}", SAP_ROW_Obj_p.VALUE[DOC_VERSION_idx].Text);

            return objectName;
        }
        #endregion

    }

}
