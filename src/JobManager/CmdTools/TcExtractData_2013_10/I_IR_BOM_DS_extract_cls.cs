/*
 * Extracts item, revision, BOM, dataset and named-reference data from a site database for each job
 * object of class "I", and writes it per item to an XML file. It then records result codes and
 * process state on every job object. Run groups the job's objects by item name, calls
 * DataFromTCDBGet to fill an I_IR_BOM_DS_Info_cls, and calls XmlFileWrite to save it, copying each
 * result back to all objects that share the name. DataFromTCDBGet picks a site and opens a
 * connection through ConnectToDB, then queries item rows with their BOMs, then datasets, then
 * named refs; each step walks the objects filled by the one before. The connection, command, site
 * definition, return object and cached custom SQL live in static fields, so every instance shares
 * them until Dispose clears the connection and command. All query steps report into one result
 * section, where a later failure overwrites an earlier code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;
using System.Data.Common;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools.TcExtractData_2013_10
{
    /// <summary>
    /// Implements IDisposable to close the shared static connection and command; because those
    /// fields are static, disposing any instance closes them for every other instance too.
    /// </summary>
    public class I_IR_BOM_DS_extract_cls : IDisposable
    {
        /// <summary>
        /// Command-line settings for this run; XmlFileWrite reads extract_PrePost from it, and Run
        /// passes its VolumeReplaceFile_DPNE on to the named-ref path mapping.
        /// </summary>
        private CLAs_cls CLAs_obj;

        /// <summary>
        /// Shared return object: the default SQL loaders receive it by ref, Run stores a caught
        /// exception on it, and Run replaces it with the result of writing the job result before
        /// returning it.
        /// </summary>
        private static JF_Return_cls JF_Return_Obj = new JF_Return_cls();
        /// <summary>
        /// Static connection and command reused by every query step and every instance; ConnectToDB
        /// creates them lazily and Dispose resets them to null.
        /// </summary>
        private static DbConnection _dbConnection = null;
        
        private static DbCommand _cmd = null;
        private Dictionary<string, string> sqlTextDict;
        /// <summary>
        /// Site chosen by the most recent DataFromTCDBGet call; the query helpers read it for SQL
        /// text, parameter factories and the site ID given to the BOM read.
        /// </summary>
        private static SiteDef_cls _SiteDef_Obj = null;

        /// <summary>
        /// Guards the one-time load of the custom item SQL file; CustomSqlLoaded_b and
        /// CustomSqlText are written only inside this lock.
        /// </summary>
        private static readonly object CustomSqlLock_obj = new object();
        /// <summary>
        /// Set before the file is read, so after the first attempt every later call reuses
        /// CustomSqlText whatever path it passes; if that first read failed, the text stays null
        /// and each later call ends with an empty SQL text and code 201.
        /// </summary>
        private static bool CustomSqlLoaded_b = false;
        private static string CustomSqlText = null;

        /// <summary>
        /// Static property wrappers over the fields, through which ConnectToDB, Dispose and the BOM
        /// hand-off read and write the one shared connection and command.
        /// </summary>
        private static DbConnection dbConnection
        {
            set { _dbConnection = value; }
            get { return _dbConnection; }
        }

        private static DbCommand cmd
        {
            set { _cmd = value; }
            get { return _cmd; }
        }

        /// <summary>
        /// used to get db-connection depending if its used in unsite or on site process
        /// </summary>
        private static SiteDef_cls SiteDef_Obj
        {
            set { _SiteDef_Obj = value; }
            get { return _SiteDef_Obj; }
        }


        /// <summary>
        ///  command constructor
        /// </summary>
        /// <param name="CLAs_obj_p"></param>
        public I_IR_BOM_DS_extract_cls(CLAs_cls CLAs_obj_p)
        {
            // Only stores the settings; no connection is opened until DataFromTCDBGet runs.
            sqlTextDict = new Dictionary<string, string>();
            CLAs_obj = CLAs_obj_p;
        }


        /// <summary>
        /// Drives the whole extract for the current job and returns the shared return object, which
        /// holds either the outcome of writing the job result or the caught exception. Failures of
        /// single items are recorded as result codes on the job objects instead of being thrown.
        /// </summary>
        public JF_Return_cls Run()
        {

            try
            {
                // Keyed by ItemName, so when several job objects name the same item only the first
                // one found is queried and written; the others receive its results in the copy
                // loop below. Example: class "I" objects named A, A and B give two extracts.
                Dictionary<string, ObjectData_cls> ObjectDataForExtract_Objs = new Dictionary<string, ObjectData_cls>();

                foreach (ObjectData_cls ObjectDataOfJob_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                {
                    // Only objects whose ObjectClass is "I" are extracted; all others keep their
                    // process data and are only re-interpreted further down.
                    if ((ObjectDataOfJob_obj.ObjectClass.Equals("I")) & (!ObjectDataForExtract_Objs.ContainsKey(ObjectDataOfJob_obj.ObjectIr.ItemName)))
                    {
                        ObjectDataForExtract_Objs.Add(ObjectDataOfJob_obj.ObjectIr.ItemName, ObjectDataOfJob_obj);
                    }
                }

                foreach (ObjectData_cls ObjectDataForExtract_obj in ObjectDataForExtract_Objs.Values)
                {
                    // A fresh result section collection per item gathers the extract section and
                    // the XML section, so one item's failure does not mark another item.
                    JobManagerResultSections.ResultSecs_cls ResultSecs_tbl = new JobManagerResultSections.ResultSecs_cls("Extract", "101");

                    VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info_obj = new VALSALOR.PlmJobManager.JobServer.I_IR_BOM_DS_Info_cls();
                    // Setting ItemPUID makes Item_ItemRev_BOM_DataFromDB query by PUID instead of
                    // by item ID.
                    I_IR_BOM_DS_Info_obj.ItemPUID = ObjectDataForExtract_obj.ObjectPuid;

                    JF_Stopwatchs_cls JobProstopwatches_Obj = new JF_Stopwatchs_cls("");
                    JobProstopwatches_Obj.ResetToDefaultValue();

                    // Runs all database steps for this item with the site from the global
                    // extract_FromSiteID; DataFromTCDBGet prints and resets the stopwatches before
                    // returning, so the XML stopwatch below starts a fresh set.
                    ResultSecs_tbl.ResultSec_Objs.Add(DataFromTCDBGet(ref I_IR_BOM_DS_Info_obj, ref JobProstopwatches_Obj, CLAGlobal.Instance.extract_FromSiteID,  CLAs_obj.VolumeReplaceFile_DPNE));


                    JF_Stopwatch_cls JobPerfStopwatches_It_obj = JobProstopwatches_Obj.AddNewStopWatch("WriteXmlFileTcDB");
                    JobPerfStopwatches_It_obj.Start();

                    // Copied to a local because a foreach iteration variable cannot be passed by
                    // ref.
                    ObjectData_cls ObjectDataForExtractRef_obj = ObjectDataForExtract_obj;
                    ResultSecs_tbl.ResultSec_Objs.Add(XmlFileWrite(ref I_IR_BOM_DS_Info_obj, ref ObjectDataForExtractRef_obj));

                    JobPerfStopwatches_It_obj.Stop();


                    // Combines the codes, messages and warning flag of the extract and XML
                    // sections into the representative object's process data.
                    ObjectDataForExtractRef_obj.ProcessData_Obj.ProcessResultCode = ResultSecs_tbl.EntireResCodes();
                    ObjectDataForExtractRef_obj.ProcessData_Obj.ProcessResultMsg = ResultSecs_tbl.EntireResMsg(false);
                    ObjectDataForExtractRef_obj.ProcessData_Obj.ProcessResultHasWarning = ResultSecs_tbl.EntireResHasWRN();

                }

                // An empty job is only reported; Run still interprets states, stamps end times and
                // writes the job result.
                if (ObjectDataForExtract_Objs.Values.Count == 0)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "There are no objects to process. Please check if you have added the item data to the job.");
                }

                // Copies the representative's results to every job object with the same item name,
                // the representative included, so duplicates carry the same code, message, link,
                // extended data and state.
                foreach (ObjectData_cls ObjectDataForExtract_obj in ObjectDataForExtract_Objs.Values)
                {
                    foreach (ObjectData_cls ObjectData2_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        if (ObjectDataForExtract_obj.ObjectIr.ItemName.Equals(ObjectData2_obj.ObjectIr.ItemName))
                        {
                            ObjectData2_obj.ProcessData_Obj.ProcessResultCode = ObjectDataForExtract_obj.ProcessData_Obj.ProcessResultCode;
                            ObjectData2_obj.ProcessData_Obj.ProcessResultMsg = ObjectDataForExtract_obj.ProcessData_Obj.ProcessResultMsg;
                            ObjectData2_obj.ProcessData_Obj.ProcessResultExtendedData = ObjectDataForExtract_obj.ProcessData_Obj.ProcessResultExtendedData;
                            ObjectData2_obj.ProcessData_Obj.ProcessResultLink = ObjectDataForExtract_obj.ProcessData_Obj.ProcessResultLink;
                            ObjectData2_obj.ProcessData_Obj.ProcessState = ObjectDataForExtract_obj.ProcessData_Obj.ProcessState;
                            ObjectData2_obj.ProcessData_Obj.ProcessResultHasWarning = ObjectDataForExtract_obj.ProcessData_Obj.ProcessResultHasWarning;
                        }
                    }
                }

                //# again interpret for each object collections the proces state 
                ProcessStateInterpreted_cls ProcessStateInterpreted_obj = new ProcessStateInterpreted_cls();
                {
                    // Interprets every job object, not only class "I" ones, against the job's
                    // proc-state column, and stamps each one's end time.
                    foreach (ObjectData_cls ObjectData2_obj in CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values)
                    {
                        ObjectData_cls ObjectData2Ref_obj = ObjectData2_obj;
                        ObjectData2_obj.ObjectDataTableProcStateCol = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessProcStateCol;
                        ObjectData2Ref_obj.ObjectProcStateColStatusCur = ProcessStateInterpreted_obj.ProcessStateInterpreted(ref ObjectData2Ref_obj, CLAGlobal.Instance.JobData1ToProcess.JobData_Obj);

                        ObjectData2Ref_obj.ProcessData_Obj.ProcessTimeEnd = DateAndTime.Now;

                    }
                }

                // Set before JobData2Result_Write, whose returned object replaces the shared
                // return object.
                CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessEntireTimeEnd = DateAndTime.Now;
                CLAGlobal.Instance.JobData1ToProcess = CLAGlobal.Instance.JobData1ToProcess;

                //# write XML-Result *.MIGjr3 
                JF_Return_Obj = CLAGlobal.Instance.JobData2Result_Write();

            }
            catch (Exception ex)
            {

                // An exception from any step above ends Run here and is stored on the shared
                // return object; per-object results already set stay as they are.
                JF_Return_Obj.Ex = ex;
            }

            return JF_Return_Obj;
        } // Run


        /// <summary>
        /// Saves the filled info object as XML under the job data root and returns an "Xml"
        /// section: 102 if an old file cannot be deleted, 103 if saving throws, 104 if the file is
        /// missing afterwards, and 0 with the file path set as the object's result link otherwise.
        /// </summary>
        public JobManagerResultSections.ResultSec_cls XmlFileWrite(ref I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info_objRef_p, ref ObjectData_cls ObjectData_obj_p)
        {

            JobManagerResultSections.ResultSec_cls resSect_Obj = new JobManagerResultSections.ResultSec_cls("Xml");


            // Post is chosen when extract_PrePost contains "post" in any letter case, such as
            // "PostExtract" or "POST"; any other value, empty included, gives Pre. The choice is
            // passed to the file name builder.
            PrePostEnum prePost = PrePostEnum.Pre;
            if (CLAs_obj.extract_PrePost.ToUpper().Contains(PrePostEnum.Post.ToString().ToUpper()))
            {
                prePost = PrePostEnum.Post;
            }
            string fileNameCAD_Zip_DPNE = TCMultiSite_2012_02_10_I_IR_BOM_DS_eval_cls.JobMgrDataOrgFileNameGet(ref ObjectData_obj_p, CLAGlobal.Instance.JobMgrDataOrg_Root_DP, prePost, ".xml");

            {
                // An existing file is deleted first, so the existence check after saving reflects
                // this run's write and not a leftover file.
                if (File.Exists(fileNameCAD_Zip_DPNE))
                {
                    try
                    {
                        File.Delete(fileNameCAD_Zip_DPNE);
                    }
                    catch (Exception exp)
                    {

                        resSect_Obj.ResCode = "102";
                        resSect_Obj.ResMsg = "ERR";

                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on deleting file [{0}]", fileNameCAD_Zip_DPNE));
                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message);

                        return resSect_Obj;
                    }
                }
            }

           
            try
            {
                // Any exception while saving gives 103 and returns before the existence check.
                I_IR_BOM_DS_Info_objRef_p.SaveAsXml(fileNameCAD_Zip_DPNE);
            }
            catch (Exception exp)
            {
                resSect_Obj.ResCode = "103";
                resSect_Obj.ResMsg = "ERR";

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error on writing file [{0}]", fileNameCAD_Zip_DPNE));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.Message);

                return resSect_Obj;
            }

            // Only a file present after saving counts as success; the link set here is later
            // copied to duplicate objects by Run.
            if (File.Exists(fileNameCAD_Zip_DPNE) == true)
            {
                resSect_Obj.ResCode = "0";
                resSect_Obj.ResMsg = "OK";
                ObjectData_obj_p.ProcessData_Obj.ProcessResultLink = fileNameCAD_Zip_DPNE;
            }
            else
            {
                resSect_Obj.ResCode = "104";
                resSect_Obj.ResMsg = "ERR";

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Error file [{0}] could Not be found", fileNameCAD_Zip_DPNE));

            }
            return resSect_Obj;


        }

        /// <summary>
        /// Fills the info object step by step: item and revisions with their BOMs, then datasets
        /// per revision, then named refs per dataset. Each step is timed in the caller's stopwatch
        /// set, which is printed and reset at the end. All steps share one result section that
        /// starts at 0/OK; code 900 means no site definition was found, and then nothing is
        /// queried.
        /// </summary>
        public static JobManagerResultSections.ResultSec_cls DataFromTCDBGet(ref I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info_objRef_p, ref JF_Stopwatchs_cls JobPerfStopwatches_obj_p, string Extract_FromSiteID = "", string VolumeReplaceFile_DPNE = "", string CustomItemIRDataSQL_DPNE_p = null, List<DbParameter> CustomItemIRParameters_p = null)
        {
            // Built from the replace file given; only the named-ref step uses it, to map each
            // composed file path.
            VolumeMapping_cls VolumeMapping_obj = new VolumeMapping_cls(VolumeReplaceFile_DPNE);
            JobManagerResultSections.ResultSec_cls resSect_objPrSt01_obj = new JobManagerResultSections.ResultSec_cls("Extract");
            resSect_objPrSt01_obj.ResMsg = "OK";
            resSect_objPrSt01_obj.ResCode = "0";

            // A non-empty site ID selects that site, otherwise the job package's own site is used;
            // the result goes into the static SiteDef_Obj that all later steps read.
            if (!string.IsNullOrEmpty(Extract_FromSiteID))
            {
                SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObj(Extract_FromSiteID);
            }
            else
            {
                SiteDef_Obj = CLAGlobal.Instance.GetSiteDefObjOfJobPackage();
            }

            if (SiteDef_Obj == null)
            {
                resSect_objPrSt01_obj.ResMsg = "ERR";
                resSect_objPrSt01_obj.ResCode = "900";
                return resSect_objPrSt01_obj;
            }


            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Using connection of site", SiteDef_Obj.SiteID);
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");


            //# connect to tc-db
            Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "Start", "Connect to DB");
            JF_Stopwatch_cls JobPerfStopwatches_It_obj = JobPerfStopwatches_obj_p.AddNewStopWatch("Connect to DB");
            JobPerfStopwatches_It_obj.Start();

            // A failed connect is only printed here and is not turned into a result code.
            try
            {
                ConnectToDB();

            }
            catch (Exception exp)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exp.ToString());
            }
            JobPerfStopwatches_It_obj.Stop();
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "End: Connect to DB");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");

            //# get submitted objects from db
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Start: get Item and Item Revision and BOM Data from db");
            JobPerfStopwatches_It_obj = JobPerfStopwatches_obj_p.AddNewStopWatch("Get I IR BOM Data");
            JobPerfStopwatches_It_obj.Start();

            // Adds one ItemRev_Info_cls per returned revision; the dataset loop below walks those
            // revisions, so this step must come first.
            Item_ItemRev_BOM_DataFromDB(ref I_IR_BOM_DS_Info_objRef_p, ref resSect_objPrSt01_obj, CustomItemIRDataSQL_DPNE_p, CustomItemIRParameters_p);

            JobPerfStopwatches_It_obj.Stop();
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "End: get Item and Item Revision and BOM Data from db");

            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Start: get Dataset data from db");
            JobPerfStopwatches_It_obj = JobPerfStopwatches_obj_p.AddNewStopWatch("Get Dataset Data");
            JobPerfStopwatches_It_obj.Start();

            // Revisions are read from the filled info object; if the item query returned no rows
            // or stopped early, fewer or no dataset queries run.
            foreach (ItemRev_Info_cls ItemRef_Data_obj in I_IR_BOM_DS_Info_objRef_p.ItemRevInfos)
            {
                // Local copy because a foreach iteration variable cannot be passed by ref.
                ItemRev_Info_cls ItemRef_DataRef_obj = ItemRef_Data_obj;

                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Extract of DataSet data for ItemRef: {0}", ItemRef_Data_obj.ItemRevID));

                Dataset_DataFromDB(ref ItemRef_DataRef_obj, ref resSect_objPrSt01_obj);
            }

            JobPerfStopwatches_It_obj.Stop();
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "End: get Dataset data from db");


            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Start: get NamedRef data from db");
            JobPerfStopwatches_It_obj = JobPerfStopwatches_obj_p.AddNewStopWatch("Get NamedRef Data");
            JobPerfStopwatches_It_obj.Start();

            // Runs one named-ref query per dataset of every revision, so the number of queries
            // equals the total dataset count.
            foreach (ItemRev_Info_cls ItemRef_Data_obj in I_IR_BOM_DS_Info_objRef_p.ItemRevInfos)
            {
                foreach (Dataset_Info_cls Dataset_Info_obj in ItemRef_Data_obj.DatasetInfos)
                {
                    Dataset_Info_cls Dataset_InfoRef_obj = Dataset_Info_obj;

                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Extract of NamedRef data for DataSet: {0}", Dataset_Info_obj.DatasetCLIName));

                    NamedRef_DataFromDB(ref Dataset_InfoRef_obj, ref resSect_objPrSt01_obj, VolumeMapping_obj);
                }
            }

            JobPerfStopwatches_It_obj.Stop();
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, "End: get NamedRef data from db");

            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
            // Prints all timings collected in this call, then resets them so the caller's next
            // timings start fresh.
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, JobPerfStopwatches_obj_p.ResultsPrint());
            JobPerfStopwatches_obj_p.ResetToDefaultValue();
            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");


            return resSect_objPrSt01_obj;
        } //DataFromTCDBGet



        /// <summary>
        /// Executes sql command file and fills the data in struct by each item id
        /// </summary>
        /// <param name="I_IR_BOM_DS_Info_objRef_p">object (ref) to fill with item-Data</param>
        /// <param name="resSect_objRef_p">result section (ref)</param>
        /// <param name="CustomItemIRDataSQL_DPNE_p">optional custom sql file to execute</param>
        /// <param name="CustomItemIRParameters_p">optional additional sql parameters</param>
        /// <remarks>
        /// </remarks>
        private static void Item_ItemRev_BOM_DataFromDB(ref I_IR_BOM_DS_Info_cls I_IR_BOM_DS_Info_objRef_p, ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, string CustomItemIRDataSQL_DPNE_p = null, List<DbParameter> CustomItemIRParameters_p = null)
        {
            // Queries by item PUID when it is set (I_IR), otherwise by item ID (I_IRByItemId); the
            // parameter added below follows the same choice.
            TcDatabase.SqlFileNames_Enum SqlFile_p = TcDatabase.SqlFileNames_Enum.I_IRByItemId;
            if (!string.IsNullOrEmpty(I_IR_BOM_DS_Info_objRef_p.ItemPUID))
            {
                SqlFile_p = TcDatabase.SqlFileNames_Enum.I_IR;
            }

            string sql_p = "";
            if (CustomItemIRDataSQL_DPNE_p == null)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Use default SQl File" );
                // The site is copied to a local and written back because a property cannot be
                // passed by ref; any change made through the ref reaches the static site.
                SiteDef_cls SiteDef_loc_Obj = SiteDef_Obj;
                sql_p = TcExtractData_11_Tools.SQLCommandTextGet(SqlFile_p, ref SiteDef_loc_Obj, ref JF_Return_Obj);
                SiteDef_Obj = SiteDef_loc_Obj;
            }
            else
            {
                try
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Use custom SQL File [{0}]", CustomItemIRDataSQL_DPNE_p));
                    lock (CustomSqlLock_obj)
                    {
                        if (!CustomSqlLoaded_b)
                        {
                            CustomSqlLoaded_b = true;
                            CustomSqlText = File.ReadAllText(CustomItemIRDataSQL_DPNE_p);
                        }
                    }
                    sql_p = CustomSqlText ?? "";
                }
                catch (Exception exp)
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format(string.Format("Exp on reading custom sql file '{0}'", CustomItemIRDataSQL_DPNE_p)));
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, exp));

                }
            }


            // An empty SQL text, from the default loader or the custom file, stops this step with
            // 201 before any query, leaving the revision list empty so the dataset and named-ref
            // steps find nothing to do.
            if (sql_p.Equals(""))
            {
                resSect_objRef_p.ResCode = "201";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            cmd.CommandText = sql_p;
            // Clears parameters left on the shared command by a previous query before this query's
            // parameters are added.
            cmd.Parameters.Clear();
            DbParameter myparam;

            if (!string.IsNullOrEmpty(I_IR_BOM_DS_Info_objRef_p.ItemPUID))
            {
                 myparam = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                myparam.ParameterName = "i_puid";
                myparam.Value = I_IR_BOM_DS_Info_objRef_p.ItemPUID;
                cmd.Parameters.Add(myparam);
            }
            else
            {
                 myparam = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
                myparam.ParameterName = "item_id";
                myparam.Value = I_IR_BOM_DS_Info_objRef_p.ItemID;
                cmd.Parameters.Add(myparam);
            }

            // Custom parameters are added after the key parameter, in the given order.
            if (CustomItemIRParameters_p != null)
            {
                foreach (DbParameter CustomParam_obj in CustomItemIRParameters_p)
                {
                    cmd.Parameters.Add(CustomParam_obj);
                }
            }

            // Prints every bound parameter name and value for tracing.
            foreach (DbParameter param_obj in cmd.Parameters)
            {
                Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "SQL Pram", string.Format("name [{0}], value [{1}]", param_obj.ParameterName, param_obj.Value));

            }

            try
            {
                // The query returns one row per revision: item columns are read only from the
                // first row, and every row, the first included, adds a revision. Example: three
                // rows give one item and three revisions.
                bool Item_First_b = true;

                using (IDataReader myReader = cmd.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        if (Item_First_b)
                        {
                            I_IR_BOM_DS_Info_objRef_p.ItemID = TcExtractData_11_Tools.GetStringFrom(myReader, "I_Id", null);
                            // ItemPUID is overwritten from the row, so a search by item ID also
                            // yields the PUID used by the BOM step below.
                            I_IR_BOM_DS_Info_objRef_p.ItemPUID = TcExtractData_11_Tools.GetStringFrom(myReader, "I_puid", null);
                            I_IR_BOM_DS_Info_objRef_p.ItemCreationDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "I_CreationDate", TcExtractData_11_Tools.TcDefaultDateTime);
                            I_IR_BOM_DS_Info_objRef_p.ItemLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "I_LastModDate", TcExtractData_11_Tools.TcDefaultDateTime);
                            // The owning-user and last-mod-user reads are each wrapped, so a
                            // failure reading either of them still lets the remaining fields be
                            // filled.
                            try
                            {
                                I_IR_BOM_DS_Info_objRef_p.ItemCreationUser = TcExtractData_11_Tools.GetStringFrom(myReader, "I_OwningUser");
                            }
                            catch (Exception ex)
                            { }
                            try
                            {
                                I_IR_BOM_DS_Info_objRef_p.ItemLastModUser = TcExtractData_11_Tools.GetStringFrom(myReader, "I_LastModUser");

                            }
                            catch (Exception ex)
                            { }
                            I_IR_BOM_DS_Info_objRef_p.ItemGroup = TcExtractData_11_Tools.GetStringFrom(myReader, "I_Group");
                            I_IR_BOM_DS_Info_objRef_p.ItemName = TcExtractData_11_Tools.GetStringFrom(myReader, "I_Name", "");

                            Item_First_b = false;
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "");
                            Tools.PrintMsg(Tools.PrintType_enum.DoPrint, string.Format("Extract of ItemRef data for Item: {0}", I_IR_BOM_DS_Info_objRef_p.ItemID));

                        }
                        // Each revision is labelled with the item ID, which for the first row has
                        // just been taken from this same row.
                        ItemRev_Info_cls ItemRev_Info_obj = new ItemRev_Info_cls(I_IR_BOM_DS_Info_objRef_p.ItemID);
                        ItemRev_Info_obj.RevId = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_Id");
                        ItemRev_Info_obj.ItemRevPUID = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_puid");
                        ItemRev_Info_obj.ItemRevCreationDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "Ir_CreationDate", TcExtractData_11_Tools.TcDefaultDateTime);
                        ItemRev_Info_obj.ItemRevLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "Ir_CreationDate", TcExtractData_11_Tools.TcDefaultDateTime);
                        try
                        {
                            ItemRev_Info_obj.ItemRevCreationUser = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_OwningUser");
                        }
                        catch (Exception ex)
                        { }
                        try
                        {
                            ItemRev_Info_obj.ItemRevLastModUser = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_LastModUser");
                        }
                        catch (Exception ex)
                        { }

                        ItemRev_Info_obj.ItemRevGroup = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_Group");
                        ItemRev_Info_obj.ItemRevName = TcExtractData_11_Tools.GetStringFrom(myReader, "Ir_Name");

                        I_IR_BOM_DS_Info_objRef_p.ItemRevInfos.Add(ItemRev_Info_obj);

                    }
                }
                // now get the boms 
                foreach (ItemRev_Info_cls ItemRev_Info_obj in I_IR_BOM_DS_Info_objRef_p.ItemRevInfos)
                {
                    // The BOM request is filled with the item PUID, the item ID as ItemName, the
                    // revision PUID, the revision ID and the current site ID.
                    Ir_cls ir_cls_loc_Obj = new Ir_cls();
                    ir_cls_loc_Obj.i_puid = I_IR_BOM_DS_Info_objRef_p.ItemPUID;
                    ir_cls_loc_Obj.ItemName = I_IR_BOM_DS_Info_objRef_p.ItemID;
                    ir_cls_loc_Obj.ir_puid = ItemRev_Info_obj.ItemRevPUID;
                    ir_cls_loc_Obj.Rev = ItemRev_Info_obj.RevId;
                    ir_cls_loc_Obj.ObjectFromSiteID = SiteDef_Obj.SiteID;

                    // Null placeholders for the constructor's ref arguments; they are set to the
                    // shared connection and command right after.
                    DbConnection BomConnection_obj = null;
                    DbCommand BomCmd_obj = null;

                    // The BOM extractor is handed this class's static connection and command, and
                    // gets them back by ref. Writing them back keeps the shared command valid for
                    // the dataset and named-ref queries that follow. A BOM that could not be read
                    // gives code "202", like a failed item query.
                    using (BOM_Extract_cls InstanceBOM_Extract = new BOM_Extract_cls(null, SiteDef_Obj, false, ref BomConnection_obj, ref BomCmd_obj))
                    {
                        BomConnection_obj = dbConnection;
                        BomCmd_obj = cmd;

                        ItemRev_Info_obj.ItemRevBOMData = InstanceBOM_Extract.BOM_Data_ReadFromTcDb(ir_cls_loc_Obj, SiteDef_Obj, ref BomConnection_obj, ref BomCmd_obj);

                        cmd = BomCmd_obj;
                        dbConnection = BomConnection_obj;
                        if (!InstanceBOM_Extract.Return_Obj_r.ResultIsEverythingOk)
                        {
                            resSect_objRef_p.ResCode = "202";
                            resSect_objRef_p.ResMsg = "ERR";
                        }
                    }


                }


            }
            catch (Exception exp)
            {


                // Any exception from the item query or a BOM read lands here: the SQL file name
                // and text are printed and code 202 is set. Revisions added before the failure
                // stay in the list, so the later steps still run for them.
                string strEx = string.Format("Cannot execute command to get datareader: {0}{1}", exp.Message, Environment.NewLine);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, strEx);
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("command file: {0}{1}", SqlFile_p.ToString(), Environment.NewLine));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("command:{1}{0}{1}", cmd.CommandText, Environment.NewLine));


                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, exp));


                resSect_objRef_p.ResCode = "202";
                resSect_objRef_p.ResMsg = "ERR";


            }
        }

        /// <summary>
        /// Loads every dataset attached to one revision through the IR_DataSetsAll SQL, with the
        /// revision PUID as para_puid; 301 means an empty SQL text, 302 a failed query. Datasets
        /// read before a failure are kept.
        /// </summary>
        private static void Dataset_DataFromDB(ref ItemRev_Info_cls ItemRev_Info_objRef_p, ref JobManagerResultSections.ResultSec_cls resSect_objRef_p)
        {
            // read sql: ds and click data
            SiteDef_cls SiteDef_loc_Obj = SiteDef_Obj;
            string sql_p = TcExtractData_11_Tools.SQLCommandTextGet(TcDatabase.SqlFileNames_Enum.IR_DataSetsAll, ref SiteDef_loc_Obj, ref JF_Return_Obj);
            SiteDef_Obj = SiteDef_loc_Obj;

            if (sql_p.Equals(""))
            {
                resSect_objRef_p.ResCode = "301";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            cmd.CommandText = sql_p;
            cmd.Parameters.Clear();
            DbParameter parRefPuid = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
            parRefPuid.ParameterName = "para_puid";
            parRefPuid.Value = (ItemRev_Info_objRef_p.ItemRevPUID);
            cmd.Parameters.Add(parRefPuid);


            try
            {
                using (IDataReader myReader = cmd.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        Dataset_Info_cls Dataset_Info_obj = new Dataset_Info_cls(ItemRev_Info_objRef_p.ItemRevID);
                        Dataset_Info_obj.DatasetPUID = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetPuid");
                        Dataset_Info_obj.DatasetName = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetName");
                        Dataset_Info_obj.DatasetDescription = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetDescription");
                        Dataset_Info_obj.DatasetType = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetType");
                        Dataset_Info_obj.DatasetRelation = TcExtractData_11_Tools.GetStringFrom(myReader, "DatasetRelation");
                        Dataset_Info_obj.DatasetGroup = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetOwningGroup");
                        Dataset_Info_obj.DatasetCreationUser = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetOwningUser");
                        Dataset_Info_obj.DatasetCreationDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "DataSetCreateDate", TcExtractData_11_Tools.TcDefaultDateTime);
                        Dataset_Info_obj.DatasetLastModUser = TcExtractData_11_Tools.GetStringFrom(myReader, "DataSetLastModUser");
                        Dataset_Info_obj.DatasetLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "DataSetLastModDate", TcExtractData_11_Tools.TcDefaultDateTime);

                        // The CLI name is built from item ID, revision ID, dataset name and type;
                        // the named-ref step prints it and passes it to each named ref it creates.
                        Dataset_Info_obj.DatasetCLIName = ObjectCliName_cls.ObjectCliName_gen(ItemRev_Info_objRef_p.ItemID, ItemRev_Info_objRef_p.RevId, Dataset_Info_obj.DatasetName
                            , Dataset_Info_obj.DatasetType);

                        ItemRev_Info_objRef_p.DatasetInfos.Add(Dataset_Info_obj);

                    }
                }
            }
            catch (Exception exp)
            {

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,
                    string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, exp.Message));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
                    string.Format("command file: {0}" + Environment.NewLine, TcDatabase.SqlFileNames_Enum.IR_DataSetsAll.ToString()));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
                    string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, cmd.CommandText));


                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,
                    JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, exp));


                resSect_objRef_p.ResCode = "302";
                resSect_objRef_p.ResMsg = "ERR";

            }// Catch myExc_Obj
        }

        /// <summary>
        /// Loads the named references of one dataset through DataSet_NamedRefAll with the dataset
        /// PUID, builds each file's full path and, unless hashing is switched off, its SHA1 hash.
        /// 401 means an empty SQL text and 402 a failed query; hashing problems only set the
        /// message to WRN and keep the code.
        /// </summary>
        private static void NamedRef_DataFromDB(ref Dataset_Info_cls Dataset_Info_objRef_p, ref JobManagerResultSections.ResultSec_cls resSect_objRef_p, VolumeMapping_cls VolumeMapping_obj_p)
        {
            // read sql: ds and click data
            SiteDef_cls SiteDef_loc_Obj = SiteDef_Obj;
            string sql_p = TcExtractData_11_Tools.SQLCommandTextGet(TcDatabase.SqlFileNames_Enum.DataSet_NamedRefAll, ref SiteDef_loc_Obj, ref JF_Return_Obj);
            SiteDef_Obj = SiteDef_loc_Obj;

            if (sql_p.Equals(""))
            {
                resSect_objRef_p.ResCode = "401";
                resSect_objRef_p.ResMsg = "ERR";
                return;
            }

            cmd.CommandText = sql_p;
            cmd.Parameters.Clear();
            DbParameter parRefPuid = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateParameter();
            parRefPuid.ParameterName = "para_puid";
            parRefPuid.Value = (Dataset_Info_objRef_p.DatasetPUID);
            cmd.Parameters.Add(parRefPuid);

            try
            {
                using (IDataReader myReader = cmd.ExecuteReader())
                {
                    while (myReader.Read())
                    {
                        NamedRef_Info_cls NamedRef_Info_obj = new NamedRef_Info_cls(Dataset_Info_objRef_p.DatasetCLIName);
                        NamedRef_Info_obj.NamedRefFileName_NE = TcExtractData_11_Tools.GetStringFrom(myReader, "imf_poriginal_file_name");
                        // Rows without an original file name are skipped entirely and are not
                        // added to the dataset.
                        if (!string.IsNullOrEmpty(NamedRef_Info_obj.NamedRefFileName_NE))
                        {

                            string imv_punix_path_name = TcExtractData_11_Tools.GetStringFrom(myReader, "imv_punix_path_name");
                            string imv_pwnt_path_name = TcExtractData_11_Tools.GetStringFrom(myReader, "imv_pwnt_path_name");
                            string sub_dir_path = TcExtractData_11_Tools.GetStringFrom(myReader, "imf_psd_path_name");
                            string file_name = TcExtractData_11_Tools.GetStringFrom(myReader, "imf_pfile_name");
                            string hostname = TcExtractData_11_Tools.GetStringFrom(myReader, "imv_pnode_name");

                            NamedRef_Info_obj.NamedRefPUID = TcExtractData_11_Tools.GetStringFrom(myReader, "imf_puid");
                            NamedRef_Info_obj.NamedRefVolume = TcExtractData_11_Tools.GetStringFrom(myReader, "imv_pvolume_name");


                            NamedRef_Info_obj.NamedRefLastModDate = TcExtractData_11_Tools.GetDateTimeFrom(myReader, "imf_lastmoddat", TcExtractData_11_Tools.TcDefaultDateTime);


                            string dir_path = "";
                            // Without a Windows volume path the Unix path is used. Otherwise, a
                            // path not starting with two backslashes becomes a UNC path on the
                            // volume's node, with the drive colon turned into a dollar sign: node
                            // srv01 and D:\vol1 give \\srv01\D$\vol1, and with sub-path ab and
                            // file x.prt the result is \\srv01\D$\vol1\ab\x.prt.
                            if (string.IsNullOrEmpty(imv_pwnt_path_name))
                            {
                                dir_path = Path.Combine(imv_punix_path_name, sub_dir_path);
                            }// if nullor empty dir_path
                            else
                            {
                                if (!imv_pwnt_path_name.StartsWith(@"\\"))
                                {
                                    imv_pwnt_path_name = string.Format(@"\\{0}\{1}", hostname, imv_pwnt_path_name.Replace(':', '$'));
                                }
                                dir_path = Path.Combine(imv_pwnt_path_name, sub_dir_path);
                            }

                            NamedRef_Info_obj.NamedRefFileName_DPNE = Path.Combine(dir_path, file_name);

                            // The composed path is passed through the volume mapping, and the
                            // mapped path is what the existence check and the hash use.
                            NamedRef_Info_obj.NamedRefFileName_DPNE = VolumeMapping_obj_p.FileNameGet(NamedRef_Info_obj.NamedRefFileName_DPNE);


                            if (!CLAGlobal.Instance.HashCodeGenOFF)
                            {
                                // A missing file or a failed hash leaves the hash unset and marks
                                // WRN, but the named ref is still added below.
                                if (File.Exists(NamedRef_Info_obj.NamedRefFileName_DPNE))
                                {


                                    try
                                    {
                                        byte[] myhascodeSha1 = JF_HashCodes_Rev2015_01.ComputeHashcode(NamedRef_Info_obj.NamedRefFileName_DPNE, JF_HashCodes_Rev2015_01.HashcodeAlgorithm.SHA1);
                                        // BitConverter writes the 20-byte SHA1 digest as
                                        // upper-case hex pairs joined by hyphens, 59 characters in
                                        // all, for example 0A-1B-… .
                                        NamedRef_Info_obj.NamedRefFileHashCode = BitConverter.ToString(myhascodeSha1);
                                    }
                                    catch (Exception exp)
                                    {

                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
            string.Format("Unable to generate hash code for [{0}], file [{1}]", NamedRef_Info_obj.NamedRefCLIAndId, NamedRef_Info_obj.NamedRefFileName_DPNE));
                                        Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,
                                            exp.Message);
                                        resSect_objRef_p.ResMsg = "WRN";
                                    }
                                }
                                else {
                                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
           string.Format("Unable to generate hash code for [{0}], file does not exist [{1}]", NamedRef_Info_obj.NamedRefCLIAndId, NamedRef_Info_obj.NamedRefFileName_DPNE));
                                    resSect_objRef_p.ResMsg = "WRN";
                                }
                            }

                            Dataset_Info_objRef_p.NamedRefInfos.Add(NamedRef_Info_obj);
                        }
                    }
                }
            }
            catch (Exception exp)
            {

                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,
                    string.Format("Cannot execute command to get datareader: {0}" + Environment.NewLine, exp.Message));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
                    string.Format("command file: {0}" + Environment.NewLine, TcDatabase.SqlFileNames_Enum.DataSet_NamedRefAll.ToString()));
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR,
                    string.Format("command:" + Environment.NewLine + "{0}" + Environment.NewLine, cmd.CommandText));


                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC,
                    JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0201_SqlError, exp));


                resSect_objRef_p.ResCode = "402";
                resSect_objRef_p.ResMsg = "ERR";

            }// Catch myExc_Obj
        }

        //# Connect to tc db

        private static void ConnectToDB()
        {
            // The connection and command are created once and kept in static fields until Dispose
            // resets them. Later calls only reopen the connection if it is not open.
            if (dbConnection == null)
            {
                dbConnection = TcDatabase.GetConnection(SiteDef_Obj);
            }
            if (cmd == null)
            {
                cmd = TcDatabase.GetProviderFactory(SiteDef_Obj).CreateCommand();
                cmd.Connection = dbConnection;
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "DB-Provider: " + TcDatabase.GetProviderFactory(SiteDef_Obj).ToString());
                // The connection string is printed only after its password values are masked.
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Connection string: " + ConnectionStringMasked(dbConnection.ConnectionString));

            }
            if (cmd.Connection.State != ConnectionState.Open)
            {
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "Before open database");
                dbConnection.Open();
                Tools.PrintMsg(Tools.PrintType_enum.Verbose, "After open database");

            }

           

        }//ConnectToDB

        /// <summary>
        /// Replaces the values of the password and pwd keys with five asterisks;
        /// DbConnectionStringBuilder matches keys regardless of letter case, so Password and PWD
        /// are masked too. If the string cannot be parsed, only five asterisks are returned, so
        /// none of it is printed.
        /// </summary>
        private static string ConnectionStringMasked(string ConnectionString_p)
        {
            try
            {
                DbConnectionStringBuilder ConnStrBuilder_obj = new DbConnectionStringBuilder();
                ConnStrBuilder_obj.ConnectionString = ConnectionString_p;
                foreach (string Key_str in new string[] { "password", "pwd" })
                {
                    if (ConnStrBuilder_obj.ContainsKey(Key_str))
                    {
                        ConnStrBuilder_obj[Key_str] = "*****";
                    }
                }
                return ConnStrBuilder_obj.ConnectionString;
            }
            catch (Exception)
            {
                return "*****";
            }
        }

        #region "IDisposable Support"
        /// <summary>
        /// Any exception is caught and ignored, so Dispose does not throw; if one occurs before the
        /// reset, the fields keep their old values.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Closing depends on the command's connection being open. A connection that is
                // already closed is not disposed. The fields are reset to null, so a later
                // ConnectToDB creates a new connection and command.
                if (dbConnection != null && cmd.Connection.State == ConnectionState.Open)
                {
                    dbConnection.Close();
                    dbConnection.Dispose();
                    cmd.Dispose();
                }
                dbConnection = null;
                cmd = null;

            }
            catch (Exception ex)
            {
            }

        }
        #endregion



    }
}
