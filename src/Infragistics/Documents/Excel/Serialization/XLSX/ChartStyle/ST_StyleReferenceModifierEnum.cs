namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	/// <summary>
	/// The values of the chart style (the chartStyle namespace of Office 2013) simple type StyleReferenceModifierEnum: the modifiers of a colour reference of a chart style; named as in the schema.
	/// </summary>
	internal enum ST_StyleReferenceModifierEnum
	{
		ignoreCSTransforms,
	}
}
