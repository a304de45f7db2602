/*
 * Carries the criteria for selecting job objects: WHERE fragments for object class, object data
 * and process data, a name list, a row limit, the name of the process-state column, the selected
 * object groups and several dis* filter strings. The constructor stores every argument, takes a
 * read-only snapshot of the groups, marks the data scheme as changed and logs each value at debug
 * level. The group lists used in SQL and in logs are built from that snapshot the first time they
 * are read, then cached. After construction only WhereObjectDataSQL, DataSchemeChanged,
 * ObjInVisibleColList and the dis* strings can change.
 */
using NLog;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer.ObjectGrouping;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectsFilter_cls
    {
        private static Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        public ObjectsFilter_cls(
            string WhereObjectClassSQL_p,
            string WhereIrObjectNameList_p,
            string WhereObjectDataSQL_p,
            string WhereProcessDataSQL_p,
            int selectTopN_p,
            string processProcStateCol_p,
            IEnumerable<ObjectGroup> objectGroupsSelected_p,
            string disIncludeFulltext_p,
            string disExcludeFulltext_p,
            string disIncludeLike_p,
            string disExcludeLike_p,
            string disType_p
            )
        {
            WhereObjectClassSQL_lp = WhereObjectClassSQL_p;
            WhereIrObjectNameList_lp = WhereIrObjectNameList_p;
            WhereObjectDataSQL_lp = WhereObjectDataSQL_p;
            WhereProcessDataSQL_lp = WhereProcessDataSQL_p;
            SelectTop_lp = selectTopN_p;
            ProcessProcStateCol_lp = processProcStateCol_p;
            // A null sequence becomes an empty list; otherwise ToList copies it, so later changes
            // to the caller's sequence never reach this filter or its cached lists.
            ObjectGroupsSelected_lp =
                (objectGroupsSelected_p == null) ?
                new List<ObjectGroup>().AsReadOnly() :
                objectGroupsSelected_p.ToList().AsReadOnly();
            disIncludeFulltext = disIncludeFulltext_p;
            disExcludeFulltext = disExcludeFulltext_p;
            disIncludeLike = disIncludeLike_p;
            disExcludeLike = disExcludeLike_p;
            disType = disType_p;

            // A new filter always starts with DataSchemeChanged true; callers can clear it through
            // the setter.
            DataSchemeChanged = true;
            ObjInVisibleColList = "";

            Debug_NLog.Debug("WhereObjectClassSQL..: {0}", WhereObjectClassSQL_lp);
            Debug_NLog.Debug("WhereIrObjectNameList: {0}", WhereIrObjectNameList_lp);
            Debug_NLog.Debug("WhereObjectDataSQL...: {0}", WhereObjectDataSQL_lp);
            Debug_NLog.Debug("WhereProcessDataSQL..: {0}", WhereProcessDataSQL_lp);
            Debug_NLog.Debug("SelectTop............: {0}", SelectTop_lp);
            Debug_NLog.Debug("ProcessProcStateCol..: {0}", ProcessProcStateCol_lp);
            Debug_NLog.Debug("DataSchemeChanged....: {0}", DataSchemeChanged);
            // Reading this property here builds the key list during construction and caches it.
            Debug_NLog.Debug("ObjectGroupsSelected.: {0}", ObjectGroupsSelected_KeyList);
            Debug_NLog.Debug("disIncludeFulltext...: {0}", disIncludeFulltext);
            Debug_NLog.Debug("disExcludeFullText...: {0}", disExcludeFulltext);
            Debug_NLog.Debug("disIncludeLike.......: {0}", disIncludeLike);
            Debug_NLog.Debug("disExcludeLike.......: {0}", disExcludeLike);
            Debug_NLog.Debug("disType..............: {0}", disType);
        }

        public bool DataSchemeChanged { get; set; }

        // DataFilter to Get Data
        public string WhereObjectClassSQL{ get { return WhereObjectClassSQL_lp; } }
        public string WhereIrObjectNameList { get { return WhereIrObjectNameList_lp; } }
        /// <summary>
        /// This is the only WHERE fragment with a setter; the others are fixed at construction.
        /// </summary>
        public string WhereObjectDataSQL { get { return WhereObjectDataSQL_lp; } set { WhereObjectDataSQL_lp = value; } }
        public string WhereProcessDataSQL { get { return WhereProcessDataSQL_lp; } }
        public int SelectTop { get { return SelectTop_lp; } }
        public string ProcessProcStateCol { get { return ProcessProcStateCol_lp; } }

        public ReadOnlyCollection<ObjectGroup> ObjectGroupsSelected { get { return ObjectGroupsSelected_lp; } }
        /// <summary>
        /// Wraps each group Id in single quotes and joins them with commas: groups with Ids A and B
        /// give 'A','B', and no groups give an empty string. The result is built once and cached,
        /// which stays correct because only the constructor sets the group list.
        /// </summary>
        public string ObjectGroupsSelected_SqlGuidList
        {
            get
            {
                if (objectGroupsSelected_SqlGuidList_lp == null)
                {
                    objectGroupsSelected_SqlGuidList_lp =
                        string.Join(",",
                        ObjectGroupsSelected.Select(g => string.Format("'{0}'", g.Id)).ToArray());
                }
                return objectGroupsSelected_SqlGuidList_lp;
            }
        }
        /// <summary>
        /// Joins the group keys with commas and no quotes, built once and cached like the Id list.
        /// </summary>
        public string ObjectGroupsSelected_KeyList
        {
            get
            {
                if (objectGroupsSelected_KeyList_lp == null)
                {
                    objectGroupsSelected_KeyList_lp =
                        string.Join(",",
                        ObjectGroupsSelected.Select(g => g.Key).ToArray());
                }
                return objectGroupsSelected_KeyList_lp;
            }
        }
        private readonly string WhereObjectClassSQL_lp;
        private readonly string WhereIrObjectNameList_lp;
        private string WhereObjectDataSQL_lp;
        private readonly string WhereProcessDataSQL_lp;
        private readonly int SelectTop_lp;
        private readonly string ProcessProcStateCol_lp;
        private ReadOnlyCollection<ObjectGroup> ObjectGroupsSelected_lp;
        private string objectGroupsSelected_SqlGuidList_lp = null;
        private string objectGroupsSelected_KeyList_lp = null;

        /// <summary>
        /// The constructor sets this to an empty string.
        /// </summary>
        public string ObjInVisibleColList { get; set; }

        public string disType { get; set; }
        public string disIncludeFulltext { get; set; }
        public string disExcludeFulltext { get; set; }
        public string disIncludeLike { get; set; }
        public string disExcludeLike { get; set; }
    }
}
