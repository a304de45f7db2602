using System.Text;

namespace Infragistics.Documents.Excel
{
	// The part of WorksheetRegion that uses the region addresses of the sheet side: the region as formula text, as
	// the filter settings, the sort settings and the custom views' hidden rows and columns write it.
	public partial class WorksheetRegion
	{
		/// <summary>
		/// The address of the region.
		/// </summary>
		internal WorksheetRegionAddress Address
		{
			get { return new WorksheetRegionAddress( this.FirstRow, this.LastRow, (short)this.FirstColumn, (short)this.LastColumn ); }
		}

		/// <summary>
		/// The region as formula text in the reference mode, with the worksheet's name in front when
		/// includeWorksheetName is true (quoted when the name is not a plain word), and with relative or absolute rows
		/// and columns.
		/// </summary>
		internal string ToString( CellReferenceMode cellReferenceMode, bool includeWorksheetName, bool useRelativeRow, bool useRelativeColumn )
		{
			string sheetName = null;
			if ( includeWorksheetName && this.Worksheet != null )
				sheetName = FormatSheetName( this.Worksheet.Name ) + "!";

			WorksheetRegionAddress address = this.Address;
			WorkbookFormat format = this.Worksheet != null && this.Worksheet.Workbook != null ? this.Worksheet.Workbook.CurrentFormat : WorkbookFormat.Excel2007;
			return address.ToString( useRelativeRow, useRelativeColumn, format, cellReferenceMode, sheetName );
		}

		// A sheet name in a formula is put in single quotes (a quote in it doubled) unless it is made of letters,
		// digits, underscores and periods and does not start with a digit.
		internal static string FormatSheetName( string name )
		{
			bool needsQuotes = name.Length == 0 || char.IsDigit( name[ 0 ] );
			foreach ( char c in name )
			{
				if ( !char.IsLetterOrDigit( c ) && c != '_' && c != '.' )
				{
					needsQuotes = true;
					break;
				}
			}

			if ( !needsQuotes )
				return name;

			StringBuilder quoted = new StringBuilder( "'" );
			quoted.Append( name.Replace( "'", "''" ) );
			quoted.Append( '\'' );
			return quoted.ToString();
		}
	}
}
