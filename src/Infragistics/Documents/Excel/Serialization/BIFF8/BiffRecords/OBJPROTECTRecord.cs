/*
 * Maps a worksheet's AllowEditObjects protection flag to and from a single 16-bit value. Both
 * directions do nothing unless a Worksheet is on the context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class OBJPROTECTRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			// Only the value 1 disallows editing; 0 or any other value leaves AllowEditObjects
			// true.
			sheet.Protection.AllowEditObjects = loadManager.CurrentRecordStream.ReadUInt16( ) != 1;
		}
		
		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;
			
			// Convert.ToUInt16 turns true into 1, so a sheet that forbids editing writes 1, which
			// Load reads back as false.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( !sheet.Protection.AllowEditObjects ) );
		}

		#endregion // Save
		
		#endregion // Public Methods
		#endregion // Methods
		
		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OBJPROTECT; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
