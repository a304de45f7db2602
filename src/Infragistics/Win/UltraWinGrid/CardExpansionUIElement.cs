using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UIElement for the button that compresses or expands a card.
    /// </summary>
    public class CardExpansionUIElement : ImageUIElementBase
    {
        /// <summary>
        /// Creates a new instance of this UIElement class
        /// </summary>
        /// <param name="parent">The parent element</param>
        public CardExpansionUIElement(UIElement parent)
            : base(parent)
        {
            // The image is always drawn centred in the button rect.
            this.CenterImage = true;
        }

        internal UltraGridRow Row
        {
            // The row is found through the element context, not by walking up the ancestor chain
            // as the caption does.
            get { return (UltraGridRow)this.GetContext(typeof(UltraGridRow), true); }
        }

        private bool IsMouseOver
        {
            get
            {
                // The screen position is converted to client coordinates of the hosting control;
                // with no control the pointer never counts as over the button.
                Point pt = Control.MousePosition;
                Control control = this.Control;

                if (control != null)
                {
                    Rectangle rect = this.Rect;
                    // convert to control coords
                    pt = control.PointToClient(pt);

                    return rect.Contains(pt);
                }

                return false;
            }
        }

        #region InitAppearance

        /// <summary>
        /// Initializes the appearance for this UI element.
        /// </summary>
        /// <param name="appData">The appearance structure being resolved.</param>
        /// <param name="requestedProps">The appearance properties being requested.</param>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Show a hand cursor while the mouse is over the themed button.
            if (0 != (requestedProps & AppearancePropFlags.Cursor))
            {
                // A hand cursor is set only for themed layouts while the pointer is over the
                // button; otherwise the base class resolves the cursor.
                bool isThemed = null != this.Row && this.Row.Layout.ThemesBeingUsed;

                if (isThemed && this.IsMouseOver)
                {
                    appData.Cursor = Cursors.Hand;
                    requestedProps &= ~AppearancePropFlags.Cursor;
                }
            }
            base.InitAppearance(ref appData, ref requestedProps);
        }
        #endregion //InitAppearance

        #region GetImageAttributes

        /// <summary>
        /// Returns the image attributes for this image
        /// </summary>
        /// <param name="drawParams">Draw Parameters for the element</param>
        /// <returns>Image Attributes</returns>
        protected internal override ImageAttributes GetImageAttributes(ref UIElementDrawParams drawParams)
        {
            ImageAttributes thisAttrs = new ImageAttributes();

            // Pixels of this gray level in the glyph take the resolved fore color, and pure black
            // pixels become transparent.
            const int GrayLevelHorizontalFlatGripper = 192;//0xc0

            thisAttrs.ClearColorKey();

            ColorMap blackColor = new ColorMap();
            blackColor.OldColor = Color.FromArgb(0, 0, 0);
            blackColor.NewColor = Color.Transparent;

            ColorMap shadowColor = new ColorMap();
            shadowColor.OldColor = Color.FromArgb(GrayLevelHorizontalFlatGripper,
                GrayLevelHorizontalFlatGripper,
                GrayLevelHorizontalFlatGripper);
            shadowColor.NewColor = drawParams.AppearanceData.ForeColor;

            ColorMap[] colorMap = new ColorMap[2] { blackColor, shadowColor };
            thisAttrs.SetRemapTable(colorMap);

            return thisAttrs;
        }
        #endregion //GetImageAttributes	

        #region OnMouseDown

        /// <summary>
        /// Called when a mouse button is pressed while the pointer is within the element.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> class that contains information about the mouse event.</param>
        ///	<param name="adjustableArea">True for row selectors default to false.</param>
        ///	<param name="captureMouseForElement">Input/Output parameter that can be set by the method to specify another element that should receive future mouse events.</param>
        /// <returns>True to stop other the elements from processing the event.</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            if (false == adjustableArea && MouseButtons.Left == e.Button)
            {
                // Left presses are only recorded here; the toggle happens on mouse up, so pressing
                // alone changes nothing.
                this.lastMouseDownButton = e.Button;
                return true;
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        private MouseButtons lastMouseDownButton = MouseButtons.None;
        #endregion //OnMouseDown

        #region OnMouseUp

        /// <summary>
        /// Called when a mouse button is released while the pointer is within the element.
        /// </summary>
        /// <param name="e">
        /// A <see cref="System.Windows.Forms.MouseEventArgs"/> class that contains information about the mouse event.
        /// </param>
        /// <returns>True to stop other the elements from processing the event.</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
            if (MouseButtons.Left == this.lastMouseDownButton)
            {
                // The recorded button is cleared before toggling so a second mouse up cannot
                // toggle the card again.
                this.lastMouseDownButton = MouseButtons.None;

                UltraGridRow row = this.Row;

                if (null != row)
                {
                    row.ToggleCardCompressedState(false);
                    return true;
                }
            }
            return base.OnMouseUp(e);
        }
        #endregion //OnMouseUp

        #region DrawTheme

        /// <summary>
        /// Called from Draw to draw the element using themes
        /// </summary>
        /// <param name="drawParams">An UIElementDrawParams structure initialized with drawing info.</param>
        /// <returns>True if the element was drawn using a theme.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            bool compressed = this.Row.IsCardCompressed;
            bool selected = this.Row.Selected;

            Size buttonSize = this.Row.Band.GetIdealCompressedCardViewButtonSize(true);

            Rectangle insideRect = this.RectInsideBorders;
            Rectangle buttonRect = new Rectangle(insideRect.Location, buttonSize);

            DrawUtility.AdjustHAlign(HAlign.Center, ref buttonRect, insideRect);
            DrawUtility.AdjustVAlign(VAlign.Middle, ref buttonRect, insideRect);

            ThemedExplorer.ExplorerButtonType buttonType;
            // Selected rows use the special group glyphs and other rows the normal group ones; a compressed card
            // shows expand, an expanded card shows collapse.
            if (selected)
                buttonType = compressed ? ThemedExplorer.ExplorerButtonType.SpecialGroupExpand : ThemedExplorer.ExplorerButtonType.SpecialGroupCollapse;
            else
                buttonType = compressed ? ThemedExplorer.ExplorerButtonType.NormalGroupExpand : ThemedExplorer.ExplorerButtonType.NormalGroupCollapse;

            ThemedExplorer.ExplorerButtonState buttonState = this.IsMouseOver ? ThemedExplorer.ExplorerButtonState.Hot : ThemedExplorer.ExplorerButtonState.Normal;

            return XPThemes.Explorer.DrawButton(buttonType, buttonState, ref drawParams, buttonRect, drawParams.ElementDrawingClipRect);
        }
        #endregion //DrawTheme

        #region OnMouseEnter/OnMouseLeave

        /// <summary>
        /// Hover changes the themed button state and border, so the element is marked for another
        /// layout and drawing pass.
        /// </summary>
        internal protected override void OnMouseEnter()
        {
            // re-arrange the child elements so they can redraw with correct state
            this.DirtyChildElements();
        }

        internal protected override void OnMouseLeave()
        {
            // re-arrange the child elements so they can redraw with correct state
            this.DirtyChildElements();
        }
        #endregion //OnMouseEnter/OnMouseLeave

        #region OnDoubleClick

        /// <summary>
        /// Called when the element is double clicked.
        /// </summary>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // do nothing - the parent row handles this
        }
        #endregion //OnDoubleClick

        #region Image

        /// <summary>
        /// Gets the image to be displayed by the element. The image is always centered within the element and cannot be set.
        /// </summary>
        public override Image Image
        {
            get
            {
                // A compressed card shows the expansion image, an expanded card the inverse image.
                if (this.Row.IsCardCompressed)
                {
                    return this.Row.Layout.CardExpansionImage;
                }

                return this.Row.Layout.CardExpansionImageInverse;
            }
            set
            {
                // The image comes only from the row's state and the layout, so setting it is
                // rejected.
                throw new NotSupportedException(SR.GetString("LE_V2_NotSupportedException_305"));
            }
        }
        #endregion //Image

        #region BorderStyle

        /// <summary>
        /// Gets a value that dictates how this UIElement will draw it's border
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // A soft raised border appears only while the pointer is over the button.
                return this.IsMouseOver ? UIElementBorderStyle.RaisedSoft : UIElementBorderStyle.None;
            }
        }
        #endregion //BorderStyle
    }
}
