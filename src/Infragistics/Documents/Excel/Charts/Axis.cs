/*
 * Models one chart axis: its scale, units, tick marks, labels, gridlines, crossing point and
 * visibility. Every public setter goes through the change-tracking helpers of the base chart
 * object. Each tracked property has an integer ID that indexes a shared static array of change
 * descriptors, built once from getter and setter delegates, and setters pass that ID to
 * SetProperty, SetEnumProperty or SetBooleanProperty. Nine boolean properties are packed into one
 * short of flags rather than separate fields. Setting an explicit scale bound, base unit or label
 * spacing also clears the matching IsAuto flag, grouped into one transaction when both change.
 * Internal helpers resolve the crossing axis, axis IDs, scale bounds and the label number format
 * from the chart's axes, series and source cells.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Infragistics.Documents.Excel.Serialization;
using Inf = Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Specifies properties that define a chart axis.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplayString}")]
	public class Axis : ChartObject
	{
		#region Constants

		// Fields
		private const int AxisBetweenCategoriesID = 0;
		/// <summary>
		/// Each ID is an index into _ChangeInfos and is what the setters hand to the
		/// change-tracking helpers, so the IDs must stay distinct and lie below NextID, the size of
		/// that array.
		/// </summary>
		private const int AxisTitleID = 1;
		private const int BaseUnitID = 2;
		private const int BaseUnitIsAutoID = 3;
		private const int CategoryTypeID = 4;
		private const int CrossesID = 5;
		private const int CrossesAtID = 6;
		private const int DisplayUnitID = 7;
		private const int DisplayUnitCustomID = 8;
		private const int DisplayUnitLabelID = 9;
		private const int GapWidthID = 10;
		private const int LogBaseID = 11;
		private const int MajorGridLinesID = 12;
		private const int MajorTickMarkID = 13;
		private const int MajorUnitID = 14;
		private const int MajorUnitIsAutoID = 15;
		private const int MajorUnitScaleID = 16;
		private const int MaximumScaleID = 17;
		private const int MaximumScaleIsAutoID = 18;
		private const int MinimumScaleID = 19;
		private const int MinimumScaleIsAutoID = 20;
		private const int MinorGridLinesID = 21;
		private const int MinorTickMarkID = 22;
		private const int MinorUnitID = 23;
		private const int MinorUnitIsAutoID = 24;
		private const int MinorUnitScaleID = 25;
		private const int PositionID = 26;
		private const int ReversePlotOrderID = 27;
		private const int ScaleTypeID = 28;
		private const int TickLabelPositionID = 29;
		private const int TickLabelSpacingID = 30;
		private const int TickLabelSpacingIsAutoID = 31;
		private const int TickLinesID = 32;
		private const int TickMarkSpacingID = 33;
		private const int VisibleID = 34;

		/// <summary>
		/// NextID is the count of tracked properties and the length of the change-info array.
		/// Adding a property means giving it the next ID, raising this value and registering it in
		/// CreateChangeInfos, or its slot is never populated.
		/// </summary>
		private const int NextID = 35;

		/// <summary>
		/// Starting values of _majorUnit and _minorUnit; the major unit (1.0) is larger than the
		/// minor (0.2), the same relation SetMajorMinorUnit demands of explicit values.
		/// </summary>
		internal const double DefaultMajorUnit = 1.0;
		internal const double DefaultMinorUnit = 0.2;

		/// <summary>
		/// Numeric axis IDs produced by AxisID and returned by GetCrossAxisID; the series axis uses
		/// 3, the same number as the secondary category axis.
		/// </summary>
		internal const int PRIMARY_CATEGORY_AXIS_ID = 0;
		internal const int PRIMARY_VALUE_AXIS_ID = 1;
		internal const int SECONDARY_VALUE_AXIS_ID = 2;
		internal const int SECONDARY_CATEGORY_AXIS_ID = 3;

		internal const int SERIES_AXIS_ID = 3;

		/// <summary>
		/// Inclusive upper bound for GapWidth; the setter's check rejects values below 0 or above
		/// this.
		/// </summary>
		internal const double MaximumGapWidth = 500.0;

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Initial flag set: the six IsAuto flags and Visible are on, while AxisBetweenCategories
		/// and ReversePlotOrder start off. As a number this is 2+4+8+16+32+128+256 = 446.
		/// </summary>
		private static readonly BitValues DefaultBitValues =
			BitValues.BaseUnitIsAuto |
			BitValues.MajorUnitIsAuto |
			BitValues.MaximumScaleIsAuto |
			BitValues.MinimumScaleIsAuto |
			BitValues.MinorUnitIsAuto |
			BitValues.TickLabelSpacingIsAuto |
			BitValues.Visible;

		/// <summary>
		/// _axisGroup and _type are fixed by the constructor; only Initialize can later replace
		/// _axisGroup, and neither field is change-tracked.
		/// </summary>
		private AxisGroup _axisGroup;
		private ChartTitle _axisTitle;
		private TimeUnit _baseUnit;
		/// <summary>
		/// Explicit crossing-axis override; when null, CrossAxisResolved derives the crossing axis
		/// from the chart's axis collection.
		/// </summary>
		private Axis _crossAxis;
		private double _displayUnitCustom;
		private DisplayUnitLabel _displayUnitLabel;
		/// <summary>
		/// Null is a valid gap width; the range check in the GapWidth setter applies only when a
		/// value is present.
		/// </summary>
		private double? _gapWidth;
		private ChartGridLines _majorGridLines;
		private double _maximumScale;
		private double _minimumScale;
		private ChartGridLines _minorGridLines;
		private TimeUnit _minorUnitScale;
		private AxisPosition _position;
		private TickLabels _tickLabels;
		private ChartTickLines _tickLines;
		private AxisType _type;

		/// <summary>
		/// Backing store for all nine boolean properties. Read it through GetBit and change it
		/// through SetBooleanProperty, because SetBit alone records no change and raises no
		/// notification.
		/// </summary>
		private BitValues _bits = DefaultBitValues;
		private CategoryType _categoryType = CategoryType.AutomaticScale;
		private AxisCrosses _crosses = AxisCrosses.Automatic;
		/// <summary>
		/// -1 marks a crossing value that was never set: the CrossesAt getter reports it as 0 and
		/// CrossesAtResolved reports it as null. Any negative value is treated the same way.
		/// </summary>
		private double _crossesAt = -1.0;
		private DisplayUnit _displayUnit = DisplayUnit.None;
		private double _logBase = 10.0;
		private TickMark _majorTickMark = TickMark.Cross;
		private double _majorUnit = DefaultMajorUnit;
		private TimeUnit _majorUnitScale = TimeUnit.Months;
		private TickMark _minorTickMark = TickMark.Inside;
		private double _minorUnit = DefaultMinorUnit;
		private ScaleType _scaleType = ScaleType.Linear;
		private TickLabelPosition _tickLabelPosition = TickLabelPosition.NextToAxis;
		private int _tickLabelSpacing = 1;
		private int _tickMarkSpacing = 1;

		#endregion Member Variables

		#region Change Info

		#region CreateChangeInfo

		/// <summary>
		/// Wraps the ChangeInfo&lt;Axis, TValue&gt; constructor so each registration only names the
		/// property, action and delegates; unless overridden, a change is undoable and requires the
		/// FormatCells worksheet permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<Axis, TValue> getter,
			Action<Axis, TValue> setter,
			Action<Axis, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<Axis, TValue>(
				name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		#endregion CreateChangeInfo

		#region CreateChangeInfos

		/// <summary>
		/// Builds the descriptor table once. PopulateArray places each entry at its ID, so the
		/// calls below need not follow ID order (ReversePlotOrder is registered before Position).
		/// Every setter delegate goes through the property itself, so a value applied through a
		/// descriptor runs that property's checks and side effects, such as clearing an IsAuto
		/// flag.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray(changeInfos, AxisBetweenCategoriesID,
				CreateChangeInfo<bool>("AxisBetweenCategories",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.AxisBetweenCategories; },
					delegate(Axis d, bool v) { d.AxisBetweenCategories = v; }));

			ChangeInfo.PopulateArray(changeInfos, AxisTitleID,
				CreateChangeInfo<ChartTitle>("AxisTitle",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.AxisTitle; },
					delegate(Axis d, ChartTitle v) { d.AxisTitle = v; }));

			ChangeInfo.PopulateArray(changeInfos, BaseUnitID,
				CreateChangeInfo<TimeUnit>("BaseUnit",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.BaseUnit; },
					delegate(Axis d, TimeUnit v) { d.BaseUnit = v; }));

			ChangeInfo.PopulateArray(changeInfos, BaseUnitIsAutoID,
				CreateChangeInfo<bool>("BaseUnitIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.BaseUnitIsAuto; },
					delegate(Axis d, bool v) { d.BaseUnitIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, CategoryTypeID,
				CreateChangeInfo<CategoryType>("CategoryType",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.CategoryType; },
					delegate(Axis d, CategoryType v) { d.CategoryType = v; }));

			ChangeInfo.PopulateArray(changeInfos, CrossesID,
				CreateChangeInfo<AxisCrosses>("Crosses",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.Crosses; },
					delegate(Axis d, AxisCrosses v) { d.Crosses = v; }));

			ChangeInfo.PopulateArray(changeInfos, CrossesAtID,
				CreateChangeInfo<double>("CrossesAt",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.CrossesAt; },
					delegate(Axis d, double v) { d.CrossesAt = v; }));

			ChangeInfo.PopulateArray(changeInfos, DisplayUnitID,
				CreateChangeInfo<DisplayUnit>("DisplayUnit",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.DisplayUnit; },
					delegate(Axis d, DisplayUnit v) { d.DisplayUnit = v; }));

			ChangeInfo.PopulateArray(changeInfos, DisplayUnitCustomID,
				CreateChangeInfo<double>("DisplayUnitCustom",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.DisplayUnitCustom; },
					delegate(Axis d, double v) { d.DisplayUnitCustom = v; }));

			ChangeInfo.PopulateArray(changeInfos, DisplayUnitLabelID,
				CreateChangeInfo<DisplayUnitLabel>("DisplayUnitLabel",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.DisplayUnitLabel; },
					delegate(Axis d, DisplayUnitLabel v) { d.DisplayUnitLabel = v; }));

			ChangeInfo.PopulateArray(changeInfos, GapWidthID,
				CreateChangeInfo<double?>("GapWidth",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.GapWidth; },
					delegate(Axis d, double? v) { d.GapWidth = v; }));

			ChangeInfo.PopulateArray(changeInfos, LogBaseID,
				CreateChangeInfo<double>("LogBase",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.LogBase; },
					delegate(Axis d, double v) { d.LogBase = v; }));

			ChangeInfo.PopulateArray(changeInfos, MajorGridLinesID,
				CreateChangeInfo<ChartGridLines>("MajorGridLines",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MajorGridLines; },
					delegate(Axis d, ChartGridLines v) { d.MajorGridLines = v; }));

			ChangeInfo.PopulateArray(changeInfos, MajorTickMarkID,
				CreateChangeInfo<TickMark>("MajorTickMark",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MajorTickMark; },
					delegate(Axis d, TickMark v) { d.MajorTickMark = v; }));

			// MajorUnit and MinorUnit are applied here through their internal setters, which
			// neither check the major/minor ordering nor clear the IsAuto flags; that combination
			// is done by SetMajorMinorUnit.
			ChangeInfo.PopulateArray(changeInfos, MajorUnitID,
				CreateChangeInfo<double>("MajorUnit",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MajorUnit; },
					delegate(Axis d, double v) { d.MajorUnit = v; }));

			ChangeInfo.PopulateArray(changeInfos, MajorUnitIsAutoID,
				CreateChangeInfo<bool>("MajorUnitIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MajorUnitIsAuto; },
					delegate(Axis d, bool v) { d.MajorUnitIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, MajorUnitScaleID,
				CreateChangeInfo<TimeUnit>("MajorUnitScale",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MajorUnitScale; },
					delegate(Axis d, TimeUnit v) { d.MajorUnitScale = v; }));

			ChangeInfo.PopulateArray(changeInfos, MaximumScaleID,
				CreateChangeInfo<double>("MaximumScale",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MaximumScale; },
					delegate(Axis d, double v) { d.MaximumScale = v; }));

			ChangeInfo.PopulateArray(changeInfos, MaximumScaleIsAutoID,
				CreateChangeInfo<bool>("MaximumScaleIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MaximumScaleIsAuto; },
					delegate(Axis d, bool v) { d.MaximumScaleIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinimumScaleID,
				CreateChangeInfo<double>("MinimumScale",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinimumScale; },
					delegate(Axis d, double v) { d.MinimumScale = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinimumScaleIsAutoID,
				CreateChangeInfo<bool>("MinimumScaleIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinimumScaleIsAuto; },
					delegate(Axis d, bool v) { d.MinimumScaleIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinorGridLinesID,
				CreateChangeInfo<ChartGridLines>("MinorGridLines",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinorGridLines; },
					delegate(Axis d, ChartGridLines v) { d.MinorGridLines = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinorTickMarkID,
				CreateChangeInfo<TickMark>("MinorTickMark",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinorTickMark; },
					delegate(Axis d, TickMark v) { d.MinorTickMark = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinorUnitID,
				CreateChangeInfo<double>("MinorUnit",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinorUnit; },
					delegate(Axis d, double v) { d.MinorUnit = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinorUnitIsAutoID,
				CreateChangeInfo<bool>("MinorUnitIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinorUnitIsAuto; },
					delegate(Axis d, bool v) { d.MinorUnitIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, MinorUnitScaleID,
				CreateChangeInfo<TimeUnit>("MinorUnitScale",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.MinorUnitScale; },
					delegate(Axis d, TimeUnit v) { d.MinorUnitScale = v; }));

			ChangeInfo.PopulateArray(changeInfos, ReversePlotOrderID,
				CreateChangeInfo<bool>("ReversePlotOrder",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.ReversePlotOrder; },
					delegate(Axis d, bool v) { d.ReversePlotOrder = v; }));

			ChangeInfo.PopulateArray(changeInfos, PositionID,
				CreateChangeInfo<AxisPosition>("Position",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.Position; },
					delegate(Axis d, AxisPosition v) { d.Position = v; }));

			ChangeInfo.PopulateArray(changeInfos, ScaleTypeID,
				CreateChangeInfo<ScaleType>("ScaleType",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.ScaleType; },
					delegate(Axis d, ScaleType v) { d.ScaleType = v; }));

			ChangeInfo.PopulateArray(changeInfos, TickLabelPositionID,
				CreateChangeInfo<TickLabelPosition>("TickLabelPosition",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.TickLabelPosition; },
					delegate(Axis d, TickLabelPosition v) { d.TickLabelPosition = v; }));

			ChangeInfo.PopulateArray(changeInfos, TickLabelSpacingID,
				CreateChangeInfo<int>("TickLabelSpacing",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.TickLabelSpacing; },
					delegate(Axis d, int v) { d.TickLabelSpacing = v; }));

			ChangeInfo.PopulateArray(changeInfos, TickLabelSpacingIsAutoID,
				CreateChangeInfo<bool>("TickLabelSpacingIsAuto",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.TickLabelSpacingIsAuto; },
					delegate(Axis d, bool v) { d.TickLabelSpacingIsAuto = v; }));

			ChangeInfo.PopulateArray(changeInfos, TickMarkSpacingID,
				CreateChangeInfo<int>("TickMarkSpacing",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.TickMarkSpacing; },
					delegate(Axis d, int v) { d.TickMarkSpacing = v; }));

			ChangeInfo.PopulateArray(changeInfos, TickLinesID,
				CreateChangeInfo<ChartTickLines>("TickLines",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.TickLines; },
					delegate(Axis d, ChartTickLines v) { d.TickLines = v; }));

			ChangeInfo.PopulateArray(changeInfos, VisibleID,
				CreateChangeInfo<bool>("Visible",
					ExcelChangeAction.ChartModify,
					delegate(Axis d) { return d.Visible; },
					delegate(Axis d, bool v) { d.Visible = v; }));

			return changeInfos;
		}

		#endregion CreateChangeInfos

		/// <summary>
		/// Static and shared by every Axis, built at type initialization and indexed by the ID
		/// constants from GetChangeInfo and SetBooleanProperty.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion Change Info

		#region AxisBitValues enum

		/// <summary>
		/// Specified properties for axes. These values are designed to be bit
		/// masked (2^n) so they can be ORed together.
		/// </summary>
		[Flags]
		private enum BitValues : short
		{
			/// <summary>
			/// Single-bit flags so several fit in _bits; a new flag needs the next unused power of
			/// two, and the short backing type leaves room up to 16384.
			/// </summary>
			AxisBetweenCategories = 1,
			BaseUnitIsAuto = 2,
			MajorUnitIsAuto = 4,
			MaximumScaleIsAuto = 8,
			MinimumScaleIsAuto = 16,
			MinorUnitIsAuto = 32,
			ReversePlotOrder = 64,
			TickLabelSpacingIsAuto = 128,
			Visible = 256,
		}

		#endregion //AxisBitValues enum

		#region Constructor

		/// <summary>
		/// Fields are written directly rather than through setters, so these defaults are not
		/// recorded as changes. For every other type and group combination the field initializers
		/// stand, such as Crosses Automatic and the Visible bit on.
		/// </summary>
		internal Axis(IChartObject owner, AxisType type, AxisGroup group)
			: base(owner)
		{
			this._axisGroup = group;
			this._type = type;

			// A secondary category axis crosses at the maximum and is hidden by default.
			if (type == AxisType.Category && group == AxisGroup.Secondary)
			{
				this._crosses = AxisCrosses.Maximum;
				this.SetBit(BitValues.Visible, false);
			}
		}

		#endregion Constructor

		#region Base Class Overrides

		#region GetChangeInfo
		/// <summary>
		/// Returns the shared descriptor for a tracked property; the index must be one of the ID
		/// constants, as anything outside 0 to NextID-1 throws IndexOutOfRangeException.
		/// </summary>
		internal override ChangeInfo GetChangeInfo(int index)
		{
			return _ChangeInfos[index];
		}

		#endregion GetChangeInfo

		#region IterateFormulasImpl

		/// <summary>
		/// Forwards only to the axis title and the display unit label, skipping either when null;
		/// gridlines, tick lines and tick labels are not visited here.
		/// </summary>
		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			if (this._axisTitle != null)
			{
				this._axisTitle.IterateFormulasImpl(callback);
			}

			if (this._displayUnitLabel != null)
			{
				this._displayUnitLabel.IterateFormulasImpl(callback);
			}
		}

		#endregion IterateFormulasImpl

		#region IsReferencingAnythingInRegionImpl

		/// <summary>
		/// Returns true as soon as the title, then the display unit label, reports a reference into
		/// the region; false when neither exists or neither references it.
		/// </summary>
		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			if (this._axisTitle != null && this._axisTitle.IsReferencingAnythingInRegionImpl(ws, region))
			{
				return true;
			}

			if (this._displayUnitLabel != null && this._displayUnitLabel.IsReferencingAnythingInRegionImpl(ws, region))
			{
				return true;
			}

			return false;
		}

		#endregion IsReferencingAnythingInRegionImpl

		#region OnShiftRegionImpl

		/// <summary>
		/// Shifts the formulas of the same two children as IterateFormulasImpl, passing the
		/// callback and shift details through unchanged.
		/// </summary>
		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (this._axisTitle != null)
			{
				this._axisTitle.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
			}

			if (this._displayUnitLabel != null)
			{
				this._displayUnitLabel.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
			}
		}

		#endregion OnShiftRegionImpl

		#region VerifyFormulasImpl

		/// <summary>
		/// Lets the title and display unit label check their formulas after a worksheet is removed;
		/// a missing child is skipped.
		/// </summary>
		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			if (this._axisTitle != null)
			{
				this._axisTitle.VerifyFormulasImpl(removedWorksheet);
			}

			if (this._displayUnitLabel != null)
			{
				this._displayUnitLabel.VerifyFormulasImpl(removedWorksheet);
			}
		}

		#endregion VerifyFormulasImpl
		#endregion Base Class Overrides

		#region Properties

		#region Public Properties

		#region AxisBetweenCategories

		/// <summary>
		/// Stored as a flag bit; SetBooleanProperty records the change and raises the
		/// property-changed notification only when the bit actually flips.
		/// </summary>
		public bool AxisBetweenCategories
		{
			get { return this.GetBit(BitValues.AxisBetweenCategories); }
			set { this.SetBooleanProperty(AxisBetweenCategoriesID, BitValues.AxisBetweenCategories, value); }
		}

		#endregion AxisBetweenCategories

		#region AxisGroup

		public AxisGroup AxisGroup
		{
			get { return this._axisGroup; }
		}

		#endregion AxisGroup

		#region AxisTitle

		/// <summary>
		/// Order matters: the equality check keeps a reassigned title from being detached; the new
		/// title must share this axis's owner and is attached before the old one is detached with
		/// Initialize(null), and only then does SetProperty change the field. Assigning null just
		/// detaches the current title.
		/// </summary>
		public ChartTitle AxisTitle
		{
			get { return this._axisTitle; }
			set
			{
				ChartTitle oldValue = this._axisTitle;

				if (value == oldValue)
					return;

				if (value != null)
				{
					ChartObject.VerifyOwner(value.Owner, this.Owner);
					value.Initialize(this);
				}

				if (oldValue != null)
					oldValue.Initialize(null);

				this.SetProperty<Axis, ChartTitle>(this, AxisTitleID, ref this._axisTitle, value, null);
			}
		}

		#endregion AxisTitle

		#region BaseUnit

		public TimeUnit BaseUnit
		{
			get { return this._baseUnit; }
			set
			{
				if (value == this._baseUnit)
					return;

				// The enum value and the chart type are both checked before anything is written.
				Utilities.VerifyEnumValue<TimeUnit>(value);
				this.VerifyChartTypeIsModifiable();

				// Setting a base unit also switches BaseUnitIsAuto off. When the flag is still on,
				// two changes happen, so they share one ChartModify transaction; when it is
				// already off, SetBooleanProperty returns early, no transaction is opened and null
				// is passed to OnTransactionalChangeEnd.
				object transaction = this.BaseUnitIsAuto
					? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify)
					: null;

				this.SetProperty<Axis, TimeUnit>(this, BaseUnitID, ref this._baseUnit, value, null);
				// Clearing the flag after storing the value pins it; without this line the flag
				// would stay on beside an explicit unit.
				this.BaseUnitIsAuto = false;

				this.OnTransactionalChangeEnd(transaction);
			}
		}

		#endregion BaseUnit

		#region BaseUnitIsAuto

		public bool BaseUnitIsAuto
		{
			get { return this.GetBit(BitValues.BaseUnitIsAuto); }
			set { this.SetBooleanProperty(BaseUnitIsAutoID, BitValues.BaseUnitIsAuto, value); }
		}

		#endregion BaseUnitIsAuto

		#region CategoryType

		/// <summary>
		/// Enum setters compare first so an unchanged value is never recorded; SetEnumProperty
		/// receives the ID, the backing field and the new value.
		/// </summary>
		public CategoryType CategoryType
		{
			get { return this._categoryType; }
			set
			{
				if (value != this._categoryType)
					this.SetEnumProperty<Axis, CategoryType>(this, CategoryTypeID, ref this._categoryType, value);
			}
		}

		#endregion CategoryType

		#region Crosses

		public AxisCrosses Crosses
		{
			get { return this._crosses; }
			set
			{
				if (value != this._crosses)
					this.SetEnumProperty<Axis, AxisCrosses>(this, CrossesID, ref this._crosses, value);
			}
		}

		#endregion Crosses

		#region CrossesAt

		/// <summary>
		/// The getter hides the -1 sentinel by returning 0. The setter goes through SetCrossesAt
		/// with setCrosses true, so assigning a new value, for example 2.5, also switches Crosses
		/// to Custom.
		/// </summary>
		public double CrossesAt
		{
			get { return this._crossesAt >= 0 ? this._crossesAt : 0; }
			set { this.SetCrossesAt(value, true); }
		}

		#endregion CrossesAt

		#region DisplayUnit

		public DisplayUnit DisplayUnit
		{
			get { return this._displayUnit; }
			set
			{
				if (value != this._displayUnit)
					this.SetEnumProperty<Axis, DisplayUnit>(this, DisplayUnitID, ref this._displayUnit, value);
			}
		}

		#endregion DisplayUnit

		#region DisplayUnitCustom

		/// <summary>
		/// The range check handed to SetProperty accepts 0 through 1e308.
		/// </summary>
		public double DisplayUnitCustom
		{
			get { return this._displayUnitCustom; }
			set
			{
				if (value == this._displayUnitCustom)
					return;

				this.SetProperty<Axis, double>(this, DisplayUnitCustomID, ref this._displayUnitCustom, value,
					delegate(double v)
					{
						Infragistics.Documents.Core.Utilities.VerifyValueInRange<double>(v, "DisplayUnitCustom", 0.0, 1e308);
					});
			}
		}

		#endregion DisplayUnitCustom

		#region DisplayUnitLabel

		public DisplayUnitLabel DisplayUnitLabel
		{
			get { return this._displayUnitLabel; }
			set
			{
				DisplayUnitLabel oldValue = this._displayUnitLabel;

				if (value == oldValue)
					return;

				if (value != null)
				{
					ChartObject.VerifyOwner(value.Owner, this.Owner);
					value.Initialize(this);
				}

				if (oldValue != null)
					oldValue.Initialize(null);

				this.SetProperty<Axis, DisplayUnitLabel>(this, DisplayUnitLabelID, ref this._displayUnitLabel, value, null);
			}
		}

		#endregion DisplayUnitLabel

		#region GapWidth

		/// <summary>
		/// Null clears the gap width; a value must lie between 0 and MaximumGapWidth (500), so 150
		/// passes while 600 makes the check handed to SetProperty throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public double? GapWidth
		{
			get { return this._gapWidth; }
			set
			{
				if (value == this._gapWidth)
					return;

				this.SetProperty<Axis, double?>(this, GapWidthID, ref this._gapWidth, value,
					delegate(double? v)
					{
						if (v.HasValue && (v.Value < 0 || v.Value > MaximumGapWidth))
							throw new ArgumentOutOfRangeException("value");
					});
			}
		}

		#endregion GapWidth

		#region LogBase

		/// <summary>
		/// Bases below 2 are rejected by the check handed to SetProperty; 2 and the default 10
		/// pass, 1.5 does not. Whole numbers are not required.
		/// </summary>
		public double LogBase
		{
			get { return this._logBase; }
			set
			{
				if (value == this._logBase)
					return;

				this.SetProperty<Axis, double>(this, LogBaseID, ref this._logBase, value,
					delegate(double v)
					{
						if (v < 2)
							throw new ArgumentOutOfRangeException();
					});
			}
		}

		#endregion LogBase

		#region MajorGridLines

		/// <summary>
		/// Same attach-then-detach order as AxisTitle, but the new gridlines are initialized with
		/// GridLineType.Major, tying them to the major role.
		/// </summary>
		public ChartGridLines MajorGridLines
		{
			get { return this._majorGridLines; }
			set
			{
				ChartGridLines oldValue = this._majorGridLines;

				if (value == oldValue)
					return;

				if (value != null)
				{
					ChartObject.VerifyOwner(value.Owner, this.Owner);
					value.Initialize(this, GridLineType.Major);
				}

				if (oldValue != null)
					oldValue.Initialize(null);

				this.SetProperty<Axis, ChartGridLines>(this, MajorGridLinesID, ref this._majorGridLines, value, null);
			}
		}

		#endregion MajorGridLines

		#region MajorTickMark

		public TickMark MajorTickMark
		{
			get { return this._majorTickMark; }
			set
			{
				if (value != this._majorTickMark)
					this.SetEnumProperty<Axis, TickMark>(this, MajorTickMarkID, ref this._majorTickMark, value);
			}
		}

		#endregion MajorTickMark

		#region MajorUnitIsAuto

		public bool MajorUnitIsAuto
		{
			get { return this.GetBit(BitValues.MajorUnitIsAuto); }
			set { this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, value); }
		}

		#endregion MajorUnitIsAuto

		#region MajorUnit

		/// <summary>
		/// The setter is internal and neither compares against MinorUnit nor clears
		/// MajorUnitIsAuto; public callers change units through SetMajorMinorUnit.
		/// </summary>
		public double MajorUnit
		{
			get { return this._majorUnit; }
			internal set
			{
				if (value != this._majorUnit)
					this.SetProperty<Axis, double>(this, MajorUnitID, ref this._majorUnit, value, null);
			}
		}

		#endregion MajorUnit

		#region MajorUnitScale

		public TimeUnit MajorUnitScale
		{
			get { return this._majorUnitScale; }
			set
			{
				if (value != this._majorUnitScale)
					this.SetEnumProperty<Axis, TimeUnit>(this, MajorUnitScaleID, ref this._majorUnitScale, value);
			}
		}

		#endregion MajorUnitScale

		#region MaximumScale

		/// <summary>
		/// Same pattern as BaseUnit: writing an explicit maximum pins it by clearing
		/// MaximumScaleIsAuto, inside one transaction only when the flag was still set.
		/// </summary>
		public double MaximumScale
		{
			get { return this._maximumScale; }
			set
			{
				if (value == this._maximumScale)
					return;

				this.VerifyChartTypeIsModifiable();

				object transaction = this.MaximumScaleIsAuto
					? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify)
					: null;

				this.SetProperty<Axis, double>(this, MaximumScaleID, ref this._maximumScale, value, null);
				this.MaximumScaleIsAuto = false;

				this.OnTransactionalChangeEnd(transaction);
			}
		}

		#endregion MaximumScale

		#region MaximumScaleIsAuto

		public bool MaximumScaleIsAuto
		{
			get { return this.GetBit(BitValues.MaximumScaleIsAuto); }
			set { this.SetBooleanProperty(MaximumScaleIsAutoID, BitValues.MaximumScaleIsAuto, value); }
		}

		#endregion MaximumScaleIsAuto

		#region MinimumScale

		/// <summary>
		/// Mirrors MaximumScale for the lower bound, clearing MinimumScaleIsAuto the same way.
		/// </summary>
		public double MinimumScale
		{
			get { return this._minimumScale; }
			set
			{
				if (value == this._minimumScale)
					return;

				this.VerifyChartTypeIsModifiable();

				object transaction = this.MinimumScaleIsAuto
					? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify)
					: null;

				this.SetProperty<Axis, double>(this, MinimumScaleID, ref this._minimumScale, value, null);
				this.MinimumScaleIsAuto = false;

				this.OnTransactionalChangeEnd(transaction);
			}
		}

		#endregion MinimumScale

		#region MinimumScaleIsAuto

		public bool MinimumScaleIsAuto
		{
			get { return this.GetBit(BitValues.MinimumScaleIsAuto); }
			set { this.SetBooleanProperty(MinimumScaleIsAutoID, BitValues.MinimumScaleIsAuto, value); }
		}

		#endregion MinimumScaleIsAuto

		#region MinorGridLines

		/// <summary>
		/// Mirrors MajorGridLines, initializing the new gridlines with GridLineType.Minor instead.
		/// </summary>
		public ChartGridLines MinorGridLines
		{
			get { return this._minorGridLines; }
			set
			{
				ChartGridLines oldValue = this._minorGridLines;

				if (value == oldValue)
					return;

				if (value != null)
				{
					ChartObject.VerifyOwner(value.Owner, this.Owner);
					value.Initialize(this, GridLineType.Minor);
				}

				if (oldValue != null)
					oldValue.Initialize(null);

				this.SetProperty<Axis, ChartGridLines>(this, MinorGridLinesID, ref this._minorGridLines, value, null);
			}
		}

		#endregion MinorGridLines

		#region MinorTickMark

		public TickMark MinorTickMark
		{
			get { return this._minorTickMark; }
			set
			{
				if (value != this._minorTickMark)
					this.SetEnumProperty<Axis, TickMark>(this, MinorTickMarkID, ref this._minorTickMark, value);
			}
		}

		#endregion MinorTickMark

		#region MinorUnit

		public double MinorUnit
		{
			get { return this._minorUnit; }
			internal set
			{
				if (value != this._minorUnit)
					this.SetProperty<Axis, double>(this, MinorUnitID, ref this._minorUnit, value, null);
			}
		}

		#endregion MinorUnit

		#region MinorUnitIsAuto

		public bool MinorUnitIsAuto
		{
			get { return this.GetBit(BitValues.MinorUnitIsAuto); }
			set { this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, value); }
		}

		#endregion MinorUnitIsAuto

		#region MinorUnitScale

		public TimeUnit MinorUnitScale
		{
			get { return this._minorUnitScale; }
			set
			{
				if (value != this._minorUnitScale)
					this.SetEnumProperty<Axis, TimeUnit>(this, MinorUnitScaleID, ref this._minorUnitScale, value);
			}
		}

		#endregion MinorUnitScale

		#region Position

		public AxisPosition Position
		{
			get { return this._position; }
			set
			{
				if (value != this._position)
					this.SetEnumProperty<Axis, AxisPosition>(this, PositionID, ref this._position, value);
			}
		}

		#endregion Position

		#region ReversePlotOrder

		public bool ReversePlotOrder
		{
			get { return this.GetBit(BitValues.ReversePlotOrder); }
			set { this.SetBooleanProperty(ReversePlotOrderID, BitValues.ReversePlotOrder, value); }
		}

		#endregion ReversePlotOrder

		#region ScaleType

		public ScaleType ScaleType
		{
			get { return this._scaleType; }
			set
			{
				if (value != this._scaleType)
					this.SetEnumProperty<Axis, ScaleType>(this, ScaleTypeID, ref this._scaleType, value);
			}
		}

		#endregion ScaleType

		#region TickLabelPosition

		public TickLabelPosition TickLabelPosition
		{
			get { return this._tickLabelPosition; }
			set
			{
				if (value != this._tickLabelPosition)
					this.SetEnumProperty<Axis, TickLabelPosition>(this, TickLabelPositionID, ref this._tickLabelPosition, value);
			}
		}

		#endregion TickLabelPosition

		#region TickLabels

		/// <summary>
		/// Created lazily on first read and never replaced; it is not a tracked property, so
		/// creating it records no change. ResolveLabelFormat reads the field directly so that
		/// looking up a format does not create the object.
		/// </summary>
		public TickLabels TickLabels
		{
			get
			{
				if (this._tickLabels == null)
					this._tickLabels = new TickLabels(this);

				return this._tickLabels;
			}
		}

		#endregion TickLabels

		#region TickLabelSpacing

		/// <summary>
		/// The range 1 to 31999 is checked before the chart-type check and before any write; an
		/// explicit spacing then clears TickLabelSpacingIsAuto, within one transaction when the
		/// flag was set.
		/// </summary>
		public int TickLabelSpacing
		{
			get { return this._tickLabelSpacing; }
			set
			{
				if (value == this._tickLabelSpacing)
					return;

				Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(value, "TickLabelSpacing", 1.0, 31999.0);
				this.VerifyChartTypeIsModifiable();

				object transaction = this.TickLabelSpacingIsAuto
					? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify)
					: null;

				this.SetProperty<Axis, int>(this, TickLabelSpacingID, ref this._tickLabelSpacing, value, null);
				this.TickLabelSpacingIsAuto = false;

				this.OnTransactionalChangeEnd(transaction);
			}
		}

		#endregion TickLabelSpacing

		#region TickLabelSpacingIsAuto

		public bool TickLabelSpacingIsAuto
		{
			get { return this.GetBit(BitValues.TickLabelSpacingIsAuto); }
			set { this.SetBooleanProperty(TickLabelSpacingIsAutoID, BitValues.TickLabelSpacingIsAuto, value); }
		}

		#endregion TickLabelSpacingIsAuto

		#region TickLines

		/// <summary>
		/// Same attach-new, then detach-old sequence as AxisTitle, with the owner check done first.
		/// </summary>
		public ChartTickLines TickLines
		{
			get { return this._tickLines; }
			set
			{
				if (value == this._tickLines)
					return;

				if (value != null)
				{
					ChartObject.VerifyOwner(value.Owner, this.Owner);
					value.Initialize(this);
				}

				if (this._tickLines != null)
					this._tickLines.Initialize(null);

				this.SetProperty<Axis, ChartTickLines>(this, TickLinesID, ref this._tickLines, value, null);
			}
		}

		#endregion TickLines

		#region TickMarkSpacing

		/// <summary>
		/// Unlike TickLabelSpacing there is no IsAuto flag here; the same 1 to 31999 range is
		/// checked by the delegate handed to SetProperty.
		/// </summary>
		public int TickMarkSpacing
		{
			get { return this._tickMarkSpacing; }
			set
			{
				if (value == this._tickMarkSpacing)
					return;

				this.SetProperty<Axis, int>(this, TickMarkSpacingID, ref this._tickMarkSpacing, value,
					delegate(int v)
					{
						Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v, "TickMarkSpacing", 1.0, 31999.0);
					});
			}
		}

		#endregion TickMarkSpacing

		#region Type

		public AxisType Type
		{
			get { return this._type; }
		}

		#endregion Type

		#region Visible

		public bool Visible
		{
			get { return this.GetBit(BitValues.Visible); }
			set { this.SetBooleanProperty(VisibleID, BitValues.Visible, value); }
		}

		#endregion Visible

		#endregion Public Properties

		#region Internal Properties

		#region AxisID

		/// <summary>
		/// Maps type and group to the numeric IDs: a series axis is 3 whatever its group; otherwise
		/// primary category is 0, primary value 1, secondary value 2 and secondary category 3. For
		/// example a secondary value axis yields 2.
		/// </summary>
		internal int AxisID
		{
			get
			{
				if (this.Type == AxisType.SeriesAxis)
					return SERIES_AXIS_ID;

				bool isCategory = this.Type == AxisType.Category;

				if (this.AxisGroup == AxisGroup.Primary)
					return isCategory ? PRIMARY_CATEGORY_AXIS_ID : PRIMARY_VALUE_AXIS_ID;

				return isCategory ? SECONDARY_CATEGORY_AXIS_ID : SECONDARY_VALUE_AXIS_ID;
			}
		}

		#endregion AxisID

		#region CrossAxis

		/// <summary>
		/// Explicit crossing axis, not change-tracked. It must be another axis with the same owner;
		/// assigning the axis itself throws ArgumentException, and null clears the override so
		/// CrossAxisResolved falls back to its search.
		/// </summary>
		internal Axis CrossAxis
		{
			get { return this._crossAxis; }
			set
			{
				if (value == this._crossAxis)
					return;

				if (value != null)
				{
					if (value == this)
						throw new ArgumentException();

					ChartObject.VerifyOwner(value.Owner, this.Owner);
				}

				this._crossAxis = value;
			}
		}

		#endregion CrossAxis

		#region CrossAxisResolved

		/// <summary>
		/// Returns the explicit CrossAxis when set; otherwise it picks from the chart's four
		/// standard axes with fallbacks, returning null with no chart or axis collection, or when
		/// every candidate is missing. For instance, a primary value axis with no primary category
		/// axis crosses the secondary value axis.
		/// </summary>
		internal Axis CrossAxisResolved
		{
			get
			{
				if (this.CrossAxis != null)
					return this.CrossAxis;

				WorksheetChart chart = this.Chart;
				AxisCollection axes = chart != null ? chart.AxisCollection : null;

				if (axes == null)
					return null;

				bool isSeriesAxis = this.Type == AxisType.SeriesAxis;
				bool isPrimary = this.AxisGroup == AxisGroup.Primary;
				bool isSecondary = !isPrimary;
				bool isCategory = this.Type == AxisType.Category;
				bool isNotCategory = !isCategory;

				// The ?? chains below treat a null entry from this lookup as a missing axis and
				// move on to the next candidate.
				Axis primaryCategoryAxis = axes[AxisType.Category, AxisGroup.Primary];
				Axis primaryValueAxis = axes[AxisType.Value, AxisGroup.Primary];
				Axis secondaryCategoryAxis = axes[AxisType.Category, AxisGroup.Secondary];
				Axis secondaryValueAxis = axes[AxisType.Value, AxisGroup.Secondary];

				Axis crossAxis = null;

				// A series axis crosses the first existing axis among primary value, secondary
				// value and primary category.
				if (isSeriesAxis)
					crossAxis = primaryValueAxis ?? secondaryValueAxis ?? primaryCategoryAxis;

				// This chain is evaluated only when the axis is not a series axis. For example, a
				// secondary value axis with no secondary category axis falls back to the primary
				// category axis, and then to the primary value axis.
				else if (isPrimary && isCategory)
					crossAxis = primaryValueAxis;
				else if (isSecondary && isCategory)
					crossAxis = secondaryValueAxis ?? primaryValueAxis;
				else if (isPrimary && isNotCategory)
					crossAxis = primaryCategoryAxis ?? secondaryValueAxis;
				else if (isSecondary && isNotCategory)
					crossAxis = secondaryCategoryAxis ?? primaryCategoryAxis ?? primaryValueAxis;

				return crossAxis;
			}
		}

		#endregion CrossAxisResolved

		#region CrossesAtResolved

		/// <summary>
		/// Non-null only when Crosses is Custom and a non-negative value is stored; Crosses Custom
		/// with _crossesAt still -1 gives null, and Crosses Maximum gives null whatever _crossesAt
		/// holds.
		/// </summary>
		internal double? CrossesAtResolved
		{
			get
			{
				if (this.Crosses != AxisCrosses.Custom)
					return null;

				if (this._crossesAt >= 0)
					return this._crossesAt;

				return null;
			}
		}

		#endregion CrossesAtResolved

		#region DebuggerDisplayString

		/// <summary>
		/// Text for the DebuggerDisplay attribute, such as "[Value, Primary] ID=1;
		/// CrossAxis=[Category, Primary]"; each evaluation resolves the cross axis again.
		/// </summary>
		internal string DebuggerDisplayString
		{
			get
			{
				Axis crossAxis = this.CrossAxisResolved;

				string crossAxisText = crossAxis != null
					? string.Format("[{0}, {1}]", crossAxis.Type, crossAxis.AxisGroup)
					: "NULL";

				return string.Format("[{0}, {1}] ID={2}; CrossAxis={3}", this.Type, this.AxisGroup, this.AxisID, crossAxisText);
			}
		}

		#endregion DebuggerDisplayString

		#region MaximumScaleResolved

		/// <summary>
		/// On a logarithmic scale the bound is raised to at least 1, so a stored maximum of 0 or
		/// 0.5 resolves to 1; linear scales return the stored value. The stored value is used even
		/// while MaximumScaleIsAuto is set.
		/// </summary>
		internal double MaximumScaleResolved
		{
			get
			{
				double value = this.MaximumScale;

				if (this._scaleType == ScaleType.Logarithmic)
					value = Math.Max(value, 1.0);

				return value;
			}
		}

		#endregion MaximumScaleResolved

		#region MinimumScaleResolved

		/// <summary>
		/// Same clamp as MaximumScaleResolved: on a logarithmic axis a stored minimum of 0 resolves
		/// to 1, keeping the lower bound positive.
		/// </summary>
		internal double MinimumScaleResolved
		{
			get
			{
				double value = this.MinimumScale;

				if (this._scaleType == ScaleType.Logarithmic)
					value = Math.Max(value, 1.0);

				return value;
			}
		}

		#endregion MinimumScaleResolved

		#endregion Internal Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region SetMajorMinorUnit

		/// <summary>
		/// Major must be strictly greater than minor, checked before anything is written: (5, 1)
		/// passes, while (1, 1) or (0.2, 1) throws with the localized LE_Axis_MajorMinorUnit text.
		/// Each unit is written and pinned by clearing its IsAuto flag only when it differs from
		/// the stored value, so passing the current major unit leaves MajorUnitIsAuto as it was.
		/// </summary>
		public void SetMajorMinorUnit(double majorUnit, double minorUnit)
		{
			if (majorUnit <= minorUnit)
				throw new Exception(Utilities.GetString("LE_Axis_MajorMinorUnit"));

			if (majorUnit != this._majorUnit)
			{
				this.SetProperty<Axis, double>(this, MajorUnitID, ref this._majorUnit, majorUnit, null);
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, false);
			}

			if (minorUnit != this._minorUnit)
			{
				this.SetProperty<Axis, double>(this, MinorUnitID, ref this._minorUnit, minorUnit, null);
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, false);
			}
		}

		#endregion SetMajorMinorUnit

		#endregion Public Methods

		#region Internal Methods

		#region DeserializeMajorMinorUnit

		/// <summary>
		/// Takes each unit as optional: a present value is stored and pinned by clearing its IsAuto
		/// flag, while a missing one only turns the flag back on and leaves the stored unit
		/// untouched. No ordering check is made here, and present values are written even when
		/// equal to the current ones.
		/// </summary>
		internal void DeserializeMajorMinorUnit(double? majorUnit, double? minorUnit)
		{
			if (majorUnit.HasValue)
			{
				this.SetProperty<Axis, double>(this, MajorUnitID, ref this._majorUnit, majorUnit.Value, null);
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, false);
			}
			else
			{
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, true);
			}

			if (minorUnit.HasValue)
			{
				this.SetProperty<Axis, double>(this, MinorUnitID, ref this._minorUnit, minorUnit.Value, null);
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, false);
			}
			else
			{
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, true);
			}
		}

		#endregion DeserializeMajorMinorUnit

		#region GetCrossAxisID

		/// <summary>
		/// Returns the AxisID of CrossAxisResolved as an unsigned value, or null when no crossing
		/// axis is found.
		/// </summary>
		internal uint? GetCrossAxisID(Axis axis)
		{
			Axis crossAxis = this.CrossAxisResolved;

			if (crossAxis == null)
				return null;

			return (uint)crossAxis.AxisID;
		}

		#endregion GetCrossAxisID

		#region GetMinorMajorUnit

		/// <summary>
		/// Inverse of DeserializeMajorMinorUnit: a unit comes back as null when its IsAuto flag is
		/// set and as the stored value otherwise, so passing these outputs back in restores the
		/// same flags.
		/// </summary>
		internal void GetMinorMajorUnit(out double? majorUnit, out double? minorUnit)
		{
			majorUnit = null;
			minorUnit = null;

			if (this.MajorUnitIsAuto == false)
				majorUnit = this.MajorUnit;

			if (this.MinorUnitIsAuto == false)
				minorUnit = this.MinorUnit;
		}

		#endregion GetMinorMajorUnit

		#region GetSeries method

		/// <summary>
		/// Collects, in the chart's series order, every series whose AxisGroup matches this axis;
		/// the list is empty when the axis has no chart.
		/// </summary>
		internal List<Series> GetSeries()
		{
			List<Series> list = new List<Series>();

			this.VisitSeries(
				delegate(Series series)
				{
					list.Add(series);

					// Return true to continue
					return true;
				});

			return list;
		}

		#endregion //GetSeries

		#region GetFirstSeries

		/// <summary>
		/// The callback returns false after the first match, so VisitSeries stops there; the result
		/// is null when no series shares this axis's group or there is no chart.
		/// </summary>
		internal Series GetFirstSeries()
		{
			Series retVal = null;

			this.VisitSeries(
				delegate(Series series)
				{
					retVal = series;

					// Return false to stop at the first Series
					return false;
				});

			return retVal;
		}

		#endregion GetFirstSeries

		#region Initialize

		/// <summary>
		/// Runs the base Initialize for the owner, then replaces the axis group directly, without
		/// recording a change.
		/// </summary>
		internal void Initialize(IChartObject owner, AxisGroup group)
		{
			this.Initialize(owner);

			this._axisGroup = group;
		}
		#endregion // Initialize

		#region ResolveLabelFormat

		/// <summary>
		/// Chooses the tick-label formatter in this order: an explicit tick-label number format
		/// when formatting is not linked; otherwise, when linked, the format of the first source
		/// cell of the first series in this axis's group; finally the workbook format at index 0.
		/// Returns null only when there is no sheet or workbook.
		/// </summary>
		internal ValueFormatter ResolveLabelFormat()
		{
			Sheet sheet = this.Sheet;

			Workbook workbook = sheet != null ? sheet.Workbook : null;

			if (workbook == null)
				return null;

			// With no TickLabels object yet, the format counts as linked, which sends the lookup
			// to the series source cells.
			bool numberFormatLinked = this._tickLabels == null || this._tickLabels.NumberFormatLinked;

			string numberFormat = this._tickLabels != null && numberFormatLinked == false ?
				this._tickLabels.NumberFormat :
				null;

			ValueFormatter valueFormatter = null;

			if (!string.IsNullOrEmpty(numberFormat))
				valueFormatter = new ValueFormatter(workbook, numberFormat, workbook.CultureResolved);

			// An invalid explicit format is dropped here; since formatting is then unlinked, the
			// series step is skipped and the workbook default at index 0 is used.
			if (valueFormatter != null)
			{
				if (valueFormatter.IsValid == false)
					valueFormatter = null;
			}

			if (numberFormatLinked && valueFormatter == null)
			{
				Series series = this.GetFirstSeries();

				// Only a SeriesValues instance with a formula is inspected; any other values
				// object falls through to the workbook default.
				if (series != null &&
					series.Values is SeriesValues &&
					series.Values._formula != null)
				{
					IWorksheetCellFormat format = this.GetFirstCellFormat(series.Values._formula);

					if (format != null)
						valueFormatter = new ValueFormatter(workbook, format.FormatString, workbook.CultureResolved);
				}
			}

			// Also catches a source-cell format that is not valid, replacing it with the workbook
			// default.
			if (valueFormatter == null || valueFormatter.IsValid == false)
				valueFormatter = workbook.Formats.GetValueFormatter(0);

			return valueFormatter;
		}

		#endregion ResolveLabelFormat

		#region SetCrossesAt

		/// <summary>
		/// Stores a crossing value and, when setCrosses is true, also sets Crosses to Custom as a
		/// second recorded change. An equal value returns before Crosses is touched: after
		/// CrossesAt = 3 and Crosses = Automatic, assigning 3 again leaves Crosses Automatic. A
		/// negative value is stored as given and reads as unset through CrossesAt and
		/// CrossesAtResolved.
		/// </summary>
		internal void SetCrossesAt(double value, bool setCrosses = true)
		{
			if (value == this._crossesAt)
				return;

			this.SetProperty<Axis, double>(this, CrossesAtID, ref this._crossesAt, value, null);

			if (setCrosses)
				this.SetProperty<Axis, AxisCrosses>(this, CrossesID, ref this._crosses, AxisCrosses.Custom, null);
		}

		#endregion SetCrossesAt

		#endregion Internal Methods

		#region Private Methods

		#region GetFirstCellFormat

		/// <summary>
		/// Evaluates the formula against the sheet and, when its first result is a cell reference,
		/// takes the resolved format of the top-left cell of its first region. The callback
		/// captures that format in a local; the result is null with no sheet, no formula, no
		/// result, a non-reference result or an empty region list.
		/// </summary>
		private IWorksheetCellFormat GetFirstCellFormat(SingleTargetFormula formula)
		{
			Sheet sheet = this.Sheet;
			IWorksheetCellFormat cellFormat = null;

			if (sheet != null && formula != null)
			{
				SeriesValuesBase.GetCellValues<object>(
					formula,
					sheet,
					true,
					delegate(IList<ExcelCalcValue> args)
					{
						// Get the first calculated value from the formula.
						ExcelCalcValue calcValue = args.Count > 0 ? args[0] : null;
						RefBase reference = calcValue != null && calcValue.IsReference ? (calcValue.ToReference() as RefBase) : null;
						IList<WorksheetRegion> regionGroup = reference != null ? reference.GetRegionGroup() : null;
						WorksheetRegion firstRegion = regionGroup != null && regionGroup.Count > 0 ? regionGroup[0] : null;
						// TopRow together with FirstColumn addresses the region's top-left cell,
						// so a region starting at B3 yields the format of B3.
						WorksheetRow firstRow = firstRegion != null ? firstRegion.TopRow : null;

						// Get the cell format from that cell.
						if (firstRow != null)
							cellFormat = firstRow.GetResolvedCellFormat(firstRegion.FirstColumn);

						return null;
					});
			}

			return cellFormat;
		}

		#endregion GetFirstCellFormat

		#region GetBit

		/// <summary>
		/// True only when every bit in val is set: with the default 446, Visible (256) gives 446
		/// &amp; 256 = 256, so true, while AxisBetweenCategories (1) gives 0, so false.
		/// </summary>
		private bool GetBit(BitValues val)
		{
			return ((short)(_bits & val)) == ((short)val);
		}

		#endregion // GetBit

		#region SetBit

		/// <summary>
		/// Clears by ANDing with the complement, so clearing Visible from 446 leaves 446 &amp; ~256
		/// = 190. Writes only the field, with no change record or notification.
		/// </summary>
		private void SetBit(BitValues bit, bool val)
		{
			if (val)
				_bits |= bit;
			else
				_bits = (BitValues)((short)(_bits & ~bit));
		}

		#endregion // SetBit

		#region SetBooleanProperty

		/// <summary>
		/// Checks mutability first, then returns early if the bit already matches, so nothing is
		/// recorded or raised. The bit is copied to a local because a ref cannot point into a
		/// packed flag; UpdateField receives that local, the new value and the IsInitializing
		/// state, and only after it returns is the real bit written and OnPropertyChanged raised.
		/// </summary>
		private void SetBooleanProperty(int propId, BitValues propBit, bool value)
		{
			this.VerifyIsMutable();

			bool oldValue = this.GetBit(propBit);
			if (oldValue == value)
				return;

			_ChangeInfos[propId].UpdateField<Axis, bool>(this, ref oldValue, value, this.IsInitializing);
			this.SetBit(propBit, value);
			((IChartObject)this).OnPropertyChanged();
		}

		#endregion // SetBooleanProperty

		#region VisitSeries

		/// <summary>
		/// Walks the chart's series in order, calling the callback only for series in this axis's
		/// group; a false return stops the walk, and series in other groups never stop it. Nothing
		/// is called when the axis has no chart.
		/// </summary>
		private void VisitSeries(Func<Series, bool> callback)
		{
			WorksheetChart chart = this.Chart;
			if (chart != null)
			{
				foreach (Series series in chart.SeriesCollection)
				{
					bool retVal = true;

					if (series.AxisGroup == this.AxisGroup)
						retVal = callback(series);

					if (retVal == false)
						break;
				}
			}
		}

		#endregion //VisitSeries

		#endregion Private Methods

		#endregion Methods
	}
}
