/*
 * Reads and writes sort settings for either a table or the worksheet's filter region. Load reads a
 * record header, a flags word, a sort range, a condition count and then a parent id. If the
 * worksheet has a table with that id, the conditions go to the table's sort settings. Otherwise
 * the id's 4 bytes are stepped back over, the range becomes the filter region, and the conditions
 * go to the filter's sort settings. Both paths share LoadeHelper. Save takes a table or filter
 * settings from the context stack, and SaveHelper writes the fields in the order Load reads them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SORTDATA12"/>
	/// </summary>
	internal class SORTDATA12Record : Biff8RecordBase
	{
		#region TargetOfflineCharts.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SORTDATA12Record

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			loadManager.CurrentRecordStream.ReadFrtHeader();
			// Bit 0 is fDvSortRef, bit 1 is case sensitivity and bit 2 is the alternate method.
			// The field read by GetBits(…, 3, 5) is the list option: 0 for filter settings and 1
			// for a table, as SaveHelper writes.
			ushort sortFlags = loadManager.CurrentRecordStream.ReadUInt16();
			bool fDvSortRef = Utilities.TestBit( sortFlags, 0 );
			bool fCaseSensitive = Utilities.TestBit( sortFlags, 1 );
			bool fAltMethod = Utilities.TestBit( sortFlags, 2 );
			int idListOptions = Utilities.GetBits( sortFlags, 3, 5 );
			WorksheetRegion sortRegion = loadManager.CurrentRecordStream.ReadRFX( worksheet );
			uint cconditions = loadManager.CurrentRecordStream.ReadUInt32();
			uint idParent = loadManager.CurrentRecordStream.ReadUInt32();

			WorksheetTable table = worksheet.Tables.GetTableById( idParent );
			if ( table != null )
			{
				// When a table matches but the list option is not 1, no conditions are read.
				if ( idListOptions != 1 )
					return;

				LoadeHelper( loadManager, worksheet, table.SortSettings, table.WholeTableAddress, fCaseSensitive, fAltMethod, cconditions,
					i =>
						{
							return table.Columns[ i ];
						});

				return;
			}

			// Save writes the parent id only for tables. Without a table, these 4 bytes belong to
			// what follows, so the stream is moved back over them.
			loadManager.CurrentRecordStream.Position -= 4;

			if ( idListOptions != 0 )
				return;

			worksheet.FilterSettings.SetRegionInternal( sortRegion );
			LoadeHelper( loadManager, worksheet, worksheet.FilterSettings.SortSettings, sortRegion.Address, fCaseSensitive, fAltMethod, cconditions,
				i => new RelativeIndex( i ) );
		}

		#region LoadeHelper

		private static void LoadeHelper<T>(
			WorkbookLoadManagerExcel2003 loadManager,
			Worksheet worksheet,
			SortSettings<T> sortSettings,
			WorksheetRegionAddress address,
			bool fCaseSensitive, bool fAltMethod, uint cconditions,
			Func<int, T> getSortable) where T : class, ISortable
		{

			sortSettings.CaseSensitive = fCaseSensitive;
			// The alternate method is used when its flag is set or when the workbook culture is
			// zh-TW; otherwise the default method is used.
			sortSettings.SortMethod = fAltMethod || loadManager.Workbook.CultureResolved.Name == "zh-TW" ? SortMethod.Alternate : SortMethod.Default;

			for ( int i = 0; i < cconditions; i++ )
				loadManager.CurrentRecordStream.ReadSortCond12( worksheet, sortSettings, address, getSortable );
		} 
		#endregion //LoadeHelper

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>();
			if ( table != null )
			{
				// Tables pass their id and savingTable true, so the id is written and the list
				// option is 1. Filter settings pass 0 and savingFilterSettings true, so no id is
				// written and the list option is 0.
				SaveHelper( saveManager, table.SortSettings, table.SortAndHeadersRegion, table.Id, true, false, false, c => c.SortRegion );
				return;
			}

			Infragistics.Documents.Excel.Filtering.WorksheetFilterSettings filterSettings =
				saveManager.ContextStack.Get<Infragistics.Documents.Excel.Filtering.WorksheetFilterSettings>();

			if ( filterSettings == null )
				return;

			SaveHelper( saveManager, filterSettings.SortSettings, filterSettings.Region, 0, false, true, false, i => filterSettings.GetSortRegion( i ) );
		}

		private static void SaveHelper<T>( WorkbookSaveManagerExcel2003 saveManager, SortSettings<T> sortSettings, WorksheetRegion sortRegion, uint idParent, bool savingTable, bool savingFilterSettings, bool sortbyColumns, Func<T, WorksheetRegion> getSortRegion ) where T : class, ISortable
		{
			saveManager.CurrentRecordStream.WriteFrtHeader();
			int idListOptions = savingFilterSettings ? 0 : 1;

			bool fAltMethod = sortSettings.HasAlternateSortMethod;

			ushort sortFlags = 0x0000;
			// Bit 0, read as fDvSortRef in Load, is always written clear.
			Utilities.SetBit( ref sortFlags, false, 0 );
			Utilities.SetBit( ref sortFlags, sortSettings.CaseSensitive, 1 );
			Utilities.SetBit( ref sortFlags, fAltMethod, 2 );
			Utilities.AddBits( ref sortFlags, idListOptions, 3, 5 );

			saveManager.CurrentRecordStream.Write( sortFlags );
			saveManager.CurrentRecordStream.WriteRFX( sortRegion );
			saveManager.CurrentRecordStream.Write( ( uint )sortSettings.SortConditions.Count );

			if ( savingTable )
				saveManager.CurrentRecordStream.Write( idParent );

			// One worksheet cache, taken from the sort region's worksheet, is passed to every
			// condition written below.
			WorksheetSerializationCache cache = saveManager.GetSerializationCache( sortRegion.Worksheet );
			foreach ( KeyValuePair<T, SortCondition> condition in sortSettings.SortConditions )
			{
				saveManager.CurrentRecordStream.CapCurrentBlock();
				saveManager.CurrentRecordStream.WriteSortCond12<T>( condition.Key, condition.Value, getSortRegion( condition.Key ), savingFilterSettings, cache );
			}
		}
		
		public override BIFF8RecordType Type {
			get { return BIFF8RecordType.SORTDATA12; }
		}

		#endregion
	}
}
