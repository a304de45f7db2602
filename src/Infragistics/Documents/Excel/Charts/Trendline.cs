/*
 * Models one trendline of a chart series. It holds the extension amounts, optional intercept,
 * polynomial order, period, type and name, and it owns a label and a line object. Each public
 * setter ignores values equal to the current one and passes real changes to SetProperty along with
 * a numeric ID. The static _ChangeInfos table is indexed by those same IDs and pairs each ID with
 * a getter and setter delegate, which GetChangeInfo hands out on request. The formula-related
 * overrides consult only the label, so a trendline with no label references nothing and has no
 * formulas.
 */
using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a trendline of a chart series.
	/// </summary>
	public class Trendline : ChartObject
	{
		#region Constants

		/// <summary>
		/// Each ID is both the value passed to SetProperty and the slot index in _ChangeInfos. The
		/// IDs must stay unique and contiguous from 0.
		/// </summary>
		private const int BackwardID = 0;
		private const int ForwardID = 1;
		private const int InterceptID = 2;
		private const int LabelID = 3;
		private const int LineID = 4;
		private const int NameID = 5;
		private const int OrderID = 6;
		private const int PeriodID = 7;
		private const int TrendlineTypeID = 8;

		/// <summary>
		/// Sizes the _ChangeInfos array (9 slots, IDs 0 to 8). A new property needs the next ID
		/// here, with NextID raised to match.
		/// </summary>
		private const int NextID = 9;

		/// <summary>
		/// Starting value of _period for every new trendline.
		/// </summary>
		internal const int DefaultPeriod = 2;

		#endregion Constants

		#region Members

		private double					_backward = 0;
		private double					_forward = 0;
		/// <summary>
		/// Null is the unset state. The setter's nullable comparison treats a switch between null
		/// and a number as a change.
		/// </summary>
		private double?					_intercept = null;
		/// <summary>
		/// Stays null until a label is assigned. Every formula-related override checks for null
		/// before delegating to it.
		/// </summary>
		private TrendlineLabel			_label = null;
		/// <summary>
		/// Created lazily by the LegendEntry getter on first access.
		/// </summary>
		private LegendEntry				_legendEntry = null;
		private TrendlineLine			_line = null;
		private string					_name = null;
		private TrendlinePolynomialOrder _order = TrendlinePolynomialOrder.Second;
		private int						_period = DefaultPeriod;
		private TrendlineType			_trendlineType = TrendlineType.Linear;

		internal const double			DefaultWidthInPoints = 1.5;

		#endregion Members

		#region Constructor

		/// <summary>
		/// The owning collection goes to the base constructor. The default line is stored straight
		/// into _line rather than through the Line setter, so no SetProperty change is recorded and
		/// Initialize is not called on it.
		/// </summary>
		internal Trendline( TrendlineCollection owner )
			: base( owner )
		{ 
			// Initialize the line.
			//
			TrendlineLine line = new TrendlineLine();
			// The line starts with a solid Dark1 theme-colour fill at 1.5 points wide.
			line.Fill = new ChartSolidFill( new WorkbookColorInfo( WorkbookThemeColorType.Dark1 ) );
			line.WidthInPoints = DefaultWidthInPoints;
			_line = line;
		}
		#endregion Constructor

		#region Base class overrides

		#region IsReferencingAnythingInRegionImpl

		/// <summary>
		/// Only the label can reference a region, so with no label the result is false.
		/// </summary>
		internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
		{
			if ( _label != null && _label.IsReferencingAnythingInRegionImpl( ws, region ) )
				return true;
			
			return false;
		}

		#endregion IsReferencingAnythingInRegionImpl

		#region IterateFormulasImpl

		internal override void IterateFormulasImpl( Action< Sheet, Formula > callback )
		{
			if ( _label != null )
				_label.IterateFormulasImpl( callback );
		}

		#endregion IterateFormulasImpl

		#region OnShiftRegionImpl

		/// <summary>
		/// Region shifts reach the label's formulas only. The line is not passed the shift.
		/// </summary>
		internal override void OnShiftRegionImpl( Action< IChartObject, object > callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			if ( _label != null )
				_label.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
		}

		#endregion OnShiftRegionImpl

		#region VerifyFormulasImpl

		internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
		{
			if ( _label != null )
				_label.VerifyFormulasImpl( removedWorksheet );
		}

		#endregion VerifyFormulasImpl
		#endregion Base class overrides
		#region Public Methods and Properties
		#region Backward
		/// <summary>
		/// Amount of units by which the trendline should be extended backwards (this only applies to
		/// trendlines of type Linear, Exponential, Logarithmic, and Polynomial).
		/// </summary>
		public double Backward
		{
			get { return _backward; }
			set
			{
				// Skipping equal values avoids recording a change that would do nothing.
				if ( value != _backward )
					SetProperty( this, BackwardID, ref _backward, value, null );
			}
		}
		#endregion Backward

		#region Forward
		/// <summary>
		/// Amount of units by which the trendline should be extended forward (this only applies to
		/// trendlines of type Linear, Exponential, Logarithmic, and Polynomial).
		/// </summary>
		public double Forward
		{
			get { return _forward; }
			set
			{
				if ( value != _forward )
					SetProperty( this, ForwardID, ref _forward, value, null );
			}
		}
		#endregion Forward

		#region Intercept
		public double? Intercept
		{
			get { return _intercept; }
			set
			{
				// Lifted comparison on double?: null against 2.0 compares unequal, so both
				// clearing and setting the intercept are recorded.
				if ( value != _intercept )
					SetProperty( this, InterceptID, ref _intercept, value, null );
			}
		}
		#endregion Intercept

		#region Label
		public TrendlineLabel Label
		{
			get { return _label; }
			set
			{
				// The order matters. The new label is first checked against this trendline's owner
				// and bound to it, then the old label is detached with Initialize(null), and only
				// then is the change recorded.
				var oldLabel = _label;

				if ( value != oldLabel )
				{
					if ( value != null )
					{
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( oldLabel != null )
						oldLabel.Initialize( null );

					SetProperty( this, LabelID, ref _label, value, null );
				}
			}
		}
		#endregion Label

		#region LegendEntry
		/// <summary>
		/// Gets the <b>LegendEntry</b> corresponding to the trendline.
		/// </summary>
		/// <remarks>
		/// <p class="body">The returned <b>LegendEntry</b> object will identify the trendline that it corresponds
		/// to through is <see cref="LegendEntry.SeriesIndex"/> which will be set to<b>-1</b> and the <see cref="TrendlineIndex"/>
		/// which will be set to a non-negative value representing the position of the trendline in the series' <b>Trendlines</b> collection.</p>
		/// </remarks>		
		public LegendEntry LegendEntry
		{
			get
			{
				// One LegendEntry is created on demand and kept. Later reads return the same
				// instance.
				if ( _legendEntry == null )
					_legendEntry = new LegendEntry( this );

				return _legendEntry;
			}
			// A non-null entry is bound to this trendline before it is stored. Storing null means
			// the next get creates a fresh entry.
			internal set
			{
				if ( value != null )
					value.Initialize( this );

				_legendEntry = value;
			}
		}
		#endregion LegendEntry

		#region Line
		public TrendlineLine Line
		{
			get { return _line; }
			set
			{
				// Same sequence as the Label setter: verify and bind the new line, detach the old
				// one, then record the change.
				var oldLine = _line;

				if ( value != oldLine )
				{
					if ( value != null )
					{
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( oldLine != null )
						oldLine.Initialize( null );

					SetProperty( this, LineID, ref _line, value, null );
				}
			}
		}
		#endregion Line

		#region Name
		public string Name
		{
			get { return _name; }
			set
			{
				if ( value != _name )
					SetProperty( this, NameID, ref _name, value, null );
			}
		}
		#endregion Name

		#region Order
		public TrendlinePolynomialOrder Order
		{
			get { return _order; }
			set
			{
				if ( value != _order )
					SetProperty( this, OrderID, ref _order, value, null );
			}
		}
		#endregion Order

		#region Period
		public int Period
		{
			get { return _period; }
			set
			{
				if ( value != _period )
					SetProperty( this, PeriodID, ref _period, value, null );
			}
		}
		#endregion Period

		#region TrendlineType
		public TrendlineType TrendlineType
		{
			get { return _trendlineType; }
			set
			{
				if ( value != _trendlineType )
					SetProperty( this, TrendlineTypeID, ref _trendlineType, value, null );
			}
		}
		#endregion TrendlineType
		#endregion Public Methods and Properties

		#region Private/Internal methods

		#region CreateChangeInfo

		/// <summary>
		/// Wraps the generic ChangeInfo with Trendline as its target. By default it is undoable and
		/// requires the FormatCells permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name, ExcelChangeAction changeType,
			Func<Trendline, TValue> getter, Action<Trendline, TValue> setter, Action<Trendline, TValue> setterCore = null,
			bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<Trendline, TValue>(
				name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		#endregion CreateChangeInfo

		#region CreateChangeInfos

		/// <summary>
		/// Fills one slot per ID. The setter delegates go through the public properties, so
		/// reapplying a value passes through the same equality check and the same SetProperty path.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			var infos = new ChangeInfo[ NextID ];

			ChangeInfo.PopulateArray(
				infos,
				BackwardID,
				CreateChangeInfo<double>(
					"Backward",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Backward; },
					delegate( Trendline d, double v ) { d.Backward = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				ForwardID,
				CreateChangeInfo<double>(
					"Forward",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Forward; },
					delegate( Trendline d, double v ) { d.Forward = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				InterceptID,
				CreateChangeInfo<double?>(
					"Intercept",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Intercept; },
					delegate( Trendline d, double? v ) { d.Intercept = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				LabelID,
				CreateChangeInfo<TrendlineLabel>(
					"Label",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Label; },
					delegate( Trendline d, TrendlineLabel v ) { d.Label = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				LineID,
				CreateChangeInfo<TrendlineLine>(
					"Line",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Line; },
					delegate( Trendline d, TrendlineLine v ) { d.Line = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				NameID,
				CreateChangeInfo<string>(
					"Name",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Name; },
					delegate( Trendline d, string v ) { d.Name = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				OrderID,
				CreateChangeInfo<TrendlinePolynomialOrder>(
					"Order",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Order; },
					delegate( Trendline d, TrendlinePolynomialOrder v ) { d.Order = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				PeriodID,
				CreateChangeInfo<int>(
					"Period",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.Period; },
					delegate( Trendline d, int v ) { d.Period = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				TrendlineTypeID,
				CreateChangeInfo<TrendlineType>(
					"TrendlineType",
					ExcelChangeAction.ChartModify,
					delegate( Trendline d ) { return d.TrendlineType; },
					delegate( Trendline d, TrendlineType v ) { d.TrendlineType = v; } ) );

			return infos;
		}

		#endregion CreateChangeInfos

		#region _ChangeInfos

		/// <summary>
		/// Built once during type initialization. CreateChangeInfos uses only constants, so it does
		/// not depend on field order.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion _ChangeInfos

		#region GetChangeInfo

		/// <summary>
		/// Index is not range-checked. An ID outside 0 to 8 throws IndexOutOfRangeException from
		/// the array.
		/// </summary>
		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[ index ];
		}

		#endregion GetChangeInfo

		#endregion Private/Internal methods
	}
}
