namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The shape of the bars of a 3-D bar or column chart.
	/// </summary>
	public enum BarShape
	{
		Box,
		PyramidToPoint,
		PyramidToMax,
		Cylinder,
		ConeToPoint,
		ConeToMax,
	}
}
