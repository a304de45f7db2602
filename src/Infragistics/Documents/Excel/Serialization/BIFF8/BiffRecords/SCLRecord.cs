/*
 * Converts a worksheet's zoom between a numerator/denominator pair of 16-bit values and a
 * whole-number percentage. The percentage is stored in whichever of three magnification properties
 * matches DisplayOptions.View. Because Load and Save branch on the view at call time, the view
 * must already be set for the value to go to the right property. Any view other than Normal or
 * PageBreakPreview uses the page layout magnification.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SCL"/>
	/// </summary>
	internal class SCLRecord : Biff8RecordBase
	{
		#region TargetOfflineCharts.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SCLRecord

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			ushort num = loadManager.CurrentRecordStream.ReadUInt16();
			ushort den = loadManager.CurrentRecordStream.ReadUInt16();

			// The ratio is turned into a percent and truncated: 3/4 gives 75, and 2/3 gives 66.
			int magnification = ( int )( num / ( double )den * 100 );
			// The result is passed through Utilities.EnsureMagnificationIsValid before it is
			// stored.
			Utilities.EnsureMagnificationIsValid( ref magnification );

			if (worksheet.DisplayOptions.View == WorksheetView.Normal )
				worksheet.DisplayOptions.MagnificationInNormalView = magnification;
			else
				if (worksheet.DisplayOptions.View == WorksheetView.PageBreakPreview )
					worksheet.DisplayOptions.MagnificationInPageBreakView = magnification;
				else
					worksheet.DisplayOptions.MagnificationInPageLayoutView = magnification;

		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			int magnification;
			if ( worksheet.DisplayOptions.View == WorksheetView.Normal )
				magnification = worksheet.DisplayOptions.MagnificationInNormalView;
			else if ( worksheet.DisplayOptions.View == WorksheetView.PageBreakPreview )
				magnification = worksheet.DisplayOptions.MagnificationInPageBreakView;
			else
				magnification = worksheet.DisplayOptions.MagnificationInPageLayoutView;

			// The fraction starts as percent over 100, e.g. 75/100, and Utilities.ReduceFraction
			// is applied to it. Load divides num by den, so any equal ratio reads back as the same
			// percentage.
			int num = magnification;
			int den = 100;

			Utilities.ReduceFraction(ref num, ref den);

			saveManager.CurrentRecordStream.Write((ushort)num);
			saveManager.CurrentRecordStream.Write((ushort)den);
		}

		public override BIFF8RecordType Type {
			get {
				return BIFF8RecordType.SCL;
			}
		}

		#endregion
	}
}
