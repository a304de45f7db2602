namespace Infragistics.Documents.Excel
{
	#region Using Directives
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Infragistics.Documents.Core;
	using Infragistics.Documents.Excel.Charts;
	using Infragistics.Documents.OfficeOpenXml.Core;
	#endregion // Using Directives

	#region WorksheetChart Class


	/// <summary>
	/// Represents a chart drawn on a worksheet.
	/// </summary>
	/// <remarks>
	/// <para class="body">Names and descriptions of worksheet charts are for informational purposes only and are not guaranteed to be preserved after a round-trip event.</para>
	/// <para class="body">The .NET component has limited support for charts that have a custom plot order defined for the series. User changes to the plot order will alter the order the series are stored in memory, but the custom plot order is retained as pertinent.</para>
	/// </remarks>
	public class WorksheetChart : WorksheetShapeGroupBase, IChartObject, ISheetProvider, IWorkbookProvider
	{
		#region Constants

		/// <summary>
		/// Starting value of _doughnutHoleSize, in percent; it lies inside the 0 to 90 range that
		/// the DoughnutHoleSize setter checks.
		/// </summary>
		internal const int DefaultDoughnutHoleSize = 50;

		// IDs for the various boolean properties.
		//
		private const int AutoScalingID = 0;
		/// <summary>
		/// Each ID is the previous one plus one, so the IDs run from 0 to 23 with no gaps and each
		/// one indexes its own slot in _ChangeInfos.
		/// </summary>
		private const int BarShapeID = AutoScalingID + 1;
		private const int ChartTitleID = BarShapeID + 1;
		private const int ChartTypeID = ChartTitleID + 1;
		private const int DepthPercentID = ChartTypeID + 1;
		private const int DisplayBlanksAsID = DepthPercentID + 1;
		private const int DoughnutHoleSizeID = DisplayBlanksAsID + 1;
		private const int DropLinesID = DoughnutHoleSizeID + 1;
		private const int FirstSliceAngleID = DropLinesID + 1;
		private const int GapDepthID = FirstSliceAngleID + 1;
		private const int GapWidthID = GapDepthID + 1;
		private const int HeightPercentID = GapWidthID + 1;
		private const int HighLowLinesID = HeightPercentID + 1;
		private const int LegendID = HighLowLinesID + 1;
		private const int PerspectiveID = LegendID + 1;
		private const int PlotVisibleOnlyID = PerspectiveID + 1;
		private const int RightAngleAxesID = PlotVisibleOnlyID + 1;
		private const int RotationXID = RightAngleAxesID + 1;
		private const int RotationYID = RotationXID + 1;
		private const int SecondPlotSizeID = RotationYID + 1;
		private const int SeriesLinesID = SecondPlotSizeID + 1;
		private const int SeriesOverlapID = SeriesLinesID + 1;
		private const int UpDownBarsID = SeriesOverlapID + 1;
		private const int VaryColorsID = UpDownBarsID + 1;
		/// <summary>
		/// One past the last ID; it sizes the array built in CreateChangeInfos. A new tracked
		/// property needs an ID inserted before this one and a matching PopulateArray call,
		/// otherwise _ChangeInfos[id] is out of range or null.
		/// </summary>
		private const int NextID = VaryColorsID + 1;

		/// <summary>
		/// Starting 3D rotations. InitializeDefaultValues replaces them with 90 and 0 for the two
		/// surface top-view types.
		/// </summary>
		internal const int DefaultRotationX = 15;
		internal const int DefaultRotationY = 20;

		/// <summary>
		/// Returned by the GapWidth and GapDepth getters while their backing fields hold -1.
		/// InitializeDefaultValues writes them into the fields for 3D bar and column types.
		/// </summary>
		internal const int DefaultGapWidth = 150;
		internal const int DefaultGapDepth = 150;
		internal const int DefaultDepthPercent = 100;
		internal const int DefaultHeightPercent = 100;
		internal const int DefaultSecondPlotSize = 50;
		/// <summary>
		/// _seriesOverlap itself starts at 0; this value is written only by InitializeDefaultValues
		/// for stacked column types.
		/// </summary>
		internal const int DefaultSeriesOverlap = 100;
		/// <summary>
		/// Upper bound passed to the range check in the Perspective setter, which allows 0 to 120.
		/// </summary>
		internal const int MaxPerspective = 120;

		#endregion // Constants

		#region Static Fields

		/// <summary>
		/// One ChangeInfo per property ID, shared by all charts and built once by the static
		/// constructor. Setters hand it the old and new values so the workbook can record and undo
		/// the change.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;
		private static readonly BitValues DefaultBitValues;

		#endregion // Static Fields
		
		#region Static Constructor
		/// <summary>
		/// Runs before any chart exists, so every setter can index _ChangeInfos without a null
		/// check.
		/// </summary>
		static WorksheetChart()
		{
			_ChangeInfos = CreateChangeInfos();
		}
		#endregion // Static Constructor

		#region Member Variables

		/// <summary>
		/// Holds the public boolean properties and the IsInitializing flag as BitValues flags in
		/// one short; GetBit reads it and SetBit writes it.
		/// </summary>
		private BitValues _bits = DefaultBitValues;
		private AxisCollection _axisCollection;
		private Wall _backWall;
		/// <summary>
		/// Null means the shape was never set explicitly; BarShapeResolved then falls back to the
		/// default for the current chart type.
		/// </summary>
		private BarShape? _barShape;
		private ChartArea _chartArea;
		private ChartTitle _chartTitle;
		/// <summary>
		/// A chart built with either constructor starts as an Area chart until ChartType is set.
		/// </summary>
		private ChartType _chartType = ChartType.Area;
		private ChartDropLines _dropLines;
		private Wall _floor;
		private int _depthPercent = DefaultDepthPercent;
		private DisplayBlanksAs _displayBlanksAs = DisplayBlanksAs.Interpolated;
		private int _doughnutHoleSize = DefaultDoughnutHoleSize;
		private int	_firstSliceAngle;
		private int _gapDepth = -1;		// -1 is used to indicate the AutomaticRegion/none value.
		/// <summary>
		/// Uses the same -1 convention as _gapDepth: the getter reports DefaultGapWidth and
		/// GapWidthResolved reports null.
		/// </summary>
		private int _gapWidth = -1;
		private int _heightPercent = DefaultHeightPercent;
		private ChartHighLowLines _highLowLines;
		private Legend _legend;
		private int _perspective;
		private PlotArea _plotArea;
		private int _secondPlotSize = DefaultSecondPlotSize;
		private SeriesCollection _seriesCollection;
		private ChartSeriesLines _seriesLines;
		/// <summary>
		/// Starts at 0 rather than DefaultSeriesOverlap; the stacked and clustered transitions in
		/// OnChartTypeTransition set 100 or 0 explicitly.
		/// </summary>
		private int _seriesOverlap;
		private Wall _sideWall;
		private UpDownBars _upDownBars;
		private int _rotationY = DefaultRotationY;
		private int _rotationX = DefaultRotationX;
		private Wall _wall;
		/// <summary>
		/// Non-null only between BeginInitialize(sheet) and EndInitialize; while set, the Sheet
		/// property returns it instead of the base sheet.
		/// </summary>
		private Sheet _tempSheet;
		/// <summary>
		/// Created only through the ComboChartGroups getter. The lookup and remove helpers return
		/// null or false while it is null instead of creating it.
		/// </summary>
		private ComboChartGroupCollection _comboChartGroups;
		/// <summary>
		/// Theme-colour fills created on first read by the matching internal properties and bound
		/// to this chart with Initialize.
		/// </summary>
		private ChartSolidFill _solidFill_Dark1;
		private ChartSolidFill _solidFill_Light1;
		private ChartSolidFill _solidFill_Accent1;
		private ChartEmptyFill _emptyFill;

		/// <summary>
		/// Data read from a loaded file and kept for writing back. OnPropertyChanged clears it so
		/// that edited charts are regenerated.
		/// </summary>
		private BinaryData excel2003RoundTripData;
		private Excel2007ChartData excel2007RoundTripData;
		/// <summary>
		/// Copied from the UnknownShape this chart was built from; exposed read-only through
		/// ShapeRecordOptionFlags.
		/// </summary>
		private uint shapeRecordOptionFlags;
		private List<Formula> _braiFormulas;
		private List<FontXInfo> _fontXInfos;
		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Leaves every field at its initializer: Area type, Interpolated blanks, default rotations
		/// and percentages, gaps at -1.
		/// </summary>
		internal WorksheetChart() { }

		/// <summary>
		/// Builds the chart from an UnknownShape through the base constructor and keeps that
		/// shape's option flags for the ShapeRecordOptionFlags property.
		/// </summary>
		internal WorksheetChart(UnknownShape unknownShape)
			: base(unknownShape)
		{
			this.shapeRecordOptionFlags = unknownShape.ShapeRecordOptionFlags;
		}

		/// <summary>
		/// Double dispatch: the visitor receives this object typed as a chart, so it can handle
		/// charts separately from other shapes.
		/// </summary>
		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitWorksheetChart(this, argument);
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// In the 2003 format the chart is written as a HostControl shape.
		/// </summary>
		internal override ShapeType? Type2003
		{
			get { return ShapeType.HostControl; }
		}

		internal override ST_ShapeType? Type2007
		{
			// Shape type is not required for charts written out to 2007. 
			get { return null; }
		}

		/// <summary>
		/// Any orientation change on a chart is refused by throwing InvalidOperationException with
		/// a localized message.
		/// </summary>
		internal override void VerifyOrientationChange()
		{
			throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ShapeCantChangeOrientation" ) );
		}

		#endregion  // Base Class Overrides

		#region Delegate Methods

		/// <summary>
		/// Wraps a getter and setter pair into a typed ChangeInfo whose target is the chart itself.
		/// The defaults make it undoable and require FormatCells permission; the transactional flag
		/// is always false here.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>( string name, ExcelChangeAction changeType, Func<WorksheetChart, TValue> getter, Action<WorksheetChart, TValue> setter, Action<WorksheetChart, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<WorksheetChart, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null );
		}

		/// <summary>
		/// Legend variant: its target is a LegendChangeContext, so the record carries the chart, a
		/// legend and that legend's entries rather than a plain value, and undo can restore the
		/// entries too.
		/// </summary>
		private static ChangeInfo CreateLegendChangeInfo<TValue>( string name, ExcelChangeAction changeType, Func<LegendChangeContext, TValue> getter, Action<LegendChangeContext, TValue> setter, Action<LegendChangeContext, TValue> setterCore = null, bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<LegendChangeContext, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional, null, null );
		}

		/// <summary>
		/// Snapshot used to restore a legend: the chart, the legend to put back (possibly null) and
		/// the entries it held. It also provides workbook and sheet access for the change system.
		/// </summary>
		private struct LegendChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			internal readonly WorksheetChart _chart;
			internal readonly Legend _legend;
			internal readonly LegendEntry[] _entries;

			internal LegendChangeContext( WorksheetChart chart, Legend legend, LegendEntry[] entries )
			{
				this._chart = chart;
				this._legend = legend;
				this._entries = entries;
			}

			/// <summary>
			/// Swaps the saved legend back in and records the reverse swap. For example, replacing
			/// legend L1 (entries e1, e2) with L2 stores (L1, [e1, e2]); Undo reinstates L1 with e1
			/// and e2 and records (L2, L2's entries), so applying that record swaps back again.
			/// </summary>
			public void Undo()
			{
				Legend oldLegend = this._chart._legend;
				// The current legend and its entries are captured before anything changes, so the
				// reverse record sees the state being replaced.
				LegendEntry[] oldEntries = null != oldLegend ? oldLegend.LegendEntries.ToArray() : null;

				this._chart._legend = _legend;

				// Puts back the entries that the Legend setter cleared from this legend when it
				// was replaced.
				if ( null != this._legend )
					this._legend.LegendEntries.ReplaceEntries( this._entries );

				// This cast is valid because the LegendID slot is filled by
				// CreateLegendChangeInfo<object>.
				var ci = (ChangeInfo<LegendChangeContext, object>)_ChangeInfos[LegendID];
				LegendChangeContext context = new LegendChangeContext( this._chart, oldLegend, oldEntries );
				// The new context holds what was just removed, so undoing this change runs Undo
				// again with the roles reversed.
				ci.OnChange( context, null, null );
			}

			public Workbook Workbook { get { return ( (IWorkbookProvider)this._chart ).Workbook; } }
			public Sheet Sheet { get { return this._chart.Sheet; } }
			public object Source { get { return this._chart; } }
		}

		/// <summary>
		/// Fills one slot per property ID. PopulateArray places each entry by index, so the order
		/// of the calls below does not matter.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray( changeInfos, AutoScalingID, CreateChangeInfo<bool>( "AutoScaling", ExcelChangeAction.ChartModify, c => c.AutoScaling, ( c, v ) => c.AutoScaling = v ) );
			ChangeInfo.PopulateArray( changeInfos, BarShapeID, CreateChangeInfo<BarShape?>( "BarShape", ExcelChangeAction.ChartModify, c => c.BarShape, ( c, v ) => c.BarShape = v ) );
			ChangeInfo.PopulateArray( changeInfos, ChartTitleID, CreateChangeInfo<ChartTitle>( "ChartTitle", ExcelChangeAction.ChartModify, c => c.ChartTitle, ( c, v ) => c.ChartTitle = v ) );
			ChangeInfo.PopulateArray( changeInfos, ChartTypeID, CreateChangeInfo<ChartType>( "ChartType", ExcelChangeAction.ChartModify, c => c.ChartType, ( c, v ) => c.ChartType = v ) );
			ChangeInfo.PopulateArray( changeInfos, DepthPercentID, CreateChangeInfo<int>( "DepthPercent", ExcelChangeAction.ChartModify, c => c.DepthPercent, ( c, v ) => c.DepthPercent = v ) );
			ChangeInfo.PopulateArray( changeInfos, DisplayBlanksAsID, CreateChangeInfo<DisplayBlanksAs>( "DisplayBlanksAs", ExcelChangeAction.ChartModify, c => c.DisplayBlanksAs, ( c, v ) => c.DisplayBlanksAs = v ) );
			ChangeInfo.PopulateArray( changeInfos, DoughnutHoleSizeID, CreateChangeInfo<int>( "DoughnutHoleSize", ExcelChangeAction.ChartModify, c => c.DoughnutHoleSize, ( c, v ) => c.DoughnutHoleSize = v ) );
			ChangeInfo.PopulateArray( changeInfos, DropLinesID, CreateChangeInfo<ChartDropLines>( "DropLines", ExcelChangeAction.ChartModify, c => c.DropLines, ( c, v ) => c.DropLines = v ) );
			ChangeInfo.PopulateArray( changeInfos, GapDepthID, CreateChangeInfo<int>( "GapDepth", ExcelChangeAction.ChartModify, c => c.GapDepth, ( c, v ) => c.GapDepth = v ) );
			ChangeInfo.PopulateArray( changeInfos, GapWidthID, CreateChangeInfo<int>( "GapWidth", ExcelChangeAction.ChartModify, c => c.GapWidth, ( c, v ) => c.GapWidth = v ) );
			ChangeInfo.PopulateArray( changeInfos, FirstSliceAngleID, CreateChangeInfo<int>( "FirstSliceAngle", ExcelChangeAction.ChartModify, c => c.FirstSliceAngle, ( c, v ) => c.FirstSliceAngle = v ) );
			ChangeInfo.PopulateArray( changeInfos, HeightPercentID, CreateChangeInfo<int>( "HeightPercent", ExcelChangeAction.ChartModify, c => c.HeightPercent, ( c, v ) => c.HeightPercent = v ) );
			ChangeInfo.PopulateArray( changeInfos, HighLowLinesID, CreateChangeInfo( "HighLowLines", ExcelChangeAction.ChartModify, c => c.HighLowLines, ( c, v ) => c.HighLowLines = v ) );

			// For the Legend we create a special ChangeInfo since it could add or remove legend entries to the chart.
			ChangeInfo.PopulateArray( changeInfos, LegendID, CreateLegendChangeInfo<object>( "Legend", ExcelChangeAction.ChartModify, ctx => null, ( ctx, v ) => ctx.Undo() ) );

			ChangeInfo.PopulateArray( changeInfos, PerspectiveID, CreateChangeInfo<int>( "Perspective", ExcelChangeAction.ChartModify, c => c.Perspective, ( c, v ) => c.Perspective = v ) );
			ChangeInfo.PopulateArray( changeInfos, PlotVisibleOnlyID, CreateChangeInfo<bool>( "PlotVisibleOnly", ExcelChangeAction.ChartModify, c => c.PlotVisibleOnly, ( c, v ) => c.PlotVisibleOnly = v ) );
			ChangeInfo.PopulateArray( changeInfos, RightAngleAxesID, CreateChangeInfo<bool>( "RightAngleAxes", ExcelChangeAction.ChartModify, c => c.RightAngleAxes, ( c, v ) => c.RightAngleAxes = v ) );
			ChangeInfo.PopulateArray( changeInfos, RotationXID, CreateChangeInfo<int>( "RotationX", ExcelChangeAction.ChartModify, c => c.RotationX, ( c, v ) => c.RotationX = v ) );
			ChangeInfo.PopulateArray( changeInfos, RotationYID, CreateChangeInfo<int>( "RotationY", ExcelChangeAction.ChartModify, c => c.RotationY, ( c, v ) => c.RotationY = v ) );
			ChangeInfo.PopulateArray( changeInfos, SecondPlotSizeID, CreateChangeInfo<int>( "SecondPlotSize", ExcelChangeAction.ChartModify, c => c.SecondPlotSize, ( c, v ) => c.SecondPlotSize = v ) );
			ChangeInfo.PopulateArray( changeInfos, SeriesLinesID, CreateChangeInfo<ChartSeriesLines>( "SeriesLines", ExcelChangeAction.ChartModify, c => c.SeriesLines, ( c, v ) => c.SeriesLines = v ) );
			ChangeInfo.PopulateArray( changeInfos, SeriesOverlapID, CreateChangeInfo<int>( "SeriesOverlap", ExcelChangeAction.ChartModify, c => c.SeriesOverlap, ( c, v ) => c.SeriesOverlap = v ) );
			ChangeInfo.PopulateArray( changeInfos, UpDownBarsID, CreateChangeInfo<UpDownBars>( "UpDownBars", ExcelChangeAction.ChartModify, c => c.UpDownBars, ( c, v ) => c.UpDownBars = v ) );
			ChangeInfo.PopulateArray( changeInfos, VaryColorsID, CreateChangeInfo<bool>( "VaryColors", ExcelChangeAction.ChartModify, c => c.VaryColors, ( c, v ) => c.VaryColors = v ) );

			return changeInfos;
		}
		#endregion // Delegate Methods

		#region Public Interface

		#region :AutoScaling

		/// <summary>
		/// Gets or sets a value indicating whether the chart will re-order the sizes of the axes when a 3D perspective is used.
		/// </summary>
		public bool AutoScaling
		{
			// Stored as a flag in _bits, not in a field of its own.
			get { return GetBit( BitValues.AutoScaling ); }
			set { SetBooleanProperty( AutoScalingID, BitValues.AutoScaling, value ); }
		}

		#endregion // AutoScaling

		#region :AxisCollection

		/// <summary>
		/// Gets a list of <see cref="Axis"/> objects which make up the axes of the chart.
		/// </summary>
		public AxisCollection AxisCollection
		{
			// Created on first access. Reading this property is enough to create an empty
			// collection bound to this chart.
			get
			{
				if ( null == this._axisCollection )
					this._axisCollection = new AxisCollection( this );

				return this._axisCollection;
			}
		}

		#endregion // AxisCollection

		#region :BackWall

		/// <summary>
		/// Gets or sets the background wall of the chart.  This property is only used when <see cref="ChartType" /> is set to one of the 3D types.
		/// </summary>
		public Wall BackWall
		{
			// Created on first read, so reading BackWall by itself gives the chart a back-wall
			// object.
			get
			{
				if ( null == _backWall )
					_backWall = new Wall( this, WallType.Back );

				return _backWall;
			}
		}

		#endregion // BackWall

		#region :BarShape

		/// <summary>
		/// Gets or sets the shape of the 3D bars drawn in a <see cref="ChartType">bar or column style chart</see>.
		/// </summary>
		/// <remarks>
		/// <para class="body">This value is always <see langword="null"/> when charting in 2D since these chart types draws the bars with a rectangular shape.</para>
		/// </remarks>
		public BarShape? BarShape
		{
			get
			{
				return _barShape;
			}
			set
			{
				// Equal values, including null to null, skip SetProperty, so nothing is recorded
				// and round-trip data survives.
				if ( _barShape != value )
				{
					SetProperty( BarShapeID, ref _barShape, value );
				}
			}
		}

		/// <summary>
		/// Returns the explicitly set value of <see cref="BarShape"/>, or the default value that the chart will use for that property if it has not been explicitly set.
		/// </summary>
		public BarShape BarShapeResolved
		{
			get
			{
				// For example, with no explicit shape and ChartType CylinderBarStacked this
				// returns Cylinder; with Column3D it returns Box.
				return _barShape.HasValue ? _barShape.Value : this.DefaultBarShape;
			}
		}

		internal BarShape DefaultBarShape
		{
			get
			{
				return GetDefaultBarShape( ChartType );
			}
		}

		/// <summary>
		/// Maps the cylinder, cone and pyramid families to their shape. Every other type, 2D ones
		/// included, falls to Box.
		/// </summary>
		internal BarShape GetDefaultBarShape( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.CylinderColClustered:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderColStacked100:
				case ChartType.CylinderBarClustered:
				case ChartType.CylinderBarStacked:
				case ChartType.CylinderBarStacked100:
				case ChartType.CylinderCol:
					return global::Infragistics.Documents.Excel.Charts.BarShape.Cylinder;

				case ChartType.ConeColClustered:
				case ChartType.ConeColStacked:
				case ChartType.ConeColStacked100:
				case ChartType.ConeBarClustered:
				case ChartType.ConeBarStacked:
				case ChartType.ConeBarStacked100:
				case ChartType.ConeCol:
					return global::Infragistics.Documents.Excel.Charts.BarShape.ConeToMax;

				case ChartType.PyramidColClustered:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidBarClustered:
				case ChartType.PyramidBarStacked:
				case ChartType.PyramidBarStacked100:
				case ChartType.PyramidCol:
					return global::Infragistics.Documents.Excel.Charts.BarShape.PyramidToMax;

				default:
					return global::Infragistics.Documents.Excel.Charts.BarShape.Box;
			}
		}

		#endregion // BarShape

		#region :ChartArea

		/// <summary>
		/// Gets the background area for the chart.
		/// </summary>
		public ChartArea ChartArea
		{
			// Created on first read; InitializeDefaultValues reads it to give it a Light1 fill
			// when it has none.
			get
			{
				if ( null == _chartArea )
					_chartArea = new ChartArea( this );

				return _chartArea;
			}
		}

		#endregion // ChartArea

		#region :ChartTitle

		/// <summary>
		/// Gets or sets the <see cref="ChartTitle"/> for this chart.
		/// </summary>
		/// <value>The <see cref="ChartTitle"/> to use, or null if the chart's title should be removed.</value>
		public ChartTitle ChartTitle
		{
			get
			{
				return _chartTitle;
			}
			set
			{
				// Order of steps: check the new title's owner, bind it to this chart, unbind the
				// old title, then record and store. The owner check comes first so a rejected
				// title leaves the old one bound.
				var oldValue = _chartTitle;
				if ( value != oldValue )
				{
					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}

					if ( null != oldValue )
						oldValue.Initialize( null );

					SetProperty( ChartTitleID, ref _chartTitle, value );
				}
			}
		} // ChartTitle

		#endregion // ChartTitle

		#region :ChartType

		/// <summary>
		/// Gets or sets the type of the chart.
		/// </summary>
		public ChartType ChartType
		{
			get
			{
				return this._chartType;
			}
			set
			{
				if ( value != this._chartType )
				{
					// The old type is kept for the transition checks and for OnChartTypeTransition
					// after the field changes.
					var oldValue = this._chartType;

					// The combo, extended-type, mutability and enum checks all run before the
					// transaction opens, so a rejected change leaves nothing recorded.
					VerifyComboChartTransition( oldValue, value );
					VerifyChartExTransition( oldValue, value );
					this.VerifyIsMutable();
					VerifyChartType( Sheet, value );

					// Groups the type change with the series, marker, overlap and axis changes
					// that follow into one transaction. The cookie is null while initializing or
					// without an owning workbook, and the end call then does nothing.
					object transactionCookie = OnTransactionalChangeBegin( ExcelChangeAction.ChartModify );

					this.SetProperty( ChartTypeID, ref this._chartType, value );
					// Runs after the field is updated so that series and axes are adjusted against
					// the new type. During initialization it returns at once.
					OnChartTypeTransition( oldValue, value );

					// Verify axes are set correctly for stock charts.
					//
					this.VerifyAxes();

					OnTransactionalChangeEnd( transactionCookie );
				}
			}
		}

		#endregion // ChartType

		#region ComboChartGroups

		/// <summary>
		/// Gets an object with information about the series axis groupings. It is only used when the <see cref="ChartType"/> is <see cref="Documents.Excel.Charts.ChartType.Combo"/>.
		/// </summary>
		public ComboChartGroupCollection ComboChartGroups
		{
			get
			{
				// Created on first read; only combo charts use it.
				if ( null == this._comboChartGroups )
					this._comboChartGroups = new ComboChartGroupCollection( this );

				return this._comboChartGroups;
			}
		}

		#endregion // ComboChartGroups

		#region :DepthPercent

		/// <summary>
		/// Gets or sets the distance size between category markers, representing a percentage of the chart width, and the distance between series categories.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 20 and 2000 and the default value is 100.
		/// </para>
		/// </remarks>
		/// <seealso cref="HeightPercent"/>
		public int DepthPercent
		{
			get
			{
				return this._depthPercent;
			}
			set
			{
				if ( value != this._depthPercent )
				{
					// The range check runs before UpdateField and before the field is written. For
					// example, 10 is outside 20 to 2000.
					this.SetProperty( DepthPercentID, ref this._depthPercent, value,
						v => Core.Utilities.VerifyValueInRange( v, "DepthPercent", 20, 2000 ) );
				}
			}
		}
		#endregion // DepthPercent

		#region :DisplayBlanksAs

		/// <summary>
		/// Gets or sets how blank cells in the data area are displayed in the chart.
		/// </summary>
		public DisplayBlanksAs DisplayBlanksAs
		{
			get
			{
				return this._displayBlanksAs;
			}
			set
			{
				if ( value != this._displayBlanksAs )
				{
					// SetEnumProperty passes a validator that checks the value is a defined
					// DisplayBlanksAs member.
					this.SetEnumProperty( DisplayBlanksAsID, ref this._displayBlanksAs, value );
				}
			}
		}
		#endregion // DisplayBlanksAs
		
		#region :DoughnutHoleSize

		/// <summary>
		/// Gets or sets the diameter of the doughnut hole, represented as a percentage of the diameter of a standard doughnut, which is formed by the series plot area.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 0 and 90 and the default value is 50.
		/// </para>
		/// </remarks>
		public int DoughnutHoleSize
		{
			get
			{
				return this._doughnutHoleSize;
			}
			set
			{
				if ( value != this._doughnutHoleSize )
				{
					// The range is 0 to 90, so 0 means no hole at all.
					this.SetProperty( DoughnutHoleSizeID, ref this._doughnutHoleSize, value,
						v => Core.Utilities.VerifyValueInRange( v, "DoughnutHoleSize", 0, 90 ) );
				}
			}
		}
		#endregion // DoughnutHoleSize

		#region :DropLines

		/// <summary>
		/// Gets or sets the vertical drop lines drawn between the category axis and the back wall.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is only used when the <see cref="ChartType"/> is set to a 3D type.</para>
		/// </remarks>
		public ChartDropLines DropLines
		{
			get
			{
				return this._dropLines;
			}
			set
			{
				// Same steps as ChartTitle: check the owner, bind the new object, unbind the old
				// one, then record and store.
				var oldValue = this._dropLines;
				if ( value != oldValue )
				{
					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}

					if ( null != oldValue )
						oldValue.Initialize( null );

					SetProperty( DropLinesID, ref this._dropLines, value );
				}
			}

		} // DropLines

		#endregion // DropLines

		#region :Floor

		/// <summary>
		/// Gets or sets the floor wall of the chart.  This property is only used when <see cref="ChartType" /> is set to one of the 3D types.
		/// </summary>
		public Wall Floor
		{
			get
			{
				// Created on first read with WallType.Floor.
				if ( null == _floor )
					_floor = new Wall( this, WallType.Floor );

				return _floor;
			}
		}

		#endregion // Floor

		#region :GapDepth

		/// <summary>
		/// Gets or sets the space between the category groups along the <see cref="Axis.SeriesAxis"/>, represented as a percentage of an automatically generated bar width.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is only used when <see cref="ChartType"/> is set to a 3D bar type.
		/// </para>
		/// <para class="body">
		/// This property can be set to -1 to indicate it has not been explicitly set and the resolved value will depend on the <see cref="ChartType"/>.
		/// </para>
		/// </remarks>
		/// <seealso cref="GapWidth"/>
		public int GapDepth
		{
			get
			{
				// Never returns -1: an unset gap reads as 150. Use GapDepthResolved to tell unset
				// from an explicit 150.
				if ( this._gapDepth < 0 )
					return DefaultGapDepth;

				return this._gapDepth;
			}
			set
			{
				if ( value != this._gapDepth )
				{
					// -1 is inside the accepted range, so setting -1 returns the property to the
					// unset state.
					this.SetProperty( GapDepthID, ref this._gapDepth, value,
						v => Core.Utilities.VerifyValueInRange( v, "GapDepth", -1, 500 ) );
				}
			}
		}

		internal int? GapDepthResolved
		{
			get
			{
				// For example, _gapDepth -1 gives null and 200 gives 200; this lets writers leave
				// an unset value out.
				return ( this._gapDepth < 0 )
					? null
					: this._gapDepth;
			}
		}

		#endregion // GapDepth

		#region :GapWidth

		/// <summary>
		/// Gets or sets the amount of space between each bar or column along the category axis, represented as a percentage of the automatically generated bar width.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is only used when <see cref="ChartType"/> is set to a 2D or 3D bar or column type.</para>
		/// <para class="body">This property can be set to -1 to indicate it has not been explicitly set and the resolved value will depend on the <see cref="ChartType"/>.</para>
		/// </remarks>
		/// <seealso cref="GapDepth"/>
		public int GapWidth
		{
			get
			{
				// As with GapDepth, -1 reads as DefaultGapWidth (150).
				if ( this._gapWidth < 0 )
					return DefaultGapWidth;

				return this._gapWidth;
			}
			set
			{
				if ( value != this._gapWidth )
				{
					this.SetProperty( GapWidthID, ref this._gapWidth, value,
						v => Core.Utilities.VerifyValueInRange( v, "GapWidth", -1, 500 ) );
				}
			}
		}

		internal int? GapWidthResolved
		{
			get
			{
				// Null while unset; InitializeDefaultValues makes it non-null for 3D bar and
				// column types.
				return ( this._gapWidth < 0 )
					? null
					: this._gapWidth;
			}
		}
		#endregion // GapWidth

		#region :FirstSliceAngle

		/// <summary>
		/// Gets or sets where the first slice would be placed in a <see cref="ChartType">pie</see> or <see cref="ChartType">doughnut</see> when rotated clockwise.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 0 and 360 and the default value is 0.
		/// </para>
		/// </remarks>
		public int FirstSliceAngle
		{
			get
			{
				return this._firstSliceAngle;
			}
			set
			{
				if ( value != this._firstSliceAngle )
				{
					// Both ends are allowed, so 0 and 360 are distinct stored values.
					this.SetProperty( FirstSliceAngleID, ref this._firstSliceAngle, value,
						v => Core.Utilities.VerifyValueInRange( v, "FirstSliceAngle", 0, 360 ) );
				}
			}
		}
		#endregion // FirstSliceAngle

		#region :HeightPercent

		/// <summary>
		/// Gets or sets the height of the chart as a percentage of the width.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 5 and 500 and the default value is 100.
		/// </para>
		/// </remarks>
		/// <seealso cref="DepthPercent"/>
		public int HeightPercent
		{
			get
			{
				return this._heightPercent;
			}
			set
			{
				if ( value != this._heightPercent )
				{
					// The range check allows 5 to 500.
					this.SetProperty( HeightPercentID, ref this._heightPercent, value,
						v => Core.Utilities.VerifyValueInRange( v, "HeightPercent", 5, 500 ) );
				}
			}
		}
		#endregion // HeightPercent

		#region :HighLowLines

		/// <summary>
		/// Gets or sets the <see cref="ChartHighLowLines"/>.
		/// </summary>
		public ChartHighLowLines HighLowLines
		{
			get
			{
				return this._highLowLines;
			}
			set
			{
				// Same bind and unbind order as the other owned chart objects.
				var oldValue = this._highLowLines;
				if ( value != oldValue )
				{
					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}
					
					if ( null != oldValue )
						oldValue.Initialize( null );

					SetProperty( HighLowLinesID, ref this._highLowLines, value );
				}
			}
		}
		#endregion // HighLowLines

		#region :Legend
		/// <summary>
		/// Gets or sets the the legend for this chart.
		/// </summary>
		/// <value>The <see cref="Legend"/> to use for this chart, or <see langref="null"/> if the chart should not use a legend box.</value>
		public Legend Legend
		{
			get
			{
				return this._legend;
			}
			set
			{
				// This setter does not use SetProperty: the record for LegendID is built from a
				// LegendChangeContext instead of a plain value.
				var oldValue = this._legend;

				if ( value != oldValue )
				{
					// Get the corresponding ChangeInfo to use.
					var ci = (ChangeInfo<LegendChangeContext, object>)_ChangeInfos[LegendID];

					// A snapshot of the old legend's entries is passed to the LegendChangeContext
					// so that the change can be undone.
					//
					LegendEntry[] oldEntries = null;

					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}

					if ( null != oldValue )
					{
						// The old legend is unbound first. Its entries are copied into oldEntries
						// and then cleared, and the copy lets undo put them back.
						oldValue.Initialize( null );

						if ( oldValue.LegendEntries.Count > 0 )
						{
							oldEntries = oldValue.LegendEntries.ToArray();
							oldValue.LegendEntries.Clear();
						}
					}

					// Assigned straight to the field; the change reaches the change system only
					// through the OnChange call below.
					this._legend = value;

					// When series already exist, the legend entries are rebuilt from them. If
					// _seriesCollection is still null, the SeriesCollection getter synchronizes
					// the entries when it creates the collection.
					if ( null != this._legend && null != this._seriesCollection )
						this._seriesCollection.SynchonizeLegendEntries();

					// Since we are replacing the legend always call OnChange to establish the undo state
					//
					LegendChangeContext context = new LegendChangeContext( this, oldValue, oldEntries );
					ci.OnChange( context, null, null );
				}
			}
		}
		#endregion // Legend

		#region :Perspective
		/// <summary>
		/// Gets or sets the value determining the height of the vanishing point above the horizon when a 3D chart is drawn.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 0 and 120 and the default value is 0.
		/// </para>
		/// </remarks>
		public int Perspective
		{
			get
			{
				return this._perspective;
			}
			set
			{
				if ( value != this._perspective )
				{
					// Upper limit MaxPerspective (120).
					this.SetProperty( PerspectiveID, ref this._perspective, value,
						v => Core.Utilities.VerifyValueInRange( v, "Perspective", 0, MaxPerspective ) );
				}
			}
		}
		#endregion // Perspective

		#region :PlotArea
		/// <summary>
		/// Gets the section of the chart where the chart will draw the <see cref="Series" /> and other plotting elements.
		/// </summary>
		public PlotArea PlotArea
		{
			get
			{
				// Created on first read and bound to this chart.
				if ( null == this._plotArea )
					this._plotArea = new PlotArea( this );

				return this._plotArea;
			}
		}
		#endregion // PlotArea

		#region :PlotVisibleOnly
		/// <summary>
		/// Gets or sets whether or not any of the data required for a chart series will be left off of the chart.
		/// </summary>
		public bool PlotVisibleOnly
		{
			get
			{
				// Boolean flag kept in _bits; SetBooleanProperty handles recording and the change
				// notice.
				return GetBit(BitValues.PlotVisibleOnly);
			}
			set
			{
				this.SetBooleanProperty(PlotVisibleOnlyID, BitValues.PlotVisibleOnly, value);
			}
		}
		#endregion // PlotVisibleOnly

		#region :RightAngleAxes
		/// <summary>
		/// Gets or sets a value determining if the axes are always perpendicular to each other.
		/// </summary>
		public bool RightAngleAxes
		{
			get
			{
				return GetBit(BitValues.RightAngleAxes);
			}
			set
			{
				this.SetBooleanProperty(RightAngleAxesID, BitValues.RightAngleAxes, value);
			}
		}
		#endregion // RightAngleAxes

		#region :RotationX
		/// <summary>
		/// Gets or sets the rotation around the X axis for a 3D chart when it is drawn.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between -90 and 90 and the default value is 15.
		/// </para>
		/// <para class="body">
		/// It defines the degree of rotation around the X axis.
		/// </para>
		/// </remarks>
		/// <seealso cref="RotationY"/>
		public int RotationX
		{
			get
			{
				return this._rotationX;
			}
			set
			{
				if ( value != this._rotationX )
				{
					// Allowed range -90 to 90; the default is 15 and surface top views use 90.
					this.SetProperty( RotationXID, ref this._rotationX, value,
						v => Core.Utilities.VerifyValueInRange( v, "RotationX", -90, 90 ) );
				}
			}
		}
		#endregion // RotationX

		#region :RotationY
		/// <summary>
		/// Gets or sets the rotation around the Y axis for a 3D chart when it is drawn.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between -90 and 90 and the default value is 20.
		/// </para>
		/// <para class="body">
		/// It defines the degree of rotation around the Y axis.
		/// </para>
		/// </remarks>
		/// <seealso cref="RotationX"/>
		public int RotationY
		{
			get
			{
				return this._rotationY;
			}
			set
			{
				if ( value != this._rotationY )
				{
					// Allowed range -90 to 90; the default is 20 and surface top views use 0.
					this.SetProperty( RotationYID, ref this._rotationY, value,
						v => Core.Utilities.VerifyValueInRange( v, "RotationY", -90, 90 ) );
				}
			}
		}
		#endregion // RotationY

		#region :SecondPlotSize
		/// <summary>
		/// Gets or sets the distance between the primary and secondary plot area represented as a percentage of one fourth the width of the chart.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between 5 and 200 and will default to 50.
		/// </para>
		/// </remarks>
		public int SecondPlotSize
		{
			get
			{
				return this._secondPlotSize;
			}
			set
			{
				if ( value != this._secondPlotSize )
				{
					// The range check allows 5 to 200.
					this.SetProperty( SecondPlotSizeID, ref this._secondPlotSize, value,
						v => Core.Utilities.VerifyValueInRange( v, "SecondPlotSize", 5, 200 ) );
				}
			}
		}
		#endregion // SecondPlotSize

		#region :SeriesCollection
		/// <summary>
		/// Gets a list of <see cref="Series"/> objects which are used to plot data on the chart.
		/// </summary>
		public SeriesCollection SeriesCollection
		{
			get
			{
				// The collection is created on first read and legend entries are synchronized at
				// once, so an existing legend matches the series from the start.
				if ( null == this._seriesCollection )
				{
					this._seriesCollection = new SeriesCollection( this );
					this._seriesCollection.SynchonizeLegendEntries();
				}

				return this._seriesCollection;
			}
		}
		#endregion // SeriesCollection

		#region :SeriesLines
		/// <summary>
		/// Gets or sets the <see cref="ChartSeriesLines"/> which help your eyes follow differences in the amount of each <see cref="Series" />
		/// </summary>
		public ChartSeriesLines SeriesLines
		{
			get
			{
				return this._seriesLines;
			}
			set
			{
				// Compares against the field directly; otherwise the same bind, unbind and record
				// steps as the other owned objects.
				if ( value != this._seriesLines )
				{
					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}
					
					if ( null != this._seriesLines )
						this._seriesLines.Initialize( null );

					SetProperty( SeriesLinesID, ref this._seriesLines, value );
				}
			}
		}
		#endregion // SeriesLines

		#region :SeriesOverlap
		/// <summary>
		/// Gets or sets how far series will overlap.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The value has to be between -100 and 100 and will default to 100.
		/// </para>
		/// </remarks>
		public int SeriesOverlap
		{
			get
			{
				return this._seriesOverlap;
			}
			set
			{
				if ( value != this._seriesOverlap )
				{
					// The range check allows -100 to 100; negative values are accepted.
					this.SetProperty( SeriesOverlapID, ref this._seriesOverlap, value,
						v => Core.Utilities.VerifyValueInRange( v, "SeriesOverlap", -100, 100 ) );
				}
			}
		}
		#endregion // SeriesOverlap

		#region :SideWall
		/// <summary>
		/// Gets or sets the side wall of the chart.  This property is only used when <see cref="ChartType" /> is set to one of the 3D types.
		/// </summary>
		public Wall SideWall
		{
			get
			{
				// Created on first read with WallType.Side.
				if ( null == _sideWall )
					_sideWall = new Wall( this, WallType.Side );

				return _sideWall;
			}
		}
		#endregion // SideWall

		#region :UpDownBars
		/// <summary>
		/// Gets or sets the up down bars used in a <see cref="ChartType.StockHLC" />, <see cref="ChartType.StockOHLC" />, <see cref="ChartType.StockVHLC" /> or <see cref="ChartType.StockVOHLC" />.
		/// </summary>
		public UpDownBars UpDownBars
		{
			get
			{
				return this._upDownBars;
			}
			set
			{
				// OnChartTypeTransition assigns through this setter when entering or leaving a
				// stock type, so those changes are recorded.
				var oldValue = this._upDownBars;
				if ( value != oldValue )
				{
					// Validate owner
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this );

						value.Initialize( this );
					}
					
					if ( null != oldValue )
						oldValue.Initialize( null );

					SetProperty( UpDownBarsID, ref this._upDownBars, value );
				}
			}
		} // UpDownBars
		#endregion // UpDownBars

		#region :VaryColors

		/// <summary>
		/// Gets or sets whether to vary series or data points colors.
		/// </summary>
		public bool VaryColors
		{
			get
			{
				// Also set directly with SetBit by InitializeDefaultValues, which skips change
				// recording.
				return GetBit( BitValues.VaryColors );
			}
			set								  
			{
				SetBooleanProperty( VaryColorsID, BitValues.VaryColors, value );
			}
		}

		#endregion // VaryColors
		
		#region :WallDefault

		/// <summary>
		/// Gets or sets the wall for 3D chart types.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>  Applications should use this property instead of <see cref="BackWall"/>, <see cref="Floor"/> and <see cref="SideWall"/> when rendering 3D charts if they wish to duplicate Excel's rendering algorithms.  </para>
		/// <para class="body">This property only returns a working object in Excel's UI when <see cref="ChartType"/> is set to one of the 3D types.  For all other types, the returned value provides default attribute values for the wall, but it still uninitialized.  If one of the 'Wall, Floor, BackWall' properties is referenced off of this wall object, it will cause the appropriate property to be set to a non-null value.</para>
		/// </remarks>
		public Wall WallDefault
		{
			get
			{
				// Built with WallType.All and separate from BackWall, Floor and SideWall.
				if ( null == _wall )
					_wall = new Wall( this, WallType.All );

				return _wall;
			}
		}

		#endregion // WallType

		#endregion // Public Interface

		#region Internals

		#region Sheet

		/// <summary>
		/// Returns the Sheet object associated with this object.
		/// </summary>
		public override Sheet Sheet
		{
			get
			{
				// During BeginInitialize(sheet) this returns the temporary sheet.
				// SetSourceDataHelper and the change-recording methods then use it instead of the
				// base sheet.
				if ( null != this._tempSheet )
					return this._tempSheet;

				return base.Sheet;
			}
		}

		#endregion // Sheet

		#region SetComboChartSourceData

		/// <summary>
		/// Sets data for a combo chart.
		/// </summary>
		/// <param name="dataRange">Data range that encompasses the data and the areas that specify the series names and category labels.</param>
		/// <param name="seriesChartTypes">Chart types for the series. If no values are specified, the default for combo charts will be one <see cref="Documents.Excel.Charts.ChartType.ColumnClustered"/> series and one <see cref="Documents.Excel.Charts.ChartType.Line"/> series.</param>
		/// <param name="plotByRows">A value indicating whether each row is interpreted as a series.</param>
		/// <param name="cellReferenceMode">The cell reference mode to be used when calculating region references. This value can be null to indicate that the workbook's <see cref="Workbook.CellReferenceMode"/> will be used.</param>
		public void SetComboChartSourceData( string dataRange, ChartType[] seriesChartTypes, bool plotByRows = false, CellReferenceMode? cellReferenceMode = null )
		{
			// Only a chart whose type is already Combo accepts per-series types; any other type
			// throws before any validation.
			if ( this.ChartType != ChartType.Combo )
				throw new System.Exception( Utilities.GetString( "LE_WorksheetChart_SetComboChartSourceData_NotAComboChart", ChartType ) );

			// Null or empty input becomes one clustered column series type followed by one line
			// series type.
			if ( null == seriesChartTypes || seriesChartTypes.Length == 0 )
				seriesChartTypes = new[] { ChartType.ColumnClustered, ChartType.Line };

			this.SetSourceDataHelper( dataRange, plotByRows, cellReferenceMode, seriesChartTypes );
		}

		#endregion // SetComboChartSourceData

		#region SetSourceData

		/// <summary>
		/// Sets the source data to be used when the chart is built.
		/// </summary>
		/// <param name="dataRange">Range of the data to be plotted.</param>
		/// <param name="plotByRows">Flag to indicate if the 'x' direction of the data is interpreted as series (_true_) or categories (_false_).</param>
		/// <param name="cellReferenceMode">The cell reference mode to be used when calculating region references. This value can be null to indicate that the workbook's <see cref="Workbook.CellReferenceMode"/> will be used.</param>
		public void SetSourceData( string dataRange, bool plotByRows = false, CellReferenceMode? cellReferenceMode = null )
		{
			// A combo chart gets the same column and line pair as SetComboChartSourceData's
			// default; any other chart passes null, so no per-series types are applied.
			ChartType[] seriesChartTypes = null;
			if ( this.ChartType == ChartType.Combo )
				seriesChartTypes = new[] { ChartType.ColumnClustered, ChartType.Line };

			this.SetSourceDataHelper( dataRange, plotByRows, cellReferenceMode, seriesChartTypes );
		}

		#endregion // SetSourceData

		#region SetSourceDataHelper

		/// <summary>
		/// Sequence: validate the inputs, split the range into one region per line, open a
		/// transaction, make sure the needed axes exist, guess header cells and name lines, clear
		/// and rebuild the series, apply type defaults, then close the transaction.
		/// </summary>
		private void SetSourceDataHelper( string dataRange, bool plotByRows, CellReferenceMode? cellReferenceMode, ChartType[] seriesChartTypes )
		{
			// Extended types always split the data by columns, whatever the caller passed.
			if ( IsChartEx( this.ChartType ) )
				plotByRows = false;

			// Runs before the null check on dataRange, so an unsupported workbook is reported
			// first.
			this.VerifyIsMutable();
			var chartType = ChartType;
			var isChartEx = IsChartEx( chartType );

			Core.Utilities.VerifyNotNull( dataRange, "dataRange" );

			// A null mode is not validated; the workbook's own mode is used further down.
			if ( cellReferenceMode != null )
				Utilities.VerifyEnumValue( cellReferenceMode.Value, "cellReferenceMode" );

			ComboChartGroupValidationResult validationResult = null;

			// Per-series types are only used by combo charts; passing them for any other type
			// throws.
			if ( null != seriesChartTypes && seriesChartTypes.Length > 0 )
			{
				ChartType[] invalidChartTypes;

				if ( chartType != ChartType.Combo )
					throw new Exception( Utilities.GetString( "LE_WorksheetChart_SetComboChartSourceData_SeriesChartTypesNotSupported", chartType ) );

				// Every requested type must be one of the 29 combo-capable types; the message
				// lists the distinct rejected ones.
				if ( !WorksheetChart.IsValidForComboChart( seriesChartTypes, out invalidChartTypes ) )
					throw new Exception( Utilities.GetString( "LE_WorksheetChart_SetComboChartSourceData_InvalidChartTypes", Utilities.StringifyChartTypes( invalidChartTypes, ", " ) ) );

				// If the analysis finds the types need more axes than allowed it throws; otherwise
				// a normalized array, when given, replaces the caller's.
				validationResult = ComboChartGroupValidator.Analyze( seriesChartTypes );

				if ( !validationResult.IsValid )
					throw new NotSupportedException( Utilities.GetString( "LE_WorksheetChart_SetSourceData_TooManyAxes" ) );

				if ( validationResult.Normalized != null )
					seriesChartTypes = validationResult.Normalized;
			}

			#region Setup locals

			Sheet sheet = this.Sheet;
			// An explicit mode takes precedence over the workbook's mode.
			CellReferenceMode cm = cellReferenceMode ?? sheet.Workbook.CellReferenceMode;

			// Split the list of comma separated regions into a list of regions.
			//
			var regions = dataRange.Split( ',' );
			// Split never returns null or an empty array, so regionCount is at least 1. For
			// example, "A1:B5,D1:D5" gives 2. It divides the text-cell thresholds in the
			// heuristics below.
			int regionCount = Math.Max( 1, regions == null ? 1 : regions.Length );

			// Set through the callback to the length of each line, which is the number of cells a
			// series spans.
			int extent = 0;
			// One entry per line: its worksheet, the address of its cells, and the name of the
			// region it came from.
			var splits = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();

			#endregion // Setup locals

			#region Split the regions

			// Here we get a list of 'x' directional sub strings along with name of their worksheet and their calculated range address.
			//
			Utilities.SplitRegions(
				target: sheet,
				regionsString: dataRange,
				plotByRows: plotByRows,
				innerMostDirection: false,
				locale: null,
				defaultReferenceMode: cm,
				extentCallback: x => extent = x,
				throwIfTargetIsNotWorksheet: () => { },
				splitCallback: ( rgnWS, lineLocationAddress, dataAddress, rgnName ) =>
				{
					// A line with no resolved worksheet is dropped, so it never becomes a series.
					if ( rgnWS == null )
						return;
					splits.Add( Tuple.Create( rgnWS, dataAddress, rgnName ) );
				}
			);
			// Nothing to plot: the method returns before the transaction opens and the existing
			// series stay as they are.
			if ( splits.Count == 0 )
				return;

			#endregion // Split the regions

			// Opened only after the split succeeds, and closed at the end, or just before the
			// not-enough-series exception for combo charts.
			object transactionCookie = this.OnTransactionalChangeBegin( ExcelChangeAction.ChartModify );

			#region Bound values analysis (why?)

			// Verify there are primary axes
			VerifyAxes();

			// defGap becomes the number of leading lines used as labels, and start the number of
			// leading cells per line used as headers. They are passed to AddSeriesForSplits as
			// seriesNameCount and headerLineCount.
			Int32 defGap = 0;

			// Scatter types set drawCategoryAxis and bubble types set drawBubbleDimension; these
			// reach AddSeriesForSplits as its isScatter and isBubble arguments.
			Boolean drawCategoryAxis = false;
			Boolean drawBubbleDimension = false;
			switch ( chartType )
			{
				default:
					break;
				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmoothNoMarkers:
					drawCategoryAxis = true;
					break;

				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					drawBubbleDimension = true;
					break;		
			}

			#endregion // Bound values analysis (why?)

			#region Category heuristic

			// We do some simple heuristic here to determine if the line values data
			// is really the category names by figuring out if more than half the extent
			// of each line is a string.
			//
			Int32 start = 0;

			// With one cell per line there is no room for a header, so every guess is skipped and
			// start and defGap stay 0.
			if ( extent > 1 )
			{
				for( int i = 0; i < splits.Count; i++)
				{
					Tuple<Worksheet, WorksheetRegionAddress, string> segment = splits[i];

					if ( null == segment.Item1 )
						break;

					// First pass. Example with column A blank in A1 and holding labels in A2:A5,
					// and B1 = "Sales" above numbers: line A has 1 leading blank, so start = 1 and
					// defGap = 1; line B has 0 leading blanks, which is fewer than 1, so the loop
					// stops.
					var worksheetRegionAddressCountOfLeadingBlankCells = CountBlankCellsAtStart( segment.Item1, segment.Item2 );

					// A first line with no leading blank ends this pass at once; the second pass
					// then decides the header count.
					if ( i == 0 )
					{
						if ( 0 == worksheetRegionAddressCountOfLeadingBlankCells )
							break;

						start = worksheetRegionAddressCountOfLeadingBlankCells;
						defGap = 1;
					}
					else
					{
						// Later lines count as label lines only while they have at least as many
						// leading blanks as the first line.
						if ( worksheetRegionAddressCountOfLeadingBlankCells < start )
							break;

						defGap++;
					}
				}

				// Do a second heuristic analysis if we haven't come up with a definite
				// start value
				//
				if ( 0 == start )
				{
					// Second pass: runs across the first cell of every line, one position at a
					// time, and counts each position as a header while enough of those cells are
					// non-empty text.
					Int32 countI = splits.Count;
					var vnCntS0 = splits[ 0 ];

					WorksheetRegionAddress vnCntA = vnCntS0.Item2;

					// vnCntA2 covers the first cell of each line side by side. When plotting by
					// columns it is one row, as wide as the number of lines.
					WorksheetRegionAddress vnCntA2 = ( !plotByRows )
						? vnCntA.WithLastRowIndex( vnCntA.FirstRowIndex ).WithLastColumnIndex( (short)( vnCntA.FirstColumnIndex + countI - 1 ) )
						: vnCntA.WithLastColumnIndex( vnCntA.FirstColumnIndex ).WithLastRowIndex( vnCntA.FirstRowIndex + countI - 1 );

					// At most all but one cell of each line can become a header, so at least one
					// value cell remains.
					var count = ( !plotByRows ) ? vnCntA.Height - 1 : vnCntA.Width - 1;
					// For example, 3 lines from one region give max(1, 3.001 / 2) = 1.5005, so 2
					// of the 3 cells at a position must hold text.
					var thresh = Math.Max( 1.0, ( ( countI + 0.001 ) / ( 2 * regionCount ) ) );

					for ( var j = 0; j < count; j++ )
					{
						var vnCntA3 = ( !plotByRows )
							? vnCntA2.WithFirstRowIndex( vnCntA2.FirstRowIndex + j ).WithLastRowIndex( vnCntA2.FirstRowIndex + j )
							: vnCntA2.WithFirstColumnIndex( (short)( vnCntA2.FirstColumnIndex + j ) ).WithLastColumnIndex( (short)( vnCntA2.FirstColumnIndex + j ) );

						// Counted on the first line's worksheet; with a width of 1 the count
						// covers a single cell.
						var vnCountOfCellsWithStrings = CountCellsWithStrings( vnCntS0.Item1, vnCntA3 );

						// We finally concede if the amount of cells with a string contents is greater than
						// our threshold.
						//
						if ( vnCountOfCellsWithStrings < thresh )
							break;

						++start;
					}
				}

				// Third pass, used only when neither earlier pass found anything. It treats
				// leading lines whose cells are mostly text as label lines.
				if ( 0 == start &&
					 0 == defGap )
				{
					Tuple<Worksheet, WorksheetRegionAddress, string> s0 = splits[ 0 ];
					WorksheetRegionAddress a = s0.Item2;
					WorksheetRegionAddress a2 = ( !plotByRows ) ? a.WithFirstRowIndex( a.FirstRowIndex + start ) : a.WithFirstColumnIndex( (Int16)( a.FirstColumnIndex + start ) );
					// start is 0 on this path, so a2 equals the first line's address and realCount
					// is its full length.
					Int32 realCount = ( !plotByRows ) ? a2.Height - start : a2.Width - start;
					if ( 0 < realCount )
					{
						// For example, lines of 5 cells from one region give max(1, 5.001 / 2) =
						// 2.5005, so a line needs 3 text cells to count as a label line.
						Double thresh = Math.Max( 1.0, ( ( realCount + 0.001 ) / ( 2 * regionCount ) ) );
						// Stops one short of the last line, so at least one line is left for
						// values.
						for ( Int32 i = 0; i < splits.Count - 1; i++ )
						{
							// Selects the whole i-th line next to the first one: a column when
							// plotting by columns, a row when plotting by rows.
							WorksheetRegionAddress a3 = ( !plotByRows ) ? a2.WithFirstColumnIndex( (Int16)( a2.FirstColumnIndex + i ) ).WithLastColumnIndex( (Int16)( a2.FirstColumnIndex + i ) ) : a2.WithFirstRowIndex( a2.FirstRowIndex + i ).WithLastRowIndex( a2.FirstRowIndex + i );
							Int32 cnt = CountCellsWithStrings( s0.Item1, a3 );
							if ( cnt < thresh )
								break;

							++defGap;
						}
					}
				}
			}

			#endregion // Category heuristic

			// Old series are removed even when the guard below then adds nothing.
			this.SeriesCollection.Clear();

			// A series needs at least one cell past the headers and at least one line past the
			// label lines.
			if ( start < extent && defGap < splits.Count )
			{
				// Suppresses transition checks, change recording and round-trip clearing while
				// series are built. The finally block clears the flag even when an exception is
				// thrown.
				this.BeginInitialize();

				try
				{
					if ( isChartEx )
					{
						this.AddSeriesForSplits_ChartEx( this, sheet, splits, chartType );
					}
					else
					{
						// The chart-wide series type is derived from the chart type and applied to
						// every new series before combo types override it.
						var seriesType = Utilities.ToSeriesType( chartType );

						this.AddSeriesForSplits( plotByRows, sheet, drawBubbleDimension, drawCategoryAxis, splits, start, defGap, chartType, seriesType );

						// Combo only: each series gets its own chart type, series type and axis
						// group, taken by position from the arrays.
						if ( null != seriesChartTypes && seriesChartTypes.Length > 0 )
						{
							// A combo chart needs at least two series to assign its types to. The
							// transaction is closed before the exception is thrown, after the old
							// series were cleared.
							if ( this.SeriesCollection.Count < 2 )
							{
								OnTransactionalChangeEnd( transactionCookie );
								throw new Exception( Utilities.GetString( "LE_WorksheetChart_SetSourceData_NotEnoughSeries" ) );
							}

							// validationResult is non-null here because per-series types only get
							// this far after ComboChartGroupValidator.Analyze has run.
							var axisGroups2 = validationResult.GetAxisGroups( seriesChartTypes );

							// Both arrays are passed by ref so they can be adjusted to line up
							// with SeriesCollection before they are indexed by series position
							// below.
							ComboChartGroupValidator.CorrectArrays( this.SeriesCollection, ref seriesChartTypes, ref axisGroups2 );

							for ( int i = 0; i < this.SeriesCollection.Count; i++ )
							{
								var serie = this.SeriesCollection[i];
								var chartTypeToSet = seriesChartTypes[i];
								seriesType = Utilities.ToSeriesType( chartTypeToSet );
								var axisGroup = axisGroups2[i];

								serie.ChartType = chartTypeToSet;
								serie.Type = seriesType;
								serie.AxisGroup = axisGroup;
							}
						}
					}
				}
				finally
				{
					this.EndInitialize();
				}
			}


			// Runs even when no series were added, so axis and label defaults are applied in every
			// case.
			OnAfterSetSourceData( chartType );

			OnTransactionalChangeEnd( transactionCookie );
		}

		#endregion // SetSourceDataHelper

		#region Other internal

		/// <summary>
		/// Adds the secondary category and value axes only where they are missing; existing axes
		/// are left unchanged.
		/// </summary>
		internal void EnsureSecondaryAxes()
		{
			var axisCollection = this.AxisCollection;

			if ( null == axisCollection[ AxisType.Category, AxisGroup.Secondary ] )
				axisCollection.Add( AxisType.Category, AxisGroup.Secondary );

			if ( null == axisCollection[ AxisType.Value, AxisGroup.Secondary ] )
				axisCollection.Add( AxisType.Value, AxisGroup.Secondary );
		}

		/// <summary>
		/// Legend entries come first, then one entry per trendline of each series in series order.
		/// Reading SeriesCollection here creates the collection if needed.
		/// </summary>
		internal List<LegendEntry> GetLegendEntries()
		{
			var entries = new List<LegendEntry>();

			if ( null != this._legend )
			{
				foreach ( LegendEntry le in this._legend.LegendEntries )
					entries.Add( le );
			}

			foreach ( Series series in this.SeriesCollection )
			{
				foreach ( Trendline trendLine in series.TrendlineCollection )
					entries.Add( trendLine.LegendEntry );
			}

			return entries;
		}

		/// <summary>
		/// Minimum series counts for the stock types: HLC 3, OHLC or VHLC 4, VOHLC 5. Any other
		/// type returns null, meaning no minimum.
		/// </summary>
		internal static int? GetMinRequiredSeriesCount( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.StockHLC: return 3;
				case ChartType.StockVHLC:
				case ChartType.StockOHLC: return 4;
				case ChartType.StockVOHLC: return 5;
				default: return null;
			}
		}

		/// <summary>
		/// Null gives the union of all six families; a series type that is not valid for combo
		/// charts gives an empty set. For example, SeriesType.Line gives the six line variants.
		/// </summary>
		internal static HashSet<ChartType> GetValidComboChartTypes( SeriesType? seriesType )
		{
			var validChartTypes = new HashSet<ChartType>();

			if ( seriesType != null && !Series.IsSeriesTypeValidForComboChart( seriesType.Value ) )
				return validChartTypes;

			if ( seriesType == null || seriesType == SeriesType.Area )
			{
				validChartTypes.Add( ChartType.Area );
				validChartTypes.Add( ChartType.AreaStacked );
				validChartTypes.Add( ChartType.AreaStacked100 );
			}

			if ( seriesType == null || seriesType == SeriesType.Bar )
			{
				validChartTypes.Add( ChartType.ColumnClustered );
				validChartTypes.Add( ChartType.ColumnStacked );
				validChartTypes.Add( ChartType.ColumnStacked100 );
				validChartTypes.Add( ChartType.BarClustered );
				validChartTypes.Add( ChartType.BarStacked );
				validChartTypes.Add( ChartType.BarStacked100 );
			}

			if ( seriesType == null || seriesType == SeriesType.Line )
			{
				validChartTypes.Add( ChartType.Line );
				validChartTypes.Add( ChartType.LineStacked );
				validChartTypes.Add( ChartType.LineStacked100 );
				validChartTypes.Add( ChartType.LineMarkers );
				validChartTypes.Add( ChartType.LineMarkersStacked );
				validChartTypes.Add( ChartType.LineMarkersStacked100 );
			}

			if ( seriesType == null || seriesType == SeriesType.Pie )
			{
				validChartTypes.Add( ChartType.Pie );
				validChartTypes.Add( ChartType.PieExploded );
				validChartTypes.Add( ChartType.BarOfPie );
				validChartTypes.Add( ChartType.PieOfPie );
				validChartTypes.Add( ChartType.Doughnut );
				validChartTypes.Add( ChartType.DoughnutExploded );
			}

			if ( seriesType == null || seriesType == SeriesType.Scatter )
			{
				validChartTypes.Add( ChartType.XYScatter );
				validChartTypes.Add( ChartType.XYScatterLines );
				validChartTypes.Add( ChartType.XYScatterLinesNoMarkers );
				validChartTypes.Add( ChartType.XYScatterSmooth );
				validChartTypes.Add( ChartType.XYScatterSmoothNoMarkers );
			}

			if ( seriesType == null || seriesType == SeriesType.Radar )
			{
				validChartTypes.Add( ChartType.Radar );
				validChartTypes.Add( ChartType.RadarFilled );
				validChartTypes.Add( ChartType.RadarMarkers );
			}

			return validChartTypes;
		}

		internal static bool IsValidForComboChart( ChartType[] chartTypes )
		{
			ChartType[] invalidChartTypes;
			return IsValidForComboChart( chartTypes, out invalidChartTypes );
		}

		/// <summary>
		/// The HashSet removes repeats, so { Pie3D, Pie3D, Line } reports one invalid type, Pie3D.
		/// The out array is always non-null and empty when every type is valid.
		/// </summary>
		internal static bool IsValidForComboChart( ChartType[] chartTypes, out ChartType[] invalidChartTypes )
		{
			invalidChartTypes = null;
			var invalidChartTypesHS = new HashSet<ChartType>();

			foreach ( var chartType in chartTypes )
			{
				if ( !IsValidForComboChart( chartType ) )
					invalidChartTypesHS.Add( chartType );
			}

			invalidChartTypes = new ChartType[invalidChartTypesHS.Count];

			if ( invalidChartTypesHS.Count > 0 )
			{
				var i = 0;
				foreach (var chartType in invalidChartTypesHS )
				{
					invalidChartTypes[i] = chartType;
					i++;
				}
			}

			return invalidChartTypes.Length == 0;
		}

		/// <summary>
		/// Accepts the same 29 types as GetValidComboChartTypes(null); 3D, stock, surface, bubble
		/// and extended types are rejected.
		/// </summary>
		internal static bool IsValidForComboChart( ChartType chartType )
		{
			switch ( chartType )
			{
				#region Valid Series Chart Types

				case ChartType.ColumnClustered:
				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:

				case ChartType.BarClustered:
				case ChartType.BarStacked:
				case ChartType.BarStacked100:

				case ChartType.Line:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:

				case ChartType.Area:
				case ChartType.AreaStacked:
				case ChartType.AreaStacked100:

				case ChartType.Pie:
				case ChartType.PieExploded:
				case ChartType.BarOfPie:
				case ChartType.PieOfPie:
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:

				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterSmoothNoMarkers:

				case ChartType.Radar:
				case ChartType.RadarFilled:
				case ChartType.RadarMarkers:

				#endregion // Valid Series Chart Types
					return true;
			}

			return false;
		}


		/// <summary>
		/// Returns false and leaves both outs false for non-bar types. For example,
		/// ConeBarClustered gives true with isColumn false and isClustered true; Column3D counts as
		/// a column that is not clustered.
		/// </summary>
		internal static bool IsBarChart( ChartType chartType, out bool isColumn, out bool isClustered )
		{
			isColumn = false;
			isClustered = false;

			switch ( chartType )
			{
				case ChartType.ColumnClustered:
				case ChartType.Column3DClustered:
				case ChartType.CylinderColClustered:
				case ChartType.ConeColClustered:
				case ChartType.PyramidColClustered:
					isColumn = true;
					isClustered = true;
					break;

				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:
				case ChartType.Column3D:
				case ChartType.Column3DStacked:
				case ChartType.Column3DStacked100:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderColStacked100:
				case ChartType.ConeColStacked:
				case ChartType.ConeColStacked100:
				case ChartType.ConeCol:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidColStacked100:
					isColumn = true;
					isClustered = false;
					break;

				case ChartType.BarClustered:
				case ChartType.Bar3DClustered:
				case ChartType.CylinderBarClustered:
				case ChartType.ConeBarClustered:
				case ChartType.PyramidBarClustered:
					isColumn = false;
					isClustered = true;
					break;

				case ChartType.BarStacked:
				case ChartType.BarStacked100:
				case ChartType.Bar3DStacked:
				case ChartType.Bar3DStacked100:
				case ChartType.CylinderBarStacked:
				case ChartType.CylinderBarStacked100:
				case ChartType.ConeBarStacked:
				case ChartType.ConeBarStacked100:
				case ChartType.PyramidBarStacked:
				case ChartType.PyramidBarStacked100:
					isColumn = false;
					isClustered = false;
					break;

				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Scatter types always count as lines. Stock types count only in the Series context. Radar
		/// and RadarMarkers count but RadarFilled does not.
		/// </summary>
		internal static bool IsLineChart( ChartType chartType, ChartTypeContext context = ChartTypeContext.Default )
		{
			if ( IsScatterChart( chartType ) )
				return true;

			if ( ChartTypeContext.Series == context && IsStockChart( chartType ) )
				return true;

			switch (chartType)
			{
				case ChartType.Line:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:

				case ChartType.Line3D:
				case ChartType.Radar:
				case ChartType.RadarMarkers:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Covers the 2D and 3D pie variants, pie-of-pie, bar-of-pie and both doughnut types.
		/// </summary>
		internal static bool IsPieOrDoughnutChart( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.Pie:
				case ChartType.PieExploded:
				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
					return true;
			}

			return false;
		}

		/// <summary>
		/// The four stock types; they drive the up-down bar, high-low line and minimum-series
		/// rules.
		/// </summary>
		internal static bool IsStockChart( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.StockHLC:
				case ChartType.StockOHLC:
				case ChartType.StockVHLC:
				case ChartType.StockVOHLC:
					return true;
			}

			return false;
		}


		internal static bool IsAreaChart( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.Area:
				case ChartType.AreaStacked:
				case ChartType.AreaStacked100:

				case ChartType.Area3D:
				case ChartType.Area3DStacked:
				case ChartType.Area3DStacked100:
					return true;
			}

			return false;
		}

		internal static bool IsSurfaceChart( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.Surface:
				case ChartType.SurfaceWireframe:
				case ChartType.SurfaceTopView:
				case ChartType.SurfaceTopViewWireframe:
					return true;
			}

			return false;
		}

		internal static bool IsRadarChart( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.Radar:
				case ChartType.RadarMarkers:
				case ChartType.RadarFilled:
					return true;
			}

			return false;
		}

		internal static bool IsScatterChart( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmoothNoMarkers:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the two bubble types to the scatter family; GetResolvedAxisPosition uses this
		/// family for its primary-bottom, secondary-left layout.
		/// </summary>
		internal static bool IsScatterOrBubbleChart( ChartType chartType )
		{
			if ( IsScatterChart( chartType ) )
				return true;

			switch ( chartType )
			{
				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					return true;
			}

			return false;
		}

		/// <summary>
		/// The eight extended types. A chart cannot change type between this group and the standard
		/// types, and their data always produces a single series through
		/// AddSeriesForSplits_ChartEx.
		/// </summary>
		internal static bool IsChartEx( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.Funnel:
				case ChartType.Pareto:
				case ChartType.RegionMap:
				case ChartType.Sunburst:
				case ChartType.Treemap:
				case ChartType.Waterfall:
				case ChartType.BoxAndWhisker:
				case ChartType.Histogram:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Pie and doughnut types plus Sunburst and Treemap return false, and VerifyAxes then
		/// creates no axes for them.
		/// </summary>
		internal static bool HasAxes( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.Pie:
				case ChartType.PieExploded:
				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
				case ChartType.Sunburst:
				case ChartType.Treemap:
					return false;

				default:
					return true;
			}
		}

		/// <summary>
		/// Scatter and bubble types return false; for them VerifyAxes adds a secondary value axis
		/// instead of a category axis.
		/// </summary>
		internal static bool RequiresCategoryAxis( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmoothNoMarkers:
				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					return false;
			}

			return true;
		}

		/// <summary>
		/// XYScatter counts as having markers but the NoMarkers scatter types do not;
		/// OnChartTypeTransition compares this result for the old and new types.
		/// </summary>
		internal static bool HasMarkers( ChartType chartType )
		{
			switch (chartType)
			{
				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
				case ChartType.RadarMarkers:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Used for each series of a combo chart. For example, XYScatter gives an empty line fill
		/// with automatic markers, and Radar gives no markers. Unlisted types leave both outs null,
		/// so the caller leaves the series unchanged.
		/// </summary>
		internal static void GetSeriesDefaultAppearance( ChartType chartType, out ChartFillBase lineFill, out MarkerStyle? markerStyle )
		{
			lineFill = null;
			markerStyle = null;

			switch ( chartType )
			{
				case ChartType.XYScatter:
					{
						lineFill = new ChartEmptyFill();
						markerStyle = MarkerStyle.Automatic;
						break;
					}
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
					{
						markerStyle = MarkerStyle.Automatic;
						break;
					}
				case ChartType.XYScatterSmoothNoMarkers:
				case ChartType.XYScatterLinesNoMarkers:
					{
						markerStyle = MarkerStyle.None;
						break;
					}
				case ChartType.Radar:
					{
						markerStyle = MarkerStyle.None;
						break;
					}
				case ChartType.RadarMarkers:
					{
						markerStyle = MarkerStyle.Automatic;
						break;
					}
			}
		}

		/// <summary>
		/// There is no nesting count: the first EndInitialize clears the flag and the temporary
		/// sheet even if BeginInitialize was called twice.
		/// </summary>
		internal void BeginInitialize( Sheet sheet = null )
		{
			this._tempSheet = sheet;
			this.SetBit( BitValues.IsInitializing, true );
		}

		internal void EndInitialize()
		{
			this._tempSheet = null;
			this.SetBit( BitValues.IsInitializing, false );
		}

		/// <summary>
		/// Line-like types, scatter, line and non-filled radar, return false; all other types,
		/// RadarFilled included, return true.
		/// </summary>
		internal static bool SupportsFillAndBorder( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmoothNoMarkers:
				case ChartType.Line:
				case ChartType.LineStacked:
				case ChartType.LineStacked100:
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
				case ChartType.Radar:
				case ChartType.RadarMarkers:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Applies the look a new chart of the current type starts with. Most values are written
		/// straight to fields, or set with SetBit, so they do not go through change recording.
		/// </summary>
		internal void InitializeDefaultValues()
		{
			WorkbookColorInfo colorInfo = null;

			if ( null == this.ChartArea.Fill )
			{
				colorInfo = new WorkbookColorInfo( WorkbookThemeColorType.Light1 );
				this.ChartArea.Fill = new ChartSolidFill( colorInfo );
			}

			// Marker types get circle markers on every existing series.
			if ( WorksheetChart.HasMarkers( this.ChartType ) )
				this.SeriesCollection.SetMarkerStyle( MarkerStyle.Circle );

			this.SetBit( WorksheetChart.BitValues.VaryColors, true );

			ChartType chartType = this.ChartType;

			switch ( chartType )
			{
				default: break;

				case ChartType.Line3D:
				case ChartType.Area3D:
				case ChartType.Area3DStacked:
				case ChartType.Area3DStacked100:
					// The 3D line and area types start with an explicit gap depth of 150, so
					// GapDepthResolved is no longer null.
					this._gapDepth = DefaultGapDepth;
					break;

				case ChartType.ColumnStacked:
				case ChartType.ColumnStacked100:
					// The stacked column types start fully overlapped at 100.
					this._seriesOverlap = DefaultSeriesOverlap;
					break;

				case ChartType.SurfaceTopView:
				case ChartType.SurfaceTopViewWireframe:
					// The top-view surface types look straight down: 90 around X and 0 around Y.
					this._rotationX = 90;
					this._rotationY = 0;
					break;

				case ChartType.PieOfPie:
				case ChartType.BarOfPie:
					// Bar-of-pie and pie-of-pie get Dark1 series lines only when none are set.
					if ( this.SeriesLines == null )
					{
						colorInfo = new WorkbookColorInfo( WorkbookThemeColorType.Dark1 );
						this.SeriesLines = new ChartSeriesLines
						{
							Fill = new ChartSolidFill( colorInfo ),
						};
					}
					break;

				case ChartType.StockHLC:
				case ChartType.StockOHLC:
				case ChartType.StockVHLC:
				case ChartType.StockVOHLC:

					// Every stock type gets high-low lines; only the two open-price types, OHLC
					// and VOHLC, also get up-down bars here.
					this._highLowLines = new ChartHighLowLines();

					if ( chartType == ChartType.StockOHLC || chartType == ChartType.StockVOHLC )
						this._upDownBars = new UpDownBars();
					break;
			}

			bool isColumn, isClustered;
			// For example, Column3DClustered is both 3D and a bar chart, so it gets explicit gaps
			// of 150 in both directions.
			if ( Is3D( chartType ) && IsBarChart( chartType, out isColumn, out isClustered ) )
			{
				this._gapWidth = DefaultGapWidth;
				this._gapDepth = DefaultGapDepth;
			}
		}

		/// <summary>
		/// Undefined enum values are rejected. The default ChartType value is allowed only while
		/// the workbook is loading or when there is no workbook.
		/// </summary>
		internal static void VerifyChartType( Sheet sheet, ChartType chartType )
		{
			Utilities.VerifyEnumValue( chartType );

			var workbook = sheet == null ? null : sheet.Workbook;

			if ( chartType == default( ChartType ) && workbook != null && !workbook.IsLoading )
				throw new NotSupportedException( Utilities.GetString( "LE_WorksheetChart_UnknownChartNotSupported" ) );
		}

		/// <summary>
		/// Forwards the load-complete notice to each series; this creates the collection if it did
		/// not exist yet.
		/// </summary>
		internal void OnWorkbookLoaded()
		{
			foreach ( var s in this.SeriesCollection )
			{
				s.OnWorkbookLoaded();
			}
		}

		#endregion // Other internal

		#region Private

		/// <summary>
		/// Runs in initialization mode, so none of these changes are recorded separately. They fall
		/// within the transaction opened by SetSourceDataHelper.
		/// </summary>
		private void OnAfterSetSourceData( ChartType chartType )
		{
			this.BeginInitialize();

			try
			{
				if ( IsChartEx( this.ChartType ) )
					this.OnAfterSetSourceData_ChartEx( chartType );
				else
				{
					// Volume stock charts: for example, with 5 series in StockVOHLC, series 0
					// becomes a clustered column of type Bar and series 1 to 4 keep StockVOHLC as
					// Line.
					if ( chartType == ChartType.StockVHLC ||
						 chartType == ChartType.StockVOHLC )
					{
						for ( int i = 0; i < this.SeriesCollection.Count; i++ )
						{
							var series = this.SeriesCollection[i];

							series.ChartType = i == 0 ? ChartType.ColumnClustered : chartType;
							series.Type = i == 0 ? SeriesType.Bar : SeriesType.Line;
						}
					}

					if ( IsStockChart( chartType ) )
					{
						// Stock series are drawn without connecting lines.
						this.SeriesCollection.SetLineFill( new ChartEmptyFill() );
					}


					if ( chartType == ChartType.Combo )
					{
						// The first loop only finds out whether any series uses the secondary
						// group; the second loop applies per-type default looks.
						var hasSecondaryValueAxis = false;

						foreach ( Series series in this.SeriesCollection )
						{
							if ( series.AxisGroup == AxisGroup.Secondary )
								hasSecondaryValueAxis = true;
						}

						foreach ( Series series in this.SeriesCollection )
						{
							ChartFillBase lineFill = null;
							MarkerStyle? markerStyle = null;

							WorksheetChart.GetSeriesDefaultAppearance( series.ChartType, out lineFill, out markerStyle );

							if ( null != lineFill )
							{
								series.Line = new ChartLine { Fill = lineFill };
							}

							if ( markerStyle != null )
							{
								series.MarkerStyle = markerStyle.Value;
							}
						}

						// Missing secondary axes are added: a value axis, and a hidden category
						// axis crossing at its maximum.
						if ( hasSecondaryValueAxis )
						{
							var axisCollection = this.AxisCollection;

							if ( null == axisCollection[ AxisType.Value, AxisGroup.Secondary ] )
								axisCollection.Add( AxisType.Value, AxisGroup.Secondary );

							if ( null == axisCollection[ AxisType.Category, AxisGroup.Secondary ] )
							{
								Axis categoryAxis2 = axisCollection.Add( AxisType.Category, AxisGroup.Secondary );
								categoryAxis2.Visible = false;
								// GetResolvedAxisPosition moves an axis from Bottom or Left to Top
								// or Right when its resolved cross axis has Crosses set to
								// Maximum.
								categoryAxis2.Crosses = AxisCrosses.Maximum;
							}
						}
					}
				}
			}
			finally
			{
				this.EndInitialize();
			}
		}

		/// <summary>
		/// Adds the primary axes with no tick marks, keeps one series (two for Pareto), then sets
		/// per-type series and data-label defaults.
		/// </summary>
		private void OnAfterSetSourceData_ChartEx( ChartType chartType )
		{
			this.AxisCollection.EnsurePrimaryAxes();

			this.AxisCollection.SetTickmarks( TickMark.None, TickMark.None );
			var isPareto = chartType == ChartType.Pareto;
			var isMap = chartType == ChartType.RegionMap;
			// For example, three series on a Pareto chart are cut to two, and to one for any other
			// extended type.
			this.SeriesCollection.Trim( isPareto ? 2 : 1 );

			Series series1 = this.SeriesCollection.Count > 0 ? this.SeriesCollection[ 0 ] : null;
			Series series2 = this.SeriesCollection.Count > 1 ? this.SeriesCollection[ 1 ] : null;

			if ( series1 != null )
			{
				// Pareto needs a column series plus a Pareto series that belongs to it and is
				// plotted on the secondary axis; the second series is added when missing.
				if ( isPareto )
				{
					if ( series2 == null )
						series2 = this.SeriesCollection.Add();

					series1.SetChartType( ChartType.ColumnClustered, validate: false );
					series2.SetChartType( ChartType.Pareto, validate: false );

					series2.OwningSeries = series1;
					series2.AxisGroup = AxisGroup.Secondary;

					if ( series1.XValues == null )
					{
						// need this to ensure it initializes with catgetory criteria
						series1.AxisBinning = new CategoryAxisBinning();
					}
				}
				else if ( isMap )
				{
					series1.GeographicMapSettings = GeographicMapSettings.CreateDefault();
				}
			}

			// The secondary value axis is fixed to 0 to 1 and shown as percentages, with automatic
			// scaling turned off at both ends.
			if ( isPareto )
			{
				this.AxisCollection.EnsureSecondaryValueAxis();

				var secondaryValueAxis = this.AxisCollection[ AxisType.Value, AxisGroup.Secondary ];

				secondaryValueAxis.DisplayUnit = DisplayUnit.Percentage;
				secondaryValueAxis.MinimumScale = 0;
				secondaryValueAxis.MaximumScale = 1;
				secondaryValueAxis.MinimumScaleIsAuto = false;
				secondaryValueAxis.MaximumScaleIsAuto = false;
			}

			if ( series1 != null )
			{
				// Pareto, Histogram, Sunburst and Treemap hide labels. The others show exactly one
				// field: category name for Funnel and Waterfall, value for the rest, at a position
				// set per type.
				switch ( chartType )
				{
					case ChartType.Pareto:
					case ChartType.Histogram:
					case ChartType.Sunburst:
					case ChartType.Treemap:
						series1.ShowDataLabels = false;
						break;
					
					case ChartType.Funnel:
					case ChartType.Waterfall:
						series1.ShowDataLabels = true;
						series1.DataLabels.InitializeAllShowProperties( ExcelDefaultableBoolean.False );
						series1.DataLabels.ShowCategoryName = ExcelDefaultableBoolean.True;
						series1.DataLabels.LabelPosition = DataLabelPosition.InsideBase;
						break;

					case ChartType.BoxAndWhisker:
						series1.ShowDataLabels = true;
						series1.DataLabels.InitializeAllShowProperties( ExcelDefaultableBoolean.False );
						series1.DataLabels.ShowValue = ExcelDefaultableBoolean.True;
						series1.DataLabels.LabelPosition = DataLabelPosition.Above;
						break;

					case ChartType.RegionMap:
						series1.ShowDataLabels = true;
						series1.DataLabels.InitializeAllShowProperties( ExcelDefaultableBoolean.False );
						series1.DataLabels.ShowValue = ExcelDefaultableBoolean.True;
						series1.DataLabels.LabelPosition = DataLabelPosition.Center;
						break;
				}
			}
		}

		/// <summary>
		/// Goes through the ComboChartGroups getter, so the collection is created if needed.
		/// </summary>
		internal ComboChartGroup AddComboChartGroup( ChartType chartType, AxisGroup axisGroup )
		{
			return this.ComboChartGroups.Add( chartType, axisGroup );
		}

		/// <summary>
		/// Reduces the chart type to its family before the lookup, so types in the same family
		/// share one group.
		/// </summary>
		internal ComboChartGroup GetComboChartGroup( ChartType chartType, AxisGroup axisGroup )
		{
			var chartTypeGroup = ComboChartGroup.ToSeriesChartTypeGroup( chartType );

			return this.GetComboChartGroup( chartTypeGroup, axisGroup );
		}

		/// <summary>
		/// Returns null while the collection has never been created, instead of creating it;
		/// otherwise it looks up the key built from family and axis group.
		/// </summary>
		internal ComboChartGroup GetComboChartGroup( SeriesChartTypeGroup chartTypeGroup, AxisGroup axisGroup )
		{
			if ( null == this._comboChartGroups )
				return null;

			var key = ComboChartGroup.BuildKey( chartTypeGroup, axisGroup );

			return this._comboChartGroups[key];
		}

		internal bool RemoveComboChartGroup( ChartType chartType, AxisGroup axisGroup )
		{
			if ( null == this._comboChartGroups )
				return false;

			return this._comboChartGroups.Remove( chartType, axisGroup );
		}

		/// <summary>
		/// Series axes always report Automatic. Otherwise the explicit setting wins only when the
		/// caller asks for it; then the position is derived from the chart or its series and
		/// flipped when the cross axis crosses at its maximum.
		/// </summary>
		internal AxisPosition GetResolvedAxisPosition( Axis axis, bool usePropertySetting = false )
		{
			if ( AxisType.SeriesAxis == axis.Type )
				return AxisPosition.Automatic;

			// Without usePropertySetting an explicit position is ignored and the computed default
			// is returned.
			if ( usePropertySetting && AxisPosition.Automatic != axis.Position )
				return  axis.Position;

			var chartType = this.ChartType;
			var isCombo = IsComboChart( chartType );
			var isPrimary = axis.AxisGroup == AxisGroup.Primary;
			var isValue = axis.Type == AxisType.Value;
			var isCategory = !isValue;
			AxisPosition position;

			if ( !isCombo )
			{
				bool isColumn, isClustered;
				// Horizontal bars swap the axes: for BarClustered the category axis goes Left and
				// the value axis Bottom.
				if ( IsBarChart( chartType, out isColumn, out isClustered ) &&
					!isColumn )
				{
					position = isCategory
						? AxisPosition.Left
						: AxisPosition.Bottom;
				}
				else if ( IsScatterOrBubbleChart( chartType ) )
				{
					// Scatter and bubble axes are placed by group, not by type: primary axes go
					// Bottom and secondary axes go Left.
					position = isPrimary
						? AxisPosition.Bottom
						: AxisPosition.Left;
				}
				else
				{
					position = isCategory
						? AxisPosition.Bottom
						: AxisPosition.Left;
				}
			}
			else
			{
				var usesBars = false;
				// A value axis inspects its own series; a category axis inspects the series of its
				// cross axis.
				Axis oppAxis = ( axis.Type == AxisType.Value ) ? axis : axis.CrossAxis;

				if (oppAxis != null)
				{

					// Any horizontal-bar series on that axis puts the combo chart into bar layout.
					foreach ( Series series in oppAxis.GetSeries() )
					{
						bool isColumn, isClustered;
						var isBarChart = IsBarChart( series.ChartType, out isColumn, out isClustered );
						if ( isBarChart && !isColumn )
						{
							usesBars = true;
							break;
						}
					}
				}

				if ( usesBars )
				{
					// Bar layout: category axes go Left (primary) or Right (secondary), and value
					// axes go Bottom or Top.
					position = isCategory
						? isPrimary ? AxisPosition.Left : AxisPosition.Right
						: isPrimary ? AxisPosition.Bottom : AxisPosition.Top;
				}
				else if ( isCategory )
				{
					position = isPrimary ? AxisPosition.Bottom : AxisPosition.Top;
				}
				else
				{
					position = isPrimary ? AxisPosition.Left : AxisPosition.Right;
				}
			}

			// For example, a primary category axis resolved to Bottom becomes Top when its cross
			// axis has Crosses = Maximum; Top and Right are never flipped back.
			var crossAxis = axis.CrossAxisResolved;

			if ( crossAxis != null )
			{
				if (crossAxis.Crosses == AxisCrosses.Maximum)
				{
					switch ( position )
					{
						case AxisPosition.Bottom: position = AxisPosition.Top; break;
						case AxisPosition.Left: position = AxisPosition.Right; break;
					}
				}
			}

			return position;
		}

		/// <summary>
		/// headerLineCount is the number of leading cells in each line used for series names;
		/// seriesNameCount is the number of leading lines used for category labels. Example,
		/// plotting by columns with A1:A5, B1:B5, C1:C5 and both counts 1: the series use values
		/// B2:B5 and C2:C5, names B1 and C1, and X values A2:A5.
		/// </summary>
		private void AddSeriesForSplits( bool plotByRows, Sheet sheet, bool isBubble, bool isScatter, List<Tuple<Worksheet, WorksheetRegionAddress, string>> splits, int headerLineCount, int seriesNameCount, ChartType? chartType = null, SeriesType? seriesType = null )
		{
			WorksheetRegionAddress? valueRowFileNames = null;
			WorksheetRegionAddress? seriesNames = null;

			// figure out how many actual series there are
			//
			int pi = 0;
			// Lines left after the label lines; when none remain, no series is added.
			int lineCount = splits.Count - seriesNameCount;

			if ( 0 == lineCount )
				return;

			Tuple<Worksheet, WorksheetRegionAddress, string> yVals = null;
			Tuple<Worksheet, WorksheetRegionAddress, string> xVals = null;
			Tuple<Worksheet, WorksheetRegionAddress, string> bubbleSizes = null;
			int countHeader = 0;
			int firstXY = -1;
			int secondXY = -1;
			int countI = 0;
			int defLines = 1;
			bool useXVals = false;

			// Bubble grouping depends on the line count. Two lines form one group; three lines
			// with no label lines use the first as X values; four or more lines set useXVals when
			// the count is odd, for example 5 lines.
			if ( isBubble )
			{
				switch ( lineCount )
				{
					case 1:
						break;

					case 2:
						secondXY = 1;
						defLines = 2;
						break;

					case 3:
						if ( 0 == seriesNameCount )
						{
							firstXY = 0;
							countHeader = 1;
							secondXY = 2;
							defLines = 3;
						}
						else
						{
							secondXY = 1;
							defLines = 2;
						}

						break;

					default:
						useXVals = ( 0 != ( lineCount % 2 ) );
						defLines = 2;
						secondXY = 1;
						break;
				}
			}
			else if ( isScatter )
			{
				// Scatter with more than one line and no label lines uses the first line as shared
				// X values; for example 3 lines give 2 series.
				if ( 1 != lineCount )
					useXVals = ( 0 == seriesNameCount );
			}

			int i;
			int count = splits.Count;

			for ( i = 0; i < count; i++ )
			{
				Tuple<Worksheet, WorksheetRegionAddress, string> s = splits[ i ];
				WorksheetRegionAddress a = s.Item2;
				WorksheetRegionAddress a2;

				if ( 0 == i )
				{
					// figure out the address including just the headers 
					//
					if ( 0 < headerLineCount )
					{
						if ( plotByRows )
						{
							a2 = a.WithLastRowIndex( a.FirstRowIndex + splits.Count - 1 );
							valueRowFileNames = a2.WithLastColumnIndex( (short)( a.FirstColumnIndex + headerLineCount - 1 ) );
						}
						else
						{
							a2 = a.WithLastRowIndex( a.FirstRowIndex + headerLineCount - 1 );
							valueRowFileNames = a2.WithLastColumnIndex( (short)( a.FirstColumnIndex + splits.Count - 1 ) );
						}
					}

					// figure out the address including just the seriesNames
					//
					if ( 0 < seriesNameCount )
					{
						if ( plotByRows )
						{
							a2 = a.WithFirstColumnIndex( (short)( a.FirstColumnIndex + headerLineCount ) );
							seriesNames = a2.WithLastRowIndex( a.FirstRowIndex + seriesNameCount - 1 );
						}
						else
						{
							a2 = a.WithFirstRowIndex( a.FirstRowIndex + headerLineCount );
							seriesNames = a2.WithLastColumnIndex( (short)( a.FirstColumnIndex + seriesNameCount - 1 ) );
						}
					}
				}

				// Label lines are skipped only after the first pass through the loop has recorded
				// the header and label addresses.
				if ( -1 != seriesNameCount && i < seriesNameCount )
					// Skip names
					continue;

				if ( null == s.Item1 )
					continue;

				// The first usable line becomes the shared X values once; later lines do not
				// replace it.
				if ( useXVals && null == xVals )
					xVals = s;
				else
				{
					if ( countI == countHeader )
						yVals = s;
					else if ( countI == firstXY )
						xVals = s;
					else if ( countI == secondXY )
						bubbleSizes = s;

					// increment
					//
					if ( i < count - 1 && countI < defLines - 1 )
						countI++;
					else
					{
						// Reached when a group of defLines lines is complete or the last line is
						// reached, so a final partial group still yields a series.
						Series series = this.SeriesCollection.Add();

						// Set the chart type and series type after we create the series
						// and before we specify the values so that the chart type and 
						// series type are taken into account by the Values, XValue and
						// BubbleSizes setter.
						//

						if ( chartType != null )
							series.ChartType = chartType.Value;
						if ( seriesType != null )
							series.Type = seriesType.Value;

						series.PlotOrder = ++pi;		// Plot orders are 1 based

						// An existing label region takes priority over xVals; a label region two
						// or more lines wide is read as StringArray.
						XValuesDataType xdt = XValuesDataType.String;
						String extentTypeCalcs = "";

						if ( seriesNames != null )
						{
							if ( plotByRows )
							{
								if ( seriesNames.Value.Height > 1 )
									xdt = XValuesDataType.StringArray;
							}
							else
							{
								if ( seriesNames.Value.Width > 1 )
									xdt = XValuesDataType.StringArray;
							}

							// The reference is the line's worksheet name followed by an A1
							// address, such as A2:A5 from the example above.
							extentTypeCalcs = Utilities.CreateReferenceString( null, s.Item1.Name );
							series.XValues = new XValues( s.Item1, plotByRows, xdt, extentTypeCalcs + seriesNames.Value.ToString( false, false, sheet.Workbook.CurrentFormat, CellReferenceMode.A1, null ), CellReferenceMode.A1 );
						}
						else
						{
							if ( xVals != null )
							{
								// X values with no text cells are typed Auto; any text makes them
								// String.
								var cnt = CountCellsWithStrings( xVals.Item1, xVals.Item2 );
								xdt = cnt == 0 ? XValuesDataType.Auto : XValuesDataType.String;
								extentTypeCalcs = Utilities.CreateReferenceString( null, xVals.Item1.Name );
								series.XValues = new XValues( xVals.Item1, plotByRows, xdt, extentTypeCalcs + xVals.Item2.ToString( false, false, sheet.Workbook.CurrentFormat, CellReferenceMode.A1, null ), CellReferenceMode.A1 );
							}
						}

						// Removes the header cells from the value address, for example B1:B5
						// becomes B2:B5.
						if ( headerLineCount > 0 )
						{
							if ( plotByRows )
								a = a.WithFirstColumnIndex( (short)( a.FirstColumnIndex + headerLineCount ) );
							else
								a = a.WithFirstRowIndex( a.FirstRowIndex + headerLineCount );
						}

						if ( null != yVals )
						{
							extentTypeCalcs = Utilities.CreateReferenceString( null, yVals.Item1.Name );
							series.Values = new SeriesValues( yVals.Item1, extentTypeCalcs + a.ToString( false, false, sheet.Workbook.CurrentFormat, CellReferenceMode.A1, null ), CellReferenceMode.A1, SeriesValuesColorBy.NumericalValue );
						}

						if ( null != bubbleSizes )
						{
							series.BubbleSizes = new SeriesValues( bubbleSizes.Item1, extentTypeCalcs + a.ToString( false, false, sheet.Workbook.CurrentFormat, CellReferenceMode.A1, null ), CellReferenceMode.A1, SeriesValuesColorBy.NumericalValue );
						}

						// The header cells at this line's position become the name, for example
						// B1. Without headers the name is the 1-based split index, so the third
						// split (i = 2) is named "3".
						if ( headerLineCount > 0 )
						{
							WorksheetRegionAddress a3;

							if ( !plotByRows )
							{
								a2 = valueRowFileNames.Value;
								a2 = a2.WithFirstColumnIndex( a.FirstColumnIndex );
								a3 = a2.WithLastColumnIndex( a.LastColumnIndex );
							}
							else
							{
								a2 = valueRowFileNames.Value;
								a2 = a2.WithFirstRowIndex( a.FirstRowIndex );
								a3 = a2.WithLastRowIndex( a.LastRowIndex );
							}

							if ( string.IsNullOrEmpty( extentTypeCalcs ) )
								extentTypeCalcs = Utilities.CreateReferenceString( null, s.Item1.Name );

							series.Name = new SeriesName( s.Item1, extentTypeCalcs + a3.ToString( false, false, sheet.Workbook.CurrentFormat, CellReferenceMode.A1, null ), CellReferenceMode.A1 );
						}
						else
						{
							series.Name = new SeriesName( ( i + 1 ).ToString() );
						}

						// Shared X values persist across groups; the per-group values and the
						// counter are reset for the next series.
						if ( !useXVals )
							xVals = null;

						yVals = null;
						bubbleSizes = null;
						countI = 0;
					}
				}
			}
		}

		/// <summary>
		/// Extended charts always get a single series here. Leading text splits become X
		/// categories, the first split that is numeric becomes the values, and a text first
		/// cell becomes the series name.
		/// </summary>
		private void AddSeriesForSplits_ChartEx( WorksheetChart chart, Sheet sheet, List<Tuple<Worksheet, WorksheetRegionAddress, string>> splits, ChartType chartType )
		{
			// Each split is classified only by its last cell: a numeric value makes it Numeric,
			// and anything else, an empty cell included, makes it String.
			var valueTypes = new SeriesValuesType[ splits.Count ];

			for ( int i = 0; i < splits.Count; i++ )
			{
				var split = splits[ i ];
				var address = split.Item2;
				var sheetX = split.Item1;

				// get the data type of the values contained in the last cell in the split address
				//
				valueTypes[ i ] = GetLastCellDataType( sheetX, address );
			}

			int? firstStringAt = null;
			int? lastStringAt = null;

			// The run of String splits at the start becomes the category labels; the first
			// non-String split ends the run.
			for ( int i = 0; i < valueTypes.Length; i++ )
			{
				var valueType = valueTypes[ i ];

				// Cannot have X value regions unless the first one is categories.
				//
				if ( ( i == 0 && valueType == SeriesValuesType.Numeric ) ||
					 valueType != SeriesValuesType.String )
					break;

				if ( firstStringAt == null )
					firstStringAt = i;

				lastStringAt = i;
			}

			WorksheetRegionAddress? xvalueAddress = null;
			Sheet xvalueSheet = null;
			string xValueSheetName = null;

			if ( firstStringAt != null )
			{
				var address1 = splits[ firstStringAt.Value ].Item2;

				// One text split is used as is; several are combined into one rectangle from the
				// first split's top-left corner to the last split's bottom-right corner. For
				// example, A1:A6 and B1:B6 give A1:B6.
				if ( firstStringAt.Value == lastStringAt.Value )
				{
					xvalueAddress = address1;
					xvalueSheet = splits[ firstStringAt.Value ].Item1;
					xValueSheetName = splits[ firstStringAt.Value ].Item3;
				}
				else
				{
					var address2 = splits[ lastStringAt.Value ].Item2;
					var firstColumnIndex = address1.FirstColumnIndex;
					var lastColumnIndex = address2.LastColumnIndex;
					var firstRowIndex = address1.FirstRowIndex;

					var lastRowIndex = address2.LastRowIndex;

					xvalueAddress = new WorksheetRegionAddress( firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex );
					xValueSheetName = splits[ lastStringAt.Value ].Item3;
				}
			}

			WorksheetRegionAddress? valueRegionAddress = null;
			Sheet valueSheet = null;
			string valueSheetName = null;

			// loop through and find the first numeric value range
			//
			for ( int i = 0; i < valueTypes.Length; i++ )
			{
				var valueType = valueTypes[ i ];

				if ( valueType == SeriesValuesType.Numeric )
				{
					valueRegionAddress = splits[ i ].Item2;
					valueSheet = splits[ i ].Item1;
					valueSheetName = splits[ i ].Item3;
					break;
				}
			}

			// When no split is classified as numeric, the first split is used for the
			// values and any X categories are dropped, because they would otherwise overlap the
			// values.
			var useXValues = !valueRegionAddress.HasValue;

			if ( useXValues )
			{
				// force the values to the first split's address
				//
				valueRegionAddress = splits[ 0 ].Item2;

				// clear the x values address
				//
				xvalueAddress = null;
				xvalueSheet = null;
				xValueSheetName = null;
			}

			WorksheetRegionAddress? seriesAddress = null;
			Sheet seriesSheet = null;
			string seriesSheetname = null;

			// get the data type of the firstmost split's first cell
			//
			var seriesDataType = GetColumnDataType( splits[ 0 ].Item1, valueRegionAddress.Value, true );

			if ( seriesDataType == SeriesValuesType.String )
			{
				// peel off first row to be used as the series name
				//
				var s1 = valueRegionAddress.Value;
				var firstRowIndex = s1.FirstRowIndex;

				// For example, values B1:B6 with text in B1 become B2:B6 and are cut to their
				// first column; the name becomes B1 and X values A1:A6 become A2:A6.
				valueRegionAddress = new WorksheetRegionAddress(
						firstRowIndex + 1, 
						s1.LastRowIndex,
						s1.FirstColumnIndex,
						s1.FirstColumnIndex );

				seriesAddress = new WorksheetRegionAddress(
						firstRowIndex,
						firstRowIndex,
						valueRegionAddress.Value.FirstColumnIndex,
						valueRegionAddress.Value.FirstColumnIndex );

				seriesSheet = valueSheet;
				seriesSheetname = valueSheetName;

				// peel those same row off the X values if present
				//
				if ( xvalueAddress.HasValue )
				{
					var s2 = xvalueAddress.Value;

					xvalueAddress = new WorksheetRegionAddress(
							s2.FirstRowIndex + 1, 
							s2.LastRowIndex, 
							s2.FirstColumnIndex,	
							s2.LastColumnIndex);
				}
			}

			Series series = null;

			bool transpose = false;
			bool quoteSheetNames = false;
			var wf = sheet.Workbook.CurrentFormat;
			var cm = CellReferenceMode.A1;

			// Exactly one series is added; the caller has already cleared the collection.
			series = chart.SeriesCollection.Add();
			// Addresses are written in A1 form with the split's region name and unquoted sheet
			// names.
			var addrStr = valueRegionAddress.Value.ToString( transpose, quoteSheetNames, wf, cm, valueSheetName );

			series.Values = new SeriesValues(
								valueSheet,
								addrStr,
								cm,
								SeriesValuesColorBy.NumericalValue );

			if ( xvalueAddress.HasValue )
			{
				addrStr = xvalueAddress.Value.ToString( transpose, quoteSheetNames, wf, cm, xValueSheetName );

				series.XValues = new XValues(
								xvalueSheet,
								addrStr,
								cm );
			}

			if ( seriesAddress.HasValue )
			{
				addrStr = seriesAddress.Value.ToString( transpose, quoteSheetNames, wf, cm, seriesSheetname );

				series.Name = new SeriesName(
								seriesSheet,
								addrStr,
								cm );
			}
		}

		/// <summary>
		/// Walks across the first row when the address is more than one column wide, otherwise down
		/// the first column. For example, A1 null, A2 empty text and A3 = 5 gives 2.
		/// </summary>
		private int CountBlankCellsAtStart( Worksheet ws, WorksheetRegionAddress address )
		{
			int fr = address.FirstRowIndex;
			int fc = address.FirstColumnIndex;
			int lr = address.LastRowIndex;
			int lc = address.LastColumnIndex;
			int retval = 0;
			var isHorizontal = address.Width > 1;
			while ( fr <= lr && fc <= lc)
			{
				var row = ws.Rows[ fr ];
				var cell = row.GetCellValue( (short)fc );

				// A non-null value that is not an empty string, a number for instance, ends the
				// count.
				if ( (null != cell) && 
					 (!(cell is string) || 
					 (!string.IsNullOrEmpty( cell as string ))) )
					 break;

				++retval;

				if ( isHorizontal )
					++fc;
				else
					++fr;
			}
			return retval;
		}

		/// <summary>
		/// Counts only non-empty string values, so numbers and blanks are not counted. It walks the
		/// same way as CountBlankCellsAtStart.
		/// </summary>
		private int CountCellsWithStrings( Worksheet ws, WorksheetRegionAddress address )
		{
			int fr = address.FirstRowIndex;
			int fc = address.FirstColumnIndex;
			int lr = address.LastRowIndex;
			int lc = address.LastColumnIndex;
			int retval = 0;
			var isHorizontal = address.Width > 1;

			while ( fr <= lr && fc <= lc)
			{
				var row = ws.Rows[ fr ];
				var cell = row.GetCellValue( (short)fc );

				if ( ( cell as string != null ) &&
					 ( !string.IsNullOrEmpty( cell as string ) ) )
					++retval;

				if ( isHorizontal )
					++fc;
				else
					++fr;
			}
			return retval;
		}

		/// <summary>
		/// Reads the first or last row of the address, always in its first column.
		/// </summary>
		private static object GetCellValue( Worksheet sheet, WorksheetRegionAddress address, bool first )
		{
			int fr = address.FirstRowIndex;
			int fc = address.FirstColumnIndex;
			int lr = address.LastRowIndex;

			var rowNum = first ? fr : lr;
			var row = sheet.Rows[ rowNum ];

			var cell = row.GetCellValue( (short)fc );
			return cell;
		}

		private static SeriesValuesType GetFirstCellDataType( Worksheet sheet, WorksheetRegionAddress address )
		{
			return GetColumnDataType( sheet, address, first: true );
		}

		private static SeriesValuesType GetLastCellDataType( Worksheet sheet, WorksheetRegionAddress address )
		{
			return GetColumnDataType( sheet, address, first: false );
		}

		/// <summary>
		/// A null cell or any non-numeric value counts as String, so blank cells make a split count
		/// as text.
		/// </summary>
		private static SeriesValuesType GetColumnDataType( Worksheet sheet, WorksheetRegionAddress address, bool first )
		{
			var cell = GetCellValue( sheet, address, first );

			if ( null == cell || 
				!Utilities.IsNumericType( cell ) )
				return SeriesValuesType.String;

			return SeriesValuesType.Numeric;
		}

		/// <summary>
		/// True only when every bit in val is set.
		/// </summary>
		private bool GetBit(BitValues val)
		{
			return (this._bits & val) == val;
		}

		/// <summary>
		/// Returns null while initializing, or when the workbook is missing or has no owner;
		/// OnTransactionalChangeEnd treats null as nothing to close.
		/// </summary>
		private object OnTransactionalChangeBegin( ExcelChangeAction changeType )
		{
			// ignore property sets while the object is being initialized
			//
			if ( this.IsInitializing )
				return null;

			Workbook workbook = ( (IWorkbookProvider)this ).Workbook;
			if ( null == workbook || !workbook.HasOwner )
				return null;

			return workbook.OnTransactionalChangeBegin( ( (ISheetProvider)this ).Sheet, changeType, null );
		}

		private void OnTransactionalChangeEnd( object beginReturnValue )
		{
			if ( null == beginReturnValue )
				return;

			Workbook workbook = ( (IWorkbookProvider)this ).Workbook;
			if ( null == workbook )
				return;

			workbook.OnTransactionalChangeEnd( beginReturnValue );
		}

		private void SetBit( BitValues bit, bool val )
		{
			if ( val )
				this._bits |= bit;
			else
				this._bits &= ~bit;
		}

		/// <summary>
		/// Steps: check the workbook allows charts, skip unchanged values, record the change, set
		/// the bit, then send the change notice. Recording comes first because UpdateField is
		/// handed the old value.
		/// </summary>
		private void SetBooleanProperty( int propId, BitValues propBit, bool value )
		{
			this.VerifyIsMutable();

			bool oldValue = this.GetBit( propBit );
			if ( oldValue == value )
				return;

			// The old value is a local copy because a flag cannot be passed by ref; the bit itself
			// is written afterwards by SetBit.
			_ChangeInfos[propId].UpdateField( this, ref oldValue, value, this.IsInitializing );


			this.SetBit( propBit, value );
			((IChartObject)this).OnPropertyChanged();
		}

		private void SetEnumProperty<T>( int propId, ref T existingValue, T newValue ) where T : struct
		{
			this.SetProperty( propId, ref existingValue, newValue,
					v => Utilities.VerifyEnumValue( v ) );
		}

		/// <summary>
		/// Validation runs before UpdateField and the store. existingValue refers to the caller's
		/// backing field, which is assigned after UpdateField has been given its old value.
		/// </summary>
		private void SetProperty<T>( int propId, ref T existingValue, T newValue, Action<T> validate = null )
		{
			this.VerifyIsMutable();

			if ( validate != null )
				validate( newValue );

			_ChangeInfos[propId].UpdateField( this, ref existingValue, newValue, this.IsInitializing );

			existingValue = newValue;
			((IChartObject)this).OnPropertyChanged();
		}

		/// <summary>
		/// Volume stock types get all four primary and secondary axes with fixed label placement.
		/// Other types that have axes get a primary value axis plus either a cross-linked category
		/// axis or, for scatter and bubble, a secondary value axis.
		/// </summary>
		private void VerifyAxes()
		{
			var chartType = this.ChartType;

			if ( chartType == ChartType.StockVHLC ||
				 chartType == ChartType.StockVOHLC )
			{
				var axisCollection = this.AxisCollection;

				if ( null == axisCollection[ AxisType.Category, AxisGroup.Primary ] )
					axisCollection.Add( AxisType.Category, AxisGroup.Primary );

				if ( null == axisCollection[ AxisType.Value, AxisGroup.Primary ] )
					axisCollection.Add( AxisType.Value, AxisGroup.Primary );

				if ( null == axisCollection[ AxisType.Category, AxisGroup.Secondary ] )
					axisCollection.Add( AxisType.Category, AxisGroup.Secondary );

				if ( null == axisCollection[ AxisType.Value, AxisGroup.Secondary ] )
					axisCollection.Add( AxisType.Value, AxisGroup.Secondary );

				var axisCollection_A = axisCollection[ AxisType.Category, AxisGroup.Primary ];
				var axisCollection_B = axisCollection[ AxisType.Category, AxisGroup.Secondary ];
				var axisCollection_C = axisCollection[ AxisType.Value, AxisGroup.Primary ];
				var axisCollection_D = axisCollection[ AxisType.Value, AxisGroup.Secondary ];

				axisCollection_A.TickLabelPosition = TickLabelPosition.NextToAxis;
				// The secondary category axis exists but is hidden.
				axisCollection_B.Visible = false;
				axisCollection_C.TickLabelPosition = TickLabelPosition.NextToAxis;
				// Labels of the secondary value axis are placed at the high end.
				axisCollection_D.TickLabelPosition = TickLabelPosition.High;
			}
			else
			{
				if ( HasAxes( chartType ) )
				{
					bool drawCategoryAxis = RequiresCategoryAxis( chartType );

					var axisCollection_C = this.AxisCollection[ AxisType.Value, AxisGroup.Primary ];
					if ( null == axisCollection_C )
						axisCollection_C = this.AxisCollection.Add( AxisType.Value, AxisGroup.Primary );

					var axisCollection_A = this.AxisCollection[ AxisType.Category, AxisGroup.Primary ];
					if ( drawCategoryAxis )
					{
						if ( null == axisCollection_A )
							axisCollection_A = this.AxisCollection.Add( AxisType.Category, AxisGroup.Primary );

						// the category axis is the cross axis for the value axis
						if ( null == axisCollection_A.CrossAxis )
							axisCollection_A.CrossAxis = axisCollection_C;

						// the value axis is the cross axis for the category axis
						if ( null == axisCollection_C.CrossAxis )
							axisCollection_C.CrossAxis = axisCollection_A;
					}
					else
					{
						var axisCollection_D = this.AxisCollection[ AxisType.Value, AxisGroup.Secondary ];
						if ( null == axisCollection_D )
							axisCollection_D = this.AxisCollection.Add( AxisType.Value, AxisGroup.Secondary );
					}
				}
			}
		}

		/// <summary>
		/// Only the two volume stock types need all four axes; any other type passes without a
		/// check.
		/// </summary>
		internal void VerifyAxisRequirements()
		{
			var chartType = this.ChartType;

			bool hasAllReqAxesForStockCharts = false;
			bool hasPrimaryCat = false;
			bool hasPrimaryVal = false;
			bool hasSecondaryCat = false;
			bool hasSecondaryVal = false;
			bool hasSeriesAxis = false;

			this.GetAxisContent( out hasPrimaryCat, out hasPrimaryVal, out hasSecondaryCat, out hasSecondaryVal, out hasSeriesAxis );

			hasAllReqAxesForStockCharts = true;

			if ( chartType == ChartType.StockVHLC ||
					chartType == ChartType.StockVOHLC )
			{
				hasAllReqAxesForStockCharts = hasPrimaryCat && hasPrimaryVal && hasSecondaryCat && hasSecondaryVal;
			}

			if ( !hasAllReqAxesForStockCharts )
				throw new System.Exception( Utilities.GetString( "LE_WorksheetChart_MissingRequiredAxis_StockCharts", chartType ) );
		}

		private void GetAxisContent( out bool hasPrimaryCat, out bool hasPrimaryVal, out bool hasSecondaryCat, out bool hasSecondaryVal, out bool hasSeriesAxis  )
		{
			hasPrimaryCat = null != this.AxisCollection[ AxisType.Category, AxisGroup.Primary ];
			hasPrimaryVal = null != this.AxisCollection[ AxisType.Value, AxisGroup.Primary ];
			hasSecondaryCat = null != this.AxisCollection[ AxisType.Category, AxisGroup.Secondary ];
			hasSecondaryVal = null != this.AxisCollection[ AxisType.Value, AxisGroup.Secondary ];
			hasSeriesAxis = null != this.AxisCollection[ AxisType.SeriesAxis, AxisGroup.Primary ];
		}

		/// <summary>
		/// Skipped while initializing. For example, Line to Combo, or Combo to Pie, throws, and the
		/// message names the other type.
		/// </summary>
		private void VerifyComboChartTransition( ChartType oldValue, ChartType newValue )
		{
			if ( this.IsInitializing )
				return;

			bool isOldValueCombo = oldValue == ChartType.Combo;
			bool isNewValueCombo = newValue == ChartType.Combo;

			// The chart type cannot be changed to or from a combo chart.
			if (isOldValueCombo != isNewValueCombo)
			{
				string message = isNewValueCombo
					? Utilities.GetString( "LE_WorksheetChart_ChartType_ComboChart_To", oldValue )
					: Utilities.GetString( "LE_WorksheetChart_ChartType_ComboChart_From", newValue );

				throw new NotSupportedException( message );
			}
		}

		/// <summary>
		/// Skipped while initializing. Moving between an extended type and a standard one throws
		/// NotSupportedException.
		/// </summary>
		private void VerifyChartExTransition( ChartType oldValue, ChartType newValue )
		{
			if ( this.IsInitializing )
				return;

			var isOldValueChartEx = IsChartEx( oldValue );
			var isNewValueChartEx = IsChartEx( newValue );

			if ( isOldValueChartEx != isNewValueChartEx )
			{
				var desc = Utilities.GetString( "LE_WorksheetChart_ChartType_ChartEx_CannotTransition", oldValue, newValue );

				throw new NotSupportedException( desc );
			}	
		}

		/// <summary>
		/// Without a workbook nothing is checked; otherwise the workbook decides whether charts are
		/// supported.
		/// </summary>
		private void VerifyIsMutable()
		{
			Workbook wb = ( (IWorkbookProvider)this ).Workbook;
			if ( wb != null )
				wb.VerifyChartSupport();
		}

		/// <summary>
		/// Skipped while initializing. Any series must include one on the primary axis. Stock types
		/// need their minimum count and combo charts need at least two series.
		/// </summary>
		internal void VerifySeries()
		{
			if ( this.IsInitializing )
				return;

			if ( 0 < this.SeriesCollection.Count && !this.SeriesCollection.HasSeriesOnPrimaryAxis )
				throw new NotSupportedException( Utilities.GetString( "LE_Series_NoPrimaryAxis" ) );

			var chartType = this.ChartType;

			if ( IsStockChart( chartType ) )
			{
				var minRequiredSeriesCount = GetMinRequiredSeriesCount( chartType );

				if ( !minRequiredSeriesCount.HasValue )
					return;

				var actualCount = this.SeriesCollection.Count;

				if ( actualCount < minRequiredSeriesCount.Value )
					throw new Exception( Utilities.GetString( "LE_WorksheetChart_NotEnoughSeries", chartType, minRequiredSeriesCount.Value ) );
			}
			else if ( chartType == ChartType.Combo )
			{
				if ( this.SeriesCollection.Count < 2 )
					throw new Exception( Utilities.GetString( "LE_WorksheetChart_ComboChart_NotEnoughSeries" ) );
			}
		}

		/// <summary>
		/// Applies side effects of a type change in order: pie explosion, markers, per-series
		/// types, overlap, stock bars and lines, then extended-type fixes. For example, Line to
		/// LineMarkers first sets Circle markers and then the explicit Automatic style.
		/// </summary>
		private void OnChartTypeTransition( ChartType oldValue, ChartType newValue )
		{
			if ( this.IsInitializing )
				return;

			// update Exploded value for the series
			//
			var newExploded = IsExploded( newValue );
			// Null means the new type says nothing about explosion, so the series keep their
			// current setting.
			if ( newExploded.HasValue )
				this.SeriesCollection.SetPieExplosion( newExploded.Value, false );

			var oldHasMarkers = WorksheetChart.HasMarkers( oldValue );
			var newHasMarkers = WorksheetChart.HasMarkers( newValue );
			if ( oldHasMarkers != newHasMarkers )
			{
				// Gaining markers sets Circle and losing them sets None; the explicit style below
				// can then override it.
				var style = !oldHasMarkers ? MarkerStyle.Circle : MarkerStyle.None;
				this.SeriesCollection.SetMarkerStyle( style );
			}

			var explicitMarkerStyle = GetExplicitMarkerStyle( newValue );

			if ( null != explicitMarkerStyle )
				this.SeriesCollection.SetMarkerStyle( explicitMarkerStyle.Value );

			this.SeriesCollection.SetChartType( oldValue, newValue );


			// adjust SeriesOverlap / GapWH
			//
			var clusteredBefore = WorksheetChart.IsClustered( oldValue );
			var clusteredAfter = WorksheetChart.IsClustered( newValue );
			var stackedBefore = IsStacked( oldValue );
			var stackedAfter = IsStacked( newValue );
			// For example, ColumnClustered to ColumnStacked sets the overlap to 100, and the
			// reverse sets it to 0. This goes through the property, so it is recorded.
			if ( clusteredBefore && stackedAfter )
				this.SeriesOverlap = 100;
			else if ( stackedBefore && clusteredAfter )
				this.SeriesOverlap = 0;

			// adjust stock bar characteristics
			//
			var before = IsStockChart( oldValue );
			var after = IsStockChart( newValue );

			// Entering a stock type with too few series throws inside the open transaction.
			if ( after )
				VerifySeries();

			if ( before != after )
			{
				// Entering a stock type adds new up-down bars and high-low lines; leaving one sets
				// both to null. Staying within stock types leaves them as they are.
				var upDownBars = !after ? null : new UpDownBars();
				var highLowLines = !after ? null : new ChartHighLowLines();

				this.UpDownBars = upDownBars;
				this.HighLowLines = highLowLines;
			}

			if ( IsChartEx( newValue ) )
				OnChartTypeTransition_ChartEx( oldValue, newValue );
		}

		/// <summary>
		/// Pareto makes sure its three axes and a column and Pareto series pair exist; RegionMap
		/// gives the first series default map settings; leaving Pareto cuts back to one series.
		/// </summary>
		private void OnChartTypeTransition_ChartEx( ChartType oldValue, ChartType newValue )
		{
			switch ( newValue )
			{
				case ChartType.Pareto:
					{
						if ( null == this.AxisCollection[ AxisType.Category, AxisGroup.Primary ] )
							this.AxisCollection.Add( AxisType.Category, AxisGroup.Primary );

						if ( null == this.AxisCollection[ AxisType.Value, AxisGroup.Primary ] )
							this.AxisCollection.Add( AxisType.Value, AxisGroup.Primary );

						if ( null == this.AxisCollection[ AxisType.Value, AxisGroup.Secondary ] )
							this.AxisCollection.Add( AxisType.Value, AxisGroup.Secondary );

						Series paretoSeries = null, columnSeries = null;

						//  find existing pareto series
						//
						foreach ( var series in this.SeriesCollection )
						{
							if ( paretoSeries == null && series.ChartType == ChartType.Pareto )
								paretoSeries = series;

							if ( columnSeries == null && series.ChartType == ChartType.ColumnClustered )
								columnSeries = series;
						}

                        // When only a Pareto series exists, it is turned into the primary column
                        // series, and a new Pareto series is added below.
                        if (columnSeries == null && paretoSeries != null )
                        {
                            columnSeries = paretoSeries;
                            columnSeries.SetChartType( ChartType.ColumnClustered, validate: false );
                            columnSeries.AxisGroup = AxisGroup.Primary;
                            paretoSeries = null;
                        }

						// The added Pareto series belongs to the column series, which is still
						// null when no series of either kind existed.
						if ( paretoSeries == null )
						{
							paretoSeries = this.SeriesCollection.Add();
                            paretoSeries.SetChartType(ChartType.Pareto, false); 
							paretoSeries.OwningSeries = columnSeries;
							paretoSeries.AxisGroup = AxisGroup.Secondary;
						}
					}
					break;

				case ChartType.RegionMap:
					{
						if ( this.SeriesCollection.Count > 0 )
							this.SeriesCollection[ 0 ].GeographicMapSettings = GeographicMapSettings.CreateDefault();
					}
					break;
			}

			var wasPareto = oldValue == ChartType.Pareto;

			// For example, Pareto to Histogram keeps only the first series, gives it the new type
			// and removes its binning.
			if ( wasPareto && this.SeriesCollection.Count > 0 )
			{
				this.SeriesCollection.Trim( count: 1 );
				this.SeriesCollection[ 0 ].SetChartType( newValue, validate: false );
				this.SeriesCollection[ 0 ].AxisBinning = null;
			}
		}

		/// <summary>
		/// True for the exploded pie and doughnut types, false for the plain ones, and null for
		/// everything else, including PieOfPie and BarOfPie.
		/// </summary>
		private static bool? IsExploded( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.PieExploded:
				case ChartType.Pie3DExploded:
				case ChartType.DoughnutExploded:
					return true;

				case ChartType.Pie3D:
				case ChartType.Pie:
				case ChartType.Doughnut:
					return false;

				default:
					return null;
			}
		}

		/// <summary>
		/// The two surface top-view types are not listed, so they count as 2D here.
		/// </summary>
		internal static bool Is3D( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.Pie3D:
				case ChartType.Pie3DExploded:

				case ChartType.Line3D:

				case ChartType.Column3D:
				case ChartType.Column3DClustered:
				case ChartType.Column3DStacked:
				case ChartType.Column3DStacked100:

				case ChartType.Bar3DClustered:
				case ChartType.Bar3DStacked:
				case ChartType.Bar3DStacked100:

				case ChartType.Area3D:
				case ChartType.Area3DStacked:
				case ChartType.Area3DStacked100:

				case ChartType.Surface:
				case ChartType.SurfaceWireframe:

				case ChartType.CylinderColClustered:
				case ChartType.CylinderColStacked:
				case ChartType.CylinderColStacked100:
				case ChartType.CylinderBarClustered:
				case ChartType.CylinderBarStacked:
				case ChartType.CylinderBarStacked100:
				case ChartType.ConeColClustered:
				case ChartType.ConeColStacked:
				case ChartType.ConeColStacked100:
				case ChartType.ConeBarClustered:
				case ChartType.ConeBarStacked:
				case ChartType.ConeBarStacked100:
				case ChartType.ConeCol:
				case ChartType.PyramidColClustered:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidBarClustered:
				case ChartType.PyramidBarStacked:
				case ChartType.PyramidBarStacked100:
					return true;

				default:
					return false;
			}
		}

		internal static bool IsStacked( ChartType chartType )
		{
			bool isStacked100;
			return IsStacked( chartType, out isStacked100 );
		}

		/// <summary>
		/// For example, BarStacked gives true with isStacked100 false, and AreaStacked100 gives
		/// true with isStacked100 true.
		/// </summary>
		internal static bool IsStacked( ChartType chartType, out bool isStacked100 )
		{
			isStacked100 = false;

			switch ( chartType )
			{
				case ChartType.Column3DStacked:
				case ChartType.ColumnStacked:
				case ChartType.Bar3DStacked:
				case ChartType.BarStacked:
				case ChartType.LineStacked:
				case ChartType.LineMarkersStacked:
				case ChartType.AreaStacked:
				case ChartType.Area3DStacked:
				case ChartType.CylinderBarStacked:
				case ChartType.ConeColStacked:
				case ChartType.ConeBarStacked:
				case ChartType.PyramidColStacked:
				case ChartType.PyramidBarStacked:
					return true;

				case ChartType.Column3DStacked100:
				case ChartType.ColumnStacked100:
				case ChartType.Bar3DStacked100:
				case ChartType.BarStacked100:
				case ChartType.LineStacked100:
				case ChartType.LineMarkersStacked100:
				case ChartType.AreaStacked100:
				case ChartType.Area3DStacked100:
				case ChartType.CylinderBarStacked100:
				case ChartType.ConeColStacked100:
				case ChartType.ConeBarStacked100:
				case ChartType.PyramidColStacked100:
				case ChartType.PyramidBarStacked100:
					isStacked100 = true;
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// The clustered 2D and 3D column and bar types plus the clustered cylinder, cone and
		/// pyramid shapes.
		/// </summary>
		internal static bool IsClustered( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.ColumnClustered:
				case ChartType.Column3DClustered:
				case ChartType.BarClustered:
				case ChartType.Bar3DClustered:
				case ChartType.CylinderColClustered:
				case ChartType.CylinderBarClustered:
				case ChartType.ConeColClustered:
				case ChartType.ConeBarClustered:
				case ChartType.PyramidColClustered:
				case ChartType.PyramidBarClustered:
					return true;
			}

			return false;
		}

		/// <summary>
		/// The two volume stock types count as combo charts here, along with Combo;
		/// OnAfterSetSourceData gives them one column series and the rest as lines.
		/// </summary>
		internal static bool IsComboChart( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.StockVHLC:
				case ChartType.StockVOHLC:
				case ChartType.Combo:
					return true;
			}

			return false;
		}

		internal static bool HasSpecialSeriesType( ChartType chartType )
		{
			return IsStockChart( chartType ) || IsComboChart( chartType );
		}

		/// <summary>
		/// Any unlisted series type maps to ColumnClustered, the same result as Bar.
		/// </summary>
		internal static ChartType ToChartType( SeriesType seriesType )
		{
			switch ( seriesType )
			{
				case SeriesType.Area:
					return ChartType.Area;

				default:
				case SeriesType.Bar:
					return ChartType.ColumnClustered;

				case SeriesType.Line:
					return ChartType.Line;

				case SeriesType.Pie:
					return ChartType.Pie;

				case SeriesType.Radar:
					return ChartType.Radar;

				case SeriesType.Surface:
					return ChartType.Surface;

				case SeriesType.Scatter:
					return ChartType.XYScatter;

				case SeriesType.Bubble:
					return ChartType.Bubble;
			}
		}

		/// <summary>
		/// The default (unknown) type, combo types and scatter or bubble types allow a secondary
		/// value axis.
		/// </summary>
		internal static bool SupportsSecondaryValueAxis( ChartType chartType )
		{
			return chartType == default( ChartType ) ||
				IsComboChart( chartType ) ||
				IsScatterOrBubbleChart( chartType );
		}

		/// <summary>
		/// Differs from HasMarkers: plain XYScatter returns null here, and Radar and the NoMarkers
		/// scatter types return None.
		/// </summary>
		internal static MarkerStyle? GetExplicitMarkerStyle( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.LineMarkers:
				case ChartType.LineMarkersStacked:
				case ChartType.LineMarkersStacked100:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterSmooth:
				case ChartType.RadarMarkers:
					return MarkerStyle.Automatic;

				case ChartType.XYScatterLinesNoMarkers:
				case ChartType.XYScatterSmoothNoMarkers:
				case ChartType.Radar:
					return MarkerStyle.None;
			}

			return null;
		}

		/// <summary>
		/// Drops only the stored 2007 chart part, so ShouldRoundTripChartPart becomes false; the
		/// 2003 data and the user shape are kept.
		/// </summary>
		internal void DirtyForSerialization()
		{
			if ( null != excel2007RoundTripData )
			{
				excel2007RoundTripData.Data = null;
			}
		}

		/// <summary>
		/// Only the bubble types return false.
		/// </summary>
		internal static bool SupportsDataPointMarkers( ChartType chartType )
		{
			switch ( chartType )
			{
				case ChartType.Bubble:
				case ChartType.Bubble3DEffect:
					return false;
			}

			return true;
		}

		#endregion // Private

		#endregion // Internals

		#region BitValues enum
		/// <summary>
		/// Single-bit flags packed into one short. IsInitializing shares storage with the public
		/// boolean properties but has no ChangeInfo ID.
		/// </summary>
		[Flags]
		private enum BitValues : short
		{
			AutoScaling			=	0x0001,
			IsInitializing		=	0x0002,
			PlotByRows			=	0x0004,
			PlotVisibleOnly		=	0x0008,
			RightAngleAxes		=	0x0010,
			VaryColors			=	0x0020,
		}
		#endregion // BitValues enum

		#region IChartObject
		WorksheetChart IChartObject.Chart { get { return this; } }

		/// <summary>
		/// Does nothing while there is no workbook, the workbook is loading, or the chart is
		/// initializing. Otherwise it checks the chart type again and drops the stored 2003 data
		/// and the 2007 part and user shape.
		/// </summary>
		void IChartObject.OnPropertyChanged()
		{
			Workbook w = ( (IWorkbookProvider)this ).Workbook;
			if ( w == null || w.IsLoading || this.IsInitializing )
				return;

			Sheet sheet = this.Sheet;

			// The chart needs to clear its round-trip data when a property is changed.
			// Otherwise the user changes to the chart might not get written back out.
			if ( sheet != null )
				WorksheetChart.VerifyChartType( sheet, this.ChartType );

			this.Excel2003RoundTripData = null;

			if ( null != this.excel2007RoundTripData )
			{
				this.excel2007RoundTripData.Data = null;
				this.excel2007RoundTripData.UserShape = null;
			}
		}

		/// <summary>
		/// Reads the fields rather than the getters, so collections that were never created are
		/// skipped instead of being created.
		/// </summary>
		bool IChartObject.IsReferencingAnythingInRegion( Worksheet ws, WorksheetRegionAddress region )
		{
			if ( null != this._seriesCollection &&
				 this._seriesCollection.IsReferencingAnythingInRegionImpl( ws, region ) )
				return true;

			if ( null != this._axisCollection &&
				 this._axisCollection.IsReferencingAnythingInRegionImpl( ws, region ) )
				return true;

			if ( null != this._chartTitle &&
				 this._chartTitle.IsReferencingAnythingInRegionImpl( ws, region ) )
				return true;

			return false;
		}

		/// <summary>
		/// Visits series formulas, then axis formulas, then title formulas; parts that are null are
		/// skipped.
		/// </summary>
		void IChartObject.IterateFormulas( Action<Sheet, Formula> callback )
		{
			if ( null != this._seriesCollection )
				this._seriesCollection.IterateFormulasImpl( callback );

			if ( null != this._axisCollection )
				this._axisCollection.IterateFormulasImpl( callback );

			if ( null != this._chartTitle )
				this._chartTitle.IterateFormulasImpl( callback );
		}

		/// <summary>
		/// Passes the shift to series, axes and title in the same order as IterateFormulas.
		/// </summary>
		void IChartObject.OnShiftRegion( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			if ( null != this._seriesCollection )
				this._seriesCollection.OnShiftRegionImpl( callback, shiftOperation, operationOverride );

			if ( null != this._axisCollection )
				this._axisCollection.OnShiftRegionImpl( callback, shiftOperation, operationOverride );

			if ( null != this._chartTitle )
				this._chartTitle.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
		}

		/// <summary>
		/// The chart keeps no shift state of its own, so there is nothing to return for undo.
		/// </summary>
		object IChartObject.UndoShift( object context )
		{
			return null;
		}

		/// <summary>
		/// Lets series, axes and title check their formulas against the removed worksheet.
		/// </summary>
		void IChartObject.VerifyFormulas( Worksheet removedWorksheet )
		{
			if ( null != this._seriesCollection )
				this._seriesCollection.VerifyFormulasImpl( removedWorksheet );

			if ( null != this._axisCollection )
				this._axisCollection.VerifyFormulasImpl( removedWorksheet );

			if ( null != this._chartTitle )
				this._chartTitle.VerifyFormulasImpl( removedWorksheet );
		}
		#endregion // IChartObject

		#region BinaryDataReader/Writer

		internal Core.BinaryData Excel2003RoundTripData
		{
			get
			{
		        return this.excel2003RoundTripData;
			}
			set
			{
		        this.excel2003RoundTripData = value;
			}
		}

		internal Excel2007ChartData Excel2007RoundTripData
		{
			get
			{
				return this.excel2007RoundTripData;
			}
			set
			{
				this.excel2007RoundTripData = value;
			}
		}

		#endregion // BinaryDataReader/Writer

		#region FontXInfo

		internal List<FontXInfo> FontXInfos
		{
			get
			{
				return _fontXInfos;
			}
			set
			{
				_fontXInfos = value;
			}
		}

		#endregion // FontXInfo

		#region ShapeRecordOptionFlags

		internal uint ShapeRecordOptionFlags
		{
			get
			{
				return this.shapeRecordOptionFlags;
			}
		}

		#endregion // ShapeRecordOptionFlags

		#region BRAI Formulas

		internal List<Formula> BraiFormulas
		{
			get { return this._braiFormulas; }
			set { this._braiFormulas = value; }
		}

		#endregion // BRAI Formulas

		#region Excel 2007 chart member variables

		#region SolidFill_Dark1

		/// <summary>
		/// Created on first read and bound with Initialize(this); later reads return the same
		/// instance.
		/// </summary>
		internal ChartSolidFill SolidFill_Dark1
		{
			get
			{
				if ( this._solidFill_Dark1 == null )
				{
					this._solidFill_Dark1 =
						new ChartSolidFill( new WorkbookColorInfo( WorkbookThemeColorType.Dark1 ) );
					this._solidFill_Dark1.Initialize( this );
				}
				return this._solidFill_Dark1;
			}
		}

		#endregion // SolidFill_Dark1

		#region SolidFill_Light1

		internal ChartSolidFill SolidFill_Light1
		{
			get
			{
				if ( this._solidFill_Light1 == null )
				{
					this._solidFill_Light1 =
						new ChartSolidFill( new WorkbookColorInfo( WorkbookThemeColorType.Light1 ) );
					this._solidFill_Light1.Initialize( this );
				}
				return this._solidFill_Light1;
			}
		}

		#endregion // SolidFill_Light1

		#region SolidFill_Accent1

		internal ChartSolidFill SolidFill_Accent1
		{
			get
			{
				if ( this._solidFill_Accent1 == null )
				{
					this._solidFill_Accent1 =
						new ChartSolidFill( new WorkbookColorInfo( WorkbookThemeColorType.Accent1 ) );
					this._solidFill_Accent1.Initialize( this );
				}
				return this._solidFill_Accent1;
			}
		}

		#endregion // SolidFill_Accent1

		#region EmptyFill

		internal ChartEmptyFill EmptyFill
		{
			get
			{
				if ( this._emptyFill == null )
				{
					this._emptyFill = new ChartEmptyFill();
					this._emptyFill.Initialize( this );
				}

				return this._emptyFill;
			}
		}

		#endregion // EmptyFill

		#endregion // Excel 2007 chart member variables

		#region IsInitializing

		/// <summary>
		/// True between BeginInitialize and EndInitialize; transition checks, change notices and
		/// transactions are skipped while it is set.
		/// </summary>
		internal bool IsInitializing
		{
			get
			{
				return this.GetBit( BitValues.IsInitializing );
			}
		}

		#endregion // IsInitializing

		#region ShouldRoundTripChartPart

		/// <summary>
		/// True only when stored 2007 part data exists; any recorded property change clears it
		/// through OnPropertyChanged.
		/// </summary>
		internal bool ShouldRoundTripChartPart
		{
			get
			{
				Excel2007ChartData roundTripData = this.Excel2007RoundTripData;
				if ( null == roundTripData )
					return false;

				return null != roundTripData.Data;
			}
		}

		#endregion // ShouldRoundTripChartPart

		#region ShouldRoundTripChartStyles

		/// <summary>
		/// Needs both a colour style and a style; if either is missing the styles are not written
		/// back.
		/// </summary>
		internal bool ShouldRoundTripChartStyles
		{
			get
			{
				Excel2007ChartData roundTripData = this.Excel2007RoundTripData;
				if ( null == roundTripData ||
					 null == roundTripData.ColorStyle )
					return false;

				return null != roundTripData.Style;
			}
		}

		#endregion // ShouldRoundTripChartPart

		#region ShouldAutoFillLine

		/// <summary>
		/// Outside XYScatter the answer follows VaryColors.
		/// </summary>
		internal bool ShouldAutoFillLine
		{
			get
			{
				// It does not seem that Excel ever auto-fills an XYScatter Line.
				if (this.ChartType == ChartType.XYScatter)
					return false;

				return this.VaryColors;
			}
		}

		#endregion // ShouldAutoFillLine
	}

	#endregion // WorksheetChart Class
}
