/*
 * Carries the vertical centering print setting as a 16-bit value into or out of the PrintOptions
 * found on the context stack, and does nothing when no PrintOptions is present.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region VCENTERRecord

	internal class VCENTERRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			PrintOptions po = loadManager.ContextStack.Get<PrintOptions>();
			if ( po == null ) { return; }
			
			// Get a reference to the current stream
			//
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			// CenterVertically
			//
			po.CenterVertically = Convert.ToBoolean( stream.ReadUInt16() );
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			PrintOptions po = saveManager.ContextStack.Get<PrintOptions>();
			if ( po == null ) { return; }

			// Convert.ToUInt16 maps true to 1 and false to 0. On load, Convert.ToBoolean treats
			// any nonzero value as true, so a stored 2 also reads as centered.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( po.CenterVertically ) );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.VCENTER; }
		}

		#endregion // Type
	}

	#endregion // VCENTERRecord
}
