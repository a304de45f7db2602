using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The column blocks of a range of columns, through which the worksheet reads the column objects of the range, and
	// the kind of the items the shift of whole columns moves.
	public partial class WorksheetColumnCollection
	{
		/// <summary>
		/// The items are columns (a horizontal shift of whole columns moves them).
		/// </summary>
		internal override bool AreItemsColumns
		{
			get { return true; }
		}

		/// <summary>
		/// The worksheet's column blocks that cover columns startIndex to endIndex, in column order, each cut to the
		/// range; their ColumnInternalIfCreated gives the columns of this collection.
		/// </summary>
		internal IEnumerable<WorksheetColumnBlock> GetBlocksForRange( short startIndex, short endIndex )
		{
			List<WorksheetColumnBlock> blocks = new List<WorksheetColumnBlock>();

			foreach ( WorksheetColumnBlock block in this.Worksheet.ColumnBlocks )
			{
				if ( block.LastColumnIndex < startIndex )
					continue;

				if ( endIndex < block.FirstColumnIndex )
					break;

				short first = block.FirstColumnIndex < startIndex ? startIndex : block.FirstColumnIndex;
				short last = endIndex < block.LastColumnIndex ? endIndex : block.LastColumnIndex;
				blocks.Add( new WorksheetColumnBlock( this, first, last, block ) );
			}

			return blocks;
		}
	}
}
