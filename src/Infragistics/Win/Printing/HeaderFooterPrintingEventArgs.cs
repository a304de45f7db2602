using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Specifies the event argument for the <see cref="UltraPrintDocument.BeforeHeaderPrint"/> and <see cref="UltraPrintDocument.BeforeFooterPrint"/> events.
	/// </summary>
	/// <seealso cref="HeaderFooterPrintedEventArgs"/>
	public class HeaderFooterPrintingEventArgs : PageSectionPrintEventArgs
	{
		/// <summary>
		/// Kept as the derived type so Section and SectionRect can reach header/footer members such
		/// as CalculateSectionRect.
		/// </summary>
		private HeaderFooterPageSection section;
		private bool handled;

		/// <summary>
		/// Initializes a new <see cref="HeaderFooterPrintingEventArgs"/>
		/// </summary>
		/// <param name="document">The document being printed.</param>
		/// <param name="graphics">The graphics context being printed to.</param>
		/// <param name="pageSettings">The page settings for the page.</param>
		/// <param name="availableRect">The available area.</param>
        /// <param name="section">The section being printed.</param>
		public HeaderFooterPrintingEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, HeaderFooterPageSection section ) : 
			base( document, graphics, pageSettings, availableRect, section) 
		{
			// The same instance is also handed to the base constructor, which uses it for the Rect
			// properties.
			this.section = section;
		}

		/// <summary>
		/// Indicates whether the header/footer has been printed by the event recipient.
		/// </summary>
		public bool Handled
		{
			// Set to true when the handler has printed the header/footer itself.
			get => this.handled;
            set => this.handled = value;
        }

		/// <summary>
		/// Returns the section being processed
		/// </summary>
		public HeaderFooterPageSection Section
		{
			get => this.section;
        }

		/// <summary>
		/// Returns the rectangle for the section.
		/// </summary>
		protected override Rectangle SectionRect
		{
			// Recomputed on every read, so an explicit Height or the text measured against
			// Graphics decides the height; a footer rectangle is pushed to the bottom of
			// AvailableRect.
			get { return this.section.CalculateSectionRect( this.AvailableRect, this.Graphics ); }
		}
	}
}
