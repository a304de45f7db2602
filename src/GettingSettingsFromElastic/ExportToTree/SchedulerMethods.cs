/*
 * Builds the field-map lists that say which form, flow, notify, script, parameter and control
 * fields take part in an export. It also drives the export of one job's details through a static
 * tree of UI nodes shared across calls. setTree reads and writes static state kept in this partial
 * class: the guide column set, the cached job details, the live and cached tree-node maps, the top
 * node and the stacks. Because of that, each call depends on what earlier calls left behind. On
 * each call setTree either reuses the cached tree and copies guide-column values across, or
 * rebuilds a branch from the job's type, component type, assembly and tree-map ids. It then hands
 * everything to CBXmlExport and refreshes the cache. ModifyExtFlowFilename rewrites a single data
 * row for flow files and is called from CallServiceElastic.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using ExportToFields.Fields;
using JobManager_CmdTools_CBSettingsMgr;
using Scheduler = Domain.DataModels.Scheduler;

namespace GettingSettingsFromElastic.ExportToTree
{
    partial class SchedulerMethods
    {
        /// <summary>
        /// Column set that steers setTree through each column's colGuide array. Index 0 is compared
        /// with the branch prefix (SCH, FM or FL). Index 1 is compared with the assembly suffix.
        /// Index 2 is the property name looked up among tree-map values. When this field is null or
        /// empty, setTree skips both building and reuse and reads details from the global top node.
        /// </summary>
        public static cbXMLExport.UIColumn[] globalBGridColsetTree;
        /// <summary>
        /// Day zero for ConvertDateTimeToEpoch. It is a public static field that is not read-only,
        /// so assigning it elsewhere shifts every later result.
        /// </summary>
        public static DateTime CustomEpoch = new DateTime(1900, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
        public static int ConvertDateTimeToEpoch(DateTime time)
        {
            // Counts whole days from CustomEpoch. The int cast truncates toward zero, so a time
            // 10.9 days after the epoch gives 10, one 0.5 days before it gives 0, and earlier
            // times give negative numbers. DateTime subtraction ignores Kind, so a local time is
            // counted as if it were UTC.
            return (int)(time - CustomEpoch).TotalDays;
        }

        /// <summary>
        /// Starts from the eight fixed bags of the other overload and adds schedule-specific maps.
        /// One map with extSysTable ix_IndexType goes into the first bag whose srcTypeList contains
        /// ExternalTable, if there is one. A PRC bag built from the scheduler's post class names is
        /// then appended. curSchInfo must not be null, or reading its class names throws.
        /// </summary>
        public static XMLAllFieldMaps GetFieldMaps(string xmlAllFiledsConfig, Scheduler curSchInfo)
        {
            var fieldmaps = GetFieldMaps(xmlAllFiledsConfig);
            var ixFieldMaps = fieldmaps.fmBags.FirstOrDefault(b => b.srcTypeList.Contains("ExternalTable"));
            if (ixFieldMaps != null)
            {
                var fieldmap = new XMLFieldMap();
                fieldmap.extSysTable = "ix_IndexType";
                ixFieldMaps.fieldMap.Add(fieldmap);
            }

            // The PRC bag is built up front but joined to the result only when it ends up holding
            // at least one map.
            var PRCFMBagList = new List<XMLFieldMapBag>();
            var PRCFieldMapBag = new XMLFieldMapBag();
            PRCFieldMapBag.srcTypeList = "PRC";
            PRCFieldMapBag.fieldMap = new List<XMLFieldMap>();
            XMLFieldMap fieldMap = null;
            //PRC
            if (string.IsNullOrEmpty(curSchInfo.pr_IndxPostClassname) == false)
            {
                // Each non-empty class name becomes its own map, index-post first, so the bag
                // holds zero, one or two maps. Null and empty names are skipped alike.
                fieldMap = new XMLFieldMap {prcName = curSchInfo.pr_IndxPostClassname};
                PRCFieldMapBag.fieldMap.Add(fieldMap);
            }

            if (string.IsNullOrEmpty(curSchInfo.pr_JobPostClassname) == false)
            {
                fieldMap = new XMLFieldMap();
                fieldMap.prcName = curSchInfo.pr_JobPostClassname;
                PRCFieldMapBag.fieldMap.Add(fieldMap);
            }

            if (PRCFieldMapBag.fieldMap.Count > 0)
            {
                PRCFMBagList.Add(PRCFieldMapBag);
                // Concat builds a new list, so fmBags is replaced rather than edited, and the PRC
                // bag always comes last.
                fieldmaps.fmBags = fieldmaps.fmBags.Concat(PRCFMBagList).ToList();
            }

            return fieldmaps;
        }

        /// <summary>
        /// Returns a new object holding eight bags in a fixed order. Each bag names a source type
        /// and carries its field maps. Form entries use formFieldName/trueFieldName, the other bags
        /// use sysFieldName, and the notify and script maps also set tagAttribute.
        /// </summary>
        public static XMLAllFieldMaps GetFieldMaps(string xmlAllFiledsConfig)
        {
            var fieldMaps = new XMLAllFieldMaps();

            var fmBag1 = new XMLFieldMapBag();
            fmBag1.srcTypeList = "Form";
            fmBag1.fieldMap = new List<XMLFieldMap> //form
            {
                new XMLFieldMap {formFieldName = "formSelectTabNames", trueFieldName = "selectFormTab"},
                new XMLFieldMap {formFieldName = "formSelectFieldNames", trueFieldName = "selectFormField"},
                new XMLFieldMap {formFieldName = "formPairValues", trueFieldName = "formUpdateValue"},
                new XMLFieldMap {formFieldName = "Future1"},
                new XMLFieldMap {formFieldName = "Future2"},
                new XMLFieldMap {formFieldName = "Future3"}
            };

            var fmBag2 = new XMLFieldMapBag();
            fmBag2.srcTypeList = "FlowDefFile";
            fmBag2.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap {sysFieldName = "Id_Flow"}
            };

            var fmBag3 = new XMLFieldMapBag();
            fmBag3.srcTypeList = "NotifyConfigFile";
            fmBag3.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap
                {
                    sysFieldName = "NotifyMode",
                    trueFieldName = "notifyMode",
                    tagAttribute = "JobMonitoring"
                },
                new XMLFieldMap
                {
                    sysFieldName = "notifyTargets",
                    trueFieldName = "notifyTargets",
                    tagAttribute = "JobMonitoring"
                },
                new XMLFieldMap
                {
                    sysFieldName = "priority",
                    trueFieldName = "priority",
                    tagAttribute = "JobMonitoring"
                },
                new XMLFieldMap
                {
                    sysFieldName = "scenarios",
                    trueFieldName = "scenarios",
                    tagAttribute = "JobMonitoring"
                },
                new XMLFieldMap
                {
                    sysFieldName = "reportRecipients",
                    trueFieldName = "reportRecipients",
                    tagAttribute = "ReportNotify"
                }
            };

            var fmBag4 = new XMLFieldMapBag();
            fmBag4.srcTypeList = "JobTicketCfgFieldList";
            // The inner braces around some entries are only element-initializer grouping: each one
            // still calls Add once, for 28 maps in all.
            fmBag4.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap {sysFieldName = "Nf_InputField2"},
                {new XMLFieldMap {sysFieldName = "Nf_InputField3"}},
                new XMLFieldMap {sysFieldName = "Nf_InputField4"},
                {new XMLFieldMap {sysFieldName = "Nf_OutputField"}},
                new XMLFieldMap {sysFieldName = "UserDisplayName"},
                {new XMLFieldMap {sysFieldName = "Nf_GroupName"}},
                new XMLFieldMap {sysFieldName = "Nf_CostCenter"},
                {new XMLFieldMap {sysFieldName = "Nf_BPID"}},
                new XMLFieldMap {sysFieldName = "Nf_OverrideCheckExpectedWordFlag"},
                {new XMLFieldMap {sysFieldName = "Nf_OverrideCheckProcessResultFlag"}},
                new XMLFieldMap {sysFieldName = "Nf_OverrideMonitorBatJobFlag"},
                {new XMLFieldMap {sysFieldName = "Nf_UpgradeUserRoleExevarying"}},
                new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobExistBefore"},
                {new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobWaitSecondsBefore"}},
                new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobExistAfter"},
                {new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobWaitSecondsAfter"}},
                new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobExistFailed"},
                {new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobWaitSecondsFailed"}},
                new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobExistFailed"},
                {new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobWaitSecondsFailed"}},
                new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobExistKilled"},
                {new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobWaitSecondsKilled"}},
                new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobExistKilled"},
                {new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobWaitSecondsKilled"}},
                new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobExistSetup"},
                {new XMLFieldMap {sysFieldName = "Nf_PreRunScriptJobWaitSecondsSetup"}},
                new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobExistSetup"},
                {new XMLFieldMap {sysFieldName = "Nf_PostRunScriptJobWaitSecondsSetup"}}
            };

            var fmBag5 = new XMLFieldMapBag();
            fmBag5.srcTypeList = "JobDetailScriptFile";
            fmBag5.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap
                {
                    sysFieldName = "Nf_AgtScriptType",
                    trueFieldName = "nS_AgtScriptType",
                    tagAttribute = "customScript"
                },
                new XMLFieldMap
                {
                    sysFieldName = "Nf_AgtScriptDescription",
                    trueFieldName = "nS_AgtScriptDescription",
                    tagAttribute = "customScript"
                },
                new XMLFieldMap
                {
                    sysFieldName = "Nf_AgtScriptRunningParameterNames",
                    trueFieldName = "nS_AgtScriptRunningParameterNames",
                    tagAttribute = "customScript"
                },
                new XMLFieldMap
                {
                    sysFieldName = "Nf_AgtScriptRunningParameterValues",
                    trueFieldName = "nS_AgtScriptRunningParameterValues",
                    tagAttribute = "customScript"
                },
                new XMLFieldMap {sysFieldName = "Nf_AgtScriptMonitorTimeSec"},
                new XMLFieldMap {sysFieldName = "Nf_ScriptJobExistBefore"},
                {new XMLFieldMap {sysFieldName = "Nf_ScriptJobWaitSecondsBefore"}},
                new XMLFieldMap {sysFieldName = "Nf_ScriptJobExistAfter"},
                {new XMLFieldMap {sysFieldName = "Nf_ScriptJobWaitSecondsAfter"}}
            };

            var fmBag6 = new XMLFieldMapBag();
            fmBag6.srcTypeList = "parameters";
            fmBag6.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap {sysFieldName = "Input_FilePath1"},
                {new XMLFieldMap {sysFieldName = "Input_Filename1"}},
                new XMLFieldMap {sysFieldName = "SchInputPathType"},
                {new XMLFieldMap {sysFieldName = "SchInputValue"}}
            };

            var fmBag7 = new XMLFieldMapBag();
            fmBag7.srcTypeList = "controlparams";
            fmBag7.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap {sysFieldName = "Nf_BBSRerunCount"},
                new XMLFieldMap {sysFieldName = "Nf_BBSMaxConcurrentJobs"},
                new XMLFieldMap {sysFieldName = "Nf_ExpectedWords"},
                new XMLFieldMap {sysFieldName = "Nf_ProcessResult"},
                new XMLFieldMap {sysFieldName = "Nf_StartCondPredefined"}
            };

            var fmBag8 = new XMLFieldMapBag();
            fmBag8.srcTypeList = "filedsMap";
            fmBag8.fieldMap = new List<XMLFieldMap>
            {
                new XMLFieldMap {sysFieldName = "Note01"},
                {new XMLFieldMap {sysFieldName = "Note02"}},
                new XMLFieldMap {sysFieldName = "Note03"}
            };

            // This array order is the order callers see in fmBags.
            var fmBagList = new[] {fmBag1, fmBag2, fmBag3, fmBag4, fmBag5, fmBag6, fmBag7, fmBag8};
            fieldMaps.fmBags = fmBagList.ToList();

            return fieldMaps;
        }

        /// <summary>
        /// Returns 0 once the export has run. It returns 77777 when the tree has to be rebuilt but
        /// the job lacks a type, component type or assembly list. Any exception is rethrown as
        /// CbImportException built from the caught message alone. operation goes straight to
        /// CBXmlExport.
        /// </summary>
        public static int setTree(XMLAllFieldMaps allfm, cbXMLExport.XMLJobDetails extJD, string operation)
        {
            try
            {
                // The native key id, as text, is both the path key used to find the parent node
                // and the switch between tree work and the plain fallback below.
                var master = ServerParams.intNativeEasyFlowKeyID.ToString();
                // Set once the reuse path picks a column subset; it then suppresses the re-cache
                // block after the export.
                var processed = false;
                cbXMLExport.XMLJobDetails jd;
                if (!string.IsNullOrEmpty(master) && globalBGridColsetTree != null &&
                    globalBGridColsetTree.Length != 0)
                {
                    // In run book generation,all the job are pre-processed before
                    // calling exportUIconfigXML. All the jobs have the same structure now.
                    // Cached treenode collects can be reused to save time. 
                    if (cachedJD != null && extJD != null)
                    {
                        // An id list whose first element is not three characters long is replaced
                        // by the cached list, so the job takes the previous job's tree position.
                        // The assembly id also accepts six characters. An empty array throws on
                        // index 0.
                        if (extJD.Id_Type == null || extJD.Id_Type[0].Length != 3)
                            extJD.Id_Type = cachedJD.Id_Type;

                        if (extJD.Id_ComponentType == null || extJD.Id_ComponentType[0].Length != 3)
                            extJD.Id_ComponentType = cachedJD.Id_ComponentType;

                        if (extJD.Id_ComponentAssembly == null ||
                            (extJD.Id_ComponentAssembly[0].Length != 3 && extJD.Id_ComponentAssembly[0].Length != 6))
                            extJD.Id_ComponentAssembly = cachedJD.Id_ComponentAssembly;

                        // When the cached job has no scheduler id or carries the JOB_CMD input
                        // key, the cached details are re-rooted with fixup. The top node starts as
                        // the first value of the job's tree map, and each later matching key
                        // overrides it, so SCHEDULE_FLOW wins over SCHEDULED_JOB, FLOW and JOB. An
                        // empty job tree map makes ElementAt throw.
                        if (cachedJD.Id_Scheduler == null ||
                            cachedJD.forTreenodeMap1.ContainsKey("SchInputPathType_JOB_CMD"))
                        {
                            var topNode = extJD.forTreenodeMap1.Values.ElementAt(0);
                            if (cachedJD.forTreenodeMap1.ContainsKey("SchInputPathType_JOB_CMD"))
                                topNode = "JOB";

                            if (cachedJD.forTreenodeMap1.ContainsKey("SchInputPathType_FLOW_CMD"))
                                topNode = "FLOW";

                            if (cachedJD.forTreenodeMap1.ContainsKey("SchInputPathType_SCHEDULED_JOB"))
                                topNode = "SCHEDULED_JOB";

                            if (cachedJD.forTreenodeMap1.ContainsKey("SchInputPathType_SCHEDULE_FLOW"))
                                topNode = "SCHEDULE_FLOW";

                            cachedJD.fixup(topNode);
                        }

                        // Reuse requires the same first component type (culture-sensitive and
                        // case-sensitive) and the same first three assembly characters ignoring
                        // case. It also requires a loaded column set and a non-empty live node
                        // map. An assembly id shorter than three characters makes Substring throw.
                        if (cachedJD.Id_ComponentType[0].Equals(extJD.Id_ComponentType[0], StringComparison.CurrentCulture)
                            && cachedJD.Id_ComponentAssembly[0]
                                .Substring(0, 3).Equals(extJD.Id_ComponentAssembly[0]
                                    .Substring(0, 3), StringComparison.OrdinalIgnoreCase)
                            && globalBGridColsetTree != null
                            && globalBGridColsetTree.Length > 0
                            && globalTreenodeMap != null
                            && globalTreenodeMap.Count > 0)
                        {
                            cbXMLExport.UIColumn[] curBGridColsetTree = null;
                            cbXMLExport.UIColumn[] curBGridColset = null;
                            // key2 is the first tree-map key after its first underscore, so
                            // SchInputPathType_SCHEDULED_JOB gives SCHEDULED_JOB. With no
                            // underscore, IndexOf returns -1 and the whole key is kept.
                            var ix = extJD.forTreenodeMap1.Keys.First().IndexOf('_');
                            var key2 = extJD.forTreenodeMap1.Keys.First().Substring(ix + 1);
                            string nodeStr = null;
                            // The double negation reduces to SCH <= key2 <= SCO, so SCHEDULED_JOB
                            // selects SCH. Columns are then kept when colGuide[0] sorts from the
                            // prefix up to, but not including, the prefix plus P.
                            if (!(!(key2.CompareTo("SCH") >= 0) || !(key2.CompareTo("SCO") <= 0)))
                                nodeStr = "SCH";
                            else if (!(key2.CompareTo("FMO") < 0) || !(key2.CompareTo("FMZ") > 0))
                                nodeStr = "FM";
                            else if (key2.CompareTo("FLO") < 0 && key2.CompareTo("FLOQ") > 0)
                                nodeStr = "FL";
                            // With no prefix chosen, only columns whose colGuide[0] starts with
                            // none of SCH, FL or FM remain.
                            if (nodeStr != null)
                                curBGridColsetTree =
                                    globalBGridColsetTree.Where(r => r.colGuide[0].CompareTo(nodeStr) >= 0 &&
                                                                     r.colGuide[0].CompareTo(nodeStr + "P") < 0
                                    ).ToArray();
                            else
                                curBGridColsetTree = globalBGridColsetTree.Where(r => !r.colGuide[0].StartsWith("SCH") &&
                                                                                      !r.colGuide[0].StartsWith("FL") &&
                                                                                      !r.colGuide[0].StartsWith("FM")
                                    ).ToArray();

                            // key2 switches to the assembly suffix after its first underscore;
                            // with no underscore it keeps the tree-key suffix from above. For
                            // example, assembly X_FTZ1 gives FTZ1, which lies in FTZ..FUA and
                            // keeps columns whose colGuide[1] runs from FTZ up to but excluding
                            // FVA. A suffix from FUP up to but excluding FVA keeps FUP up to FVA.
                            var ix2 = extJD.Id_ComponentAssembly[0].IndexOf('_');
                            if (ix2 != -1) key2 = extJD.Id_ComponentAssembly[0].Substring(ix2 + 1);
                            if (!(!(key2.CompareTo("FTZ") >= 0) || !(key2.CompareTo("FUA") <= 0)))
                                curBGridColset = curBGridColsetTree.Where(r => r.colGuide[1].CompareTo("FTZ") >= 0 &&
                                                                               r.colGuide[1].CompareTo("FVA") < 0
                                ).ToArray();
                            else if (!(!(key2.CompareTo("FUP") >= 0) || key2.CompareTo("FVA") >= 0))
                                curBGridColset = curBGridColsetTree.Where(r => r.colGuide[1].CompareTo("FUP") >= 0 &&
                                                                               r.colGuide[1].CompareTo("FVA") < 0
                                ).ToArray();
                            else if (key2.CompareTo("FUP") < 0 && key2.CompareTo("LOAF") > 0)
                                curBGridColset = curBGridColsetTree.Where(r => r.colGuide[1].CompareTo("FUP") < 0 ||
                                                                               r.colGuide[1].CompareTo("FVA") >= 0
                                ).ToArray();

                            // If no range matched, curBGridColset stays null and nothing is marked
                            // processed.
                            if (curBGridColset != null)
                            {
                                // This is marked before the loop, so it holds even when no column
                                // ends up applied.
                                processed = true;
                                var propSet = new HashSet<string>(cachedJD.forTreenodeMap1.Values);
                                foreach (var col in curBGridColset)
                                {
                                    // Columns are walked in array order, and the first guide whose
                                    // third entry starts with A0 ends the walk, so no later column
                                    // is applied.
                                    if (col.colGuide.Length > 2 && col.colGuide[2].StartsWith("A0"))
                                        break;
                                    if (!propSet.Contains(col.colGuide[2]))
                                        continue;

                                    // Finds the first job tree-map key whose value in the cached
                                    // map equals the guide's property. Each job key tried must
                                    // also exist in the cached map, or the indexer throws. That
                                    // key's own value in the job map is the node path looked up
                                    // next.
                                    var ntreepath = extJD.forTreenodeMap1.Keys.First(p => col.colGuide[2].Equals(
                                        cachedJD.forTreenodeMap1[p]));
                                    ntreepath = extJD.forTreenodeMap1[ntreepath];
                                    cbXMLExport.UIControlElement ntn;
                                    if (globalTreenodeMap.TryGetValue(ntreepath, out ntn))
                                    {
                                        // Name and value are read from the cached details by
                                        // header text, not from the job. processGuideCols then
                                        // applies them to extJD together with the current count of
                                        // extended properties on the tree dataset.
                                        var name = cachedJD.fieldname(col.headerText);
                                        var value = cachedJD.fieldval(col.headerText);
                                        processGuideCols(extJD, col.colGuide, col.headerText, name, value,
                                            globalBGridDatasetTree.ExtendedProperties.Count);
                                    }
                                }
                            }
                        }
                    }

                    // If a copy of the tree is still cached, reuse it.
                    if (globalTreenodeMap == null || globalTreenodeMap.Count == 0
                        || forCacheTreenodeMap == null || forCacheTreenodeMap.Count == 0)
                    {
                        // Rebuild path: the local and cached details are both cleared first, so a
                        // 77777 return below leaves the cache empty.
                        jd = null;
                        cachedJD = null;
                        TreeNode gRootNode = null;

                        // The parent node is looked up under the global top node by the master key
                        // and kept across calls until a call ends with no details and clears it.
                        if (globalPTopNode == null)
                            globalPTopNode = globalCBXmlExport.GetTreeNode(globalTopNode.Nodes, treePathToString(""),
                                new[]
                                {
                                    master
                                });

                        if (globalPTopNode != null)
                        {
                            gRootNode = globalPTopNode;
                            if (gRootNode != null)
                                globalTreeModel = gRootNode.TreeView;
                            else
                                gRootNode = globalTreeModel.Nodes[0];
                        }

                        // Returns when there is no type, no component type or no assembly.
                        if (extJD.Id_Type == null
                                              || extJD.Id_ComponentType == null ||
                                              extJD.Id_ComponentAssembly == null)
                        {
                            // Returning here skips CBXmlExport and every later cache step.
                            return 77777;
                        }

                        // Each id list is handed to popoutStack on the shared pane stack before
                        // its nodes are inserted. The node returned by insertNodebyNo is fed into
                        // the next call, so types, component types, assemblies and then tree-map
                        // entries are threaded in that order.
                        stackHelper.popoutStack(globalTPaneStack, extJD.Id_Type);
                        foreach (var s in extJD.Id_Type)
                        {
                            gRootNode = SchedulerMethods.insertNodebyNo(gRootNode, s, null, true);
                            // The debug print reads the node tag as a string array. A tag of
                            // another type gives null, which string.Join rejects with
                            // ArgumentNullException.
                            if (ServerParams.debugMessageFlag)
                                printSnippet(
                                    // Sample the job to see if any debug message is coming
                                    "ExportUIconfigXML() After configuring treeproperty :" +
                                    string.Join("@", gRootNode.Tag as string[]));
                        }

                        stackHelper.popoutStack(globalTPaneStack, extJD.Id_ComponentType);
                        foreach (var componentType in extJD.Id_ComponentType)
                        {
                            gRootNode = SchedulerMethods.insertNodebyNo(gRootNode, componentType, null, true);
                            if (ServerParams.debugMessageFlag)
                                printSnippet( /* for debugging */
                                    "ExportUIconfigXML() After configuring treeproperty :" +
                                    string.Join("@", gRootNode.Tag as string[]));
                        }

                        stackHelper.popoutStack(globalTPaneStack, extJD.Id_ComponentAssembly);
                        foreach (var s in extJD.Id_ComponentAssembly)
                        {
                            gRootNode = SchedulerMethods.insertNodebyNo(gRootNode, s, null, true);
                            if (ServerParams.debugMessageFlag)
                                printSnippet(
                                    // Sample the job to see if any debug message is coming
                                    "ExportUIconfigXML() After configuring treeproperty :" +
                                    string.Join("@", gRootNode.Tag as string[]));
                        }
                        
                        if (extJD.forTreenodeMap1 != null && extJD.forTreenodeMap1.Count > 0)
                        {
                            // Tree-map values go to the property-type stack and keys to the
                            // property-value stack. Each entry is then inserted with its value as
                            // the node text and its key as the extra argument.
                            stackHelper.popoutStack(globalSubPropTypeStack, extJD.forTreenodeMap1.Values);
                            stackHelper.popoutStack(globalSubPropValueStack, extJD.forTreenodeMap1.Keys);
                            foreach (var entry in extJD.forTreenodeMap1)
                            {
                                gRootNode = SchedulerMethods.insertNodebyNo(gRootNode, entry.Value, entry.Key, true);
                            }
                        }

                        // A top node still missing at this point is created around the tree
                        // model's node collection.
                        if (globalPTopNode == null)
                        {
                            globalPTopNode = new cbXMLExport.UIControlElement {childNodes = globalTreeModel.Nodes};
                        }

                        // The new branch is attached under the top node unless insertion ended on
                        // the global top node itself. The details to cache are then read from that
                        // branch.
                        if (gRootNode != globalTopNode)
                            globalPTopNode.AddChild(gRootNode);
                        jd = getForCacheJD(gRootNode);
                    }
                    else
                    {
                        // a copy of the tree from the previous generation is still cached
                        if (forCacheTreenodeMap != null)
                            foreach (var key in forCacheTreenodeMap.Keys)
                            {
                                /* recover snapshot */
                                cbXMLExport.UIControlElement value;
                                // Cached path: each cached key whose live node holds job details
                                // and has a snapshot gets its tag set back to that snapshot,
                                // before forCacheJD is reused.
                                if (globalTreenodeMap.TryGetValue(key, out value) && value.Tag is cbXMLExport.XMLJobDetails &&
                                    globalSnapshotMap != null &&
                                    globalSnapshotMap.ContainsKey(key))
                                    value.Tag = globalSnapshotMap[key];
                            }
                        jd = forCacheJD;
                    }
                }
                else
                {
                    // Without a master key or column set, no tree work happens and the details are
                    // read straight from the global top node.
                    jd = getForCacheJD(globalTopNode);
                }

                // globalFieldsConfigFile provides the contents of xml configuration file which defines
                // what tag to configure how exported XML file looks like.
                globalCBXmlExport.CBXmlExport(globalFieldsConfigFile, extJD, operation, globalTreenodeMap,
                    globalTPaneStack, globalPTopNode);
                // Runs only when the reuse path was not taken, and the new details become the
                // cache. If their type, component type and assembly lists equal the job's element
                // for element, each guide column is applied when its property is in the cached
                // tree map and is not flagged by isUnexpectedProp. forCacheTreenodeMap must be set
                // by then.
                if (jd != null && !processed)
                {
                    cachedJD = jd;
                    // If the target jd tree is the same as the one in the cache, reuse
                    if (cachedJD.Id_Type.SequenceEqual(extJD.Id_Type) &&
                        cachedJD.Id_ComponentType.SequenceEqual(extJD.Id_ComponentType) &&
                        cachedJD.Id_ComponentAssembly.SequenceEqual(extJD.Id_ComponentAssembly))
                    {
                        var counter = 0;
                        var forCacheSet = new HashSet<string>(forCacheTreenodeMap.Values);
                        foreach (var guideCol in globalBGridColsetTree)
                        {
                            if (forCacheSet.Contains(guideCol.colGuide[2]) &&
                                !ExportBaggerStatus.isUnexpectedProp(guideCol.colGuide[2]))
                            {
                                string ntreepath;
                                // Unlike the reuse path, this takes the last key whose value
                                // matches and reads the node path from the cached map. A path with
                                // no live node skips the column.
                                var plast = forCacheTreenodeMap.Keys.Last(p =>
                                    guideCol.colGuide[2].Equals(forCacheTreenodeMap[p]));
                                cbXMLExport.UIControlElement ntn;
                                forCacheTreenodeMap.TryGetValue(plast, out ntreepath);
                                if (globalTreenodeMap.TryGetValue(ntreepath, out ntn))
                                {
                                    var name = jd.fieldname(guideCol.headerText);
                                    var value = jd.fieldval(guideCol.headerText);
                                    processGuideCols(extJD, guideCol.colGuide, guideCol.headerText, name, value,
                                        globalBGridDatasetTree.ExtendedProperties.Count);

                                    ++counter;
                                }
                            }
                        }
                    }
                }
                else if (jd == null)
                {
                    // Clearing the top node makes the next rebuild look it up again by the master
                    // key.
                    cachedJD = null;
                    // showing nothing at the tree. generate on the fly
                    globalPTopNode = null;
                }
            }
            catch (Exception ex)
            {
                throw new cbXMLExport.CbImportException(false, ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Acts only when name contains extfilename (case-sensitive); otherwise the row is
        /// untouched. The directory template written to the row is chosen by whether the file part
        /// contains MID or TRAD.
        /// </summary>
        internal static void ModifyExtFlowFilename(XMLFlowRuleBags flowRuleBagsAll, DataRow row, string name, string value)
        {
            if(name.Contains("extfilename"))
            {
                // Keeps the text after the last slash, or the whole value when there is none, so
                // a/b/MID01.dat gives MID01.dat. A null value throws.
                var filename = value.Substring(value.LastIndexOf('/') + 1);
              
                string fileDirectory;

                if (filename.Contains("MID"))
                {
                    fileDirectory = "D:\\MIMEVANTestFileLocation\\Clearing\\input\\YYYY\\MM\\DD\\";
                }
                else if (filename.Contains("TRAD"))
                {
                    fileDirectory = "D:\\MIMEVANTestFileLocation\\Clearing\\input\\YYYY\\MM\\DD\\";
                }
                else
                {
                    fileDirectory = "D:\\MIMEVANTestFileLocation\\Clearing\\input\\YYYY\\MM\\DD\\";
                }
                
                // Fields are set by position, so the row needs at least two columns; the first
                // gets the name and the second the directory.
                row.SetField(0,name);
                row.SetField(1,fileDirectory);

            }
        }
    }
}
