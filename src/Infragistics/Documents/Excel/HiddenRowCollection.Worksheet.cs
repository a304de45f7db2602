using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel
{
	// The part of HiddenRowCollection that uses the worksheet: the hidden name "Z_{view id}_.wvu.Rows"
	// a custom view's hidden rows are saved as, scoped to the worksheet.
	internal partial class HiddenRowCollection
	{
		/// <summary>
		/// The hidden name of the rows (null when there are none).
		/// </summary>
		internal NamedReference CreateNamedReference()
		{
			if ( this.Count == 0 || this.worksheet.Workbook == null )
				return null;

			StringBuilder formula = new StringBuilder( "=" );
			for ( int i = 0; i < this.indexes.RangeCount; i++ )
			{
				if ( i > 0 )
					formula.Append( ',' );

				int first = this.indexes.GetRangeStart( i );
				int last = this.indexes.GetRangeEnd( i );
				WorksheetRegion region = this.GetRegion( first, last );
				formula.Append( region.ToString( CellReferenceMode.A1, true, false, false ) );
			}

			string name = string.Format( CultureInfo.InvariantCulture, "Z_{0}_.wvu.Rows",
				this.customView.Id.ToString( "D" ).Replace( "-", "_" ).ToUpper( CultureInfo.InvariantCulture ) );

			NamedReference namedReference = new NamedReference( this.worksheet.Workbook.NamedReferences, this.worksheet );
			namedReference.IsInitializing = true;
			namedReference.SetFormula( formula.ToString(), CellReferenceMode.A1 );
			namedReference.Name = name;
			namedReference.Hidden = true;
			namedReference.IsInitializing = false;
			return namedReference;
		}

		// The whole rows from first to last.
		private WorksheetRegion GetRegion( int first, int last )
		{
			return new WorksheetRegion( this.worksheet, first, 0, last, this.worksheet.Columns.MaxCount - 1, false );
		}
	}
}
