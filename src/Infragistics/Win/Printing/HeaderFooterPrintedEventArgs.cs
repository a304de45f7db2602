using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event argument for the <see cref="UltraPrintDocument.AfterHeaderPrint"/> and <see cref="UltraPrintDocument.AfterFooterPrint"/> events.
	/// </summary>
	/// <seealso cref="HeaderFooterPrintingEventArgs"/>
	public class HeaderFooterPrintedEventArgs : PageSectionPrintEventArgs
	{
		private HeaderFooterPageSection section;
		/// <summary>
		/// The rectangle actually used when printing, fixed at construction so the Rect properties
		/// report the printed area and not a recomputed one.
		/// </summary>
		private Rectangle sectionRect;

        /// <summary>
        /// Initializes a new <see cref="HeaderFooterPrintedEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed.</param>
        /// <param name="graphics">The graphics context being printed to.</param>
        /// <param name="pageSettings">The page settings for the page.</param>
        /// <param name="availableRect">The available area.</param>
        /// <param name="section">The section that was printed.</param>
        /// <param name="sectionRect">The area used to print the section.</param>
		public HeaderFooterPrintedEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, HeaderFooterPageSection section, Rectangle sectionRect) : 
			base( document, graphics, pageSettings, availableRect, section ) 
		{
			this.section = section;
			this.sectionRect = sectionRect;
		}

		/// <summary>
		/// Returns the section that was printed
		/// </summary>
		public HeaderFooterPageSection Section
		{
			get { return this.section; }
		}

		/// <summary>
		/// Returns the printed area represented by the overall rectangle for the section
		/// </summary>
		protected override Rectangle SectionRect
		{
			// Returns the stored printed rectangle rather than the available area used by the base
			// class.
			get { return this.sectionRect; }
		}
	}
}
