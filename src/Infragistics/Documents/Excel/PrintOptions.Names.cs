using System.Text;

namespace Infragistics.Documents.Excel
{
	// The names of the print areas and titles, with formulas listing their regions.
	public partial class PrintOptions
	{
		/// <summary>
		/// Gives the name the formula of the print areas ("Sheet1!$A$1:$C$9,Sheet1!$E$1:$F$4"); without a name one is
		/// made with the text, scoped to the worksheet (<paramref name="isNewRef"/>), and added to the workbook's names
		/// with <paramref name="addToNamedReferences"/>.
		/// </summary>
		internal void UpdatePrintAreasNamedReference( Workbook workbook, string name, bool addToNamedReferences, ref NamedReference namedReference, out bool isNewRef )
		{
			StringBuilder formula = new StringBuilder( "=" );
			foreach ( WorksheetRegion area in this.PrintAreas )
			{
				if ( formula.Length > 1 )
					formula.Append( ',' );

				formula.Append( area.ToString( CellReferenceMode.A1, true, false, false ) );
			}

			this.UpdateNamedReference( workbook, name, formula.ToString(), addToNamedReferences, ref namedReference, out isNewRef );
		}

		/// <summary>
		/// Gives the name the formula of the columns and rows repeated on each page ("Sheet1!$A:$B,Sheet1!$1:$2" as
		/// whole-column and whole-row regions), as <see cref="UpdatePrintAreasNamedReference"/>.
		/// </summary>
		internal void UpdatePrintTitlesNamedReference( Workbook workbook, string name, bool addToNamedReferences, ref NamedReference namedReference, out bool isNewRef )
		{
			Worksheet worksheet = (Worksheet)this.AssociatedSheet;
			int lastRow = worksheet.Rows.MaxCount - 1;
			int lastColumn = worksheet.Columns.MaxCount - 1;

			StringBuilder formula = new StringBuilder( "=" );
			if ( this.ColumnsToRepeatAtLeft != null )
			{
				WorksheetRegion columns = new WorksheetRegion( worksheet, 0, this.ColumnsToRepeatAtLeft.StartIndex, lastRow, this.ColumnsToRepeatAtLeft.EndIndex, false );
				formula.Append( columns.ToString( CellReferenceMode.A1, true, false, false ) );
			}

			if ( this.RowsToRepeatAtTop != null )
			{
				if ( formula.Length > 1 )
					formula.Append( ',' );

				WorksheetRegion rows = new WorksheetRegion( worksheet, this.RowsToRepeatAtTop.StartIndex, 0, this.RowsToRepeatAtTop.EndIndex, lastColumn, false );
				formula.Append( rows.ToString( CellReferenceMode.A1, true, false, false ) );
			}

			this.UpdateNamedReference( workbook, name, formula.ToString(), addToNamedReferences, ref namedReference, out isNewRef );
		}

		private void UpdateNamedReference( Workbook workbook, string name, string formula, bool addToNamedReferences, ref NamedReference namedReference, out bool isNewRef )
		{
			isNewRef = namedReference == null;

			if ( isNewRef && addToNamedReferences )
			{
				namedReference = workbook.NamedReferences.Add( name, formula, this.AssociatedSheet );
				return;
			}

			if ( isNewRef )
			{
				namedReference = new NamedReference( workbook.NamedReferences, this.AssociatedSheet );
				namedReference.IsInitializing = true;
				namedReference.SetFormula( formula, CellReferenceMode.A1 );
				namedReference.Name = name;
				namedReference.IsInitializing = false;
				return;
			}

			namedReference.SetFormula( formula, CellReferenceMode.A1 );
		}
	}
}
