/*
 * Declares a public two-member enum, Chart and SML, with default values zero and one.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	public enum ElementNamespaceContext
	{
		Chart,
		SML,
	}
}
