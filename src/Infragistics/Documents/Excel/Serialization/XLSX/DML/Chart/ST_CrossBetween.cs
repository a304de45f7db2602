namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The values of the Office Open XML chart (ECMA-376) simple type CrossBetween: whether a value axis crosses between the categories or at them; named as in the schema.
	/// </summary>
	internal enum ST_CrossBetween
	{
		between,
		midCat,
	}
}
