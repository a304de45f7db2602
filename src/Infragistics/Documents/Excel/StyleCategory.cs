/*
 * Two public choices, numbered from zero; Custom is the default value.
 */
namespace Infragistics.Documents.Excel
{
	public enum StyleCategory
	{
		Custom,
		BuiltIn,
	}
}
