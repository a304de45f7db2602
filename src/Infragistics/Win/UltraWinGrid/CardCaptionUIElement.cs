/*
 * Lays out and styles the caption strip of a card: an expansion button at the right edge, an
 * optional image, and the caption text in whatever width remains. Appearance is resolved against
 * the band in up to three passes (active row, selected, plain). When themes are on and the card is
 * compressed-style, the fore color is first taken from Explorer theme colors chosen by selection
 * and by where the pointer is. Mouse enter and leave mark children dirty so that hover-dependent
 * colors are redrawn. Double-clicking the caption toggles the card's compressed state. Every
 * member reaches its row through the nearest RowUIElementBase ancestor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// An implementation of <see cref="UIElement"/>. Represents the caption area of a card in the <b>Card</b> area of the <see cref="UltraGrid"/>.
    /// </summary>
    public class CardCaptionUIElement : UIElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CardCaptionUIElement"/> class.
        /// </summary>
        /// <param name="parent"><see cref="UIElement"/> that this will become a child of.</param>
        public CardCaptionUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Initializes the appearance for this UI element.
        /// </summary>
        /// <param name="appearance">The appearance structure being resolved.</param>
        /// <param name="requestedProps">The appearance properties being requested.</param>
        protected override void		InitAppearance	( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UltraGridRow row = this.Row;
            UltraGridBand band = row.BandInternal;

            // Only do this if the appearance props being requested include the
            // forecolor.
            // 
            if (0 != (requestedProps & AppearancePropFlags.ForeColor) &&
                null != row &&
                row.IsCardStyleCompressed &&
                row.Layout.ThemesBeingUsed)
            {
                bool isMouseOver = false;

                // Control.MousePosition is in screen coordinates, so it is converted to the grid's
                // editor container client coordinates before being tested against Rect. Hover is
                // read from the live pointer each time appearance is resolved, not from stored
                // state.
                Point pt = Control.MousePosition;
                UltraGridBase grid = row.Layout.Grid;

                if (grid != null)
                {
                    // convert to control coords
                    //
                    pt = grid.EditorContainerControl.PointToClient(pt);

                    Rectangle	rect = this.Rect;
                    if (rect.Contains(pt)) 
                        isMouseOver = true;
                }

                // The four theme colors split by selection and hover: an unselected caption uses
                // GroupHeaderColor, or ActiveGroupHeaderColor under the pointer; a selected
                // caption uses the Special variants.
                if (false == row.Selected)
                {
                    if (false == isMouseOver)
                        appearance.ForeColor = XPThemes.Explorer.GroupHeaderColor;
                    else
                        appearance.ForeColor = XPThemes.Explorer.ActiveGroupHeaderColor;
                }
                else
                {
                    if (false == isMouseOver)
                        appearance.ForeColor = XPThemes.Explorer.SpecialGroupHeaderColor;
                    else
                        appearance.ForeColor = XPThemes.Explorer.ActiveSpecialGroupHeaderColor;
                }

                // mask out the foreground color prop resolution
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // The context is built after ForeColor may have been masked out above, so the band
            // passes below do not replace the themed color.
            ResolveAppearanceContext context = new	ResolveAppearanceContext( this.GetType(), requestedProps );

            context.Role = StyleUtils.GetRole(band, StyleUtils.Role.CardCaption, out context.ResolutionOrder);
            context.IsCard = true;

            // The active-row and selected passes run before the plain pass, and each flag is
            // cleared again so the final call resolves the caption with neither state set.
            if (row.IsActiveRow)
            {
                context.IsActiveRow = true;
                band.ResolveAppearance( ref appearance, ref context );
                context.IsActiveRow = false;
            }

            if (row.Selected)
            {
                context.IsSelected = true;
                band.ResolveAppearance( ref appearance, ref context );
                context.IsSelected = false;
            }

            band.ResolveAppearance( ref appearance, ref context );
        }
    
        #region OnDoubleClick

        internal protected override void OnDoubleClick(bool adjustableArea)
        {
            // Only a double-click outside an adjustable area on a compressed-style card toggles
            // its state; in that case the base handler is skipped.
            if (false == adjustableArea && null != this.Row &&
                this.Row.IsCardStyleCompressed)
            {
                this.Row.ToggleCardCompressedState(true);
                return;
            }

            base.OnDoubleClick(adjustableArea);
        }
        #endregion //OnDoubleClick

        #region OnMouseEnter/OnMouseLeave

        internal protected override void OnMouseEnter()
        {
            // Hover alters both the themed caption fore color and the expansion button, so the
            // children are marked dirty to be laid out and drawn again.
            if (this.Row.IsCardStyleCompressed && this.Row.Layout.ThemesBeingUsed)
            {
                // we need to redraw slightly different to show the hover color 
                //
                this.DirtyChildElements();
            }
        
        }

        internal protected override void OnMouseLeave()
        {
            if (this.Row.IsCardStyleCompressed && this.Row.Layout.ThemesBeingUsed)
            {
                // we need to redraw slightly different to show the hover color 
                //
                this.DirtyChildElements();
            }
        
        }
        #endregion //OnMouseEnter/OnMouseLeave

        #region DrawTheme

        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {

            bool bRet = false;

            // Only compressed-style cards get the themed Explorer group-header background. A false
            // result lets the normal, non-themed drawing run instead.
            if (this.Row.IsCardStyleCompressed)
            {
                ThemedExplorer.BackgroundType type = (null == this.Row || false == this.Row.Selected)
                    ? ThemedExplorer.BackgroundType.NormalGroupHeader
                    : ThemedExplorer.BackgroundType.SpecialGroupHeader;

                bRet = XPThemes.Explorer.DrawBackground(type, ref drawParams, this.Rect, drawParams.ElementDrawingClipRect);
            }

            return bRet;
        }
        #endregion //DrawTheme

        #region UIRole

        /// <summary>
        /// Returns the UI role for this element. 
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return StyleUtils.GetRole(this.Row.Band, StyleUtils.Role.CardCaption); }
        }
        #endregion //UIRole

        #region PositionChildElements

        /// <summary>
        /// Positions child elements within the rectangle assigned to this element. Called immediately after <b>Rect</b> is set.
        /// </summary>
        protected override void PositionChildElements()
        {	
            // contentRect starts as the inside-borders area and shrinks as the button and the
            // image claim space; the text element receives what is left.
            Rectangle contentRect = this.RectInsideBorders;

            // Old children are held aside and the collection is cleared so each existing element
            // type can be extracted and reused; any element not extracted is not added back.
            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection = null;

            if ( this.ShouldShowExpansionIndicator )
            {
                // get the element from the list of existing elements
                // and remove it from the list
                //

                CardExpansionUIElement expansionElem = (CardExpansionUIElement)UIElement.ExtractExistingElement(oldElements, typeof(CardExpansionUIElement), true);

                if (expansionElem == null)
                    expansionElem = new CardExpansionUIElement(this);

                Rectangle buttonRect = contentRect;
                Size idealSize = this.Row.Band.GetIdealCompressedCardViewButtonSize(false);
                    
                buttonRect.Width = idealSize.Width;
                // The button takes its ideal width flush against the right edge; for example,
                // content X=0 and width 100 with an ideal width of 16 puts the button at X=84 and
                // leaves 84 for the text.
                buttonRect.X = contentRect.Right - buttonRect.Width;

                contentRect.Width -= buttonRect.Width;

                // A taller button slot is centered vertically; a height of 20 against an ideal
                // height of 12 moves Y down by 4 and sets the height to 12.
                if ( buttonRect.Height > idealSize.Height )
                {
                    buttonRect.Y		+= ( buttonRect.Height - idealSize.Height ) / 2;
                    buttonRect.Height	 = idealSize.Height;
                }

                expansionElem.Rect = buttonRect;


                ChildElements.Add( expansionElem );
                
            }

            AppearanceData appData = new	AppearanceData();
            // Only image properties are requested, so the themed fore color branch in
            // InitAppearance is not taken here.
            AppearancePropFlags	imageFlags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

            this.InitAppearance( ref appData, ref imageFlags );
            
            Image img;

            if (appData.Image != null)
            {
                // The appearance image is resolved through the grid's ImageList.
                img = appData.GetImage(this.Row.Layout.Grid.ImageList);

                if (img != null)
                {
                    // Get it from the collection if it exists
                    ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                    if (imageElement == null)
                    {
                        // Create an UIElement for the image
                        imageElement = new ImageUIElement( this, img );
                    }
                    else
                        imageElement.Image = img;

                    imageElement.Scaled = true;

                    Size imageSize = img.Size;

                    // An image taller than the inside height minus 2 is scaled down in proportion;
                    // with an inside height of 18, a 32x32 image becomes 16x16.
                    if ( RectInsideBorders.Height > 2 &&
                         imageSize.Height > RectInsideBorders.Height - 2 )
                    {
                        imageSize.Width = (int)(imageSize.Width * (( RectInsideBorders.Height -2 ) / (double)imageSize.Height ));
                        imageSize.Height = RectInsideBorders.Height - 2;
                    }

                    // The width is then capped at the inside width minus 2 without changing the
                    // height.
                    if ( RectInsideBorders.Width > 2 &&
                         imageSize.Width > RectInsideBorders.Width - 2 )
                    {
                        imageSize.Width = RectInsideBorders.Width - 2;
                    }					

                    Rectangle imageRect = RectInsideBorders;

                    imageRect.Width = imageSize.Width;
                    imageRect.Height = imageSize.Height;

                    // The image is aligned within the inside-borders area and then moved one pixel
                    // off the top or bottom edge it touches.
                    DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageRect, RectInsideBorders );
                    DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageRect, RectInsideBorders );

                    // Make it not overlap the borders
                    if (imageRect.Top == RectInsideBorders.Top)
                        imageRect.Y++;
                    else if (imageRect.Bottom == RectInsideBorders.Bottom)
                        imageRect.Y--;

                    imageElement.Rect = imageRect;
                    ChildElements.Add( imageElement );

                    // With default or left alignment, the text starts after the image plus a
                    // one-pixel gap (content X=2, width 100, image width 16 gives X=19, width 83).
                    // Right alignment only narrows the text. Other alignments leave the text area
                    // unchanged.
                    switch ( appData.ImageHAlign )
                    {
                        case HAlign.Default :
                        case HAlign.Left :
                            imageRect.X++;
                            contentRect.Width -= imageRect.Width + 1;
                            contentRect.X += imageRect.Width +1;
                            break;
                        case HAlign.Right :
                            imageRect.X--;
                            contentRect.Width -= imageRect.Width + 1;
                            break;
                    }
                }
            }

            TextUIElement tende = (TextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TextUIElement), true);

            if ( null == tende )
                tende = new TextUIElement(this, this.Row.CardCaption);
            else
            {
                // A reused text element has its alignments reset to Default and its text refreshed
                // from the row's card caption.
                tende.TextHAlign	= HAlign.Default;
                tende.TextVAlign	= VAlign.Default;
                tende.Text			= this.Row.CardCaption;
            }

            // Multiple lines are allowed only when the band has card settings and CaptionLines is
            // greater than 1.
            tende.MultiLine		= false == this.Row.Band.HasCardSettings ? false : this.Row.Band.CardSettings.CaptionLines > 1;
            tende.Rect			= contentRect;
            
            ChildElements.Add(tende);
        }
        #endregion //PositionChildElements

        #region Row

        /// <summary>
        /// Returns the associated row.
        /// </summary>
        internal UltraGridRow		Row
        {
            get
            {

                // The row is found by walking up the element tree; null is returned when no
                // RowUIElementBase ancestor exists.
                RowUIElementBase ue = this.GetAncestor(typeof(RowUIElementBase)) as RowUIElementBase;

                if ( null != ue )
                {
                    return ue.Row;
                }

                return null;

            }
        }
        #endregion //Row

        #region ShouldShowExpansionIndicator

        private bool ShouldShowExpansionIndicator
        {
            get
            {
                UltraGridRow row = this.Row;

                // The expansion button is shown only for compressed-style cards, and never in
                // print or export layouts.
                if ( null != row && false == this.Row.IsCardStyleCompressed )
                    return false;

                UltraGridLayout layout = this.Row.Layout;

                if ( layout.IsPrintLayout || layout.IsExportLayout )
                    return false;

                return true;
            }
        }
        #endregion //ShouldShowExpansionIndicator
    }
}
