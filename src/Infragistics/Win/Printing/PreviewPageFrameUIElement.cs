namespace Infragistics.Win.Printing
{
    using System.Drawing;
    using System.Drawing.Design;

    using System.Windows.Forms;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.Layout;
    using Infragistics.Win.Printing;
    using Infragistics.Win;
    using Infragistics.Shared;

	/// <summary>
	/// UIElement for a preview page together with its shadow and page number.
	/// </summary>
	public class PreviewPageFrameUIElement : UIElement
	{
		#region Private Variables

		private UltraPreviewPageInfo page;

		private PreviewPageUIElement pageElement;
		private PreviewPageShadowUIElement shadowRightElement;
		private PreviewPageShadowUIElement shadowBottomElement;
		private PreviewPageNumberUIElement pageNumberElement;

		private Rectangle pageRect;
		private Rectangle shadowRightRect;
		private Rectangle shadowBottomRect;
		private Rectangle pageNumberRect;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Creates an instance of the PreviewPageFrameUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement.</param>
		/// <param name="page">The page shown by this element.</param>
		public PreviewPageFrameUIElement( PreviewPageAreaUIElement parent, UltraPreviewPageInfo page ) : base( parent )
		{
			this.Initialize( page );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Returns the associated UltraPreviewPageInfo object.
		/// </summary>
		public UltraPreviewPageInfo Page
		{
			get { return this.page; }
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get { return this.Control as UltraPrintPreviewControlBase; }
		}

		private PreviewPageUIElement PageElement
		{
			get
			{
				// The page element is reused, and its page is refreshed on every access.
				if ( this.pageElement == null )
					this.pageElement = new PreviewPageUIElement( this, page );
				else
					this.pageElement.Initialize( page );

				return this.pageElement;
			}
		}

		private PreviewPageNumberUIElement PageNumberElement
		{
			get
			{
				if ( this.pageNumberElement == null )
					this.pageNumberElement = new PreviewPageNumberUIElement( this, 0 );
				return this.pageNumberElement;
			}
		}

		private PreviewPageShadowUIElement ShadowRightElement
		{
			get
			{
				if ( this.shadowRightElement == null )
					this.shadowRightElement = new PreviewPageShadowUIElement( this );
				return this.shadowRightElement;
			}
		}

		private PreviewPageShadowUIElement ShadowBottomElement
		{
			get
			{
				if ( this.shadowBottomElement == null )
					this.shadowBottomElement = new PreviewPageShadowUIElement( this );
				return this.shadowBottomElement;
			}
		}

		#endregion // Properties

		#region MemberMethods

		internal Rectangle PageRect
		{
			get { return this.pageRect; }
			set { this.pageRect = value; }
		}

		internal Rectangle ShadowRightRect
		{
			get { return this.shadowRightRect; }
			set { this.shadowRightRect = value; }
		}

		internal Rectangle ShadowBottomRect
		{
			get { return this.shadowBottomRect; }
			set { this.shadowBottomRect = value; }
		}

		internal Rectangle PageNumberRect
		{
			get
			{
				return this.pageNumberRect;
			}
			set { this.pageNumberRect = value; }
		}

		internal void Initialize( UltraPreviewPageInfo page )
		{
			this.page = page;
			// The page info is the primary context, which lets ExtractExistingElement match this
			// frame to its page.
			this.PrimaryContext = page;
		}

		#endregion // Member Methods

		#region Base Class Overrides

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The frame's own back color is transparent, so only its children (page, shadow and
			// number) are drawn.
			if (Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
			{
				appearance.BackColor	= Color.Transparent;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#region PositionChildElements

		/// <summary>
		/// Virtual method called to position the child elements when the size of the parent changes. Derived classes need to override this to position its child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The frame rebuilds its children from the rectangles the page area assigned; an empty
			// rectangle leaves out that part.
			this.ChildElements.Clear();

			if ( this.page == null )
				return;

			// Position the shadow elements to the right and beneath the page rect
			//
			if ( !this.shadowRightRect.IsEmpty )
			{
				this.ShadowRightElement.Rect = this.shadowRightRect;
				this.ChildElements.Add(this.ShadowRightElement);
			}

			if ( !this.shadowBottomRect.IsEmpty )
			{
				this.ShadowBottomElement.Rect = this.shadowBottomRect;
				this.ChildElements.Add(this.ShadowBottomElement);
			}

			// Position the page number element
			//
			if ( !this.pageNumberRect.IsEmpty )
			{
				this.PageNumberElement.Rect = this.pageNumberRect;
				// The number is refreshed every layout because Initialize can change the frame's
				// page.
				this.PageNumberElement.Initialize( page.PageNumber );
				this.ChildElements.Add(this.PageNumberElement);
			}

			// Position the page element
			//
			this.PageElement.Rect = this.pageRect;
			this.ChildElements.Add(this.PageElement);
		}
		
		#endregion // PositionChildElements

		#endregion // Base Class Overrides
	}
}
