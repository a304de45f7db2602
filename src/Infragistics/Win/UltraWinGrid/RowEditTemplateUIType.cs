namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's RowEditTemplateUIType setting.
	/// </summary>
	[System.Flags]
	public enum RowEditTemplateUIType
	{
		Default = 1,
		None = 0,
		OnDoubleClickRow = 2,
		OnEnterEditMode = 4,
		RowSelectorImage = 8,
		/// <summary>The template shows one row at a time: it is closed when another row becomes active.</summary>
		SingleRow = 16
	}
}
