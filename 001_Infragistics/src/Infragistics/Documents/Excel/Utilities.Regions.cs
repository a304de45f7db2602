using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The region addresses as text, written from their callers (the worksheet's GetRegion and change infos, the table
	// and sparkline readers, the sparklines): the text is read with the formula parser, so A1 and R1C1 references
	// (relative R1C1 ones from an origin cell), whole rows and columns and sheet names read as in a formula. Joins
	// with the worksheet step.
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
			Formula formula = FormulaParser.ParseFormula( text, cellReferenceMode, FormulaType.Formula, format, culture, null,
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

		#endregion // ParseRegionAddress

		#region ParseRegionAddressAsFormula

		/// <summary>
		/// Reads the text of one region or a union of regions (on the worksheet or, with a sheet name, on another sheet)
		/// as the formula the sparklines keep, read from the cell rowIndex/columnIndex of the worksheet; each region it
		/// names is added to referencedRegions (its worksheet - null for a sheet the workbook does not have -, its
		/// address, and the sheet name as written - null for the formula's own sheet). Null when the text is no formula;
		/// an ArgumentException (the text of the error key) when it is a formula of something else than regions.
		/// </summary>
		internal static Formula ParseRegionAddressAsFormula( string text, Worksheet worksheet, int rowIndex, short columnIndex,
			CellReferenceMode cellReferenceMode, string paramName, string errorKey,
			List<Tuple<Worksheet, WorksheetRegionAddress, string>> referencedRegions,
			List<WorkbookReferenceBase> externalReferences = null, FormulaType formulaType = FormulaType.Formula )
		{
			Workbook workbook = worksheet.Workbook;
			WorkbookFormat format = workbook != null ? workbook.CurrentFormat : WorkbookFormat.Excel2007;
			CultureInfo culture = workbook != null ? workbook.CultureResolved : CultureInfo.CurrentCulture;

			Formula formula = Formula.CreateFormula( cellReferenceMode, formulaType );
			formula.SetCurrentFormat( format );

			FormulaContext context = new FormulaContext( worksheet, rowIndex, columnIndex, format, formula, culture, cellReferenceMode );

			FormulaParseException exception;
			if ( FormulaParser.ParseFormula( text, formulaType, context, out exception ) == null )
				return null;

			foreach ( FormulaToken token in formula.PostfixTokenList )
			{
				if ( token is UnionOperator || token is ParenToken )
					continue;

				ReferenceToken reference = token as ReferenceToken;
				if ( ( reference is RefToken || reference is AreaToken ) == false )
					throw new ArgumentException( Utilities.GetString( errorKey ), paramName );

				Worksheet regionWorksheet = worksheet;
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
	}
}
