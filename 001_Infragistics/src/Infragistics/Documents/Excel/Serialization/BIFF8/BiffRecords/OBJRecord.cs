using System;

using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Handles the object record. Load builds an Obj from its sub-records; Save writes nothing.
	/// </summary>
	internal class OBJRecord : Biff8RecordBase
	{
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Go through all the sub-record structures, this is handled by LoadObj
			Obj obj = new Obj( );
			// LoadObj consumes the sub-records and is responsible for keeping the result it
			// produces.
			ObjExtensionMethods.LoadObj( obj, loadManager );
		}

		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
		}

		#endregion // Save
		
		#endregion // Public Methods

		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.OBJ; }
		}

		#endregion // Public Properties
	}
}
