/*
 * Builds and draws the elements for one tree node: its main image, its left images, its text or
 * editor, and its right images. NodeSelectableAreaUIElement takes its node from the primary
 * context that InitializeNode sets. On each layout pass it lays the node's parts out left to
 * right, reusing child elements from the previous pass where it can; when the node shows columns,
 * a grid-bag layout places them instead. The same node, together with tooltip and hot-tracking
 * state, decides its border, clipping region, focus rectangle and appearance. NodeTextUIElement
 * finds its node through the parent's GetContext and leaves backgrounds to the parent in
 * full-row-select mode. NodeOptionButtonUIElement runs an option-button click through BeforeCheck,
 * records the checked index on the sibling collection, then fires AfterCheck and a UI Automation
 * toggle-state change.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

#endregion

namespace Infragistics.Win.UltraWinTree
{
    public class NodeSelectableAreaUIElement : UIElement
    {
        #region Non-Public Member Variables

        /// <summary>
        /// When set, the element is drawn as highlighted for rounded borders and resolves the
        /// node's appearance with the tooltip-specific arguments of ResolveAppearance.
        /// </summary>
        private bool isToolTipElement;

        #endregion //Non-Public Member Variables

        #region Constructor

        public NodeSelectableAreaUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion //Constructor

        #region Non-Public Methods

        /// <summary>
        /// Stores the node as PrimaryContext, which the Node property reads back. Nearly every
        /// member dereferences Node, so call this before layout or drawing.
        /// </summary>
        internal void InitializeNode(UltraTreeNode node)
        {
            this.PrimaryContext = node;
        }

        #endregion //Non-Public Methods

        #region Public Overrides

        /// <summary>
        /// An explicit node border style always wins. Only when it resolves to None does the
        /// element use Rounded1, and only if the node wants rounded borders in its current
        /// highlight state (tooltip or hot-tracked).
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                var borderStyleNode = this.Node.BorderStyleNodeResolved;
                if (borderStyleNode == UIElementBorderStyle.None)
                {
                    bool isHighlighted = this.IsToolTipElement || this.Node.IsHotTracking;

                    if (this.Node.ShouldDrawRoundedBorders(isHighlighted))
                    {
                        return UIElementBorderStyle.Rounded1;
                    }
                    return UIElementBorderStyle.None;
                }

                return borderStyleNode;
            }
        }

        /// <summary>
        /// Lays children out on one horizontal cursor, bounds.X, in this order: main image, left
        /// images, text or editor, right images. Each step moves the cursor for the next one.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraTree tree = this.Control as UltraTree;

            // With OptimizeElementRegeneration on, the previous children are kept untouched and
            // nothing is repositioned.
            if (tree != null && tree.OptimizeElementRegeneration)
                return;

            UltraTreeNode     node             = this.Node;
            Rectangle         bounds           = this.RectInsideBorders;
            UIElementsCollection oldElements       = this.ChildElements;
            // Detaching the collection lets the code below add children afresh while oldElements
            // keeps the previous ones for ExtractExistingElement to reuse. Old children that are
            // not extracted are not added back.
            this.childElementsCollection = null;

            // In column mode the whole node is laid out by the column set's grid-bag manager, and
            // none of the image or text logic below runs.
            if (node.ShowColumnsResolved)
            {
                this.PositionLayoutElements(oldElements);
                return;
            }

            ImageUIElement imageElem = null;

            // imageRect starts as the full inner rectangle. Its height is the vertical reference
            // for image alignment, and its X becomes the text's starting point.
            Rectangle imageRect    = bounds;

            Size imageSize = node.ImageSizeResolved;

            // The image slot plus a 3-pixel gap is reserved whenever the resolved image size has
            // width, even if this node has no image. With a width of 16, text starts 19 pixels in
            // either way.
            if (imageSize.Width > 0)
                imageRect.X += imageSize.Width + 3;

            if (node.HasImage)
            {
                Image image = node.Image;

                // Passing true removes the reused element from oldElements, so the same old
                // element cannot be handed out twice.
                imageElem = (ImageUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                if (imageElem == null)
                    imageElem = new ImageUIElement(this, image);
                else
                    imageElem.Image = image;

                //
                //fix:ultraFormatter_loading fails
                //
                if (node.Control != null)
                {
                    var imageTransparentColor = node.Control.ImageTransparentColorResolved;
                    UltraTree.ApplyTransparentColor(imageElem, imageTransparentColor);
                }

                imageElem.Scaled = true;

                //
                //get image rect constrained to maximum ultratree node's image size
                //
                var imgRect = bounds;
                // The slot takes the resolved image size, not the image's own size. Scaled then
                // draws the image into that slot.
                imgRect.Width = imageSize.Width;
                imgRect.Height = imageSize.Height;

                // adjust where the next element should be positioned
                //
                bounds.X += imgRect.Width + 3;

                //
                //align text image
                //
                var appearance = new AppearanceData();

                var requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;

                // Only image alignment is requested here. Vertically, Default or Middle centres
                // the image: a 20-pixel row with a 16-pixel image gives Y + 2. Bottom aligns the
                // image to the bottom edge; any other value leaves it at the top.
                this.InitAppearance(ref appearance, ref requestedProps);

                //
                //align text image according to text cell appearance settings
                //
                if (appearance.ImageVAlign == VAlign.Default || appearance.ImageVAlign == VAlign.Middle)
                    imgRect.Y += (imageRect.Height - imgRect.Height) / 2;
                else if (appearance.ImageVAlign == VAlign.Bottom)
                    imgRect.Y = imageRect.Bottom - imgRect.Height;

                //
                //finally, set image element rectangle
                //
                imageElem.Rect = imgRect;

                this.ChildElements.Add(imageElem);
            }

            // A node that reports no left images counts as zero, so the block below is skipped.
            int leftImages = node.HasLeftImages ? node.LeftImages.Count : 0;
            //draw left images
            if (node.Control != null && leftImages > 0)
            {
                // Left images sit in a row at the tree's LeftImagesSize, separated by
                // ImagePadding. They start at bounds.X, which has moved past the main image only
                // when the node has one.
                var padding = node.Control.ImagePadding;
                var imgRect = bounds;
                imgRect.Width = node.Control.LeftImagesSize.Width;
                imgRect.Height = node.Control.LeftImagesSize.Height;
                //
                //align left images
                //
                VAlign leftImagesAlignment = node.LeftImagesAlignment;
                // Left images align against imageRect's height, the same reference the main image
                // uses, so both line up in one row.
                if (leftImagesAlignment == VAlign.Default || leftImagesAlignment == VAlign.Middle)
                    imgRect.Y += (imageRect.Height - imgRect.Height) / 2;
                else if (leftImagesAlignment == VAlign.Bottom)
                    imgRect.Y = imageRect.Bottom - imgRect.Height;

                foreach(object image in node.LeftImages)
                {
                    var leftImage = this.GetImage(image);

                    // Each left image pulls one more old ImageUIElement from oldElements. Images
                    // from all three groups therefore share one pool of reusable elements.
                    imageElem = (ImageUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                    if (imageElem == null)
                        imageElem = new ImageUIElement(this, leftImage);
                    else
                        imageElem.Image = leftImage;

                    //
                    //fix:ultraFormatter_loading fails
                    //
                    if (node.Control != null)
                    {
                        var imageTransparentColor = node.Control.ImageTransparentColorResolved;
                        UltraTree.ApplyTransparentColor(imageElem, imageTransparentColor);
                    }

                    imageElem.Scaled = true;
                    imageElem.Rect = imgRect;
                    // Moves the slot right for the next image. The last move is not used for
                    // placement.
                    imgRect.X += imgRect.Width + padding;

                    this.ChildElements.Add(imageElem);
                }

                // adjust where the next element should be positioned
                //
                bounds.X += (imgRect.Width + padding) * leftImages;
                // The text then starts after the left images. With two 16-pixel images and a
                // padding of 2, bounds.X and the text move right by (16 + 2) * 2 = 36.
                imageRect.X = bounds.X;
            }

            // Position the main text element.
            //
            Rectangle textRect = imageRect;

            // The text or editor element is built only when the cursor region overlaps the
            // parent's rectangle, or for a tooltip. Otherwise no text element exists, but textRect
            // is still used to place the right images.
            if ( bounds.IntersectsWith( this.Parent.Rect ) || this.IsToolTipElement )
            {
                bool multiLine = node.MultilineResolved;

                //
                //constrain text cell width to the tree node client area ui element rectangle
                //
                UIElement nodeClientAreaElement = this.GetAncestor(typeof(NodeClientAreaUIElement));
                // Single-line text is cut off at the client area's right edge. With the client
                // right at 300, a text left of 220 and a TextWidth of 120, the width becomes
                // min(120, 80) = 80. Multiline text keeps its full TextWidth.
                if (nodeClientAreaElement != null && !multiLine)
                {
                    var clientAreaRectangle = nodeClientAreaElement.RectInsideBorders;

                    int maxTextCellWidth = clientAreaRectangle.Right - textRect.Left;

                    textRect.Width = Math.Min(node.TextWidth, maxTextCellWidth);
                }
                else
                    textRect.Width = node.TextWidth;

                // This advance is overwritten if right images are placed, since they restart from
                // textRect.
                bounds.X += textRect.Width + 3;


                EmbeddableEditorBase editor = node.EditorResolved;

                // Without a resolved editor, a plain NodeTextUIElement shows the text.
                if ( editor == null )
                {
                    NodeTextUIElement textElem = (NodeTextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeTextUIElement ), true );

                    if ( textElem == null )
                        textElem = new NodeTextUIElement( this, node.Text );

                    // The same rectangle is stored on the node as TextRectangle for later
                    // layout-event handling.
                    textElem.Rect = textRect;

                    // Store the text's rect for later when we're processing layout events

                    node.TextRectangle = textRect;

                    // While the node is editing, the element shows an empty string instead of the
                    // node text.
                    textElem.Text      = node.IsEditing ? string.Empty : node.Text;

                    textElem.TextHAlign = HAlign.Left;
                    textElem.TextVAlign = VAlign.Middle;
                    textElem.MultiLine = multiLine;

                    textElem.WrapText = multiLine;

                    this.ChildElements.Add( textElem );
                }
                else
                {
                    bool inEdit = node.IsEditing;

                    bool buttonVisible = node.ShowEditorButtonsNow;

                    // An old embeddable element of the editor's own element type is offered to
                    // GetEmbeddableElement for reuse.
                    EmbeddableUIElementBase textElem = (EmbeddableUIElementBase)UIElement.ExtractExistingElement( oldElements, editor.GetEmbeddableElementType(), true );

                    // ShowEditorButtonsNow drives both button-visibility arguments.
                    textElem = editor.GetEmbeddableElement( this, node.Control.EditorOwner, node, buttonVisible, buttonVisible, inEdit, textElem );

                    // While editing, the editor rectangle is clipped to the node client area's
                    // inner bounds.
                    if ( inEdit )
                        textRect.Intersect( nodeClientAreaElement.RectInsideBorders );

                    // A single-line editor takes its own preferred height and is centred
                    // vertically. For a 30-pixel rectangle and a 20-pixel editor, top moves by 15
                    // - 10 = 5. If the rectangle is no taller than the editor, top stays put, but
                    // the height still becomes the editor's.
                    if ( inEdit && !multiLine )
                    {
                        System.Drawing.Size size = editor.GetSize( textElem.Owner, textElem.OwnerContext, false, true, true );

                        int top = textRect.Top;

                        if ( textRect.Height > size.Height )
                            top += textRect.Height / 2 - size.Height / 2;

                        textRect = new Rectangle( new Point( textRect.Left, top ), new Size( textRect.Width, size.Height ) );
                    }

                    textElem.Rect = textRect;

                    this.ChildElements.Add( textElem );
                }
            }



            // Right images are skipped while the node is editing. Otherwise they start one
            // ImagePadding past the text's right edge: a text at X 40 with width 80 and a padding
            // of 2 puts the first image at 122.
            if ( node.Control != null && ( false == node.IsEditing ) && node.HasRightImages )
            {
                var padding = node.Control.ImagePadding;
                bounds.X = textRect.X + textRect.Width + padding;
                Rectangle imgRect = bounds;
                imgRect.Width = node.Control.RightImagesSize.Width;
                imgRect.Height = node.Control.RightImagesSize.Height;
                //
                //align right images
                //
                VAlign rightImagesAlignment = node.RightImagesAlignment;

                // Right images align against the text rectangle's height, not imageRect's.
                if (rightImagesAlignment == VAlign.Default || rightImagesAlignment == VAlign.Middle)
                    imgRect.Y += (textRect.Height - imgRect.Height) / 2;
                else if (rightImagesAlignment == VAlign.Bottom)
                    imgRect.Y = textRect.Bottom - imgRect.Height;


                foreach(object image in node.RightImages)
                {
                    var rightImage = this.GetImage(image);

                    imageElem = (ImageUIElement)UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                    if (imageElem == null)
                        imageElem = new ImageUIElement(this, rightImage);
                    else
                        imageElem.Image = rightImage;

                    //
                    //fix:ultraFormatter_loading fails
                    //
                    if (node.Control != null)
                    {
                        var imageTransparentColor = node.Control.ImageTransparentColorResolved;
                        UltraTree.ApplyTransparentColor(imageElem, imageTransparentColor);
                    }

                    imageElem.Scaled = true;
                    imageElem.Rect = imgRect;
                    imgRect.X += imgRect.Width + padding;

                    this.ChildElements.Add(imageElem);
                }
            }
        }

        /// <summary>
        /// Starts the layout at the inner top-left, sized to the layout manager's PreferredNodeSize
        /// rather than to this element's bounds. The container receives oldElements so the grid-bag
        /// pass can reuse previous cell elements.
        /// </summary>
        private void PositionLayoutElements(UIElementsCollection oldElements)
        {
            ColumnSetLayoutManager layoutManager = this.Node.DisplayColumnSetResolved.LayoutManager;
            Layout.GridBagLayoutManager gridBagManager = layoutManager.NodeLayoutManager;
            Rectangle bounds = this.RectInsideBorders;

            Rectangle layoutRect = new Rectangle(new Point(bounds.Left, bounds.Top), layoutManager.PreferredNodeSize);

            NodeLayoutContainer container = new NodeLayoutContainer(this, layoutRect, oldElements);

            gridBagManager.LayoutContainer(container, null);        
        }

        /// <summary>
        /// Resolves an image reference in order: a null reference gives null, and an Image instance
        /// is returned as is. Otherwise, on the tree's ImageList, a string is looked up as a key,
        /// then the value is tried as an int index. A missing key such as "folder" falls through to
        /// the int cast, which throws and is swallowed, so the result is null. An out-of-range
        /// index also yields null.
        /// </summary>
        public System.Drawing.Image GetImage( object image )
        {
            if ( image == null )
                return null;

            // Check if the image parm is a System.Drawing.Image instance and return it if it is.
            //
            System.Drawing.Image retValue = image as System.Drawing.Image;

            if (retValue != null)
                return retValue;

            // see if the ImageList property has been set
            ImageList imageList = ((UltraTree)this.Control).ImageList;

            if ( null != imageList ) 
            {
                // Check if the object was a string and try to use if to
                // access the image.
                if (image is string && imageList.Images.ContainsKey((string)image))
                    return imageList.Images[(string)image];


                try
                {	
                    // The line below casts image to an int and uses it
                    // as the index to access the image. Wrap this
                    // in a try-catch block.
                    retValue = imageList.Images[(int) image];
                }
                catch 
                {
                }
            }

            return retValue;
        }

        /// <summary>
        /// The node becomes the tree's hot-tracking node on hover, unless a drag is in progress or
        /// hot tracking is off for it.
        /// </summary>
        protected internal override void OnMouseEnter()
        {		
            base.OnMouseEnter();

            if ( this.Node.HotTrackingResolved && this.Node.Control != null )
            {
                UltraTree tree = this.Control as UltraTree;

                if (tree != null && tree.dragInProgress == false)
                    this.Node.Control.HotTrackingNode = this.Node;
            }
        }

        /// <summary>
        /// Leaving clears hot tracking whether or not a drag is in progress.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();

            if ( this.Node.HotTrackingResolved && this.Node.Control != null )
                this.Node.Control.HotTrackingNode = null;
        }

        /// <summary>
        /// Exposes the framework's reuse helper, with the same arguments and removal behaviour, to
        /// other internal code.
        /// </summary>
        internal static object InternalExtractExistingElement(UIElementsCollection oldElements, Type type, bool remove)
        {
            return UIElement.ExtractExistingElement(oldElements, type, remove);
        }

        #endregion //Non-Public Methods

        #region Properties

        /// <summary>
        /// Null when the primary context is not an UltraTreeNode, for example before InitializeNode
        /// has run.
        /// </summary>
        public UltraTreeNode Node => this.PrimaryContext as UltraTreeNode;

        #endregion //Properties

        #region Overrides

        /// <summary>
        /// A tooltip copy resolves appearance through the overload that takes the node's Expanded
        /// state and extra flags. A normal element uses the plain overload.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.IsToolTipElement)
                this.Node.ResolveAppearance(ref appearance, ref requestedProps, true, false, false, this.Node.Expanded);
            else
                this.Node.ResolveAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Back color is drawn here only in the WindowsVista display style. In other styles this
        /// element paints no back color.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            var tree = this.Control as UltraTree;

            if (tree != null && tree.DisplayStyleResolved == UltraTreeDisplayStyle.WindowsVista)
                base.DrawBackColor(ref drawParams);
        }

        /// <summary>
        /// The image background is drawn only when the node resolves DrawImageBackground to True;
        /// Default and False both skip it.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if (this.Node != null && this.Node.DrawImageBackgroundResolved == DefaultableBoolean.True)
                base.DrawImageBackground(ref drawParams);
        }

        /// <summary>
        /// The checks run in order: the tree must want focus rectangles, no cell may be active (the
        /// cell draws its own), and the view style must not be standard. Only then does the active
        /// node get a focus rectangle here.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                var tree = this.Control as UltraTree;

                if (tree.DrawsFocusRectResolved == false)
                    return false;

                // We would double render the focus indicator if we drew it here and in the
                // cell element. Test for that condition and don't draw it here if so.
                //
                if (tree.HasActiveCell)
                    return false;

                if (tree != null && tree.IsViewStyleStandard == false)
                {
                    return this.Node.IsActive;
                }

                return false;
            }
        }

        /// <summary>
        /// In OutlookExpress, Grid and FreeForm views with columns, the focus rectangle is drawn
        /// around this element, adjusted to the first descendant cell's border. In every other case
        /// the base focus drawing runs.
        /// </summary>
        protected override void DrawFocus(ref UIElementDrawParams drawParams)
        {
            if (!this.DrawsFocusRect)
                return;

            var tree = this.Control as UltraTree;

            var viewStyle = tree.ViewStyleResolved;

            switch (viewStyle)
            {
                case ViewStyle.OutlookExpress:
                case ViewStyle.Grid:
                case ViewStyle.FreeForm:
                    UltraTreeNode node = this.Node;
                    if (node != null && node.ShowColumnsResolved)
                    {
                        UltraTreeNodeCellUIElement cellElem = this.GetDescendant(typeof(UltraTreeNodeCellUIElement)) as UltraTreeNodeCellUIElement;

                        if (cellElem != null)
                        {
                            // Use the rect of the node element.
                            UIElementBorderStyle borderStyle = cellElem.BorderStyle;
                            Border3DSide sides = cellElem.BorderSides;

                            Rectangle rect = this.Rect;

                            // With no cell border, only the bottom pixel is trimmed. With a
                            // border, the rectangle is inset by 1 on all sides, so 100x20 becomes
                            // 98x18.
                            if (borderStyle == UIElementBorderStyle.None)
                                rect.Height -= 1;
                            else
                                rect.Inflate(-1, -1);

                            // If the cell's border omits its top side, the rectangle grows back up
                            // by one pixel, so a 98x18 inset at Y + 1 becomes 98x19 at the
                            // original Y.
                            if (borderStyle != UIElementBorderStyle.None && (sides & Border3DSide.Top) == 0)
                            {
                                rect.Y -= 1;
                                rect.Height += 1;
                            }

                            drawParams.DrawFocusRectangle(rect);

                            return;
                        }
                    }

                    break;
            }

            base.DrawFocus(ref drawParams);
        }

        /// <summary>
        /// Requests for UltraTreeNode or a subclass return this element's node, regardless of
        /// checkParentElementContexts. Column-set requests return the node's resolved column set
        /// only when the view style is not standard; in standard view they, like any other type, go
        /// to the base lookup.
        /// </summary>
        public override object GetContext( Type type, bool checkParentElementContexts )
        {
            // if the caller is looking for an UltraTreeNode
            // we can accomodate it
            //
            if ( type != null )
            {
                if ( type == typeof (UltraTreeNode) ||
                    type.IsSubclassOf( typeof( UltraTreeNode ) ) )
                return this.Node;
            }

            if ( type != null )
            {
                if ( type == typeof(UltraTreeColumnSet) ||
                     type.IsSubclassOf( typeof(UltraTreeColumnSet) ) )
                {
                    UltraTreeNode node = this.Node;

                    UltraTree ultraTree = this.Control as UltraTree;

                    if (!ultraTree.IsViewStyleStandard)
                    {
                        return node.DisplayColumnSetResolved;
                    }
                }
            }
            return base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// Clipping is forced on whenever rounded borders are drawn, so painting stays inside the
        /// region defined below.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                bool isHighlighted = this.IsToolTipElement || this.Node.IsHotTracking;

                if (this.Node.ShouldDrawRoundedBorders(isHighlighted))
                {
                    return true;
                }

                return base.ClipSelf;
            }
        }

        /// <summary>
        /// For rounded borders, the region is built from the element's rectangle and the
        /// BorderStyle above, so the clip matches the drawn shape.
        /// </summary>
        public override Region Region
        {
            get
            {
                bool isHighlighted = this.IsToolTipElement || this.Node.IsHotTracking;

                if (this.Node.ShouldDrawRoundedBorders(isHighlighted))
                {
                    return DrawUtility.CreateBorderRegion(this.Rect, this.BorderStyle);
                }

                return base.Region;
            }
        }

        #endregion //Overrides

        #region Internal

        internal bool IsToolTipElement
        {
            get
            {
                return isToolTipElement;
            }
            set
            {
                isToolTipElement = value;
            }
        }

        #endregion //Internal

        #region INotificationBadgeProviderOwner Implementation

        /// <summary>
        /// Returns the node as badge provider only when it does not show columns. In column mode,
        /// and when there is no node, it returns null.
        /// </summary>
        protected override Infragistics.Win.Notifications.INotificationBadgeProvider NotificationBadgeProvider
        {
            get
            {
                // Only return the Node for normal tree views.  This would be the cell ui elements for
                // grid based tree views.
                //
                var node = this.Node;
                return node == null || node.ShowColumnsResolved ? null : node;
            }
        }

        #endregion INotificationBadgeProviderOwner Implementation
    }

    /// <summary>
    /// Draws a node's text, getting its node through context lookup and adjusting background and
    /// focus drawing to the tree's display and selection mode.
    /// </summary>
    public class NodeTextUIElement : TextUIElement
    {
        #region Constructor

        public NodeTextUIElement(UIElement parent, string text)
            : base(parent, text)
        {
        }

        #endregion Constructor

        #region Non-Public Overrides

        /// <summary>
        /// Has no child elements.
        /// </summary>
        protected override void PositionChildElements()
        {

        }

        /// <summary>
        /// Node-level appearance is resolved before the base text-element resolution runs.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.Node.ResolveAppearance(ref appearance, ref requestedProps);

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Back color is drawn here only in the Standard display style, and never when the element
        /// is not inside an UltraTree.
        /// </summary>
        protected override bool DrawsBackColor
        {
            get
            {
                var tree = this.Control as UltraTree;

                if (tree != null)
                    return tree.DisplayStyleResolved == UltraTreeDisplayStyle.Standard;

                else
                    return false;
            }
        }

        #endregion Non-Public Overrides

        #region Properties

        /// <summary>
        /// Resolved through GetContext, which a parent NodeSelectableAreaUIElement answers with its
        /// node.
        /// </summary>
        public UltraTreeNode Node => (UltraTreeNode)this.GetContext(typeof(UltraTreeNode));

        #endregion Properties

        #region Overrides

        /// <summary>
        /// The text draws the focus rectangle only for the active node, and only outside
        /// full-row-select mode.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                UltraTree tree = this.Control as UltraTree;

                if (tree.DrawsFocusRectResolved == false)
                    return false;

                if (this.Node.IsActive)
                {
                    return !tree.IsInFullRowSelectMode;
                }

                return false;
            }
        }

        // If FullRowSelect is enabled the back color and image background need to be drawn by
        // the node area element above.
        // 
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // No back color is drawn while the node is in edit mode.
            if (this.Node.IsEditing)
                return;

            var tree = this.Control as UltraTree;

            if (tree.IsInFullRowSelectMode == false)
                base.DrawBackColor(ref drawParams);
        }

        protected override void DrawImageBackground(
            ref UIElementDrawParams drawParams)
        {
            var tree = this.Control as UltraTree;

            // If FullRowSelect is enabled the image background should be drawn by
            // the node area element above
            if (tree.IsInFullRowSelectMode == false)
                base.DrawImageBackground(ref drawParams);
        }

        #endregion Overrides
    }

    /// <summary>
    /// An option button inside a tree node that checks its node on click, with cancellable before
    /// and after events.
    /// </summary>
    public class NodeOptionButtonUIElement : OptionButtonUIElement
    {
        public NodeOptionButtonUIElement(UIElement parent)
            : base(parent)
        {
            // The check glyph is centred in the element's rectangle.
            this.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
        }

        #region Protected Methods

        /// <summary>
        /// A click does nothing if the node is already Checked, so an option button cannot be
        /// unchecked by clicking it. The original state is captured before BeforeCheck because
        /// handlers may change the node.
        /// </summary>
        protected internal override void OnClick()
        {
            if (this.Node.CheckedState != CheckState.Checked)
            {
                // Fire the BeforeCheckEventArgs to give the app the opportunity to modify it.
                //
                BeforeCheckEventArgs e = new BeforeCheckEventArgs(this.Node);
                // NewValue starts as Checked, and a handler may replace it to refuse the check
                // without cancelling.
                e.NewValue = CheckState.Checked;

                // Remember the previous state in case the app makes a change within the before check.
                CheckState originalState = this.Node.CheckedState;

                if (this.Control != null)
                    ((UltraTree)this.Control).FireEvent(TreeEventIds.BeforeCheck, e);

                // Cancel returns before AfterCheck and before the automation event.
                if (e.Cancel)
                    return;
                // Check for the case where the app cancels the BeforeCheck via changing the new value.
                if (e.NewValue == CheckState.Checked)
                {
                    // Only when NewValue is still Checked do the base click handling and the
                    // checked-index update run. AfterCheck still fires when a handler changed
                    // NewValue.
                    base.OnClick();

                    this.OnCheckStateChanged();
                }

                // Fire the AfterCheck event.
                //
                if (this.Control != null)
                {
                    NodeEventArgs args = new NodeEventArgs(this.Node);

                    ((UltraTree)this.Control).FireEvent(TreeEventIds.AfterCheck, args);

                    // Native UIA: Raise State Change Event.
                    var tree = (UltraTree)this.Control;
                    // Old and new states are converted to automation toggle states. If the check
                    // was refused through NewValue, both may be the same, and the change event is
                    // still raised.
                    var oldState = TreeUtils.GetToggleState(originalState);
                    var newState = TreeUtils.GetToggleState(this.Node.CheckedState);
                    tree.RaiseUIAutomationPropertyChangedEventInternal(Win.UIAutomation.AutomationPropertyIds.TogglePatternToggleStatePropertyId, oldState, newState, this.Node.GetUiaProviderStub().Provider);
                }
            }
        }

        /// <summary>
        /// No focus indicator is drawn for the option button.
        /// </summary>
        protected override void DrawFocus(ref UIElementDrawParams drawParames)
        {

        }

        /// <summary>
        /// Records this node's index as the checked option on its sibling collection, then sends a
        /// CheckedState property-change notification.
        /// </summary>
        private void OnCheckStateChanged()
        {
            this.Node.ParentNodesCollection.CheckedOptionButtonIndex = this.Node.Index;

            this.Node.NotifyPropChange(PropertyIds.CheckedState, null);
        }

        #endregion Protected Methods

        #region Properties

        public UltraTreeNode Node => (UltraTreeNode)this.GetContext(typeof(UltraTreeNode));

        #endregion Properties

        #region Non-Public Overrides

        // Override the backcolor and image background methods and don't
        // call the base implemenation. The back color will be rendered
        // by the parent element
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {

        }

        /// <summary>
        /// Empty overrides: the parent element paints the back color and image background.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {

        }

        #endregion Non-Public Overrides
    }
}
