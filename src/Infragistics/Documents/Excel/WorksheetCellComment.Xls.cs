namespace Infragistics.Documents.Excel
{
	public partial class WorksheetCellComment
	{
		private ushort noteOptionFlags;

		/// <summary>
		/// The flags of the comment's NOTE record ([MS-XLS] NoteSh: fShow 0x0002, fRwHidden, fColHidden): those read,
		/// written back by a save, with fShow standing for whether the comment is shown all the time.
		/// </summary>
		internal ushort NoteOptionFlags
		{
			get { return (ushort)( ( this.noteOptionFlags & ~0x0002 ) | ( this.Visible ? 0x0002 : 0 ) ); }
			set
			{
				this.noteOptionFlags = value;
				this.Visible = ( value & 0x0002 ) != 0;
			}
		}

		/// <summary>
		/// A comment is a text box in an .xls drawing.
		/// </summary>
		internal override ShapeType? Type2003
		{
			get { return ShapeType.TextBox; }
		}
	}
}
