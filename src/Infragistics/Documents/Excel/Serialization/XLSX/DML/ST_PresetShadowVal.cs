namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The values of the simple type PresetShadowVal of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PresetShadowVal
	{
		shdw1,
		shdw2,
		shdw3,
		shdw4,
		shdw5,
		shdw6,
		shdw7,
		shdw8,
		shdw9,
		shdw10,
		shdw11,
		shdw12,
		shdw13,
		shdw14,
		shdw15,
		shdw16,
		shdw17,
		shdw18,
		shdw19,
		shdw20,
	}
}
