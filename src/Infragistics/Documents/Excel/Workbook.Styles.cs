namespace Infragistics.Documents.Excel
{
	// The cell styles of the workbook, made when first asked for.
	public partial class Workbook
	{
		private WorkbookStyleCollection styles;
		private int defaultFontVersion;

		/// <summary>
		/// Changes whenever the default font (the Normal style's font) changes.
		/// </summary>
		internal int DefaultFontVersion
		{
			get { return this.defaultFontVersion; }
		}

		internal void OnDefaultFontChanged()
		{
			this.defaultFontVersion++;
		}

		/// <summary>
		/// The cell styles of the workbook.
		/// </summary>
		public WorkbookStyleCollection Styles
		{
			get
			{
				if ( this.styles == null )
					this.styles = new WorkbookStyleCollection( this );

				return this.styles;
			}
		}
	}
}
