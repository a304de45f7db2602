namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Indicates the source of the request to display the row edit template.
	/// </summary>
	public enum TemplateDisplaySource
	{
		OnRowDoubleClick
	}
}
