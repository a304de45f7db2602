using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win
{
	/// <summary>
	/// What an <see cref="ImageAndFormattedTextUIElement"/> shows and how: its formatted text value, image, borders,
	/// paddings, alignments (through the appearance) and image scaling.
	/// </summary>
	public interface IUIElementImageAndFormattedTextProvider
	{
		/// <summary>The formatted text shown.</summary>
		ParsedFormattedTextValue GetValue(ImageAndFormattedTextUIElement element);
		/// <summary>The image shown, or null.</summary>
		Image GetImage(ImageAndFormattedTextUIElement element);
		/// <summary>Resolves the appearance of the element or one of its parts (alignments included).</summary>
		void InitElementAppearance(UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		/// <summary>The border style of the element.</summary>
		UIElementBorderStyle GetBorderStyle(ImageAndFormattedTextUIElement element);
		/// <summary>The sides of the element that have borders.</summary>
		Border3DSide GetBorderSides(ImageAndFormattedTextUIElement element);
		/// <summary>The cursor over the element, or null.</summary>
		Cursor GetCursor(ImageAndFormattedTextUIElement element);
		/// <summary>The space inside the element's borders round the image and text.</summary>
		Size GetPadding(ImageAndFormattedTextUIElement element);
		/// <summary>The space round the image.</summary>
		Size GetImagePadding(ImageAndFormattedTextUIElement element);
		/// <summary>The space round the text.</summary>
		Size GetTextPadding(ImageAndFormattedTextUIElement element);
		/// <summary>Where the text stands beside the image.</summary>
		TextPlacement GetTextPlacement(ImageAndFormattedTextUIElement element);
		/// <summary>True to place the text by <see cref="GetTextPlacement"/> rather than by the alignments.</summary>
		bool UseTextPlacement(ImageAndFormattedTextUIElement element);
		/// <summary>True to draw a shadow under the image.</summary>
		bool ShadowImage(ImageAndFormattedTextUIElement element);
		/// <summary>True to leave room for the image's shadow.</summary>
		bool ReserveShadowSpace(ImageAndFormattedTextUIElement element);
		/// <summary>The size of a scaled image.</summary>
		Size GetScaledImageSize(ImageAndFormattedTextUIElement element);
		/// <summary>When the image is scaled.</summary>
		ScaleImage ScaleImage(ImageAndFormattedTextUIElement element);
		/// <summary>Lets the provider move or resize the image's rectangle.</summary>
		void AdjustImageDisplayRect(ImageAndFormattedTextUIElement element, ref Rectangle imageDisplayRect);
		/// <summary>Whether the text wraps (Default: as its blocks say).</summary>
		DefaultableBoolean WrapText(ImageAndFormattedTextUIElement element);
	}
}
