using System;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel
{
	// The formula members of the workbook.
	public partial class Workbook
	{
		#region Recalculate

		/// <summary>
		/// Calculates the formulas (and data tables) whose values are out of date; a workbook calculated by hand
		/// (<see cref="CalculationMode"/> Manual) gets its values only from this call.
		/// </summary>
		public void Recalculate()
		{
			this.CalcEngine.Recalculate( true );
		}

		#endregion // Recalculate

		#region VerifyFormula

		/// <summary>
		/// Verifies that the formula can stand in the cell of this workbook: its cell and area references must lie on the
		/// worksheets of the workbook's format (e.g. a formula read for the 2007 format may refer to rows the 97-2003
		/// format does not have).
		/// </summary>
		/// <exception cref="ArgumentException">A reference of the formula lies outside the worksheet.</exception>
		internal void VerifyFormula( Formula formula, WorksheetRow formulaOwnerRow, short formulaOwnerColumnIndex )
		{
			if ( formula == null )
				return;

			WorkbookFormat format = this.CurrentFormat;
			int rowCount = Workbook.GetMaxRowCount( format );
			int columnCount = Workbook.GetMaxColumnCount( format );

			foreach ( FormulaToken token in formula.PostfixTokenList )
			{
				CellReferenceToken referenceToken = token as CellReferenceToken;
				if ( referenceToken == null || referenceToken.IsReferenceError || referenceToken.AreRelativeAddressesOffsets )
					continue;

				RefToken refToken = token as RefToken;
				AreaToken areaToken = token as AreaToken;

				bool fits = refToken != null
					? Workbook.FitsWorksheet( refToken.CellAddress, rowCount, columnCount )
					: areaToken == null ||
						( Workbook.FitsWorksheet( areaToken.CellAddressRange.TopLeftCellAddress, rowCount, columnCount ) &&
						  Workbook.FitsWorksheet( areaToken.CellAddressRange.BottomRightCellAddress, rowCount, columnCount ) );

				if ( fits == false )
					throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_FormulaReferenceOutsideFormat", format ), "formula" );
			}
		}

		private static bool FitsWorksheet( CellAddress address, int rowCount, int columnCount )
		{
			return 0 <= address.Row && address.Row < rowCount && 0 <= address.Column && address.Column < columnCount;
		}

		#endregion // VerifyFormula

		#region ParseReference

		/// <summary>
		/// Reads the text of a reference (A1, $A$1:B4, Sheet1!A1, a defined name, in the cell reference mode; relative
		/// references count from the origin cell) on the worksheet and gives its calc reference: a cell, a region or a
		/// name. An undefined name sets isUndefinedAddress and gives null (with allowUndefinedNames, the unconnected
		/// name's reference). Text that is no single reference gives null, or throws with throwOnError.
		/// </summary>
		/// <exception cref="FormulaParseException">throwOnError is set and the text is no formula.</exception>
		internal RefBase ParseReference( string reference, CellReferenceMode cellReferenceMode, Worksheet worksheet,
			WorksheetRow originRow, short originColumnIndex, out bool isUndefinedAddress, bool throwOnError, bool allowUndefinedNames )
		{
			isUndefinedAddress = false;

			if ( String.IsNullOrEmpty( reference ) )
				return null;

			string text = reference.StartsWith( "=", StringComparison.Ordinal ) ? reference : "=" + reference;
			int originRowIndex = originRow != null ? originRow.Index : -1;
			short originColumn = originRow != null ? originColumnIndex : (short)-1;

			FormulaContext parseContext = new FormulaContext( worksheet, originRowIndex, originColumn, this.CurrentFormat, null,
				this.CultureResolved, cellReferenceMode );

			FormulaParseException exception;
			Formula formula = FormulaParser.ParseFormula( text, FormulaType.Formula, parseContext, out exception );
			if ( formula == null )
			{
				if ( throwOnError )
					throw exception;

				return null;
			}

			ReferenceToken token = null;
			foreach ( FormulaToken formulaToken in formula.PostfixTokenList )
			{
				if ( formulaToken is AttrSpaceToken )
					continue;

				if ( token != null )
					return null;

				token = formulaToken as ReferenceToken;
				if ( token == null )
					return null;
			}

			if ( token == null )
				return null;

			NameToken nameToken = token as NameToken;
			if ( nameToken != null && nameToken.NamedReference is NamedReferenceUnconnected )
			{
				NamedReferenceBase namedReference = null;
				this.FindNamedReference( nameToken.NamedReference.Name, worksheet, ref namedReference );

				if ( namedReference != null )
					return namedReference.CalcReference as RefBase;

				isUndefinedAddress = true;
				return allowUndefinedNames ? nameToken.NamedReference.CalcReference as RefBase : null;
			}

			FormulaContext context = new FormulaContext( worksheet, originRowIndex, originColumn, this.CurrentFormat, formula,
				this.CultureResolved, cellReferenceMode );

			return token.GetCalcValue( context ) as RefBase;
		}

		// The defined name of the text a formula names: the worksheet's own name first, then the workbook's.
		internal partial void FindNamedReference( string name, Worksheet worksheet, ref NamedReferenceBase namedReference );

		#endregion // ParseReference

		#region GetTotalFormula, GetTotalRowFunction

		/// <summary>
		/// Gets the formula of the totals cell of a table column for a totals row function of the table part (ECMA-376
		/// Part 1, 18.18.80 ST_TotalsRowFunction): SUBTOTAL over the column's data cells with the function's number (the
		/// one that leaves hidden rows out); null for none and for a custom function (its formula is read apart).
		/// </summary>
		internal Formula GetTotalFormula( WorksheetTableColumn column, ST_TotalsRowFunction totalsRowFunction )
		{
			int functionNumber = Workbook.GetSubtotalFunctionNumber( totalsRowFunction );
			if ( functionNumber < 0 || column == null )
				return null;

			WorksheetRegion dataArea = column.DataAreaRegion;
			if ( dataArea == null )
				return null;

			WorkbookFormat format = this.CurrentFormat;
			string text = String.Format( CultureInfo.InvariantCulture, "=SUBTOTAL({0},{1}:{2})", functionNumber,
				CellAddress.GetCellReferenceString( dataArea.FirstRow, dataArea.FirstColumn, format, true, true, -1, -1, false, CellReferenceMode.A1 ),
				CellAddress.GetCellReferenceString( dataArea.LastRow, dataArea.LastColumn, format, true, true, -1, -1, false, CellReferenceMode.A1 ) );

			return Formula.Parse( text, CellReferenceMode.A1, format, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Gets the totals row function of a table column from the formula of its totals cell: the function of a
		/// SUBTOTAL over the column's data cells, custom for any other formula, none without a formula.
		/// </summary>
		internal ST_TotalsRowFunction GetTotalRowFunction( WorksheetTableColumn column )
		{
			Formula formula = column != null ? column.TotalFormula : null;
			if ( formula == null )
				return ST_TotalsRowFunction.none;

			FormulaToken[] tokens = formula.PostfixTokenList;
			if ( tokens.Length != 3 )
				return ST_TotalsRowFunction.custom;

			FunctionOperator function = tokens[ 2 ] as FunctionOperator;
			if ( function == null || function.ArgumentCount != 2 || function.Function == null ||
				String.Equals( function.Function.Name, "SUBTOTAL", StringComparison.OrdinalIgnoreCase ) == false )
				return ST_TotalsRowFunction.custom;

			int functionNumber;
			IntToken intToken = tokens[ 0 ] as IntToken;
			NumberToken numberToken = tokens[ 0 ] as NumberToken;
			if ( intToken != null )
				functionNumber = intToken.Value;
			else if ( numberToken != null && numberToken.Value == Math.Floor( numberToken.Value ) )
				functionNumber = (int)numberToken.Value;
			else
				return ST_TotalsRowFunction.custom;

			AreaToken areaToken = tokens[ 1 ] as AreaToken;
			WorksheetRegion dataArea = column.DataAreaRegion;
			if ( areaToken == null || areaToken.Is3DReference || areaToken.AreRelativeAddressesOffsets || dataArea == null )
				return ST_TotalsRowFunction.custom;

			CellAddressRange range = areaToken.CellAddressRange;
			if ( range.TopLeftCellAddress.Row != dataArea.FirstRow || range.TopLeftCellAddress.Column != dataArea.FirstColumn ||
				range.BottomRightCellAddress.Row != dataArea.LastRow || range.BottomRightCellAddress.Column != dataArea.LastColumn )
				return ST_TotalsRowFunction.custom;

			foreach ( ST_TotalsRowFunction value in Enum.GetValues( typeof( ST_TotalsRowFunction ) ) )
			{
				if ( Workbook.GetSubtotalFunctionNumber( value ) == functionNumber )
					return value;
			}

			return ST_TotalsRowFunction.custom;
		}

		// The function numbers of SUBTOTAL that leave hidden rows out (101-111), as Excel writes the totals row; -1 for
		// none and custom.
		private static int GetSubtotalFunctionNumber( ST_TotalsRowFunction totalsRowFunction )
		{
			switch ( totalsRowFunction )
			{
				case ST_TotalsRowFunction.average: return 101;
				case ST_TotalsRowFunction.countNums: return 102;
				case ST_TotalsRowFunction.count: return 103;
				case ST_TotalsRowFunction.max: return 104;
				case ST_TotalsRowFunction.min: return 105;
				case ST_TotalsRowFunction.stdDev: return 107;
				case ST_TotalsRowFunction.sum: return 109;
				case ST_TotalsRowFunction.var: return 110;
				default: return -1;
			}
		}

		#endregion // GetTotalFormula, GetTotalRowFunction
	}
}
