using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;

using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    #region EditButtonUIElement

    /// <summary>
    /// The EditButtonUIElement is the element which displays special in-grid editing buttons inside of cells.
    /// </summary>
    public class EditButtonUIElement : ButtonWithStyleUIElement
    {
        #region Constructor

        /// <summary>
        /// EditButtonUIElement constructor.
        /// </summary>
        /// <param name="parent">The parent UIElement for the element that is being constructed.</param>
        public EditButtonUIElement(CellUIElement parent)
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
        /// Overridden. Responsible for positioning the button image on the EditButtonUIElement.
        /// </summary>
        protected override void PositionChildElements()
        {
            // clear out the dirty flag, no recursiveness
            //
            this.childElementsCollectionDirty = false;

            // This uses the same reuse pattern as the cell button: take the old children, drop the
            // field, extract what can be reused, and clear the rest at the end.
            UIElementsCollection children = this.ChildElements;

            // clear the collection so we don't dirty ourselves
            //
            this.childElementsCollection = null;

            // reset the child element
            ImageUIElement imageUI = (ImageUIElement)
                UIElement.ExtractExistingElement(children, typeof(ImageUIElement), true);

            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedFlags = AppearancePropFlags.AllRender;
            this.InitAppearance(ref appearance, ref requestedFlags);

            Image buttonImage = appearance.GetImage(this.Column.Layout.Grid.ImageList);

            if (buttonImage != null)
            {
                Rectangle editButtonRect = this.RectInsideBorders;
                Rectangle imageRect = editButtonRect;

                Size renderedImageSize = buttonImage.Size;

                bool scaled = false;

                // The image is only ever shrunk, never enlarged. Take a 32x16 image in a 16x16
                // button: the ratios are 0.5 and 1, so it is drawn at 16x8.
                if (renderedImageSize.Width > imageRect.Width ||
                    renderedImageSize.Height > imageRect.Height)
                {
                    double ratioWidth = editButtonRect.Width / (double)renderedImageSize.Width;
                    double ratioHeight = editButtonRect.Height / (double)renderedImageSize.Height;

                    // we want to use the smallest ratio
                    //
                    double ratio = Math.Min(ratioWidth, ratioHeight);

                    // If .5 is the smallest ratio, for example, that means we need
                    // to multiply the images dimensions by a number no greater than 
                    // .5 in order to fit the image into our bounding rectangle. In this
                    // case we'll use .5.
                    //
                    // since we're shrinking it we want to use our ratio value
                    //
                    if (ratio < 1)
                    {
                        // Each side is kept to at least 1 pixel, so a very small button still gets
                        // an image with a size above zero.
                        imageRect.Width = Math.Max(1, (int)(ratio * renderedImageSize.Width));
                        imageRect.Height = Math.Max(1, (int)(ratio * renderedImageSize.Height));
                        scaled = true;
                    }
                }


                // Honor horizontal and vertical alignment properties of the edit button's appearance.
                //
                HAlign imageHAlign = appearance.ImageHAlign != HAlign.Default
                    ? appearance.ImageHAlign
                    : HAlign.Center;

                VAlign imageVAlign = appearance.ImageVAlign != VAlign.Default
                    ? appearance.ImageVAlign
                    : VAlign.Middle;

                DrawUtility.AdjustHAlign(imageHAlign, ref imageRect, editButtonRect);
                DrawUtility.AdjustVAlign(imageVAlign, ref imageRect, editButtonRect);


                if (imageUI == null)
                    imageUI = new ImageUIElement(this, buttonImage);
                else
                    imageUI.Image = buttonImage;

                imageUI.Rect = imageRect;
                imageUI.Scaled = scaled;
                this.ChildElements.Add(imageUI);
            }

            // Now that we've finished processing all the child elements, we'll
            // clear the collection object to2get rid of any elements that we
            // haven't reused.
            //
            children.Clear();
        }
        #endregion PositionChildElements

        #region DrawFocus

        /// <summary>
        /// Overridden; edit buttons draw no focus rect.
        /// </summary>
        /// <param name="drawParams">Structure containing information for drawing the background.</param>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            // Edit buttons don't take focus.
        }

        #endregion // DrawFocus

        #region UIRole

        /// <summary>
        /// Returns the applicable <see cref="Infragistics.Win.AppStyling.UIRole"/>
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.Row.BandInternal, StyleUtils.Role.CellEditButton);
            }
        }			

        #endregion UIRole

    }

    #endregion EditButtonUIElement

}
