using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	#region WorksheetSerializationCache Class

	/// <summary>
	/// What the save of a workbook works out for a worksheet before it is written: the extent of the rows and columns
	/// written (first index and the index after the last, 0 to 0 when there are none), the deepest outline levels,
	/// the number of blocks of up to 32 rows with data, the comments saved as shapes, and the differential formats of
	/// the colour sort conditions of the worksheet and of its filter.
	/// </summary>
	internal sealed class WorksheetSerializationCache : SheetSerializationCache
	{
		#region Member Variables

		private readonly int _firstColumn;
		private readonly int _firstColumnInUndefinedTail;
		private readonly int _firstRow;
		private readonly int _firstRowInUndefinedTail;
		private readonly byte _maxColumnOutlineLevel;
		private readonly byte _maxRowOutlineLevel;
		private readonly int _rowBlockCount;

		private readonly List<WorksheetCellComment> _commentShapes = new List<WorksheetCellComment>();
		private readonly Dictionary<short, uint> _worksheetFilterSortConditionDxfIds = new Dictionary<short, uint>();
		private readonly Dictionary<int, uint> _worksheetSortConditionDxfIds = new Dictionary<int, uint>();

		#endregion // Member Variables

		#region Constructor

		public WorksheetSerializationCache(
			UInt16 firstColumn,
			UInt16 firstColumnInUndefinedTail,
			UInt32 firstRow,
			UInt32 firstRowInUndefinedTail,
			byte maxColumnOutlineLevel,
			byte maxRowOutlineLevel,
			int rowBlockCount)
		{
			_firstColumn = firstColumn;
			_firstColumnInUndefinedTail = firstColumnInUndefinedTail;
			_firstRow = (int)firstRow;
			_firstRowInUndefinedTail = (int)firstRowInUndefinedTail;
			_maxColumnOutlineLevel = maxColumnOutlineLevel;
			_maxRowOutlineLevel = maxRowOutlineLevel;
			_rowBlockCount = rowBlockCount;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The comments of the worksheet's cells, saved as shapes after the worksheet's own shapes.
		/// </summary>
		public List<WorksheetCellComment> CommentShapes
		{
			get { return _commentShapes; }
		}

		public int FirstColumn
		{
			get { return _firstColumn; }
		}

		/// <summary>
		/// The index after the last column written.
		/// </summary>
		public int FirstColumnInUndefinedTail
		{
			get { return _firstColumnInUndefinedTail; }
		}

		public int FirstRow
		{
			get { return _firstRow; }
		}

		/// <summary>
		/// The index after the last row written.
		/// </summary>
		public int FirstRowInUndefinedTail
		{
			get { return _firstRowInUndefinedTail; }
		}

		public byte MaxColumnOutlineLevel
		{
			get { return _maxColumnOutlineLevel; }
		}

		public byte MaxRowOutlineLevel
		{
			get { return _maxRowOutlineLevel; }
		}

		/// <summary>
		/// The number of blocks of up to 32 rows with data (the DBCELL blocks of a BIFF8 worksheet).
		/// </summary>
		public int RowBlockCount
		{
			get { return _rowBlockCount; }
		}

		/// <summary>
		/// The dxf ids of the colour sort conditions of the worksheet's filter, by column index in the filter region.
		/// </summary>
		public Dictionary<short, uint> WorksheetFilterSortConditionDxfIds
		{
			get { return _worksheetFilterSortConditionDxfIds; }
		}

		/// <summary>
		/// The dxf ids of the colour sort conditions of the worksheet's sort settings, by index in the sort region.
		/// </summary>
		public Dictionary<int, uint> WorksheetSortConditionDxfIds
		{
			get { return _worksheetSortConditionDxfIds; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The dxf id of the colour sort condition of the filter's column, or null when the condition has none.
		/// </summary>
		public uint? GetWorksheetFilterSortConditionDxfIds(short index)
		{
			uint dxfId;
			if (_worksheetFilterSortConditionDxfIds.TryGetValue(index, out dxfId))
				return dxfId;

			return null;
		}

		/// <summary>
		/// The dxf id of the colour sort condition at the index, or null when the condition has none.
		/// </summary>
		public uint? GetWorksheetSortConditionDxfIds(int index)
		{
			uint dxfId;
			if (_worksheetSortConditionDxfIds.TryGetValue(index, out dxfId))
				return dxfId;

			return null;
		}

		#endregion // Methods
	}

	#endregion // WorksheetSerializationCache Class
}
