namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's SpecialRowSeparator setting.
	/// </summary>
	[System.Flags]
	public enum SpecialRowSeparator
	{
		None = 0,
		RowSpecificSeparator = 1,
		TemplateAddRow = 2,
		FilterRow = 4,
		EmptyRows = 8,
		FixedRows = 16,
		Default = 32
	}
}
