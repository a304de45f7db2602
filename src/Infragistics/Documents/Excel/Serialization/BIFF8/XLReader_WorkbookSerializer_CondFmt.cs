/*
 * Data holders for parsed conditional-format blocks and their rules. CondFmtBase carries the
 * shared block fields: rule count, Id, bounding range and regions. CONDFMTSerializer adds a list
 * of conditions and can merge its regions into one, while CondFmtWrapper adds its rule entries
 * (CfWrapper) and an optional extension (CfExWrapper) that links back to its owning block. Each
 * rule holds CfCommonProps plus optional parts for templates, color scales, data bars, icon sets
 * and rank filters. Thresholds for these parts are expressed as CfVo objects.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization.BIFF8;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    /// <summary>
    /// Used to contain info about a single CF012, which will 
    /// be followed by 1 or more CF and then possibly a CFEX12
    /// </summary>
    internal class CondFmtBase
    {
        public int RuleCount { get; set; }
        public bool ToughRecalc { get; set; }
        public int Id { get; set; }
        public WorksheetRegion BoundingRange { get; set; }
        public IList<WorksheetRegion> Regions { get; set; }

        /// <summary>
        /// Formats the block as "ID=n (regions)", using the first region's worksheet to render the
        /// whole list. With no regions it falls back to the default object string. Regions must not
        /// be null.
        /// </summary>
        public override string ToString()
        {
            if (this.Regions.Count == 0)
                return base.ToString();

            Worksheet worksheet = this.Regions[0].Worksheet;
            string regions = ConditionBase.RegionsToStringHelper(worksheet, this.Regions);

            return string.Format("ID={0} ({1})", this.Id, regions);
        }
    }

    internal class CONDFMTSerializer : CondFmtBase
    {
        public CONDFMTSerializer()
        {
            this.Conditions = new List<ConditionBase>();
        }

        public IList<ConditionBase> Conditions { get; private set; }

        /// <summary>
        /// Folds the regions pairwise through WorksheetRegion.Union, left to right; for example,
        /// regions A, B, C give Union(Union(A, B), C). The list needs at least one region, because
        /// an empty list fails at Regions[0].
        /// </summary>
        public WorksheetRegion UnionAllRegions()
        {
            // A single region is returned as the same instance rather than as a Union result.
            if (this.Regions.Count == 1)
                return this.Regions[0];

            WorksheetRegion region = this.Regions[0];
            for (int i = 1; i < this.Regions.Count; ++i)
            {
                WorksheetRegion r = this.Regions[i];
                region = WorksheetRegion.Union(region, r);
            }

            return region;
        }
    }

    /// <summary>
    /// This class wraps a CF12 to give it a somewhat structured 
    /// representation.
    /// </summary>
    internal class CondFmtWrapper : CondFmtBase
    {
        public CondFmtWrapper()
        {
            this.Cfs = new List<CfWrapper>();
        }

        #region Public Properties
        /// <summary>
        /// Rule entries of this block; the constructor creates the list empty, so callers can add
        /// to it without a null check.
        /// </summary>
        public IList<CfWrapper> Cfs { get; private set; }

        public CfExWrapper CfEx { get; set; }

        public bool IsV12 { get; set; }
        #endregion  // Public Properties
    }

    internal class CfWrapper
    {
        #region Ctor
        /// <summary>
        /// CommonProps is the one part created here, so callers may set its fields directly.
        /// </summary>
        internal CfWrapper()
        {
            this.CommonProps = new CfCommonProps();
            // Keep everything else lazy. We don't want to allocate these unless we have to.
        }
        #endregion // Ctor

        public CfCommonProps CommonProps { get; set; }
        public CfTemplateParams TemplateParams { get; set; } // May be null
        public CfType Type { get; set; }
        public CfOperator Operator { get; set; }
        public WorksheetCellFormatData Dxf { get; set; } // formatting directives may be null
        public Formula Formula { get; set; } // 0 or 1 formula in the record may be null
        public Formula Formula1 { get; set; } // some CFs contain 2 formulas may be null
        public Formula Formula2 { get; set; } // some CFs contain 2 formulas may be null
        public CfExWrapper CfEx { get; set; } // May be null
        public CfExNonCf12Wrapper NonCf12 { get; set; } // May be null
        public CfColorScale ColorScale { get; set; } // May be null
        public CFExFilterParams Rank { get; set; } // May be null, indicates rank filter parameters
        public CfDataBar DataBar { get; set; } // May be null
        public CfIconSet IconSet { get; set; } // May be null

        public void AssignPendingCfEx(CfExWrapper cfEx)
        {
            int indexOfCfEx = cfEx.CondFmt.Cfs.IndexOf(this);
        }
    }

    /// <summary>
    /// Extension data for a conditional-format block. CondFmt links back to the owning
    /// CondFmtWrapper, which can also reference this object through its own CfEx property.
    /// </summary>
    internal class CfExWrapper
    {
        public ushort RecordTypeId { get; set; }
        public bool IsCellRange { get; set; }
        public bool Alert { get; set; }
        public WorksheetRegion Range { get; set; }
        public CondFmtWrapper CondFmt { get; set; }
        public CfExNonCf12Wrapper NonCf12 { get; set; } 
    }

    /// <summary>
    /// Per-rule settings carried by an extension. Like CfWrapper, it creates CommonProps in the
    /// constructor and leaves TemplateParams and Format null until they are set.
    /// </summary>
    internal class CfExNonCf12Wrapper
    {
        #region Ctor
        internal CfExNonCf12Wrapper()
        {
            this.CommonProps = new CfCommonProps();
        }
        #endregion // Ctor

        #region Properties
        public CfCommonProps CommonProps { get; set; }
        public CfTemplateParams TemplateParams { get; set; }
        public int CfIndex { get; set; }
        public CfOperator Operator { get; set; }
        public WorksheetCellFormatData Format { get; set; }
        #endregion //Properties
    }

    /// <summary>
    /// Groups the template-specific parameter sets. The four properties are independent, and
    /// nothing here limits how many of them are filled.
    /// </summary>
    internal class CfTemplateParams
    {
        public CFExFilterParams RankParams { get; set; } // May be null
        public CFExTextTemplateParams TextParams { get; set; } // May be null
        public CFExDateTemplateParams DateParams { get; set; } // May be null
        public CFExAveragesTemplateParams AverageParams { get; set; } // May be null
    }

    /// <summary>
    /// Settings shared by CfWrapper and CfExNonCf12Wrapper. Template is nullable, so null means no
    /// template was assigned.
    /// </summary>
    internal class CfCommonProps
    {
        public bool Active { get; set; }
        public ushort Priority { get; set; }
        public bool StopIfTrue { get; set; }
        public CfTemplate? Template { get; set; }
    }

    /// <summary>
    /// Rank filter settings, referenced both by CfWrapper.Rank and by CfTemplateParams.RankParams.
    /// </summary>
    internal class CFExFilterParams
    {
        #region Properties
        public bool Top { get; set; }
        public bool Percent { get; set; }
        public int Rank { get; set; }
        #endregion //Properties
    }

    internal class CFExTextTemplateParams
    {
        public CfTextOperator TextOperator { get; set; }
    }

    internal class CFExDateTemplateParams
    {
        public CfDateOperator DateOperator { get; set; }
    }

    internal class CFExAveragesTemplateParams
    {
        public ushort NumericStandardDeviation { get; set; }
    }

    /// <summary>
    /// Pairs a ValueType with both a Formula and a numeric Value; nothing here enforces which of
    /// the two is filled for a given type.
    /// </summary>
    internal class CfVo // Conditional Formatting Value Object
    {
        #region Properties
        public CfValueType ValueType { get; set; }
        public Formula Formula { get; set; }
        public double Value { get; set; }
        #endregion //Properties
    }

    internal class CfColorScale
    {
        #region Properties
        /// <summary>
        /// Values and Colors are separate arrays, and nothing here checks that their lengths match.
        /// </summary>
        public CfVo[] Values { get; set; }
        public WorkbookColorInfo[] Colors { get; set; }
        #endregion //Properties
    }

    internal class CfDataBar
    {
        #region Properties
        public bool RightToLeft { get; set; }
        public bool ShowBarOnly { get; set; }
        public byte PercentMin { get; set; }
        public byte PercentMax { get; set; }
        public WorkbookColorInfo FillColor { get; set; }
        public CfVo MinPoint { get; set; }
        public CfVo MaxPoint { get; set; }
        #endregion //Properties
    }

    internal class CfIconSet
    {
        #region Properties
        /// <summary>
        /// IconCount is stored apart from Criteria, and nothing here checks that Criteria.Length
        /// equals it.
        /// </summary>
        public byte IconCount { get; set; }
        public IconSet IconSet { get; set; }
        public bool ShowIconOnly { get; set; }
        public bool Reverse { get; set; }
        public CfIconCriterion[] Criteria { get; set; }
        #endregion //Properties
    }

    /// <summary>
    /// One icon-set threshold: a CfVo plus a flag for whether the threshold value itself is
    /// included.
    /// </summary>
    internal class CfIconCriterion
    {
        public CfVo Value { get; set; }
        public bool ThresholdInclusive { get; set; }
    }
}
