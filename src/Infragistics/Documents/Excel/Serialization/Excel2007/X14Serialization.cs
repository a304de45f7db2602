/*
 * An enumeration of three values, None, Both and X14Only, defaulting to None.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	public enum X14Serialization
	{
		None,
		Both,
		X14Only,
	}
}
