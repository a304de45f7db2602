using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a series of data in the chart.
	/// </summary>
	/// <seealso cref="WorksheetChart.SeriesCollection"/>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class Series : ChartObject
	{
		/// <summary>
		/// Bit values used by <see cref="Series._bits"/>.
		/// </summary>
		[Flags]
		private enum BitValues : short
		{
			ApplyPicToEnd = 0x1,
			ApplyPicToFront = 0x2,
			ApplyPicToSides = 0x4,
			InvertIfNegative = 0x8,
			Smooth = 0x10,
			ShowDataLabels = 0x20,
			ShowWaterfallConnectorLines = 0x40
		}

		#region Constants

		// Property Ids.
		private const int ApplyPicToEndID = 0;
		/// <summary>
		/// Each ID is the previous one plus 1, so the IDs stay contiguous starting at 0. This keeps
		/// them valid indexes into _ChangeInfos.
		/// </summary>
		private const int ApplyPicToFrontID = ApplyPicToEndID + 1;
		private const int ApplyPicToSidesID = ApplyPicToFrontID + 1;
		private const int AxisBinningID = ApplyPicToSidesID + 1;
		private const int AxisGroupID = AxisBinningID + 1;
		private const int BarShapeID = AxisGroupID + 1;
		private const int BorderID = BarShapeID + 1;
		private const int BoxAndWhiskerSettingsID = BorderID + 1;
		private const int BubbleSizesID = BoxAndWhiskerSettingsID + 1;
		private const int ChartTypeID = BubbleSizesID + 1;
		private const int ErrorBarsID = ChartTypeID + 1;
		private const int ExplosionID = ErrorBarsID + 1;
		private const int FillID = ExplosionID + 1;
		private const int GeographicMapSettingsID = FillID + 1;
		private const int InvertIfNegativeID = GeographicMapSettingsID + 1;
		private const int LeaderLinesID = InvertIfNegativeID + 1;
		private const int LineID = LeaderLinesID + 1;
		private const int MarkerBorderID = LineID + 1;
		private const int MarkerFillID = MarkerBorderID + 1;
		private const int MarkerSizeID = MarkerFillID + 1;
		private const int MarkerStyleID = MarkerSizeID + 1;
		private const int NameID = MarkerStyleID + 1;
		private const int OwningSeriesID = NameID + 1;
		private const int PictureTypeID = OwningSeriesID + 1;
		private const int PictureUnitID = PictureTypeID + 1;
		private const int PlotOrderID = PictureUnitID + 1;
		private const int ShowDataLabelsID = PlotOrderID + 1;
		private const int ShowWaterfallConnectorLinesID = ShowDataLabelsID + 1;
		private const int SmoothID = ShowWaterfallConnectorLinesID + 1;
		private const int TypeID = SmoothID + 1;
		private const int XValuesID = TypeID + 1;
		internal const int ValuesID = XValuesID + 1;

		// This is the ordinal position after the last property. It's used to size
		// the change info array.
		private const int NextID = ValuesID + 1;

		internal const int DefaultMarkerSize = 5;
		internal const int DefaultPieExplosion = 10;
		internal const int DefaultPictureUnit = 1;
		internal const int MaxPieExplosion = 400;

		#endregion // Constants

		#region Static Constructors

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private static ChangeInfo[] CreateChangeInfos()
		{
			// The array is sized by NextID, and each property ID indexes into it. A new property
			// needs an ID placed before NextID and a matching PopulateArray entry here. Without
			// both, GetChangeInfo and SetBooleanProperty would find an empty slot.
			ChangeInfo[] changeInfos = new ChangeInfo[Series.NextID];

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ApplyPicToEndID,
				Series.CreateChangeInfo<bool>(
				"ApplyPicToEnd",
				ExcelChangeAction.ChartModify,
				d => d.ApplyPicToEnd,
				(d, v) => d.ApplyPicToEnd = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ApplyPicToFrontID,
				Series.CreateChangeInfo<bool>(
				"ApplyPicToFront",
				ExcelChangeAction.ChartModify,
				d => d.ApplyPicToFront,
				(d, v) => d.ApplyPicToFront = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ApplyPicToSidesID,
				Series.CreateChangeInfo<bool>(
				"ApplyPicToSides",
				ExcelChangeAction.ChartModify,
				d => d.ApplyPicToSides,
				(d, v) => d.ApplyPicToSides = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.AxisBinningID,
				Series.CreateChangeInfo<CategoryAxisBinning>(
				"AxisBinning",
				ExcelChangeAction.ChartModify,
				d => d.AxisBinning,
				(d, v) => d.AxisBinning = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.AxisGroupID,
				Series.CreateChangeInfo<AxisGroup>(
				"AxisGroup",
				ExcelChangeAction.ChartModify,
				d => d.AxisGroup,
				(d, v) => d.AxisGroup = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.BarShapeID,
				Series.CreateChangeInfo(
				"BarShape",
				ExcelChangeAction.ChartModify,
				d => d.BarShape,
				(d, v) => d.BarShape = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.BorderID,
				Series.CreateChangeInfo(
				"Border",
				ExcelChangeAction.ChartModify,
				d => d.Border,
				(d, v) => d.Border = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.BoxAndWhiskerSettingsID,
				Series.CreateChangeInfo(
				"BoxAndWhiskerSettings",
				ExcelChangeAction.ChartModify,
				d => d.BoxAndWhiskerSettings,
				(d, v) => d.BoxAndWhiskerSettings = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.BubbleSizesID,
				Series.CreateChangeInfo(
				"BubbleSizes",
				ExcelChangeAction.ChartModify,
				d => d.BubbleSizes,
				(d, v) => d.BubbleSizes = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ChartTypeID,
				Series.CreateChangeInfo(
				"ChartType",
				ExcelChangeAction.ChartModify,
				d => d.ChartType,
				(d, v) => d.SetEnumProperty(d, Series.ChartTypeID, ref d._chartType, v)));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ErrorBarsID,
				Series.CreateChangeInfo(
				"ErrorBars",
				ExcelChangeAction.ChartModify,
				d => d.ErrorBars,
				(d, v) => d.ErrorBars = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ExplosionID,
				Series.CreateChangeInfo(
				"Explosion",
				ExcelChangeAction.ChartModify,
				d => d.Explosion,
				(d, v) => d.Explosion = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.FillID,
				Series.CreateChangeInfo(
				"Fill",
				ExcelChangeAction.ChartModify,
				d => d.Fill,
				(d, v) => d.Fill = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.GeographicMapSettingsID,
				Series.CreateChangeInfo(
				"GeographicMapSettings",
				ExcelChangeAction.ChartModify,
				d => d.GeographicMapSettings,
				(d, v) => d.GeographicMapSettings = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.InvertIfNegativeID,
				Series.CreateChangeInfo(
				"InvertIfNegative",
				ExcelChangeAction.ChartModify,
				d => d.InvertIfNegative,
				(d, v) => d.InvertIfNegative = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.LeaderLinesID,
				Series.CreateChangeInfo(
				"LeaderLines",
				ExcelChangeAction.ChartModify,
				d => d.LeaderLines,
				(d, v) => d.LeaderLines = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.LineID,
				Series.CreateChangeInfo(
				"Line",
				ExcelChangeAction.ChartModify,
				d => d.Line,
				(d, v) => d.Line = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.MarkerBorderID,
				Series.CreateChangeInfo(
				"MarkerBorder",
				ExcelChangeAction.ChartModify,
				d => d.MarkerBorder,
				(d, v) => d.MarkerBorder = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.MarkerFillID,
				Series.CreateChangeInfo(
				"MarkerFill",
				ExcelChangeAction.ChartModify,
				d => d.MarkerFill,
				(d, v) => d.MarkerFill = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.MarkerSizeID,
				Series.CreateChangeInfo(
				"MarkerSize",
				ExcelChangeAction.ChartModify,
				d => d.MarkerSize,
				(d, v) => d.MarkerSize = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.MarkerStyleID,
				Series.CreateChangeInfo(
				"MarkerStyle",
				ExcelChangeAction.ChartModify,
				d => d.MarkerStyle,
				(d, v) => d.MarkerStyle = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.NameID,
				Series.CreateChangeInfo(
				"Name",
				ExcelChangeAction.ChartModify,
				d => d.Name,
				(d, v) => d.Name = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.OwningSeriesID,
				Series.CreateChangeInfo(
				"OwningSeries",
				ExcelChangeAction.ChartModify,
				d => d.OwningSeries,
				(d, v) => d.OwningSeries = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.PictureTypeID,
				Series.CreateChangeInfo(
				"PictureType",
				ExcelChangeAction.ChartModify,
				d => d.PictureType,
				(d, v) => d.PictureType = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.PictureUnitID,
				Series.CreateChangeInfo(
				"PictureUnit",
				ExcelChangeAction.ChartModify,
				d => d.PictureUnit,
				(d, v) => d.PictureUnit = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.PlotOrderID,
				Series.CreateChangeInfo(
				"PlotOrder",
				ExcelChangeAction.ChartModify,
				d => d.PlotOrder,
				(d, v) => d.PlotOrder = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ShowDataLabelsID,
				Series.CreateChangeInfo(
				"ShowDataLabels",
				ExcelChangeAction.ChartModify,
				d => d.ShowDataLabels,
				(d, v) => d.ShowDataLabels = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ShowWaterfallConnectorLinesID,
				Series.CreateChangeInfo(
				"ShowWaterfallConnectorLines",
				ExcelChangeAction.ChartModify,
				d => d.ShowWaterfallConnectorLines,
				(d, v) => d.ShowWaterfallConnectorLines = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.SmoothID,
				Series.CreateChangeInfo(
				"Smooth",
				ExcelChangeAction.ChartModify,
				d => d.Smooth,
				(d, v) => d.Smooth = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.TypeID,
				Series.CreateChangeInfo(
				"Type",
				ExcelChangeAction.ChartModify,
				d => d.Type,
				(d, v) => d.Type = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.XValuesID,
				Series.CreateChangeInfo(
				"XValues",
				ExcelChangeAction.ChartModify,
				d => d.XValues,
				(d, v) => d.XValues = v));

			ChangeInfo.PopulateArray(
				changeInfos,
				Series.ValuesID,
				Series.CreateChangeInfo(
				"Values",
				ExcelChangeAction.ChartModify,
				d => d.Values,
				(d, v) => d.Values = v));

			return changeInfos;
		}

		#endregion // Static Constructors

		#region Static Methods

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<Series, TValue> getter,
			Action<Series, TValue> setter,
			Action<Series, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<Series, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		#endregion // Static Methods

		#region Fields

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		/// <summary>
		/// Default combined bit settings.
		/// </summary>
		private static readonly BitValues DefaultBitValues = 0;

		/// <summary>
		/// Combined bit values.
		/// </summary>
		private BitValues _bits = DefaultBitValues;

		/// <summary>
		/// Bins the series values.
		/// </summary>
		private CategoryAxisBinning _axisBinning;

		/// <summary>
		/// Indicates the axis group with which the series is associated.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <see cref="Charts.AxisGroup.Secondary"/> provides a convenient way to associate data with a <see cref="WorksheetChart.SecondaryYAxis" />
		/// and is required for combining chart types such as Bar and Line and Area. All the line series in 
		/// a combo chart that use a secondary axis must have an <c>AxisGroup</c> value of  <b>Secondary</b>.
		/// </para>
		/// <para class="note">
		/// <b>Note:</b> This property affects only combination type charts.
		/// </para>
		/// </remarks>
		/// <seealso cref="AxisGroup.Primary"/>
		/// <seealso cref="AxisGroup.Secondary"/>
		private AxisGroup _axisGroup = AxisGroup.Primary;

		/// <summary>
		/// Indicates how a bar chart's data points are rendered.
		/// </summary>
		private BarShape? _barShape;

		/// <summary>
		/// Indicates the border of the object.
		/// </summary>
		private ChartBorder _border;

		/// <summary>
		/// The settings that are specific to a box and whisker chart.
		/// </summary>
		private BoxAndWhiskerSettings _boxAndWhiskerSettings;

		/// <summary>
		/// Defines the range of cells containing bubble sizes for a bubble chart.
		/// </summary>
		private SeriesValues _bubbleSizes;

		/// <summary>
		/// The data labels for this series.
		/// </summary>
		private SeriesDataLabels _dataLabels;

		/// <summary>
		/// Holds the collection of data point overrides.
		/// </summary>
		private DataPointCollection _dataPointCollection;

		/// <summary>
		/// The series error bars.
		/// </summary>
		private ErrorBars _errorBars;

		/// <summary>
		/// The explosion of the pie or doughnut series data points, or -1 when not set.
		/// </summary>
		private int _explosion = -1;

		/// <summary>
		/// The fill used as the fill around and between marks on a plot or series.
		/// </summary>
		private ChartFillBase _fill;

		/// <summary>
		/// The settings object used to support geographic maps in Excel 2016.
		/// </summary>
		private GeographicMapSettings _geographicMapSettings;

		/// <summary>
		/// The leader lines.
		/// </summary>
		private LeaderLines _leaderLines;

		/// <summary>
		/// The chart line.
		/// </summary>
		private ChartLine _line;

		/// <summary>
		/// The border around each marker.
		/// </summary>
		private ChartBorder _markerBorder;

		/// <summary>
		/// The fill used for the interior of each marker.
		/// </summary>
		private ChartFillBase _markerFill;

		/// <summary>
		/// The size of markers in points.
		/// </summary>
		private int? _markerSize;

		/// <summary>
		/// The style for markers.
		/// </summary>
		private MarkerStyle _markerStyle = MarkerStyle.None;

		/// <summary>
		/// The name.
		/// </summary>
		private SeriesName _name;

		/// <summary>
		/// The series that owns the source cells for this series.
		/// </summary>
		private Series _owningSeries;

		/// <summary>
		/// The type of scaling.
		/// </summary>
		private PictureType _pictureType = PictureType.Scale;

		/// <summary>
		/// The number of points represented by one image of a picture series.
		/// </summary>
		private double _pictureUnit = Series.DefaultPictureUnit;

		/// <summary>
		/// The order in which different bubble sizes are to be plotted in a 3-D bubble chart.
		/// </summary>
		private int _plotOrder;

		/// <summary>
		/// The ChartType of the series, initialized from the parent WorksheetChart.
		/// </summary>
		private ChartType _chartType = ChartType.Area;

		/// <summary>
		/// Cached _type value.
		/// </summary>
		private SeriesType _type = SeriesType.Bar;

		/// <summary>
		/// The <see cref="TrendlineCollection"/> owned by this series.
		/// </summary>
		TrendlineCollection _trendlineCollection;

		/// <summary>
		/// Defines the range of cells that contains the values.
		/// </summary>
		private SeriesValues _values;

		/// <summary>
		/// Defines the range of cells that contains the supporting values.
		/// </summary>
		private XValues _xValues;

		#endregion // Fields

		#region Constructor

		internal Series(IChartObject owner)
			: base(owner)
		{
			WorksheetChart chart = owner.Chart;
			if (chart != null)
			{
				// The series takes its chart type and its cached series type from the parent
				// chart. With no chart, the field defaults of Area and Bar stay in place.
				this._chartType = chart.ChartType;
				this._type = Utilities.ToSeriesType(this._chartType);
			}

			// Exploded pie and doughnut series start with an explicit explosion of 10. All other
			// types keep -1, meaning unset.
			switch (_chartType)
			{
				case ChartType.PieExploded:
				case ChartType.Pie3DExploded:
				case ChartType.DoughnutExploded:
					this._explosion = Series.DefaultPieExplosion;
					break;
			}

			// This is the only flag that starts as true. DefaultBitValues clears every bit, so
			// waterfall connector lines are turned on here after construction.
			this.SetBit(BitValues.ShowWaterfallConnectorLines, true);
		}

		#endregion // Constructor

		#region Base class overrides

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo(int index)
		{
			return _ChangeInfos[index];
		}

		#endregion // GetChangeInfo

		#region IsReferencingAnythingInRegionImpl

		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			// Checks stop at the first component that references the region.
			if (_name != null && _name.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_values != null && _values.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_xValues != null && _xValues.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_bubbleSizes != null && _bubbleSizes.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_trendlineCollection != null && _trendlineCollection.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_dataLabels != null && _dataLabels.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			if (_dataPointCollection != null && _dataPointCollection.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			return false;
		}

		#endregion // IsReferencingAnythingInRegionImpl

		#region IterateFormulasImpl

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			// Every formula is reported together with this series' sheet.
			Sheet sheet = this.Sheet;

			if (_name != null && _name._formula != null)
				callback(sheet, _name._formula);

			if (_values != null && _values._formula != null)
				callback(sheet, _values._formula);

			if (_xValues != null && _xValues._formula != null)
				callback(sheet, _xValues._formula);

			if (_bubbleSizes != null && _bubbleSizes._formula != null)
				callback(sheet, _bubbleSizes._formula);

			if (_trendlineCollection != null)
				_trendlineCollection.IterateFormulasImpl(callback);

			if (_dataLabels != null)
				_dataLabels.IterateFormulasImpl(callback);

			if (_dataPointCollection != null)
				_dataPointCollection.IterateFormulasImpl(callback);
		}

		#endregion // IterateFormulasImpl

		#region OnShiftRegionImpl

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			Sheet sheet = this.Sheet;

			// The property ID goes to the shift so the callback can record which reference moved.
			// UndoShiftImpl later uses that ID to route the undo.
			if (_name != null && _name._formula != null)
				_name.OnShift(this, NameID, callback, shiftOperation, operationOverride);

			if (_values != null && _values._formula != null)
				_values.OnShift(this, ValuesID, callback, shiftOperation, operationOverride);

			if (_xValues != null && _xValues._formula != null)
				_xValues.OnShift(this, XValuesID, callback, shiftOperation, operationOverride);

			if (_bubbleSizes != null && _bubbleSizes._formula != null)
				_bubbleSizes.OnShift(this, BubbleSizesID, callback, shiftOperation, operationOverride);

			if (_trendlineCollection != null)
				_trendlineCollection.OnShiftRegionImpl(callback, shiftOperation, operationOverride);

			if (_dataLabels != null)
				_dataLabels.OnShiftRegionImpl(callback, shiftOperation, operationOverride);

			if (_dataPointCollection != null)
				_dataPointCollection.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
		}

		#endregion // OnShiftRegionImpl

		#region UndoShiftImpl

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		internal override object UndoShiftImpl(object context)
		{
			// Only a pair of property ID and string is handled. Any other context, or a component
			// that is now missing, yields null.
			Tuple<int, string> ctx = context as Tuple<int, string>;
			if (ctx != null)
				switch (ctx.Item1)
				{
					case Series.NameID:
						if (_name != null)
							return _name.UndoShift(ctx.Item1, ctx.Item2);
						break;

					case Series.XValuesID:
						if (_xValues != null)
							return _xValues.UndoShift(ctx.Item1, ctx.Item2);
						break;
					case Series.BubbleSizesID:
						if (_bubbleSizes != null)
							return _bubbleSizes.UndoShift(ctx.Item1, ctx.Item2);
						break;
					case Series.ValuesID:
						if (_values != null)
							return _values.UndoShift(ctx.Item1, ctx.Item2);
						break;
					}
			return null;
		}

		#endregion // UndoShiftImpl

		#region VerifyFormulasImpl

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			// References into the removed sheet are dropped directly, without going through change
			// tracking.
			if (_name != null && _name._formula != null && _name._formula.Sheet == removedWorksheet)
				_name = null;

			if (_xValues != null && _xValues._formula != null && _xValues._formula.Sheet == removedWorksheet)
				_xValues = null;

			if (_bubbleSizes != null && _bubbleSizes._formula != null && _bubbleSizes._formula.Sheet == removedWorksheet)
				_bubbleSizes = null;

			if (_trendlineCollection != null)
				_trendlineCollection.VerifyFormulasImpl(removedWorksheet);

			if (_dataLabels != null)
				_dataLabels.VerifyFormulasImpl(removedWorksheet);

			if (_dataPointCollection != null)
				_dataPointCollection.VerifyFormulasImpl(removedWorksheet);
		}

		#endregion // VerifyFormulasImpl

		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region ApplyPicToEnd

		/// <summary>
		/// Indicates whether to apply PictureType to the end of the bar.
		/// </summary>
		public bool ApplyPicToEnd
		{
			get { return this.GetBit(BitValues.ApplyPicToEnd); }
			set { this.SetBooleanProperty(Series.ApplyPicToEndID, BitValues.ApplyPicToEnd, value); }
		}
		#endregion // ApplyPicToEnd

		#region ApplyPicToFront
		/// <summary>
		/// Indicates whether to apply PictureType to the front of the bar.
		/// </summary>
		public bool ApplyPicToFront
		{
			get { return this.GetBit(BitValues.ApplyPicToFront); }
			set { this.SetBooleanProperty(Series.ApplyPicToFrontID, BitValues.ApplyPicToFront, value); }
		}
		#endregion // ApplyPicToFront

		#region ApplyPicToSides
		/// <summary>
		/// Indicates whether to apply PictureType to the sides of the bar.
		/// </summary>
		public bool ApplyPicToSides
		{
			get { return this.GetBit(BitValues.ApplyPicToSides); }
			set { this.SetBooleanProperty(Series.ApplyPicToSidesID, BitValues.ApplyPicToSides, value); }
		}
		#endregion // ApplyPicToSides

		#region AxisBinning

		/// <summary>
		/// Determines the binning of the series values.
		/// </summary>
		public CategoryAxisBinning AxisBinning
		{
			get { return _axisBinning; }
			set
			{
				if (_axisBinning != value)
					this.SetProperty(this, AxisBinningID, ref _axisBinning, value);
			}
		}

		#endregion // AxisBinning

		#region AxisGroup

		/// <summary>
		/// Indicates the axis group with which the series is associated.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <see cref="Charts.AxisGroup.Secondary"/> provides a convenient way to associate data with a <see cref="WorksheetChart.SecondaryYAxis" />
		/// and is required for combining chart types such as Bar and Line and Area. All the line series in 
		/// a combo chart that use a secondary axis must have an <c>AxisGroup</c> value of  <b>Secondary</b>.
		/// </para>
		/// <para class="note">
		/// <b>Note:</b> This property affects only combination type charts.
		/// </para>
		/// </remarks>
		/// <seealso cref="AxisGroup.Primary"/>
		/// <seealso cref="AxisGroup.Secondary"/>
		public AxisGroup AxisGroup
		{
			get { return _axisGroup; }
			set
			{
				if (_axisGroup != value)
				{
					// An undefined enum value is rejected before any validation or change tracking
					// happens.
					Utilities.VerifyEnumValue(value);

					var wc = this.Chart;

					// No combo group validation runs while the series is initializing or when it
					// has no chart.
					if (wc != null && !this.IsInitializing)
					{
						var validationResults = ComboChartGroupValidator.ValidateAxisGroup(this, wc.SeriesCollection, value);
						if (!validationResults.IsValid)
							throw validationResults.Exception;
					}

					// A transaction is opened only when the group becomes Secondary. That way the
					// property change and any axes added by EnsureSecondaryAxes are undone as one
					// step. In every other case a null transaction is passed to
					// OnTransactionalChangeEnd.
					var transaction = wc != null && value == AxisGroup.Secondary
						? this.OnTransactionalChangeBegin(ExcelChangeAction.ChartModify) 
						: null;

					this.SetEnumProperty(this, AxisGroupID, ref _axisGroup, value);

					// For Combo charts we need to add any missing axis objects.
					//
					if (_axisGroup == AxisGroup.Secondary && wc != null)
						wc.EnsureSecondaryAxes();

					this.OnTransactionalChangeEnd(transaction);
				}
			}
		}
		#endregion // AxisGroup

		#region BarShape

		/// <summary>
		/// Indicates how a bar chart's data points are rendered. Null uses the default shape.
		/// </summary>
		public BarShape? BarShape
		{
			get { return _barShape; }
			set
			{
				if (_barShape != value)
					this.SetProperty(this, BarShapeID, ref _barShape, value);
			}
		}
		#endregion // BarShape

		#region BarShapeResolved

		/// <summary>
		/// Returns the effecitive value of <see cref="BarShape"/> property by 
		/// returning the <see cref="WorksheetChart.DefaultBarShape"/> when this object's 
		/// BarShape is 'null'.
		/// </summary>
		public BarShape BarShapeResolved
		{
			// With no explicit shape and no chart, the shape is Box.
			get { return _barShape ?? (Chart != null ? Chart.DefaultBarShape : Charts.BarShape.Box); }
		}
		#endregion // BarShapeResolved

		#region Border

		/// <summary>
		/// Represents the border of the item.
		/// </summary>
		public ChartBorder Border
		{
			get { return _border; }
			set
			{
				if (value != _border)
				{
					// Make sure the assigned border belongs to this collection.
					if (value != null)
					{
						// The new object is checked and attached before the old one is detached.
						// When VerifyOwner throws, the current border stays in place.
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					// Get rid of an existing border.
					if (_border != null)
						_border.Initialize(null);

					this.SetProperty(this, BorderID, ref _border, value);
				}
			}
		}

		#endregion // Border

		#region BoxAndWhiskerSettings

		/// <summary>
		/// Returns an object that holds the settings that are specific to a box &amp; whisker chart.
		/// </summary>
		public BoxAndWhiskerSettings BoxAndWhiskerSettings
		{
			get { return _boxAndWhiskerSettings; }
			set
			{
				if (_boxAndWhiskerSettings != value)
					this.SetProperty(this, BoxAndWhiskerSettingsID, ref _boxAndWhiskerSettings, value);
			}
		}
		#endregion // BoxAndWhiskerSettings

		#region BubbleSizes

		/// <summary>
		/// Defines the range of cells containing bubble sizes for a bubble chart.
		/// </summary>
		public SeriesValues BubbleSizes
		{
			get { return _bubbleSizes; }
			set { this.SetProperty(this, BubbleSizesID, ref _bubbleSizes, value); }
		}
		#endregion // BubbleSizes

		#region ChartType
		/// <summary>
		/// Chart type of this series.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When the <see cref="Chart"/> property is not <b>null</b>, the value is validated against 
		/// the chart type of the parent chart and assigning an incompatible value will cause 
		/// an exception to be thrown.
		/// </para>
		/// </remarks>
		public ChartType ChartType
		{
			get
			{
				return _chartType;
			}
			set
			{
				SetChartType(value, true);
			}
		}

		internal void SetChartType(ChartType value, bool validate)
		{
			if (_chartType != value)
			{
				var wc = this.Chart;
				ChartTypeValidationResult results = null;

				// ValidateChartType_ChartEx throws when the chart is one of the chart-ex types and
				// the series type does not match it. For those types it returns true, which skips
				// the combo and non-combo checks below. For every other chart type it returns
				// false, so the checks below decide.
				if (validate && wc != null && !wc.IsInitializing && !ValidateChartType_ChartEx(value, wc.ChartType))
				{
					bool isCombo = wc.ChartType == ChartType.Combo;

					if (value != wc.ChartType && !isCombo)
						throw new Exception(Utilities.GetString("LE_Series_ChartType_NonCombo", wc.ChartType, value));
					else if (isCombo && !WorksheetChart.IsValidForComboChart(value))
						throw new Exception(Utilities.GetString("LE_Series_ChartType_InvalidForComboChart", value));
					else if (isCombo)
					{
						results = ComboChartGroupValidator.ValidateChartType(this, wc.SeriesCollection, value, this.AxisGroup);
						if (results.Exception != null)
							throw results.Exception;
					}
				}

				this.SetEnumProperty(this, ChartTypeID, ref _chartType, value);
				// Type is assigned after _chartType is stored, so Type's own combo compatibility
				// check compares against the new chart type.
				this.Type = Utilities.ToSeriesType(value);

				if (results != null)
				{
					if (results.Affected != null)
					{
						// The validator can require sibling series to change along with this one.
						// Those siblings are updated with validate set to false, which keeps them
						// from validating again and calling back into each other.
						foreach (var series in results.Affected)
							series.SetChartType(value, false);

						// When siblings were updated, the axis group adjustment is skipped
						// entirely.
						return;
					}

					AxisGroup? adjustedAxisGroup = results.AdjustedAxisGroup;
					// This goes through the AxisGroup setter, so the new group is validated and
					// secondary axes are created when needed.
					if (adjustedAxisGroup.HasValue)
						this.AxisGroup = adjustedAxisGroup.Value;
				}
			}
		}

		private bool ValidateChartType_ChartEx(ChartType seriesValue, ChartType chartValue)
		{
			bool result = true;
			bool isCE = false;

			// Histogram accepts ColumnClustered or Pareto series, and Pareto accepts only
			// ColumnClustered. Every other chart-ex type accepts only its own type.
			switch (chartValue)
			{
				case ChartType.BoxAndWhisker:
					isCE = true;
					result = seriesValue == ChartType.BoxAndWhisker;
					break;

				case ChartType.Funnel:
					isCE = true;
					result = seriesValue == ChartType.Funnel;
					break;

				case ChartType.Histogram:
					isCE = true;
					result =
						seriesValue == ChartType.ColumnClustered ||
						seriesValue == ChartType.Pareto;
					break;

				case ChartType.Pareto:
					isCE = true;
					result = seriesValue == ChartType.ColumnClustered;
					break;

				case ChartType.Sunburst:
					isCE = true;
					result = seriesValue == ChartType.Sunburst;
					break;

				case ChartType.Treemap:
					isCE = true;
					result = seriesValue == ChartType.Treemap;
					break;

				case ChartType.Waterfall:
					isCE = true;
					result = seriesValue == ChartType.Waterfall;
					break;

				case ChartType.RegionMap:
					isCE = true;
					result = seriesValue == ChartType.RegionMap;
					break;
			}

			if (!result)
				throw new Exception(Utilities.GetString("LE_Series_ChartType_ChartEx", seriesValue, chartValue));

			return isCE;
		}

		#endregion // ChartType

		#region DataLabels

		/// <summary>
		/// The <see cref="SeriesDataLabels"/> for this series.
		/// </summary>
		public SeriesDataLabels DataLabels
		{
			get
			{
				if (this._dataLabels == null)
				{
					this._dataLabels = new SeriesDataLabels(this);
					// The labels object is created lazily on first read, so reading this property
					// allocates it.
					this.InitializeDefaultLabelProps(this._dataLabels);
				}

				return this._dataLabels;
			}
		}

		private void InitializeDefaultLabelProps(DataLabel label)
		{
			// Only flags still set to Default are replaced. Value is shown, and every other
			// part of a new label is hidden.
			if (label.ShowBubbleSize == ExcelDefaultableBoolean.Default)
				label.ShowBubbleSize = ExcelDefaultableBoolean.False;

			if (label.ShowCategoryName == ExcelDefaultableBoolean.Default)
				label.ShowCategoryName = ExcelDefaultableBoolean.False;

			if (label.ShowLegendKey == ExcelDefaultableBoolean.Default)
				label.ShowLegendKey = ExcelDefaultableBoolean.False;

			if (label.ShowPercentage == ExcelDefaultableBoolean.Default)
				label.ShowPercentage = ExcelDefaultableBoolean.False;

			if (label.ShowRange == ExcelDefaultableBoolean.Default)
				label.ShowRange = ExcelDefaultableBoolean.False;

			if (label.ShowSeriesName == ExcelDefaultableBoolean.Default)
				label.ShowSeriesName = ExcelDefaultableBoolean.False;

			if (label.ShowValue == ExcelDefaultableBoolean.Default)
				label.ShowValue = ExcelDefaultableBoolean.True;
		}

		#endregion // DataLabels

		#region DataPointCollection
		/// <summary>
		/// Returns object that contains the custom data point formatting for this series.
		/// </summary>
		public DataPointCollection DataPointCollection
		{
			get
			{
				if (_dataPointCollection == null)
					_dataPointCollection = new DataPointCollection(this);

				return _dataPointCollection;
			}
		}
		#endregion // DataPointCollection

		#region ErrorBars

		/// <summary>
		/// Provides the error bars for the series.
		/// </summary>
		public ErrorBars ErrorBars
		{
			get
			{
				return this._errorBars;
			}

			set
			{
				ErrorBars old = this._errorBars;

				if (value != old)
				{
					if (value != null)
					{
						// The error bars must share this series' owner. The old bars are detached
						// only after the new ones are attached.
						ChartObject.VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (null != old)
						old.Initialize(null);

					this.SetProperty(this, ErrorBarsID, ref this._errorBars, value);
				}
			}
		}
		#endregion // ErrorBars

		#region Explosion

		/// <summary>
		/// The explosion of the pie or doughnut series data points.
		/// </summary>
		/// <remarks>
		/// A value of 0 means no explosion, and a value of 100 means the point is separated
		/// completely from the pie or doughnut. For this property to apply chart type must be 
		/// either <see cref="ChartType.PieExploded"/>, <see cref="ChartType.Pie3DExploded"/>, 
		/// or <see cref="ChartType.DoughnutExploded"/>
		/// </remarks>
		public int Explosion
		{
			// -1 is the "not set" marker. Readers see 0 here, and ExplosionResolved is the way to
			// tell "unset" apart from an explicit 0.
			get { return _explosion < 0 ? 0 : _explosion; }

			set
			{
				if (_explosion != value)
				{
					this.SetProperty(this, ExplosionID, ref _explosion, value, v =>
					{
						// The allowed range is -1 to MaxPieExplosion (400). -1 is accepted so that
						// a caller or an undo can return the property to the unset state.
						if (v < -1 || v > Series.MaxPieExplosion)
							throw new ArgumentOutOfRangeException("value", Utilities.GetString("LE_Series_Explosion_OutOfRange"));
					});
				}
			}
		}

		/// <summary>
		/// Resolved explosion value (>= 0) or null if no explosion.
		/// </summary>
		internal int? ExplosionResolved
		{
			get
			{
				if (_explosion >= 0)
					return _explosion;

				// An unset explosion resolves to DefaultPieExplosion (10) only for the exploded
				// pie and doughnut types. For any other type it resolves to null, meaning no
				// explosion.
				switch (this.ChartType)
				{
					case ChartType.PieExploded:
					case ChartType.Pie3DExploded:
					case ChartType.DoughnutExploded:
						return Series.DefaultPieExplosion;
				}

				return null;
			}
		}

		#endregion // Explosion

		#region Fill
		/// <summary>
		/// Represents the fill around and between marks on a plot or series.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return _fill; }
			set
			{
				if (value != _fill)
				{
					// Make sure the assigned fill belongs to this collection.
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					// Get rid of an existing fill.
					if (_fill != null)
						_fill.Initialize(null);

					this.SetProperty(this, FillID, ref _fill, value);
				}
			}
		}
		#endregion // Fill

		#region GeographicMapSettings

		/// <summary>
		/// Returns an object that holds the settings that are specific to a geographic map chart.
		/// </summary>
		public GeographicMapSettings GeographicMapSettings
		{
			get { return _geographicMapSettings; }
			set
			{
				if (_geographicMapSettings != value)
					this.SetProperty(this, GeographicMapSettingsID, ref _geographicMapSettings, value);
			}
		}
		#endregion // GeographicMapSettings

		#region InvertIfNegative
		/// <summary>
		/// Indicates whether data points in this series that have negative values should be 
		/// displayed as complementing fill. Describes how the duplicate data points with
		/// complementing fill are generated.
		/// </summary>
		public bool InvertIfNegative
		{
			get { return this.GetBit(BitValues.InvertIfNegative); }
			set { this.SetBooleanProperty(Series.InvertIfNegativeID, BitValues.InvertIfNegative, value); }
		}
		#endregion // InvertIfNegative

		#region LeaderLines

		/// <summary>
		/// Provides the leader lines for the series.
		/// </summary>
		public LeaderLines LeaderLines
		{
			get
			{
				return this._leaderLines;
			}

			set
			{
				LeaderLines old = this._leaderLines;

				if (value != old)
				{
					if (value != null)
					{
						// Leader lines must be unowned or already owned by this series. Anything
						// else throws ArgumentException before any state changes.
						if (value.Owner != null && value.Owner != this)
							throw new ArgumentException();

						value.Initialize(this);
					}

					if (null != old)
						old.Initialize(null);

					this.SetProperty(this, LeaderLinesID, ref this._leaderLines, value);
				}
			}
		}
		#endregion // LeaderLines

		#region Line
		/// <summary>
		/// Represents the line or border of the item.
		/// </summary>
		public ChartLine Line
		{
			get
			{
				return this._line;
			}

			set
			{
				if (value != this._line)
				{
					// Make sure the assigned line belongs to this collection.
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					// Get rid of an existing line.
					if (null != this._line)
						this._line.Initialize(null);

					this.SetProperty(this, LineID, ref this._line, value);
				}
			}
		}
		#endregion // Line

		#region MarkerBorder

		/// <summary>
		/// The border around each marker.
		/// </summary>
		public ChartBorder MarkerBorder
		{
			get { return _markerBorder; }
			set
			{
				if (value != _markerBorder)
				{
					// Make sure the assigned border belongs to this collection.
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					// Get rid of an existing border.
					if (_markerBorder != null)
						_markerBorder.Initialize(null);

					this.SetProperty(this, MarkerBorderID, ref _markerBorder, value);
				}
			}
		}
		#endregion // MarkerBorder

		#region MarkerFill
		/// <summary>
		/// The fill used for the interior of each marker.
		/// </summary>
		public ChartFillBase MarkerFill
		{
			get { return _markerFill; }
			set
			{
				if (value != _markerFill)
				{
					// Make sure the assigned fill belongs to this collection.
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					// Get rid of an existing fill.
					if (_markerFill != null)
						_markerFill.Initialize(null);

					this.SetProperty(this, MarkerFillID, ref _markerFill, value);
				}
			}
		}
		#endregion // MarkerFill

		#region MarkerSize

		/// <summary>
		/// The size of markers in points.
		/// </summary>
		public int MarkerSize
		{
			get { return _markerSize.HasValue ? _markerSize.Value : DefaultMarkerSize; }
			set
			{
				// The property keeps a nullable field so that "never set" can be told apart from
				// an explicit size. SetProperty works on a plain int, so a local copy goes through
				// change tracking and is then written back. When the size is unset, the old value
				// recorded for undo is the default of 5. Setting 5 on an unset series still runs,
				// and it turns the default into an explicit 5.
				if (!_markerSize.HasValue || value != _markerSize.Value)
				{
					int markerSize = this.MarkerSize;
					this.SetProperty(this, MarkerSizeID, ref markerSize, value);
					_markerSize = markerSize;
				}
			}
		}

		/// <summary>
		/// This is null when no size was ever set, so callers can tell the default apart from an
		/// explicit 5.
		/// </summary>
		internal int? MarkerSizeResolved { get { return _markerSize; } }

		#endregion // MarkerSize

		#region MarkerStyle
		/// <summary>
		/// The style for markers
		/// </summary>
		public MarkerStyle MarkerStyle
		{
			get
			{
				return _markerStyle;
			}

			set
			{
				if (value != _markerStyle)
					this.SetEnumProperty(this, MarkerStyleID, ref _markerStyle, value);
			}
		}
		#endregion // MarkerStyle

		#region Name

		/// <summary>
		/// The name of the series.
		/// </summary>
		public SeriesName Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
					this.SetProperty(this, NameID, ref _name, value);
			}
		}

		#endregion // Name

		#region OwningSeries

		/// <summary>
		/// The series that owns the source cells for this series. This is used with the 
		/// <see cref="ChartType.Pareto"/> combination chart where the two series represent 
		/// the column and line of the chart.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// For this property to hold a value, several conditions must be met:
		/// </para>
		/// <para class="body">
		/// 1) The chart must be a <see cref="ChartType.Pareto"/> chart.<br />
		/// 2) This series chart type must be <see cref="ChartType.Pareto"/>.<br />
		/// 3) The owning series type must be <see cref="ChartType.ColumnClustered"/>.
		/// </para>
		/// </remarks>
		public Series OwningSeries
		{
			get { return _owningSeries; }
			set
			{
				if (_owningSeries != value)
				{
					// A series shouldn't reference itself and we should only support this for 
					// the Pareto type.
					//
					string reason = null;
					if (value == this)
						reason = Utilities.GetString("LE_Series_OwningSeries_Same");
					else
					{
						WorksheetChart wc = this.Chart;
						// A null value passes these checks. Pareto validation is skipped when
						// there is no chart or while the chart is initializing. Pointing a series
						// at itself is rejected in every case.
						if (wc != null && !wc.IsInitializing &&
							(wc.ChartType != ChartType.Pareto ||
							this.ChartType != ChartType.Pareto))
						{
							reason = Utilities.GetString("LE_Series_OwningSeries_NotParetoLine");
						}
						else if (null != wc && !wc.IsInitializing &&
							value != null &&
							value.ChartType != ChartType.ColumnClustered)
						{
							reason = Utilities.GetString("LE_Series_OwningSeries_NotClusteredColumn");
						}
					}

					if (!string.IsNullOrEmpty(reason))
						throw new Exception(reason);

					this.SetProperty(this, OwningSeriesID, ref _owningSeries, value);
				}
			}
		}
		#endregion // OwningSeries

		#region PictureType

		/// <summary>
		/// Indicates the type of scaling applied to the picture.
		/// </summary>
		public PictureType PictureType
		{
			get
			{
				return _pictureType;
			}
			set
			{
				if (value != _pictureType)
					this.SetEnumProperty(this, PictureTypeID, ref _pictureType, value);
			}
		}

		#endregion // PictureType

		#region PictureUnit

		/// <summary>
		/// Contains the number of points represented by one image of a picture series when <see cref="PictureType"/> is <see cref="BarChartPictureType.Stack"/> or <see cref="BarChartPictureType.StackScale"/>. The number of points represented by each portion of the image is determined by the PictureUnit property. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The default setting for PictureUnit when the <see cref="ChartType"/> is either 
		/// <see cref="ChartType.ColumnClusteredCylinder"/> or <see cref="ChartType.BarClusteredCylinder"/> is 1. 
		/// For all other chart types the default setting is Null. 
		/// </para>
		/// <para class="body">
		/// The minimum value that can be set is 0.1
		/// </para>
		/// </remarks>
		public double PictureUnit
		{
			get
			{
				return _pictureUnit;
			}
			set
			{
				if (value != _pictureUnit)
					this.SetProperty(this, PictureUnitID, ref _pictureUnit, value);
			}
		}

		#endregion PictureUnit

		#region PlotOrder

		/// <summary>
		/// The order in which different bubble sizes are to be plotted in a 3-D bubble chart.
		/// </summary>
		public int PlotOrder
		{
			get { return _plotOrder; }
			set
			{
				if (value != _plotOrder)
					this.SetProperty(this, PlotOrderID, ref _plotOrder, value, v =>
					{
						// Plot order must be 0 or greater.
						if (v < 0)
							throw new ArgumentOutOfRangeException();
					});
			}
		}
		#endregion // PlotOrder

		#region ShowDataLabels

		/// <summary>
		/// Shows the data label for this series.
		/// </summary>
		public bool ShowDataLabels
		{
			get { return this.GetBit(BitValues.ShowDataLabels); }
			set { this.SetBooleanProperty(Series.ShowDataLabelsID, BitValues.ShowDataLabels, value); }
		}
		#endregion // ShowDataLabels

		#region ShowWaterfallConnectorLines

		/// <summary>
		/// For Waterfall charts, indicates whether to connector lines between data points in this series. 
		/// </summary>
		public bool ShowWaterfallConnectorLines
		{
			get { return this.GetBit(BitValues.ShowWaterfallConnectorLines); }
			set { this.SetBooleanProperty(Series.ShowWaterfallConnectorLinesID, BitValues.ShowWaterfallConnectorLines, value); }
		}
		#endregion // ShowWaterfallConnectorLines

		#region Smooth
		/// <summary>
		/// Indicates whether to smooth the line joining this series's data points. Change this
		/// property to true to draw the line through the data points using Lagrangian 
		/// interpolation. Set this property to False to draw straight lines connecting the 
		/// points. This property affects only chart types that involve line joins.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> This property is ignored for line plot series and enabled by default 
		/// for xy scatter plot series, which are rendered using line joins.
		/// </para>
		/// </remarks>
		public bool Smooth
		{
			get { return this.GetBit(BitValues.Smooth); }
			set { this.SetBooleanProperty(Series.SmoothID, BitValues.Smooth, value); }
		}

		/// <summary>
		/// Resolved value for Smooth property.
		/// </summary>
		internal bool SmoothResolved
		{
			get
			{
				// The smooth scatter types always count as smooth, whatever the stored flag says.
				switch (this.ChartType)
				{
					case ChartType.XYScatterSmooth:
					case ChartType.XYScatterSmoothNoMarkers:
						return true;
				}

				return this.Smooth;
			}
		}
		#endregion // Smooth

		#region TrendlineCollection

		/// <summary>
		/// Returns object that contains the trendlines for this series.
		/// </summary>
		public TrendlineCollection TrendlineCollection
		{
			get
			{
				if (_trendlineCollection == null)
					_trendlineCollection = new TrendlineCollection(this);

				return _trendlineCollection;
			}
		}

		/// <summary>
		/// Indicates whether there are trendlines.
		/// </summary>
		internal bool HasTrendlines
		{
			// This does not create the trendline collection, unlike the public getter.
			get { return _trendlineCollection != null && _trendlineCollection.Count > 0; }
		}

		#endregion // TrendlineCollection

		#region Type

		/// <summary>
		/// Cached value of parent WorksheetChart.ChartType which determines the behavior of the series
		/// and range of valid values.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When the <see cref="Chart"/> property is not <b>null</b>, the value is validated against 
		/// the chart type of the parent chart and assigning an incompatible value will cause 
		/// an exception to be thrown.
		/// </para>
		/// </remarks>
		public SeriesType Type
		{
			get { return _type; }
			set
			{
				if (_type != value)
				{
					// Special handling for combo charts to remap the series chart type if it can't 
					// handle the new series type.
					ChartType? chartTypeToUpdate = null;
					var wc = this.Chart;
					if (wc != null && !wc.IsInitializing)
					{
						bool isCombo = wc.ChartType == ChartType.Combo;

						if (isCombo)
						{
							// In a combo chart, the Bubble and Surface series types are always
							// rejected.
							if (!IsSeriesTypeValidForComboChart(value))
								throw new Exception(Utilities.GetString("LE_Series_InvalidSeriesTypeForComboChart", value));

							ChartType substitute;
							// If the current chart type cannot show the new series type, the
							// substitute chart type is applied after Type is stored. It is applied
							// without validation, because the series type has already been
							// checked.
							if (!IsChartTypeCompatible(value, this.ChartType, out substitute))
								chartTypeToUpdate = substitute;
						}
						else if (!ValidateSeriesType_ChartEx(value, wc.ChartType))
						{
							var requiredSeriesType = Utilities.ToSeriesType(wc.ChartType);

							// Outside combo and chart-ex charts, the only series type accepted is
							// the one the chart's own type maps to.
							if (value != requiredSeriesType)
								throw new Exception(Utilities.GetString("LE_Series_SeriesType_NonCombo", wc.ChartType));
						}
					}

					this.SetEnumProperty(this, TypeID, ref _type, value);

					if (chartTypeToUpdate != null)
						this.SetChartType(chartTypeToUpdate.Value, false);
				}
			}
		}

		/// <summary>
		/// For chart-ex chart types, this throws when the series type is not allowed, and otherwise
		/// returns true. For any other chart type it returns false, so the caller falls back to
		/// requiring the series type mapped from the chart type.
		/// </summary>
		private bool ValidateSeriesType_ChartEx(SeriesType value, ChartType chartValue)
		{
			bool result = true;
			bool isCE = false;

			switch (chartValue)
			{
				case ChartType.BoxAndWhisker:
				case ChartType.Funnel:
				case ChartType.Pareto:
				case ChartType.Treemap:
				case ChartType.Waterfall:
				case ChartType.RegionMap:
					isCE = true;
					result = value == SeriesType.Bar;
					break;

				case ChartType.Histogram:
					isCE = true;
					result =
						value == SeriesType.Bar ||
						value == SeriesType.Line;
					break;

				case ChartType.Sunburst:
					isCE = true;
					result = value == SeriesType.Pie;
					break;
			}

			if (!result)
				throw new Exception(Utilities.GetString("LE_Series_SeriesType_ChartEx", value, chartValue));

			return isCE;
		}

		#endregion // Type

		#region XValues
		/// <summary>
		/// Defines the range of cells that contains the supporting values. In a line or bar 
		/// chart, these are the x values or categories. In a scatter or bubble chart, these 
		/// are the x values.
		/// </summary>
		public XValues XValues
		{
			get
			{
				// When this series has no x values of its own, it reads through to the owning
				// series. IsXValuesExplicitlySet reports only this series' own value.
				Series owningSeries = this.OwningSeries;
				if (null == _xValues && null != owningSeries)
					return owningSeries.XValues;

				return _xValues;
			}
			set
			{
				if (_xValues != value)
				{
					// make sure it doesn't already belong to another chart
					if (value != null)
						value.InitializeOwner(this);

					this.SetProperty(this, XValuesID, ref _xValues, value);

					// The area width is refreshed after the new x values are stored, because the
					// refresh reads the current range.
					if (null != _xValues)
						_xValues.RefreshAreaWidth();
				}
			}
		}

		internal bool IsXValuesExplicitlySet
		{
			get { return _xValues != null; }
		}

		#endregion // XValues

		#region Values
		/// <summary>
		/// Defines the range of cells that contains the values.
		/// </summary>
		public SeriesValues Values
		{
			get
			{
				// The same fallback to the owning series applies to the values.
				// IsValuesExplicitlySet ignores the owner.
				Series owningSeries = this.OwningSeries;
				if (null == _values && null != owningSeries)
					return owningSeries.Values;

				return _values;
			}
			set
			{
				if (_values != value)
				{
					this.SetProperty(this, ValuesID, ref _values, value);

					// Only this series' own x values are refreshed. Inherited x values are left as
					// they are.
					if (null != _values && null != _xValues)
						_xValues.RefreshAreaWidth();

					// The data points are resynchronized even when the new value is null. This
					// creates the data point collection if it does not exist yet.
					this.SynchronizeDataPoints();
				}
			}
		}

		internal bool IsValuesExplicitlySet
		{
			get { return _values != null; }
		}
		#endregion // Values

		#endregion Public Properties

		#region Internal Properties

		#region Axis

		/// <summary>
		/// Returns the value axis in the parent chart with which the series is associated.
		/// </summary>
		internal Axis Axis
		{
			get
			{
				WorksheetChart wc = this.Chart;

				if (null != wc)
				{
					// The value axis is looked up by this series' axis group. The result is null
					// when there is no chart.
					return wc.AxisCollection[AxisType.Value, this.AxisGroup];				
				}

				return null;
			}
		}
		#endregion // Axis

		#endregion // Internal Properties

		#endregion // Properties

		#region Methods

		#region GetValues

		/// <summary>
		/// Returns the values and xvalues. if the number of xvalues is greater than the number of values,
		/// null will be supplied for the missing ones. if the number of xvalues is less, they will just be
		/// skipped i.e. there may be more values than xvalues in the result.
		/// </summary>
		/// <param name="values">The values</param>
		/// <param name="xValues">x values</param>
		internal void GetValues(out object[] values, out object[] xValues)
		{
			// Example: 5 values and 3 x values give the 5 values plus x values padded to 5 with 2
			// nulls. 3 values and 5 x values give 3 values and the first 3 x values. No values at
			// all give two empty arrays, even when x values exist.
			object[] outValues = null;
			xValues = null;
			values = outValues;

			object[] xVals = this.XValues == null ? null : this.XValues.GetValues();
			object[] vals = this.Values == null ? null : this.Values.GetValues();

			int count = vals == null ? 0 : vals.Length;

			if (0 == count)
			{
				xValues = new object[0];
				values = new object[0];
				return;
			}

			if (xVals != null && xVals.Length == count)
			{
				// number match exactly, return as is
				values = vals;
				xValues = xVals;
				return;
			}

			// With no x values, an array of nulls is returned with the same length as the values.
			if (xVals == null)
			{
				xValues = new object[count];
				values = vals;
				return;
			}

			values = vals;
			if (xVals.Length != count)
			{
				// we need to fill up the array with nulls
				var xvalueOutput = new object[count];
				for (int i = 0; i < count; i++)
				{
					object valX = i < xVals.Length ? xVals[i] : null;
					xvalueOutput[i] = valX;
				}
				xValues = xvalueOutput;
			}
		}
		#endregion // GetValues

		#region HasNegativeValues
		/// <summary>
		/// Returns whether the series has negative values
		/// </summary>
		/// <param name="wb">The workbook to which the worksheet/sheets referenced by the formulas belong</param>
		/// <returns><b>true</b> if there are negative values; otherwise <b>false</b></returns>
		internal bool HasNegativeValues(Workbook wb)
		{
			// Values that cannot be read as numbers are skipped. Only a number below 0 makes the
			// result true.
			var values = this.Values == null ? null : this.Values.GetValues();
			bool anyValues = values != null && values.Length > 0;

			if (anyValues)
			{
				foreach (var value in values)
				{
					double num;
					if (Utilities.TryGetNumericValue(wb, value, out num) && num < 0)
						return true;
				}
			}
			return false;
		}
		#endregion // HasNegativeValues

		#region IsSeriesTypeValidForComboChart

		internal static bool IsSeriesTypeValidForComboChart(SeriesType seriesType)
		{
			switch (seriesType)
			{
				case SeriesType.Bubble:
				case SeriesType.Surface:
					return false;
			}

			return true;
		}
		#endregion // IsSeriesTypeValidForComboChart

		#region IsChartTypeCompatible

		/// <summary>
		/// When the chart type is not valid for this series type, substitute becomes the first
		/// valid combo chart type. It stays Unknown when there are no valid types or when the
		/// series type cannot be used in a combo chart.
		/// </summary>
		internal static bool IsChartTypeCompatible(SeriesType seriesType, ChartType chartType, out ChartType substitute)
		{
			substitute = ChartType.Unknown;

			if (!IsSeriesTypeValidForComboChart(seriesType))
				return false;

			var validTypes = WorksheetChart.GetValidComboChartTypes(seriesType);

			if (validTypes.Contains(chartType))
			{
				substitute = chartType;
				return true;
			}

			foreach (var type in validTypes)
			{
				substitute = type;
				break;
			}

			return false;
		}
		#endregion // IsChartTypeCompatible
		#region OnWorkbookLoaded

		internal void OnWorkbookLoaded()
		{
			if (_dataPointCollection != null)
				_dataPointCollection.OnWorkbookLoaded();
		}
		#endregion // OnWorkbookLoaded
		#region SynchronizeDataPoints

		internal void SynchronizeDataPoints()
		{
			// This creates the data point collection if it is missing.
			this.DataPointCollection.SynchronizeFromSeriesValues();
		}
		#endregion // SynchronizeDataPoints

		#region Private Methods

		#region GetBit

		/// <summary>
		/// Returns a bit value from the combined bits.
		/// </summary>
		/// <param name="val">Bit value to return.</param>
		private bool GetBit(BitValues val)
		{
			// The result is true only when every bit in val is set. Callers pass a single flag.
			return (_bits & val) == val;
		}
		#endregion // GetBit

		#region SetBit
		/// <summary>
		/// Sets the bit value in the combined bits.
		/// </summary>
		/// <param name="bit">Bit value to set.</param>
		/// <param name="val">Boolean value to store.</param>
		private void SetBit(BitValues bit, bool val)
		{
			if (val)
			{
				_bits |= bit;
			}
			else
			{
				// The enum's underlying type is short. The complement is computed on short values
				// and cast back, which clears only the given bit.
				_bits = (BitValues)((short)_bits & ~(short)bit);
			}
		}
		#endregion // SetBit

		#region SetBooleanProperty
		private void SetBooleanProperty(int propId, BitValues propBit, bool value)
		{
			this.VerifyIsMutable();

			bool oldValue = this.GetBit(propBit);

			// An unchanged value returns early, so no undo entry and no notification are produced.
			if (oldValue == value)
				return;

			// The change is recorded with the old value before the bit is updated, so undo can
			// restore it.
			_ChangeInfos[propId].UpdateField<Series, bool>(this, ref oldValue, value, this.IsInitializing);

			this.SetBit(propBit, value);

			// Send notification for the property value change.
			((IChartObject)this).OnPropertyChanged();
		}
		#endregion // SetBooleanProperty

		#endregion // Private Methods

		#region Internal Methods

		internal ChartFillBase GetResolvedFill(int index)
		{
			return GetResolvedFillHelper(this, this.Fill, index);
		}

		private static ChartFillBase GetResolvedFillHelper(IChartObject owner, ChartFillBase fill, int index)
		{
			// A missing fill is replaced by a contrasting fill chosen from the point or series
			// index.
			return fill ?? Utilities.GetContrastingFill(owner, index);
		}

		internal ChartFillBase GetResolvedLineFill(int index)
		{
			var line = this._line;

			ChartFillBase fill = line != null ? line.Fill : null;

			return GetResolvedFillHelper(this, fill, index);
		}

		internal ChartFillBase GetResolvedMarkerFill(int index)
		{
			// An explicit marker fill wins. Otherwise a line type series uses its line's fill and
			// any other series uses its own fill. Only when neither is set is a contrasting fill
			// picked by index.
			if (_markerFill != null)
				return _markerFill;

			// The series line is only applied to the marker of line type series.
			//
			bool isLineType = WorksheetChart.IsLineChart(this.ChartType, ChartTypeContext.Series);
			ChartFillBase borderFill = this._line != null ? this._line.Fill : null;
			ChartFillBase fill = isLineType ? borderFill : _fill;

			if (fill != null)
				return fill;

			return GetResolvedFillHelper(this, null, index);
		}

		#endregion // Internal Methods

		#endregion // Methods
	}
}
