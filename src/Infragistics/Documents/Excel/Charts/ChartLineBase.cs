using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The base of the lines of a chart (borders, gridlines, tick lines, series lines, ...): their fill and width.
	/// </summary>
	public abstract class ChartLineBase : ChartObject
	{
		#region Constants

		internal const double DefaultWidthInPoints = 0.75;

		private const int FillID = ChartObject.NextID + 0;
		private const int WidthInPointsID = ChartObject.NextID + 1;
		internal new const int NextID = ChartObject.NextID + 2;

		#endregion // Constants

		#region Member Variables

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		private ChartFillBase _fill;
		private double _widthInPoints = DefaultWidthInPoints;

		#endregion // Member Variables

		#region Constructor

		internal ChartLineBase( IChartObject owner )
			: base( owner )
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns or sets the fill of the line; null leaves it to the chart.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return _fill; }
			set
			{
				if ( value != _fill )
				{
					if ( value != null )
					{
						ChartObject.VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( _fill != null )
						_fill.Initialize( null );

					this.SetProperty( this, FillID, ref _fill, value );
				}
			}
		}

		/// <summary>
		/// The dash style of the line, where the line has one.
		/// </summary>
		internal virtual LineStyle? LineStyleInternal
		{
			get { return null; }
		}

		/// <summary>
		/// Returns or sets the width of the line in points.
		/// </summary>
		public double WidthInPoints
		{
			get { return _widthInPoints; }
			set
			{
				if ( value != _widthInPoints )
					this.SetProperty( this, WidthInPointsID, ref _widthInPoints, value, VerifyWidthInPoints );
			}
		}

		#endregion // Properties

		#region Methods

		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[ index ];
		}

		private static void VerifyWidthInPoints( double value )
		{
			if ( value < 0 || double.IsNaN( value ) || double.IsInfinity( value ) )
				throw new ArgumentOutOfRangeException( "value" );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			var infos = new ChangeInfo[ ChartLineBase.NextID - ChartObject.NextID ];
			ChangeInfo.PopulateArray( infos, FillID - ChartObject.NextID, new ChangeInfo<ChartLineBase, ChartFillBase>( "Fill", ExcelChangeAction.ChartFormat, d => d.Fill, ( d, v ) => d.Fill = v, null, true, WorksheetPermissions.FormatCells ) );
			ChangeInfo.PopulateArray( infos, WidthInPointsID - ChartObject.NextID, new ChangeInfo<ChartLineBase, double>( "WidthInPoints", ExcelChangeAction.ChartFormat, d => d.WidthInPoints, ( d, v ) => d.WidthInPoints = v, null, true, WorksheetPermissions.FormatCells ) );
			return infos;
		}

		#endregion // Methods
	}
}
