using System;
using Microsoft.VisualBasic;

using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    #region CellButtonUIElement

    /// <summary>
    /// The CellButtonUIElement is the element which displays regular buttons contained in cells.
    /// </summary>
    public class CellButtonUIElement : ButtonWithStyleUIElement
    {
        #region Constructor

        /// <summary>
        /// CellButtonUIElement constructor.
        /// </summary>
        /// <param name="parent">The parent UIElement for the element that is being constructed.</param>
        internal CellButtonUIElement(CellUIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region InitControlAppearance

        /// <summary>
        /// Overridden. Sets up the appearance of the Cell.
        /// </summary>
        /// <param name="appData">The AppearanceData struct which will be initialized with the Cell's appearance.</param>
        /// <param name="flags">Flags specifying which AppearanceData properties need to be set.</param>
        protected override void InitControlAppearance(
            ref AppearanceData appData,
            ref AppearancePropFlags flags)
        {
            base.InitControlAppearance(ref appData, ref flags);

            // let the row resolve the cell button properties
            // 
            this.Row.ResolveCellButtonAppearance(this.Column, ref appData, ref flags);
        }

        #endregion InitControlAppearance

        #region PositionChildElements

        /// <summary>
        /// Overridden. Responsible for positioning our DependantTextUIElement on the CellButtonUIElement.
        /// </summary>
        protected override void PositionChildElements()
        {
            // clear out the dirty flag, no recursiveness
            //
            this.childElementsCollectionDirty = false;

            // The current children are held in a local and the field is set to null, so that
            // adding new children builds a fresh collection and does not mark this element dirty
            // again. Elements that are reused get pulled out of the old list.
            UIElementsCollection children = this.ChildElements;

            // clear the collection so we don't dirty ourselves
            //
            this.childElementsCollection = null;

            // The cast assumes the parent is always a CellUIElement, which is what the constructor
            // requires.
            CellUIElement cell = (CellUIElement)this.Parent;
            UltraGridRow row = cell.Row;
            UltraGridColumn col = cell.Column;

            // When the cell value itself is an Image, it is shown in place of the text and the
            // appearance image. This only happens if it ends up with a non-empty rectangle after
            // positioning.
            object cellValue = row.GetCellValue(col);
            Image image = cellValue as Image;
            if (image != null)
            {
                ImageUIElement imageElement = (ImageUIElement)
                    UIElement.ExtractExistingElement(children, typeof(ImageUIElement), true);
                if (imageElement == null)
                    imageElement = new ImageUIElement(this, image);
                else
                    imageElement.Image = image;


                AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.AllRender;
                this.InitAppearance(ref appData, ref flags);
                // The cell's cached appearance is resolved on top of the button appearance, so the
                // image follows the cell's text alignment.
                col.Layout.ResolvedCachedCellAppearance(row, col, ref appData, ref flags, false, false);
                CellUIElementBase.PositionImageElement(image, imageElement, this.RectInsideBorders, appData.TextHAlign, appData.TextVAlign);


                if (imageElement.Rect.Width > 0 && imageElement.Rect.Height > 0)
                {
                    this.ChildElements.Add(imageElement);

                    // clear the list so we don't dirty ourselves
                    //
                    children.Clear();

                    // The early return skips both the text element and the appearance image, so an
                    // image-valued cell shows no caption.
                    return;
                }
            }

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedFlags = AppearancePropFlags.AllRender;
            this.InitAppearance(ref appearance, ref requestedFlags);

            Rectangle clientRect = this.Rect;

            Rectangle contentAreaRect = clientRect;
            // Cell borders are removed before the image and the padding, in that order, so the
            // picture sits inside the borders but outside the padding.
            cell.Column.Header.AdjustForCellBorders(ref contentAreaRect);

            // add the button image, if any
            //
            Image buttonImage = appearance.GetImage(this.Column.Layout.Grid.ImageList);
            if (buttonImage != null)
            {
                Rectangle buttonImageRect = contentAreaRect;

                // AdjustForCellPicture cuts the image area out of contentAreaRect, and the text is
                // then laid out in what remains.
                bool scaled = cell.Column.Header.AdjustForCellPicture(ref contentAreaRect, ref buttonImageRect, ref appearance);

                ImageUIElement imageUI = (ImageUIElement)
                    UIElement.ExtractExistingElement(children, typeof(ImageUIElement), true);
                if (imageUI == null)
                    imageUI = new ImageUIElement(this, buttonImage);
                else
                    // change just the image itself for now (we will have to change to a scaled one next
                    // time we do performance)
                    imageUI.Image = buttonImage;

                imageUI.Rect = buttonImageRect;
                imageUI.Scaled = scaled;

                // offset the image while the button is pressed
                if (this.IsPressed == true)
                {
                    Rectangle rect = imageUI.Rect;
                    // A 2 pixel shift right and down while the button is pressed makes it look
                    // pushed in. The element is positioned again on mouse up, which puts the image
                    // back.
                    rect.Offset(2, 2);
                    imageUI.Rect = rect;
                }

                this.ChildElements.Add(imageUI);
            }

            cell.Column.Header.AdjustForCellPadding(ref contentAreaRect);

            DependentTextUIElement dependantTextUI = (DependentTextUIElement)
                UIElement.ExtractExistingElement(children, typeof(DependentTextUIElement), true);

            if (dependantTextUI == null)
                dependantTextUI = new DependentTextUIElement(this, cell.Row);
            else
                dependantTextUI.InitProvider(cell.Row);

            dependantTextUI.Rect = contentAreaRect;
            this.ChildElements.Add(dependantTextUI);

            // Now that we've finished processing all the child elements, we'll
            // clear the collection object to2get rid of any elements that we
            // haven't reused.
            //
            children.Clear();
        }
        #endregion PositionChildElements

        #region DrawsFocusRect

        /// <summary>
        /// Only the active cell button should display the focus rect, and only in the active scroll regions.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                // The focus rect is drawn only for the active cell, and only in the scroll region
                // pair that is active. In a split grid, the same cell seen in another region shows
                // no focus.
                CellUIElement cellUI = this.GetAncestor(typeof(CellUIElement)) as CellUIElement;

                if (cellUI == null ||
                    !cellUI.HasCell || cellUI.Cell == null ||
                    !cellUI.Cell.IsActiveCell)
                {
                    return false;
                }

                UltraGridCell cell = cellUI.Cell;

                RowScrollRegion rsr = this.GetContext(typeof(RowScrollRegion)) as RowScrollRegion;
                ColScrollRegion csr = this.GetContext(typeof(ColScrollRegion)) as ColScrollRegion;

                return rsr == cell.Layout.Grid.ActiveRowScrollRegion && csr == cell.Layout.Grid.ActiveColScrollRegion;
            }
        }
        #endregion DrawsFocusRect

        #region OnMouseUp

        /// <summary>
        /// Overridden; resets the ButtonState of the UIElement.
        /// </summary>
        /// <param name="e">The MouseEventArgs structure for this event.</param>
        /// <returns>Whether to perform normal processing after this call.</returns>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Have to do this OnMouseUp in case they've held it down and dragged off the cell. In that case we
            // don't fire the event but we do have to set IsPressed back to false.
            //
            base.OnMouseUp(e);

            // Resets the button state.
            //
            this.DirtyChildElements();

            // Returning false lets the normal processing go on after the base mouse up handling.
            return false;
        }
        #endregion OnMouseUp

        #region UIRole

        /// <summary>
        /// Returns the applicable <see cref="Infragistics.Win.AppStyling.UIRole"/>
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                //  Get the role from the role resolver
                return StyleUtils.GetRole(this.Row.BandInternal, StyleUtils.Role.CellButton);
            }
        }			

        #endregion UIRole

    }

    #endregion CellButtonUIElement
}
