/*
 * One value, None, which is 0 and so any unset field's value.
 */
namespace Infragistics.Documents.Excel
{
	public enum PositioningOptions
	{
		None,
	}
}
