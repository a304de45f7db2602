using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Stores the validation data.
    /// </summary>
    internal class ComboChartGroupValidationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboChartGroupValidationResult"/> class.
        /// </summary>
        public ComboChartGroupValidationResult()
        {
            // The list starts empty, so a fresh result reports IsValid false until at least one
            // axis group is added.
            this.SeriesAxisGroups = new List<SeriesAxisGroup>();
        }

        /// <summary>
        /// Gets SeriesChartTypeGroup's as separated by axis
        /// </summary>
        public List<SeriesAxisGroup> SeriesAxisGroups { get; private set; }

        /// <summary>
        /// Gets a value indicating if the data represented is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Valid means one or two axis groups. Zero groups (null or empty input) and three
                // or more groups (more than primary plus secondary) are both rejected.
                return this.SeriesAxisGroups.Count > 0 && this.SeriesAxisGroups.Count <= ComboChartGroupValidator.MAX_AXES;
            }
        }

        /// <summary>
        /// Gets or sets the normalized secondary series mapped to their axis group.
        /// </summary>

        public Charts.ChartType[] Normalized { get; set; }

        #region FlattenGroups
        /// <summary>
        /// The result lists chart types in group order, not in the order of checkAgainst. The copy
        /// in unprocessed is marked off per match but is never returned, so checkAgainst is left
        /// unchanged.
        /// </summary>
        private Infragistics.Documents.Excel.Charts.ChartType[] FlattenGroups(Infragistics.Documents.Excel.Charts.ChartType[] checkAgainst)
        {
            Infragistics.Documents.Excel.Charts.ChartType[] unprocessed = new Charts.ChartType[checkAgainst.Length];
            checkAgainst.CopyTo(unprocessed, 0);
            List<Infragistics.Documents.Excel.Charts.ChartType> list = new List<Charts.ChartType>();
            foreach (SeriesAxisGroup groups in this.SeriesAxisGroups)
            {
                foreach (Charts.ChartType chartType in groups)
                {
                    list.Add(chartType);
                    for (int i = 0; i < unprocessed.Length; i++)
                    {
                        if (unprocessed[i] == chartType)
                        {
                            // Only the first matching slot is cleared, so duplicate chart types
                            // are consumed one per group entry.
                            unprocessed[i] = Charts.ChartType.Unknown;
                            break;
                        }
                    }
                }
            }

            return list.ToArray();
        } 
        #endregion FlattenGroups

        #region GetAxisGroups
        public Charts.AxisGroup[] GetAxisGroups(Infragistics.Documents.Excel.Charts.ChartType[] chartTypes)
        {
            Charts.ChartType[] seriesChartTypes = FlattenGroups(chartTypes);

            // This is sized to the input length and its entries follow the order of chartTypes.
            List<Charts.AxisGroup> result = new List<Charts.AxisGroup>(chartTypes.Length);
            List<Charts.ChartType> pendingTypes = new List<Charts.ChartType>();
            List<Charts.AxisGroup> pendingGroups = new List<Charts.AxisGroup>();

            for (int i = 0; i < SeriesAxisGroups.Count; i++)
            {
                // The first group is always the primary axis. Every later group maps to secondary,
                // so this is only meaningful while IsValid caps the count at two.
                Charts.AxisGroup group = i == 0 ? Charts.AxisGroup.Primary : Charts.AxisGroup.Secondary;
                SeriesAxisGroup axisGroup = SeriesAxisGroups[i];
                foreach (Charts.ChartType chartType in axisGroup)
                {
                    pendingTypes.Add(chartType);
                    pendingGroups.Add(group);
                }
            }

            foreach (Charts.ChartType chartType in chartTypes)
            {
                int index = pendingTypes.IndexOf(chartType);
                if (index < 0)
                {
                    result.Add(Charts.AxisGroup.Primary);
                    continue;
                }

                result.Add(pendingGroups[index]);
                pendingTypes.RemoveAt(index);
                pendingGroups.RemoveAt(index);
            }
            return result.ToArray();
        }
        #endregion GetAxisGroups
    }
}
