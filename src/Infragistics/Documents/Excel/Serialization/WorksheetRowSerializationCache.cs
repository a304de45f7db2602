using System;

namespace Infragistics.Documents.Excel.Serialization
{
	#region WorksheetRowSerializationCache Class

	/// <summary>
	/// What the save of a workbook works out for a row: whether it is written, whether it carries the collapse
	/// indicator of the outline group after (or before) it, and the first cell with data and the index after its
	/// last one (0 and 0 when it has no cell with data).
	/// </summary>
	internal sealed class WorksheetRowSerializationCache
	{
		#region Member Variables

		private readonly bool _hasData;
		private readonly bool _hasCollapseIndicator;
		private readonly UInt16 _firstCell;
		private readonly UInt16 _firstCellInUndefinedTail;

		#endregion // Member Variables

		#region Constructor

		public WorksheetRowSerializationCache(bool hasData, bool hasCollapseIndicator, UInt16 firstCell, UInt16 firstCellInUndefinedTail)
		{
			_hasData = hasData;
			_hasCollapseIndicator = hasCollapseIndicator;
			_firstCell = firstCell;
			_firstCellInUndefinedTail = firstCellInUndefinedTail;
		}

		#endregion // Constructor

		#region Properties

		public UInt16 FirstCell
		{
			get { return _firstCell; }
		}

		/// <summary>
		/// The column index after the row's last cell with data.
		/// </summary>
		public UInt16 FirstCellInUndefinedTail
		{
			get { return _firstCellInUndefinedTail; }
		}

		public bool HasCollapseIndicator
		{
			get { return _hasCollapseIndicator; }
		}

		/// <summary>
		/// Whether the row is written.
		/// </summary>
		public bool HasData
		{
			get { return _hasData; }
		}

		#endregion // Properties
	}

	#endregion // WorksheetRowSerializationCache Class
}
