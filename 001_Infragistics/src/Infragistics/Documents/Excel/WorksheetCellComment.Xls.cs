namespace Infragistics.Documents.Excel
{
	public partial class WorksheetCellComment
	{
		/// <summary>
		/// The flags of the comment's NOTE record as read ([MS-XLS] NoteSh: fShow, fRwHidden, fColHidden), written back
		/// by a save.
		/// </summary>
		internal ushort NoteOptionFlags { get; set; }
	}
}
