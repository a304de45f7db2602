namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The display options a custom view keeps for a chartsheet.
	/// </summary>
	public class CustomViewChartDisplayOptions : ChartsheetDisplayOptions
	{
		internal readonly CustomView Owner;

		internal CustomViewChartDisplayOptions( Chartsheet chartsheet, CustomView owner )
			: base( chartsheet )
		{
			this.Owner = owner;
		}

		internal override DisplayOptionsBase CreateInstance()
		{
			return new CustomViewChartDisplayOptions( (Chartsheet)this.Sheet, this.Owner );
		}

		internal override bool IsSheetOptions
		{
			get { return false; }
		}
	}
}
