/*
 * One paper size, Letter, which is 0 and so the default value.
 */
namespace Infragistics.Documents.Excel
{
	public enum PaperSize
	{
		Letter,
	}
}
