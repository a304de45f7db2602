using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event argument for the <see cref="UltraPrintDocument.BeforePageBodyPrint"/> event
	/// </summary>
	public class PageBodyPrintingEventArgs : PageSectionPrintEventArgs
	{
		/// <summary>
		/// Handled starts false; the section is kept here so handlers can read it through Section.
		/// </summary>
		private bool handled;
		private PageSection section;

        /// <summary>
        /// Initializes a new <see cref="PageBodyPrintingEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed</param>
        /// <param name="graphics">The <see cref="System.Drawing.Graphics"/> being used for the printing operation.</param>
        /// <param name="pageSettings">The <see cref="System.Drawing.Printing.PageSettings"/> for the page that will contain the section.</param>
        /// <param name="availableRect">The available <see cref="Rectangle"/> within which this section is to be printed.</param>
        /// <param name="section">The section being printed.</param>
        public PageBodyPrintingEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, PageSection section ) :
			base( document, graphics, pageSettings, availableRect, section) 
		{
			this.section = section;
		}

		/// <summary>
		/// Returns the page body section
		/// </summary>
		public PageSection Section
		{
			get { return this.section; }
		}

		/// <summary>
		/// Indicates whether the page body has been printed by the event recipient.
		/// </summary>
		public bool Handled
		{
			// Set to true when the handler has printed the page body itself.
			get { return this.handled; }
			set { this.handled = value; }
		}
	}
}
