using System.Drawing;
using Infragistics.Win.Layout;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement for the area that contains the scroll arrows and the dropdown-button in 
	/// the preview area of a gallery tool.
	/// </summary>
	public class GalleryPreviewButtonAreaUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the GalleryPreviewButtonAreaUIElement class.
		/// </summary>
		/// <param name="parentElement">The parent of this element.</param>
		public GalleryPreviewButtonAreaUIElement(UIElement parentElement)
			: base(parentElement)
		{
		}

		#endregion // Constructor

		#region Base Class Override

		/// <summary>
		/// Gets which borders are displayed by this object.
		/// </summary>
		public override Border3DSide BorderSides
		{
			// There is no left side, so the left edge stays open beside the preview and the drop
			// shadow drawn in DrawBackColor covers it.
			get { return Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom; }
		}

        /// <summary>
        /// Returns the border style that will be used.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
        }

		/// <summary>
		/// Draws the background for the element.
		/// </summary>
		/// <param name="drawParams">Parameters for drawing. These include the Graphics object and the coordinates where it should be drawn.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// The button area was drawn by the GalelryPreviewBackgroundUIElement. However, 
			// it still has an element border that it needs to draw. We'll only draw a 
			// portion of its border in this element.
			base.DrawBackColor(ref drawParams);

			// Without a manager the style cannot be resolved, so only the base background is
			// drawn.
			UltraToolbarsManager tbManager = this.ToolbarsManager;
			if (tbManager == null)
				return;

			ToolbarStyle style = tbManager.StyleResolved;
			// Only these two styles get the shadow; Office2013 and the rest draw no shadow.
			if (style == ToolbarStyle.ScenicRibbon || style == ToolbarStyle.Office2010)
			{
				// Draw the shadow for the left-edge of the button area. The shadow will
				// be drawn using a gradient.
				Rectangle rect = this.Rect;

				// The shadow will go from 4-pixels from the left-edge of the button 
				// area and fade off back at its left edge.
				Rectangle gradientRect = new Rectangle(rect.X - 1, rect.Y, 4, rect.Height);
				// For example, with rect.X = 100 the gradient spans x 99 to 102, alpha 45 fading
				// to 0, starting one pixel left of the element.
				using (LinearGradientBrush gradientBrush = new LinearGradientBrush(
					gradientRect,
					Color.FromArgb(45, Color.Black),
					Color.FromArgb(0, Color.Black),
					LinearGradientMode.Horizontal))
				{
					// Draw a rectangle, but only the first 3 pixels wide. Leave the
					// right-most pixel undrawn so it will be overwritten by the 
					// GalleryPreviewBackgroundUIElement;
					Rectangle drawRect = new Rectangle(rect.X, rect.Y, 3, rect.Height);
					// The fill covers x 100 to 102, so it starts slightly into the gradient rather
					// than at full strength.
					drawParams.Graphics.FillRectangle(gradientBrush, drawRect);
				}
			}
		}

		/// <summary>
		/// Initializes the appearance for the element.
		/// </summary>
		/// <param name="appearance">The appearance to modify.</param>
		/// <param name="requestedProps">Indicates the properties that are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With no manager nothing is resolved here, and the flags stay set for later
			// resolution.
			UltraToolbarsManager tbManager = this.ToolbarsManager;
			if (tbManager == null)
				return;

			ToolbarStyle style = tbManager.StyleResolved;
			switch (style)
			{
				case ToolbarStyle.ScenicRibbon:
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.GalleryPreviewButtonAreaGradientLight;
						// Each resolved property is cleared from requestedProps so nothing later
						// overwrites it.
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
					
					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = ScenicRibbonColorTable.Colors.GalleryPreviewButtonAreaGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					break;
				}
				case ToolbarStyle.Office2010:
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2010ColorTable.Colors.GalleryPreviewButtonAreaGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
					{
						appearance.BackColor2 = Office2010ColorTable.Colors.GalleryPreviewButtonAreaGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.Vertical;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
					break;
				}
				// Office2013 uses a flat colour: BackColor2 is not set and the gradient style is
				// None.
				case ToolbarStyle.Office2013:
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Office2013ColorTable.Colors.GalleryPreviewButtonAreaGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
					break;
				}
				// Other styles get a transparent back, so whatever is behind the element shows
				// through.
				default:
				{
					if ((requestedProps & AppearancePropFlags.BackColor) != 0)
					{
						appearance.BackColor = Color.Transparent;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Positions the elements child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Calling this property has the added side-effect of causing the child elements that 
			// no longer apply to realize it (GalleryPreviewScrollDownButtonUIElement and 
			// GalleryPreviewDropDownButtonUIElement will realize the event when appropriate).
			UIElementsCollection childElements = this.ChildElements;
			// The old children are held in the local childElements for reuse; nulling the field
			// makes ChildElements rebuild an empty collection so only the three buttons added
			// below remain.
			this.childElementsCollection = null;


			// Uses ToolbarsManager without a null check, unlike DrawBackColor and InitAppearance.
			Rectangle inRect;
			// the spinner and dropdown button are supposed to bleed right in scenic ribbon, so don't inset them
			switch (this.ToolbarsManager.StyleResolved)
			{
				case ToolbarStyle.Office2007:
				case ToolbarStyle.ScenicRibbon:
				case ToolbarStyle.Office2010:
				case ToolbarStyle.Office2013:
					inRect = this.Rect;
					break;
				default:
					inRect = this.RectInsideBorders;
					break;
			}
			
			// Integer division; for a height of 64, the two scroll buttons get 21 each and the
			// drop-down button gets 22.
			int rectThird = inRect.Height / 3;

			// SCROLL UP button...
			GalleryPreviewScrollUpButtonUIElement scrollUpButton =
				(GalleryPreviewScrollUpButtonUIElement)ExtractExistingElement(childElements,
				typeof(GalleryPreviewScrollUpButtonUIElement), true);
			// Reuses the existing child when there is one, so its state carries over between
			// layouts.
			if (scrollUpButton == null)
				scrollUpButton = new GalleryPreviewScrollUpButtonUIElement(this);

			Rectangle scrollUpButtonRect = new Rectangle(
				inRect.Left, inRect.Top,
				inRect.Width, rectThird);
			scrollUpButton.Rect = scrollUpButtonRect;

			this.ChildElements.Add(scrollUpButton);

			// SCROLL DOWN button...
			GalleryPreviewScrollDownButtonUIElement scrollDownButton =
				(GalleryPreviewScrollDownButtonUIElement)ExtractExistingElement(childElements,
				typeof(GalleryPreviewScrollDownButtonUIElement), true);
			if (scrollDownButton == null)
				scrollDownButton = new GalleryPreviewScrollDownButtonUIElement(this);

			Rectangle scrollDownButtonRect = new Rectangle(
				inRect.Left, scrollUpButtonRect.Bottom,
				inRect.Width, rectThird);
			scrollDownButton.Rect = scrollDownButtonRect;

			this.ChildElements.Add(scrollDownButton);

			// DROPDOWN button...
			GalleryPreviewDropDownButtonUIElement dropDownButton =
				(GalleryPreviewDropDownButtonUIElement)ExtractExistingElement(childElements,
				typeof(GalleryPreviewDropDownButtonUIElement), true);
			if (dropDownButton == null)
				dropDownButton = new GalleryPreviewDropDownButtonUIElement(this);

			Rectangle dropDownButtonRect = new Rectangle(
				inRect.Left, scrollDownButtonRect.Bottom,
				inRect.Width, inRect.Bottom - scrollDownButtonRect.Bottom);
			dropDownButton.Rect = dropDownButtonRect;

			this.ChildElements.Add(dropDownButton);
		}

		#endregion // Base Class Override

		#region Private Properties

		/// <summary>
		/// The context must be a PopupGalleryTool; otherwise this is null and so is
		/// ToolbarsManager.
		/// </summary>
		private PopupGalleryTool GalleryTool { get { return this.GetContext() as PopupGalleryTool; } }
		private UltraToolbarsManager ToolbarsManager { get { return null != this.GalleryTool ? this.GalleryTool.ToolbarsManager : null; } }

		#endregion // Private Properties
	}
}
