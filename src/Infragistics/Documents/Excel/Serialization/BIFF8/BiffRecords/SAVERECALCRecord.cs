/*
 * Carries the workbook's RecalculateBeforeSave flag as a single 16-bit value, read in Load and
 * written in Save.
 */
using System;
using CommonOffline = Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SAVERECALC"/>
	/// </summary>
	internal class SAVERECALCRecord : Biff8RecordBase
	{
		#region TargetOfflineCharts.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SAVERECALCRecord

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Convert.ToBoolean treats any nonzero value as true, so 2 loads as true just like 1.
			loadManager.Workbook.RecalculateBeforeSave = Convert.ToBoolean( loadManager.CurrentRecordStream.ReadUInt16() );
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Convert.ToUInt16 on a bool writes 1 for true and 0 for false.
			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( saveManager.Workbook.RecalculateBeforeSave ) );
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.SAVERECALC;
			}
		}

		#endregion
	}
}
