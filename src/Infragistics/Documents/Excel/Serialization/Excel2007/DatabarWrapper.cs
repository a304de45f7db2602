/*
 * Merges a conditional-format rule's data bar settings from two sources into one new wrapper: the
 * main rule's bar and its extended (x14) bar. Resolve takes each setting from the x14 bar first,
 * then from the main bar, and then from the matching Default constant. Bar lengths follow their
 * own rule, choosing between the 10/90 and 0/100 default pairs. The fill color can also fall back
 * to the rule's first listed color.
 */
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class DatabarWrapper
    {
        /// <summary>
        /// Default bar lengths for the main rule. Resolve uses the X14 pair, 0 and 100, instead
        /// only when the x14 bar holds exactly that pair.
        /// </summary>
        public const int DefaultMinLength = 10;
        public const int DefaultMaxLength = 90;
        public const int DefaultMinLengthX14 = 0;
        public const int DefaultMaxLengthX14 = 100;
        public const bool DefaultShowValue = true;
        public const bool DefaultHasBorder = false;
        public const bool DefaultHasGradient = true;
        public const ST_DataBarDirection DefaultDirection = ST_DataBarDirection.context;
        public const bool DefaultNegativeBarColorSameAsPositive = false;
        public const bool DefaultNegativeBarBorderColorSameAsPositive = true;
        public const ST_DataBarAxisPosition DefaultAxisPosition = ST_DataBarAxisPosition.automatic;

        /// <summary>
        /// Null means the source left the setting unset. Resolve assigns this and every other
        /// nullable setting, so in a resolved wrapper only the color properties can still be null.
        /// </summary>
        public uint? MinLength
        {
            get;
            set;
        }

        public uint? MaxLength
        {
            get;
            set;
        }

        public bool? ShowValue
        {
            get;
            set;
        }

        public bool? HasBorder
        {
            get;
            set;
        }

        public bool? HasGradient
        {
            get;
            set;
        }

        public ST_DataBarDirection? Direction
        {
            get;
            set;
        }

        public bool? NegativeBarColorSameAsPositive
        {
            get;
            set;
        }

        public bool? NegativeBarBorderColorSameAsPositive
        {
            get;
            set;
        }

        public ST_DataBarAxisPosition? AxisPosition
        {
            get;
            set;
        }

        public ColorInfo AxisColor
        {
            get;
            set;
        }

        public ColorInfo BorderColor
        {
            get;
            set;
        }

        public ColorInfo FillColor
        {
            get;
            set;
        }

        public ColorInfo NegativeFillColor
        {
            get;
            set;
        }

        public ColorInfo NegativeBorderColor
        {
            get;
            set;
        }

        /// <summary>
        /// Only reads the rule. The rule must be non-null, and rule.Colors must be non-null because
        /// its Count is read.
        /// </summary>
        public static DatabarWrapper Resolve(CfRuleInfo rule)
        {
            DatabarWrapper result = new DatabarWrapper();

            // The x14 bar comes from the attached extended rule if there is one, or from the rule
            // itself if the rule is flagged x14; otherwise it is null. In the second case x14 and
            // x are the same object.
            DatabarWrapper x14 = (rule.X14Rule != null) ? rule.X14Rule.DataBar :
                (rule.IsX14 ? rule.DataBar : null);

            DatabarWrapper x = rule.DataBar;

            // As named here, the x14-prefixed lengths are read from the main bar x, and the
            // x-prefixed lengths from the x14 bar.
            uint? x14minLength = x != null ? x.MinLength : null;
            uint? x14maxLength = x != null ? x.MaxLength : null;
            uint? xminLength = x14 != null ? x14.MinLength : null;
            uint? xmaxLength = x14 != null ? x14.MaxLength : null;

            uint defminLength = DefaultMinLength;
            uint defmaxLength = DefaultMaxLength;
            uint defminLengthx14 = DefaultMinLengthX14;
            uint defmaxLengthx14 = DefaultMaxLengthX14;

            // set lengths, regarding several cases
            if (x14minLength == null || x14maxLength == null || (x14minLength.Value == defminLength && x14maxLength.Value == defmaxLength))
            {
                // Reached when the main bar lacks a length or holds exactly 10/90. For example,
                // main 10/90 with x14 0/100 gives 0/100, while main unset with x14 5/100 takes the
                // else branch and gives 10/90.
                if (xminLength != null && xminLength.Value == defminLengthx14 && xmaxLength != null && xmaxLength.Value == defmaxLengthx14)
                {
                    result.MinLength = defminLengthx14;
                    result.MaxLength = defmaxLengthx14;
                }

                else
                {
                    // Each missing main length falls back on its own: main min unset and max 50,
                    // with no 0/100 x14 pair, gives 10/50.
                    result.MinLength = (x14minLength != null) ? x14minLength.Value : defminLength;
                    result.MaxLength = (x14maxLength != null) ? x14maxLength.Value : defmaxLength;
                }
            }

            else
            {
                // Both main lengths are set and are not the 10/90 pair, so they are kept as they
                // are; for example, 20/80 stays 20/80 whatever the x14 bar holds.
                result.MinLength = (x14minLength != null) ? x14minLength.Value : defminLength;
                result.MaxLength = (x14maxLength != null) ? x14maxLength.Value : defmaxLength;
            }

            // resolving ShowValue 
            if (x14 != null && x14.ShowValue != null)
                result.ShowValue = x14.ShowValue;
            else if (x != null && x.ShowValue != null)
                result.ShowValue = x.ShowValue;
            else
                result.ShowValue = DefaultShowValue;

            // resolving HasBorder 
            if (x14 != null && x14.HasBorder != null)
                result.HasBorder = x14.HasBorder;
            else if (x != null && x.HasBorder != null)
                result.HasBorder = x.HasBorder;
            else
                result.HasBorder = DefaultHasBorder;

            // resolving HasGradient 
            if (x14 != null && x14.HasGradient != null)
                result.HasGradient = x14.HasGradient;
            else if (x != null && x.HasGradient != null)
                result.HasGradient = x.HasGradient;
            else
                result.HasGradient = DefaultHasGradient;

            // resolving Direction 
            if (x14 != null && x14.Direction != null)
                result.Direction = x14.Direction;
            else if (x != null && x.Direction != null)
                result.Direction = x.Direction;
            else
                result.Direction = DefaultDirection;

            // resolving NegativeBarColorSameAsPositive 
            if (x14 != null && x14.NegativeBarColorSameAsPositive != null)
                result.NegativeBarColorSameAsPositive = x14.NegativeBarColorSameAsPositive;
            else if (x != null && x.NegativeBarColorSameAsPositive != null)
                result.NegativeBarColorSameAsPositive = x.NegativeBarColorSameAsPositive;
            else
                result.NegativeBarColorSameAsPositive = DefaultNegativeBarColorSameAsPositive;

            // resolving NegativeBarBorderColorSameAsPositive 
            if (x14 != null && x14.NegativeBarBorderColorSameAsPositive != null)
                result.NegativeBarBorderColorSameAsPositive = x14.NegativeBarBorderColorSameAsPositive;
            else if (x != null && x.NegativeBarBorderColorSameAsPositive != null)
                result.NegativeBarBorderColorSameAsPositive = x.NegativeBarBorderColorSameAsPositive;
            else
                result.NegativeBarBorderColorSameAsPositive = DefaultNegativeBarBorderColorSameAsPositive;

            // resolving AxisPosition 
            if (x14 != null && x14.AxisPosition != null)
                result.AxisPosition = x14.AxisPosition;
            else if (x != null && x.AxisPosition != null)
                result.AxisPosition = x.AxisPosition;
            else
                result.AxisPosition = DefaultAxisPosition;

            // An x14 color wins only when it is non-null. Otherwise the main bar's color is taken
            // even if it is null, since colors have no Default constant.
            result.AxisColor = (x14 != null && x14.AxisColor != null) ? x14.AxisColor : ((x != null) ? x.AxisColor : null);

            result.BorderColor = (x14 != null && x14.BorderColor != null) ? x14.BorderColor : ((x != null) ? x.BorderColor : null);

            result.FillColor = (x14 != null && x14.FillColor != null) ? x14.FillColor : ((x != null) ? x.FillColor : null);

            result.NegativeFillColor = (x14 != null && x14.NegativeFillColor != null) ? x14.NegativeFillColor : ((x != null) ? x.NegativeFillColor : null);

            result.NegativeBorderColor = (x14 != null && x14.NegativeBorderColor != null) ? x14.NegativeBorderColor : ((x != null) ? x.NegativeBorderColor : null);

            // The first entry of the rule's color list is the last fallback for the fill; an empty
            // list leaves FillColor null.
            if (result.FillColor == null && rule.Colors.Count > 0)
                result.FillColor = rule.Colors[0];

            return result;
        }
    }
}
