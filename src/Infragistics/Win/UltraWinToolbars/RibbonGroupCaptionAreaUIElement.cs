/*
 * Lays out and draws the caption band of a ribbon group. On each layout, PositionChildElements
 * rebuilds the children. If the group shows a dialog box launcher, the launcher element is sized
 * from the ribbon metrics, placed at the right and centred vertically, and the text area is
 * narrowed by the launcher's width plus 2 pixels. The remaining area gets an image-and-text
 * element that is filled from the group caption and its resolved caption appearance. Both children
 * are created on first use and reused afterwards. The group is found through the element context
 * chain. The region, borders and descendant search are adapted to rounded group borders, high
 * contrast mode and the launcher tool.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// UIElement associated to a <see cref="RibbonGroup"/> caption area
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>RibbonGroupCaptionAreaUIElement</b> class represents the caption area of a ribbon group.
	/// It draws the caption band associated with a <see cref="RibbonGroup"/> as well as an element representing
	/// the <see cref="RibbonGroup.DialogBoxLauncherTool"/> when it is visible.
	/// </para>
	/// </remarks>
	/// <seealso cref="RibbonGroupDialogBoxLauncherUIElement"/>
	public class RibbonGroupCaptionAreaUIElement : Infragistics.Win.UIElement
	{
		#region Member Variables

        /// <summary>
        /// Created once by TextImageElement and reused on every layout.
        /// </summary>
        private ImageAndTextUIElementEx textImageElement;
        /// <summary>
        /// Created once by DialogBoxLauncherElement; layout and the key tip provider read this same
        /// instance.
        /// </summary>
        private RibbonGroupDialogBoxLauncherUIElement advancedElement;

		#endregion //Member Variables

		#region Ctor

		internal RibbonGroupCaptionAreaUIElement( RibbonGroupUIElement parent )
			: base( parent )
		{
		}
		#endregion //Ctor

		#region Base Class Overrides

		#region DialogBoxLauncherElement

		internal RibbonGroupDialogBoxLauncherUIElement DialogBoxLauncherElement
		{
			get
			{
                // Created on first access, so the key tip provider can read it even before the
                // launcher has been positioned.
                if (advancedElement == null)
                    advancedElement = new RibbonGroupDialogBoxLauncherUIElement(this);

                return advancedElement;
			}
		}
		#endregion //DialogBoxLauncherElement	
    
		#region Group

		internal RibbonGroup Group
		{
			get
			{
				// GetContext can return null; PositionChildElements and InitAppearance check for
				// that before using the group.
				return this.GetContext( typeof( RibbonGroup ) ) as RibbonGroup;
			}
		}
		#endregion //Group	
	
		#region TextImageElement

		private ImageAndTextUIElementEx TextImageElement
		{
			get
			{
                if ( this.textImageElement == null )
                    this.textImageElement = new ImageAndTextUIElementEx( this );

				return this.textImageElement;
			}
		}
		#endregion //TextImageElement	
    
		#region ClipSelf

		/// <summary>
		/// Indicates whether the <see cref="UIElement.DrawingRegion"/> should be intersected
		/// with the <see cref="Graphics.Clip"/> before drawing and children are positional.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		#endregion //ClipSelf

		#region ContinueDescendantSearch
		/// <summary>
		/// Under this element, only the group's dialog box launcher tool can be found. A search
		/// carrying a tool context therefore goes deeper only for that tool, and searches with no
		/// tool context always continue.
		/// </summary>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			if ( contexts != null )
			{
				for( int i = 0; i < contexts.Length; i++ )
				{
					if (contexts[i] is ToolBase)
					{
						ToolBase tool = (ToolBase)contexts[i];

						// Only the first ToolBase in the contexts decides; any later contexts are
						// not examined.
						return object.ReferenceEquals(tool, this.Group.DialogBoxLauncherTool);
					}
				}
			}

			return true;
		}
		#endregion //ContinueDescendantSearch

		#region DrawBorders
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			if (Utilities.IsHighContrast)
			{
				// In high contrast mode we should just draw a line at the top of the group.
				//
				Rectangle rect = drawParams.Element.Rect;
				// Draws only the top edge, inset 4 pixels at each end. The base border is skipped
				// entirely.
				Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BorderColor);
				drawParams.Graphics.DrawLine(pen, new Point(rect.Left + 4, rect.Top), new Point(rect.Right - 4, rect.Top));
				return;
			}

			base.DrawBorders( ref drawParams );
		}
		#endregion //DrawBorders

		#region InitAppearance
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			RibbonGroup group = this.Group;

			// The group's caption appearance is resolved first, so the base call only fills the
			// properties still requested.
			if ( group != null )
				group.ResolveCaptionAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion //InitAppearance

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            Rectangle textBounds = this.RectInsideBorders;

            // Cleared on every pass; only children added below remain after layout.
            this.ChildElements.Clear();

            // Layout stops here only when both height and width are zero or negative.
            if (textBounds.Height <= 0 && textBounds.Width <= 0)
                return;

            RibbonGroup group = this.Group;
            if ( group == null )
                return;

            Ribbon ribbon = group.Ribbon;
            if ( ribbon == null )
                return;

            // first position the dialog box launcher
            if ( group.IsDialogBoxLauncherVisible )
            {
                ButtonTool tool = group.DialogBoxLauncherTool;
                Size size = ribbon.Metrics.DialogBoxLauncherSize;

                Rectangle groupBounds = this.Rect;
                // Example: textBounds.Right 200 and Height 22 with a 15x14 launcher give X = 185
                // and Y = Rect.Y + (22 - 14) / 2 = Rect.Y + 4.
                Rectangle buttonBounds = new Rectangle(textBounds.Right - size.Width, groupBounds.Y + (textBounds.Height - size.Height) / 2, size.Width, size.Height);

                // set up the dialog launcher ui element
                this.DialogBoxLauncherElement.Rect = buttonBounds;
                // Initialize sets a toggle button for a StateButtonTool and a push button
                // otherwise, and stores the tool for drawing and enabled checks.
                this.DialogBoxLauncherElement.Initialize(tool);

                this.ChildElements.Add(this.DialogBoxLauncherElement);

                // Example: a 15-pixel launcher narrows the text area by 17, which leaves a 2-pixel
                // gap before the button.
                textBounds.Width -= buttonBounds.Width + 2;
            }		

			AppearanceData appear = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			// The caption appearance is resolved here so its image and alignments can be copied
			// onto the text element.
			InitAppearance(ref appear, ref flags);

            ImageAndTextUIElementEx textImageElement = this.TextImageElement;

            textImageElement.Text = group.Caption;
            // Ampersands in the caption are treated as hotkey prefixes but are not drawn as
            // underlines.
            textImageElement.HotkeyPrefix = HotkeyPrefix.Hide;
            textImageElement.Image = appear.GetImage( group.ImageList );
			textImageElement.TextHAlign = appear.TextHAlign;
			textImageElement.TextVAlign = appear.TextVAlign;
			textImageElement.ImageHAlign = appear.ImageHAlign;
			textImageElement.ImageVAlign = appear.ImageVAlign;
			textImageElement.ScaledImageSize = group.Ribbon.ImageSize;
			// The image is scaled to the ribbon's ImageSize only when it does not already fit.
			textImageElement.ScaleImage = ScaleImage.OnlyWhenNeeded;
			this.TextImageElement.Rect = textBounds;
			this.ChildElements.Add(this.TextImageElement); 
		}
		#endregion //PositionChildElements

		#region RectInsideBorders

		/// <summary>
		/// Returns the rectangle within the borders of the element (readonly). 
		/// </summary>
		/// <remarks>
		/// <p class="body">The value is the <see cref="UIElement.Rect"/> restricted to the area inside the borders of the parent element.</p>
		/// </remarks>
		/// <seealso cref="UIElement.Borders"/>
		/// <seealso cref="UIElement.Rect"/>
		public override Rectangle RectInsideBorders
		{
			get
			{
                // Restrict the rectangle to the parent element's 
                // rectangle.
                //
                UIElement parent = this.parentElement;

                if (parent != null)
                {
                    Rectangle rectParent = parent.RectInsideBorders;
                    Rectangle rect = this.Rect;

                    // Example: a parent inner rectangle of (1,1,98,78) and a Rect of (0,60,100,20)
                    // intersect to (1,60,98,19).
                    return Rectangle.Intersect(rectParent, rect);
                }

				return base.RectInsideBorders;
			}
		}
		#endregion //RectInsideBorders

		#region Region
		public override System.Drawing.Region Region
		{
			get
			{
				Ribbon ribbon = this.Group.Ribbon;

				if (null != ribbon)
				{
                    UIElementBorderStyle brdStyle = ribbon.GroupBorderStyleResolved;

                    // Square border styles use the plain rectangle inside the borders.
                    if (!DrawUtility.IsRoundedBorderStyle(brdStyle))
                        return new Region(this.RectInsideBorders);

					// Only the bottom corners are rounded unless the default case below clears
					// them.
					Corners corners = Corners.Bottom;
					Rectangle rect = this.Rect;
					int inflation = 0;
					UIElementBorderStyle styleForRegion;

                    switch (brdStyle)
                    {
                        case UIElementBorderStyle.Rounded1:
                            inflation = 1;
                            styleForRegion = UIElementBorderStyle.Rounded1;
                            break;
                        case UIElementBorderStyle.Rounded1Thin:
                            inflation = 1;
                            // The thin style takes one extra pixel off the width and then uses the
                            // Rounded1 shape.
                            rect.Width -= 1;
                            styleForRegion = UIElementBorderStyle.Rounded1;
                            break;
                        case UIElementBorderStyle.Rounded4:
                            styleForRegion = UIElementBorderStyle.Rounded4;
                            break;
                        case UIElementBorderStyle.Rounded4Thick:
                            inflation = 1;
                            styleForRegion = UIElementBorderStyle.Rounded4Thick;
                            break;
                        default:
                            // Any rounded style not listed above gets a region with no rounded
                            // corners.
                            styleForRegion = UIElementBorderStyle.None;
                            corners = Corners.None;
                            break;
                    }

					// Example: Rounded1 with a Rect of (0,60,100,20) shrinks to (1,60,98,19)
					// before the region is built.
					rect.X += inflation;
					rect.Width -= inflation * 2;
					rect.Height -= inflation;

					return DrawUtility.CreateBorderRegion(rect, styleForRegion, corners);
				}

				return base.Region;
			}
		}
		#endregion //Region

		#region UIRole
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				RibbonGroup group = this.Group;

                if (group == null)
                    return null;

                // Uses the group's caption role, not its general role.
                return group.UIRoleCaption;
			}
		}
		#endregion //UIRole

		#endregion //Base Class Overrides	
	} 
}
