/*
 * Builds and lays out the child elements of one explorer bar item, and handles its drawing,
 * appearance, mouse input and UI Automation exposure. PositionChildElements is the entry point: it
 * resolves alignment, font and image data, then goes one of two ways. Group styles that show only
 * images get a single image area, while every other case gets an optional image area, a text area
 * and an element between them. The image area is placed before the text area because the text
 * layout reads the image area's Rect. Mouse enter and leave update the bar's LastHotTrackItem and
 * then call RefreshItemAreaDisplay, which dirties and repaints the enclosing item area so the hot
 * tracking and pressed states are drawn again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// An UIElement that represents a UltraExplorerBarItem.
    /// </summary>
    public class ItemUIElement : ItemUIElementBase
    {
        #region Member Variables

        /// <summary>
        /// Holds the button from the most recent mouse down. It is set in OnMouseDown before the
        /// base handler and the item are notified.
        /// </summary>
        private System.Windows.Forms.MouseButtons lastButtonDown;
        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="ItemUIElement"/>.
        /// </summary>
        /// <param name="parent">An <see cref="ItemAreaInnerUIElement"/>.</param>
        /// <param name="item">An instance of <see cref="UltraExplorerBarItem"/> this UIElement represents.</param>
        public ItemUIElement( ItemAreaInnerUIElement parent, UltraExplorerBarItem item )
            : base( parent, item )
        {
        }
        #endregion Constructor

        #region Overrides

        #region DrawForeground

        /// <summary>
        /// Draws the UIElement as follows:
        /// 
        /// If the item is a label style and we're in Office2003 view style, a line 
        /// is drawn at the top of the item.
        /// 
        /// Otherwise the base implementation is invoked.
        /// </summary>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // For a label style item in the Office2003 view style, this one line replaces the base
            // foreground drawing. BorderSides gives the same case a bottom border only, so the
            // item is marked off by a line at the top and a border at the bottom.
            if ( this.ExplorerBar.IsViewStyleOffice2003 && this.Item.IsLabelStyle )
            {
                // Only BackColor2 is requested, so appearance resolution fills in just the colour
                // used for the line.
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.BackColor2;
                this.InitAppearance( ref appData, ref requestedProps );
                Pen p = Utilities.CreatePen( appData.BackColor2 );
                Rectangle rect = drawParams.ElementDrawingRect;
                Point point1 = new Point( rect.Left, rect.Top );
                // Rectangle.Right lies one pixel past the last column, so the line ends at Right -
                // 1 to stay inside the drawing rect.
                Point point2 = new Point( rect.Right - 1, rect.Top );
                drawParams.Graphics.DrawLine( p, point1, point2 );
                p.Dispose();
            }
            else
                base.DrawForeground( ref drawParams );
        }
        #endregion DrawForeground

        #region BorderStyle

        /// <summary>
        /// Returns the border style.
        /// </summary>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.Item.BorderStyleItemArea;
            }
        }
        #endregion BorderStyle

        #region BorderSides

        /// <summary>
        /// Returns the border sides. This is overridden because of Office2003.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // Only the bottom edge is bordered here; DrawForeground draws the top line for
                // this same case.
                if ( this.ExplorerBar.IsViewStyleOffice2003 && this.Item.IsLabelStyle )
                    return Border3DSide.Bottom;

                return base.BorderSides;
            }
        }
        #endregion BorderSides

        #region InitAppearance

        /// <summary>
        /// Resolves the appearance of this UIElement.
        /// </summary>
        protected override void InitAppearance( ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps )
        {
            // Without an item or a bar there is nothing to resolve, so the appearance data is left
            // as it was passed in.
            if ( this.Item == null || this.ExplorerBar == null )
                return;

            // The appearance is resolved by the item from its current state (hot tracking, active,
            // checked, large images). The last argument, ShouldResolveBackgroundAsHotTracking,
            // decides whether the background takes hot tracked colours.
            this.Item.ResolveAppearanceHelper( ref appearance, ref requestedProps,
                false, this.Item.IsHotTracking, this.Item.Active,
                this.Item.CheckedResolved, this.Item.IsDisplayingLargeImages,
                this.ShouldResolveBackgroundAsHotTracking );
        }
        #endregion InitAppearance

        #region OnMouseDown
        /// <summary>
        /// Handles the MouseDown event. The pressed button is remembered and the item is notified of the mouse down.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"></see> with information about the mouse pointer.</param>
        /// <param name="adjustableArea">true if an area between UIElements which can be used to resize or move a UIELement has been clicked</param>
        /// <param name="captureMouseForElement">An output value returned from this method. That value will be null when the UIElement hasn't requested any mouse captures or will be a reference to the UIElement for which the mouse should be captured</param>
        /// <returns>Returns true to cancel further processing of this mouse down event.</returns>
        protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // The button is recorded first, so it is already stored by the time the base handler
            // and the item's DoMouseDown run.
            this.lastButtonDown = e.Button;

            // The base handler runs before the item is told of the press, and its return value is
            // passed back unchanged. The item notification therefore cannot cancel further
            // processing.
            bool retValue = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

            this.Item.DoMouseDown( e );

            return retValue;
        }
        #endregion OnMouseDown

        #region OnMouseUp
        /// <summary>
        /// Handles the MouseUp event. This is implemented such that if a right click is detected, then the context menu for this item will be shown.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.MouseEventArgs"></see> with information about the mouse pointer.</param>
        /// <returns>Returns true to cancel further processing of this mouse up event.</returns>
        protected internal override bool OnMouseUp( MouseEventArgs e )
        {
            // A bit test is used, so a release with the right button among the reported buttons
            // counts. At design time the context menu is not shown and handling falls through to
            // the left button check and the base handler.
            if (  ( e.Button & MouseButtons.Right ) == MouseButtons.Right &&
                this.ExplorerBar != null && !this.ExplorerBar.IsDesignMode )
            {
                // If right mouse was clicked then delegate showing the
                // context menu to the explorerbar
                //
                this.ExplorerBar.ShowItemContextMenu( this.Item );
                // Returning true here skips the base mouse up handling completely once the context
                // menu request has been made.
                return true;
            }

            // Only an exact left button release dirties the child elements, so they are rebuilt on
            // the next layout. This lets the pressed offset and shadow of the image area follow
            // the new state.
            if ( e.Button == MouseButtons.Left )
                this.DirtyChildElements( true );

            return base.OnMouseUp( e );
        }
        #endregion OnMouseUp

        #region OnMouseEnter
        /// <summary>
        /// Invoked when the mouse pointer enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            // LastHotTrackItem is set here only for HighlightEntireItem. For the other hot track
            // styles, the image area element sets it when the mouse enters the image.
            if ( this.ExplorerBar != null &&
                this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem )
            {
                this.ExplorerBar.LastHotTrackItem = this.Item;
            }

            base.OnMouseEnter();

            this.RefreshItemAreaDisplay();
        }
        #endregion OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// Invoked when the mouse pointer leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Clears the hot track item only for HighlightEntireItem, mirroring OnMouseEnter.
            if ( this.ExplorerBar != null &&
                this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem )
            {
                this.ExplorerBar.LastHotTrackItem = null;
            }

            // If the item has no group, or its group has no bar, the method returns before the
            // base leave handling and the refresh. In that case the area is not repainted.
            UltraExplorerBarGroup group = this.Group;

            if ( group == null || group.ExplorerBar == null )
                return;

            base.OnMouseLeave();

            this.RefreshItemAreaDisplay();
        }
        #endregion OnMouseLeave

        #region NotificationBadgeProvider
        /// <summary>
        /// Returns the item as the provider of the notification badge.
        /// </summary>
        protected override INotificationBadgeProvider NotificationBadgeProvider
        {
            get
            {
                return this.Item;
            }
        }
        #endregion NotificationBadgeProvider

        #region CreateUIAutomationProvider
        /// <summary>
        /// Returns the UI Automation provider of the item.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // The provider comes from the item's own stub rather than being built by the element,
            // so the UI Automation object belongs to the item.
            return this.Item.GetUiaProviderStub().Provider;
        }
        #endregion CreateUIAutomationProvider

        #region UIAutomationProvider
        /// <summary>
        /// Returns the UI Automation provider of the item.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // Calls CreateUIAutomationProvider on every read; the result depends on what the
                // item's stub returns each time.
                return this.CreateUIAutomationProvider();
            }
        }
        #endregion UIAutomationProvider

        #region IsUiaElement
        /// <summary>
        /// Returns true since the element is exposed to UI Automation.
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }
        #endregion IsUiaElement

        #endregion Overrides

        #region Properties

        #region Group

        /// <summary>
        /// Returns the group of the item, or null if there is no item.
        /// </summary>
        public UltraExplorerBarGroup Group
        {
            // Returns null when there is no item, so callers such as OnMouseLeave can test a
            // single value.
            get{ return this.Item == null ? null : this.Item.Group; }
        }
        #endregion Group

        #region IsMouseOver
        internal bool IsMouseOver
        {
            get
            {
                // Cursor.Position is in screen coordinates, so it is turned into the control's
                // client coordinates before being compared with this element's Rect.
                Point ptMouse = this.Control.PointToClient(System.Windows.Forms.Cursor.Position);
                Rectangle rect = this.Rect;

                return rect.Contains(ptMouse);
            }
        }
        #endregion IsMouseOver

        #region IsLeftMouseButtonDown
        internal bool IsLeftMouseButtonDown
        {
            get
            {
                // Masks the current button state with Left, so other buttons held at the same time
                // do not matter. For example, Left|Right masked with Left gives Left, which is
                // true.
                return MouseButtons.Left == ( System.Windows.Forms.Control.MouseButtons & MouseButtons.Left );
            }
        }
        #endregion // IsLeftMouseButtonDown

        #region IsMouseDownAndOver
        internal bool IsMouseDownAndOver
        {
            get 
            {
                // True only when the left button is down and the cursor is inside this element's
                // Rect.
                bool isMouseDown = this.IsLeftMouseButtonDown;

                return ( isMouseDown && this.IsMouseOver ); 
            }
        }
        #endregion IsMouseDownAndOver

        #region ShouldHighlight

        internal bool ShouldHighlight
        {
            get 
            { 			   
                // Edit mode and drag operations turn highlighting off before any hot tracking
                // setting is checked.
                if ( this.Item.ExplorerBar.IsInEditMode || this.Item.ExplorerBar.isInDragOperation )
                    return false;

                // This element highlights only for HighlightEntireItem. The image area element has
                // the matching rule for HighlightImage, so at most one of the two reacts to a
                // given style.
                if ( this.Item.SettingsResolved.HotTracking && 
                     this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem )
                {
                    return this.IsMouseOver;
                }

                return false;
            }
        }
        #endregion ShouldHighlight

        #region IsStateButton

        internal bool IsStateButton
        {
            get
            { 
                return this.Item.IsStateButtonStyle;
            }
        }
        #endregion IsStateButton

        #region ShouldResolveBackgroundAsHotTracking

        internal bool ShouldResolveBackgroundAsHotTracking
        {
            get
            {
                // With HighlightEntireItem the whole background is always resolved as hot tracked.
                // With other styles only a checked item that is being hot tracked gets it, for
                // example a checked item with HighlightImage under the mouse.
                if ( this.Item.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem )
                    return true;

                // This value goes into ResolveAppearanceHelper as its last argument, in
                // InitAppearance.
                return this.Item.CheckedResolved && 
                       this.Item.IsHotTracking;
            }
        }
        #endregion ShouldResolveBackgroundAsHotTracking

        #region ShouldDrawPressed

        internal bool ShouldDrawPressed
        {
            get
            { 
                // The order of the tests matters. The view style and label exclusions come first,
                // then the checked state, then the click area, the drag and the mouse button
                // tests. Reordering them would let a checked label draw pressed, or let a drag
                // draw an unchecked item pressed.
                if ( this.ExplorerBar.IsViewStyleExplorerBar ||
                     this.Item.IsLabelStyle )
                {
                    // if we're in outlook view or the item is a 
                    // label style then the checked state should
                    // not be drawn as pressed.
                    return false;
                }

                // a checked item is always drawn pressed
                if ( this.Item.CheckedResolved )
                    return true;

                // make sure the mouse is actually over the item
                if (!this.Item.IsPointInClickArea() )
                    return false;

                // During a drag an unchecked item is not drawn pressed, even with the button down
                // over it.
                if ( this.ExplorerBar.IsDragging )
                    return false;

                // A checked item was already drawn pressed above; an unchecked one only
                // while the left button is down over it.
                return this.Item.CheckedResolved ? true : this.IsMouseDownAndOver;
            }
        }

        #endregion ShouldDrawPressed

        #region ShouldTextAreaUseAllAvailableSpace
        private bool ShouldTextAreaUseAllAvailableSpace
        {
            get
            {
                // The editor is tested as a button editor. Any other editor type, or a null
                // editor, makes the cast null, and hasButtons becomes false.
                EmbeddableEditorBase editor = this.Item.SettingsResolved.Editor;
                Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase embeddableEditorButton = editor 
                    as Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase;

                // Buttons count on either side. An editor with a left or right button makes the
                // text area use all the space, so the buttons keep the full width.
                bool hasButtons = null != embeddableEditorButton && 
                    ( embeddableEditorButton.HasButtonsLeft || embeddableEditorButton.HasButtonsRight );

                // an item in edit mode, with a custom editor or displaying the ink
                // button uses the entire space, as does an editor with buttons
                return 
                    this.Item.IsInEditMode || this.Item.HasCustomEditor ||
                    this.Item.IsDisplayingInkButton ||
                    hasButtons;
            }
        }
        #endregion //ShouldTextAreaUseAllAvailableSpace

        #region ItemAreaUIElement

        internal ItemAreaInnerUIElement ItemAreaUIElement
        {
            get
            {
                // Walks up the parent chain to the nearest enclosing inner item area. The result
                // is null if there is none.
                return this.GetAncestor( typeof( ItemAreaInnerUIElement ) ) as ItemAreaInnerUIElement;
            }
        }
        #endregion ItemAreaUIElement

        #endregion Properties

        #region Methods

        #region RefreshItemAreaDisplay

        internal void RefreshItemAreaDisplay()
        {
            // With no enclosing item area nothing happens. Otherwise its children are marked dirty
            // and the area, including its children, is invalidated so it repaints.
            ItemAreaInnerUIElement itemArea = this.ItemAreaUIElement;

            if ( itemArea != null )
            {
                // The false argument is passed through as given; the true in Invalidate requests a
                // repaint of child elements as well.
                itemArea.DirtyChildElements( false );
                itemArea.Invalidate( true );
            }
        }
        #endregion RefreshItemAreaDisplay

        #region PositionChildElements

        #region Main
        /// <summary>
        /// Creates and positions the child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // The current children are kept and the collection is cleared, so ChildElements starts
            // empty. The helper methods then take matching elements out of oldElements with
            // ExtractExistingElement and reuse them instead of creating new ones.
            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection = null;
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontName 
                | AppearancePropFlags.TextHAlign 
                | AppearancePropFlags.TextVAlign 
                | AppearancePropFlags.ImageHAlign 
                | AppearancePropFlags.ImageVAlign 
                | AppearancePropFlags.Image
                | AppearancePropFlags.FontBold
                | AppearancePropFlags.FontItalic
                | AppearancePropFlags.FontUnderline
                | AppearancePropFlags.FontStrikeout
                | AppearancePropFlags.FontSize;

            // One resolution fills in the font, text alignment, image alignment and image. That
            // data is then passed by reference to the helper that does the layout.
            InitAppearance( ref appData, ref requestedProps );

            // Check the style first before checking the image availability
            if ( this.Item.Group.SettingsResolved.Style == GroupStyle.LargeImages ||
                this.Item.Group.SettingsResolved.Style == GroupStyle.SmallImages )
            {
                // Image-only group styles still lay out a label style item with text. Only
                // non-label items take the image-only path and return early, without a text area
                // or a between element.
                if ( this.Item.SettingsResolved.Style != ItemStyle.Label )
                {
                    PositionChildElements_ImagesOnly( oldElements, ref appData );
                    return;
                }
            }

            // After this call the image area, if any, and the text area are in place. The between
            // element is added last, and only when the item is showing an image.
            PositionChildElements_ImagesWithText( oldElements, ref appData );

            if ( this.Item.IsDisplayingImage )
            {
                BetweenTextAndImageUIElement betweenElement = this.GetBetweenTextAndImageUIElement( oldElements );
                betweenElement.SetRect();
                this.ChildElements.Add( betweenElement );
            }
        }
        #endregion Main

        #region PositionChildElements_ImagesOnly

        private void PositionChildElements_ImagesOnly( UIElementsCollection oldElements, ref AppearanceData appData )
        {
            Rectangle insideBorders = this.RectInsideBorders;

            Padding padding = null;
            if ( this.Item.IsDisplayingLargeImages )
                padding = this.ExplorerBar.Metrics.Item.ImagePaddingLarge;
            else
                padding = this.Item.ImagePaddingSmall;

            ItemImageAreaUIElement imageArea = this.GetItemImageAreaUIElement( oldElements );
            if ( imageArea == null )
                return;

            // The image area is the image size plus padding on each side. For example, a 32x32
            // image with 4 pixels of padding on every side gives a 40x40 area.
            Size imageRectSize = this.Item.ImageSize;
            imageRectSize.Width += padding.Left + padding.Right;
            imageRectSize.Height += padding.Top + padding.Bottom;

            // The area is anchored at the item's top left corner, not inside its borders, unless
            // touch metrics center it below.
            Rectangle imageRect = new Rectangle( this.Rect.Left, this.Rect.Top, imageRectSize.Width, imageRectSize.Height );

            // With touch metrics enabled, the padded image area is centered both ways inside the
            // item. For example, a 40x40 area in a 60x50 item moves by 10 to the right and 5 down.
            if ( this.ExplorerBar.AreTouchMetricsEnabled )
            {
                DrawUtility.AdjustHAlign(HAlign.Center, ref imageRect, this.Rect);
                DrawUtility.AdjustVAlign(VAlign.Middle, ref imageRect, this.Rect);
            }

            imageArea.Rect = imageRect;

            this.ChildElements.Add( imageArea );
        }
        #endregion PositionChildElements_ImagesOnly

        #region PositionChildElements_ImagesWithText

        private void PositionChildElements_ImagesWithText( UIElementsCollection oldElements, ref AppearanceData appData )
        {
            Rectangle insideBorders = this.RectInsideBorders;

            Padding padding = null;
            if ( this.Item.IsDisplayingLargeImages )
                padding = this.ExplorerBar.Metrics.Item.ImagePaddingLarge;
            else
                padding = this.Item.ImagePaddingSmall;

            // Check the image first before calling functions to get the size
            // since that way we won't have to check it more than once
            Image image = this.GetImage( ref appData );

            // Space for the image is kept when an image resolves or when ReserveImageSpace is set.
            // Image group styles force it on below, so text always starts after a consistent image
            // column.
            bool displayingImageArea = ( image != null || this.Item.SettingsResolved.ReserveImageSpace );

            // Also, check the style to see if we need to display the image area
            if ( this.Item.Group.SettingsResolved.Style == GroupStyle.LargeImages ||
                this.Item.Group.SettingsResolved.Style == GroupStyle.SmallImages ||
                this.Item.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow )
            {
                 displayingImageArea = true;
            }

            ItemImageAreaUIElement imageArea = null;
            Size imageRectSize;
            if ( displayingImageArea )
            {
                // Created or reused only when the image area is shown. Otherwise imageArea stays
                // null and the text layout treats the image rect as empty.
                imageArea = this.GetItemImageAreaUIElement( oldElements );
                if ( imageArea == null )
                    return;

                imageRectSize = this.Item.ImageSize;
                imageRectSize.Width += padding.Left + padding.Right;
                imageRectSize.Height += padding.Top + padding.Bottom;

                // The image area must have its Rect before PositionTextAreaElement runs, since the
                // text rect is cut from the space beside or below it.
                this.SizeAndPositionImageAreaElement( imageArea, ref appData, padding );

                this.ChildElements.Add( imageArea );
            }


            // A text area is always added on this path, even when there is no image area.
            UIElement textArea = this.GetItemTextAreaUIElement( oldElements );

            // Check the groups style before calling the positioning routine
            bool textIsBelowImage = ( this.Item.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow );
            // imageArea may be null here. PositionTextAreaElement then uses Rectangle.Empty, so
            // the text gets the full inside area.
            this.PositionTextAreaElement( textArea, ref appData, ref imageArea, textIsBelowImage );

            this.ChildElements.Add( textArea );
        }
        #endregion PositionChildElements_ImagesWithText

        #region SizeAndPositionImageAreaElement

        private void SizeAndPositionImageAreaElement( ItemImageAreaUIElement imageAreaElement, ref AppearanceData appData, Padding imagePadding )
        {
            if ( imageAreaElement == null )
                return;

            Rectangle insideBorders = this.RectInsideBorders;
            UltraExplorerBarItem item = this.Item;
            UltraExplorerBarItemSettingsResolved settings = item.SettingsResolved;
            // Starts from the inside border rect, so alignment offsets are measured from the inner
            // edge of the item's borders.
            Rectangle imageRect = insideBorders;
            Size imageRectSize = item.ImageSize;
            imageRectSize.Width += imagePadding.Left + imagePadding.Right;
            imageRectSize.Height += imagePadding.Top + imagePadding.Bottom;

            // A hot track border is reserved around the image only when the hot track style
            // highlights the image. Otherwise it adds no size.
            UIElementBorderStyle borderStyle = 
                ( settings.HotTrackStyle == ItemHotTrackStyle.HighlightImage ) 
                ? settings.HotTrackBorderStyle : UIElementBorderStyle.None;

            // For example, a border one pixel wide on each side adds 2 to the width and 2 to the
            // height.
            Size borderSize = GetBorderSize( borderStyle );
            imageRectSize.Width += borderSize.Width;
            imageRectSize.Height += borderSize.Height;



            // Only the size changes; the location stays at the inside border's top left until the
            // alignment switches move it.
            imageRect.Size = imageRectSize;

            HAlign imageHAlign = appData.ImageHAlign;
            VAlign imageVAlign = appData.ImageVAlign;

            // Center alignment adds half of the leftover width. For example, an inside left of 2
            // and width 100 with a 40 wide area gives X = 2 + 50 - 20 = 32. Right alignment puts
            // the right edge on the inside right, so X = 102 - 40 = 62.
            switch ( imageHAlign )
            {
                case HAlign.Center:
                    imageRect.X += insideBorders.Width / 2 - (imageRectSize.Width / 2);
                    break;
                case HAlign.Right:
                    imageRect.X = insideBorders.Right - imageRectSize.Width;
                    break;
                default:    //left align... default behavior
                    break;
            }
            // Middle is the default for every value other than Top and Bottom. For example, an
            // inside height of 50 and an area 40 high moves Y down by 25 - 20 = 5.
            switch ( imageVAlign )
            {
                case VAlign.Top:
                    // Keep imagerect as is
                    break;
                case VAlign.Bottom:
                    imageRect.Y = insideBorders.Bottom - imageRectSize.Height;
                    break;
                default:    //middle align
                    imageRect.Y += insideBorders.Height / 2 - (imageRectSize.Height / 2);
                    break;
            }

            imageAreaElement.Rect = imageRect;
        }
        #endregion SizeAndPositionImageAreaElement

        #region GetBorderSize

        internal static Size GetBorderSize( UIElementBorderStyle borderStyle )
        {
            // No border style means no reserved space, which avoids calculating the border widths.
            if ( UIElementBorderStyle.None == borderStyle )
                return Size.Empty;

            // The left and right widths are summed into Width and the top and bottom into Height,
            // giving the total the border adds on each axis.
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( borderStyle, Border3DSide.All );
            return new Size( borderWidths.Left + borderWidths.Right, borderWidths.Top + borderWidths.Bottom );
        }

        #endregion // GetBorderSize 

        #region GetItemImageAreaUIElement

        private ItemImageAreaUIElement GetItemImageAreaUIElement( UIElementsCollection oldElements )
        {
            // The final true argument takes the matched element out of oldElements, so it is
            // reused once and then added back by the caller.
            ItemImageAreaUIElement imageAreaElement = UIElement.ExtractExistingElement( oldElements, typeof( ItemImageAreaUIElement ), true ) as ItemImageAreaUIElement;
            
            if ( imageAreaElement == null )
                imageAreaElement = new ItemImageAreaUIElement( this );

            // The enabled state is refreshed on every layout, whether the element is new or
            // reused, so it follows the item's current settings.
            imageAreaElement.Enabled = this.Item.SettingsResolved.Enabled;

            return imageAreaElement;

        }
        #endregion GetItemImageAreaUIElement

        #region GetItemTextAreaUIElement

        private ItemTextAreaUIElement GetItemTextAreaUIElement( UIElementsCollection oldElements )
        {
            ItemTextAreaUIElement textAreaElement = UIElement.ExtractExistingElement( oldElements, typeof( ItemTextAreaUIElement ), true ) as ItemTextAreaUIElement;
            
            if ( textAreaElement == null )
                textAreaElement = new ItemTextAreaUIElement( this );

            textAreaElement.Enabled = this.Item.SettingsResolved.Enabled;

            return textAreaElement;
        }
        #endregion GetItemTextAreaUIElement

        #region GetBetweenTextAndImageUIElement
        private BetweenTextAndImageUIElement GetBetweenTextAndImageUIElement(UIElementsCollection oldElements)
        {
            // Reuses an existing between element when there is one. Its rect is set by the caller
            // with SetRect.
            BetweenTextAndImageUIElement element = UIElement.ExtractExistingElement(oldElements, typeof(BetweenTextAndImageUIElement), true) as BetweenTextAndImageUIElement;

            if (element == null)
                element = new BetweenTextAndImageUIElement(this);

            return element;
        }
        #endregion //GetBetweenTextAndImageUIElement

        #region PositionTextAreaElement
        private void PositionTextAreaElement( UIElement textAreaElement, ref AppearanceData appData, ref ItemImageAreaUIElement imageAreaElement, bool textIsBelowImage )
        {
            UltraExplorerBar explorerBar = this.ExplorerBar;

            // make sure we have the things we need
            if ( explorerBar == null ) 
                return;

            UltraExplorerBarItem item = this.Item;

            if ( item == null )
                return;

            UltraExplorerBarItemSettingsResolved settings = item.SettingsResolved;
            Rectangle insideBorders = this.RectInsideBorders;
            ItemMetrics metrics = explorerBar.Metrics.Item;

            Padding textPadding = metrics.TextPadding;
            Padding paddingBetweenTextAndImage = metrics.PaddingBetweenTextAndImage;
            // A missing image area becomes Rectangle.Empty, so the offsets below add only padding,
            // or nothing at all.
            Rectangle imageAreaRect = imageAreaElement == null ? Rectangle.Empty : imageAreaElement.Rect;
            bool layoutTextBelowImage = textIsBelowImage;
            // Text goes beside the image only for left or right image alignment. With a centered
            // image the text area keeps the full width.
            bool layoutTextLeftOfImageBecauseHAlign = ( appData.ImageHAlign == HAlign.Left );
            bool layoutTextRightOfImageBecauseHAlign = ( appData.ImageHAlign == HAlign.Right );
            ItemHotTrackStyle hotTrackStyle = settings.HotTrackStyle;

            // A hot track border is reserved around the text only for the HighlightText style,
            // which mirrors the image area's HighlightImage rule.
            UIElementBorderStyle hotTrackBorderStyle = ( ItemHotTrackStyle.HighlightText == hotTrackStyle ) ? settings.HotTrackBorderStyle : UIElementBorderStyle.None;

            Size borderSize = ItemUIElement.GetBorderSize( hotTrackBorderStyle );


            // do some calculations
            Rectangle textArea = insideBorders;
            // For text below the image, the text starts after the image's bottom plus the top
            // padding between them. Its height is reduced by the image height and that padding.
            if ( layoutTextBelowImage )
            {
                textArea.Y = imageAreaRect.Bottom + paddingBetweenTextAndImage.Top;
                textArea.Height = textArea.Height - ( imageAreaRect.Height + paddingBetweenTextAndImage.Top );
            }
            else
            {
                // Only a left aligned image shifts the text to the right. Both left and right
                // alignment reduce the width. For example, an inside width of 200, an image area
                // of 40 and paddings of 4 give X moved by 44 and a width of 156.
                textArea.X += layoutTextLeftOfImageBecauseHAlign ? imageAreaRect.Width + paddingBetweenTextAndImage.Left : 0;
                textArea.Width -= layoutTextLeftOfImageBecauseHAlign || layoutTextRightOfImageBecauseHAlign ? imageAreaRect.Width + paddingBetweenTextAndImage.Right : 0;
            }

            Rectangle textAreaElementRect = textArea;

            // If the text area does not use all the space, it is sized to the editor's preferred
            // size for the available width minus the hot track border, rather than filling the
            // area.
            if ( !this.ShouldTextAreaUseAllAvailableSpace )
            {
                EmbeddableEditorBase editor = settings.Editor;
                int editorWidth = textArea.Width - borderSize.Width;				

                Size editorSize = ItemMetrics.GetEditorSize( item, editorWidth );
                textAreaElementRect.Size = editorSize;
            }

            // leave room for the hot track border but stay within the text area
            textAreaElementRect.Width += borderSize.Width;
            textAreaElementRect.Height += borderSize.Height;
            // The border is added first and then the size is clamped, so the border can never push
            // the element past the computed text area.
            textAreaElementRect.Width = Math.Min( textAreaElementRect.Width, textArea.Width );
            textAreaElementRect.Height = Math.Min( textAreaElementRect.Height, textArea.Height );

            HAlign textHAlign = appData.TextHAlign;
            VAlign textVAlign = appData.TextVAlign;

            // Uses the same centering arithmetic as the image area, relative to textArea. For
            // example, a 100 wide text area and a 60 wide element move X by 50 - 30 = 20.
            switch ( textHAlign )
            {
                case HAlign.Center:
                    textAreaElementRect.X += textArea.Width / 2 - (textAreaElementRect.Width / 2);
                    break;
                case HAlign.Right:
                    textAreaElementRect.X = textArea.Right - textAreaElementRect.Width;
                    break;
                default:    //left align... default behavior
                    break;
            }
            // Top leaves Y at the text area's top, and any value other than Top or Bottom centers
            // the element vertically.
            switch ( textVAlign )
            {
                case VAlign.Top:
                    break;
                case VAlign.Bottom:
                    textAreaElementRect.Y = textArea.Bottom - textAreaElementRect.Height;
                    break;
                default:    //middle align
                    textAreaElementRect.Y += textArea.Height / 2 - (textAreaElementRect.Height / 2);
                    break;
            }

            textAreaElement.Rect = textAreaElementRect;
        }
        #endregion PositionTextAreaElement

        #region AdjustPositionForTextAlignment

        // textIsBelowImage indicates whether the bottom vertical alignment 
        // should also be applied.
        private void AdjustPositionForTextAlignment( Rectangle textArea, ref UIElement textAreaElement, ref AppearanceData appData, bool textIsBelowImage )
        {
            if ( appData.TextHAlign == HAlign.Left && appData.TextVAlign == VAlign.Top )
                return;

            int totalWidth = textArea.Width - textAreaElement.Rect.Width;
            int totalHeight = textArea.Height - textAreaElement.Rect.Height;
            int left = textAreaElement.Rect.Left;
            int top = textAreaElement.Rect.Top;

            if ( appData.TextHAlign == HAlign.Right )
                left += totalWidth;
            else if ( appData.TextHAlign == HAlign.Center )
                left += totalWidth / 2;

            if ( appData.TextVAlign == VAlign.Bottom && !textIsBelowImage )
                top += totalHeight;
            else if ( appData.TextVAlign == VAlign.Middle )
                top += totalHeight / 2;

            textAreaElement.Rect = new Rectangle( left, top, textAreaElement.Rect.Width, textAreaElement.Rect.Height );
        }
        #endregion AdjustPositionForTextAlignment

        #region AdjustForMaxLines
        private void AdjustForMaxLines( ref UIElement textAreaElement, bool textIsBelowImage )
        {
            int maxLines = this.Item.SettingsResolved.MaxLines;

            // a single line needs no adjustment
            if ( maxLines == 1 )
                return;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontName 
                | AppearancePropFlags.TextVAlign 
                | AppearancePropFlags.FontBold
                | AppearancePropFlags.FontItalic
                | AppearancePropFlags.FontUnderline
                | AppearancePropFlags.FontStrikeout
                | AppearancePropFlags.FontSize;
            this.InitAppearance( ref appData, ref requestedProps );
            Font font = this.ExplorerBar.Font;
            Font fontNew = null;

            if ( appData.HasFontData )
            {
                fontNew = appData.CreateFont( font );

                if ( null != fontNew )
                {
                    font = fontNew;
                }
            }

            Graphics graphics = DrawUtility.GetCachedGraphics( this.ExplorerBar );
            SizeF stringSize = DrawUtility.MeasureString( graphics, this.Item.Text, font, DrawUtility.GetGdiDrawStringFlags( this ) );
            Size stringSizeInt = stringSize.ToSize();
            DrawUtility.ReleaseCachedGraphics( graphics );
            if ( fontNew != null )
                fontNew.Dispose();

            if ( stringSizeInt.Width < textAreaElement.Rect.Width )
                return;

            stringSizeInt.Height *= maxLines;

            if ( textAreaElement.Rect.Height > stringSizeInt.Height )
            {
                int offset = 0;
                if ( appData.TextVAlign == VAlign.Middle )
                    offset = (textAreaElement.Rect.Height - stringSizeInt.Height) / 2;
                else if ( appData.TextVAlign == VAlign.Bottom && !textIsBelowImage )
                    offset = (textAreaElement.Rect.Height - stringSizeInt.Height);

                textAreaElement.Rect = new Rectangle( textAreaElement.Rect.Left,
                    textAreaElement.Rect.Top + offset, textAreaElement.Rect.Width, stringSizeInt.Height );
            }
        }
        #endregion AdjustForMaxLines

        #endregion PositionChildElements

        #region GetImage
        internal Image GetImage(ref AppearanceData appData)
        {
            // An image set on the appearance is resolved through the image list that matches the
            // item's current image size.
            if (appData.Image != null)
			{
                return appData.GetImage(this.ImageList);
			}

            // Without an appearance image, the bar's default item image is used only when
            // UseDefaultImage is set. Otherwise null is returned, and GetImageUIElement in the
            // image area then adds no image element.
            if ( this.Item.SettingsResolved.UseDefaultImage )
                return this.Item.ExplorerBar.GetDefaultItemImage( this.Item );

            return null;
        }
        #endregion GetImage

        #region ImageList

        internal ImageList ImageList
        {
            get
            {
                // Large images use ImageListLarge and small images use ImageListSmall, following
                // IsDisplayingLargeImages.
                return this.Item.IsDisplayingLargeImages ? this.Item.ExplorerBar.ImageListLarge : this.Item.ExplorerBar.ImageListSmall;
            }
        }

        #endregion ImageList

        #endregion Methods
	}
}
