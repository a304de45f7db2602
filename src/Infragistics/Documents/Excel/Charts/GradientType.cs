namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The type of a gradient fill.
	/// </summary>
	public enum GradientType
	{
		Linear,
		Rectangular,
		Radial,
		Path,
	}
}
