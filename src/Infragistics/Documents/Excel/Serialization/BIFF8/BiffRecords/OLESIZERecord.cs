/*
 * Reads the workbook's OleSize range from two row numbers and two column bytes, after skipping a
 * reserved 16-bit field. Save writes nothing, so this range is not written back by this handler.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class OLESIZERecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// The workbook comes from the context stack rather than from loadManager.Workbook.
			Workbook workbook = loadManager.ContextStack.Get<Workbook>( );
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			byte[ ] data = new byte[ 0 ];
			int dataIndex = 0;
			
			// Reserved
			stream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort rwFirst		= stream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort rwLast		= stream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			byte colFirst		= stream.ReadByteFromBuffer( ref data, ref dataIndex );
			byte colLast		= stream.ReadByteFromBuffer( ref data, ref dataIndex );

			// A range with first row 0 and last row 0x3FFF is widened to ushort.MaxValue. Any
			// other last row is kept as read.
			if ( rwFirst == 0 && rwLast == 0x3FFF )
				rwLast = ushort.MaxValue;


			workbook.OleSize = new WorksheetRegionAddress( rwFirst, rwLast, colFirst, colLast );
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// The method is empty, so the record carries no data from this handler.
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			
		}

		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OLESIZE; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
