/*
 * Reads scheduler and flow records from per-domain Elasticsearch indexes and turns one job's
 * schedule into a name/value DataTable for binding. GetSchDataByRowOrCol calls GetSchedulerInfo
 * and builds the table in row or column form. It then looks up the job's flow record and its rules
 * and rewrites rows through SchedulerMethods.ModifyExtFlowFilename and those rules. The result is
 * also kept in bindingTbl.
 */
using Infragistics.Win;
using JobManager_CmdTools_CBSettingsMgr;
using Nest;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ExportToFields.Fields;
using GettingSettingsFromElastic;
using Scheduler = Domain.DataModels.Scheduler;
using JobManager_CmdTools_CBSettingsMgr.Entities.DataModels.JobDetailsXml;
using GettingSettingsFromElastic.ExportToTree;
using static GettingSettingsFromElastic.ExportToFields.CbJsonFields;

namespace JobManager_CmdTools_CBSettingsMgr
{
    internal partial class CallServiceElastic
    {
        /// <summary>
        /// Set by GetSchDataByRowOrCol. It stays null when that call returns early because there is
        /// no scheduler record or the table is empty.
        /// </summary>
        public DataTable bindingTbl { get; set; }

        /// <summary>
        /// The return value is jobInfo.NfsBatchLogPath unchanged, null included.
        /// </summary>
        public string BuildFlatFile(XMLJobDetails jobInfo)
        {
            var outFileName = jobInfo.NfsBatchLogPath;
            var paramBagOuter = new BagFlatFile();
            var flatArr = new flatFile[1];
            var paramBagList = new List<itemBag>();
            paramBagList.Add(new itemBag {name = "x_command", value = "BuildFlatFile"});
            paramBagList.Add(new itemBag {name = "x_flatform", value = "NORMAL"});
            paramBagList.Add(new itemBag {name = "x_domain", value = jobInfo.Domain});
            paramBagList.Add(new itemBag {name = "x_source", value = outFileName});

            var flatObj = new flatFile
            {
                srcType = "DB",
                columnBag = paramBagList.ToArray()
            };
            flatArr[0] = flatObj;
            paramBagOuter.flatFile = flatArr;
            return outFileName;
        }

        public IReadOnlyCollection<Scheduler> GetSchedulerInfo(ElasticClient client, XMLJobDetails jobInfo)
        {
            // An id converting to zero or less skips the search; a null id converts to 0, and a
            // non-numeric one makes Convert throw. Hits come from an exact match on Id_Scheduler
            // in the domain's scheduler index. An empty result becomes null, so callers test only
            // for null.
            if (Convert.ToInt32(jobInfo.Id_Scheduler) > 0)
            {
                var qbClient = new ElasticClientLib.Nest();
                var s0 = "talreria_tbl_scheduler";
                s0 = s0 + "_" + jobInfo.Domain;
                IReadOnlyCollection<Scheduler> cItems = qbClient.GetRecordTs<Scheduler>(client, s0,
                    "Id_Scheduler", jobInfo.Id_Scheduler, ElasticClientLib.Nest.MatchType.Exact);
                if (cItems.Count > 0)
                    return cItems;
            }

            return null;
        }

        public DataTable GetSchDataByRowOrCol(ElasticClient client, XMLJobDetails jobInfo, int rowOrcolFlag)
        {
            string sName = "";
            string sValue = "";
            var flowRuleBagsAll = new XMLFlowRuleBags();
            // Cleared first, so a call that fails or returns early does not leave the previous
            // result behind.
            bindingTbl = null;

            var isRmtFlowFile = false;
            var dtFrFlow = new DataTable();
            dtFrFlow.Columns.Add("name");
            dtFrFlow.Columns.Add("value");

            var dtSch = new DataTable();
            dtSch.Columns.Add("name");
            dtSch.Columns.Add("value");
            dtSch.Columns.Add("binding");

            var strIdSch = jobInfo.Id_Scheduler;
            // get Scheduler Info from ElasticSearch
            var curSchInfo = GetSchedulerInfo(client, jobInfo);
            // No scheduler record gives the empty three-column table, not null.
            if (curSchInfo == null)
                return dtSch;

            var table = default(DataTable);
            // Flag 0 builds one row per setting from the first scheduler record and remembers its
            // input type and value. Any other flag builds the column form, where sName stays empty
            // and isRmtFlowFile is never set.
            if (rowOrcolFlag == 0)
            {
                sName = curSchInfo.ElementAt(0).Input_TypeName;
                sValue = curSchInfo.ElementAt(0).InputValue;
                table = ExportSchInfoToRows(strIdSch, curSchInfo, dtSch);
            }
            else
            {
                table = ExportSchInfoToColumns();
            }
            // An empty table returns before any flow lookup.
            if (table.Rows.Count == 0)
                return table;

            // A remote flow file is an input of type FlowFilePath whose value has no backslash,
            // such as a/b/flow.xml.
            if (!string.IsNullOrEmpty(sName) && sName.Equals("FlowFilePath") && !sValue.Contains("\\"))
                isRmtFlowFile = true;

            //get flow info from Elastic Search
            var flowDetailblob = "";
            // The lookup reads the cb_flow index by Id_Flow, then the non-native flow index, or
            // the nativeeasy one when Id_Flow_NativeEasy is above zero. Rules are parsed only when
            // the UTF-8 detail text contains extFilename. A missing cb_flow record sets
            // flowRuleBagsAll to null, which turns off every rule-based rewrite below.
            if (!string.IsNullOrEmpty(jobInfo.Id_Flow))
            {
                var cSchParser = CbCbXmlParser.GetCbXmlParser();
                var qbClient = new ElasticClientLib.Nest();
                var s0 = "talreria_tbl_cb_flow";
                s0 = s0 + "_" + jobInfo.Domain;
                var cbFlowInfo = qbClient.GetRecordTs<CbFlow>(client, s0,
                    Id_Flow.ToString(), jobInfo.Id_Flow, ElasticClientLib.Nest.MatchType.Exact);
                if (cbFlowInfo.Count > 0)
                {
                    var domain = jobInfo.Domain;
                    s0 = "talreria_tbl_flow_NonNative" + "_" + domain;
                    var s1 = cbFlowInfo.ElementAt(0).Id_Flow_NonNative;
                    if (Convert.ToInt32(cbFlowInfo.ElementAt(0).Id_Flow_NativeEasy) > 0)
                    {
                        s0 = "talreria_tbl_flow_nativeeasy" + "_" + domain;
                        s1 = cbFlowInfo.ElementAt(0).Id_Flow_NativeEasy;
                    }

                    var cIFlow = qbClient.GetRecordTs<Flow>(client, s0,
                        Id_Flow.ToString(), s1, ElasticClientLib.Nest.MatchType.Exact);
                    if (cIFlow.Count > 0)
                    {
                        flowDetailblob = ComHelper.ExportBlobToStringUTF8(cIFlow.ElementAt(0).Nf_FlowDetailInfo);
                        if (flowDetailblob.Contains("extFilename"))
                            cSchParser.LoadNativeFlowDefromXML(flowDetailblob, flowRuleBagsAll);
                    }
                }
                else
                {
                    flowRuleBagsAll = null;
                }
            }
            else
            {
                // Without a flow id, the rules object stays empty and the remote path rewrite is
                // off.
                isRmtFlowFile = false;
            }

            for (var i = 0; i <= table.Rows.Count - 1; i++)
            {
                var nameAll = table.Rows[i]["name"];
                // d1 is the row index in row mode and 0 in column mode. It selects the
                // globalFlowParamsNADefs entry compared below.
                double d1 = rowOrcolFlag == 0 ? i : 0;
                if (nameAll != null)
                {
                    var name = nameAll.ToString();
                    var value = table.Rows[i]["value"].ToString();
                    var row = table.Rows[i];
                    // Every row is offered to ModifyExtFlowFilename when extFilename rules exist.
                    if (flowRuleBagsAll != null && flowRuleBagsAll.extFilename.Count > 0)
                        SchedulerMethods.ModifyExtFlowFilename(flowRuleBagsAll,row, name, value);
                    if (isRmtFlowFile)
                        if (flowRuleBagsAll != null && name.Contains("flowfilepath"))
                        {
                            var newValue = value;
                            // With config-file-path rules, only the last path segment is kept
                            // under NfsBatchSchPath, so a/b/flow.xml becomes
                            // NfsBatchSchPath/flow.xml. Without those rules, the row is rewritten
                            // with its old value.
                            if (flowRuleBagsAll.extConfigFilePath.Count > 0)
                                newValue = jobInfo.NfsBatchSchPath + "/" + value.Substring(value.LastIndexOf('/') + 1);
                            row = table.Rows[i];
                            row.SetField(0, name);
                            row.SetField(1, newValue);
                        }

                    // The first row reached seeds dtFrFlow: in row mode it is added as one row,
                    // which is removed again before returning; in column mode the whole table is
                    // copied.
                    if (dtFrFlow.Rows.Count == 0)
                    {
                        if (rowOrcolFlag == 0)
                        {
                            dtFrFlow.Rows.Add(table.Rows[i].ItemArray);
                        }
                        else
                        {
                            dtFrFlow = table.Copy();
                        }
                    }
                    else
                    {
                        double d2 = 0;
                        if (rowOrcolFlag == 0)
                            d2 = d1;
                        // A later row qualifies when its name contains flowname or the Item1 of
                        // the d2-th entry, with d2 inside the array; both checks are
                        // case-sensitive.
                        if (d2 < globalFlowParamsNADefs.Length &&
                            (name.Contains("flowname") || name.Contains(globalFlowParamsNADefs[(int) d2].Item1)))
                            if (flowRuleBagsAll != null && flowRuleBagsAll.extFilename.Count > 0)
                            {
                                var count = flowRuleBagsAll.extFilename.Count;
                                for (var j = 0; j < count; j++)
                                {
                                    // The new name is the rule's BizContent after its last
                                    // backslash, so dir\in.dat gives in.dat. A rule applies when
                                    // its Value equals the row value after ToUpper on both. In row
                                    // mode the renamed row is appended; in column mode the first
                                    // row of dtFrFlow is overwritten, so the last matching rule
                                    // wins.
                                    var param = flowRuleBagsAll.extFilename[j].BizContent.Contains("\\")
                                        ? flowRuleBagsAll.extFilename[j].BizContent.Substring(
                                            flowRuleBagsAll.extFilename[j].BizContent.LastIndexOf('\\') + 1)
                                        : flowRuleBagsAll.extFilename[j].BizContent;
                                    if (flowRuleBagsAll.extFilename[j].Value.ToUpper().Equals(value.ToUpper()))
                                    {
                                        row = table.Rows[i];
                                        row.SetField(0, param);

                                        if (rowOrcolFlag == 0)
                                            dtFrFlow.Rows.Add(table.Rows[i].ItemArray);
                                        else
                                        {
                                            if (!dtFrFlow.Columns.Contains("name"))
                                                dtFrFlow.Columns.Add("name");
                                            if (!dtFrFlow.Columns.Contains("value"))
                                                dtFrFlow.Columns.Add("value");
                                            dtFrFlow.Rows[0].SetField("name", param);
                                            dtFrFlow.Rows[0].SetField("value", value);
                                        }
                                    }
                                }
                            }
                    }
                }
            }

            bindingTbl = table;

            // Row mode returns only the renamed rows appended above, with the seed row dropped.
            // Column mode returns the rewritten source table.
            if (rowOrcolFlag == 0)
            {
                if (dtFrFlow.Rows.Count > 0)
                    dtFrFlow.Rows.RemoveAt(0);
                bindingTbl = dtFrFlow;
            }

            return bindingTbl;
        }
    }
}
