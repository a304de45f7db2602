using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// UltraListViewItem UIelement container
    /// </summary>
	public class UltraListViewItemEditorAreaUIElement : UltraListViewItemConstituentUIElementBase
	{
        /// <summary>
        /// Constructor. Calls the base class constructor.
        /// </summary>
        /// <param name="parent">The parent of this element</param>
		public UltraListViewItemEditorAreaUIElement(UltraListViewItemUIElement parent) : base(parent)
		{
		}


		#region Base class overrides

        #region SelectableItem

        /// <summary>
        /// Returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> that this element represents.
        /// </summary>
        /// <remarks>
        /// <para>This property returns the <see cref="Infragistics.Shared.ISelectableItem">SelectableItem</see> object that this element 
        /// represents. Returning a non-null value from this property will cause the SelectableItemHasFocus property to be set on this element 
        /// when that item has focus.</para>
        /// <seealso cref="Infragistics.Shared.ISelectableItem"/>
        /// </remarks>
        public override ISelectableItem SelectableItem 
        { 
            // Full row select makes the whole editor area stand for the item; otherwise it selects
            // only when lasso selection is on, so clicks in empty space can start a lasso.
            get 
            {
				// ListView is dereferenced here before the null check below, so that check only
				// guards the lasso branch.
				if ( this.ListView.ItemSettingsResolved.FullRowSelect )
					return this.Item;

				UltraListView listView = this.ListView;

				if ( listView == null || false == listView.LassoSelectEnabled )
					return null;

				return listView.LassoSelectionManager;
            } 
        }

        #endregion //SelectableItem

        #region ShouldDrawImageBackground
        // We don't draw any background images, so override this property and return false to avoid that check.
		/// <summary>
		/// Protected property used to determine if the UIElement's image background should be drawn
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is usually used to determine if the area the object represents should be drawn
		/// transparently that is using <see cref="AppearancePropFlags.ImageBackground">ImageBackground</see> appearance property.
		/// The property is used by the framework but can be overridden by derived classes in order to change the default
		/// behavior.
		/// </para>
		/// </remarks>
		protected internal override bool ShouldDrawImageBackground 
		{ 
			get 
			{ 
				// This element never paints a background image, so the base DrawImageBackground
				// call is always skipped.
				return false; 
			} 
		}
        #endregion //ShouldDrawImageBackground

        #region DrawBackColor

		/// <summary>
		/// Draws the background of the element when the item has a state set and full row select is enabled.
		/// </summary>
		/// <remarks>
		/// <para class="body">User derived elements that override this method should fill the rectangle specified by the 
		/// <see cref="Rect">Rect</see> property.</para>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams ) 
		{
            UltraListViewItem item = this.Item;
            // The background is painted only when the item has some state and full row select is
            // on; otherwise the area stays unpainted so the text area element draws the state
            // instead.
            ItemStates itemState = item.GetItemState( true );

            if ( itemState != ItemStates.None && this.ListView.ItemSettingsResolved.FullRowSelect )
                base.DrawBackColor( ref drawParams );
		}
		#endregion //DrawBackColor

        #region InitAppearance

		/// <summary>
		/// Initializes the appearance for this element.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method initializes the appearance for this element. It is normally called by the framework as appearance 
		/// information is required for drawing or sizing the element and is normally not called by user code. It sets
		/// the background color and background image properties from the <see cref="UltraListView.ItemSettingsResolved">Resolved Settings ItemAppearance</see> property and also
		/// sets the horizontal and vertical position of the background image.
		/// </para>
        /// <para class="body">This method calls the <see cref="UltraListViewItemAppearanceManager.ResolveItemAppearanceHelper"/> 
        /// method of the <see cref="ItemAppearanceResolved.AppearanceManager"/> class</para>
		/// </remarks>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Exclude the properties this element doesn't inherit
			//
			requestedProps &= ~(AppearancePropFlags)0x3E00008L;

			// The mask above strips the properties this element does not inherit before any
			// resolution runs.
			UltraListViewItem item = this.Item;

			ItemStates itemStates = item.GetItemState( true );

            // If any of the states on the item are set, then we need to resolve the appearance
            // for this element.
            //
			if ( itemStates != ItemStates.None ) 
			{
                // With a state set, only background and image background properties may be
                // resolved, so state colours fill the row without pulling in text or border
                // settings.
                AppearancePropFlags allowedProps = UltraListViewItemAppearanceManager.BackgroundProperties
                    | UltraListViewItemAppearanceManager.ImageBackgroundProperties;

                requestedProps &= allowedProps;
				this.ListView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( item, ref appearance, ref requestedProps, itemStates, ItemAppearanceResolutionContext.TextArea );
			}
			else
			{
                // With no state the back colour is made transparent so the list's own background
                // shows through.
                UltraListViewItemAppearanceManager.MakeBackColorTransparent( ref appearance, ref requestedProps );
			}
		}
        #endregion //InitAppearance

        #region PositionChildElements

        /// <summary>
        /// Positions this element's child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
			// Store our existing child elements and clear our current elements
			UIElementsCollection childElements = this.ChildElements;
			// The old children are kept in a local so the Extract calls below can reuse matching
			// elements instead of allocating new ones; nulling the field lets ChildElements start
			// empty.
			this.childElementsCollection = null;

			// Cache some values we'll need
			UltraListView listView = this.ListView;
			UltraListViewStyle viewStyle = listView.View;
			UltraListViewItem item = this.Item;
			UltraListViewItemSettings itemSettings = listView.ItemSettings;
			ItemSettingsResolved itemSettingsResolved = itemSettings.SettingsResolved;

			VisibleColumnsCollection visibleColumns = listView.VisibleColumns;
			// List view shows one column only, so every other visible column is ignored there.
			int columnCount = viewStyle != UltraListViewStyle.List ? visibleColumns.Count : 1;

			Rectangle editorArea = this.RectInsideBorders;
			Rectangle subItemTextRect = editorArea;

			Point scrollPosition = listView.ScrollManager.ScrollPosition;
			Rectangle clientRect = this.ControlElement.RectInsideBorders;

            // The scroll position should only be considered if we are showing this item in the details view.
            bool shouldUseScrollPosition = (viewStyle == UltraListViewStyle.Details);
			bool hasCheckBoxesVisible = listView.HasCheckboxesVisibleResolved;
            bool isInEditMode = item.IsInEditMode;

            // Full row select here applies only to List view, where the single column spans the
            // whole editor area.
            bool fullRowSelect = viewStyle == UltraListViewStyle.List && itemSettingsResolved.FullRowSelect;
			int currentX = 0;

            List<int> columnWidths = visibleColumns.ColumnWidths;

			for ( int i = 0; i < columnCount; i++ )
			{
				UltraListViewColumnBase column = visibleColumns[i];
				// currentX is the right edge of this column, summed from column widths before the
				// checkbox or image trims below.
				int columnWidth = fullRowSelect ? editorArea.Width : columnWidths[i];

				currentX += columnWidth;

				// Reduce the width of the first column by the space taken by the checkbox.
				if ( hasCheckBoxesVisible && i == 0 )
				{
					// Get the preferred width/height of the checkbox
					//
					Size glyphSize = UIElementDrawParams.GetGlyphSize( GlyphType.CheckBox, this );
					glyphSize = listView.AdjustForTouchMode( glyphSize );
					// The checkbox takes its glyph width plus padding on both sides; for example a
					// 13 pixel glyph with 2 pixel padding leaves the first column 17 pixels
					// narrower.
					columnWidth -= glyphSize.Width + ItemMetrics.checkBoxPadding.Width * 2;
				}

				// Don't do any actual positioning if the current x of the column is left of the scroll position.
                // Update the subitem rect with the current x so the rest of the elements will start positioning
                // with an x from further offset.
                //
				if ( shouldUseScrollPosition && currentX < scrollPosition.X )
				{
					// A column scrolled fully off to the left is skipped, but the text rectangle
					// still moves past it so later columns keep their positions.
					subItemTextRect.X += columnWidth;
					continue;
				}

				bool isMainColumn = column.SettingsResolved.IsMainColumn;

				// Subitem columns have an embeddable over the entire text area
				//
				EmbeddableUIElementBase embeddableElement = null;
				if ( false == isMainColumn )
				{
					// A non-main column is assumed to be a subitem column; the cast result is used
					// without a null check.
					UltraListViewSubItemColumn subItemColumn = column as UltraListViewSubItemColumn;

                    EmbeddableEditorBase editor = column.SettingsResolved.Editor;

					EmbeddableEditorOwnerBase editorOwner = subItemColumn.EditorOwner;

					bool blockPositionChildElements = false;

					embeddableElement = 
						(EmbeddableUIElementBase)UIElement.ExtractExistingElement( childElements, editor.GetEmbeddableElementType(), true );

					bool isReadOnly = false;

					// Subitem cells are always given a read only embeddable element; only the main
					// text area can be editable.
					embeddableElement = editor.GetEmbeddableElement(
						this,
						editorOwner,
						item,
						isReadOnly,
						isReadOnly,
						blockPositionChildElements,
						embeddableElement );
				}

                // calculate the rect for the icon and position it
                //
				Size imageSize = itemSettingsResolved.ImageSize;

                // An empty ImageSize means no image space is reserved for any column.
                if ( false == imageSize.IsEmpty )
                {
                    Image image = null;
                    HAlign hAlign = HAlign.Left;
                    VAlign vAlign = VAlign.Middle;

                    // Only get the image data from the item if this is the main sub item - the others
                    // should be blank.
                    //
                    if ( isMainColumn && this.GetImageData( out image, out hAlign, out vAlign ) )
                    {
						// In Details view with full row select only a left aligned image narrows
						// the text; in every other case any image that is not centred narrows it.
						if ( viewStyle == UltraListViewStyle.Details && itemSettingsResolved.FullRowSelect )
						{
							// When using full row select in Details View, only a left aligned
							// image takes space from the column.
							//
							int imageWidthAdjustment = hAlign != HAlign.Left ? 0 : imageSize.Width;
							columnWidth -= imageWidthAdjustment;
						}
						else
						{
							// Reduce the amount of text space we have by the size of the image.
							// We are assuming when we are positioning the text that there will
							// be room for the image.
							// 
							int imageWidthAdjustment = hAlign != HAlign.Center ? imageSize.Width : 0;
							columnWidth -= imageWidthAdjustment;
						}

                        UltraListViewImageUIElement imageElement =
							UIElement.ExtractExistingElement( childElements, typeof( UltraListViewImageUIElement ), true ) as UltraListViewImageUIElement;

                        if ( null == imageElement )
                            imageElement = new UltraListViewImageUIElement( this, image, image.Size != imageSize );
                        else
                            imageElement.Initialize( image, image.Size != imageSize );

                        Rectangle imageRect = subItemTextRect;

                        imageRect.Size = imageSize;

                        // The image rectangle is aligned inside the current cell before the text
                        // rectangle is shifted past it.
                        UltraListViewItemUIElement.AdjustRectHorizontal( subItemTextRect, ref imageRect, hAlign );
                        UltraListViewItemUIElement.AdjustRectVertical( subItemTextRect, ref imageRect, vAlign );

                        if ( hAlign == HAlign.Left )
                        {
                            // Adjust the start of the first column with space for the image
                            subItemTextRect.X = subItemTextRect.X + imageSize.Width;
                        }

                        // If the image is scaled, the dimensions don't match exactly
                        //
                        if ( image.Size != imageSize )
                            imageElement.Scaled = true;

                        // The image element may draw scaled when the source size differs from
                        // ImageSize.
                        imageElement.Rect = imageRect;
                        this.ChildElements.Add( imageElement );
                    }
                }

				subItemTextRect.Width = columnWidth;

                // Make sure we don't lay out a text area greater than the extent of the text itself.
                //
				int linearTextAreaWidth = subItemTextRect.Width;

                // If the item is in edit mode, there's no text area.
                // 
				if ( isMainColumn && false == isInEditMode )
					linearTextAreaWidth = Math.Min( linearTextAreaWidth, item.TextSizeList.Width );

				subItemTextRect.Width = linearTextAreaWidth;

                // For the main element, add a text area element. For sub-item elements, 
                // add the embeddable element previously obtained.
                //
                if ( isMainColumn )
                {
                    UltraListViewMainItemTextAreaUIElement textAreaElement =
						UIElement.ExtractExistingElement( childElements, typeof( UltraListViewMainItemTextAreaUIElement ), true ) as UltraListViewMainItemTextAreaUIElement;

                    if ( null == textAreaElement )
                        textAreaElement = new UltraListViewMainItemTextAreaUIElement( this );
                    else
                        textAreaElement.Initialize( null );

                    Rectangle tmpRect = subItemTextRect;
                    // tmpRect holds the full column width so the narrower text rectangle can be
                    // aligned within it by the resolved text alignment.
                    tmpRect.Width = columnWidth;

					Rectangle resolvedRect = subItemTextRect;

					AppearanceData appearance = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.TextHAlign;

					itemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper(
						item, ref appearance, ref flags, item.GetItemState( true ),
						ItemAppearanceResolutionContext.TextArea );


					UltraListViewItemUIElement.AdjustRectHorizontal(
						tmpRect, ref resolvedRect, appearance.TextHAlign );

					textAreaElement.Rect = resolvedRect;
					ChildElements.Add( textAreaElement );
				}
				else
				{
                    embeddableElement.Rect = subItemTextRect;
                    ChildElements.Add( embeddableElement );
				}

				

                // Advancing by columnWidth, which already has the checkbox and image widths
                // removed, follows the image shift above.
                subItemTextRect.X = subItemTextRect.X + columnWidth;

                // If the current element rect exceeds the right edge of the client rect, don't continue
                // to position subitems.
                //
                if ( subItemTextRect.X > clientRect.Right )
                    break;
            }
        }
        #endregion //PositionChildElements

        #region DrawsFocusRect

        /// <summary>
        /// Returns a boolean indicating if this element should draw its focus rect.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
				UltraListView listView = this.ListView;
				UltraListViewItem item = this.Item;

				// With full row select the focus rectangle is drawn around the whole row here; the
				// main text area draws it otherwise, so only one of them draws it.
				if ( item.IsActive && false == item.IsInEditMode )
					return listView.ItemSettingsResolved.FullRowSelect;

				return false;
            }
        }

        #endregion // DrawsFocusRect

		#region OnMouseHover

		/// <summary>
		/// Only called on mouse hover
		/// </summary>
        protected internal override void OnMouseHover()
        {
                base.OnMouseHover();

                UltraListView listView = this.ListView;
                if ( listView == null )
                    return;

                // Tooltips are shown only in non-iconic views.
                if ( !listView.IsViewIconic )
                {
                    // Get the mouse position. We'll use this to figure out the subitem
                    //
                    Point position = listView.PointToClient( Control.MousePosition );

                    // Get the element at the mouse over position
                    UIElement element = this.ElementFromPoint( position );

                    // Get the constituent under the mouse.
                    EmbeddableUIElementBase elementUnderMouse = null;

                    // Walk up the parent chain to find the embeddable element under the mouse.
                    while ( element != null )
                    {
                        // The hit element may be a child of an embeddable element, so the parent
                        // chain is walked until one is found.
                        elementUnderMouse = element as EmbeddableUIElementBase;

                        if ( elementUnderMouse != null )
                            break;

                        element = element.Parent;
                    }

                    string toolTip = string.Empty;
                    Point loc;

                    if ( elementUnderMouse != null )
                    {
                        // For an item editor with automatic tips the tooltip sits just below the
                        // cursor; otherwise it is placed at the cell's top left in screen
                        // coordinates.
                        bool isItemEditorMode = elementUnderMouse.Owner is ItemEditorOwner && listView.ItemSettings.TipStyle == ItemTipStyle.Automatic;

                        if ( isItemEditorMode == false )
                            loc = listView.PointToScreen( elementUnderMouse.Rect.Location );
                        else
                            loc = new Point( Control.MousePosition.X, Control.MousePosition.Y + SystemInformation.CursorSize.Height );

                        toolTip = listView.TooltipManager.GetToolTipText( elementUnderMouse );

                        SubItemEditorOwner sio   = elementUnderMouse.Owner as SubItemEditorOwner;
                        // The column is passed only for subitem cells; for the main item it is
                        // null.
                        UltraListViewSubItemColumn uiSubItem = sio == null ? null : sio.Column;

                        listView.TooltipManager.ShowToolTip( toolTip,
                                                             loc,
                                                             this.Item, // the item for the embeddableelment
                                                             uiSubItem ); // only for subITem we need this.
                    } // element uder mouse != null
                } // if view is not iconic
		}
		#endregion //OnMouseHover

		#region WantsMouseHoverNotification

        /// <summary>
        /// Returns a boolean indicating if the element wants notification of onmousehover. 
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get { return true; }
        }
        #endregion //WantsMouseHoverNotification 
		#endregion // Base class overrides
        
		#region Private Methods


		private bool GetImageData( out System.Drawing.Image image, out HAlign hAlign, out VAlign vAlign )
		{
			AppearanceData appearance = new AppearanceData();

			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.Image;

			UltraListViewItem item = this.Item;

			// Image data is resolved with GetItemState(false), unlike the text area calls that
			// pass true.
			ItemStates itemStates = item.GetItemState( false );
			this.ListView.ItemSettingsResolved.AppearanceManager.ResolveItemAppearanceHelper( this.Item, ref appearance, ref flags, 
																								itemStates, ItemAppearanceResolutionContext.Image);

			image = appearance.GetImage(this.ListView.ViewSettings.ImageList);
			hAlign = appearance.ImageHAlign;
			vAlign = appearance.ImageVAlign;

			// Returns false when no image resolves, and the caller then reserves no image space.
			return (image != null);
		}
		#endregion //Private Methods
	}
}
