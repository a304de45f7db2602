/*
 * Holds the border and fill of one bar in a stock chart; whether it is the up or the down bar is
 * fixed when it is built. The constructor gives up bars a solid white fill and down bars a solid
 * black one. The Border and Fill setters attach the new object to this bar, detach the old one and
 * then record the change through SetProperty, using an index into one static ChangeInfo table.
 * FillResolved falls back to theme colors when no fill is set.
 */
using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the up or down bar in a stock chart.
	/// </summary>
	public class UpDownBar : ChartObject
	{
		#region Constants

		private const int BorderID = 0;
		/// <summary>
		/// These IDs index the change-info table, and NextID sizes it, so a new property needs an
		/// ID below NextID and an entry in CreateChangeInfos.
		/// </summary>
		private const int FillID = BorderID + 1;
		private const int NextID = FillID + 1;

		internal const int DefaultPeriod = 2;

		#endregion //Constants

		#region Member Variables

		private UpDownBarType _barType;
		private ChartBorder _border;
		private ChartFillBase _fill;

		/// <summary>
		/// Built once and shared by every instance; GetChangeInfo looks entries up by the IDs
		/// above.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion //Member Variables

		#region Constructors

		internal UpDownBar( UpDownBars owner, UpDownBarType barType )
			: base( owner )
		{
			_barType = barType;

			WorkbookColorInfo interiorColor = null;

			switch ( _barType )
			{
				case UpDownBarType.Up:
					interiorColor = new WorkbookColorInfo( System.Drawing.Color.FromArgb( 255, 255, 255, 255 ) );
					break;
				case UpDownBarType.Down:
					interiorColor = new WorkbookColorInfo( System.Drawing.Color.FromArgb( 255, 0, 0, 0 ) );
					break;
			}

			_fill = new ChartSolidFill( interiorColor );
		}

		#endregion //Constructors

		#region Base Class Overrides

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[index];
		}

		#endregion //GetChangeInfo

		#endregion //Base Class Overrides

		#region Public Properties

		/// <summary>
		/// Returns the type of the up and down bar.
		/// </summary>
		public UpDownBarType BarType
		{
			get { return _barType; }
		}

		/// <summary>
		/// Returns or sets the border formatting of up and down bars.
		/// </summary>
		public ChartBorder Border
		{
			get { return _border; }
			set
			{
				if ( value != _border )
				{
					// The new value is checked against this bar's owner and attached before the
					// old value is detached, and the field itself changes only inside SetProperty.
					if ( null != value )
					{
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( null != _border )
						_border.Initialize( null );

					SetProperty( this, BorderID, ref _border, value );
				}
			}
		}

		/// <summary>
		/// Returns or sets the fill formatting of up or down bars.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return _fill; }
			set
			{
				if ( value != _fill )
				{
					if ( null != value )
					{
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( null != _fill )
						_fill.Initialize( null );

					SetProperty( this, FillID, ref _fill, value );
				}
			}
		}

		internal ChartFillBase FillResolved
		{
			get
			{
				if ( null != _fill )
					return _fill;

				WorksheetChart chart = this.Chart;
				// With a chart, the chart's shared theme fills are returned: Dark1 for a down bar
				// and Light1 for any other type.
				if (null != chart)
				{
					switch ( this.BarType )
					{
						case UpDownBarType.Down:
							return chart.SolidFill_Dark1;
						default:
							return chart.SolidFill_Light1;
					}
				}
				else
				{
					// With no chart, a new fill is built on each call, using the same theme colors
					// the chart branch chooses.
					WorkbookThemeColorType colorType =
						this.BarType == UpDownBarType.Down
						? WorkbookThemeColorType.Dark1
						: WorkbookThemeColorType.Light1;

					return new ChartSolidFill( new WorkbookColorInfo( colorType ) );
				}
			}
		}

		#endregion //Public Properties

		#region Private/Internal Static Methods

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<UpDownBar, TValue> getter,
			Action<UpDownBar, TValue> setter,
			Action<UpDownBar, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<UpDownBar, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[NextID];
			// Each entry ties an ID to its name, action and accessors, marks the change as
			// undoable and requires FormatCells permission.
			infos.PopulateArray( BorderID, CreateChangeInfo( "Border", ( ExcelChangeAction )UpDownBarActions.Border, d => d.Border, ( d, v ) => d.Border = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( FillID, CreateChangeInfo( "Fill", ( ExcelChangeAction )UpDownBarActions.Fill, d => d.Fill, ( d, v ) => d.Fill = v, null, true, WorksheetPermissions.FormatCells ) );

			return infos;
		}

		#endregion //Private/Internal Static Methods
	}
}
