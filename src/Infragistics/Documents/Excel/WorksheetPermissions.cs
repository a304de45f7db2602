/*
 * Bit flags for worksheet permissions, combined with bitwise OR; one bit per member.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum WorksheetPermissions
	{
		FormatCells = 0x1,
		/// <summary>
		/// Zero sets no permission bit.
		/// </summary>
		None = 0,
		EditObjects = 0x2,
		EditScenarios = 0x4,
		InsertRows = 0x8,
		DeleteRows = 0x10,
		FormatColumns = 0x20,
		InsertColumns = 0x40,
		DeleteColumns = 0x80,
		FormatRows = 0x100,
	}
}
