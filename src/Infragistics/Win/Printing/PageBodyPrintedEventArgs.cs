using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event argument for the <see cref="UltraPrintDocument.AfterPageBodyPrint"/> event.
	/// </summary>
	public class PageBodyPrintedEventArgs : PageSectionPrintEventArgs
	{
		/// <summary>
		/// Kept as a field so Section can return it; the base class keeps its own copy for
		/// computing the rectangles.
		/// </summary>
		private PageSection section;

        /// <summary>
        /// Initializes a new <see cref="PageBodyPrintedEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed</param>
        /// <param name="graphics">The <see cref="System.Drawing.Graphics"/> being used for the printing operation.</param>
        /// <param name="pageSettings">The <see cref="System.Drawing.Printing.PageSettings"/> for the page that will contain the section.</param>
        /// <param name="availableRect">The available <see cref="Rectangle"/> within which this section is to be printed.</param>
        /// <param name="section">The section being printed.</param>
		public PageBodyPrintedEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, PageSection section ) : 
			base( document, graphics, pageSettings, availableRect, section) 
		{
			// The same section is passed to the base, so Section and the Rect properties describe
			// the same object.
			this.section = section;
		}

		/// <summary>
		/// Returns the page body section
		/// </summary>
		public PageSection Section
		{
			get { return this.section; }
		}
	}
}
