namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The scale of a value axis.
	/// </summary>
	public enum ScaleType
	{
		Linear,
		Logarithmic,
	}
}
