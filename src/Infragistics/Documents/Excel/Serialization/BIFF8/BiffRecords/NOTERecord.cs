/*
 * Connects a worksheet cell to the comment shape that was loaded before this record, and writes
 * that link back out on save. Load takes the worksheet from the context stack and reads the row,
 * column, option flags, the object id and the author. It then searches the load manager's
 * LoadedComments list for a text-box comment whose Cmo id matches, moves it onto the cell and
 * removes it from the list. The comment shapes therefore have to be in LoadedComments before this
 * record is read. Save writes the same fields, in the same order, for the cell on the context
 * stack.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class NOTERecord : Biff8RecordBase
	{
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			ushort row = loadManager.CurrentRecordStream.ReadUInt16( );
			// The column is read as a signed 16-bit value and is passed as is to
			// SetCellCommentInternal when a match is found.
			short column = loadManager.CurrentRecordStream.ReadInt16( );

			WorksheetRow sheetRow = sheet.Rows[ row ];

			// NoteOptionFlags are available starting with biff8
			ushort fNoteOptionFlags = loadManager.CurrentRecordStream.ReadUInt16( );
			
			// See mso spec 
			ushort noteObjIDReference = loadManager.CurrentRecordStream.ReadUInt16( );

			// The author is stored with a 16-bit length prefix, which matches the
			// LengthType.SixteenBit write in Save.
			StringElement authorString = loadManager.CurrentRecordStream.ReadFormattedString( LengthType.SixteenBit );

			// search for the corresponding textbox shape

            for (int i = 0; i < loadManager.LoadedComments.Count; i++)
            {

                // The list is searched in order, so the first text-box comment whose Cmo id equals
                // the record's object id wins.
                WorksheetCellComment comment = loadManager.LoadedComments[i];

                if (comment.Type2003 == ShapeType.TextBox && comment.Obj != null)
                {

                    if (comment.Obj.Cmo != null && comment.Obj.Cmo.Id == noteObjIDReference)
                    {
                        comment.Author = authorString.UnformattedString;
                        comment.NoteOptionFlags = fNoteOptionFlags;

                        sheetRow.SetCellCommentInternal( column, comment);
                        // Removing the match ensures a loaded comment is attached to at most one
                        // cell. If nothing matches, the record is consumed and no comment is set.
                        loadManager.LoadedComments.RemoveAt( i );
                        return;
                    }

                }

            }

		}

		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorksheetCell saveCell = saveManager.ContextStack.Get<WorksheetCell>( );

			if ( saveCell == null )
				return;

			if ( saveCell.Worksheet == null )
				return;

			if ( saveCell.Comment == null )
				return;

			// Skip comments without an object or a Cmo
			if (saveCell.Comment.Obj == null || saveCell.Comment.Obj.Cmo == null)
				return;

			saveManager.CurrentRecordStream.Write( (ushort)( saveCell.RowIndex ) );
			saveManager.CurrentRecordStream.Write( (ushort)( saveCell.ColumnIndex ) );
			saveManager.CurrentRecordStream.Write( saveCell.Comment.NoteOptionFlags );
			saveManager.CurrentRecordStream.Write( saveCell.Comment.Obj.Cmo.Id ); // See mso spec
			// After the author, one zero byte is added whenever the record's length so far is
			// even.
			saveManager.CurrentRecordStream.Write( saveCell.Comment.Author, LengthType.SixteenBit );

			// Pad the record with an additional byte
			if ( saveManager.CurrentRecordStream.Length % 2 == 0 )
				saveManager.CurrentRecordStream.Write( (byte)0 );
		}

		#endregion // Save

		#endregion // Public Methods

		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.NOTE; }
		}

		#endregion // Public Properties
	}
}
