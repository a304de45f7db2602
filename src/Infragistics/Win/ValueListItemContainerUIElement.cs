using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace Infragistics.Win
{
    /// <summary>
    /// Container element that is used for housing the individual <see cref="ValueListItemUIElement"/>
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>ValueListItemContainerUIElement</b> which is a child element of the <see cref="ValueListDropDownUIElement"/>
    /// is used to house and position the <see cref="ValueListItemUIElement"/> contained in the <see cref="ValueList.Items"/> collection
    /// associated with the control.</p>
    /// </remarks>
    /// <seealso cref="ValueListDropDownUIElement"/>
    /// <seealso cref="ValueListItemUIElement"/>
    /// <seealso cref="ValueListDropDownMRUSeparatorUIElement"/>
    /// <seealso cref="ValueListItemContainerUIElement"/>
    public class ValueListItemContainerUIElement : UIElement
    {
        /// <summary>
        /// Cached on first access from Control; stays null if the control is not a
        /// ValueListDropDown.
        /// </summary>
        private ValueListDropDown valueListDropDown;

        /// <summary>
        /// Initializes a new <b>ValueListItemContainerUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public ValueListItemContainerUIElement(ValueListDropDownUIElement parent)
            : base(parent)
        { }

        #region ValueList

        /// <summary>
        /// Returns the <see cref="ValueList"/> associated with the control.
        /// </summary>
        public ValueList ValueList
        {
            get { return this.ValueListDropDown.ValueList; }
        }

        #endregion //ValueList family of members

        #region ValueListDropDown

        /// <summary>
        /// The cast is cached, so the element is expected to stay on the same control.
        /// </summary>
        internal ValueListDropDown ValueListDropDown
        {
            get
            {
                if (null == this.valueListDropDown)
                    this.valueListDropDown = this.Control as ValueListDropDown;

                return this.valueListDropDown;
            }
        }

        #endregion //ValueListDropDown

        #region UI operation methods

        #region DrawBackColor


        /// <summary>
        /// Draws the element's background color.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw the element.</param>
        /// <remarks>
        /// <p class="body"><b>DrawBackColor</b> draws the element's background color. Depending on whether the element's Brush property is set and the value of the element's FillStyle 
        /// enum property, either DrawSolidBackColor or DrawGradientBackColor will be called to do the actual drawing. For most elements, FillStyle is Solid and therefore 
        /// their background is always drawn using the Appearance's BackColor (see below).</p>
        /// <p class="body">Instead of overriding or hooking into this method, it will usually be more appropriate to simply change the element's FillStyle setting.</p>
        /// <p class="body">For custom implementations, please look at the definition of this method in the source code.</p>
        /// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Since we don't use the background for certain styles, avoid unnecessary calls
            // to resolve the background since that could be considered expensive.
            //
            IValueListOwner owner = this.ValueListDropDown.ValueListOwner;
            // These styles draw a highlight border on the selected item rather than a container
            // fill, so resolving the back color is skipped.
            switch (owner.DisplayStyle)
            {
                case EmbeddableElementDisplayStyle.Office2007:
                case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
                case EmbeddableElementDisplayStyle.Office2013:
                    return;
            }

            // All other styles fill the background as usual.
            base.DrawBackColor(ref drawParams);
        }

        #endregion //DrawBackColor

        #region InitAppearance

        /// <summary>
        /// Overridden. Called to overlay the element's appearance with its default colors.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ValueListDropDown dropDown = this.ValueListDropDown;
            // Every appearance property comes from the drop down's manager, and requestedProps is
            // cleared afterwards so no other resolver overrides it.
            ValueListDropDownAppearanceManager appManager = dropDown.AppearanceManager;

            // resolve the appearnce data for the drop down
            appManager.ResolveValueListAppearance(ref appearance, requestedProps);

            // override the passed in reference to the appearance properties so that
            // the rest of methods in the appearance chain are not called
            requestedProps = AppearancePropFlags.None;
        }

        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Creates/positions its child element.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Kept so item and separator elements can be reused instead of recreated on every
            // layout.
            UIElementsCollection oldElements = this.ChildElements;

            // null out the child element collection so we can build a new one
            this.childElementsCollection = null;

            ValueListDropDown dropdown = this.ValueListDropDown;
            ValueList valueList = dropdown.ValueList;
            ValueListItemMetrics metrics = valueList.ItemMetrics;
            Rectangle containerRect = this.RectInsideBorders;
            // Layout starts at the first scrolled-in item, so items above the scroll position get
            // no element.
            int scrollPosition = dropdown.ScrollManager.ScrollPosition;
            // The collection already puts the MRU items first, at indexes 0 to mruItemCount - 1.
            ValueListDropDownItemsCollection items = dropdown.Items; // has been resolved for MRU items
            List<ValueListItem> mruItems = dropdown.MRUItems;
            int itemCount = items.Count;
            int mruItemCount = mruItems.Count;

            Rectangle itemRect = containerRect;

            // Items are stacked from the top; the loop stops at the first item that does not fit
            // completely.
            for (int i = scrollPosition; i < itemCount; i++)
            {
                ValueListItem item = items[i];

                // Height is clipped to the container so one oversized item still fits and can be
                // shown.
                Size itemSize = metrics.GetItemSize(item, i);

                // clip the height to the size of the container
                itemSize.Height = Math.Min(itemSize.Height, containerRect.Height);

                // An item that would stick past the bottom is not shown; for example, with a 100
                // pixel container, items 18 high and Top at 0, five fit (90), and the sixth would
                // end at 108.
                if (itemRect.Top + itemSize.Height > containerRect.Bottom)
                    break;

                // The index is compared with the MRU count in the resolved list, so this only
                // holds for the leading MRU block.
                bool isMruItem = (i < mruItemCount);
                // True only for the last MRU item; with no MRU items, mruItemCount - 1 is -1, so
                // no separator is ever drawn.
                bool isMruItemSeparator = (i == mruItemCount - 1);

                // Reused elements are reinitialised because they may come from a different item or
                // index.
                ValueListItemUIElement elem = UIElement.ExtractExistingElement(oldElements, typeof(ValueListItemUIElement), true) as ValueListItemUIElement;

                if (null != elem)
                    elem.Initialize(item, isMruItem, i);
                else
                    elem = new ValueListItemUIElement(this, item, isMruItem, i);

                itemRect.Height = itemSize.Height;
                elem.Rect = itemRect;
                this.ChildElements.Add(elem);
                // The next item starts right below this one.
                itemRect.Y += itemRect.Height;

                // place a separator between the mru and the normal items if relevant
                if (isMruItemSeparator)
                {
                    // At most one separator is ever added, so at most one is reused.
                    ValueListDropDownMRUSeparatorUIElement elem2 = UIElement.ExtractExistingElement(oldElements, typeof(ValueListDropDownMRUSeparatorUIElement), true) as ValueListDropDownMRUSeparatorUIElement;

                    if (null == elem2)
                        elem2 = new ValueListDropDownMRUSeparatorUIElement(this);

                    Rectangle mruItemRect = itemRect;
                    // The separator takes a fixed 5 pixels between the MRU block and the normal
                    // items.
                    mruItemRect.Height = ValueListDropDownMRUSeparatorUIElement.defaultHeight;
                    elem2.Rect = mruItemRect;
                    this.ChildElements.Add(elem2);
                    itemRect.Y += mruItemRect.Height;
                }

                // Another check is needed because the separator may have pushed the next top past
                // the bottom.
                if (itemRect.Top > containerRect.Bottom)
                    break;
            }
        }

        #endregion //PositionChildElements
    
        #endregion //UI operation methods
    }

    /// <summary>
    /// Element that is used to draw the drop down button on an <see cref="ValueList"/> drop down.
    /// </summary>
    /// <seealso cref="ValueListItemContainerUIElement"/>
    /// <seealso cref="ValueListDropDownMRUSeparatorUIElement"/>
    /// <seealso cref="ValueListItemUIElement"/>
    /// <seealso cref="ValueListItemContainerUIElement"/>
    public class ValueListDropDownMRUSeparatorUIElement : UIElement
    {
        /// <summary>
        /// The default height of the UIElement. [5]
        /// </summary>
        public const int defaultHeight = 5;

        /// <summary>
        /// Initializes a new <b>ValueListDropDownMRUSeparatorUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public ValueListDropDownMRUSeparatorUIElement(ValueListItemContainerUIElement parent)
            : base(parent)
        { }

        #region UI operation methods

        #region DrawForeground

        /// <summary>
        /// Draws the foreground of the element.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // Two one-pixel lines are drawn, 1 pixel in from the top and 2 in from the bottom,
            // inset horizontally the same way; with 5 pixel height they sit at Top+1 and Top+3.
            Rectangle rect = drawParams.ElementDrawingRectInsideBorders;
            Pen shadowPen = SystemPens.ControlDark;

            Graphics graphics = drawParams.Graphics; ;

            Point p = new Point(rect.Left + 1, rect.Top + 1);
            Point p2 = new Point(rect.Right - 2, rect.Top + 1);
            Point p3 = new Point(rect.Left + 1, rect.Bottom - 2);
            Point p4 = new Point(rect.Right - 2, rect.Bottom - 2);

            graphics.DrawLine(shadowPen, p, p2);
            graphics.DrawLine(shadowPen, p3, p4);
        }

        #endregion //DrawForeground

        #region DrawBackColor


        /// <summary>
        /// Draws the element's background color.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw the element.</param>
        /// <remarks>
        /// <p class="body"><b>DrawBackColor</b> draws the element's background color. Depending on whether the element's Brush property is set and the value of the element's FillStyle 
        /// enum property, either DrawSolidBackColor or DrawGradientBackColor will be called to do the actual drawing. For most elements, FillStyle is Solid and therefore 
        /// their background is always drawn using the Appearance's BackColor (see below).</p>
        /// <p class="body">Instead of overriding or hooking into this method, it will usually be more appropriate to simply change the element's FillStyle setting.</p>
        /// <p class="body">For custom implementations, please look at the definition of this method in the source code.</p>
        /// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // don't do anything since we use the fore color
        }

        #endregion //DrawBackColor

        #region DrawImageBackground


        /// <summary>
        /// Draws the element's image background.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw the element.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // don't do anything since we use the fore color
        }
        #endregion //DrawImageBackground

        #endregion //UI operation methods
    }

    /// <summary>
    /// Element which contains a <see cref="ValueListItem"/> in the <see cref="ValueListDropDown"/>
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>ValueListItemUIElement</b> which is a child element of the <see cref="ValueListItemContainerUIElement"/>
    /// is used to display a <see cref="ValueListItem"/> in the <see cref="ValueListDropDown"/></p>
    /// </remarks>
    /// <seealso cref="ValueListItemContainerUIElement"/>
    /// <seealso cref="ValueListDropDownMRUSeparatorUIElement"/>
    /// <seealso cref="ValueListItemUIElement"/>
    /// <seealso cref="ValueListItemContainerUIElement"/>
    public class ValueListItemUIElement : UIElement
    {
        private ValueListItem valueListItem;
        private ValueListDropDown valueListDropDown;
        /// <summary>
        /// Set on mouse enter and cleared on leave; IsHotTracking exposes it.
        /// </summary>
        private bool isMouseOver;
        private bool isMruItem;
        /// <summary>
        /// Set when the DrawValueListItem handler took over drawing; it makes the border, image and
        /// foreground draws return early.
        /// </summary>
        private bool isOwnerDrawn;

		AccessibleObject accessibleObject;

        /// <summary>
        /// -1 until Initialize runs; it is compared with the drop down's HighlightItemIndex to
        /// decide highlighting.
        /// </summary>
        private int listIndex = -1;

        /// <summary>
        /// Initializes a new <b>ValueListItemUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="valueListItem"><see cref="ValueListItem"/> associated with this element.</param>
        /// <param name="isMruItem">True if this item is a mru item</param>
        /// <param name="listIndex">The index of this item in the non-mru list</param>
        public ValueListItemUIElement(ValueListItemContainerUIElement parent,
            ValueListItem valueListItem,
            bool isMruItem,
            int listIndex)
            : base(parent)
        {
            this.Initialize(valueListItem, isMruItem, listIndex);
        }

        #region Initialize

        /// <summary>
        /// Reset and reinitialize this element.
        /// This method is called when re-using elements between
        /// updates.
        /// </summary>
        /// <param name="valueListItem"><see cref="ValueListItem"/> associated with this element.</param>
        /// <param name="isMruItem">True if this item is a mru item</param>
        /// <param name="listIndex">The index of this item in the non-mru list</param>
        public void Initialize(
            ValueListItem valueListItem,
            bool isMruItem,
            int listIndex)
        {
            this.valueListItem = valueListItem;
            // PrimaryContext is what GetDescendant matches, so the automation stubs find this
            // element by its item.
            this.PrimaryContext = this.valueListItem;
            this.isMruItem = isMruItem;
            this.listIndex = listIndex;

            // reset the onwer drawn field
            this.isOwnerDrawn = false;
        }

        #endregion //Initialize

        #region ValueListItem

        /// <summary>
        /// Returns the <see cref="ValueListItem"/> associated with this UIElement.
        /// </summary>
        public ValueListItem ValueListItem
        {
            get { return this.valueListItem; }
        }

        #endregion //ValueListItem

        #region ValueList

        /// <summary>
        /// Returns the <see cref="ValueList"/> associated with the <see cref="ValueListItem"/>.
        /// </summary>
        public ValueList ValueList
        {
            get { return this.valueListItem.ValueList; }
        }

        #endregion //ValueList
     
        #region ValueListDropDown

        internal ValueListDropDown ValueListDropDown
        {
            get
            {
                if (null == this.valueListDropDown)
                    this.valueListDropDown = this.Control as ValueListDropDown;

                return this.valueListDropDown;
            }
        }

        #endregion //ValueListDropDown

        #region IsHotTracking

        /// <summary>
        /// Returns true if the mouse is over this item
        /// </summary>
        public bool IsHotTracking
        {
            get { return this.isMouseOver; }
        }

        #endregion //IsHotTracking

        #region IsMruItem

        /// <summary>
        /// Returns true if this item is in the mru list.
        /// </summary>
        public bool IsMruItem
        {
            get { return this.isMruItem; }
        }

        #endregion //IsMruItem

        #region ListIndex

        /// <summary>
        /// Returns the index of this item in the non-mru list.
        /// </summary>
        public int ListIndex
        {
            get { return this.listIndex; }
        }

        #endregion //ListIndex

        #region FireDrawValueListItemHelper

        /// <summary>
        /// Returns true when the handler turned off default drawing, meaning the item is already
        /// drawn.
        /// </summary>
        private bool FireDrawValueListItemHelper(UIElementDrawParams drawParams)
        {
            bool retValue = false;

            ValueListDropDown dropDown = this.ValueListDropDown;

            // Without a drop down, an item or its list there is no one to fire the event to, so
            // default drawing runs.
            if (null == dropDown ||
                null == this.valueListItem ||
                null == this.valueListItem.ValueList)
                return false;

            AppearanceData appearance;
            appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;

            // The resolved colours are passed to the handler as the DrawItemEventArgs fore and
            // back colours.
            this.InitAppearance(ref appearance, ref requestedProps);

            // Highlight, not selection, decides the Selected draw state, so hovering marks the
            // item as selected for the handler.
            bool highlight = dropDown.HighlightItemIndex == this.listIndex;

            DrawItemState state = highlight ? DrawItemState.Selected : DrawItemState.None;

            // we need to fire the drawItem event
            DrawItemEventArgs drawItemArgs = new DrawItemEventArgs(drawParams.Graphics,
                                            dropDown.Font,
                                            drawParams.ElementDrawingRect,
                                            this.listIndex,
                                            state,
                                            appearance.ForeColor,
                                            appearance.BackColor);

            DrawValueListItemEventArgs args = new DrawValueListItemEventArgs(drawItemArgs, this.valueListItem, appearance, ref drawParams);

            ValueList valueList = this.valueListItem.ValueList;

            if (null != valueList && valueList.CheckBoxStyle != CheckStyle.None)
            {
                Rectangle elementRect = this.RectInsideBorders;
                // GetCheckBoxRect takes the check box area out of elementRect, leaving the text
                // and image area behind.
                Rectangle checkRect = valueList.ItemMetrics.GetCheckBoxRect(ref elementRect);

                // Both rectangles are converted to drawing coordinates so the handler can use them
                // with drawParams.Graphics directly.
                drawParams.AdjustForDrawing(ref checkRect);
                drawParams.AdjustForDrawing(ref elementRect);

                args.CheckBoxBounds = checkRect;
                args.TextAndImageAreaBounds = elementRect;
            }

            this.ValueList.FireDrawValueListItem(args);

            // Owner drawn when the handler cleared DoDefaultDrawing.
            retValue = !args.DoDefaultDrawing;

            return retValue;
        }

        #endregion //FireDrawValueListItemHelper

        #region BorderSides


        /// <summary>
        /// Returns the sides of the element that should have borders.
        /// </summary>
        /// <remarks>
        /// <p class="body">You can use the <b>BorderSides</b> property to determine and/or set which sides of the element should have borders.</p>
        /// </remarks>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
            // Returns the item's border sides directly; a null item throws here, unlike
            // BorderStyle.
            get { return ValueListItem.BorderSides; }
        }


        #endregion //BorderSides

        #region BorderStyle

        /// <summary>
        /// Returns the border style of the item.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if (this.ValueListItem == null)
                    return UIElementBorderStyle.None;

                return this.ValueListItem.BorderStyle;
            }
        }

        #endregion //BorderStyle

        #region UI operation methods

        #region DrawBorders

        /// <summary>
        /// Called to draw the elements borders.  Will be called
        /// uring the phase when getting UIElement borders. 
        /// <i>usually, ownerdrawn elements <b>should</b> override this function
        /// and fire off their owner drawing if that is the case</i>.
        /// </summary>
        /// <param name="drawParams">A <see cref="UIElementDrawParams"/> structure used to draw the element</param>
        /// <remarks>
        /// <p class="body">Derived classes should override this method to draw their 
        /// borders if they do not use one of the standard UIElementBorderStyles
        /// (<b>Dashed</b> being the prime example). </p>
        /// <p class="body">Typically, an element will not override this method unless 
        /// it uses the UIElementBorderStyle.Custom. </p>
        /// <p class="note"><b>Note:</b> If your element includes borders, it is the 
        /// responsibility of this method to draw the borders.  When creating custom 
        /// borders, you should consider the follwoing border painting <i>rules of
        /// thumb</i>: </p>
        /// <ul class="body">
        /// <li>Custom borders should attempt to use the elements border colors (<see cref="UIElement.BorderColor"/>
        /// or <see cref="UIElement.BorderColor3D"/></li>
        /// <li>Custom borders should attempt to paint the three-dimensional look typical
        /// of 3d borders.  This can be achived by using a lighter color for the right and
        /// bottom sides (using <see cref="ControlPaint.Light(Color)"/>) and a darker color 
        /// for the top and left (using <see cref="ControlPaint.Dark(Color)"/></li>
        /// <li>Custom borders should attempt to paint their region within the boundaries of
        /// <see cref="UIElement.RectAppearance"/>. </li>
        /// <li>Custom borders should consider the <see cref="System.Windows.Forms.Border3DSide"/>
        /// that are returned from <see cref="UIElement.BorderSides"/> and draw only the sides that
        /// are specified.  You can use <see cref="DrawUtility.DrawBorder(Graphics, Color, Color, Rectangle, UIElementBorderStyle, Border3DSide)"/>
        /// or DrawUtility.DrawBorderEx.  These methods will draw the sides for the specified style
        /// given the rectangle and sides passed in</li>
        /// <li>This method need not be responsible for drawing the borders surrounding the child 
        /// elements and its margin regions.  The <see cref="UIElement.BorderRect"/>, will however 
        /// include them as region the border occupies. </li>
        /// </ul>
        /// <p class="body">For custom implementations, please look at the definition of this method in the source code.</p>
        /// </remarks>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // if the element was drawn, return
            if (this.isOwnerDrawn)
                return;

            IValueListOwner owner = this.ValueList == null ? null : this.ValueList.Owner;
            if (owner != null)
            {
                // Counts as selected when the item is the highlighted one, which follows the
                // mouse.
                bool isSelected = this.ValueListDropDown == null
                    ? false
                    : this.ValueListDropDown.HighlightItemIndex == this.ListIndex;

                // In the Office and Scenic styles only the highlighted item gets a button-like
                // border; the others have none.
                switch (owner.DisplayStyle)
                {
                    case EmbeddableElementDisplayStyle.Office2007:
                        {
                            if (isSelected)
                                DrawUtility.DrawOffice2007RibbonButtonBorders(ref drawParams, UIElementButtonState.MouseOver, true);
                            break;
                        }
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                        {
                            if (isSelected)
                                DrawUtility.DrawScenicRibbonButtonBorders(ref drawParams, UIElementButtonState.MouseOver);
                            break;
                        }
                    case EmbeddableElementDisplayStyle.Office2010:
                        {
                            if ( isSelected )
                                DrawUtility.DrawOffice2010ButtonBorders(ref drawParams, UIElementButtonState.MouseOver, true );
                            break;
                        }
                    case EmbeddableElementDisplayStyle.Office2013:
                        {
                            if ( isSelected )
                                DrawUtility.DrawOffice2013ButtonBorders(ref drawParams, UIElementButtonState.MouseOver, true);
                            break;
                        }
                    default:
                        {
                            base.DrawBorders(ref drawParams);
                            break;
                        }
                }
            }
            else
            {
                base.DrawBorders(ref drawParams);
            }
        }

        #endregion //DrawBorders

        #region InitAppearance

        /// <summary>
        /// Overridden. Called to overlay the element's appearance with its default colors.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ValueListDropDown dropDown = this.ValueListDropDown;
            // As in the container, requestedProps is cleared afterwards so the item's appearance
            // comes only from the manager.
            ValueListDropDownAppearanceManager appManager = dropDown.AppearanceManager;

            // resolve the appearnce data for this item
            appManager.ResolveValueListItemAppearance(this, ref appearance, requestedProps);

            // override the passed in reference to the appearance properties so that
            // the rest of methods in the appearance chain are not called
            requestedProps = AppearancePropFlags.None;
        }

        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Creates and positions its child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // save a copy of our collection of child elements for reuse
            UIElementsCollection oldElements = this.ChildElements;

            // clear our collection
            this.childElementsCollection = null;

            ValueListDropDown dropdown = this.ValueListDropDown;
            ValueList valueList = dropdown.ValueList;
            ValueListItemMetrics metrics = valueList.ItemMetrics;
            IValueListOwner owner = valueList.Owner;
            // Each child element takes its part from the left of this rectangle in turn: check
            // box, image, then text.
            Rectangle containerRect = this.RectInsideBorders;

            string valueTranslationText = string.Empty;
            // valueTranslationText is filled here and used below to format the text when formatted
            // text elements are in use.
            bool useFormattedElement = dropdown.ShouldItemsUseFormattedTextElement(out valueTranslationText);

            AppearanceData appearance;
            appearance = new AppearanceData();
            // Only image and text properties are needed to lay out the children.
            AppearancePropFlags requestedProps = ValueListDropDownAppearanceManager.ImagePropFlags | ValueListDropDownAppearanceManager.TextPropFlags;
            this.InitAppearance(ref appearance, ref requestedProps);
            
            // start with the entire rect available
            Rectangle remainingRect = containerRect;

            ValueListDisplayStyle displayStyle = valueList.DisplayStyle;

            ValueListDropDown.CheckBoxInfo checkBoxInfo = valueList.CheckBoxInfo;

            if (checkBoxInfo != null && checkBoxInfo.Style != CheckStyle.None)
            {
                Size checkBoxSize = checkBoxInfo.Size;
                // GetCheckBoxRect shrinks remainingRect by the check box area, so the image and
                // text are placed after it.
                Rectangle checkRect = metrics.GetCheckBoxRect(ref remainingRect);

                // got the a checkbox element, so reuse it
                ValueListItemCheckBoxUIElement checkElem = UIElement.ExtractExistingElement(oldElements, typeof(ValueListItemCheckBoxUIElement), true) as ValueListItemCheckBoxUIElement;

                if (null == checkElem)
                    checkElem = new ValueListItemCheckBoxUIElement(this);

                // The element takes its state from the item on every layout, so the item's
                // CheckState is what counts.
                checkElem.CheckState = this.valueListItem.CheckState;
                checkElem.ThreeState = checkBoxInfo.Style == CheckStyle.TriState;

                checkElem.Rect = checkRect;
                this.ChildElements.Add(checkElem);
            }

            if (valueList.DisplayPicture)
            {
                // get the image
                Image image = appearance.GetImage(owner == null ? null : owner.ImageList);

                if (null != image)
                {
                    // The image size depends on the row height, so a taller row can hold a bigger
                    // image.
                    Size imageSize = metrics.GetImageSize(remainingRect.Height, image.Size);

                    Rectangle imageRect = remainingRect;
                    imageRect.Size = imageSize;

                    ValueListDropDownAppearanceManager.AdjustRectHorizontal(remainingRect, ref imageRect, appearance.ImageHAlign);
                    ValueListDropDownAppearanceManager.AdjustRectVertical(remainingRect, ref imageRect, appearance.ImageVAlign);

                    // when the entire remaining area is not used by the image,
                    // update the remaining rect to the new size
                    if (appearance.ImageHAlign == HAlign.Left ||
                        appearance.ImageHAlign == HAlign.Right)
                    {
                        remainingRect.Width -= imageSize.Width;

                        if (appearance.ImageHAlign == HAlign.Left)
                            remainingRect.X += imageSize.Width;
                    }

                    // got the a ValueListItemImageUIElement, so reuse it
                    ValueListItemImageUIElement imageElem = UIElement.ExtractExistingElement(oldElements, typeof(ValueListItemImageUIElement), true) as ValueListItemImageUIElement;

                    if (null != imageElem)
                        imageElem.Initialize(image);
                    else
                        imageElem = new ValueListItemImageUIElement(this, image);

                    imageElem.Rect = imageRect;
                    this.ChildElements.Add(imageElem);
                }
            }

            // we don't need to draw text here if the style is picture
            if (displayStyle != ValueListDisplayStyle.Picture)
            {
                // get the text
                string text = this.valueListItem.DisplayString;
             
                // check if this is a FormattedTextUIElement
                if (useFormattedElement)
                {
                    // got the a FormattedTextUIElement, so reuse it
                    Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement textElem = UIElement.ExtractExistingElement(oldElements, typeof(Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement), true) as Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement;

                    // Parsing this text may throw, and then the plain display string is shown as
                    // formatted text.
                    string tempText = dropdown.FormatTextForSelection(this, valueTranslationText);

                    Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue formattedTextValue = null;
                    try
                    {
                        formattedTextValue = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue(tempText);
                    }
                    catch
                    {
                        // Falls back to the unformatted display string.
                        formattedTextValue = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue(text);
                    }

                    if (null == textElem)
                        textElem = new Infragistics.Win.FormattedLinkLabel.FormattedTextUIElement(this);

                    textElem.Value = formattedTextValue;
                    textElem.Rect = remainingRect;
                    this.ChildElements.Add(textElem);
                }
                else
                {
                    // got the a ValueListItemTextUIElement, so reuse it
                    TextUIElement textElem = UIElement.ExtractExistingElement(oldElements, typeof(TextUIElement), true) as TextUIElement;

                    if (textElem != null)
                        textElem.Text = this.valueListItem.DisplayString;
                    else
                        textElem = new TextUIElement(this, this.valueListItem.DisplayString);

                    textElem.TextHAlign = appearance.TextHAlign;

                    textElem.TextVAlign = appearance.TextVAlign;
                    // No wrapping, but MultiLine keeps explicit line breaks in the display string.
                    textElem.WrapText = false;
                    textElem.MultiLine = true;
                    textElem.Text = text;

                    textElem.Rect = remainingRect;
                    this.ChildElements.Add(textElem);
                }
            }
        }

        #endregion //PositionChildElements

        #region OnMouseEnter

        /// <summary>
        /// Overridden. Called when the mouse enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();

            // Hot tracking and the drop down's highlight index both follow the mouse, and the
            // highlight drives the selected look and accessible state.
            this.isMouseOver = true;

            // update the highlight item
            this.ValueListDropDown.HighlightItemIndex = this.listIndex;

            // The whole container is redrawn because the item that had the highlight before also
            // has to repaint.
            this.parentElement.Invalidate();

            this.DirtyChildElements();
        }

        #endregion //OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Overridden. Called when the mouse leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            // Leaving clears the highlight to -1 rather than restoring the one before, so no item
            // stays highlighted.
            this.isMouseOver = false;

            base.OnMouseLeave();

            // reset the highlight item
            this.ValueListDropDown.HighlightItemIndex = -1;

            this.parentElement.Invalidate();

            this.DirtyChildElements();
        }

        #endregion //OnMouseLeave

        #region OnMouseDown

        /// <summary>
        /// This method is called when mouse is pressed down over the element.
        /// </summary>
        /// <param name="e">Standard MouseEventsArgs containing information about the event.</param>
        /// <param name="adjustableArea">True if the X and Y members of the e argument are adjusted to the UIElement's adjustableArea property.</param>
        /// <param name="captureMouseForElement">This parameter is initialized to null when passed in.  If the input
        /// Key a valid Element, this element will capture the mouse.</param>
        /// <returns>True if the default mouse down handing for the control element should be executed. Return false to prevent unwanted mouse down handling.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            if ( e.Button == MouseButtons.Left )
            {
                ValueListDropDown dropDown = this.ValueListDropDown;
                // Recorded so mouse up toggles only when press and release happen on the same item
                // and not on its check box.
                dropDown.LastMouseDownItemElement = this;
                // Cleared here; the check box's own OnMouseDown sets it to true for presses on the
                // box.
                dropDown.LastMouseDownWasOnCheckBox = false;
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion //OnMouseDown

        #region OnMouseUp

        /// <summary>
        /// This method is called when an item is released while the item element has the mouse. 
        /// </summary>
        /// <param name="e">Standard MouseEventsArgs containing information about the event.</param>
        /// <returns>True if the default mouse up handing should be executed. Return false to prevent unwanted mouse up handling.</returns>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            ValueListDropDown dropDown = this.ValueListDropDown;

            // A press on the check box already toggled it, so toggling again here would undo it.
            if (null != dropDown && false == dropDown.LastMouseDownWasOnCheckBox && dropDown.LastMouseDownItemElement == this )
            {
                ValueList valueList = this.ValueList;

                // Clicking anywhere on the item toggles it only when the check area is the whole
                // item.
                if (valueList != null && valueList.CheckBoxInfo != null && valueList.CheckBoxInfo.ItemCheckArea == ItemCheckArea.Item)
                {
                    ValueListItemCheckBoxUIElement elem = this.GetDescendant(typeof(ValueListItemCheckBoxUIElement)) as ValueListItemCheckBoxUIElement;

                    if (elem != null)
                    {
                        // The next state follows the toggle cycle; with ThreeState the
                        // indeterminate state is included.
                        CheckState newCheckState = ToggleEditorBase.CalculateNextState(elem.CheckState, elem.ThreeState);
                        elem.SetCheckState(newCheckState);
                    }
                }
            }

            return base.OnMouseUp(e);
        }

        #endregion //OnMouseUp

        #region DrawBackColor

        /// <summary>
        /// Draws the element's background color.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw the element.</param>
        /// <remarks>
        /// <p class="body"><b>DrawBackColor</b> draws the element's background color. Depending on whether the element's Brush property is set and the value of the element's FillStyle 
        /// enum property, either DrawSolidBackColor or DrawGradientBackColor will be called to do the actual drawing. For most elements, FillStyle is Solid and therefore 
        /// their background is always drawn using the Appearance's BackColor (see below).</p>
        /// <p class="body">Instead of overriding or hooking into this method, it will usually be more appropriate to simply change the element's FillStyle setting.</p>
        /// <p class="body">For custom implementations, please look at the definition of this method in the source code.</p>
        /// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // method will take care of the drawing
            if (this.FireDrawValueListItemHelper(drawParams))
            {
                /* need to remove all the child elements but that all child 
                 * elements assume their parents will draw their backgrounds
                 * so we need to change this flow to an owner-like model
                 * to resolve that issue - for now remove all but the checkbox elements
                 * if we have some*/
                if (this.childElementsCollection != null &&
                    this.childElementsCollection.Count > 0)
                {
                    // Kept aside before the clear so the check box stays and can still be drawn
                    // and clicked.
                    ValueListItemCheckBoxUIElement checkBoxElement = this.GetDescendant(typeof(ValueListItemCheckBoxUIElement)) as ValueListItemCheckBoxUIElement;
                    this.childElementsCollection.Clear();

                    if (checkBoxElement != null)
                        this.childElementsCollection.Add(checkBoxElement);
                }

                // we are in a draw phase so this reset is not neccessary but 
                // we need to reset it before we return
                this.isOwnerDrawn = true;

                return;
            }

            this.isOwnerDrawn = false;

            base.DrawBackColor(ref drawParams);
        }

        #endregion //DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Draws the element's image background.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> used to draw the element.</param>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // if the element was drawn, return
            if (this.isOwnerDrawn)
                return;

            base.DrawImageBackground(ref drawParams);
        }

        #endregion //DrawImageBackground

        #region DrawForeground

        /// <summary>
        /// Draws the foreground of the element.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            // if the element was drawn, return
            if (this.isOwnerDrawn)
                return;

            base.DrawForeground(ref drawParams);
        }

        #endregion //DrawForeground

        #endregion //UI operation methods

        #region UIRole
        /// <summary>
        /// Returns the rtole for this item.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get 
            {
                return this.GetUIRole("ValueListItem");
            }
        }
        #endregion //UIRole

		#region Accessibility

		/// <summary>
		/// Returns the object used to provide accessibility information for the element.
		/// </summary>
        public override AccessibleObject AccessibilityInstance
		{
			get
			{
                // Made once per element and then reused, so screen readers see the same object
                // each time.
                if (this.accessibleObject == null)
                    this.accessibleObject = this.CreateAccessibilityInstance();

				return this.accessibleObject;
			}
		}

		/// <summary>
		/// Creates a new instance of the accessibility object for this element.
		/// </summary>
		/// <returns>An instance of the <see cref="AccessibleObject"/> used to provide acccessibility information.</returns>
        public virtual AccessibleObject CreateAccessibilityInstance()
		{
			return new ValueListItemUIElementAccessibleObject( this ).AccessibleObject;
		}

		/// <summary>
		/// Class used for accessibility object of the UIElement.
		/// </summary>
		protected class ValueListItemUIElementAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Initializes a new <see cref="ValueListItemUIElementAccessibleObject"/>
			/// </summary>
			/// <param name="valueListItemUIElement">The associated UIElement</param>
			public ValueListItemUIElementAccessibleObject( ValueListItemUIElement valueListItemUIElement  ) : base( valueListItemUIElement, AccessibleRole.ListItem )
			{
			}

			private bool IsCheckedBox
			{
				get
				{
					ValueList valueList = this.ValueListItem == null ? null : this.ValueListItem.ValueList;

					if ( valueList != null  )
						return valueList.CheckBoxStyle != CheckStyle.None;

					return false;
				}
			}

			/// <summary>
			/// The <see cref="ValueListItemUIElement"/> with which this accessible object is associated.
			/// </summary>
			public ValueListItemUIElement ValueListItemUIElement
			{
				get { return this.UIElement as ValueListItemUIElement; }
			}
			/// <summary>
			/// Returns the associated <see cref="ValueListItem"/>.
			/// </summary>
			public ValueListItem ValueListItem
			{
				get
				{
					ValueListItemUIElement elem = this.ValueListItemUIElement;
					return elem == null ? null : elem.ValueListItem;
				}
			}

			/// <summary>
			/// Gets or sets the accessibility object name.
			/// </summary>
			public override string Name
			{
				get
				{
					if ( base.Name != null)
						return base.Name;

					// Falls back to the item's display text when no name was set; throws if the
					// element has no item.
					return this.ValueListItem.DisplayText;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					// With check boxes enabled every item reports itself as a check button, so its
					// check state is read out.
					if ( this.IsCheckedBox )
						return AccessibleRole.CheckButton;

					return base.Role;
				}
			}
			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					// Every item is selectable; Selected and Focused follow the highlight, which
					// follows the mouse.
					AccessibleStates states = AccessibleStates.Selectable;

					ValueListItem item = this.ValueListItem;

					if (item != null && item.ValueList != null && item.ValueList.DropDown != null)
					{
						if ( item.ValueList.DropDown.HighlightItemIndex == this.ValueListItemUIElement.ListIndex )
							states |= AccessibleStates.Selected | AccessibleStates.Focused;

						if ( this.IsCheckedBox )
						{
							// Indeterminate is reported as Mixed; unchecked adds no state flag.
							if ( item.CheckState == CheckState.Checked )
								states |= AccessibleStates.Checked;
							else if ( item.CheckState == CheckState.Indeterminate )
								states |= AccessibleStates.Mixed;
						}
					}

					return states;
				}
			}
		}
		#endregion //Accessibility
    }

    /// <summary>
    /// Element that is used to draw a <see cref="ValueListItem" /> image.
    /// </summary>
    public class ValueListItemImageUIElement : ImageUIElement
    {
        /// <summary>
        /// Initializes a new <b>ValueListItemImageUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="image">The <see cref="System.Drawing.Image"/> to be drawn in the element.</param>
        public ValueListItemImageUIElement(ValueListItemUIElement parent,
            Image image)
            : base(parent, image)
        {
            this.Initialize(image);
        }

        #region Initialize


        /// <summary>
        /// Reset and reinitialize this element.
        /// This method is called when re-using elements between
        /// updates.
        /// </summary>
        /// <param name="image">The <see cref="System.Drawing.Image"/> to be drawn in the element.</param>
        public void Initialize(Image image)
        {
            this.Image = image;

            // check if the image is of a different size then the rectangle
            // allocated to it. in that case we will need to size the image to 
            // fit the display area
            Size imageSize = image.Size;
            Rectangle rect = this.Rect;
            Size remainingSize = rect.Size;

            // The image is scaled down when larger than its rect; Scaled is never reset to false,
            // so a reused element keeps scaling.
            if (imageSize.Width > remainingSize.Width ||
                imageSize.Height > remainingSize.Height)
                this.Scaled = true;

            ValueListDropDown dropDown = this.Control as ValueListDropDown;

            // set the transparent color
            if (null != dropDown)
            {
                Color transparentColor = dropDown.ImageTransparentColor;

                // if it is transparent - dont need to set any has any color maps
                if (transparentColor == Color.Transparent)
                {
                    // Color.Transparent means no colour key, so no colour map is used.
                    this.ColorMaps = null;
                }
                else
                {
                    // Pixels of the drop down's transparent colour are mapped to transparent when
                    // the image is drawn.
                    ColorMap map = new ColorMap();
                    map.OldColor = transparentColor;
                    map.NewColor = Color.Transparent;

                    this.ColorMaps = new ColorMap[] { map };
                }
            }
        }

        #endregion //Initialize
    }

    /// <summary>
    /// Element used for displaying a checkbox in a UI element for a ValueListItem
    /// </summary>
    public class ValueListItemCheckBoxUIElement : CheckBoxUIElement
    {
        /// <summary>
        /// Initializes a new <b>ValueListItemCheckBoxUIElement</b>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public ValueListItemCheckBoxUIElement(ValueListItemUIElement parent)
            : base(parent, GlyphType.CheckBox)
        { }

        #region SetCheckState

        internal void SetCheckState(CheckState checkState)
        {
            this.SetCheckState(checkState, true);
        }

        /// <summary>
        /// setOnElement is false when called from OnCheckStateChange, where the element already
        /// holds the new state and setting it again would not be needed.
        /// </summary>
        internal void SetCheckState( CheckState checkState, bool setOnElement )
        {
            if ( setOnElement )
                this.CheckState = checkState;

            ValueListItemUIElement itemElement = this.parentElement as ValueListItemUIElement;

            if (null != itemElement)
            {
                // The element's state is copied to the item, so the item always ends up with the
                // element's check state.
                itemElement.ValueListItem.CheckState = this.CheckState;

                ValueListDropDown dropDown = this.Control as ValueListDropDown;

                // The same item may show both in the MRU block and the normal list, so the whole
                // control is laid out again to sync both copies.
                if (null != dropDown && dropDown.MRUItems.Count > 0)
                {
                    UIElement eawc = this.ControlElement;

                    if (null != eawc)
                        eawc.DirtyChildElements(true);
                }
            }
        }

        #endregion //SetCheckState

        #region OnValueChange

        /// <summary>
        /// Called when the Value property has changed.
        /// </summary>
        protected override void OnCheckStateChange()
        {
            this.SetCheckState(this.CheckState, false);

            base.OnCheckStateChange();
        }

        #endregion //OnValueChange

        #region OnMouseDown

        /// <summary>
        /// This method is called when mouse is pressed down over the element.
        /// </summary>
        /// <param name="e">Standard MouseEventsArgs containing information about the event.</param>
        /// <param name="adjustableArea">True if the X and Y members of the e argument are adjusted to the UIElement's adjustableArea property.</param>
        /// <param name="captureMouseForElement">This parameter is initialized to null when passed in.  If the input
        /// Key a valid Element, this element will capture the mouse.</param>
        /// <returns>True if the default mouse down handing for the control element should be executed. Return false to prevent unwanted mouse down handling.</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            if ( e.Button == MouseButtons.Left )
            {
                ValueListDropDown dropDown = this.Control as ValueListDropDown;

                if ( dropDown != null )
                    dropDown.LastMouseDownWasOnCheckBox = true;
            }

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

        #endregion //OnMouseDown

        #region OnControlFocus

        /// <summary>
        /// Called when the checkbox or Scrollbar containing the Scrolltip is given focus. 
        /// </summary>
        protected override void OnControlFocus(ref ControlUIElementBase controlElement)
        {
        }

        #endregion //OnControlFocus
    }
}
