using System;

using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Handles the object record of the shape on the context stack (the shape whose drawing record comes before it):
	/// Load builds an Obj from its sub-records and gives it the shape; Save writes the shape's Obj.
	/// </summary>
	internal class OBJRecord : Biff8RecordBase
	{
		#region Public Methods

		#region Load
		
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Go through all the sub-record structures, this is handled by LoadObj
			Obj obj = new Obj( );
			ObjExtensionMethods.LoadObj( obj, loadManager );

			WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>( );
			if ( shape != null )
				shape.Obj = obj;
		}

		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorksheetShape shape = saveManager.ContextStack.Get<WorksheetShape>( );
			if ( shape != null && shape.Obj != null )
				shape.Obj.Save( saveManager );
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
