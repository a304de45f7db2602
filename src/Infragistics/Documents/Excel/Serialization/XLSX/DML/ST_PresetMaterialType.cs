namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The values of the simple type PresetMaterialType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PresetMaterialType
	{
		legacyMatte,
		legacyPlastic,
		legacyMetal,
		legacyWireframe,
		matte,
		plastic,
		metal,
		warmMatte,
		translucentPowder,
		powder,
		dkEdge,
		softEdge,
		clear,
		flat,
		softmetal,
	}
}
