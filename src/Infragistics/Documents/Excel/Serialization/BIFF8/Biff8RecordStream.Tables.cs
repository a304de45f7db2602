using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	// The structures of the table and sort records ([MS-XLS] Feature11, List12, SortData): the ranges (RFX), the
	// table with its fields (TableFeatureType, Feat11FieldDataItem), the table's formats, style and name (the List12
	// blocks) and the sort conditions (SortCond12).
	internal partial class Biff8RecordStream
	{
		#region RFX, FrtHeaderU

		/// <summary>
		/// Reads a range as its first and last rows and first and last columns, 4 bytes each ([MS-XLS] RFX).
		/// </summary>
		public WorksheetRegion ReadRFX( Worksheet worksheet )
		{
			int firstRow = this.ReadInt32();
			int lastRow = this.ReadInt32();
			int firstColumn = this.ReadInt32();
			int lastColumn = this.ReadInt32();
			return worksheet.GetCachedRegion( firstRow, firstColumn, lastRow, lastColumn );
		}

		/// <summary>
		/// Writes a range as an RFX ([MS-XLS]); no range writes zeros.
		/// </summary>
		public void WriteRFX( WorksheetRegion region )
		{
			if ( region == null )
			{
				this.Write( new byte[ 16 ] );
				return;
			}

			this.Write( region.FirstRow );
			this.Write( region.LastRow );
			this.Write( region.FirstColumn );
			this.Write( region.LastColumn );
		}

		/// <summary>
		/// Reads the header of a feature record ([MS-XLS] FrtRefHeaderU): its type, flags and the range of the feature.
		/// </summary>
		public WorksheetRegion ReadFrtHeaderU( Worksheet worksheet )
		{
			return this.ReadFrtRefHeader( worksheet );
		}

		public void WriteFrtHeaderU( WorksheetRegion region )
		{
			this.WriteFrtRefHeader( region );
		}

		#endregion // RFX, FrtHeaderU

		#region TableFeatureType

		/// <summary>
		/// Reads a table ([MS-XLS] TableFeatureType) over the region: its source, id, header and totals rows, flags, name
		/// and fields. Null for a table that is not on cells of the sheet alone (a list of a server or an XML map).
		/// </summary>
		public WorksheetTable ReadTableFeatureType( Worksheet worksheet, WorksheetRegion region )
		{
			uint sourceType = this.ReadUInt32();
			uint id = this.ReadUInt32();
			uint headerRowCount = this.ReadUInt32();
			uint totalsRowCount = this.ReadUInt32();
			this.ReadUInt32(); // idFieldNext
			this.ReadUInt32(); // cbFSData
			this.ReadUInt32(); // rupBuild, unused1
			uint flags = this.ReadUInt32();
			this.ReadBytes( 32 ); // lPosStmCache, cbStmCache, cchStmCache, lem, rgbHashParam
			string name = this.ReadXLUnicodeString();
			int fieldCount = this.ReadUInt16();

			if ( sourceType == 1 || region == null )
				return null;

			if ( Utilities.TestBit( flags, 14 ) )
				this.ReadXLUnicodeString(); // cSPName

			if ( Utilities.TestBit( flags, 20 ) )
				this.ReadXLUnicodeString(); // entryId

			WorksheetTable table = new WorksheetTable( name, id, region.FirstRow, region.LastRow, (short)region.FirstColumn, (short)region.LastColumn );
			table.IsHeaderRowVisible = headerRowCount == 1;
			table.IsTotalsRowVisible = totalsRowCount == 1;
			table.IsInsertRowVisible = Utilities.TestBit( flags, 3 );
			table.WereCellsShiftedToShowInsertRow = Utilities.TestBit( flags, 4 );
			table.HasTotalsRowEverBeenVisible = Utilities.TestBit( flags, 6 );
			table.Published = Utilities.TestBit( flags, 24 );
			table.IsFilterUIVisible = Utilities.TestBit( flags, 1 ) && table.IsHeaderRowVisible;

			bool hasDiskHeader = headerRowCount == 0 && Utilities.TestBit( flags, 9 ) == false;
			for ( int i = 0; i < fieldCount; i++ )
			{
				if ( this.ReadFeat11FieldDataItem( table, sourceType, hasDiskHeader ) == false )
					return null;
			}

			return table;
		}

		/// <summary>
		/// Writes the table ([MS-XLS] TableFeatureType, a table of the sheet's cells) with a field for each column; a
		/// column whose filter an AutoFilter holds writes it with its field.
		/// </summary>
		public void WriteTableFeatureType( WorksheetTable table, SortedList<int, TableColumnFilterData> filters )
		{
			uint nextFieldId = 1;
			foreach ( WorksheetTableColumn column in table.Columns )
				nextFieldId = Math.Max( nextFieldId, column.Id + 1 );

			uint flags = 0;
			Utilities.SetBit( ref flags, table.IsFilterUIVisible, 1 );
			Utilities.SetBit( ref flags, table.IsFilterUIVisible, 2 );
			Utilities.SetBit( ref flags, table.IsInsertRowVisible, 3 );
			Utilities.SetBit( ref flags, table.WereCellsShiftedToShowInsertRow, 4 );
			Utilities.SetBit( ref flags, table.HasTotalsRowEverBeenVisible, 6 );
			Utilities.SetBit( ref flags, filters.Count > 0, 11 );
			Utilities.AddBits( ref flags, 0x0C, 16, 19 ); // verXL: the version of the table's format
			Utilities.SetBit( ref flags, table.Published, 24 );

			this.Write( 0u ); // lt: a range of cells
			this.Write( table.Id );
			this.Write( table.IsHeaderRowVisible ? 1u : 0u );
			this.Write( table.IsTotalsRowVisible ? 1u : 0u );
			this.Write( nextFieldId );
			this.Write( 0x40u ); // cbFSData
			this.Write( 0u ); // rupBuild, unused1
			this.Write( flags );
			this.Write( new byte[ 32 ] );
			this.WriteXLUnicodeString( table.Name );
			this.Write( (ushort)table.Columns.Count );

			foreach ( WorksheetTableColumn column in table.Columns )
			{
				TableColumnFilterData filterData;
				if ( filters.TryGetValue( column.Index, out filterData ) == false || filterData.ShouldSaveIn2003Formats == false )
					filterData = null;

				this.WriteFeat11FieldDataItem( column, filterData );
			}
		}

		// A field of a table ([MS-XLS] Feat11FieldDataItem): its id, totals row function, formats, flags, name and
		// caption, the formats of its totals and data cells, its filter, formula, totals formula and label, and (with the
		// header row hidden) its header. False for a field with an XML map or of a server list, which are not read.
		private bool ReadFeat11FieldDataItem( WorksheetTable table, uint sourceType, bool hasDiskHeader )
		{
			Workbook workbook = _loadManager.Workbook;
			uint id = this.ReadUInt32();
			this.ReadUInt32(); // lfdt
			this.ReadUInt32(); // lfxidt
			uint totalsFunction = this.ReadUInt32();
			int totalsFormatSize = this.ReadInt32();
			this.ReadInt32(); // istnAgg
			uint flags = this.ReadUInt32();
			int dataFormatSize = this.ReadInt32();
			this.ReadInt32(); // istnInsertRow
			string name = this.ReadXLUnicodeString();
			this.ReadXLUnicodeString(); // strCaption

			WorksheetTableColumn column = table.InsertColumn( id );
			column.Name = name;

			WorksheetCellFormatData totalsFormat = this.ReadDXFNSized( totalsFormatSize );
			WorksheetCellFormatData dataFormat = this.ReadDXFNSized( dataFormatSize );
			_loadManager.SetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.TotalCell, WorksheetTableColumn.CanAreaFormatValueBeSet, null, totalsFormat );
			_loadManager.SetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.DataArea, WorksheetTableColumn.CanAreaFormatValueBeSet, null, dataFormat );

			// Feat11FdaAutoFilter: the size of the AutoFilter record, 2 unused bytes and the record with its header.
			if ( Utilities.TestBit( flags, 0 ) )
			{
				long size = this.ReadUInt32();
				this.ReadUInt16();
				long end = this.Position + size;
				if ( size >= 6 )
				{
					this.ReadBytes( 6 ); // the record's type and size, iEntry
					Filter filter = this.ReadAutoFilterConditions( column );
					if ( filter != null )
						column.Filter = filter;
				}

				this.Position = end;
			}

			if ( Utilities.TestBit( flags, 2 ) || sourceType == 1 )
				return false;

			// The formula of a calculated column and the totals formula (Feat11Fmla, Feat11TotalFmla) are skipped.
			if ( Utilities.TestBit( flags, 3 ) )
				this.ReadBytes( this.ReadUInt16() );

			if ( Utilities.TestBit( flags, 7 ) )
				this.ReadBytes( this.ReadUInt16() );

			if ( Utilities.TestBit( flags, 10 ) )
				column.TotalLabel = this.ReadXLUnicodeString();

			if ( sourceType == 3 )
				this.ReadUInt32(); // qsif

			// CachedDiskHeader: the format of the hidden header cell and its style's name.
			if ( hasDiskHeader )
			{
				WorksheetCellFormatData headerFormat = this.ReadDXFNSized( this.ReadInt32() );
				WorkbookStyle headerStyle = Utilities.TestBit( flags, 9 ) ? workbook.Styles[ this.ReadXLUnicodeString() ] : null;
				_loadManager.SetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.HeaderCell, WorksheetTableColumn.CanAreaFormatValueBeSet, headerStyle, headerFormat );
			}

			int functionIndex = Array.IndexOf( TotalsRowFunctions, totalsFunction );
			column.TotalFormula = workbook.GetTotalFormula( column, functionIndex < 0 ? ST_TotalsRowFunction.none : (ST_TotalsRowFunction)functionIndex );
			return true;
		}

		private void WriteFeat11FieldDataItem( WorksheetTableColumn column, TableColumnFilterData filterData )
		{
			WorkbookSaveManager saveManager = (WorkbookSaveManager)this.SaveManager;
			WorkbookStyle style;
			WorksheetCellFormatData totalsFormat, dataFormat, headerFormat;
			saveManager.GetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.TotalCell, out style, out totalsFormat );
			saveManager.GetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.DataArea, out style, out dataFormat );
			saveManager.GetAreaFormatInfo( column.AreaFormats, WorksheetTableColumnArea.HeaderCell, out style, out headerFormat );

			// A custom totals formula is not written: the field keeps no totals function then.
			ST_TotalsRowFunction totalsFunction = saveManager.Workbook.GetTotalRowFunction( column );
			uint totalsFunctionIndex = totalsFunction == ST_TotalsRowFunction.custom ? 0 : TotalsRowFunctions[ (int)totalsFunction ];

			uint flags = 0;
			Utilities.SetBit( ref flags, filterData != null, 0 );
			Utilities.SetBit( ref flags, column.TotalLabel != null, 10 );

			this.Write( column.Id );
			this.Write( 0u ); // lfdt
			this.Write( 0u ); // lfxidt
			this.Write( totalsFunctionIndex );
			long totalsFormatSizePosition = this.Position;
			this.Write( 0 );
			this.Write( -1 ); // istnAgg
			this.Write( flags );
			long dataFormatSizePosition = this.Position;
			this.Write( 0 );
			this.Write( -1 ); // istnInsertRow
			this.WriteXLUnicodeString( column.Name ?? string.Empty );
			this.WriteXLUnicodeString( column.Name ?? string.Empty );

			this.WriteDXFNSized( totalsFormat, totalsFormatSizePosition );
			this.WriteDXFNSized( dataFormat, dataFormatSizePosition );

			if ( filterData != null )
			{
				long start = this.Position;
				this.Write( 0u );
				this.Write( (ushort)0 );
				this.Write( (ushort)BIFF8RecordType.AUTOFILTER );
				this.Write( (ushort)0 );
				this.WriteAutoFilter( filterData );

				long end = this.Position;
				this.Position = start;
				this.Write( (uint)( end - start - 6 ) );
				this.Position = start + 8;
				this.Write( (ushort)( end - start - 10 ) );
				this.Position = end;
			}

			if ( column.TotalLabel != null )
				this.WriteXLUnicodeString( column.TotalLabel );

			if ( column.Table.IsHeaderRowVisible == false )
			{
				long headerFormatSizePosition = this.Position;
				this.Write( 0 );
				this.WriteDXFNSized( headerFormat, headerFormatSizePosition );
			}
		}

		// The totals row functions in the order of ST_TotalsRowFunction by their numbers in a field ([MS-XLS] Ilta).
		private static readonly uint[] TotalsRowFunctions = new uint[] { 0, 6, 5, 4, 1, 2, 3, 7, 8, 9 };

		#endregion // TableFeatureType

		#region DXFN of a size

		// A differential format of the size given before it (a DXFN12List or the DXFN of a DXFN12); null for size 0.
		private WorksheetCellFormatData ReadDXFNSized( int size )
		{
			if ( size <= 0 )
				return null;

			long end = this.Position + size;
			WorksheetCellFormatData dxf = this.ReadDXFN( end );
			this.Position = end;
			return dxf;
		}

		// Writes the format (nothing for null) and its size at the position of its size field.
		private void WriteDXFNSized( WorksheetCellFormatData dxf, long sizePosition )
		{
			if ( dxf == null )
				return;

			long start = this.Position;
			this.WriteDXFN( dxf );

			long end = this.Position;
			this.Position = sizePosition;
			this.Write( (int)( end - start ) );
			this.Position = end;
		}

		#endregion // DXFN of a size

		#region List12

		/// <summary>
		/// Reads the formats of a table ([MS-XLS] List12BlockLevel): the sizes of the differential formats of its header
		/// row, data, totals row, its border and the borders of its header and totals rows, with the styles of the rows
		/// (istn), then the formats and the styles' names.
		/// </summary>
		public void ReadList12BlockLevel( WorksheetTable table )
		{
			int[] sizes = new int[ 6 ];
			int[] styleIndexes = new int[ 3 ];
			for ( int i = 0; i < 3; i++ )
			{
				sizes[ i ] = this.ReadInt32();
				styleIndexes[ i ] = this.ReadInt32();
			}

			for ( int i = 3; i < 6; i++ )
				sizes[ i ] = this.ReadInt32();

			WorksheetCellFormatData[] formats = new WorksheetCellFormatData[ 6 ];
			for ( int i = 0; i < 6; i++ )
				formats[ i ] = this.ReadDXFNSized( sizes[ i ] );

			WorkbookStyle[] styles = new WorkbookStyle[ 3 ];
			for ( int i = 0; i < 3; i++ )
			{
				if ( styleIndexes[ i ] != -1 )
					styles[ i ] = _loadManager.Workbook.Styles[ this.ReadXLUnicodeString() ];
			}

			Func<WorksheetTableArea, CellFormatValue, bool> canBeSet = WorksheetTable.CanAreaFormatValueBeSet;
			WorksheetTableAreaFormatsCollection<WorksheetTableArea> areaFormats = table.AreaFormats;
			_loadManager.SetAreaFormatInfo( areaFormats, WorksheetTableArea.HeaderRow, canBeSet, styles[ 0 ], formats[ 0 ], formats[ 4 ], HeaderRowBorderValues );
			_loadManager.SetAreaFormatInfo( areaFormats, WorksheetTableArea.DataArea, canBeSet, styles[ 1 ], formats[ 1 ] );
			_loadManager.SetAreaFormatInfo( areaFormats, WorksheetTableArea.TotalsRow, canBeSet, styles[ 2 ], formats[ 2 ], formats[ 5 ], TotalsRowBorderValues );
			_loadManager.SetAreaFormatInfo( areaFormats, WorksheetTableArea.WholeTable, canBeSet, null, null, formats[ 3 ], WholeTableBorderValues );
		}

		/// <summary>
		/// Writes the formats of a table ([MS-XLS] List12BlockLevel) as the .xlsx table part keeps them.
		/// </summary>
		public void WriteList12BlockLevel( WorksheetTable table )
		{
			WorkbookSaveManager saveManager = (WorkbookSaveManager)this.SaveManager;
			WorksheetTableAreaFormatsCollection<WorksheetTableArea> areaFormats = table.AreaFormats;
			WorkbookStyle[] styles = new WorkbookStyle[ 3 ];
			WorksheetCellFormatData[] formats = new WorksheetCellFormatData[ 6 ];
			WorkbookStyle wholeTableStyle;
			WorksheetCellFormatData wholeTableFormat;
			saveManager.GetAreaFormatInfo( areaFormats, WorksheetTableArea.HeaderRow, out styles[ 0 ], out formats[ 0 ], out formats[ 4 ], HeaderRowBorderValues );
			saveManager.GetAreaFormatInfo( areaFormats, WorksheetTableArea.DataArea, out styles[ 1 ], out formats[ 1 ] );
			saveManager.GetAreaFormatInfo( areaFormats, WorksheetTableArea.TotalsRow, out styles[ 2 ], out formats[ 2 ], out formats[ 5 ], TotalsRowBorderValues );
			saveManager.GetAreaFormatInfo( areaFormats, WorksheetTableArea.WholeTable, out wholeTableStyle, out wholeTableFormat, out formats[ 3 ], WholeTableBorderValues );

			long[] sizePositions = new long[ 6 ];
			for ( int i = 0; i < 6; i++ )
			{
				sizePositions[ i ] = this.Position;
				this.Write( 0 );
				if ( i < 3 )
					this.Write( styles[ i ] != null ? System.Linq.Enumerable.ToList( saveManager.Workbook.Styles ).IndexOf( styles[ i ] ) : -1 );
			}

			for ( int i = 0; i < 6; i++ )
				this.WriteDXFNSized( formats[ i ], sizePositions[ i ] );

			foreach ( WorkbookStyle style in styles )
			{
				if ( style != null )
					this.WriteXLUnicodeString( style.Name );
			}
		}

		private static readonly CellFormatValue[] HeaderRowBorderValues = new CellFormatValue[] { CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle };

		private static readonly CellFormatValue[] TotalsRowBorderValues = new CellFormatValue[] { CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle };

		private static readonly CellFormatValue[] WholeTableBorderValues = new CellFormatValue[]
		{
			CellFormatValue.LeftBorderColorInfo, CellFormatValue.LeftBorderStyle, CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle,
			CellFormatValue.RightBorderColorInfo, CellFormatValue.RightBorderStyle, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle,
		};

		/// <summary>
		/// Reads the style of a table and the parts of it that show ([MS-XLS] List12TableStyleClientInfo): first and
		/// last column, banded rows and columns, then the style's name.
		/// </summary>
		public void ReadList12TableStyleClientInfo( WorksheetTable table )
		{
			ushort flags = this.ReadUInt16();
			table.Style = _loadManager.Workbook.GetTableStyle( this.ReadXLUnicodeString() );
			table.DisplayFirstColumnFormatting = Utilities.TestBit( flags, 0 );
			table.DisplayLastColumnFormatting = Utilities.TestBit( flags, 1 );
			table.DisplayBandedRows = Utilities.TestBit( flags, 2 );
			table.DisplayBandedColumns = Utilities.TestBit( flags, 3 );
		}

		public void WriteList12TableStyleClientInfo( WorksheetTable table )
		{
			ushort flags = 0;
			Utilities.SetBit( ref flags, table.DisplayFirstColumnFormatting, 0 );
			Utilities.SetBit( ref flags, table.DisplayLastColumnFormatting, 1 );
			Utilities.SetBit( ref flags, table.DisplayBandedRows, 2 );
			Utilities.SetBit( ref flags, table.DisplayBandedColumns, 3 );
			Utilities.SetBit( ref flags, table.Style == null, 6 );
			this.Write( flags );
			this.WriteXLUnicodeString( table.Style != null ? table.Style.Name : string.Empty );
		}

		/// <summary>
		/// Reads the name and the comment of a table ([MS-XLS] List12DisplayName).
		/// </summary>
		public void ReadList12DisplayName( WorksheetTable table )
		{
			string name = this.ReadXLUnicodeString();
			string comment = this.ReadXLUnicodeString();
			if ( string.IsNullOrEmpty( name ) == false )
				table.Name = name;

			table.Comment = string.IsNullOrEmpty( comment ) ? null : comment;
		}

		public void WriteList12DisplayName( WorksheetTable table )
		{
			this.WriteXLUnicodeString( table.Name );
			this.WriteXLUnicodeString( table.Comment ?? string.Empty );
		}

		#endregion // List12

		#region SortCond12

		/// <summary>
		/// Reads a sort condition ([MS-XLS] SortCond12) after the header of the ContinueFrt12 record that holds it into
		/// the sort settings: its direction and kind (sortOn: values,
		/// cell colour, font colour, icon), the cells it sorts by, the colour (a DXFN12) or icon (an AF12CellIcon) and a
		/// custom list (its items joined by commas). The column is the place of the cells' column in the region.
		/// </summary>
		public void ReadSortCond12<T>( Worksheet worksheet, SortSettings<T> sortSettings, WorksheetRegionAddress address, Func<int, T> getSortable )
			where T : class, ISortable
		{
			this.ReadBytes( 12 ); // the FrtRefHeader of the ContinueFrt12 record
			ushort flags = this.ReadUInt16();
			SortDirection direction = Utilities.TestBit( flags, 0 ) ? SortDirection.Descending : SortDirection.Ascending;
			int sortOn = Utilities.GetBits( flags, 1, 4 );
			WorksheetRegion region = this.ReadRFX( worksheet );

			SortCondition condition = null;
			if ( sortOn == 1 || sortOn == 2 )
			{
				WorksheetCellFormatData dxf = this.ReadDXFNSized( this.ReadInt32() );
				if ( dxf != null && sortOn == 1 && dxf.Fill != null )
					condition = new FillSortCondition( dxf.Fill, direction );
				else if ( dxf != null && sortOn == 2 )
					condition = new FontColorSortCondition( dxf.Font.ColorInfo ?? WorkbookColorInfo.Automatic, direction );
			}
			else if ( sortOn == 3 )
			{
				ST_IconSetType? iconSet;
				uint iconIndex;
				this.ReadAF12CellIcon( out iconSet, out iconIndex );
				if ( iconSet.HasValue )
					condition = new IconSortCondition( direction == SortDirection.Ascending, iconSet.Value, iconIndex );
			}

			int listLength = this.ReadInt32();
			string list = listLength > 0 ? this.ReadXLUnicodeStringNoCch( listLength ) : null;
			if ( sortOn == 0 )
				condition = list != null ? new CustomListSortCondition( direction, list.Split( ',' ) ) : new OrderedSortCondition( direction );

			int index = region != null ? region.FirstColumn - address.FirstColumnIndex : -1;
			if ( condition == null || index < 0 || address.Width <= index )
				return;

			T sortable = getSortable( index );
			if ( sortable != null && sortSettings.SortConditions.Contains( sortable ) == false )
				sortSettings.SortConditions.Add( sortable, condition );
		}

		/// <summary>
		/// Writes a sort condition ([MS-XLS] SortCond12) on the cells of the region after the header of the ContinueFrt12
		/// record that holds it: a colour condition with the
		/// differential format the save made for it (of the sheet's filter by the column's place, of a table by the
		/// column).
		/// </summary>
		public void WriteSortCond12<T>( T sortable, SortCondition condition, WorksheetRegion region, bool savingFilterSettings, WorksheetSerializationCache cache )
		{
			int sortOn = condition.SortByValue == ST_SortBy.cellColor ? 1 : condition.SortByValue == ST_SortBy.fontColor ? 2 : condition.SortByValue == ST_SortBy.icon ? 3 : 0;

			ushort flags = 0;
			Utilities.SetBit( ref flags, condition.SortDirection == SortDirection.Descending, 0 );
			Utilities.AddBits( ref flags, sortOn, 1, 4 );
			this.WriteFrtRefHeader( ContinueFrt12RecordType, region );
			this.Write( flags );
			this.WriteRFX( region );

			if ( sortOn == 1 || sortOn == 2 )
			{
				WorkbookSaveManager saveManager = (WorkbookSaveManager)this.SaveManager;
				RelativeIndex relativeIndex = sortable as RelativeIndex;
				uint dxfIndex;
				uint? dxfId = null;
				if ( savingFilterSettings == false )
					dxfId = saveManager.GetColumnSortConditionDxfIds( sortable as WorksheetTableColumn );
				else if ( relativeIndex != null && cache.WorksheetFilterSortConditionDxfIds.TryGetValue( (short)relativeIndex.Index, out dxfIndex ) )
					dxfId = dxfIndex;

				long sizePosition = this.Position;
				this.Write( 0 );
				if ( dxfId.HasValue )
					this.WriteDXFNSized( saveManager.Dxfs[ (int)dxfId.Value ], sizePosition );
			}
			else if ( sortOn == 3 )
			{
				IconSortCondition iconCondition = (IconSortCondition)condition;
				this.WriteAF12CellIcon( iconCondition.IconSetInternal, iconCondition.IconIndexInternal.GetValueOrDefault() );
			}

			CustomListSortCondition listCondition = condition as CustomListSortCondition;
			string list = listCondition != null ? listCondition.GetListString() : null;
			this.Write( list != null ? list.Length : 0 );
			if ( string.IsNullOrEmpty( list ) == false )
				this.WriteXLUnicodeStringNoCch( list );
		}

		#endregion // SortCond12
	}
}
