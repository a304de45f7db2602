/*
 * Three orientation choices; Default is first, so it has the value zero.
 */
namespace Infragistics.Documents.Excel
{
	public enum Orientation
	{
		Default,
		Portrait,
		Landscape,
	}
}
