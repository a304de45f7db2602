using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event arguments for the <see cref="UltraPrintDocument.AfterPagePrint"/> event.
	/// </summary>
	public class PagePrintedEventArgs : EventArgs
	{
		private UltraPrintDocument document;
		private Graphics graphics;
		private PageSettings pageSettings;
		private Rectangle headerRect;
		private Rectangle footerRect;
		private Rectangle pageBodyRect;
		/// <summary>
		/// HasMorePages, ReprintPage and Cancel start false and may be changed by handlers; the
		/// rectangles and settings are fixed at construction.
		/// </summary>
		private bool hasMorePages;
		private bool reprintPage;
		private bool cancel;

        /// <summary>
        /// Initializes a new <see cref="PagePrintedEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed.</param>
        /// <param name="graphics">The graphics context being printed on.</param>
        /// <param name="pageSettings">The page settings for the currently printed page.</param>
        /// <param name="headerRect">The <see cref="Rectangle"/> that represents the printed area for the page header.</param>
        /// <param name="footerRect">The <see cref="Rectangle"/> that represents the printed area for the page footer.</param>
        /// <param name="pageBodyRect">The <see cref="Rectangle"/> that represents the printed area for the page body.</param>
		public PagePrintedEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle headerRect, Rectangle footerRect, Rectangle pageBodyRect )
		{
			// The three rectangles report where each part was actually printed, so they may differ
			// from the area that was available.
			this.document     = document;
			this.graphics     = graphics;
			this.pageSettings = pageSettings;
			this.headerRect   = headerRect;
			this.footerRect   = footerRect;
			this.pageBodyRect = pageBodyRect;
		}

		/// <summary>
		/// Returns the document that fired the event.
		/// </summary>
		public UltraPrintDocument Document
		{
			get { return this.document; }
		}

		/// <summary>
		/// The graphics surface on which the document was printed.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// Gets the PageSettings for the printed page. 
		/// </summary>
		/// <remarks>
		/// The values of the PageSettings are read-only. If you need to change the PageSettings you must do so in an event such as BeforePageContentsPrint.
		/// </remarks>
		public PageSettings PageSettings
		{
			// Returned as the same instance that was passed in; changes made here come too late to
			// affect the page just printed.
			get { return this.pageSettings; }
		}

		/// <summary>
		/// Gets the Rectangle where the PageHeader was printed.
		/// </summary>
		public Rectangle HeaderRect
		{
			get { return this.headerRect; }
		}

		/// <summary>
		/// Gets the Rectangle where the PageFooter was printed.
		/// </summary>
		public Rectangle FooterRect
		{
			get { return this.footerRect; }
		}

		/// <summary>
		/// Gets the Rectangle where the body of the page was printed.
		/// </summary>
		public Rectangle PageBodyRect
		{
			get { return this.pageBodyRect; }
		}

		/// <summary>
		/// Gets or sets whether the document has more pages to print.
		/// </summary>
		public bool HasMorePages
		{
			get { return this.hasMorePages; }
			set { this.hasMorePages = value; }
		}

		/// <summary>
		/// Gets or sets whether the document should be printed before moving on to the next page in the document.
		/// </summary>
		public bool ReprintPage
		{
			get { return this.reprintPage; }
			// When true, the document is asked to print the current page again rather than moving
			// on to the next one.
			set { this.reprintPage = value; }
		}

		/// <summary>
		/// Indicates whether the printing operation should be cancelled.
		/// </summary>
		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
}
