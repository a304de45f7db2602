/*
 * Resolves icon set settings from a rule's extended (x14) icon set and its main icon set, and
 * fills a condition's icon criteria. Each nullable setting is taken from the x14 set, then from
 * the main set, then from the Default constant; Custom is the exception, which only the x14 set
 * can turn on. Criteria come from the x14 set's list, paired by position with the rule's values,
 * and placeholders are generated when that list is empty and not custom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class IconSetWrapper
    {
        public const ST_IconSetType DefaultType = ST_IconSetType._3TrafficLights1;
        public const bool DefaultShowValue = true;
        public const bool DefaultPercentile = true;
        public const bool DefaultReverse = false;
        public const bool DefaultCustom = false;

        private List<IconCriterionWrapper> _criteria;

        public ST_IconSetType? Type
        {
            get;
            set;
        }

        public bool? Percentile
        {
            get;
            set;
        }

        public bool? Reverse
        {
            get;
            set;
        }

        public bool? ShowValue
        {
            get;
            set;
        }

        public bool? Custom
        {
            get;
            set;
        }

        /// <summary>
        /// The list is created on first read, so callers never get null and can add to it directly.
        /// </summary>
        public List<IconCriterionWrapper> Criteria
        {
            get
            {
                if (this._criteria == null)
                {
                    this._criteria = new List<IconCriterionWrapper>();
                }

                return this._criteria;
            }
        }

        public static IconSetWrapper Resolve(CfRuleInfo rule)
        {
            IconSetWrapper x14 = (rule.X14Rule != null) ? rule.X14Rule.IconSet :
                (rule.IsX14 ? rule.IconSet : null);

            IconSetWrapper x = rule.IconSet;
            IconSetWrapper result = new IconSetWrapper();

            if (x14 != null && x14.Type.HasValue)
                result.Type = x14.Type.Value;
            else if (x != null && x.Type.HasValue)
                result.Type = x.Type.Value;
            else
                result.Type = DefaultType;

            if (x14 != null && x14.Percentile.HasValue)
                result.Percentile = x14.Percentile.Value;
            else if (x != null && x.Percentile.HasValue)
                result.Percentile = x.Percentile.Value;
            else
                result.Percentile = DefaultPercentile;

            if (x14 != null && x14.Reverse.HasValue)
                result.Reverse = x14.Reverse.Value;
            else if (x != null && x.Reverse.HasValue)
                result.Reverse = x.Reverse.Value;
            else
                result.Reverse = DefaultReverse;

            if (x14 != null && x14.ShowValue.HasValue)
                result.ShowValue = x14.ShowValue.Value;
            else if (x != null && x.ShowValue.HasValue)
                result.ShowValue = x.ShowValue.Value;
            else
                result.ShowValue = DefaultShowValue;

            // True only when the x14 set explicitly holds true; the main set's Custom is never
            // read, and an unset value resolves to false.
            result.Custom = (x14 != null && x14.Custom == true);

            return result;
        }

        /// <summary>
        /// Call this on a resolved wrapper, because generated criteria take this.Type.Value, which
        /// throws when Type is null.
        /// </summary>
        public void ResolveIconCriteriaCollection(CfRuleInfo rule, IconSetConditionalFormat condition)
        {
            CfRuleInfo x14 = (rule.X14Rule != null) ? rule.X14Rule :
                (rule.IsX14 ? rule : null);

            if (x14 != null)
            {
                // When x14 is the rule itself, this is rule.IconSet's own list, so any
                // placeholders added below stay in that set.
                int ct = x14.IconSet.Criteria.Count;
                int n = rule.Values.Count;

                // if no icon criterion collection exists - need to generate default data. in case the value is custom, the values are taken from 
                // main rule, otherwise they are generated according to ST_IconSetType

                if (ct == 0 && x14.IconSet.Custom.Value == false)
                {
                    // Reached only when the x14 set has no criteria and its Custom holds false; an
                    // unset Custom throws in the test above. One placeholder is made for each
                    // threshold of the condition's icon set.
                    int threshCount = IconCriterion.GetThresholdCount(condition.IconSet);

                    for (int i = 0; i < threshCount; i++)
                    {
                        IconCriterionWrapper iw = new IconCriterionWrapper();
                        iw.IconSet = this.Type.Value;
                        // Ids run from 0 to threshCount - 1, matching the index the loop below
                        // uses.
                        iw.Id = i;
                        IconCriterionWrapper icw = iw;
                        x14.IconSet.Criteria.Add(icw);
                    }
                }

                // Loops over rule.Values, so condition.IconCriteria and x14.IconSet.Criteria must
                // each hold at least that many items or indexing throws.
                for (int i = 0; i < n; i++)
                {
                    IconCriterionExtensions.InitializeFrom(condition.IconCriteria[i], x14.IconSet.Criteria[i], rule.Values[i]);
                }

                // Returning here keeps the x14 path from also running the value-only
                // initialization below.
                return;
            }

            // With no x14 rule, the criteria are built from the rule's values alone, and the
            // condition's worksheet is passed along.
            IconSetCriterionCollectionExtensions.InitializeFromWrapper(condition.IconCriteria, rule.Values, condition.Worksheet);
        }
    }
}
