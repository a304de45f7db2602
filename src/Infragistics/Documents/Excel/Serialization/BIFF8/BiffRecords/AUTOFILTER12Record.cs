/*
 * Reads and writes the extended autofilter record, which attaches one filter to one column of
 * either the worksheet's autofilter or a table found by id. Load reads a fixed header, finds the
 * target column, reads any condition values according to the dynamic type code, and first tries to
 * build a dynamic-values filter. If that fails, it builds a fixed values, cell color, font color
 * or icon filter chosen by the operator field. Save takes the TableColumnFilterData and Worksheet
 * from the context stack, derives both codes and a condition list from the filter's runtime type,
 * then writes the fields in the order Load reads them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Filtering;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the AUTOFILTER12 record.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>        
    internal class AUTOFILTER12Record : AUTOFILTERRecordBase
	{
		#region Methods

		#region Load
		/// <summary>
		/// Loads data from the current record.
		/// </summary>
		/// <param name="loadManager">The manager that is performing the load.</param>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
            // Without a worksheet on the context stack the record is skipped and nothing more is
            // read from it.
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (null == worksheet)
                return;

            // These reads must keep this order because each one advances the record stream. Save
            // writes the same fields in the same sequence, so changing one side means changing the
            // other.
            WorksheetRegion frtRefHeader = loadManager.CurrentRecordStream.ReadFrtRefHeader(worksheet);
            ushort iEntry = loadManager.CurrentRecordStream.ReadUInt16();
            uint reserved1 = loadManager.CurrentRecordStream.ReadUInt32();
            uint wFilterOperator = loadManager.CurrentRecordStream.ReadUInt32();
            uint cFilterType = loadManager.CurrentRecordStream.ReadUInt32();
            uint cValues = loadManager.CurrentRecordStream.ReadUInt32();
            uint cDate = loadManager.CurrentRecordStream.ReadUInt32();
            ushort flags1 = loadManager.CurrentRecordStream.ReadUInt16();
            // Bit 3 of the first flag word is the same bit Save sets when the column belongs to
            // the worksheet autofilter rather than a table.
            bool hasNew = Utilities.TestBit(flags1, 3);
            uint flags2 = loadManager.CurrentRecordStream.ReadUInt32();
            // An idList of uint.MaxValue marks a worksheet filter column; any other value is
            // looked up as a table id below.
            uint idList = loadManager.CurrentRecordStream.ReadUInt32();


            // get the column the filter is applying to
            WorksheetTableColumn iEntryColumn = null;
            IFilterable filterableColumn;
            // On the worksheet path iEntryColumn stays null and the filter is applied to a
            // WorksheetColumnFilter built from iEntry. On the table path the table column itself
            // is the filterable target.
            if (idList == uint.MaxValue)
            {
                // The region is set only when none exists yet, so the first record's reference
                // header defines the filter region and later records for other columns do not
                // overwrite it.
                if (null == worksheet.FilterSettings.Region)
                    worksheet.FilterSettings.SetRegionInternal(frtRefHeader);

                filterableColumn = new WorksheetColumnFilter(worksheet, iEntry);
            }
            else
            {
                // An unknown table id ends the load quietly, and so does an iEntry past the last
                // column. For example, a table with 3 columns and iEntry 3 fails the Count <=
                // iEntry test and returns.
                WorksheetTable colTable = worksheet.Tables.GetTableById(idList);
                if (null == colTable)
                    return;

                if (colTable.Columns.Count <= iEntry)
                    return;

                iEntryColumn = colTable.Columns[iEntry];
                filterableColumn = iEntryColumn;
            }

            // read condition values
            byte[] reserved4 = loadManager.CurrentRecordStream.ReadBytes(4 * 4);
            // The filter stays null until one of the paths below builds it; a null filter at the
            // end means nothing is attached.
            Filter filter = null;

            // see if this is a dynamic values filter first since those have specific operators
            //
            double? topValue = null, bottomValue = null;
            // The dynamic type code decides which criteria are read here and how they become
            // topValue and bottomValue. Codes 0 and 3 to 7 read nothing, which leaves any criteria
            // in the stream for the fixed values branch further down.
            switch (cFilterType)
            {
                case 0:
                    break;
                // Codes 1 and 2 match CFTAboveAverage and CFTBelowAverage in the base class. The
                // single criterion holds the average and is accepted only if vt is 4 and its
                // operator is greaterThan for code 1 or lessThan for code 2. For example, code 2
                // with a lessThan criterion of 12.5 gives topValue 12.5, while a greaterThan
                // criterion leaves topValue null.
                case 1:
                case 2:
                    Biff8RecordStream.AFDOper condition1 = null;
                    if (cValues >= 0x01)
                        condition1 = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);

                    ST_FilterOperator expectedOperator = cFilterType == 0x01 ? ST_FilterOperator.greaterThan : ST_FilterOperator.lessThan;
                    if (null != condition1 && condition1.vt == 0x04 && condition1.grbitSign == expectedOperator)
                        topValue = (double)condition1.vtValue;

                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                    break;

                case 6:
                    break;

                case 7:
                    break;

                // Codes 0x08 through 0x17 read up to two bounds. The lower bound counts only with
                // greaterThanOrEqual and becomes topValue; the upper bound counts only with
                // lessThan and becomes bottomValue. This is the same operator pair Save writes for
                // date range and date period filters.
                case 0x08:
                case 0x09:
                case 0x0A:
                case 0x0B:
                case 0x0C:
                case 0x0D:
                case 0x0E:
                case 0x0F:
                case 0x10:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                case 0x15:
                case 0x16:
                case 0x17:
                    Biff8RecordStream.AFDOper lBound = null, hBound = null;

                    if (cValues >= 0x01)
                    {
                        lBound = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);
                        if (cValues >= 0x02)
                            hBound = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);
                    }

                    if (null != lBound && lBound.vt == 0x04 && lBound.grbitSign == ST_FilterOperator.greaterThanOrEqual)
                        topValue = (double)lBound.vtValue;

                    if (null != hBound && hBound.vt == 0x04 && hBound.grbitSign == ST_FilterOperator.lessThan)
                        bottomValue = (double)hBound.vtValue;

                    break;

                // For codes 0x18 through 0x27 the criteria are read only to move the stream past
                // them. topValue and bottomValue stay null, so the filter depends on the type code
                // alone.
                case 0x18:
                case 0x19:
                case 0x1A:
                case 0x1B:
                case 0x1C:
                case 0x1D:
                case 0x1E:
                case 0x1F:
                case 0x20:
                case 0x21:
                case 0x22:
                case 0x23:
                case 0x24:
                case 0x25:
                case 0x26:
                case 0x27:
                    if (cValues >= 0x01)
                    {
                        Biff8RecordStream.AFDOper condition = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);
                        if (cValues >= 0x02)
                        {
                            Biff8RecordStream.AFDOper condition2 = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);
                        }
                    }
                    break;
            }

            // The code is cast through byte into ST_DynamicFilterType and a dynamic filter is
            // tried first. Only when this yields null is the operator field used to choose another
            // kind of filter.
            filter = DynamicValuesFilter.CreateDynamicValuesFilter(loadManager, filterableColumn, (ST_DynamicFilterType)(byte)cFilterType, topValue, bottomValue);
            if (null == filter)
            {
                switch (wFilterOperator)
                {
                    // The values path reads cValues criteria and then cDate date groups. A
                    // criterion with vt 0x0C sets IncludeBlanks; any other criterion adds its
                    // resolved value's text. For example, cValues 3 with one blank entry gives
                    // IncludeBlanks true and two display values. When both counts are zero,
                    // valuesFilter stays null and the record is ignored.
                    case 0x00000000:
                        {
                            FixedValuesFilter valuesFilter = null;
                            if (cValues != 0)
                            {
                                if (null == valuesFilter)
                                    valuesFilter = new FixedValuesFilter(filterableColumn);

                                for (int iValues = 0; iValues < cValues; iValues++)
                                {
                                    Biff8RecordStream.AFDOper value = loadManager.CurrentRecordStream.ReadAF12Criteria(worksheet);

                                    if (value.vt == 0x0c)
                                        valuesFilter.IncludeBlanks = true;
                                    else
                                    {
                                        if (null != value.ResolvedValue)
                                            valuesFilter.DisplayValues.Add(value.ResolvedValue.ToString());
                                    }
                                }
                            }

                            if (cDate != 0)
                            {
                                if (null == valuesFilter)
                                    valuesFilter = new FixedValuesFilter(filterableColumn);

                                for (int iDate = 0; iDate < cDate; iDate++)
                                {
                                    FixedDateGroup dateInfo = loadManager.CurrentRecordStream.ReadAF12DateInfo(worksheet);
                                    if (null != dateInfo)
                                        valuesFilter.DateGroups.Add(dateInfo);
                                }
                            }

                            filter = valuesFilter;
                        }
                        break;

                    // Operators 1 and 2 read a differential format block and build a cell fill
                    // filter or a font color filter from it. Save writes this block from
                    // CreateDxf.
                    case 0x00000001:
                        {
                            WorksheetCellFormatData cellColorData = loadManager.CurrentRecordStream.ReadDXFN12NoCB();
                            filter = FillFilter.CreateFillFilter(iEntryColumn, cellColorData);
                        }
                        break;

                    case 0x00000002:
                        {
                            WorksheetCellFormatData fontColorData = loadManager.CurrentRecordStream.ReadDXFN12NoCB();
                            filter = FontColorFilter.CreateFontColorFilter(iEntryColumn, fontColorData);
                        }
                        break;

                    // An icon filter is created only when an icon set was actually read; otherwise
                    // the filter stays null.
                    case 0x00000003:
                        {
                            ST_IconSetType? iconSet = null;
                            uint iconIndex;

                            loadManager.CurrentRecordStream.ReadAF12CellIcon(out iconSet, out iconIndex);

                            if (iconSet.HasValue)
                                filter = new IconFilter(iEntryColumn, iconSet.Value, iconIndex);
                        }
                        break;
                }
            }

            if (null == filter)
                return;

            // A table column receives the filter directly. A worksheet column is first initialized
            // with the filter and then registered with the worksheet's FilterSettings.
            if (null != iEntryColumn)
                iEntryColumn.Filter = filter;
            else
            {
                // this should never be null since it is the else when the table id is none(uint.MaxValue)
                WorksheetColumnFilter columnFilter = filterableColumn as WorksheetColumnFilter;
                columnFilter.InitializeFilter(filter);
                worksheet.FilterSettings.AddFilter(columnFilter);
            }
        } 
		#endregion //Load

		#region Save

		/// <summary>
		/// Saves the specified record to a stream.
		/// </summary>
		/// <param name="saveManager">The manager that is performing the saves.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            // Both context entries are required; if either is missing the record body is left
            // empty.
            TableColumnFilterData tableColumnFilterData = saveManager.ContextStack.Get<TableColumnFilterData>();
            if (null == tableColumnFilterData)
                return;

            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (null == worksheet)
                return;

            Filter filter = tableColumnFilterData.Filter;
            // The reference header uses the table's filter region for a table column and the
            // worksheet's filter region otherwise.
            WorksheetRegion refersToRange = null != tableColumnFilterData.Column ? tableColumnFilterData.Column.Table.FilterRegion : worksheet.FilterSettings.Region;
            
            // determine the filter type
            //
            uint filterType = 0x00000000;
            // The filter kind defaults to 0 (values), becomes 1 for a cell color filter, 2 for a
            // font color filter and 3 for an icon filter. It goes into the slot that Load reads as
            // wFilterOperator.
            if (filter is IColorFilter)
            {
                if (((IColorFilter)filter).IsCellColorFilter)
                    filterType = 0x00000001;
                else
                    filterType = 0x00000002;
            }

            if (filter is IconFilter)
                filterType = 0x00000003;

            // determine the operator to use and get the accumulate the conditions to use
            //
            uint filterOperator = 0x00000000;
            // The number of entries in this list is written as the value count, and for kind 0 the
            // entries are written after the header.
            List<Biff8RecordStream.AFDOper> conditions = new List<Biff8RecordStream.AFDOper>();
            if (filter is FixedValuesFilter)
            {
                FixedValuesFilter valuesFilter = (FixedValuesFilter)filter;

                // The text criteria come from AllowedTextValues on the filter data, not from the
                // filter's own display values.
                if (null != tableColumnFilterData.AllowedTextValues)
                {
                    for (int i = 0; i < tableColumnFilterData.AllowedTextValues.Count; i++)
                        conditions.Add(new Biff8RecordStream.AFDOper(tableColumnFilterData.AllowedTextValues[i]));
                }

                // just add the criteria for blanks - doesn't have a specific flag for this only existing condititions/
                if (valuesFilter.IncludeBlanks)
                {
                    // Blanks are stored as an extra criterion with vt 0x0C, which Load turns back
                    // into IncludeBlanks.
                    Biff8RecordStream.AFDOper blanksCriteria = new Biff8RecordStream.AFDOper();
                    blanksCriteria.vt = 0x0c;
                    conditions.Add(blanksCriteria);
                }

            }
            else if (filter is DynamicValuesFilter)
            {
                // Type2003 is written into the slot Load reads as cFilterType, which lets Load
                // rebuild the dynamic filter from it.
                filterOperator = (uint)((DynamicValuesFilter)filter).Type2003;

                if (filter is AverageFilter)
                {
                    // The average is written as one criterion, greaterThan for above average and
                    // lessThan otherwise, which matches the check Load makes for codes 1 and 2.
                    ST_FilterOperator averageOperator = ((AverageFilter)filter).Type == AverageFilterType.AboveAverage ? ST_FilterOperator.greaterThan : ST_FilterOperator.lessThan;
                    conditions.Add(new Biff8RecordStream.AFDOper(((AverageFilter)filter).Average, averageOperator));
                }
                else if (filter is DatePeriodFilter)
                {
                    // Date period filters always write the two fixed constants from the base class
                    // as a greaterThanOrEqual and lessThan pair.
                    conditions.Add(new Biff8RecordStream.AFDOper(DatePeriodFilterCondition1Value, ST_FilterOperator.greaterThanOrEqual));
                    conditions.Add(new Biff8RecordStream.AFDOper(DatePeriodFilterCondition2Value, ST_FilterOperator.lessThan));
                }
                else if (filter is DateRangeFilter)
                {
                    // convert the local datetimes to the excel dates.
                    double? lBound = ExcelCalcValue.DateTimeToExcelDate(saveManager.Workbook, ((DateRangeFilter)filter).Start);
                    double? hBound = ExcelCalcValue.DateTimeToExcelDate(saveManager.Workbook, ((DateRangeFilter)filter).End);

                    // If either date cannot be converted, no bounds are written and the record
                    // carries only the type code with zero conditions.
                    if (null != lBound && null != hBound)
                    {
                        conditions.Add(new Biff8RecordStream.AFDOper(lBound.Value, ST_FilterOperator.greaterThanOrEqual));
                        conditions.Add(new Biff8RecordStream.AFDOper(hBound.Value, ST_FilterOperator.lessThan));
                    }
                }
            }

            // determine the fixed dates to include in the list
            IList<FixedDateGroup> selectedDates;
            // Only fixed values filters carry date groups; every other filter writes a date count
            // of 0.
            if (filter is FixedValuesFilter)
                selectedDates = ((FixedValuesFilter)filter).DateGroups;
            else
                selectedDates = new FixedDateGroup[0];

            // get the table id
            bool isWorksheetFilterColumn = null == tableColumnFilterData.Column;
            // uint.MaxValue marks a worksheet filter column, the same value Load tests for.
            uint idList = uint.MaxValue;
            if (!isWorksheetFilterColumn)
                idList = tableColumnFilterData.Column.Table.Id;

            // write the parts of the record
            //
            saveManager.CurrentRecordStream.WriteFrtRefHeader(refersToRange);
            // A worksheet column writes the position stored in the filter data; a table column
            // writes its index within the table. Both are narrowed to ushort.
            saveManager.CurrentRecordStream.Write( isWorksheetFilterColumn ? ( ushort)tableColumnFilterData.Index.Index : ( ushort)tableColumnFilterData.Column.Index );
            saveManager.CurrentRecordStream.Write( ( uint )0x00000000 ); // reserved

            // The filter kind is written before the operator, in the order Load reads
            // wFilterOperator and then cFilterType.
            saveManager.CurrentRecordStream.Write( filterType );
            saveManager.CurrentRecordStream.Write( filterOperator );
            saveManager.CurrentRecordStream.Write( ( uint )conditions.Count );
            saveManager.CurrentRecordStream.Write( ( uint )selectedDates.Count );

            // Bit 3 is set for worksheet filter columns, the same bit Load reads into hasNew.
            ushort grbit = 0x00;
            Utilities.SetBit(ref grbit, isWorksheetFilterColumn, 3);
            saveManager.CurrentRecordStream.Write( grbit );

            saveManager.CurrentRecordStream.Write( ( uint )0x00000000 ); // reserved
            saveManager.CurrentRecordStream.Write( idList ); 
            // These 16 zero bytes fill the reserved block that Load reads and skips.
            saveManager.CurrentRecordStream.Write( new byte[ 4 * 4 ] ); // reserved

            // write any conditions
            switch (filterType)
            {
                // Only the values kind writes list data: all criteria first, then all date groups,
                // each after CapCurrentBlock, matching the order Load reads them.
                case 0x00000000:
                    for (int i = 0; i < conditions.Count; i++)
                    {
                        saveManager.CurrentRecordStream.CapCurrentBlock();
                        saveManager.CurrentRecordStream.WriteAF12Criteria(refersToRange, conditions[i]);
                    }

                    for (int i = 0; i < selectedDates.Count; i++)
                    {
                        saveManager.CurrentRecordStream.CapCurrentBlock();
                        saveManager.CurrentRecordStream.WriteAF12DateInfo(refersToRange, selectedDates[i]);
                    }

                    break;

                // Both color kinds write a differential format built from the filter, which Load
                // reads back with ReadDXFN12NoCB.
                case 0x00000001:
                case 0x00000002:
                    WorksheetCellFormatData dxf = saveManager.CreateDxf(((IColorFilter)filter));
                    saveManager.CurrentRecordStream.WriteDXFN12NoCB(dxf);
                    break;

                // iconfilter
                case 0x00000003:
                    // A missing icon index is written as 0 through GetValueOrDefault.
                    saveManager.CurrentRecordStream.WriteAF12CellIcon(((IconFilter)filter).IconSetInternal, ((IconFilter)filter).IconIndexInternal.GetValueOrDefault());
                    break;
            }
		} 
		#endregion //Save

		#endregion //Methods

		#region Properties

		#region Public Properties


		#region Type

		/// <summary>
		/// Returns the id of the current record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.AUTOFILTER12;
			}
		}

		#endregion //Type
		#endregion //Public Properties
		#endregion //Properties
	}
}
