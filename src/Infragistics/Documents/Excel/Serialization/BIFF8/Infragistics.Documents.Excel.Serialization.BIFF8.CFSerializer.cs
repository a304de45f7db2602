/*
 * Groups a worksheet's conditional formats by the cell regions they cover. Each distinct set of
 * regions gets one CONDFMTSerializer holding its conditions, rule count, sequential id and
 * bounding range. Create returns null for a missing worksheet or an empty collection. Otherwise it
 * runs Initialize before returning, so CondFmts is already filled when a caller sees the instance.
 */
using System.Collections;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.ConditionalFormatting;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    internal class CFSerializer
    {
        private List<CONDFMTSerializer> _CONDFMTs;

        private CFSerializer(Worksheet ws)
        {
            this.Worksheet = ws;
        }

        public static CFSerializer Create(Worksheet ws)
        {
            // Callers must handle a null result, since no serializer is built when there is
            // nothing to write.
            if (ws == null || ws.ConditionalFormats.Count == 0)
                return null;

            CFSerializer serializer = new CFSerializer(ws);
            serializer.Initialize(ws.ConditionalFormats);
            return serializer;
        }

        public Worksheet Worksheet { get; private set; }

        private void Initialize(ConditionalFormatCollection collection)
        {
            Dictionary<string, CONDFMTSerializer> map = new Dictionary<string, CONDFMTSerializer>();

            // 1) Split 
            foreach (ConditionBase condition in collection)
            {
                // The A1 text of the regions is the grouping key, so two conditions share a group
                // only when this text matches exactly.
                string rgString = condition.RegionsToString(CellReferenceMode.A1, false);
                CONDFMTSerializer serializer = null;

                // 1) Per range address
                if (!map.TryGetValue(rgString, out serializer))
                {
                    serializer = new CONDFMTSerializer();
                    // Ids start at 1 and follow the order in which new region strings first
                    // appear: the first distinct key gets 1, the second 2.
                    serializer.Id = map.Count + 1;
                    serializer.Regions = condition.Regions;
                    serializer.BoundingRange = serializer.UnionAllRegions();
                    map.Add(rgString, serializer);
                }

                // 2) Add condition
                serializer.Conditions.Add(condition);
                // Kept equal to the conditions added so far, so after the loop it matches the
                // group's final size.
                serializer.RuleCount = serializer.Conditions.Count;
            }

            this._CONDFMTs = new List<CONDFMTSerializer>(map.Count);

            foreach (CONDFMTSerializer serializer in map.Values)
                _CONDFMTs.Add(serializer);
        }

        public IList<CONDFMTSerializer> CondFmts
        {
            get
            {
                return this._CONDFMTs;
            }
        }
    }
}
