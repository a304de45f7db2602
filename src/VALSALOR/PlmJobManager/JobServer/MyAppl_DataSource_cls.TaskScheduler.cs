/*
 * Provides the job server's data access for scheduler tasks, task-object links, process groups and
 * the grid's job/object view, all held in the shared DataSet_Obj or a grid DataSet. Each table
 * property loads its table lazily the first time its name is missing from DataSet_Obj, building an
 * adapter whose command builder generates the write commands. The matching _update methods push
 * edits through that adapter and then reload, reporting the outcome in a JF_Return_cls. The grid
 * path fills linked Job and Objects tables from one stored procedure, then keys and relates them.
 * Process group settings round-trip as XML, with default groups filled in on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VALSALOR.Tools;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;



namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// All Database Functions for JobServer
    /// </summary>
    public partial class MyAppl_DataSource_cls : IDisposable
    {       
        /// <summary>
        /// ColumnChanged handler for the Sites table that sets the edit flag and, when the password
        /// column changed, replaces the typed value with its encrypted form.
        /// </summary>
        void Sites_tbl_CheckValuesAfterEdit(object sender, DataColumnChangeEventArgs e)
        {
            // Writing the encrypted value back into the row raises ColumnChanged again, so the
            // handler detaches itself first; otherwise it would re-enter and encrypt the already
            // encrypted text. It stays detached until something subscribes it again.
            Sites_tbl_lp.ColumnChanged -= Sites_tbl_CheckValuesAfterEdit;
           
            // Here we are doing some change after the edit
            Sites_tbl_CheckValuesAfterEditDone_lp = true;
            // The column name is compared ignoring case, so "password" and "Password" both count
            // as the password column.
            if (string.Equals(e.Column.ColumnName, this.Sites_tbl_colName_Password_lp, StringComparison.CurrentCultureIgnoreCase))
            {
                // Password is changed - encrypt it befor write
                string password = e.Row[Sites_tbl_colName_Password_lp].ToString();
                e.Row[Sites_tbl_colName_Password_lp] = VALSALOR.Tools.JF_Encryption.EncryptAuto(ref password, null);
            }
        }


        #region "Interface Code Region"

        #region "Form Infragistics method Handling "

        /// <summary>
        /// Lets one caller cancel a query that another is running: the query code attaches its
        /// DbCommand, and Cancel forwards to DbCommand.Cancel.
        /// </summary>
        public class DatabaseQueryCancellationToken
        {
            private bool cancelled_lp = false;
            public void Cancel()
            {
                // With no command attached yet, Cancel does nothing and Cancelled stays false, so
                // Cancelled reports only a cancel that actually reached a command.
                if (this.SelectCommand != null)
                {
                    this.SelectCommand.Cancel();
                    this.cancelled_lp = true;
                }
            }
            public bool Cancelled
            {
                get
                {
                    return cancelled_lp;
                }
            }
            /// <summary>
            /// Internal, so only code in this assembly can attach the command to be cancelled.
            /// </summary>
            internal DbCommand SelectCommand { get; set; }
        }


        #endregion "Form Infragistics method Handling "


        #region "Table TasksPlaner"
        /// <summary>
        /// Cached Tasks_Objects_Rel table; the setter is Synchronized, so assignments lock on this
        /// instance, while reads do not lock.
        /// </summary>
        private DataTable Tasks_Objects_Rel_DataTable
        {
            get
            {
                // Used through Tasks_Objects_Rel_tbl
                return _Tasks_Objects_Rel_DataTable;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Tasks_Objects_Rel_DataTable = value;
            }
        }
        /// <summary>
        /// Lazily loads the task-object link table. Whether a load is needed depends on the table
        /// name inside DataSet_Obj, not on the cached field, so a table removed from the DataSet is
        /// rebuilt with a fresh adapter on the next read.
        /// </summary>
        public DataTable Tasks_Objects_Rel_tbl
        {
            get
            {
                if (!DataSet_Obj.Tables.Contains("Tasks_Objects_Rel_tbl"))
                {
                    // TasksPlaner table is not loaded
                    // Prepare the dbAdap
                    Tasks_Objects_Rel_tbl_dbAdap = CreateDataAdapterNew();
                    Tasks_Objects_Rel_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, "select * from Tasks_Objects_Rel_tbl");
                    // Attaching a command builder to the adapter lets it generate the INSERT,
                    // UPDATE and DELETE commands that Update needs later; only the SELECT is
                    // written by hand.
                    DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = this.Tasks_Objects_Rel_tbl_dbAdap;
                    // Load the table
                    Tasks_Objects_Rel_DataTable = DataSet_Obj.Tables.Add("Tasks_Objects_Rel_tbl");
                    DataTable dt = Tasks_Objects_Rel_DataTable;
                    // The helper takes the table by ref, and the field is set from dt afterwards,
                    // so whatever table the helper leaves in dt becomes the cached one.
                    dbAdapFillDataTable(ref Tasks_Objects_Rel_tbl_dbAdap, ref dt);
                    Tasks_Objects_Rel_DataTable = dt;
                }
                return Tasks_Objects_Rel_DataTable;
            }
        }
        /// <summary>
        /// Writes pending row changes to the database, then reloads the table. Both steps run even
        /// if the first fails. ReturnBol is true only when both succeed, and Ex holds the exception
        /// of the last failing step.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Tasks_Objects_Rel_tbl_update()
        {
            VALSALOR.Tools.JF_Return_cls R = new Tools.JF_Return_cls();
            R.ReturnBol = true;
            try
            {
                this.Tasks_Objects_Rel_tbl_dbAdap.Update(this.Tasks_Objects_Rel_DataTable);
            }
            catch (Exception dbUpdEx)
            {
                R.ExUp = true;
                R.Ex = dbUpdEx;
                R.ReturnBol = false;
            }
            try
            {
                // Runs after a failed update too. If both steps fail, the reload exception
                // overwrites the update exception in R.Ex.
                Tasks_Objects_Rel_tbl_reload();
            }
            catch (Exception dbFillEx)
            {
                R.ExUp = true;
                R.Ex = dbFillEx;
                R.ReturnBol = false;
            }
            return R;

        }
        /// <summary>
        /// Refills the cached table through its adapter. Without an adapter, reading the property
        /// performs the first load instead.
        /// </summary>
        public void Tasks_Objects_Rel_tbl_reload()
        {
            // Only Reload if the DBAdapter known
            if (Tasks_Objects_Rel_tbl_dbAdap != null)
            {

                // Reload the data
                DataTable dt = Tasks_Objects_Rel_DataTable;
                dbAdapFillDataTable(ref Tasks_Objects_Rel_tbl_dbAdap, ref dt);
                Tasks_Objects_Rel_DataTable = dt;
            }
            else
            {
                var tasksObjectsRelTable = this.Tasks_Objects_Rel_tbl;
            }
        }

        #endregion

        #region "Table TaskScheduler"
        /// <summary>
        /// Lazily built adapter for the scheduler table. Its SELECT returns only rows with Active
        /// or Redo set, in [Order] sequence, so inactive jobs without Redo never reach
        /// TaskScheduler_tbl or its updates.
        /// </summary>
        private DbDataAdapter TaskScheduler_tbl_dbAdap
        {
            get
            {
                if (TaskScheduler_tbl_dbAdap_lp == null)
                {
                    // Prepare the dbAdap
                    TaskScheduler_tbl_dbAdap_lp = CreateDataAdapterNew();
                    TaskScheduler_tbl_dbAdap_lp.SelectCommand = CreateCommandNew(CommandType.Text, @"select * from TaskScheduler_tbl where ([Active]=1 or [Redo]=1) order by [Order]");
                    DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = TaskScheduler_tbl_dbAdap_lp;
                }
                return TaskScheduler_tbl_dbAdap_lp;
            }
        }
        /// <summary>
        /// First read adds an empty TaskScheduler_tbl to DataSet_Obj, fills it through the filtered
        /// adapter and sets its display captions. The setter only replaces the cached field and
        /// leaves DataSet_Obj untouched.
        /// </summary>
        public DataTable TaskScheduler_tbl
        {

            get
            {
                if (!this.DataSet_Obj.Tables.Contains("TaskScheduler_tbl"))
                {
                    // TaskScheduler is not loaded
                    // Load the table
                    this.TaskScheduler_tbl_lp = this.DataSet_Obj.Tables.Add("TaskScheduler_tbl");
                    DbDataAdapter dbAdap = TaskScheduler_tbl_dbAdap;
                    DataTable dt = TaskScheduler_tbl_lp;
                    dbAdapFillDataTable(ref dbAdap, ref dt);
                    TaskScheduler_tbl_lp = dt;
                    TaskScheduler_DataTable_ColumnCaptionsSet(TaskScheduler_tbl_lp);
                }
                return this.TaskScheduler_tbl_lp;
            }
            set
            {

                this.TaskScheduler_tbl_lp = value;
            }
        }
        /// <summary>
        /// Backing property for TaskScheduler_tbl; the Synchronized setter locks on this instance
        /// during assignment.
        /// </summary>
        private DataTable TaskScheduler_tbl_lp
        {
            get
            {
                return _TaskScheduler_tbl_lp;

            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TaskScheduler_tbl_lp = value;
            }
        }
        /// <summary>
        /// Sets display captions on a table that has the scheduler columns; used for both the
        /// scheduler table and the grid's Job table. DataColumnCollection returns null for an
        /// unknown name, so each of the 13 listed columns must exist or a NullReferenceException is
        /// thrown.
        /// </summary>
        private void TaskScheduler_DataTable_ColumnCaptionsSet(DataTable TaskScheduler_dt)
        {


            var columns = TaskScheduler_dt.Columns;

            columns["Name"].Caption = "Task.Name";
            columns["TaskExcuteOnComputers"].Caption = "Task.Computer";
            columns["ProcessState"].Caption = "P.State";
            columns["ProcessStepControl"].Caption = "P.StepControl";
            columns["ProcessLastMsg"].Caption = "P.Last.Msg";
            columns["ProcessLastRunStart"].Caption = "P.Last.Start";
            columns["ProcessLastRunEnd"].Caption = "P.Last.End";
            columns["cmd"].Caption = "Script";
            columns["cmdPara"].Caption = "Script.Param.";
            columns["ProcessType"].Caption = "P.Type(TS/JP)";
            columns["ProcessOwner"].Caption = "P.Owner";
            columns["ProcessObjectsProcStateCol"].Caption = "P.PGr:";
            columns["ProcessTaskParameterPacket"].Caption = "P.Param.";
           
        }
        /// <summary>
        /// Deletes one job by Id and then its rows in Tasks_Objects_Rel_tbl.
        /// JobDeleteJobNameDescription is used only in the result message. Quotes in JobID are
        /// doubled so the value stays inside the SQL string literal.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls TaskScheduler_Job_Delete(string JobID,string JobDeleteJobNameDescription)
        {
            VALSALOR.Tools.JF_Return_cls R = new Tools.JF_Return_cls(false);           
            VALSALOR.Tools.JF_Return_cls RStep = new Tools.JF_Return_cls(false);

            // Delete Job
            R.ResultMsgAdd("Start deleting Job:" + JobDeleteJobNameDescription + " Result:", "");
            // The job row is deleted first and the linked object rows only if that succeeds. If
            // the second delete fails, R is left at its initial (not ok) state and the job
            // row stays deleted.
            RStep = DataBase_SqlExecute(@"DELETE FROM dbo.TaskScheduler_tbl WHERE dbo.TaskScheduler_tbl.Id = '" + JobID.ToString().Replace("'", "''") + @"'");
            if (RStep.ResultIsEverythingOk)
            {
                // Job deleted - delete Objects now
                RStep = DataBase_SqlExecute(@"DELETE FROM dbo.Tasks_Objects_Rel_tbl WHERE dbo.Tasks_Objects_Rel_tbl.TaskScheduler_tbl_Id = '" + JobID.Replace("'", "''") + @"'");
                if (RStep.ResultIsEverythingOk)
                {
                    // The ReturnLong of the second delete is reported as the job's count of sub
                    // objects.
                    R.ResultMsgAdd("OK: successfuly deleted [Info: Job had " + RStep.ReturnLong.ToString() + " Sub Objects]", "");
                    // This is the only path that turns R into an ok result; every other path
                    // returns it as not ok.
                    R.ResetResultValuesToOk();
                }
            }
            else
            {
                // Error deleting job
                R.ResultMsgAdd("ERR: deleting the Job", "");
                // Appends the step's evaluated messages on a new line under the error heading.
                R.ResultMsgAdd(RStep.ResultMsgEvaluate, "\r\n");
                R.ReturnBol = false;
            }

            return R;

    }
        /// <summary>
        /// Same update-then-reload pattern as the other tables. Reading TaskScheduler_tbl here
        /// loads the table first if it is not yet in DataSet_Obj.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls TaskScheduler_tbl_update()
        {
            VALSALOR.Tools.JF_Return_cls R = new Tools.JF_Return_cls();
            R.ReturnBol = true;
            try
            {
                // Only the Active/Redo rows selected by the adapter are in the table, so only
                // those rows can be written back.
                this.TaskScheduler_tbl_dbAdap.Update(this.TaskScheduler_tbl);
            }
            catch (Exception dbUpdEx)
            {
                R.Ex = dbUpdEx;
                R.ReturnBol = false;
            }
            try
            {
                TaskScheduler_tbl_reload();
            }
            catch (Exception dbFillEx)
            {
                R.ExUp = true;
                R.Ex = dbFillEx;
                R.ReturnBol = false;
            }
            return R;

        }
        /// <summary>
        /// Refills TaskScheduler_tbl through the filtered adapter and stores the resulting table
        /// back through the property setter.
        /// </summary>
        public void TaskScheduler_tbl_reload()
        {
            // Only Reload if the DBAdapter known
            if (TaskScheduler_tbl_dbAdap != null)
            {
                // Reload the data
                DbDataAdapter dbAdap = TaskScheduler_tbl_dbAdap;
                // Reading the property loads the table first if DataSet_Obj does not contain it
                // yet.
                DataTable dt = TaskScheduler_tbl;
                dbAdapFillDataTable(ref dbAdap, ref dt);
                TaskScheduler_tbl = dt;
            }
            else
            {
                var xxx = this.TaskScheduler_tbl;
            }
        }
        /// <summary>
        /// TableNewRow handler, attached only to the grid's Job table, that gives each new row
        /// usable defaults before the grid shows it.
        /// </summary>
        void TaskScheduler_tbl_DataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // New rows created in the TasksPlaner Table
            // Set the new Row Values
            e.Row["Id"] = System.Guid.NewGuid();
            // The value is given as text and converted to the column's own type when assigned.
            e.Row["Order"] = "99";
            e.Row["Active"] = false;
            e.Row["ReDo"] = false;
            // Takes two hex characters from the Guid text: for a Guid starting "3f2504e0",
            // Substring(1,2) is "f2" and the name becomes "?-f2". Only 256 names are possible, so
            // placeholder names can repeat.
            e.Row["Name"] = @"?-" + System.Guid.NewGuid().ToString().Substring(1,2);
            e.Row["ProcessOwner"] = VALSALOR.Tools.JF_Tools_OS.UserNameGet();
            e.Row["Description"] = "Task to ..";
            // The date and time use the current culture's short formats.
            e.Row["Note"] = @"Task created new: " + DateAndTime.Now.ToShortDateString() + " " + DateAndTime.Now.ToShortTimeString() + " by:" + VALSALOR.Tools.JF_Tools_OS.UserNameGet();
            e.Row["TimeSchedule"] = @"[WD=* TP=05:00] [WD=* TS=07:00-18:00 ReDo=600] [WD=* TS=18:00-05:00 ReDo=3600]";
            e.Row["ProcessState"] = "N";
            e.Row["ProcessLastMsg"] = "";            
            e.Row["ProcessType"] = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.TaskJob.ToString();            
        }

        /// <summary>
        /// Clearing first removes every row, so rows deleted in the database, or no longer Active
        /// or Redo, disappear instead of lingering next to the refilled data.
        /// </summary>
        public void TaskScheduler_tbl_ViaClearAndReload()
        {
            // Clear the table
            TaskScheduler_tbl.Clear();
            // Load task and object data from database
            TaskScheduler_tbl_reload();
        }
        /// <summary>
        /// Returns the objects linked to one job through a stored procedure. The result table is
        /// kept in DataSet_Obj under a fixed name and cleared on each call, so every call returns
        /// the same DataTable object and earlier references see the new rows.
        /// </summary>
        public DataTable JobPlanerScheduleTask_ObjectsGet(System.Guid TaskSchedulerDef_ID)
        {
            var tbl_DbAdap = CreateDataAdapterNew();
            // A SqlParameter can only be added to a SQL Server command's parameter collection, so
            // this method depends on the factory creating SqlCommand objects.
            SqlParameter para_TaskSchedulerDef_ID = new SqlParameter("@TaskSchedulerDef_ID", SqlDbType.UniqueIdentifier);
            para_TaskSchedulerDef_ID.Value = TaskSchedulerDef_ID;
            tbl_DbAdap.SelectCommand = CreateCommandNew(CommandType.StoredProcedure, "JobPlanerScheduleTask_ObjectsGet");
            tbl_DbAdap.SelectCommand.Parameters.Add(para_TaskSchedulerDef_ID);

            if (!DataSet_Obj.Tables.Contains("JobPlanerScheduleTask_ObjectsGet"))
            {
                DataSet_Obj.Tables.Add("JobPlanerScheduleTask_ObjectsGet");
            }
            else
            {
                DataSet_Obj.Tables["JobPlanerScheduleTask_ObjectsGet"].Clear();
            }
            DataTable dt = DataSet_Obj.Tables["JobPlanerScheduleTask_ObjectsGet"];
            dbAdapFillDataTable(ref tbl_DbAdap, ref dt);
            return DataSet_Obj.Tables["JobPlanerScheduleTask_ObjectsGet"];
        }
        /// <summary>
        /// Returns the first scheduler row with the given Id, or null for Guid.Empty. The Guid text
        /// contains only hex digits and hyphens, so no quote escaping is needed in the literal.
        /// </summary>
        public DataRow TaskSchedulerDef_GetById_AsDataRow(Guid TaskSchedulerDef_tbl_ID)
        {
            // returns first Datarow of result list
            DataRow drRetunr;
            if (TaskSchedulerDef_tbl_ID == System.Guid.Empty)
            {
                // No job id is entered - so we cant load
                drRetunr = null;
            }
            else
            {
                var strSelect = @"SELECT TOP 1 * FROM dbo.TaskScheduler_tbl WHERE dbo.TaskScheduler_tbl.Id ='" + TaskSchedulerDef_tbl_ID.ToString() + @"'";
                drRetunr = Database_DataRowGetViaSelectSql(strSelect);

            }
            return drRetunr;
        }
        #endregion
        #region "Table TaskScheduler_ForUltragrid"
        /// <summary>
        /// The grid's Job table. Setting it moves the new-row handler from the old table to the new
        /// one, so only the current table fills defaults.
        /// </summary>
        private DataTable TaskScheduler_tbl_ForUltragrid_DataTable
        {
            get
            {
                return _TaskScheduler_tbl_ForUltragrid_DataTable;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate is created on every set. Removal still works, because delegates
                // with the same target and method compare equal.
                DataTableNewRowEventHandler EventHandler = new DataTableNewRowEventHandler(TaskScheduler_tbl_DataTable_TableNewRow);
                if (_TaskScheduler_tbl_ForUltragrid_DataTable != null)
                {                   
                    _TaskScheduler_tbl_ForUltragrid_DataTable.TableNewRow -= EventHandler;
                }
                _TaskScheduler_tbl_ForUltragrid_DataTable = value;
                if (_TaskScheduler_tbl_ForUltragrid_DataTable != null)
                {                   
                    // his data tbl is on the grid
                    // dann einen Eventhandler anhaengen:
                    // der soll die "normale" Primary Key
                    //logik biegen  die erzeguen doofe Fehler:
                    //also wenn man einen neuen Datansatz
                    //hinzufugt hat der colomn id typischerweise die nummer 0
                    //und da eine Primary Key darum auf
                    //ueniquw Ist kommt immer nen DAtasatz doppelt
                    _TaskScheduler_tbl_ForUltragrid_DataTable.TableNewRow += EventHandler;
                }
            }
        }
        /// <summary>
        /// Pushes grid edits of the Job table through the grid adapter, then refills both grid
        /// tables through FillData. ReturnBol is false if either step fails, and a fill failure
        /// overwrites the update exception.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls TaskScheduler_tbl_ForUltragrid_update(Boolean forceFullReload)
        {
            VALSALOR.Tools.JF_Return_cls R = new Tools.JF_Return_cls();
            R.ReturnBol = true;
            try
            {
                this.TaskScheduler_tbl_ForUltragrid_dbAdap.Update(this.TaskScheduler_tbl_ForUltragrid_DataTable);
            }
            catch (Exception dbUpdEx)
            {
                R.Ex = dbUpdEx;
                R.ReturnBol = false;
            }
            try
            {
                TaskScheduler_and_Objects_DataGrid_FillData(forceFullReload);                
            }
            catch (Exception dbFillEx)
            {
                R.ExUp = true;
                R.Ex = dbFillEx;
                R.ReturnBol = false;
            }
            return R;
        }
        public DataSet TaskScheduler_and_Objects_DataGrid_DataSet
        {
            get
            {
                return TaskScheduler_and_Objects_DataGrid_DataSet_lp;
            }
            set
            {
                TaskScheduler_and_Objects_DataGrid_DataSet_lp = value;
            }
        }
      
        /// <summary>
        /// Must be set before FillData, which reads its members without checking for null.
        /// </summary>
        public TaskScheduler_and_Objects_DataGrid_Filter_cls TaskScheduler_and_Objects_DataGrid_Filter
        {
            get
            {
                return TaskScheduler_and_Objects_DataGridFilter_lp;
            }
            set
            {
                TaskScheduler_and_Objects_DataGridFilter_lp = value;
            }
        }       
        /// <summary>
        /// Fills Job and Objects in the grid DataSet from the stored procedure's two result sets.
        /// It then keys both tables and relates objects to jobs by TaskScheduler_tbl_Id. The two
        /// lazily built adapters are not used for this fill; they serve
        /// TaskScheduler_tbl_ForUltragrid_update, whose command builder needs the plain table
        /// SELECT.
        /// </summary>
        public DataSet TaskScheduler_and_Objects_DataGrid_FillData(Boolean forceFullReload_p)
        {
            //Job Select
            if (TaskScheduler_tbl_ForUltragrid_dbAdap == null)
            {
                // Prepare the dbAdap
                TaskScheduler_tbl_ForUltragrid_dbAdap = CreateDataAdapterNew();
                TaskScheduler_tbl_ForUltragrid_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, @"select * from TaskScheduler_tbl");
                DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = this.TaskScheduler_tbl_ForUltragrid_dbAdap;
            }
            //Objects Select
            if (Tasks_Objects_ForUltragrid_dbAdap == null)
            {
                // Prepare the dbAdap
                Tasks_Objects_ForUltragrid_dbAdap = CreateDataAdapterNew();
                Tasks_Objects_ForUltragrid_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, @"select * from Objects_tbl");
                DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = this.Tasks_Objects_ForUltragrid_dbAdap; 
            }
            // Check , if the DataSet already contains the table
            if (forceFullReload_p == true & TaskScheduler_and_Objects_DataGrid_DataSet.Tables.Count > 0)
            {
                // forceFullReload = true: TaskScheduler_and_Objects_DataGrid_DataSet must be cleared
                TaskScheduler_and_Objects_DataGrid_DataSet.Clear();
            }
            // Store the data from the adpater in the Dataset
            DbDataAdapter Obj_dbAdap = CreateDataAdapterNew();
            DbCommand Obj_dbcdCommand = CreateCommandNew(CommandType.StoredProcedure, @"TaskScheduler_and_Objects_ForUltragrid");
            // The procedure receives the filter enum's name and a WHERE fragment as text.
            Obj_dbcdCommand.Parameters.Add(new SqlParameter("@TaskSheduler_DataGridFilter_Enum", SqlDbType.NVarChar));
            Obj_dbcdCommand.Parameters.Add(new SqlParameter("@WhereTaskSchedulerFilter", SqlDbType.NVarChar));
            Obj_dbcdCommand.Parameters["@TaskSheduler_DataGridFilter_Enum"].Value = TaskScheduler_and_Objects_DataGrid_Filter.TaskSheduler_DataGridFilter_Enum.ToString();
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(TaskScheduler_and_Objects_DataGrid_Filter.ProcessOwnerFilter))
            {
                // The ';' is appended to the filter object itself, so "u1;u2" becomes "u1;u2;" and
                // stays changed for later calls.
                if (!TaskScheduler_and_Objects_DataGrid_Filter.ProcessOwnerFilter.EndsWith(";")) { TaskScheduler_and_Objects_DataGrid_Filter.ProcessOwnerFilter += ";";  }
                JF_ToolsSql.Filter_AddFilter_GenericSql(sb, "[ProcessOwner]", "IN", TaskScheduler_and_Objects_DataGrid_Filter.ProcessOwnerFilter, false);
            }                                      
            // With no owner filter set, sb is empty and an empty fragment is sent.
            Obj_dbcdCommand.Parameters["@WhereTaskSchedulerFilter"].Value = sb.ToString();
            Obj_dbAdap.SelectCommand = Obj_dbcdCommand;
            // A DataAdapter names result sets "Table", "Table1" and so on; these mappings route
            // the first set into Job and the second into Objects.
            Obj_dbAdap.TableMappings.Add("Table", "Job");
            Obj_dbAdap.TableMappings.Add("Table1", "Objects");
            Obj_dbAdap.Fill(TaskScheduler_and_Objects_DataGrid_DataSet);            
            // Store the tables in the designated datatable member
            TaskScheduler_tbl_ForUltragrid_DataTable = TaskScheduler_and_Objects_DataGrid_DataSet.Tables["Job"];
            Tasks_Objects_ForUltragrid_DataTable = TaskScheduler_and_Objects_DataGrid_DataSet.Tables["Objects"];
            // Set the Columname captions
            TaskScheduler_DataTable_ColumnCaptionsSet(TaskScheduler_tbl_ForUltragrid_DataTable);
            Objects_DataTable_ColumnCaptionsSet(Tasks_Objects_ForUltragrid_DataTable);
            // Mark TaskScheduler table as dataset Primary Key
            TaskScheduler_tbl_ForUltragrid_DataTable.PrimaryKey = new DataColumn[] { TaskScheduler_tbl_ForUltragrid_DataTable.Columns["Id"] };
            Tasks_Objects_ForUltragrid_DataTable.PrimaryKey = new DataColumn[] {
                    Tasks_Objects_ForUltragrid_DataTable.Columns["Tasks_Objects_Rel_tbl_Id"]
                };

            // Add a data Relation                         
            if (!TaskScheduler_and_Objects_DataGrid_DataSet.Relations.Contains("Objects"))
            {                
                // The relation is created without constraints, so objects whose job row is missing
                // do not make the fill throw. The name check prevents a second Add, which would
                // throw on repeated calls.
                DataRelation dr = new DataRelation("Objects", TaskScheduler_tbl_ForUltragrid_DataTable.Columns["Id"], Tasks_Objects_ForUltragrid_DataTable.Columns["TaskScheduler_tbl_Id"], false);
                TaskScheduler_and_Objects_DataGrid_DataSet.Relations.Add(dr);
            }
          
            return TaskScheduler_and_Objects_DataGrid_DataSet;
        }



        #endregion
        #region "Table ProcessGroups"
        /// <summary>
        /// Cached ProcessGroups table; assignments lock on this instance through the Synchronized
        /// setter.
        /// </summary>
        private DataTable ProcessGroups_DataTable
        {
            get
            {
                // Used through ProcessGroups_tbl
                return _ProcessGroups_DataTable;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProcessGroups_DataTable = value;
            }
        }
        /// <summary>
        /// Lazily loads the process group rows in ProcStateCol order; the same name-in-DataSet
        /// check as the other tables decides when to load.
        /// </summary>
        public DataTable ProcessGroups_tbl
        {
            get
            {
                if (!DataSet_Obj.Tables.Contains("ProcessGroups_tbl"))
                {
                    // ProcessGroups table is not loaded
                    // Prepare the dbAdapter
                    ProcessGroups_tbl_dbAdap = CreateDataAdapterNew();
                    ProcessGroups_tbl_dbAdap.SelectCommand = CreateCommandNew(CommandType.Text, "select * from ProcessGroups_tbl order by [ProcStateCol]");
                    DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = this.ProcessGroups_tbl_dbAdap;
                    // Load the table
                    ProcessGroups_DataTable = DataSet_Obj.Tables.Add("ProcessGroups_tbl");
                    DataTable dt = ProcessGroups_DataTable;
                    dbAdapFillDataTable(ref ProcessGroups_tbl_dbAdap, ref dt);
                    ProcessGroups_DataTable = dt;
                    
                }
                return ProcessGroups_DataTable;
            }
        }
        /// <summary>
        /// Same update-then-reload pattern. ProcessGroupsSaveToDB relies on ReturnBol and Ex from
        /// this result.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls ProcessGroups_tbl_update()
        {
            VALSALOR.Tools.JF_Return_cls R = new Tools.JF_Return_cls();
            R.ReturnBol = true;
            try
            {
                this.ProcessGroups_tbl_dbAdap.Update(this.ProcessGroups_tbl);
            }
            catch (Exception dbUpdEx)
            {
                R.ExUp = true;
                R.Ex = dbUpdEx;
                R.ReturnBol = false;
            }
            try
            {
                ProcessGroups_tbl_reload();
            }
            catch (Exception dbFillEx)
            {
                R.ExUp = true;
                R.Ex = dbFillEx;
                R.ReturnBol = false;
            }
            return R;

        }
        /// <summary>
        /// Refills ProcessGroups_tbl in place through its adapter; the table is not reassigned
        /// afterwards.
        /// </summary>
        public void ProcessGroups_tbl_reload()
        {
            // Only Reload if the DBAdapter known
            if (ProcessGroups_tbl_dbAdap != null)
            {
                // Reload the data
                DataTable dt = ProcessGroups_tbl;
                dbAdapFillDataTable(ref ProcessGroups_tbl_dbAdap, ref dt);
            }
            else
            {
                var xxx = this.ProcessGroups_tbl;
            }
        }

        

        /// <summary>
        /// Builds the group list from the stored rows in ProcStateCol order, then appends each
        /// default group not yet present. Defaults added here exist only in memory until
        /// ProcessGroupsSaveToDB writes them.
        /// </summary>
        public ProcessGroupConfig.ProcessGroups ProcessGroupsLoadFromDB()
        {
            ProcessGroupConfig.ProcessGroups pgrs = new ProcessGroupConfig.ProcessGroups();
            string SerializedConfigObject_p = "";
            pgrs.Clear();

            foreach (DataRow drPg in this.ProcessGroups_tbl.Rows)
            {               
                SerializedConfigObject_p = drPg["SerializedConfigObject"].ToString();
                // A DBNull value also yields "" from ToString, so rows without stored XML fall
                // back to a group that only knows its ProcStateCol.
                if (SerializedConfigObject_p != "")
                {
                    pgrs.Add(VALSALOR.Tools.JF_Tools.ObjectFromXml<ProcessGroup>(SerializedConfigObject_p));
                }
                else
                {
                    pgrs.Add(new ProcessGroup(drPg["ProcStateCol"].ToString()));
                }
            }
            // Add ProcessGroups which are missing
            var PgNameDefaultsList = new List<string>();

            for (int i = 1; i <= ProcessGroupSettings.ProcessGroupMaxN; i++)
            {
                // The "00" format pads to two digits: 1 gives "ProcStateCol01", 12 gives
                // "ProcStateCol12".
                PgNameDefaultsList.Add("ProcStateCol" + i.ToString("00"));
            }
            PgNameDefaultsList.Add("ProcStateColRf");
            PgNameDefaultsList.Add("ProcStateColMc");

            foreach (var ProcessGroup_iii in PgNameDefaultsList)
            {
                // Matching is an exact, case-sensitive comparison on ProcStateCol, so a stored
                // "procstatecol01" would not count as present.
                if (!pgrs.Exists(prgr => prgr.ProcStateCol == ProcessGroup_iii))
                {
                    // Process group not in list
                    // Add it
                    var pgr = new ProcessGroup(ProcessGroup_iii);
                    // Every added group gets an empty parameter configuration; only the two fixed
                    // groups below also get a name, description and status settings.
                    pgr.ParameterConfiguration = new OnDemand.ParamsPanel.Contract.ParameterPanelConfig();
                    pgrs.Add(pgr);

                    // Set name and description for hard coded PG's
                    switch (pgr.ProcStateCol)
                    {
                        case "ProcStateColRf":
                            pgr.Name = "NX.Rf";
                            pgr.Description = "NX Refile";
                            // The refile group is active by default, and the multi-site check
                            // group below is not.
                            pgr.Active = true;
                            pgr.StatusConfig.JobServerObjectImportNewStatusSetTo = "N";
                            pgr.StatusConfig.JobServerObject_UGMaster_Befor_UGNonMaster = TriState.False;
                            break;
                        case "ProcStateColMc":
                            pgr.Name = "TC.MC";
                            pgr.Description = "TC-MultiSite Check";
                            pgr.Active = false;
                            pgr.StatusConfig.JobServerObjectImportNewStatusSetTo = "N";
                            pgr.StatusConfig.JobServerObject_UGMaster_Befor_UGNonMaster = TriState.False;
                            break;
                        default:
                            // nothing to do
                            break;
                    }
                }
            }
            return pgrs;
        }
        /// <summary>
        /// Writes each group's XML into the row with the same ProcStateCol, creating a row with a
        /// new Id where none exists. Rows for groups not in pgrs are left unchanged.
        /// </summary>
        public void ProcessGroupsSaveToDB(ProcessGroupConfig.ProcessGroups pgrs)
        {
            foreach (var pgr in pgrs)
            {
                var drList = ProcessGroups_tbl.Select("ProcStateCol = '" + pgr.ProcStateCol + "'");
                DataRow dr; ;
                if (drList.Length == 0)
                {
                    // ProcessGroup not exists - create it
                    dr = ProcessGroups_tbl.NewRow();
                    dr["ProcStateCol"] = pgr.ProcStateCol;
                    dr["Id"] = System.Guid.NewGuid();
                    ProcessGroups_tbl.Rows.Add(dr);
                }
                else
                {
                    // Existing row
                    dr = drList[0];
                }
                dr["SerializedConfigObject"] = VALSALOR.Tools.JF_Tools.ObjectToXml<ProcessGroup>(pgr);
            }
            // All groups are written in one update, followed by a reload; a failed result is
            // raised as an exception.
            VALSALOR.Tools.JF_Return_cls updateResult = ProcessGroups_tbl_update();
            if (!updateResult.ReturnBol)
            {
                throw new DataException("Saving the process groups to the database failed.", updateResult.Ex);
            }
        }



        #endregion
        #region "Database Methods"

        #region "SiteStatistic"
        public partial class Objects_tbl_SiteStatistic_cls
        {
            /// <summary>
            /// Holds the outcome of the site statistic call alongside the SQL parameters it uses.
            /// </summary>
            VALSALOR.Tools.JF_Return_cls _Return_Obj;
            /// <summary>
            /// Public parameter objects: one NVarChar input naming the source site and four Int
            /// parameters for the per-kind object counts. Direction is not set here, so each starts
            /// as Input.
            /// </summary>
            public SqlParameter ObjectFromSiteID_SqlPara;

            public SqlParameter IrsCount_SqlPara;

            public SqlParameter DsCount_SqlPara;

            public SqlParameter NxMasterCount_SqlPara;

            public SqlParameter NxNonMasterCount_SqlPara;


            /// <summary>
            /// Creates a fresh set of parameter objects for each instance, then calls
            /// ResetToDefaultValue once all five parameters exist.
            /// </summary>
            public Objects_tbl_SiteStatistic_cls()
            {
                Return_Obj = new VALSALOR.Tools.JF_Return_cls();
                ObjectFromSiteID_SqlPara = new SqlParameter("@ObjectFromSiteID", SqlDbType.NVarChar);
                IrsCount_SqlPara = new SqlParameter("@IrsCount", SqlDbType.Int);
                DsCount_SqlPara = new SqlParameter("@DsCount", SqlDbType.Int);
                NxMasterCount_SqlPara = new SqlParameter("@NxMasterCount", SqlDbType.Int);
                NxNonMasterCount_SqlPara = new SqlParameter("@NxNonMasterCount", SqlDbType.Int);



                ResetToDefaultValue();
            }

        }

        #endregion

        #endregion

        #endregion

    }
}
