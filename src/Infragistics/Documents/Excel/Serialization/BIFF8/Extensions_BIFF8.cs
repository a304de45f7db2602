using System;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	//  ***************************************************************************
	/// <summary>
	/// Provides methods to convert types to and from other types.
	/// </summary>
	internal static class Extensions_BIFF8
	{
		//  ***********************************************************************
		#region Public/Static Methods

		#region ToFormatConditionType
		/// <summary>
		/// Converts the specified <see cref="CfType"/> value to its corresponding
		/// <see cref="Infragistics.Documents.Excel.ConditionalFormatting.FormatConditionType"/> value.
		/// </summary>
		/// <param name="cfType">The value to convert.</param>
		/// <returns>The converted value.</returns>
		public static FormatConditionType ToFormatConditionType( this CfType cfType )
		{
			// Zero and any unlisted stored type are read as CellValue, so unknown records become
			// cell value rules instead of failing.
			FormatConditionType formatConditionType = FormatConditionType.CellValue;

			switch ( cfType )
			{
				case CfType.Zero:
					break;
				case CfType.CellValueIs:
					formatConditionType = FormatConditionType.CellValue;
					break;
				case CfType.FormulaIs:
					formatConditionType = FormatConditionType.Expression;
					break;
				case CfType.ColorScale:
					formatConditionType = FormatConditionType.ColorScale;
					break;
				case CfType.DataBar:
					formatConditionType = FormatConditionType.DataBar;
					break;
				case CfType.FilterAKATopTen:
					formatConditionType = FormatConditionType.Rank;
					break;
				case CfType.IconSet:
					formatConditionType = FormatConditionType.IconSets;
					break;
			}

			return formatConditionType;
		}
		#endregion // ToFormatConditionType

		#region ToFormatConditionAboveBelow
		/// <summary>
		/// Converts the specified <see cref="CfTemplate"/> instance to its corresponding
		/// <see cref="FormatConditionAboveBelow"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <param name="isStdDev">True to convert to the standard deviation variants of above and below average.</param>
		/// <returns>The converted value</returns>
		public static FormatConditionAboveBelow ToFormatConditionAboveBelow( 
			this CfTemplate instance,
			bool isStdDev )
		{
			// Duplicate, Unique and any template not listed fall back to AboveAverage, so callers
			// should only pass average templates when the result matters.
			FormatConditionAboveBelow aboveBelow = FormatConditionAboveBelow.AboveAverage;

			switch ( instance )
			{
				case CfTemplate.AboveAverage:
					// The stored template cannot tell mean from standard deviation, so the caller
					// supplies that through isStdDev. The "or equal" variants below ignore it.
					aboveBelow = isStdDev ? FormatConditionAboveBelow.AboveStandardDeviation : FormatConditionAboveBelow.AboveAverage;
					break;
				case CfTemplate.BelowAverage:
					aboveBelow = isStdDev ? FormatConditionAboveBelow.BelowStandardDeviation : FormatConditionAboveBelow.BelowAverage;
					break;
#pragma warning disable CS0618
				case CfTemplate.Duplicate:
					break;
#pragma warning restore CS0618
				case CfTemplate.Unique:
					break;
				case CfTemplate.AboveOrEqualToAverage:
					aboveBelow = FormatConditionAboveBelow.EqualAboveAverage;
					break;
				case CfTemplate.BelowOrEqualToAverage:
					aboveBelow = FormatConditionAboveBelow.EqualBelowAverage;
					break;
			}

			return aboveBelow;
		}
		#endregion // ToFormatConditionAboveBelow

		#region ToFormatConditionOperator
		/// <summary>
		/// Converts the specified <see cref="CfOperator"/> instance to its corresponding
		/// <see cref="Infragistics.Documents.Excel.ConditionalFormatting.FormatConditionOperator"/> value.
		/// </summary>
		/// <param name="instance">The value to convert.</param>
		/// <returns>The converted value.</returns>
		public static FormatConditionOperator ToFormatConditionOperator( this CfOperator instance )
		{
			// Unknown stored operators are read as Equal; ToCfOperator uses the same fallback when
			// writing.
			FormatConditionOperator conditionOperator = FormatConditionOperator.Equal;

			switch ( instance )
			{
				case CfOperator.Between:
					conditionOperator = FormatConditionOperator.Between;
					break;
				case CfOperator.NotBetween:
					conditionOperator = FormatConditionOperator.NotBetween;
					break;
				case CfOperator.Equal:
					conditionOperator = FormatConditionOperator.Equal;
					break;
				case CfOperator.NotEqual:
					conditionOperator = FormatConditionOperator.NotEqual;
					break;
				case CfOperator.GreaterThan:
					conditionOperator = FormatConditionOperator.Greater;
					break;
				case CfOperator.LessThan:
					conditionOperator = FormatConditionOperator.Less;
					break;
				case CfOperator.GreaterEqual:
					conditionOperator = FormatConditionOperator.GreaterEqual;
					break;
				case CfOperator.LessEqual:
					conditionOperator = FormatConditionOperator.LessEqual;
					break;
			}

			return conditionOperator;
		}
		#endregion // ToFormatConditionOperator

        #region ToCfOperator
		/// <summary>
		/// Converts the specified <see cref="Infragistics.Documents.Excel.ConditionalFormatting.FormatConditionOperator"/>
		/// enum value to its corresponding <see cref="CfOperator"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static CfOperator ToCfOperator( this FormatConditionOperator instance )
		{
			CfOperator result = CfOperator.Equal;

			switch ( instance )
			{
				case FormatConditionOperator.Between:
					result = CfOperator.Between;
					break;
				case FormatConditionOperator.NotBetween:
					result = CfOperator.NotBetween;
					break;
				case FormatConditionOperator.Equal:
					result = CfOperator.Equal;
					break;
				case FormatConditionOperator.NotEqual:
					result = CfOperator.NotEqual;
					break;
				case FormatConditionOperator.Greater:
					result = CfOperator.GreaterThan;
					break;
				case FormatConditionOperator.Less:
					result = CfOperator.LessThan;
					break;
				case FormatConditionOperator.GreaterEqual:
					result = CfOperator.GreaterEqual;
					break;
				case FormatConditionOperator.LessEqual:
					result = CfOperator.LessEqual;
					break;
			}

			return result;
		}
        #endregion // ToCfOperator

		#region ToFormatConditionTextOperator
		/// <summary>
		/// Converts the specified <see cref="CfTextOperator"/> instance to its corresponding 
		/// <see cref="FormatConditionTextOperator"/>.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static FormatConditionTextOperator ToFormatConditionTextOperator( this CfTextOperator instance )
		{
			// Contains is the fallback for unknown text operators, and ToCfTextOperator uses the
			// same fallback when writing.
			FormatConditionTextOperator textOperator = FormatConditionTextOperator.Contains;

			switch ( instance )
			{
				case CfTextOperator.Contains:
					textOperator = FormatConditionTextOperator.Contains;
					break;
				case CfTextOperator.NotContains:
					textOperator = FormatConditionTextOperator.DoesNotContain;
					break;
				case CfTextOperator.BeginsWith:
					textOperator = FormatConditionTextOperator.BeginsWith;
					break;
				case CfTextOperator.EndsWith:
					textOperator = FormatConditionTextOperator.EndsWith;
					break;
			}

			return textOperator;
		}
		#endregion // ToFormatConditionTextOperator

		#region ToFormatConditionTimePeriod
		/// <summary>
		/// Converts the specified <see cref="CfWrapper"/> instance to its corresponding
		/// <see cref="FormatConditionTimePeriod"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		/// <remarks>
		/// <p class="body">
		/// <b>Please note</b> that this method will attempt to determine the type of time
		/// period to use based on the values in the CfWrapper instance provided. The CFEX date
		/// template parameters are checked first; if they do not yield a value, the template
		/// value is checked.
		/// </p>
		/// <p class="body">
		/// As a precaution, if no value can be determined from either the template or CFEX
		/// instances, <b>FormatConditionTimePeriod.Today</b> will be returned.
		/// </p>
		/// </remarks>
		public static FormatConditionTimePeriod ToFormatConditionTimePeriod( this CfWrapper instance )
		{
			FormatConditionTimePeriod? timePeriod = null;

			// First, check the CFEx date params, if they exist.
			if ( null != instance.TemplateParams && null != instance.TemplateParams.DateParams )
			{
				CFExDateTemplateParams dateTemplateParams = instance.TemplateParams.DateParams;
				CfDateOperator dateType = dateTemplateParams.DateOperator;
				switch ( dateType )
				{
					case CfDateOperator.Today:
						timePeriod = FormatConditionTimePeriod.Today;
						break;
					case CfDateOperator.Yesterday:
						timePeriod = FormatConditionTimePeriod.Yesterday; 
						break;
					case CfDateOperator.Last7Days:
						timePeriod = FormatConditionTimePeriod.LastSevenDays;
						break;
					case CfDateOperator.ThisWeek:
						timePeriod = FormatConditionTimePeriod.ThisWeek;
						break;
					case CfDateOperator.LastWeek:
						timePeriod = FormatConditionTimePeriod.LastWeek;
						break;
					case CfDateOperator.LastMonth:
						timePeriod = FormatConditionTimePeriod.LastMonth;
						break;
					case CfDateOperator.Tomorrow:
						timePeriod = FormatConditionTimePeriod.Tomorrow;
						break;
					case CfDateOperator.NextWeek:
						timePeriod = FormatConditionTimePeriod.NextWeek;
						break;
					case CfDateOperator.NextMonth:
						timePeriod = FormatConditionTimePeriod.NextMonth;
						break;
					case CfDateOperator.ThisMonth:
						timePeriod = FormatConditionTimePeriod.ThisMonth;
						break;
				}
			}

			// The CFEX date operator takes precedence, so the template is consulted only when the
			// date parameters are absent or hold an operator not listed above.
			if ( timePeriod.HasValue )
			{
				return timePeriod.Value;
			}

			// Second, check the template.
			if ( instance.CommonProps.Template.HasValue )
			{
				CfTemplate template = instance.CommonProps.Template.Value;
				switch ( template )
				{
					case CfTemplate.Today:
						timePeriod = FormatConditionTimePeriod.Today;
						break;
					case CfTemplate.Yesterday:
						timePeriod = FormatConditionTimePeriod.Yesterday;
						break;
					case CfTemplate.Tomorrow:
						timePeriod = FormatConditionTimePeriod.Tomorrow;
						break;
					case CfTemplate.Last7Days:
						timePeriod = FormatConditionTimePeriod.LastSevenDays;
						break;
					case CfTemplate.LastMonth:
						timePeriod = FormatConditionTimePeriod.LastMonth;
						break;
					case CfTemplate.NextMonth:
						timePeriod = FormatConditionTimePeriod.NextMonth;
						break;
					case CfTemplate.ThisWeek:
						timePeriod = FormatConditionTimePeriod.ThisWeek;
						break;
					case CfTemplate.NextWeek:
						timePeriod = FormatConditionTimePeriod.NextWeek;
						break;
					case CfTemplate.LastWeek:
						timePeriod = FormatConditionTimePeriod.LastWeek;
						break;
					case CfTemplate.ThisMonth:
						timePeriod = FormatConditionTimePeriod.ThisMonth;
						break;
				}
			}

			// If neither the CFEX date parameters nor the template name a period, Today is
			// returned, so callers always get a value even when the record carries no date
			// information.
			return timePeriod ?? FormatConditionTimePeriod.Today;
		}
		#endregion // ToFormatConditionTimePeriod

		#region ToFormatConditionValueType
		/// <summary>
		/// Converts the specified <see cref="CfValueType"/> instance to its corresponding
		/// <see cref="FormatConditionValueType"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static FormatConditionValueType ToFormatConditionValueType( this CfValueType instance )
		{
			// Zero, Zero2 and unknown stored kinds are read as Number, so such a value is then
			// read from the record's number.
			FormatConditionValueType valueType = FormatConditionValueType.Number;

			switch ( instance )
			{
				case CfValueType.Zero:
					break;
				case CfValueType.Number:
					valueType = FormatConditionValueType.Number;
					break;
				case CfValueType.Min:
					valueType = FormatConditionValueType.LowestValue;
					break;
				case CfValueType.Max:
					valueType = FormatConditionValueType.HighestValue;
					break;
				case CfValueType.Percent:
					valueType = FormatConditionValueType.Percentage;
					break;
				case CfValueType.Percentile:
					valueType = FormatConditionValueType.Percentile;
					break;
				case CfValueType.Zero2:
					break;
				case CfValueType.Formula:
					valueType = FormatConditionValueType.Formula;
					break;
			}

			return valueType;
		}
		#endregion // ToFormatConditionValueType

		#region ToFormatConditionIconSet
		/// <summary>
		/// Converts the specified <see cref="CfIconSet"/> instance to its corresponding
		/// <see cref="Infragistics.Documents.Excel.ConditionalFormatting.FormatConditionIconSet"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static FormatConditionIconSet ToFormatConditionIconSet( this CfIconSet instance )
		{
			// The stored icon set value is one lower than the matching FormatConditionIconSet
			// value, so the conversion adds one; for example a stored 0 becomes 1. ToIconSet
			// subtracts the same one, so the two methods must change together.
			int value = (int)instance.IconSet;
			value ++;
			
			return (FormatConditionIconSet)value;
		}
		#endregion // ToFormatConditionIconSet

		#region InitializeFrom
		/// <summary>
		/// Initializes the specified instance from the given <see cref="CfVo"/> instance.
		/// </summary>
		/// <param name="instance">The instance to initialize.</param>
		/// <param name="value">The value from which to initialize.</param>
		public static void InitializeFrom( this ConditionValue instance, CfVo value )
		{
			FormatConditionValueType valueType = value.ValueType.ToFormatConditionValueType();

			// Formula values carry no number, so they go through the formula path; all other kinds
			// use the numeric or bound-only setters below.
			if ( valueType == FormatConditionValueType.Formula )
			{
				// Use a special FormulaCreationInfo for this formula.
				SingleTargetFormula formula = null;
				// The final true argument selects the special formula creation used for condition
				// values; the formula may come back null, and it is passed on as it is.
				ConditionFactory_BIFF8.GetSingleTargetFormula( value.Formula, out formula, true );
				instance.SetFormulaInternal( formula, FormatConditionValueType.Formula );
			}
			else
			{
				switch ( valueType )
				{
					// Lowest and highest values are computed from the data range, so no stored
					// number is applied and Value is ignored for these kinds.
					case FormatConditionValueType.LowestValue:
					case FormatConditionValueType.HighestValue:
						instance.SetValue( valueType );
						break;
					default:
						instance.SetValue( value.Value, valueType );
						break;
				}
			}
		}
		#endregion // InitializeFrom

		#region ToCfVo
		/// <summary>
		/// Converts the specified <see cref="ConditionValue"/> instance to its corresponding
		/// <see cref="CfVo"/> instance.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static CfVo ToCfVo( this ConditionValue instance )
		{
			CfVo cfVo = new CfVo();
			// AutomaticMinimum and AutomaticMaximum have no stored counterpart and are written as
			// Min and Max, so reading the record back gives LowestValue or HighestValue rather
			// than the automatic kinds.
			cfVo.ValueType	= instance.ValueType.ToCfValueType();

			// Only Number, Percentage and Percentile copy a number, and only Formula copies a
			// formula. The Lowest, Highest and automatic bound kinds write just their value type,
			// so Value and Formula keep whatever defaults CfVo gives them.
			switch ( instance.ValueType )
			{
				case FormatConditionValueType.Number:
				case FormatConditionValueType.Percentage:
				case FormatConditionValueType.Percentile:
					cfVo.Value = instance.Value;
					break;
				case FormatConditionValueType.Formula:
					cfVo.Formula = instance.Formula;
					break;
				case FormatConditionValueType.LowestValue:
					break;
				case FormatConditionValueType.HighestValue:
					break;
				case FormatConditionValueType.AutomaticMinimum:
					break;
				case FormatConditionValueType.AutomaticMaximum:
					break;
			}

			return cfVo;
		}
		#endregion // ToCfVo

		#region InitializeFrom
		/// <summary>
		/// Initializes the specified instance from the given <see cref="CfVo"/> instance.
		/// </summary>
		/// <param name="instance">The instance to initialize.</param>
		/// <param name="value">The value from which to initialize.</param>
		/// <param name="color">The color to apply to the instance.</param>
		public static void InitializeFrom(  
			this ColorScaleCriterion instance,
			CfVo value, 
			WorkbookColorInfo color )
		{
			instance.InternalConditionValue.InitializeFrom( value );
			instance.FormatColor = color;
		}
		#endregion // InitializeFrom

		//  ---------------------------------------------------------------------
		#region SetFormula
		/// <summary>
		/// Sets the formula on the specified instance.
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="cf">The instance containing the formula.</param>
		public static void SetFormula( this ColorScaleConditionalFormat condition, CfWrapper cf )
		{
			SetThresholdConditionBaseFormula( condition, cf );
		}
		#endregion // SetFormula

		#region SetFormula
		/// <summary>
		/// Sets the formula on the specified instance.
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="cf">The instance containing the formula.</param>
		public static void SetFormula( this DataBarConditionalFormat condition, CfWrapper cf )
		{
			SetThresholdConditionBaseFormula( condition, cf );
		}
		#endregion // SetFormula

		#region SetFormula
		/// <summary>
		/// Sets the formula on the specified instance.
		/// </summary>
		/// <param name="condition">The condition.</param>
		/// <param name="cf">The instance containing the formula.</param>
		public static void SetFormula( this IconSetConditionalFormat condition, CfWrapper cf )
		{
			SetThresholdConditionBaseFormula( condition, cf );
		}
		#endregion // SetFormula

		//  ---------------------------------------------------------------------
		#region SetThresholdConditionBaseFormula
		/// <summary>
		/// Sets the formula for the given threshold condition.
		/// </summary>
		/// <param name="condition">The condition to modify.</param>
		/// <param name="cf">The instance containing the formula.</param>
		private static void SetThresholdConditionBaseFormula( ThresholdConditionBase condition, CfWrapper cf )
		{
			// A record without a formula leaves the condition unchanged; a formula that fails to
			// convert to null is also skipped rather than clearing an existing one.
			if ( null == cf.Formula )
			{
				return;
			}

			// Use a special FormulaCreationInfo for this formula.
			SingleTargetFormula formula = null;
			ConditionFactory_BIFF8.GetSingleTargetFormula( cf.Formula, out formula, true );

			if ( null != formula )
			{
				condition.SetFormulaInternal( formula );
			}
		}
		#endregion // SetThresholdConditionBaseFormula

		//  ---------------------------------------------------------------------
		#region InitializeFrom
		/// <summary>
		/// Initializes the icon criteria in a <see cref="IconSetCriterionCollection"/> from an array
		/// of <see cref="CfIconCriterion"/>.
		/// </summary>
		/// <param name="instance">The instance to initialize.</param>
		/// <param name="criteria">The criteria from which to initialize.</param>
		public static void InitializeFrom( 
			this IconSetCriterionCollection instance,
			CfIconCriterion[] criteria )
		{
			// Create an array of icon criteria.
			IconCriterion[] iconCriteria = new IconCriterion[criteria.Length];

			// Get the icon set associated with the criteria list.
			IconSetConditionalFormat iconSetCondition	= instance.Owner;

			// Determine the appropriate set of icons.
			FormatConditionIcon[] formatConditionIcons	= 
				IconSetConditionalFormat.GetIcons( iconSetCondition.IconSet, false );

			// For each criterion...
			for ( int i = 0; i < criteria.Length; i++ )
			{
				// ... create a new criterion object.
				iconCriteria[i] = new IconCriterion( instance, i, iconSetCondition.IconSet, formatConditionIcons[i] );

				// ... and initialize it.
				iconCriteria[i].InitializeFrom( criteria[i] );
			}

			// Finally, set the items on the collection.
			instance.SetItems( iconCriteria );
		}
		#endregion // InitializeFrom

		#region InitializeFrom
		/// <summary>
		/// Initializes the underlying <see cref="ConditionValue"/>
		/// associated with an <see cref="IconCriterion"/> instance.
		/// </summary>
		/// <param name="instance">The instance to initialize.</param>
		/// <param name="criterion">The criterion from which to initialize.</param>
		public static void InitializeFrom( this IconCriterion instance, CfIconCriterion criterion )
		{
			// An inclusive stored threshold means the icon applies at values equal to the
			// threshold as well, hence GreaterOrEqual; otherwise the comparison is strictly
			// Greater.
			instance.Comparison = criterion.ThresholdInclusive ? ThresholdComparison.GreaterOrEqual : ThresholdComparison.Greater;
			instance.InternalConditionValue.InitializeFrom( criterion.Value );
		}
		#endregion // InitializeFrom

		#region ToCfType
		/// <summary>
		/// Converts from a <see cref="ConditionBase"/> to the corresponding <see cref="CfType"/>.
		/// </summary>
		/// <param name="condition">The <see cref="ConditionBase"/> to convert.</param>
		/// <returns>The corresponding <see cref="CfType"/>.</returns>
		public static CfType ToCfType( this ConditionBase condition )
		{
			FormatConditionType type = condition.ConditionType;

			// Rule kinds with no stored type of their own are all written as FormulaIs; which kind
			// they are is kept through ToCfTemplate instead. Unlisted kinds also fall back to
			// FormulaIs.
			switch ( type )
			{
				case FormatConditionType.CellValue:
					return CfType.CellValueIs;
				case FormatConditionType.Expression:
				case FormatConditionType.UniqueValues:
				case FormatConditionType.DuplicateValues:
				case FormatConditionType.TextString:
				case FormatConditionType.Blanks:
				case FormatConditionType.TimePeriod:
				case FormatConditionType.Average:
				case FormatConditionType.NoBlanks:
				case FormatConditionType.Errors:
				case FormatConditionType.NoErrors:
					return CfType.FormulaIs;
				case FormatConditionType.ColorScale:
					return CfType.ColorScale;
				case FormatConditionType.DataBar:
					return CfType.DataBar;
				case FormatConditionType.Rank:
					return CfType.FilterAKATopTen;
				case FormatConditionType.IconSets:
					return CfType.IconSet;
				default:
					return CfType.FormulaIs;
			}
		}
		#endregion // ToCfType

		#region ToCfTemplate
		/// <summary>
		/// Converts a <see cref="ConditionBase"/> instance to a corresponding
		/// <see cref="CfTemplate"/>.
		/// </summary>
		/// <param name="condition">The condition to convert.</param>
		/// <returns>The related <see cref="CfTemplate"/> value.</returns>
		public static CfTemplate ToCfTemplate( this ConditionBase condition )
		{
			// Condition types not listed keep the CellValue template.
			CfTemplate cfType = CfTemplate.CellValue;

			FormatConditionType type = condition.ConditionType;
			switch ( type )
			{
				case FormatConditionType.CellValue:
					cfType = CfTemplate.CellValue;
					break;
				case FormatConditionType.Expression:
					cfType = CfTemplate.Formula;
					break;
				case FormatConditionType.ColorScale:
					cfType = CfTemplate.ColorScale;
					break;
				case FormatConditionType.DataBar:
					cfType = CfTemplate.DataBar;
					break;
				case FormatConditionType.Rank:
					cfType = CfTemplate.FilterAKATopTen;
					break;
				case FormatConditionType.IconSets:
					cfType = CfTemplate.IconSet;
					break;
				case FormatConditionType.UniqueValues:
					cfType = CfTemplate.Unique;
					break;
				case FormatConditionType.DuplicateValues:
#pragma warning disable CS0618
					cfType = CfTemplate.Duplicate;
#pragma warning restore CS0618
					break;
				case FormatConditionType.TextString:
					cfType = CfTemplate.ContainsText;
					break;
				case FormatConditionType.Blanks:
					cfType = CfTemplate.Blanks;
					break;
				case FormatConditionType.TimePeriod:
					// This cast assumes every TimePeriod condition is a DateTimeConditionalFormat;
					// any other class with that type would give null and throw on the next line.
					DateTimeConditionalFormat dateTimeFormat = condition as DateTimeConditionalFormat;
					FormatConditionTimePeriod timePeriod = dateTimeFormat.DateOperator;
					switch ( timePeriod )
					{
						case FormatConditionTimePeriod.Today:
							cfType = CfTemplate.Today;
							break;
						case FormatConditionTimePeriod.Tomorrow:
							cfType = CfTemplate.Tomorrow;
							break;
						case FormatConditionTimePeriod.Yesterday:
							cfType = CfTemplate.Yesterday;
							break;
						case FormatConditionTimePeriod.ThisWeek:
							cfType = CfTemplate.ThisWeek;
							break;
						case FormatConditionTimePeriod.NextWeek:
							cfType = CfTemplate.NextWeek;
							break;
						case FormatConditionTimePeriod.LastWeek:
							cfType = CfTemplate.LastWeek;
							break;
						case FormatConditionTimePeriod.LastSevenDays:
							cfType = CfTemplate.Last7Days;
							break;
						case FormatConditionTimePeriod.ThisMonth:
							cfType = CfTemplate.ThisMonth;
							break;
						case FormatConditionTimePeriod.NextMonth:
							cfType = CfTemplate.NextMonth;
							break;
						case FormatConditionTimePeriod.LastMonth:
							cfType = CfTemplate.LastMonth;
							break;
					}
					break;
				case FormatConditionType.Average:
					// The standard deviation variants share the plain above or below template, so
					// the template alone does not keep the standard deviation flag;
					// ToFormatConditionAboveBelow needs isStdDev to restore it.
					AverageConditionalFormat averageFormat = condition as AverageConditionalFormat;
					FormatConditionAboveBelow averageAboveBelow = averageFormat.AboveBelow;
					switch ( averageAboveBelow )
					{
						case FormatConditionAboveBelow.AboveAverage:
						case FormatConditionAboveBelow.AboveStandardDeviation:
							cfType = CfTemplate.AboveAverage;
							break;
						case FormatConditionAboveBelow.BelowAverage:
						case FormatConditionAboveBelow.BelowStandardDeviation:
							cfType = CfTemplate.BelowAverage;
							break;
						case FormatConditionAboveBelow.EqualAboveAverage:
							cfType = CfTemplate.AboveOrEqualToAverage;
							break;
						case FormatConditionAboveBelow.EqualBelowAverage:
							cfType = CfTemplate.BelowOrEqualToAverage;
							break;
					}
					break;
				case FormatConditionType.NoBlanks:
					cfType = CfTemplate.NoBlanks;
					break;
				case FormatConditionType.Errors:
					cfType = CfTemplate.Errors;
					break;
				case FormatConditionType.NoErrors:
					cfType = CfTemplate.NoErrors;
					break;
			}

			return cfType;
		}
		#endregion // ToCfTemplate

		#region ToCfValueType
		/// <summary>
		/// Converts the specified <see cref="FormatConditionValueType"/> instance
		/// to its corresponding <see cref="CfValueType"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static CfValueType ToCfValueType( this FormatConditionValueType instance )
		{
			// The mapping loses information: two model kinds map to Min and two to Max, and
			// unknown kinds become Number.
			CfValueType valueType = CfValueType.Number;

			switch ( instance )
			{
        case FormatConditionValueType.Number:
          valueType = CfValueType.Number;
					break;
				case FormatConditionValueType.Percentage:
					valueType = CfValueType.Percent;
					break;
				case FormatConditionValueType.Percentile:
					valueType = CfValueType.Percentile;
					break;
				case FormatConditionValueType.Formula:
					valueType = CfValueType.Formula;
					break;
				case FormatConditionValueType.LowestValue:
				case FormatConditionValueType.AutomaticMinimum:
					valueType = CfValueType.Min;
					break;
				case FormatConditionValueType.HighestValue:
				case FormatConditionValueType.AutomaticMaximum:
					valueType = CfValueType.Max;
					break;
			}

			return valueType;
		}
		#endregion // ToCfValueType

		#region IsTop
		/// <summary>
		/// Returns a value that determines whether the specified <see cref="FormatConditionAboveBelow"/>
		/// is top-most or (potentially) equal to the average.
		/// </summary>
		/// <param name="aboveBelow">The <see cref="FormatConditionAboveBelow"/> to test.</param>
		/// <returns>
		/// <b>True</b> if the value indicates it is above the average (either <i>Above</i> or <i>EqualAbove</i>),
		/// or <b>False</b> if it is below the average (either <i>Below</i> or <i>EqualBelow</i>).
		/// </returns>
		public static bool IsTop( this FormatConditionAboveBelow aboveBelow )
		{
			// Unlisted values count as below, since the result starts out false.
			bool result = false;
			switch ( aboveBelow )
			{
				case FormatConditionAboveBelow.AboveAverage:
				case FormatConditionAboveBelow.EqualAboveAverage:
				case FormatConditionAboveBelow.AboveStandardDeviation:
					result = true;
					break;
				case FormatConditionAboveBelow.BelowAverage:
				case FormatConditionAboveBelow.EqualBelowAverage:
				case FormatConditionAboveBelow.BelowStandardDeviation:
					result = false;
					break;
			}

			return result;
		}
		#endregion // IsTop

		#region ToCfTextOperator
		/// <summary>
		/// Converts the specified <see cref="FormatConditionTextOperator"/> instance
		/// to its corresponding <see cref="CfTextOperator"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static CfTextOperator ToCfTextOperator( this FormatConditionTextOperator instance )
		{
			CfTextOperator cfTextOperator = CfTextOperator.Contains;

			switch ( instance )
			{
				case FormatConditionTextOperator.BeginsWith:
					cfTextOperator = CfTextOperator.BeginsWith;
					break;
				case FormatConditionTextOperator.EndsWith:
					cfTextOperator = CfTextOperator.EndsWith;
					break;
				case FormatConditionTextOperator.Contains:
					cfTextOperator = CfTextOperator.Contains;
					break;
				case FormatConditionTextOperator.DoesNotContain:
					cfTextOperator = CfTextOperator.NotContains;
					break;
			}

			return cfTextOperator;
		}
		#endregion // ToCfTextOperator

		#region ToCfDateOperator
		/// <summary>
		/// Converts the specified <see cref="FormatConditionTimePeriod"/> instance
		/// to its corresponding <see cref="CfDateOperator"/>.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static CfDateOperator ToCfDateOperator( this FormatConditionTimePeriod instance )
		{
			// Today is both its own mapping and the fallback for unknown periods, matching the
			// Today default used when reading.
			CfDateOperator cfDateOperator = CfDateOperator.Today;

			switch ( instance )
			{
				case FormatConditionTimePeriod.Today:
					break;
				case FormatConditionTimePeriod.Tomorrow:
					cfDateOperator = CfDateOperator.Tomorrow;
					break;
				case FormatConditionTimePeriod.Yesterday:
					cfDateOperator = CfDateOperator.Yesterday;
					break;
				case FormatConditionTimePeriod.ThisWeek:
					cfDateOperator = CfDateOperator.ThisWeek;
					break;
				case FormatConditionTimePeriod.NextWeek:
					cfDateOperator = CfDateOperator.NextWeek;
					break;
				case FormatConditionTimePeriod.LastWeek:
					cfDateOperator = CfDateOperator.LastWeek;
					break;
				case FormatConditionTimePeriod.LastSevenDays:
					cfDateOperator = CfDateOperator.Last7Days;
					break;
				case FormatConditionTimePeriod.ThisMonth:
					cfDateOperator = CfDateOperator.ThisMonth;
					break;
				case FormatConditionTimePeriod.NextMonth:
					cfDateOperator = CfDateOperator.NextMonth;
					break;
				case FormatConditionTimePeriod.LastMonth:
					cfDateOperator = CfDateOperator.LastMonth;
					break;
			}

			return cfDateOperator;
		}
		#endregion // ToCfDateOperator

		#region ToIconSet
		/// <summary>
		/// Converts the specified <see cref="FormatConditionIconSet"/> instance to its
		/// corresponding <see cref="IconSet"/> value.
		/// </summary>
		/// <param name="instance">The instance to convert.</param>
		/// <returns>The converted instance.</returns>
		public static IconSet ToIconSet( this FormatConditionIconSet instance )
		{
			// This reverses the one-off shift in ToFormatConditionIconSet; for example
			// FormatConditionIconSet 1 becomes stored value 0. A result that IconSet does not
			// define, such as the -1 produced from a zero value, falls back to _3TrafficLights1
			// rather than being written out as an unknown number.
			IconSet iconSet = (IconSet)( (int)instance - 1 );

			if ( !Enum.IsDefined( typeof( IconSet ), iconSet ) )
			{
				iconSet = IconSet._3TrafficLights1;
			}

			return iconSet;
		}
		#endregion // ToIconSet

		#endregion // Public/Static Methods
	}
}
