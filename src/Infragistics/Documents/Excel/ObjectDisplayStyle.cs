/*
 * Three ways to show objects: all, as placeholders, or hidden.
 */
namespace Infragistics.Documents.Excel
{
	public enum ObjectDisplayStyle
	{
		ShowAll,
		ShowPlaceholders,
		HideAll,
	}
}
