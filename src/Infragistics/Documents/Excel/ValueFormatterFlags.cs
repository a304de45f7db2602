/*
 * An enumeration of value formatter options with a single value.
 */
namespace Infragistics.Documents.Excel
{
	public enum ValueFormatterFlags
	{
		/// <summary>
		/// None is 0, the enumeration's default value.
		/// </summary>
		None,
	}
}
