/*
 * Computes a shading color for each cell by placing its numeric value between a minimum and a
 * maximum threshold, and optionally a midpoint, then blending the two nearest threshold colors
 * channel by channel. ColorScaleConditionalFormat creates and owns three ColorScaleCriterion
 * objects. Each criterion holds a condition value and an optional color, and reports its own
 * changes back through OnCriterionPropertyChange so the owner can raise prefixed notifications.
 * The midpoint criterion always exists, but it takes part in matching, cross-sheet checks and
 * notifications only when ColorScaleType is ThreeColor. Threshold caches are cleared on region
 * changes, on removal and when values are dirtied.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    #region Imports directives
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Serialization;

    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
    using System.Drawing;
    using Infragistics.Documents.Excel.FormulaUtilities;
    #endregion Imports directives 

	/// <summary>
	/// Represents a conditional format rule that creates a color scale through which each cell in the range of cells
	/// is shaded by one of two or three colors, depending on the value of that individual cell.
	/// </summary>
	public sealed class ColorScaleConditionalFormat : ThresholdConditionBase
	{
		#region Constants

		/// <summary>
		/// Prefixes for the dotted notification names built in OnCriterionPropertyChange.
		/// </summary>
		internal const string MinimumThresholdPropertyName = "MinimumThreshold";
		internal const string MaximumThresholdPropertyName = "MaximumThreshold";
		internal const string MidpointThresholdPropertyName = "MidpointThreshold";

		#endregion Constants

		#region Constructors

		private ColorScaleConditionalFormat()
		{
		}

		/// <summary>
		/// All three criteria are created whatever the scale type. The ColorScaleCriterion
		/// constructor gives them default condition values: lowest value, 50th percentile and
		/// highest value.
		/// </summary>
		internal ColorScaleConditionalFormat( IList<WorksheetRegion> regions, ColorScaleType colorScaleType = ColorScaleType.TwoColor )
            : base( regions, FormatConditionType.ColorScale )
		{
		
			_colorScaleType = colorScaleType;
			_maximumThreshold = new ColorScaleCriterion(this, ColorScaleCriterionThreshold.Maximum);
			_minimumThreshold = new ColorScaleCriterion(this, ColorScaleCriterionThreshold.Minimum);
			_midpointThreshold = new ColorScaleCriterion( this, ColorScaleCriterionThreshold.Midpoint );
		}
		#endregion Constructors

		#region Properties

		#region Public Properties
		#region ColorScaleType

		/// <summary>
		/// Indicates the number of colors to create a color scale for. Default value of this property is <see cref="ColorScaleType.TwoColor"/>.
		/// </summary>
		public ColorScaleType ColorScaleType
		{
			// There is no setter: the type is fixed by the constructor or copied in
			// InitializeFrom.
			get
			{
				return _colorScaleType;
			}
		}

		#endregion ColorScaleType

		#region MinimumThreshold

		/// <summary>
		/// Returns a <see cref="ColorScaleCriterion"/> structure that represents the minimum threshold.
		/// </summary>
		/// <returns>ColorScaleCriterion for the minimum threshold.</returns>
		public ColorScaleCriterion MinimumThreshold
		{
			get 
			{
				return _minimumThreshold; 
			}
		}
		#endregion MinimumThreshold

		#region MaximumThreshold

		/// <summary>
		/// Returns a <see cref="ColorScaleCriterion"/> structure that represents the maximum threshold.
		/// </summary>
		/// <returns>ColorScaleCriterion for the maximum threshold.</returns>
		public ColorScaleCriterion MaximumThreshold
		{
			get
			{
				return _maximumThreshold; 
			}
		}
		#endregion MaximumThreshold

		#region MidpointThreshold

		/// <summary>
		/// Returns a <see cref="ColorScaleCriterion"/> structure that represents the mid-point threshold.
		/// </summary>
		/// <returns>ColorScaleCriterion for the mid-point threshold.</returns>
		public ColorScaleCriterion MidpointThreshold
		{
			get
			{
				return _midpointThreshold;
			}
		}
		#endregion MidpointThreshold
		#endregion Public Properties

		#region Internal Properties

		#region HasCrossSheetReference

		internal override bool HasCrossSheetReference
		{
			get
			{
				if ( base.HasCrossSheetReference )
					return true;

				if ( null != _minimumThreshold && _minimumThreshold.HasCrossSheetReference )
					return true;
				// The midpoint formula counts only for three-color scales, just as MeetsCriteria
				// ignores the midpoint otherwise.
				if ( ColorScaleType.ThreeColor == _colorScaleType && null != _midpointThreshold && _midpointThreshold.HasCrossSheetReference )
					return true;
				if ( null != _maximumThreshold && _maximumThreshold.HasCrossSheetReference )
					return true;

				return false;
			}
		}
		#endregion HasCrossSheetReference
		#endregion Internal Properties
		#endregion Properties

		#region Methods

		#region Private Methods
		#region InterpolateColorValue
		/// <summary>
		/// Moves linearly from one channel value toward another. For example, going from 100 to 200
		/// at 0.25 gives an addition of 25 and a result of 125. Equal inputs return from unchanged.
		/// </summary>
		private byte InterpolateColorValue( byte from, byte to, double percent )
		{
			int difference = to - from;

			if ( 0 == difference )
				return from;

			byte addition = (byte)( difference * percent );
			return (byte)( from + addition );
		}
		#endregion InterpolateColorValue
		#endregion Private Methods

		#region Internal Methods

		#region ClearCachedValues

		/// <summary>
		/// Asks each existing criterion to drop its cached resolved value, so the next
		/// MeetsCriteria call recomputes the thresholds.
		/// </summary>
		internal void ClearCachedValues()
		{
			if ( null != _minimumThreshold )
				_minimumThreshold.ClearCache();
			if ( null != _midpointThreshold )
				_midpointThreshold.ClearCache();
			if ( null != _maximumThreshold )
				_maximumThreshold.ClearCache();
		}
		#endregion ClearCachedValues

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new ColorScaleConditionalFormat();
		}
		#endregion CreateInstance

		#region DirtyCachedValues

		internal override void DirtyCachedValues()
		{
            ClearCachedValues();
		}
		#endregion DirtyCachedValues

		#region InitializeFrom

		/// <summary>
		/// Each criterion is cloned with this instance as its owner, so the copies report changes
		/// to the new format and not to the source. The source must be a
		/// ColorScaleConditionalFormat.
		/// </summary>
		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			ColorScaleConditionalFormat colorScaleCF = source as ColorScaleConditionalFormat;

            _colorScaleType = colorScaleCF._colorScaleType;
			
			if ( null != colorScaleCF._maximumThreshold )
				_maximumThreshold = colorScaleCF._maximumThreshold.Clone( this, keepSourceFormatting );
			if (null != colorScaleCF._midpointThreshold)
				_midpointThreshold = colorScaleCF._midpointThreshold.Clone( this, keepSourceFormatting ); 
			if ( null != colorScaleCF._minimumThreshold )
				_minimumThreshold = colorScaleCF._minimumThreshold.Clone( this, keepSourceFormatting );
        }
		#endregion InitializeFrom

		#region IterateFormulas

		/// <summary>
		/// Visits the midpoint formula even for two-color scales, since only null is checked.
		/// </summary>
		internal override void IterateFormulas( Action<Worksheet, Formula> callback )
		{
			base.IterateFormulas( callback );

			if ( null != _minimumThreshold )
				_minimumThreshold.IterateFormulas( callback );

			if ( null != _maximumThreshold )
				_maximumThreshold.IterateFormulas( callback );

			if ( null != _midpointThreshold )
				_midpointThreshold.IterateFormulas( callback );
		}
		#endregion IterateFormulas

		#region OnCellInRegionChanged
		/// <summary>
		/// A cell change can move lowest-value, highest-value or percentile thresholds, so the
		/// caches are cleared after the base handling.
		/// </summary>
		internal override void OnCellInRegionChanged()
		{
			base.OnCellInRegionChanged();

			ClearCachedValues();
		}
		#endregion OnCellInRegionChanged

		#region OnRemoved
		internal override void OnRemoved()
		{
			base.OnRemoved();

            ClearCachedValues();
        }
		#endregion OnRemoved

		#region OnUndoRemove
		internal override void OnUndoRemove()
		{
			base.OnUndoRemove();
		}
		#endregion OnUndoRemove

		#region ShiftFormulas
		/// <summary>
		/// The criteria are shifted before the base class shifts its own formulas.
		/// </summary>
		internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
            if ( null != _minimumThreshold )
                ( _minimumThreshold as ISupportFormulaShifts ).ShiftFormulas( callback, shiftOperation, operationOverride );
			if ( null != _maximumThreshold )
				( _maximumThreshold as ISupportFormulaShifts ).ShiftFormulas( callback, shiftOperation, operationOverride );
			if ( null != _midpointThreshold )
				( _midpointThreshold as ISupportFormulaShifts ).ShiftFormulas( callback, shiftOperation, operationOverride );
			
			base.ShiftFormulasImpl( callback, shiftOperation, operationOverride );
		}
		#endregion ShiftFormulas

		#endregion Internal Methods

		#region Internal Methods
		
		#region OnCriterionPropertyChange
		internal void OnCriterionPropertyChange(ColorScaleCriterion sender, string propertyName)
		{
			Workbook workbook = Workbook;
			// No notification is raised while there is no workbook or while the workbook is
			// loading.
			if ( null != workbook && ! workbook.IsLoading )
			{
				string prefix = null;

				switch ( sender.Threshold )
				{
					case ColorScaleCriterionThreshold.Minimum:
						prefix = MinimumThresholdPropertyName;
						break;

					case ColorScaleCriterionThreshold.Midpoint:

						// We need to raise notification in case where ColorScale type 
						// is set to ThreeColor
						if ( ColorScaleType.TwoColor == this._colorScaleType )
							return;

						prefix = MidpointThresholdPropertyName;
						break;

					case ColorScaleCriterionThreshold.Maximum:
						prefix = MaximumThresholdPropertyName;
						break;
				}

				// Example: a change named P on the maximum criterion raises MaximumThreshold.P.
				RaisePropertyChangedNotification( string.Format( "{0}.{1}", prefix, propertyName ) );
			}
		}

		#endregion OnCriterionPropertyChange 

		#region MeetsCriteria
        internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, RefBase cellRef )
		{
            // Cells that ShouldProcessCell rejects get no color, and so do values that
            // GetCellValueForComparision turns into NaN.
            if ( !this.ShouldProcessCell( cellRef ) )
                return ConditionMatchResult.NoMatch;

			double cellNumericValue = Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase
				.GetCellValueForComparision( Workbook, cellValue, cellRef, null );
			if ( double.IsNaN( cellNumericValue ) )
				return ConditionMatchResult.NoMatch;

			// If either end threshold cannot be resolved, the rule yields no color. The midpoint
			// is resolved only when the value falls strictly between the ends.
			double minThreshold = GetResolvedConditionValue( rowIndex, columnIndex,
				MinimumThreshold.InternalConditionValue, cellRef );
			double maxThreshold = GetResolvedConditionValue( rowIndex, columnIndex,
				MaximumThreshold.InternalConditionValue, cellRef );
			if ( double.IsNaN( minThreshold ) || double.IsNaN( maxThreshold ) )
				return ConditionMatchResult.NoMatch;

			WorkbookColorInfo resultColor = null;
			// The maximum test runs first, so when the minimum and maximum are equal and the value
			// reaches them, the maximum color wins. Values outside the range take the end colors.
			if ( maxThreshold <= cellNumericValue )
				resultColor = MaximumThreshold.FormatColorResolved;
			else if ( minThreshold >= cellNumericValue )
				resultColor = MinimumThreshold.FormatColorResolved;
			else
			{
				WorkbookColorInfo color1 = null, color2 = null;
				// A NaN midpoint, whether from a two-color scale or from an unresolved midpoint,
				// falls back to blending the minimum and maximum colors directly.
				double midThreshold = this.ColorScaleType == ColorScaleType.ThreeColor
					? GetResolvedConditionValue( rowIndex, columnIndex,
						MidpointThreshold.InternalConditionValue, cellRef )
					: double.NaN;
				double actualMin = 0, actualMax = 0;
				if ( !double.IsNaN( midThreshold ) )
				{
					// A value exactly at the midpoint takes the midpoint color with no blending.
					// Otherwise the lower or upper half of the scale becomes the blending range.
					if ( midThreshold == cellNumericValue )
						color1 = color2 = MidpointThreshold.FormatColorResolved;
					else if ( midThreshold > cellNumericValue )
					{
						actualMin = minThreshold;
						actualMax = midThreshold;
						color1 = MinimumThreshold.FormatColorResolved;
						color2 = MidpointThreshold.FormatColorResolved;
					}
					else
					{
						actualMin = midThreshold;
						actualMax = maxThreshold;
						color1 = MidpointThreshold.FormatColorResolved;
						color2 = MaximumThreshold.FormatColorResolved;
					}
				}
				else
				{
					actualMin = minThreshold;
					actualMax = maxThreshold;
					color1 = MinimumThreshold.FormatColorResolved;
					color2 = MaximumThreshold.FormatColorResolved;
				}

				double actualRange = actualMax - actualMin;

				// If one side has no color, the other side's color is used. Equal colors or a
				// zero-width range skip interpolation.
				if ( null == color1 )
					resultColor = color2;
				else if ( null == color2 )
					resultColor = color1;
				else if ( color1 == color2 || actualRange == 0 )
					resultColor = color1;
				else
				{
					Color resolvedC1 = color1.GetResolvedColor( Workbook );
					Color resolvedC2 = color2.GetResolvedColor( Workbook );
					// Worked example: with a range of 10 to 30 and a value of 15, the percent is 5
					// / 20 = 0.25, so each ARGB channel moves a quarter of the way from color1 to
					// color2.
					double cellPositionInRange = cellNumericValue - actualMin;
					double percent = Math.Abs( cellPositionInRange / actualRange );

					Color fmtColor = Color.FromArgb(
						InterpolateColorValue( resolvedC1.A, resolvedC2.A, percent ),
						InterpolateColorValue( resolvedC1.R, resolvedC2.R, percent ),
						InterpolateColorValue( resolvedC1.G, resolvedC2.G, percent ),
						InterpolateColorValue( resolvedC1.B, resolvedC2.B, percent ) );

					resultColor = new WorkbookColorInfo( fmtColor );
				}
			}

			// If resultColor is now null, skip this condition formatting.
			if ( null == resultColor )
				return ConditionMatchResult.NoMatch;
			// A match carries the computed color instead of the plain Match result.
			return new ConditionMatchResult( resultColor );
		}
		#endregion MeetsCriteria

		#endregion Internal Methods

		#endregion Methods

		#region Fields

		#region Private Fields

		private ColorScaleType _colorScaleType;
		private ColorScaleCriterion _minimumThreshold;
		private ColorScaleCriterion _maximumThreshold;
		private ColorScaleCriterion _midpointThreshold;

		#endregion Private Fields

		#endregion Fields
	}

	#region ColorScaleCriterion
	/// <summary>
	/// Represents a color scale threshold.
	/// </summary>
	public sealed class ColorScaleCriterion : CriterionBase
	{
		#region Constants

		internal const string FormatColorPropertyName = "FormatColor";

		#endregion Constants

		#region Private Members

		/// <summary>
		/// Back-reference used for the scale type behind default colors, for workbook lookup and
		/// for change notifications.
		/// </summary>
		private ColorScaleConditionalFormat _owner;
		private ColorScaleCriterionThreshold _threshold;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Each threshold starts with its own default condition value. Clone builds through this
		/// constructor and then overwrites that value via InitializeFrom.
		/// </summary>
		internal ColorScaleCriterion( ColorScaleConditionalFormat owner, ColorScaleCriterionThreshold threshold )
		{
			_owner = owner;
			_threshold = threshold;

			switch ( _threshold )
			{
				case ColorScaleCriterionThreshold.Minimum:
					InternalConditionValue.InitializeValue( FormatConditionValueType.LowestValue );
					break;

				case ColorScaleCriterionThreshold.Midpoint:
					InternalConditionValue.InitializeValue( 50, FormatConditionValueType.Percentile );
					break;

				case ColorScaleCriterionThreshold.Maximum:
					InternalConditionValue.InitializeValue( FormatConditionValueType.HighestValue );
					break;
			}
		}

		#endregion Constructor

		#region Constants

		#region ChangeInfos

		#region FormatColorID
		/// <summary>
		/// Index into _ChangeInfos; NextID sizes the array.
		/// </summary>
		private const int FormatColorID = 0;
		#endregion FormatColorID

		#region NextID
		private const int NextID = FormatColorID + 1;
		#endregion NextID

		#region _ChangeInfos
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		#endregion _ChangeInfos

		#endregion ChangeInfos

		#endregion Constants

		#region Properties

		#region Public Properties

		#region FormatColor

		/// <summary>
		/// Returns/sets the color you want to use for cells that fall within the
		/// criterion. Set to null to not use color formatting and reset back to
		/// the default value.
		/// </summary>
		public WorkbookColorInfo FormatColor
		{
			get
			{
				return _formatColor;
			}
			set
			{
				// Unchanged values are ignored. Other writes go through the FormatColor
				// change-info entry.
				if ( value != _formatColor )
					_ChangeInfos[ FormatColorID ].UpdateField( this, ref _formatColor, value );
			}
		} 
		#endregion FormatColor

		#endregion Public Properties

		#region Internal Properties

		#region FormatColorResolved

		/// <summary>
		/// Falls back to the default for this threshold and the owner's current scale type when no
		/// explicit color is set. For the midpoint of a two-color scale, that default is null.
		/// </summary>
		internal WorkbookColorInfo FormatColorResolved
		{
 			get 
			{
				return null != _formatColor ? _formatColor
					: GetDefaultColor( Threshold, _owner.ColorScaleType ); 
			}
		}
		#endregion FormatColorResolved

		#region Owner
		internal override ThresholdConditionBase Owner
		{
			get { return _owner; }
		}
		#endregion Owner

		#region Threshold

		internal ColorScaleCriterionThreshold Threshold
		{
			get { return _threshold; }
		}
		#endregion Threshold

		#endregion Internal Properties

		#endregion Properties

		#region Methods

		#region Private Methods

		private static ChangeInfo CreateChangeInfo<TValue>( string name, Func<ColorScaleCriterion, TValue> getter, Action<ColorScaleCriterion, TValue> setter, Action<ColorScaleCriterion, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<ColorScaleCriterion, TValue>( name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[ NextID ];

			ChangeInfo.PopulateArray( infos, FormatColorID, CreateChangeInfo<WorkbookColorInfo>( FormatColorPropertyName, d => d.FormatColor, ( d, v ) => d.FormatColor = v ) );

			return infos;
		}

		#endregion Private Methods

		#region Internal Methods

		#region Clone

		/// <summary>
		/// The clone takes its threshold and color from this instance but belongs to targetOwner.
		/// </summary>
		internal ColorScaleCriterion Clone(ColorScaleConditionalFormat targetOwner, bool keepSourceFormatting)
		{
			ColorScaleCriterion clone = new ColorScaleCriterion( targetOwner, _threshold );
			clone.InitializeFrom( this, keepSourceFormatting );

			return clone;
		}
		#endregion Clone

		#region InitializeFrom

		internal override void InitializeFrom( CriterionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			ColorScaleCriterion csc = source as ColorScaleCriterion;
			_threshold = csc._threshold;

			// With keepSourceFormatting, the color goes through Utilities.ToResolved using the
			// source owner's workbook, or null when the source has no owner. Otherwise the same
			// color reference is kept.
			this._formatColor = keepSourceFormatting ? Utilities.ToResolved( csc._formatColor, csc._owner != null ? csc._owner.Workbook : null ) : csc._formatColor;
		}
		#endregion InitializeFrom

		#region OnConditionValuePropertyChanged

		/// <summary>
		/// Forwards condition-value changes to the owner, which adds the threshold prefix before
		/// raising the notification.
		/// </summary>
		internal override void OnConditionValuePropertyChanged( ConditionValue sender, string propertyName )
		{
			_owner.OnCriterionPropertyChange(this, propertyName );
		}
		#endregion OnConditionValuePropertyChanged

		#region ValidateValueType

		internal override void ValidateValueType( ConditionValue sender, double value, FormatConditionValueType valueType )
		{
			bool isMinimum = this.Threshold == ColorScaleCriterionThreshold.Minimum;
			bool isMaximum = this.Threshold == ColorScaleCriterionThreshold.Maximum;
			bool isMidPoint = isMaximum;
				
			bool throwException = false;
			// The automatic minimum and maximum value types are always rejected for color scale thresholds.
			switch ( valueType )
			{
				case FormatConditionValueType.LowestValue:
					// LowestValue is accepted only on the minimum threshold.
					throwException = !isMinimum;
					break;
				case FormatConditionValueType.HighestValue:
					throwException = !isMidPoint;
					break;
				case FormatConditionValueType.AutomaticMinimum:
				case FormatConditionValueType.AutomaticMaximum:
					throwException = true;
					break;
				default:
					break;
			}

			// Throws ArgumentException naming the rejected value type.
			if ( throwException )
				throw new ArgumentException( Utilities.GetString( "LE_InvalidValueType", valueType ) );
		}
		#endregion ValidateValueType

		#endregion Internal Methods

		#region Internal Serialization Methods

		#region ShouldSerializeFormatColor

		internal bool ShouldSerializeFormatColor()
		{
			return null != _formatColor;
		}
		#endregion ShouldSerializeFormatColor

		#region ShouldSerialize

		/// <summary>
		/// A criterion is written out when the base class has data to serialize or when an explicit
		/// color is set. Default colors are never stored, because GetDefaultColor supplies them.
		/// </summary>
		internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || ShouldSerializeFormatColor();
		}

		#endregion ShouldSerialize

		#endregion Internal Serialization Methods

		#endregion Methods

		#region Fields

		#region Private Fields

		/// <summary>
		/// Defaults used through FormatColorResolved when no explicit color is set. The two-color
		/// and three-color scales use separate sets.
		/// </summary>
		private static readonly WorkbookColorInfo _defaultColorMin2Color = new WorkbookColorInfo( Color.FromArgb( 0xff, 0xff, 0x71, 0x28 ) );
		private static readonly WorkbookColorInfo _defaultColorMax2Color = new WorkbookColorInfo( Color.FromArgb( 0xff, 0xff, 0xef, 0x9c ) );

		private static readonly WorkbookColorInfo _defaultColorMin3Color = new WorkbookColorInfo( Color.FromArgb( 0xff, 0xF8, 0x69, 0x6B ) );
		private static readonly WorkbookColorInfo _defaultColorMid3Color = new WorkbookColorInfo( Color.FromArgb( 0xff, 0xff, 0xeb, 0x84 ) );
		private static readonly WorkbookColorInfo _defaultColorMax3Color = new WorkbookColorInfo( Color.FromArgb( 0xff, 0x63, 0xbe, 0x7b ) );

		private WorkbookColorInfo _formatColor;

		#endregion Private Fields

		#endregion Fields

		#region Internal Methods

		#region GetDefaultColor
		/// <summary>
		/// Returns null for any pairing not listed, which includes the midpoint of a two-color
		/// scale.
		/// </summary>
		private WorkbookColorInfo GetDefaultColor(ColorScaleCriterionThreshold threshold, ColorScaleType type)
		{
			WorkbookColorInfo result = null;

			switch (type)
			{
				case ColorScaleType.TwoColor:
					switch (threshold)
					{
						case ColorScaleCriterionThreshold.Minimum:
							result = _defaultColorMin2Color;
							break;
						case ColorScaleCriterionThreshold.Maximum:
							result = _defaultColorMax2Color;
							break;
						default:
							break;
					}
					break;
				case ColorScaleType.ThreeColor:
					switch (threshold)
					{
						case ColorScaleCriterionThreshold.Minimum:
							result = _defaultColorMin3Color;
							break;
						case ColorScaleCriterionThreshold.Midpoint:
							result = _defaultColorMid3Color;
							break;
						case ColorScaleCriterionThreshold.Maximum:
							result = _defaultColorMax3Color;
							break;
						default:
							break;
					}
					break;
			}

			return result;
		}
		#endregion GetDefaultColor

		#region HasCrossSheetReference
		internal bool HasCrossSheetReference
		{
			get
			{
				// Checks this criterion's formula against the owner's worksheet.
				return ConditionBase.HasCrossSheetReferenceHelper( Formula, Owner.Worksheet );
			}
		}
		#endregion HasCrossSheetReference
		#endregion Internal Methods

		#region Public Methods

		#region ToString
		/// <summary>
		/// Returns a string representation of the current object.
		/// </summary>
		/// <returns>String representation of the object.</returns>
		public override string ToString()
		{
			// Formats the threshold name and the value, separated by a colon.
			return string.Format("{0}: {1}", Threshold, Value);
		}
		#endregion ToString

		#endregion Public Methods
	}
	#endregion ColorScaleCriterion
}
