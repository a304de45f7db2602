using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Where a row or column of a worksheet lies: its index, the offset of its leading edge from the first row or
	/// column, and its extent (rows in twips, columns in 1/256 of the default character width).
	/// </summary>
	internal struct WorksheetItemPosition
	{
		private readonly int _index;
		private readonly long _offset;
		private readonly int _extent;

		internal WorksheetItemPosition( int index, long offset, int extent )
		{
			_index = index;
			_offset = offset;
			_extent = extent;
		}

		internal int Extent
		{
			get { return _extent; }
		}

		internal int Index
		{
			get { return _index; }
		}

		internal long Offset
		{
			get { return _offset; }
		}
	}
}
