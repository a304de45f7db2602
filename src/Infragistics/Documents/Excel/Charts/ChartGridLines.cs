namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Exposes formatting information for the grid lines on a <see cref="WorksheetChart"/>.
	/// </summary>
	public class ChartGridLines : ChartLineBase
	{
		#region Memer Variables

		/// <summary>
		/// Cached default fill, built once per instance on first use. Its shade depends on
		/// GridLineType at that moment.
		/// </summary>
		private ChartSolidFill _defaultFill;

		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="ChartGridLines"/>.
		/// </summary>
		public ChartGridLines()
			: base(null)
		{
		}

		internal ChartGridLines(IChartObject owner)
			: base(owner)
		{
		}

		#endregion
		#region GridLineType

		/// <summary>
		/// Returns the type of gridlines associated with this object; see <see cref="GridLineType"/>.
		/// </summary>
		public GridLineType GridLineType
		{
			get;
			private set;
		}
		#endregion // GridLineType

		#region Initialize
		/// <summary>
		/// Sets the grid line type that the default fill is derived from. A default fill already
		/// built is not recomputed.
		/// </summary>
		internal void Initialize(IChartObject owner, GridLineType gridLineType)
		{
			this.Initialize(owner);
			this.GridLineType = gridLineType;
		}
		#endregion

		#region FillResolved

		internal ChartFillBase FillResolved
		{
			get
			{
				if (this.Fill != null)
					return this.Fill;

				if (_defaultFill == null)
				{
					// Major lines use Dark1 with 0.15 and 0.85, and minor lines use 0.05 and 0.95,
					// so minor lines come out lighter than major ones.
					double valueAdjust = this.GridLineType == GridLineType.Major ? .15 : .05;
					double lightness = this.GridLineType == GridLineType.Major ? .85 : .95;
					_defaultFill = ChartSolidFill.Create(WorkbookThemeColorType.Dark1, null, valueAdjust, lightness);
				}

				return _defaultFill;
			}
		}
		#endregion // FillResolved
	}
}
