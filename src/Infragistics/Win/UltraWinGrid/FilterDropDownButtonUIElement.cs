using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using FontTransform = System.Drawing.Drawing2D.Matrix;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// An element that presents a drop-down button like area
    /// to enable the user to invoke a drop-down list.
    /// </summary>
    /// <seealso cref="SortIndicatorUIElement"/>
    /// <seealso cref="System.Windows.Forms.ContextMenu"/>
    public class FilterDropDownButtonUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="FilterDropDownButtonUIElement"/>.
        /// </summary>
        /// <param name="parent">The parent of the element.</param>
        public FilterDropDownButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region Header

        private HeaderBase Header
        {
            get
            {
                return (HeaderBase)this.GetContext(typeof(HeaderBase), true);
            }
        }

        #endregion Header

        #region BorderStyle

        /// <summary>
        /// Gets the border style appropriate for the drop-down button.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                HeaderBase header = this.Header;
                UltraGrid grid = null;

                if (header != null)
                    grid = header.Band.Layout.Grid as UltraGrid;

                // At design time, or without a grid, no hover or pressed border is drawn.
                if (grid == null || grid.DesignMode)
                    return UIElementBorderStyle.None;

                bool isMouseOver = false;
                bool isDroppedDown = false;

                if (grid.HasFilterDropDown)
                {
                    ColumnHeader.RowFilterDropDownOwner owner = grid.FilterDropDown.Owner as ColumnHeader.RowFilterDropDownOwner;

                    // The button draws as pressed only while the shared filter drop-down is open
                    // and its owner is this column header. When another column's list is open,
                    // this button draws as not pressed.
                    isDroppedDown = owner != null && (grid.FilterDropDown as IValueList).IsDroppedDown && owner.ColumnHeader == header;
                }

                UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

                // Hover is read from the live cursor position rather than stored state, so the
                // border is correct whenever a repaint happens.
                Point ptCursor = this.Control.PointToClient(Control.MousePosition);

                if (this.PointInElement(ptCursor))
                    isMouseOver = true;

                // A pressed look while dropped down takes precedence over the hover look.
                if (isDroppedDown)
                    borderStyle = UIElementBorderStyle.InsetSoft;
                else if (isMouseOver)
                    borderStyle = UIElementBorderStyle.RaisedSoft;

                return borderStyle;
            }
        }

        #endregion BorderStyle


        #region DrawForeground

        /// <summary>
        /// Called to draw the foreground.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            if (this.Header == null)
                return;

            UltraGridLayout layout = this.Header.Band.Layout;

            if (layout == null)
                return;

            // inset rectangle bounds

            Rectangle drawRect = this.Rect;
            
            // The inset always uses the RaisedSoft thickness, even when BorderStyle returns None
            // or InsetSoft. This keeps the image from shifting as the border changes with hover
            // and drop-down state.
            int borderThickness = layout.GetBorderThickness(UIElementBorderStyle.RaisedSoft);
            drawRect.Inflate(-borderThickness, -borderThickness);

            // Check if the column header has an active rowfilter
            ColumnHeader columnHeader = this.Header as ColumnHeader;
            bool anyFiltersActive = false;
            if (columnHeader != null)
            {
                // Filters are checked against the rows collection this element belongs to, so the
                // active image reflects that rows collection.
                RowsCollection rows = (RowsCollection)this.GetContext(typeof(RowsCollection), true);
                if (columnHeader.AreFiltersActive(rows))
                    anyFiltersActive = true;
            }

            // The active image is chosen when this column has filters in effect. A null image
            // falls back to the built-in icon below.
            Image buttonImage = anyFiltersActive ? layout.FilterDropDownButtonImageActive : layout.FilterDropDownButtonImage;

            // Without a custom image, draw the default filter icon.
            if ( buttonImage == null )
            {
                Rectangle rectImage = GridDrawUtilities.GetImageRectForElement(ref drawParams, layout, true);
                Color color = drawParams.AppearanceData.GetForeColor(drawParams.Element.Enabled);
                GridDrawUtilities.DrawFilterIcon(ref drawParams, anyFiltersActive, rectImage, color);
                return;
            }

			// The image's own size is the starting point for fitting it into drawRect.
			int imageWidth = buttonImage.Width;
			int imageHeight = buttonImage.Height;

			// Scales the image down, never up, keeping its aspect ratio. For a 16x16 image in a
			// 12x10 area the factor is min(0.75, 0.625) = 0.625, which gives 10x10. The cast
			// truncates, so the result is never larger than the area.
			if (imageWidth > drawRect.Width || imageHeight > drawRect.Height)
			{
				double zoomFactor = Math.Min(drawRect.Width / (double)imageWidth, drawRect.Height / (double)imageHeight);

				imageWidth = (int)((double)zoomFactor * imageWidth);
				imageHeight = (int)((double)zoomFactor * imageHeight);
			}

			// Centers the image within drawRect. Integer division rounds down, so an odd leftover
			// pixel goes to the right or bottom, and a leftover of zero places the image at
			// drawRect's origin.
			Rectangle rect = new Rectangle(drawRect.X + (drawRect.Width - imageWidth) / 2, drawRect.Y + (drawRect.Height - imageHeight) / 2, imageWidth, imageHeight);

			drawParams.DrawImage(
				buttonImage,
				rect,
				new Rectangle(Point.Empty, buttonImage.Size),
				null);
		}

        /// <summary>
        /// Called to draw the back color.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Called to draw the image background.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Called to draw the focus.
        /// </summary>
        /// <param name="drawParams">The draw parameters.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
        }

        #endregion

        #region OnMouseEnter

        /// <summary>
        /// Called when the mouse enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // Repaints so that BorderStyle is evaluated again and the hover border appears.
            this.Invalidate();
        }

        #endregion

        #region OnMouseLeave

        /// <summary>
        /// Called when the mouse leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();
            // Repaints so that the hover border is removed.
            this.Invalidate();
        }

        #endregion

        #region OnMouseDown

		/// <summary>
		/// Called when the mouse button is pressed while the mouse is over this element.
		/// </summary>
		/// <param name="e">Event data</param>
		/// <param name="adjustableArea">Indicates that the mouse cursor is inside an adjustable area</param>
		/// <param name="captureMouseForElement">Can be set to the element which should receive the OnMouseDown event</param>
		/// <remarks>
		/// <p class="body">Most elements will not need to make use of this method. Most elements can work with just the MouseMove or MouseDown methods of the owner. 
		/// This method is only implemented at the element level to differentiate between OnMouseMove and OnMouseDown. IMPORTANT: Passing the event to any base class
		/// will force the mouse button to be captured by that element. Do not pass the event to any base class unless you want to force it to be captured.
		/// Typically, base class implementations exist in all OnMouseMove, OnMouseDown, OnMouseUp, OnMouseEnter, OnMouseDown and OnMouseLeave. 
		/// Do not pass these events on to any base class unless you are certain you want some weird behavior.</p>
		/// </remarks>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea,	ref UIElement captureMouseForElement)
		{
			HeaderBase header = this.Header;

			// do clean-up if the user clicked outside of the active edit area
			UltraGridLayout layout = header == null ? null : header.Layout;

			// If a cell is being edited, commit its changes before the filter drop-down is opened.
			if ( null != layout && ! layout.ExitEditModeHelper(true, true) )
				return true;
			
			if (this.Enabled)
			{
				if (header == null) 
					return true;

				// get the parent header element
				HeaderUIElement headerElem = (HeaderUIElement)this.GetAncestor(typeof(HeaderUIElement));

				// If the parent header elem is not null, invoke OnClickFilterDropDown
				if (headerElem != null)
                    header.OnClickFilterDropDown(headerElem, (Keys.Control == (Control.ModifierKeys & Keys.Control)));
			}

			// Returning true without calling the base class avoids capturing the mouse, and
			// clearing captureMouseForElement means no element receives the capture.
			captureMouseForElement = null;            
			// Repaints so that the pressed or hover border matches the new drop-down state.
			this.Invalidate();
			return true;
		}
        #endregion OnMouseDown

    }
}
