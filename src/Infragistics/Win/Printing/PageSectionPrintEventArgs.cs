using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Base class from which events args classes for events fired during the printing of a page section are derived.
	/// </summary>
	public abstract class PageSectionPrintEventArgs : EventArgs
	{
		/// <summary>
		/// All fields are set once in the constructor and only read afterwards, so the args
		/// describe a single section print.
		/// </summary>
		private UltraPrintDocument document;
		private Graphics graphics;
		private PageSettings pageSettings;
		private Rectangle availableRect;
		private PageSection section;

        /// <summary>
        /// Initializes a new <see cref="PageSectionPrintEventArgs"/>
        /// </summary>
        /// <param name="document">The document being printed</param>
        /// <param name="graphics">The <see cref="System.Drawing.Graphics"/> being used for the printing operation.</param>
        /// <param name="pageSettings">The <see cref="System.Drawing.Printing.PageSettings"/> for the page that will contain the section.</param>
        /// <param name="availableRect">The available <see cref="Rectangle"/> within which this section is to be printed.</param>
        /// <param name="section">The section being printed.</param>
		protected PageSectionPrintEventArgs( UltraPrintDocument document, Graphics graphics, PageSettings pageSettings, Rectangle availableRect, PageSection section ) 
		{
			// The arguments are stored as given, with no null checks; the Rect properties
			// dereference section, so a null section only fails when one of them is read.
			this.document		= document;
			this.graphics		= graphics;
			this.pageSettings	= pageSettings;
			this.availableRect	= availableRect;
			this.section		= section;
		}

		/// <summary>
		/// Returns the document that fired the event.
		/// </summary>
		public UltraPrintDocument Document
		{
			get { return this.document; }
		}

		/// <summary>
		/// Returns the graphics surface on which printing will occur.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// Returns the PageSettings for the document that is printing.
		/// </summary>
		public PageSettings PageSettings
		{
			get { return this.pageSettings; }
		}

		/// <summary>
		/// Rectangle representing the overall area for the header/footer section within the available area.
		/// </summary>
		public Rectangle RectOverall
		{
			// The four Rect properties are computed on every read from SectionRect, so a derived
			// class that overrides SectionRect changes all of them at once.
			get { return this.section.GetSectionArea( this.SectionRect, PageSectionArea.Overall ); }
		}

		/// <summary>
		/// Rectangle representing the area for the header/footer section within the available area and bordered by the section's border properties.
		/// </summary>
		public Rectangle RectInsideBorders
		{
			get { return this.section.GetSectionArea( this.SectionRect, PageSectionArea.WithinBorders ); }
		}

		/// <summary>
		/// Rectangle representing the area for the header/footer section within the available area and bordered by the section's border properties and margins.
		/// </summary>
		public Rectangle RectInsideMargins
		{
			get { return this.section.GetSectionArea( this.SectionRect, PageSectionArea.WithinMargins ); }
		}

		/// <summary>
		/// Rectangle representing the area for the header/footer section within the available area and bordered by the section's border properties, margins and padding.
		/// </summary>
		public Rectangle RectInsidePadding
		{
			get { return this.section.GetSectionArea( this.SectionRect, PageSectionArea.WithinPadding ); }
		}

		/// <summary>
		/// Returns the rectangle for the section (including margins, borders and padding)
		/// </summary>
		protected virtual Rectangle SectionRect
		{
			// By default the section fills the whole available area; header and footer args
			// override this with the measured or printed section rectangle.
			get { return this.availableRect; }
		}

		/// <summary>
		/// Returns the area that is available to the section.
		/// </summary>
		protected Rectangle AvailableRect
		{
			// Exposed separately from SectionRect so derived classes can still reach the raw
			// available area after overriding SectionRect.
			get { return this.availableRect; }
		}
	}
}
