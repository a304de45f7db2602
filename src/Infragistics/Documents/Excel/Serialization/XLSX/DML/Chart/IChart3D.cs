namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// A chart-type element drawn in three dimensions (area3DChart, bar3DChart, line3DChart, pie3DChart,
	/// surface3DChart).
	/// </summary>
	internal interface IChart3D : IChart
	{
	}
}
