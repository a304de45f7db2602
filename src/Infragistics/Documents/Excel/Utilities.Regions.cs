using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The region addresses as text: the text is read with the formula parser, so A1 and R1C1 references (relative
	// R1C1 ones from an origin cell), whole rows and columns and sheet names read as in a formula.
	internal static partial class Utilities
	{
		#region GetFormattedRegionAddressR1C1

		/// <summary>
		/// The absolute R1C1 text of a region (R1C1 for one cell, R1C1:R2C2 for more).
		/// </summary>
		internal static string GetFormattedRegionAddressR1C1( int firstRowIndex, short firstColumnIndex, int lastRowIndex, short lastColumnIndex, CultureInfo culture )
		{
			string address = CellAddress.GetCellReferenceString( firstRowIndex, firstColumnIndex, WorkbookFormat.Excel2007, false, false, -1, -1, false, CellReferenceMode.R1C1 );

			if ( firstRowIndex == lastRowIndex && firstColumnIndex == lastColumnIndex )
				return address;

			return address + ":" + CellAddress.GetCellReferenceString( lastRowIndex, lastColumnIndex, WorkbookFormat.Excel2007, false, false, -1, -1, false, CellReferenceMode.R1C1 );
		}

		#endregion // GetFormattedRegionAddressR1C1

		#region ParseRegionAddress

		/// <summary>
		/// Reads the text of a region of one sheet (a cell, A1:B2, A:C, 1:3; in R1C1 relative parts read from the origin
		/// cell; in the Absolute mode as A1 or as R1C1). The indexes are -1 when the text is no region (or a relative
		/// R1C1 region without an origin cell).
		/// </summary>
		internal static void ParseRegionAddress( string address, WorkbookFormat format, CellReferenceMode cellReferenceMode, CultureInfo culture,
			WorksheetRow originRow, short originColumnIndex,
			out int firstRowIndex, out short firstColumnIndex, out int lastRowIndex, out short lastColumnIndex )
		{
			firstRowIndex = lastRowIndex = -1;
			firstColumnIndex = lastColumnIndex = -1;

			ReferenceToken reference = null;
			if ( cellReferenceMode != CellReferenceMode.R1C1 )
				reference = Utilities.ParseSingleReference( address, CellReferenceMode.A1, format, culture, null, -1 );

			if ( reference == null && cellReferenceMode != CellReferenceMode.A1 )
				reference = Utilities.ParseSingleReference( address, CellReferenceMode.R1C1, format, culture, originRow, originColumnIndex );

			if ( reference == null || reference.Is3DReference )
				return;

			RefToken cell = reference as RefToken;
			if ( cell != null )
			{
				firstRowIndex = lastRowIndex = cell.CellAddress.Row;
				firstColumnIndex = lastColumnIndex = cell.CellAddress.Column;
				return;
			}

			CellAddressRange range = ( (AreaToken)reference ).CellAddressRange;
			firstRowIndex = Math.Min( range.TopLeftCellAddress.Row, range.BottomRightCellAddress.Row );
			lastRowIndex = Math.Max( range.TopLeftCellAddress.Row, range.BottomRightCellAddress.Row );
			firstColumnIndex = Math.Min( range.TopLeftCellAddress.Column, range.BottomRightCellAddress.Column );
			lastColumnIndex = Math.Max( range.TopLeftCellAddress.Column, range.BottomRightCellAddress.Column );
		}

		// The one cell or area reference the text is (null when it is anything else). A relative R1C1 reference needs
		// the origin cell: without one the text is no region.
		private static ReferenceToken ParseSingleReference( string text, CellReferenceMode cellReferenceMode, WorkbookFormat format,
			CultureInfo culture, WorksheetRow originRow, short originColumnIndex )
		{
			if ( string.IsNullOrEmpty( text ) )
				return null;

			bool hasOrigin = originRow != null && 0 <= originColumnIndex;

			FormulaParseException exception;
			Formula formula = FormulaParser.ParseFormula( Utilities.ToFormulaText( text ), cellReferenceMode, FormulaType.Formula, format, culture, null,
				hasOrigin ? originRow.Index : 0, hasOrigin ? originColumnIndex : 0, out exception );

			if ( formula == null || formula.PostfixTokenList == null || formula.PostfixTokenList.Length != 1 )
				return null;

			ReferenceToken reference = formula.PostfixTokenList[ 0 ] as ReferenceToken;
			if ( ( reference is RefToken || reference is AreaToken ) == false )
				return null;

			if ( cellReferenceMode == CellReferenceMode.R1C1 && hasOrigin == false && reference.HasRelativeAddresses )
				return null;

			return reference;
		}

		// The formula parser reads formula text, which starts with an equals sign; an address (A1:B3, Sheet1!A1, as the
		// worksheet's API and the files give it) is read as the formula of that reference.
		private static string ToFormulaText( string text )
		{
			return text.StartsWith( "=", StringComparison.Ordinal ) ? text : "=" + text;
		}

		#endregion // ParseRegionAddress

		#region ParseRegionAddressAsFormula

		/// <summary>
		/// Reads the text of one region or a union of regions (on the worksheet or, with a sheet name, on another sheet)
		/// as the formula the sparklines keep, read from the cell rowIndex/columnIndex of the worksheet; each region it
		/// names is added to referencedRegions (its worksheet - null when it is on no worksheet of this workbook -, its
		/// address, and the sheet name as written - null for the formula's own sheet). Null when the text is no formula;
		/// an ArgumentException (the text of the error key) when it is a formula of something else than regions.
		/// </summary>
		internal static Formula ParseRegionAddressAsFormula( string text, Worksheet worksheet, int rowIndex, short columnIndex,
			CellReferenceMode cellReferenceMode, string paramName, string errorKey,
			List<Tuple<Worksheet, WorksheetRegionAddress, string>> referencedRegions,
			List<WorkbookReferenceBase> externalReferences = null, FormulaType formulaType = FormulaType.Formula )
		{
			return Utilities.ParseRegionAddressAsFormula( text, worksheet, rowIndex, columnIndex, cellReferenceMode, paramName, errorKey,
				referencedRegions, formulaType );
		}

		// As above on any sheet: a region without a sheet name is on the sheet when it is a worksheet, else on no
		// worksheet (null).
		private static Formula ParseRegionAddressAsFormula( string text, Sheet sheet, int rowIndex, short columnIndex,
			CellReferenceMode cellReferenceMode, string paramName, string errorKey,
			List<Tuple<Worksheet, WorksheetRegionAddress, string>> referencedRegions, FormulaType formulaType )
		{
			Workbook workbook = sheet.Workbook;
			WorkbookFormat format = workbook != null ? workbook.CurrentFormat : WorkbookFormat.Excel2007;
			CultureInfo culture = workbook != null ? workbook.CultureResolved : CultureInfo.CurrentCulture;

			Formula formula = Formula.CreateFormula( cellReferenceMode, formulaType );
			formula.SetCurrentFormat( format );

			FormulaContext context = new FormulaContext( sheet, rowIndex, columnIndex, format, formula, culture, cellReferenceMode );

			FormulaParseException exception;
			if ( FormulaParser.ParseFormula( Utilities.ToFormulaText( text ), formulaType, context, out exception ) == null )
				return null;

			foreach ( FormulaToken token in formula.PostfixTokenList )
			{
				if ( token is UnionOperator || token is ParenToken )
					continue;

				ReferenceToken reference = token as ReferenceToken;
				if ( ( reference is RefToken || reference is AreaToken ) == false )
					throw new ArgumentException( Utilities.GetString( errorKey ), paramName );

				Worksheet regionWorksheet = sheet as Worksheet;
				string sheetName = null;
				if ( reference.Is3DReference )
				{
					WorksheetReference worksheetReference = reference.WorksheetReference;
					WorksheetReferenceLocal localReference = worksheetReference as WorksheetReferenceLocal;
					regionWorksheet = localReference != null ? localReference.Worksheet : null;
					sheetName = worksheetReference.Name;
				}

				WorksheetRegionAddress address;
				RefToken cell = reference as RefToken;
				if ( cell != null )
				{
					address = new WorksheetRegionAddress( cell.CellAddress.Row, cell.CellAddress.Row, cell.CellAddress.Column, cell.CellAddress.Column );
				}
				else
				{
					CellAddressRange range = ( (AreaToken)reference ).CellAddressRange;
					address = new WorksheetRegionAddress(
						Math.Min( range.TopLeftCellAddress.Row, range.BottomRightCellAddress.Row ),
						Math.Max( range.TopLeftCellAddress.Row, range.BottomRightCellAddress.Row ),
						Math.Min( range.TopLeftCellAddress.Column, range.BottomRightCellAddress.Column ),
						Math.Max( range.TopLeftCellAddress.Column, range.BottomRightCellAddress.Column ) );
				}

				referencedRegions.Add( Tuple.Create( regionWorksheet, address, sheetName ) );
			}

			return formula;
		}

		#endregion // ParseRegionAddressAsFormula

		#region SplitRegions

		/// <summary>
		/// Splits the regions of the text (read on the target sheet in the reference mode) into lines - the rows of each
		/// region (plotByRows) or its columns -, as the sparklines and the chart series are made of: first the number of
		/// lines goes to extentCallback, then each line to splitCallback with its worksheet (null when the text names none
		/// of the workbook's), the cell of the location it is for (the k-th cell of the location, along its longer side;
		/// an invalid address without a location), its address and the sheet name as written. A target that is no
		/// worksheet is reported to throwIfTargetIsNotWorksheet first (its regions then need a sheet name). Text that is
		/// no union of regions gives an ArgumentException.
		/// </summary>
		internal static void SplitRegions( Sheet target, string regionsString, bool plotByRows, bool innerMostDirection,
			WorksheetRegion locale, CellReferenceMode defaultReferenceMode,
			Action<int> extentCallback, Action throwIfTargetIsNotWorksheet,
			Action<Worksheet, WorksheetRegionAddress, WorksheetRegionAddress, string> splitCallback )
		{
			if ( target is Worksheet == false )
				throwIfTargetIsNotWorksheet();

			List<Tuple<Worksheet, WorksheetRegionAddress, string>> regions = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();
			if ( Utilities.ParseRegionAddressAsFormula( regionsString, target, 0, 0, defaultReferenceMode, "regionsString", "LE_InvalidRegion",
				regions, FormulaType.Formula ) == null || regions.Count == 0 )
				throw new ArgumentException( Utilities.GetString( "LE_InvalidRegion" ), "regionsString" );

			int extent = 0;
			foreach ( Tuple<Worksheet, WorksheetRegionAddress, string> region in regions )
			{
				WorksheetRegionAddress address = region.Item2;
				extent += plotByRows
					? address.LastRowIndex - address.FirstRowIndex + 1
					: address.LastColumnIndex - address.FirstColumnIndex + 1;
			}

			extentCallback( extent );

			int lineIndex = 0;
			foreach ( Tuple<Worksheet, WorksheetRegionAddress, string> region in regions )
			{
				WorksheetRegionAddress address = region.Item2;
				int lineCount = plotByRows
					? address.LastRowIndex - address.FirstRowIndex + 1
					: address.LastColumnIndex - address.FirstColumnIndex + 1;

				for ( int i = 0; i < lineCount; i++, lineIndex++ )
				{
					WorksheetRegionAddress lineAddress = plotByRows
						? new WorksheetRegionAddress( address.FirstRowIndex + i, address.FirstRowIndex + i, address.FirstColumnIndex, address.LastColumnIndex )
						: new WorksheetRegionAddress( address.FirstRowIndex, address.LastRowIndex, (short)( address.FirstColumnIndex + i ), (short)( address.FirstColumnIndex + i ) );

					splitCallback( region.Item1, Utilities.GetLocationCell( locale, lineIndex ), lineAddress, region.Item3 );
				}
			}
		}

		// The k-th cell of the location along its longer side (down a column, else along a row); an invalid address
		// without a location or past its end.
		private static WorksheetRegionAddress GetLocationCell( WorksheetRegion location, int index )
		{
			if ( location == null )
				return WorksheetRegionAddress.InvalidReference;

			bool down = location.Width == 1 && location.Height > 1;
			int rowIndex = location.FirstRow + ( down ? index : 0 );
			int columnIndex = location.FirstColumn + ( down ? 0 : index );

			if ( location.LastRow < rowIndex || location.LastColumn < columnIndex )
				return WorksheetRegionAddress.InvalidReference;

			return new WorksheetRegionAddress( rowIndex, rowIndex, (short)columnIndex, (short)columnIndex );
		}

		#endregion // SplitRegions
	}
}
