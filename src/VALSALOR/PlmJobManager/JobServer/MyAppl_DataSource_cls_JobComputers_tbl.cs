/*
 * Keeps the job computers table's new-row and column-changing handlers attached to whichever
 * DataTable is currently held, moving them off the previous table whenever a new one is assigned.
 */
using System.Data;
using System.Runtime.CompilerServices;
using static VALSALOR.PlmJobManager.JobServer.MyAppl_Shared;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class MyAppl_DataSource_cls
    {

        #region  dataTable DataSource_DataSource();

        #region  tbl_JobComputers

        private DataTable JobComputers_tbl_lp
        {
            get
            {
                return _JobComputers_tbl_lp;
            }

            // The setter is synchronized on the instance, so two threads cannot interleave
            // detaching from the old table with attaching to the new one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // New delegate objects still detach correctly below, because delegates compare
                // equal when they wrap the same method on the same instance; reassigning the same
                // table therefore leaves exactly one subscription per event.
                var JobMachine_tbl_TableNewRow_lo = new DataTableNewRowEventHandler(JobComputers_tbl_DataTable_TableNewRow);
                var JobMachine_tbl_ColumnChanging_lo = new DataColumnChangeEventHandler(JobComputers_tbl_ColumnChanging);

                var JobMachine_tbl_oldvalue = _JobComputers_tbl_lp;
                if (JobMachine_tbl_oldvalue != null)
                {
                    // Unsubscribe from event 
                    JobMachine_tbl_oldvalue.TableNewRow -= JobMachine_tbl_TableNewRow_lo;
                    JobMachine_tbl_oldvalue.ColumnChanging -= JobMachine_tbl_ColumnChanging_lo;
                }

                _JobComputers_tbl_lp = value;
                var JobMachine_tbl_newvalue = _JobComputers_tbl_lp;
                if (JobMachine_tbl_newvalue != null)
                {
                    // Add Event
                    JobMachine_tbl_newvalue.TableNewRow += JobMachine_tbl_TableNewRow_lo;
                    JobMachine_tbl_newvalue.ColumnChanging += JobMachine_tbl_ColumnChanging_lo;
                }
            }
        }
        #endregion

        #endregion
    }
}
