using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel
{
	// The part of HiddenColumnCollection that uses the worksheet: the hidden name "Z_{view id}_.wvu.Cols"
	// a custom view's hidden columns are saved as, scoped to the worksheet.
	internal partial class HiddenColumnCollection : IEnumerable<WorksheetColumn>
	{
		/// <summary>
		/// The hidden name of the columns (null when there are none).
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

			string name = string.Format( CultureInfo.InvariantCulture, "Z_{0}_.wvu.Cols",
				this.customView.Id.ToString( "D" ).Replace( "-", "_" ).ToUpper( CultureInfo.InvariantCulture ) );

			NamedReference namedReference = new NamedReference( this.worksheet.Workbook.NamedReferences, this.worksheet );
			namedReference.IsInitializing = true;
			namedReference.SetFormula( formula.ToString(), CellReferenceMode.A1 );
			namedReference.Name = name;
			namedReference.Hidden = true;
			namedReference.IsInitializing = false;
			return namedReference;
		}

		// The whole columns from first to last.
		private WorksheetRegion GetRegion( int first, int last )
		{
			return new WorksheetRegion( this.worksheet, 0, first, this.worksheet.Rows.MaxCount - 1, last, false );
		}

		/// <summary>
		/// The hidden columns (made in the worksheet's column collection where they do not exist yet).
		/// </summary>
		public IEnumerator<WorksheetColumn> GetEnumerator()
		{
			foreach ( int index in this.indexes.GetItems() )
				yield return this.worksheet.Columns[ index ];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
