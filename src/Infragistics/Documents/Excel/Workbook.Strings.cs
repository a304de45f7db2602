using System;

namespace Infragistics.Documents.Excel
{
	// The workbook-wide caches of strings and fonts: the shared string table the string elements of cells join and
	// the fonts of the formatting runs of rich text. The file formats set no limit the caches check; the loaders set
	// the default font (the first font of the file).
	public partial class Workbook
	{
		private GenericCachedCollection<WorkbookFontData> fonts;
		private SharedStringTable sharedStringTable;

		/// <summary>
		/// The fonts of the workbook, one element per distinct font value.
		/// </summary>
		internal GenericCachedCollection<WorkbookFontData> Fonts
		{
			get
			{
				if ( this.fonts == null )
					this.fonts = new GenericCachedCollection<WorkbookFontData>( null, this, 0 );

				return this.fonts;
			}
		}

		/// <summary>
		/// The shared string table of the workbook, one element per distinct string.
		/// </summary>
		internal SharedStringTable SharedStringTable
		{
			get
			{
				if ( this.sharedStringTable == null )
					this.sharedStringTable = new SharedStringTable( this );

				return this.sharedStringTable;
			}
		}
	}
}
