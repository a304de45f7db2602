/*
 * Maps a worksheet's PrintGridlines option to and from a 16-bit value. Both directions do nothing
 * unless a Worksheet is on the context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PRINTGRIDLINESRecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			// Convert.ToBoolean treats any nonzero value as true, so 1, 2 or 0xFFFF all turn
			// gridline printing on.
			sheet.PrintOptions.PrintGridlines = Convert.ToBoolean( loadManager.CurrentRecordStream.ReadUInt16( ) );
		}
		
		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>( );
			if ( null == sheet )
				return;

			// true is written as 1 and false as 0.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( sheet.PrintOptions.PrintGridlines ) );
		}

		#endregion // Save
		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PRINTGRIDLINES; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
