namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	/// <summary>
	/// The values of the chart style (the chartStyle namespace of Office 2013) simple type StyleEntryModifierEnum: the modifiers of an entry of a chart style; named as in the schema.
	/// </summary>
	internal enum ST_StyleEntryModifierEnum
	{
		allowNoFillOverride,
		allowNoLineOverride,
	}
}
