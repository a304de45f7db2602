/*
 * Closes a custom view block in the BIFF8 stream: Load unwinds the context stack entries that the
 * matching USERSVIEWBEGIN record pushed, and Save writes a single 16-bit flag set to true.
 */
using System;

#region Infragistics Source Cleanup Region

using Infragistics.Documents.Excel;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Infragistics Source Cleanup Region


	#endregion // Infragistics Source Cleanup Region

	#region USERSVIEWENDRecord

	internal class USERSVIEWENDRecord : Biff8RecordBase
	{
		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			CustomView customView = loadManager.ContextStack.Get<CustomView>();
			if (customView == null) { return; }

			bool changeState = Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());

			// The pops run in reverse of the pushes in USERSVIEWBEGIN, which pushed the print
			// options first (only when SavePrintOptions is set), then the display options, then
			// the view. That condition is tested again below so the stack stays balanced.
			loadManager.ContextStack.Pop(); // CustomView.DisplayOptions
			loadManager.ContextStack.Pop(); // CustomView

			if (customView.SavePrintOptions)
				loadManager.ContextStack.Pop(); // CustomView.PrintOptions
		}

		#endregion // Load

		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// Write out a flag stating that view options has been applied.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( true ) );
		}

		#endregion // Save

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.USERSVIEWEND; }
		}

		#endregion // Type
	}

	#endregion // USERSVIEWENDRecord
}
