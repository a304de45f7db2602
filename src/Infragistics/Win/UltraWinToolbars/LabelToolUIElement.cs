/*
 * Lays out a label tool's child elements inside its borders: an optional scaled image at the left,
 * centred vertically, then a text element filling the rest of the width. Borders and active
 * borders are off, and OnClick does nothing, so the element only displays. Each layout pass reuses
 * the image and text elements of the previous pass where they exist.
 */
using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Displays a label tool: its image and caption, with no button border and no click.
	/// </summary>
	public class LabelToolUIElement : ToolUIElement
	{
		internal LabelToolUIElement(UIElement parent, ToolBase tool)
			: base(parent, tool)
		{
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		protected internal override bool ActiveBorders
		{
			get { return false; }
		}

		/// <summary>
		/// A label is not a button: clicking it does nothing.
		/// </summary>
		protected internal override void OnClick()
		{
		}

		protected override void PositionChildElements()
		{
			// The previous children are kept so ExtractExistingElement can reuse them, and the
			// collection is dropped so only what this pass adds remains; with no tool, the element
			// ends with no children.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			ToolBase tool = this.Tool;
			if (tool == null)
				return;

			Rectangle rect = this.RectInsideBorders;
			int x = rect.X;

			if (tool.InstanceDisplaysImage)
			{
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Image;
				tool.ResolveAppearance(ref appearance, ref flags, false, false);

				Image image = appearance.Image != null ? appearance.GetImage(tool.ImageList) : null;

				if (image != null)
				{
					Size imageSize = tool.ImageSizeResolved;
					ImageUIElement imageElement = (ImageUIElement)ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

					if (imageElement == null)
						imageElement = new ImageUIElement(this, image);
					else
						imageElement.Image = image;

					imageElement.Scaled = true;
					// The image sits 2 pixels in and is centred; for example, with the inner rect
					// at X 10, Y 0 and height 24 and a 16x16 image, it lands at (12, 4) and the
					// text then starts at x 30.
					imageElement.Rect = new Rectangle(x + 2, rect.Y + (rect.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
					this.ChildElements.Add(imageElement);
					x = imageElement.Rect.Right + 2;
				}
			}

			if (tool.InstanceDisplaysText)
			{
				TextUIElement textElement = (TextUIElement)ExtractExistingElement(oldElements, typeof(TextUIElement), true);

				if (textElement == null)
					textElement = new TextUIElement(this, tool.CaptionResolved);
				else
					textElement.Text = tool.CaptionResolved;

				// Math.Max keeps the width at zero when the image already reaches past the right
				// edge.
				textElement.Rect = new Rectangle(x, rect.Y, Math.Max(0, rect.Right - x), rect.Height);
				this.ChildElements.Add(textElement);
			}
		}
	}
}
