namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The kinds of formatting a caller of the cell text keeps out of the text (<see cref="GetCellTextParameters"/>).
	/// </summary>
	internal enum PreventTextFormattingTypes
	{
	}
}
