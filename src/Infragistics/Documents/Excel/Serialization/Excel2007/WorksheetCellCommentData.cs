/*
 * Immutable record that pairs a cell comment with an author id and the row and column of its cell;
 * every value is fixed at construction and exposed read-only.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using Infragistics.Documents.Excel.Serialization.Excel2007;

    class WorksheetCellCommentData
    {
        private uint authorId;
        private short columnIndex;
        private WorksheetCellComment comment;
        private int rowIndex;

        /// <summary>
        /// The column index is taken as a short while the row is an int, so callers must narrow the
        /// column index before constructing.
        /// </summary>
        public WorksheetCellCommentData(WorksheetCellComment comment, uint authorId, int rowIndex, short columnIndex)
        {
            this.authorId = authorId;
            this.columnIndex = columnIndex;
            this.comment = comment;
            this.rowIndex = rowIndex;
        }

        public uint AuthorId
        {
            get { return this.authorId; }
        }

        public short ColumnIndex
        {
            get { return this.columnIndex; }
        }

        public WorksheetCellComment Comment
        {
            get { return this.comment; }
        }

        public int RowIndex
        {
            get { return this.rowIndex;}
        }
    }
}
