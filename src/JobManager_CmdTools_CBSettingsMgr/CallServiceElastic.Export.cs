using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using Scheduler = Domain.DataModels.Scheduler;

// The tests and the example read a scheduler's flow through CallServiceElastic.
[assembly: InternalsVisibleTo("JobManager.Tests")]
[assembly: InternalsVisibleTo("ElasticSettingsExample")]

namespace JobManager_CmdTools_CBSettingsMgr
{
    internal partial class CallServiceElastic
    {
        /// <summary>
        /// The parameters of a flow in the order of a scheduler's input rows, each with its default value.
        /// </summary>
        public static readonly Tuple<string, string>[] globalFlowParamsNADefs =
        {
            Tuple.Create("flowfilepath", ""),
            Tuple.Create("flowname", ""),
            Tuple.Create("extfilename", ""),
            Tuple.Create("extconfigfilepath", "")
        };

        /// <summary>
        /// One row per scheduler record into dtSch: the input type's name in lower case, the input value and the
        /// scheduler id it is bound to. The rows come back as name and value.
        /// </summary>
        public DataTable ExportSchInfoToRows(string strIdSch, IReadOnlyCollection<Scheduler> schInfo, DataTable dtSch)
        {
            foreach (var sch in schInfo)
                dtSch.Rows.Add((sch.Input_TypeName ?? "").ToLower(), sch.InputValue, strIdSch);
            return dtSch.DefaultView.ToTable(false, "name", "value");
        }

        /// <summary>
        /// The column layout: a name and a value column, with no scheduler rows in it.
        /// </summary>
        public DataTable ExportSchInfoToColumns()
        {
            var dtSch = new DataTable();
            dtSch.Columns.Add("name");
            dtSch.Columns.Add("value");
            return dtSch;
        }
    }
}
