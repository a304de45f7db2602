/*
 * Four sort methods, valued 0 to 3 in declaration order.
 */
namespace Infragistics.Documents.Excel
{
	public enum SortMethod
	{
		Default,
		Alternate,
		PinYin,
		Stroke,
	}
}
