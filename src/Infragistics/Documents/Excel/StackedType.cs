namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Whether a chart type stacks its series.
	/// </summary>
	internal enum StackedType
	{
		NotApplicable,
		Normal,
		Stacked,
		Stacked100,
	}
}
