namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Class that represent the Trendline's line.
	/// </summary>
	public class TrendlineLine : ChartLine
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendlineLine"/> class.
		/// </summary>
		public TrendlineLine()
		{ }

		#endregion Constructor

		#region Methods

		#region GetResolvedFill

		/// <summary>
		/// An explicit fill wins; otherwise a contrasting fill is chosen from the series index.
		/// </summary>
		internal ChartFillBase GetResolvedFill( int seriesIndex )
		{
			if (this.Fill != null)
				return this.Fill;

			return Utilities.GetContrastingFill( this, seriesIndex );
		}

		#endregion GetResolvedFill

		#endregion Methods
	}
}
