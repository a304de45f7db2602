namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowAddNew setting.
	/// </summary>
	public enum AllowAddNew
	{
		Default,
		FixedAddRowOnTop,
		FixedAddRowOnBottom,
		No,
		TabRepeat,
		TemplateOnTopWithTabRepeat,
		Yes,
		TemplateOnTop,
		TemplateOnBottom
	}
}
