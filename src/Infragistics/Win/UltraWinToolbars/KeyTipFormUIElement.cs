/*
 * Builds the root UI element of the key tip overlay form. Its children are the key tips that the
 * manager currently reports as visible, and its back color is forced to transparent. Children are
 * drawn in list order, except that key tips whose provider is disabled are routed through one
 * shared off-screen bitmap. That bitmap is blended onto the form at half opacity after the loop.
 * KeyTipForm marks the children dirty on each refresh, so the next layout pass rebuilds them from
 * the manager's current list.
 */
using System.Drawing;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using System.Drawing.Imaging;

namespace Infragistics.Win.UltraWinToolbars
{
    #region KeyTipFormUIElement Class

    internal class KeyTipFormUIElement : ControlUIElementBase
    {
        #region Member Variables

        #region private
        /// <summary>
        /// Each visible key tip element is handed this form in PositionChildElements, so the
        /// element can refer back to the form that hosts it.
        /// </summary>
        private KeyTipForm form;
        private KeyTipManager keyTipManager;
        #endregion //private


        #endregion Member Variables

        #region Constructors

        public KeyTipFormUIElement(KeyTipForm form, KeyTipManager keyTipManager)
            : base(form, form)
        {
            this.form = form;
            this.keyTipManager = keyTipManager;
        }

        #endregion Constructors

        #region Methods

        #region Base Class OverridesK

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Clearing the BackColor flag stops the base call from resolving a different back
            // color over the transparent one, while any other requested properties are still
            // resolved below.
            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                requestedProps &= ~AppearancePropFlags.BackColor;
                appearance.BackColor = Color.Transparent;
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        #endregion InitAppearance

        #region DrawChildElements

        protected override void DrawChildElements(ref UIElementDrawParams drawParams)
        {
            // Disabled key tips are drawn on a separate temp image, which is then
            // drawn with 50% opacity once all other key tips have been drawn.
            //
            Bitmap tempKeyTipBitmap = null;
            Graphics tempKeyTipGraphics = null;
            // The element's rect is used both as the size of the temporary bitmap and as the
            // destination when that bitmap is blended back.
            Rectangle formRect = this.Rect;
            try
            {
                for (int i = 0, count = this.childElementsCollection.Count; i < count; i++)
                {
                    KeyTipUIElement keyTipElemnt = this.childElementsCollection[i] as KeyTipUIElement;
                    KeyTip keyTip = keyTipElemnt != null ? keyTipElemnt.KeyTip : null;

                    // Children that are not KeyTipUIElement, or that have no key tip, take the
                    // else branch and draw normally.
                    if (keyTip != null && keyTip.Provider.IsEnabled == false)
                    {
                        // The bitmap is created once, only when the first disabled key tip
                        // appears, and is shared by all of them; with no disabled key tips it
                        // stays null and no blend happens.
                        if (null == tempKeyTipBitmap)
                        {
                            tempKeyTipBitmap = new Bitmap(formRect.Width, formRect.Height);
                            tempKeyTipGraphics = Graphics.FromImage(tempKeyTipBitmap);
                        }

                        // An element without a control element is drawn at a zoom factor of 1.
                        float zoomFactor = keyTipElemnt.ControlElement == null ? 1 : keyTipElemnt.ControlElement.ZoomFactor;

                        DrawCache drawCache = new DrawCache(tempKeyTipGraphics, keyTipElemnt, drawParams.AlphaBlendMode, false, zoomFactor);
                        try
                        {
                            // The derived parameters draw into the temporary graphics held by
                            // drawCache, while keeping the parent's element and appearance data.
                            UIElementDrawParams dervedParams = new UIElementDrawParams(drawParams.Element, drawCache, formRect, ref drawParams.AppearanceData, false, drawParams.UsesThemes, false, 1f);

                            keyTipElemnt.DrawElement(ref dervedParams);
                        }
                        finally
                        {
                            if (drawCache != null)
                                drawCache.Dispose();
                        }
                    }
                    else
                    {
                        this.childElementsCollection[i].DrawElement(ref drawParams);
                    }
                }

                // If we needed a temp image because we had disabled key tips,
                // draw that temp image now.
                //
                if (null != tempKeyTipBitmap)
                {
                    // Prepare an alpha channel color matrix of only 50%.
                    ColorMatrix clrMartix = new ColorMatrix();
                    // Matrix33 scales the alpha channel, so a fully opaque pixel (alpha 255) is
                    // blended at about alpha 128.
                    clrMartix.Matrix33 = .5f; // Alpha channel of the ColorMatrix.

                    // Create ImageAttributes for drawing the image with the ColorMatrix.
                    ImageAttributes imageAttribs = new ImageAttributes();
                    imageAttribs.SetColorMatrix(clrMartix,
                        ColorMatrixFlag.Default,
                        ColorAdjustType.Bitmap);

                    // Draw the image with the attributes.
                    drawParams.Graphics.DrawImage(
                        tempKeyTipBitmap,
                        formRect,
                        0, 0,
                        formRect.Width, formRect.Height,
                        GraphicsUnit.Pixel,
                        imageAttribs);
                }
            }
            finally
            {
                // Cleanup our temp graphics and bitmap.
                //
                if (null != tempKeyTipGraphics)
                    tempKeyTipGraphics.Dispose();

                // The graphics is disposed before the bitmap it draws on, and both are released
                // even if a child draw throws.
                if (null != tempKeyTipBitmap)
                    tempKeyTipBitmap.Dispose();
            }
        }

        #endregion DrawChildElements

        #region PositionChildElements

        protected override void PositionChildElements()
        {
            // Children are rebuilt from scratch on every layout pass, so key tips that are hidden
            // or removed drop out.
            ChildElements.Clear();

            foreach (KeyTip keyTip in this.keyTipManager.CurrentKeyTips)
            {
                if (keyTip.IsVisible)
                {
                    // Set the key tip UIElement's manager reference so when it
                    // notifies manager of things like IsMouseOver we can reference
                    // it back with this value.
                    //
                    keyTip.UIElement.SetForm(this.form);
                    // Enabled key tips are drawn in this order, so a later one paints over an
                    // earlier one where they overlap.
                    this.ChildElements.Add(keyTip.UIElement);
                }
            }
        }

        #endregion PositionChildElements

        #endregion Base Class OverridesK

        #endregion Methods
    }

    #endregion KeyTipFormUIElement Class
}
