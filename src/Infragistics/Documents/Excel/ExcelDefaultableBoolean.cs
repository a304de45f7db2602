/*
 * A three-valued setting: Default, True or False.
 */
namespace Infragistics.Documents.Excel
{
	public enum ExcelDefaultableBoolean
	{
		Default,
		True,
		False,
	}
}
