/*
 * Holds the job script table and the fields of one looked-up script. The table is created on first
 * access: a select command and adapter are built, a command builder is attached so the adapter can
 * write changes back, then the table is filled and its column captions set. A lookup by name
 * copies the matching row into the instance's properties and sets found. Update writes local
 * changes and refills, and clear-and-reload discards local rows before refilling.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using static VALSALOR.PlmJobManager.JobServer.MyAppl_Shared;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls
    {

        #region "JobScript Variablen"

        /// <summary>
        /// Assigning the table moves the new-row handler from the previous table to the new one.
        /// The synchronized setter keeps the detach and attach together, and reassigning the same
        /// table leaves one subscription because equal delegates are removed.
        /// </summary>
        private DataTable JobScript_tbl_lp
        {
            get
            {
                return _JobScript_tbl_lp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var JobScript_tbl_TableNewRow_lo = new DataTableNewRowEventHandler(JobScript_DataTable_lp_TableNewRow);

                var JobScript_tbl_oldvalue = _JobScript_tbl_lp;
                if (JobScript_tbl_oldvalue != null)
                {
                    // Unsubscribe from event 
                    JobScript_tbl_oldvalue.TableNewRow -= JobScript_tbl_TableNewRow_lo;
                }

                _JobScript_tbl_lp = value;
                var JobScript_tbl_newvalue = _JobScript_tbl_lp;
                if (JobScript_tbl_newvalue != null)
                {
                    // Add Event
                    JobScript_tbl_newvalue.TableNewRow += JobScript_tbl_TableNewRow_lo;
                }
            }
        }

        /// <summary>
        /// This and the string properties after it hold the script last found by
        /// JobScriptGet_by_JobScriptName.
        /// </summary>
        public string JobScriptName
        {
            get
            {
                return _JobScriptName;
            }

            set
            {
                _JobScriptName = value;
            }
        }

        public string JobScriptDescription
        {
            get
            {
                return _JobScriptDescription;
            }

            set
            {
                _JobScriptDescription = value;
            }
        }

        public string JobScriptParametersExtended
        {
            get
            {
                return _JobScriptParametersExtended;
            }

            set
            {
                _JobScriptParametersExtended = value;
            }
        }

        public string JobScriptParameters
        {
            get
            {
                return _JobScriptParameters;
            }

            set
            {
                _JobScriptParameters = value;
            }
        }

        public string JobScript_PPNE
        {
            get
            {
                return _JobScript_PPNE;
            }

            set
            {
                _JobScript_PPNE = value;
            }
        }

        public string JobServerScript_PPNE
        {
            get
            {
                return _JobServerScript_PPNE;
            }

            set
            {
                _JobServerScript_PPNE = value;
            }
        }

        public string JobServerScriptParameters
        {
            get
            {
                return _JobServerScriptParameters;
            }

            set
            {
                _JobServerScriptParameters = value;
            }
        }

        /// <summary>
        /// Derived on each read from JobServerScript_PPNE through JobScriptFileGet_DPNE; nothing is
        /// stored.
        /// </summary>
        public string JobServerScript_DPNE
        {
            get
            {
                return JobScriptFileGet_DPNE(JobServerScript_PPNE);
            }
        }

        public string JobScript_DPNE
        {
            get
            {
                return JobScriptFileGet_DPNE(JobScript_PPNE);
            }
        }

        public bool found
        {
            get
            {
                return _found;
            }

            set
            {
                _found = value;
            }
        }

        #endregion

        //------------------------------------------------------------------------
        // DataSet_Obj.table
        public DataTable JobScript_tbl
        {
            get
            {
                // The table is built only while the DataSet has no table of this name, so later
                // reads return the existing table without going to the database.
                if (!DataSet_Obj.Tables.Contains("JobScript_tbl"))
                {
                    var JobScript_cmd = CreateCommandNew(CommandType.Text, "select * from JobScript_tbl");

                    JobScript_tbl_dbAdap = CreateDataAdapterNew();
                    JobScript_tbl_dbAdap.SelectCommand = JobScript_cmd;

                    // This line creates nessesary commands to Update local-table into server-database
                    DbProviderFactory_Obj.CreateCommandBuilder().DataAdapter = JobScript_tbl_dbAdap;

                    // Adding the table through the property attaches the new-row handler before
                    // the fill, and the filled table is assigned back in case the fill hands back
                    // a different instance.
                    JobScript_tbl_lp = DataSet_Obj.Tables.Add("JobScript_tbl");
                    {
                        var JobScript_tbl_lp_lo = JobScript_tbl_lp;
                        dbAdapFillDataTable(ref JobScript_tbl_dbAdap, ref JobScript_tbl_lp_lo);
                        JobScript_tbl_lp = JobScript_tbl_lp_lo;
                    }

                    // Settings then new Table
                    var LocalColumns_lo = JobScript_tbl_lp.Columns;

                    // These columns must come from the select: for an unknown name the column
                    // indexer returns null and setting Caption throws.
                    LocalColumns_lo["JobScriptName"].Caption = "Script.Name";
                    LocalColumns_lo["JobScript_PPNE"].Caption = "JC.Script(cmd)";
                    LocalColumns_lo["JobScriptParameters"].Caption = "JC.Refile.Param";
                    LocalColumns_lo["JobScriptParametersExtended"].Caption = "JC.Script(cmd).ParamExt";
                    LocalColumns_lo["JobServerScript_PPNE"].Caption = "JS.Script(.Net)";
                    LocalColumns_lo["JobServerScriptParameters"].Caption = "JS.Script(.Net).Para";
                }

                return JobScript_tbl_lp;
            }
        }




        /// <summary>
        /// New rows get a fresh Guid id and an empty extended-parameter string, and the note gets
        /// its default from NoteDefaultNewValueIncChangeInfo.
        /// </summary>
        private void JobScript_DataTable_lp_TableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            // Set guid so new rows can be saved.
            DataRow NewRow = e.Row;
            NewRow["id"] = Guid.NewGuid();
            NewRow["JobScriptParametersExtended"] = "";
            NewRow["Note"] = NoteDefaultNewValueIncChangeInfo();
        }

        // Update
        public void JobScript_tbl_update()
        {
            // No handler wraps this call, so a failed Update throws to the caller and the reload
            // below is skipped.
            JobScript_tbl_dbAdap.Update(JobScript_tbl);

            // warum dies ? ohne disese zeile kommt es ansonsten auf Fehler wenn im DataGRid-Designer unter Projektname-id eine  ComboBox angegeben ist.
            JobScript_tbl_reload();
        }

        // reload rows (from databse into dataset_table) (Not Insert Rows with Data, becorse that is done via dbAdap.Update)
        public void JobScript_tbl_reload()
        {
            // With no adapter yet, reading JobScript_tbl in the else branch makes the getter
            // create the adapter and fill the table if the DataSet has none.
            if ((JobScript_tbl_dbAdap != null))
            {
                DataTable JobScript_tbl_lo = JobScript_tbl;
                dbAdapFillDataTable(ref JobScript_tbl_dbAdap, ref JobScript_tbl_lo);
            }
            else
            {
                var JobScript_tbl_lo = JobScript_tbl;
            }
        }

        //------------------------------------------------------------------------
        public bool JobScriptGet_by_JobScriptName(string JobScriptName_p, bool JobScript_tbl_reload_bol)
        {
            Int32 FindIndex_lo = -1;
            if (JobScript_tbl_reload_bol)
            {
                JobScript_tbl_reload();
            }

            var JobScriptTable_view = JobScript_tbl.DefaultView;
            // Find searches on the sort key, so the shared DefaultView is sorted by name first and
            // stays sorted that way for every other user of the view. The returned index is a
            // position in that sorted view, and a name with no match gives -1.
            JobScriptTable_view.Sort = "JobScriptName ASC";
            FindIndex_lo = JobScriptTable_view.Find(JobScriptName_p);

            if (FindIndex_lo > -1)
            {
                // The index is applied to the same DefaultView whose order Find relied on.
                var JobScriptTableRow_lo = JobScript_tbl.DefaultView[FindIndex_lo];

                JobScriptName = JobScriptTableRow_lo["JobScriptName"].ToString();
                JobScriptDescription = JobScriptTableRow_lo["JobScriptDescription"].ToString();
                JobScriptParameters = JobScriptTableRow_lo["JobScriptParameters"].ToString();
                JobScriptParametersExtended = JobScriptTableRow_lo["JobScriptParametersExtended"].ToString();
                JobScript_PPNE = JobScriptTableRow_lo["JobScript_PPNE"].ToString();
                JobServerScript_PPNE = JobScriptTableRow_lo["JobServerScript_PPNE"].ToString();
                JobServerScriptParameters = JobScriptTableRow_lo["JobServerScriptParameters"].ToString();
                found = true;

                JobScriptTableRow_lo = null;
                return true;
            }
            else

            {
                // A miss clears only the name and found; the other script properties keep values
                // from an earlier lookup, so the return value or found tells whether they belong
                // to JobScriptName_p.
                JobScriptName = "";
                found = false;
                return false;
            }
        }

        //------------------------------------------------------------------------
        // Clear and Reload
        public void JobScripts_tbl_ReadNewFromDB_via_ClearAndReload()
        {
            // Clear drops local rows and unsaved edits. On a first call the getter has just built
            // and filled the table, so it is filled twice.
            JobScript_tbl.Clear();
            JobScript_tbl_reload();
        }


    }
}
