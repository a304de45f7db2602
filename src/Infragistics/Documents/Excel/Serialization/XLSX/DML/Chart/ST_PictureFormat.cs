namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type PictureFormat: how a picture fills a bar or area; named as in the schema.
	/// </summary>
	internal enum ST_PictureFormat
	{
		stretch,
		stack,
		stackScale,
	}
}
