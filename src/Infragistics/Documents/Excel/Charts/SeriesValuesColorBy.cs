namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// What the colours of a region map series are taken from.
	/// </summary>
	public enum SeriesValuesColorBy
	{
		NumericalValue,
		SecondaryCategory,
	}
}
