using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event argument for the <see cref="UltraPrintDocument.BeforePagePrint"/> event.
	/// </summary>
	public class PagePrintingEventArgs : PageSectionPrintEventArgs
	{
		/// <summary>
		/// Both flags start false and are read back by the document after the handlers return.
		/// </summary>
		private bool cancel;
		private bool handled;

        /// <summary>
        /// Initializes a new <see cref="PagePrintingEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed</param>
        /// <param name="graphics">The <see cref="System.Drawing.Graphics"/> being used for the printing operation.</param>
        /// <param name="pageSettings">The <see cref="System.Drawing.Printing.PageSettings"/> for the page that will contain the section.</param>
        /// <param name="availableRect">The available <see cref="Rectangle"/> within which this section is to be printed.</param>
        /// <param name="section">The section being printed.</param>
		public PagePrintingEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, PageSection section ) : 
			base( document, graphics, pageSettings, availableRect, section ) { }

		/// <summary>
		/// Indicates whether the printing operation should be cancelled.
		/// </summary>
		public bool Cancel
		{
			// Setting this to true asks the document to stop the print operation.
			get { return this.cancel; }
			set { this.cancel = value; }
		}

		/// <summary>
		/// Indicates whether the body of the page has been printed by the event recipient.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			// Set to true when the handler has drawn the page itself.
			set { this.handled = value; }
		}
	}
}
