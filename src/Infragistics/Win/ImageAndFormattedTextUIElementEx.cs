/*
 * Holds an image and formatted text for its owner to set directly and answers the base element's
 * provider questions from those fields. The constructor passes the element itself as its provider,
 * so the explicit interface members read the stored value, image, scaling, image padding and wrap
 * setting, and fixed answers cover borders, cursor, other paddings, text placement and shadows.
 * Alignments are the exception: InitElementAppearance supplies only the ones set to a non-Default
 * value and asks the parent for the rest of the requested appearance. Every property setter
 * dirties the child elements after storing the value.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win
{
	/// <summary>
	/// An <see cref="ImageAndFormattedTextUIElement"/> that is its own provider: its owner sets the formatted value,
	/// the image, the alignments of both, the image's scaling and padding and whether the text wraps.
	/// </summary>
	public class ImageAndFormattedTextUIElementEx : ImageAndFormattedTextUIElement, IUIElementImageAndFormattedTextProvider
	{
		#region Private Members

		/// <summary>
		/// The value and image are returned as stored, null included.
		/// </summary>
		private ParsedFormattedTextValue value;
		private Image image;
		/// <summary>
		/// Default alignments are not applied here; InitElementAppearance then leaves that
		/// alignment to the parent.
		/// </summary>
		private HAlign textHAlign = HAlign.Default;
		private VAlign textVAlign = VAlign.Default;
		private HAlign imageHAlign = HAlign.Default;
		private VAlign imageVAlign = VAlign.Default;
		/// <summary>
		/// By default the image is not scaled and has no padding; both are handed to the base
		/// element as set.
		/// </summary>
		private ScaleImage scaleImage = Infragistics.Win.ScaleImage.Never;
		private Size scaledImageSize = Size.Empty;
		private Size imagePadding = Size.Empty;
		private bool wrapText = true;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates the element.
		/// </summary>
		public ImageAndFormattedTextUIElementEx(UIElement parent) : base(parent)
		{
			// Passing the element itself as the provider makes the explicit interface members
			// below the answers to the base element's questions.
			this.InitProvider(this);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The formatted text shown.</summary>
		public ParsedFormattedTextValue Value
		{
			get { return this.value; }
			// Each setter stores first and then dirties the child elements, even when the value is
			// unchanged.
			set { this.value = value; this.DirtyChildElements(); }
		}

		/// <summary>The image shown, or null.</summary>
		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.DirtyChildElements(); }
		}

		/// <summary>The horizontal alignment of the text.</summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set { this.textHAlign = value; this.DirtyChildElements(); }
		}

		/// <summary>The vertical alignment of the text.</summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set { this.textVAlign = value; this.DirtyChildElements(); }
		}

		/// <summary>The horizontal alignment of the image.</summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set { this.imageHAlign = value; this.DirtyChildElements(); }
		}

		/// <summary>The vertical alignment of the image.</summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set { this.imageVAlign = value; this.DirtyChildElements(); }
		}

		/// <summary>When the image is scaled.</summary>
		public ScaleImage ScaleImage
		{
			get { return this.scaleImage; }
			set { this.scaleImage = value; this.DirtyChildElements(); }
		}

		/// <summary>The size of a scaled image.</summary>
		public Size ScaledImageSize
		{
			get { return this.scaledImageSize; }
			set { this.scaledImageSize = value; this.DirtyChildElements(); }
		}

		/// <summary>The space round the image.</summary>
		public Size ImagePadding
		{
			get { return this.imagePadding; }
			set { this.imagePadding = value; this.DirtyChildElements(); }
		}

		/// <summary>True to wrap the text.</summary>
		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; this.DirtyChildElements(); }
		}

		#endregion // Properties

		#region IUIElementImageAndFormattedTextProvider

		ParsedFormattedTextValue IUIElementImageAndFormattedTextProvider.GetValue(ImageAndFormattedTextUIElement element) { return this.value; }
		Image IUIElementImageAndFormattedTextProvider.GetImage(ImageAndFormattedTextUIElement element) { return this.image; }

		/// <summary>
		/// Example: with TextHAlign and TextVAlign requested, textHAlign Center and textVAlign
		/// Default, the appearance gets Center, the TextHAlign flag is cleared, and only TextVAlign
		/// goes on to the parent. Skipping the parent when element is the parent keeps the parent
		/// from being asked about itself.
		/// </summary>
		void IUIElementImageAndFormattedTextProvider.InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.textHAlign != HAlign.Default && (requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				appearance.TextHAlign = this.textHAlign;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if (this.textVAlign != VAlign.Default && (requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = this.textVAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			if (this.imageHAlign != HAlign.Default && (requestedProps & AppearancePropFlags.ImageHAlign) != 0)
			{
				appearance.ImageHAlign = this.imageHAlign;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}

			if (this.imageVAlign != VAlign.Default && (requestedProps & AppearancePropFlags.ImageVAlign) != 0)
			{
				appearance.ImageVAlign = this.imageVAlign;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}

			// The rest comes from the parent.
			if (null != this.Parent && element != this.Parent)
				this.Parent.ResolveAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// The remaining answers are fixed: no border, all sides, no cursor, no element or text
		/// padding, default text placement with UseTextPlacement false so the alignments place the
		/// text, and no image shadow or reserved shadow space.
		/// </summary>
		UIElementBorderStyle IUIElementImageAndFormattedTextProvider.GetBorderStyle(ImageAndFormattedTextUIElement element) { return UIElementBorderStyle.None; }
		Border3DSide IUIElementImageAndFormattedTextProvider.GetBorderSides(ImageAndFormattedTextUIElement element) { return Border3DSide.All; }
		Cursor IUIElementImageAndFormattedTextProvider.GetCursor(ImageAndFormattedTextUIElement element) { return null; }
		Size IUIElementImageAndFormattedTextProvider.GetPadding(ImageAndFormattedTextUIElement element) { return Size.Empty; }
		/// <summary>
		/// Image padding, scaled size and scaling come from the fields the owner sets.
		/// </summary>
		Size IUIElementImageAndFormattedTextProvider.GetImagePadding(ImageAndFormattedTextUIElement element) { return this.imagePadding; }
		Size IUIElementImageAndFormattedTextProvider.GetTextPadding(ImageAndFormattedTextUIElement element) { return Size.Empty; }
		TextPlacement IUIElementImageAndFormattedTextProvider.GetTextPlacement(ImageAndFormattedTextUIElement element) { return TextPlacement.Default; }
		bool IUIElementImageAndFormattedTextProvider.UseTextPlacement(ImageAndFormattedTextUIElement element) { return false; }
		bool IUIElementImageAndFormattedTextProvider.ShadowImage(ImageAndFormattedTextUIElement element) { return false; }
		bool IUIElementImageAndFormattedTextProvider.ReserveShadowSpace(ImageAndFormattedTextUIElement element) { return false; }
		Size IUIElementImageAndFormattedTextProvider.GetScaledImageSize(ImageAndFormattedTextUIElement element) { return this.scaledImageSize; }
		ScaleImage IUIElementImageAndFormattedTextProvider.ScaleImage(ImageAndFormattedTextUIElement element) { return this.scaleImage; }
		/// <summary>
		/// The computed image rectangle is left as it is.
		/// </summary>
		void IUIElementImageAndFormattedTextProvider.AdjustImageDisplayRect(ImageAndFormattedTextUIElement element, ref Rectangle imageDisplayRect) { }
		/// <summary>
		/// Maps wrapText to True or False, never Default, which the interface reserves for letting
		/// the text's blocks decide.
		/// </summary>
		DefaultableBoolean IUIElementImageAndFormattedTextProvider.WrapText(ImageAndFormattedTextUIElement element) { return this.wrapText ? DefaultableBoolean.True : DefaultableBoolean.False; }

		#endregion // IUIElementImageAndFormattedTextProvider
	}
}
