#region Using directives

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

using AppStyling = Infragistics.Win.AppStyling;
using Infragistics.Shared;
#endregion // Using directives


namespace Infragistics.Win
{
    /// <summary>
    /// An embeddable element used to draw a ValueList as a set of option buttons.
    /// </summary>
    public class OptionSetEmbeddableUIElement : EmbeddableUIElementBase
    {
        #region Private Vars

        /// <summary>
        /// Value last read from the owner outside edit mode; OnBeforeDraw compares against it to
        /// tell when to lay out again.
        /// </summary>
        private Object lastOwnerValue;
        /// <summary>
        /// Guards against re-entry, since the layout calls VerifyChildElements and resolves
        /// appearances, and those can come back into PositionChildElements.
        /// </summary>
        private bool isInPositionChildElements;
        #endregion Private Vars


        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="OptionSetEmbeddableUIElement"/> instance
        /// </summary>
        /// <param name="parentElement">The parent UIElement</param>
        /// <param name="owner">The owner of the element</param>
        /// <param name="editor">The associated editor object</param>
        /// <param name="ownerContext">The optional owner specific contxet</param>
        /// <param name="includeEditElements">True to include spin buttons, drop down buttons, etc.</param>
        /// <param name="reserveSpaceForEditElements">True to reserve space for the spin buttons, drop down buttons, etc.</param>
        /// <param name="drawOuterBorders">True to draw inset and outset borders</param> 
        /// <param name="isToolTip">True if we are drawing into a tool tip</param> 
		public OptionSetEmbeddableUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
                                            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }
        #endregion //Constructor

        #region Methods

		#region GetValueList
        
		/// <summary>
		/// Every call in edit mode activates the list for the editor again, so callers should not
		/// expect this method to be free of side effects.
		/// </summary>
		internal IValueList GetValueList()
        {
            IValueList valueList = null;
            valueList = this.Owner.GetValueList(this.OwnerContext);

            // If we are in edit mode, hook the events
            if (valueList != null && this.IsInEditMode)
                valueList.Activate(this.OptionSetEditor);

            return valueList;
        }
		#endregion //GetValueList

		#region SetSelectedItem
		
		/// <summary>
		/// The index is used to skip one child and is passed on to the owner and list, so it must
		/// be a list index that also matches the order of the children.
		/// </summary>
		internal void SetSelectedItem(int selectedItemIndex)
        {
            IValueList valueList = this.GetValueList();

            if (valueList == null)
                return;

            Infragistics.Win.OptionSetOptionButtonUIElement elem = null;

            // Uncheck all of the others if required.
            for (int i = 0; i < this.ChildElements.Count; i++)
            {
                if (i != selectedItemIndex)
                {
					// Children that are not option elements give null and are skipped.
					elem = this.OptionElementFromIndex(i);

                    if (elem != null && elem.CheckState != System.Windows.Forms.CheckState.Unchecked)
                        elem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
            }

            // The owner context is updated before the list's selection; PositionChildElements
            // later reads this context back as the last checked index.
            this.Owner.SetEditorContext(this.OwnerContext, selectedItemIndex);
            valueList.SelectedItemIndex = selectedItemIndex;

            // The children are rebuilt at once, so the new checked state shows without waiting for
            // the next paint.
            this.DirtyChildElements(true);
            this.VerifyChildElements(true);
        }
		#endregion //SetSelectedItem

		#region IncrementFocus
		
		/// <summary>
		/// Focus wraps from the last item back to the first; -1 means nothing had focus.
		/// </summary>
		internal void IncrementFocus()
		{
			if ( this.ChildElements.Count == 0 )
				return;

			int oldFocusIndex = this.FocusedIndex;

			if ( this.FocusedIndex == -1 || this.FocusedIndex >= this.ChildElements.Count - 1 )
				this.FocusedIndex = 0;
			else 
				this.FocusedIndex++;
			// Both the new and the old item are repainted so the focus cue moves.
			this.OptionElementFromIndex(this.FocusedIndex).Invalidate();
			if ( oldFocusIndex != -1 )
				this.OptionElementFromIndex(oldFocusIndex).Invalidate();
		}

		#endregion //IncrementFocus

		#region DecrementFocus
		
		/// <summary>
		/// With no children, the focused index becomes -1 and nothing is repainted.
		/// </summary>
		internal void DecrementFocus()
		{
			int oldFocusIndex = this.FocusedIndex;

			if ( this.FocusedIndex <= 0 )
				this.FocusedIndex = this.ChildElements.Count - 1;
			else 
				this.FocusedIndex--;
			if ( this.FocusedIndex > -1 )
				this.OptionElementFromIndex(this.FocusedIndex).Invalidate();
			if ( oldFocusIndex != -1 )
				this.OptionElementFromIndex(oldFocusIndex).Invalidate();
		}

		#endregion //DecrementFocus

        #region ToggleFocusedElement

        internal void ToggleFocusedElement()
        {
            // A read-only owner blocks keyboard selection.
            if (this.Owner != null && this.Owner.IsReadOnly(this.OwnerContext) == true)                {                return;            }
            if ( this.FocusedIndex >= 0 )
            {
                this.SetSelectedItem( this.FocusedIndex  );
                // SetSelectedItem already rebuilt the children; this marks them dirty again for
                // the next pass.
                this.DirtyChildElements(); 
            }
        }
        #endregion //ToggleFocusedElement

        #region SetFocusIndexNoDirty

        /// <summary>
        /// Forwards to the editor; the name says the focus index is set without marking the layout
        /// dirty.
        /// </summary>
        internal void SetFocusIndexNoDirty(int index)
        {
            this.OptionSetEditor.SetFocusIndexNoDirty(index);
        }
        #endregion //SetFocusIndexNoDirty

        #region FocusedIndex

        /// <summary>
        /// The focused index lives on the editor, not on this element, so it is kept when the
        /// element is rebuilt. It throws if the editor is not an OptionSetEditor.
        /// </summary>
        internal int FocusedIndex
        {
            get
            {
                return this.OptionSetEditor.FocusedIndex;
            }

            set
            {
                this.OptionSetEditor.FocusedIndex = value;
            }
        }
        #endregion //FocusedIndex
        #region InitAppearance

        /// <summary>
        /// Gets the default appearance.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // clear the render prop so we don't resolve the backcolor
            // in OptionButtonUIElement
            //
            requestedProps &= ~AppearancePropFlags.BackColor;
            
            // Only the owner's appearance is applied here, after the back color was turned off
            // above.
            this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps);
            
            
        }
        #endregion //InitAppearance

        #region OnMouseDown
        /// <summary>
        /// Called when a mouse down is received over the element.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
        /// <param name="adjustableArea">True if the mouse down occured over an adjustable area element such as a resizing border or splitter bar.</param>
        /// <param name="captureMouseForElement">A reference to the element that is requesting mouse capturing due to the mouse down.</param>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
            // In design mode the normal base handling is used, so the designer can select and move
            // the control.
            if (this.Owner != null && this.Owner.DesignMode == true)            {                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);            }
			// The result says whether the mouse down is handled here and goes no further.
			bool stopPropagating = this.RaiseMouseDownEvent(this, e, true);

			return stopPropagating;
		}
		#endregion //OnMouseDown

		#region DrawFocus
		/// <summary>
		/// Draws the focus indicator.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> structure to use to render the focus indicator.</param>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
		}
		#endregion //DrawFocus

		#region ResolveOptionElementAppearance
        /// <summary>
        /// Order matters: hot-tracked state first, then style before, control settings, and style
        /// after. A property that is already resolved is cleared from requestedProps, so earlier
        /// steps win.
        /// </summary>
        internal void ResolveOptionElementAppearance(int index, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.OptionSetOptionButtonUIElement optionElem)
        {
			// the back color of the option set is rendered by the control itself
			//
			requestedProps &= ~AppearancePropFlags.BackColor;

			// option buttons do not support the Border3DColor property
			// so we need to turn it off
			//
			requestedProps &= ~AppearancePropFlags.Border3DColor;

			// Make sure custom DrawImageBackgroundInBorders is off.
			//
			requestedProps &= ~AppearancePropFlags.DrawImageBackgroundInBorders;

			// The error appearance is merged only onto the selected item.
			IValueList list = this.GetValueList();
			
			// Resolve the error appearance of the element as well as the option set
			// editor item appearance.
			//
			if ( null != list && list.SelectedItemIndex == index )
				ValidatorManager.MergeErrorAppearance( this, ref appearance, ref requestedProps );
					
			// Both roles come from the same call pattern, so orderInfo ends up holding the value
			// from the second lookup, the OptionSetEditorItem role.
			AppStyling.ComponentRole role				= AppStyling.StyleUtilities.GetComponentRole( this.Owner, this.OwnerContext );
			AppStyling.ResolutionOrderInfo orderInfo;
			AppStyling.UIRole valueListUIRole			= AppStyling.StyleUtilities.GetRole( role, "ValueListItem", out orderInfo );
			AppStyling.UIRole optionSetItemAppearance	= AppStyling.StyleUtilities.GetRole( role, "OptionSetEditorItem", out orderInfo );

			// This runs a second GetValueList call, which can activate the list again in edit
			// mode.
			if ( orderInfo.UseControlInfo )
				this.GetValueList().ResolveItemAppearance( index, ref appearance, ref requestedProps, null );

			// Apply the UIRole.ResolveAppearance for the HotTracked state so it applies outside
			// of the style UIRole.
			//
			if ( null != optionElem && optionElem.IsHotTracked)				
			{
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
				{
					if ( null != optionSetItemAppearance )
						optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );
				}
			}

			if ( orderInfo.UseStyleBefore )
			{
				if ( null != optionSetItemAppearance )
					optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

				if ( null != valueListUIRole )
					valueListUIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			}

			if ( orderInfo.UseControlInfo )
				this.ResolveItemAppearanceHelper( ref appearance, ref requestedProps,
					optionElem );

			if ( orderInfo.UseStyleAfter )
			{
				if ( null != optionSetItemAppearance )
					optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			
				if ( null != valueListUIRole )
					valueListUIRole.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
			}
		}
		#endregion //ResolveOptionElementAppearance

		#region ResolveItemAppearanceHelper
		/// <summary>
		/// Holds the role between calls so it is not looked up on every item.
		/// </summary>
		private AppStyling.UIRole cachedOptionSetEditorItemRole = null;
		private void ResolveItemAppearanceHelper( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps,
			Infragistics.Win.OptionSetOptionButtonUIElement optionElem )
		{
			AppStyling.ResolutionOrderInfo orderInfo;
			// The option-set item role is applied in the order that orderInfo describes, so styles
			// can come before or after the control's own settings.
			AppStyling.UIRole optionSetItemAppearance = AppStyling.StyleUtilities.GetCachedRoleHelper( ref this.cachedOptionSetEditorItemRole, 
				this.Owner, this.OwnerContext, "OptionSetEditorItem", out orderInfo );

			// Apply the UIRole.ResolveAppearance for the HotTracked state so it applies outside
			// of the style UIRole.
			//
			if ( null != optionElem && optionElem.IsHotTracked )				
			{
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
				{
					if ( null != optionSetItemAppearance )
						optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked );
				}
			}

			if ( orderInfo.UseStyleBefore && null != optionSetItemAppearance )
				optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
                
			if (orderInfo.UseControlInfo)
			{
				// Applies the owner's item appearance before the general text appearance below, so
				// item settings take priority.
				this.Owner.ResolveAppearance( OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Custom, false,"ItemAppearance");
			}

			if ( orderInfo.UseStyleAfter && null != optionSetItemAppearance )
				optionSetItemAppearance.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			if ( orderInfo.UseControlInfo )
			{
				this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, 
					ref requestedProps, EmbeddableEditorArea.Text, false );
			}
		}
		#endregion //ResolveItemAppearanceHelper

        #region PositionChildElements


        /// <summary>
        /// Called to position all child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Re-entering while a layout is running would rebuild the children twice; the flag is
            // cleared in the finally below.
            if (this.isInPositionChildElements)
                return;

            this.isInPositionChildElements = true;
            
            try
            {

            // The old children are kept aside so their elements can be reused, and a new
            // collection is started. Unreused elements are then left out of the new collection.
            UIElementsCollection oldElements = childElementsCollection;
            if (childElementsCollection != null)
                this.childElementsCollection = null;

            IValueList valueList = this.GetValueList();

            // Returning here still clears the flag through the finally, but leaves no children.
            if (valueList == null)
                return;

            int whichLine = 0;
			Size size = new Size(0,0);
                Infragistics.Win.OptionSetOptionButtonUIElement  elem = null;

            // The cached Graphics must be released after the loop; an early break out of the loop
            // still reaches the release.
            System.Drawing.Graphics g = this.Owner.GetCachedGraphics( this.OwnerContext );

            // i only goes up in this loop, so the repeat counter never passes 0 and this guard
            // never stops it.
            int oldItemCount = -1;
            int checkCount = 0;

            // Keep track of whether we found the particular index in the listbox item collection
            // that matches this editor's value. If not, track the index of the last checked item.
            //
            bool foundIndex = false;

            // Tracks whether we have already determined that none of the items
            // in the item collection match the value bound to the editor.
            //
            bool noSelect = false;

            int lastCheckedItemIndex = -1;
			int maxColumnWidth = 0, minColumnWidth = 0;
			if ( null != this.OptionSetEditor )
			{
				maxColumnWidth = this.OptionSetEditor.MaxColumnWidth;
				minColumnWidth = this.OptionSetEditor.MinColumnWidth;
			}
            System.Windows.Forms.Control control = this.Control;
            Rectangle insideBorders = this.RectInsideBorders;
			// Keep track of where the current column starts and the right most element.
			//
			int columnLeft = 0;
			// Right edge of the furthest item so far; a new column starts here.
			int unreversedRight = 0;

            // Here we need to arrange the element in wrapping style
            for (int i = 0; i < valueList.ItemCount; i++)
            {
                AppearanceData listItemAppearance = new AppearanceData();
                AppearancePropFlags renderAppearanceProps = AppearancePropFlags.AllRender;

                bool pressed = false;

                if (oldItemCount == i)
                    checkCount++;
                else
                    checkCount = 0;

                if (checkCount > 2)
                    break;

                oldItemCount = i;

                valueList.ResolveItemAppearance(
                   i,
                    ref listItemAppearance,
                    ref renderAppearanceProps,
                    this.GetComponentRole()
                    );

                // The item appearance is resolved before the preferred size is measured, because
                // the font and image come from it.
                this.ResolveItemAppearanceHelper(ref listItemAppearance, ref renderAppearanceProps, null);
            
                object dataValue = null;

                // if the editor is active then check for its current value
                //
                if (this.Editor.IsInEditMode && object.ReferenceEquals(this.Editor.ElementBeingEdited, this))
                {
                    OptionSetEditor pSelEditor = this.Editor as OptionSetEditor;
                    if (pSelEditor != null)
                        dataValue = pSelEditor.CurrentValue;
                    else
                        dataValue = this.Editor.Value;

                    lastCheckedItemIndex = valueList.SelectedItemIndex;
                    bool valueIsMissing = (dataValue == null || dataValue == System.DBNull.Value);
                    // A missing value with no selection means no item should be checked, so the
                    // matching below is skipped.
                    noSelect = valueIsMissing && ( lastCheckedItemIndex == -1 );
                }
                else
                {
                    dataValue = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor,
                        this.Owner,
                        this.OwnerContext);

                    // Saved so OnBeforeDraw can spot a changed owner value and ask for a new
                    // layout.
                    this.lastOwnerValue = dataValue;
                    object context = this.Owner.GetEditorContext(this.OwnerContext);

                    if (context != null && context is int)
                    {
                        // An index past the end of the list is treated as no selection.
                        lastCheckedItemIndex = ((int)context);
                        lastCheckedItemIndex = (lastCheckedItemIndex < valueList.ItemCount ) 
                            ? lastCheckedItemIndex : -1;
                    }
                }


                // Only the first match is checked; foundIndex stops later items with equal values
                // from being checked as well.
                if (foundIndex == false &&
                    noSelect == false)
                {
                    bool checkForItemAtIndex = true;

                    object itemValue = lastCheckedItemIndex != -1 ? valueList.GetValue(lastCheckedItemIndex) : null;

                    // The remembered index is tried first, so when several items hold the same
                    // value the one the user picked stays checked.
                    if (lastCheckedItemIndex > -1)
                    {
                        // Try the last checked item first since it just may match
                        // this editor's value.
                        //
						if ( ( null == itemValue && null == dataValue )
                             || ( System.DBNull.Value == itemValue && System.DBNull.Value == dataValue )
							 || ( null != itemValue && itemValue.Equals( dataValue ) ) ) 
						{
							// When the value matches but this is not the remembered item, this
							// item stays unchecked and the search by position is skipped.
							if ( lastCheckedItemIndex == i )
							{
								pressed = true;
								foundIndex = true;
							}
							
                            // The last checked item matches the editor's value, so no other
                            // item must be checked against it.
                            //
							checkForItemAtIndex = false;

                        }
                    }

                    if (checkForItemAtIndex)
                    {
                        itemValue = valueList.GetValue(i);

                        if ((itemValue == null && dataValue == null ) ||
                            (itemValue == System.DBNull.Value && dataValue == System.DBNull.Value ) ||  // object may be null
                            (itemValue != null && itemValue.Equals(dataValue)))
                        {
                            pressed = true;
                            foundIndex = true;
                        }
                    }
                }

                int itemindex = i;
                // An element is reused when one with the same list index exists, so hot-tracking
                // and other element state carries over between layouts.
                elem = this.GetOptionSetOptionButtonUIElement(
                    oldElements,
                    valueList.GetText(i),
                    (System.Drawing.Image)listItemAppearance.Image,
                    pressed,
                    itemindex);

                // The owner's transparent color is mapped to transparent in each item image;
                // Color.Transparent means no mapping, and an old map is cleared.
                Color imageTransparentColor = this.Owner.GetImageTransparentColor(this.OwnerContext);

                if (imageTransparentColor != Color.Transparent)
                {
                    ColorMap[] map = new ColorMap[1];
                    map[0] = new ColorMap();
                    map[0].NewColor = Color.Transparent;
                    map[0].OldColor = imageTransparentColor;

                    elem.ImageElement.ColorMaps = map;
                }
                else
                {
                    elem.ImageElement.ColorMaps = null;
                }

                elem.ImageAlign = OptionSetEmbeddableUIElement.ResolveImageAlignment( listItemAppearance );
				
				// Requires an OptionSetEditor; this line throws when the editor is of another
				// type.
				elem.TextIndentation = this.OptionSetEditor.TextIndentation;

                // The font is created from the item appearance and disposed right after measuring;
                // a null font means no font data, and the control font is used.
                Font font = listItemAppearance.FontData.CreateFont( control.Font );
                if ( null != font )
                {
					size = elem.GetPreferredSize( font, true, g, maxColumnWidth, minColumnWidth );

                    font.Dispose( );
                }
                else
                {
					size = elem.GetPreferredSize( control.Font, true, g, maxColumnWidth, minColumnWidth );
                }

                // The loop runs at most twice: one try below the previous item, then, if it goes
                // past the bottom, one try at the top of a new column.
                Rectangle tempRect;

				// Repeat the layout of the element when it has to be placed into a new column.
				//
				do
				{
					tempRect = new Rectangle( );

					// Add extra width for zero width spaces
					tempRect.Size = size;
					// The horizontal spacing goes into the element's own width, so it also moves
					// the right edge that sets the next column's left.
					tempRect.Width += this.OptionSetEditor.HorizontalItemSpacing;

					// see if we are going to right the first element
					if ( i == whichLine )
					{
						// if first item in list, move to origin of group
						if ( 0 == i )
						{
							tempRect.Location = new Point( insideBorders.Left + this.OptionSetEditor.ItemOrigin.X, insideBorders.Top + this.OptionSetEditor.ItemOrigin.Y );
						}
						else 
						{
							// The new column is placed relative to ItemOrigin. For example, with
							// the inner left at 2 and the furthest right at 120, the offset is 118
							// and the column begins at 2 + origin X + 118.
							int columnOffset = columnLeft - insideBorders.Left;
							tempRect.Location = new Point( insideBorders.Left + this.OptionSetEditor.ItemOrigin.X + columnOffset, insideBorders.Top + this.OptionSetEditor.ItemOrigin.Y );
						}
					}
					else
					{
						// The last child is the item just above, since every placed item is added
						// in order; only its left edge sets the column.
						Infragistics.Win.OptionSetOptionButtonUIElement lastElement =
							this.OptionElementFromIndex(this.ChildElements.Count - 1);

						// Position the element below the previous one
						tempRect.Location = new Point( lastElement.Rect.Left, this.OptionElementFromIndex( i - 1 ).Rect.Bottom );

					}

					// see if this element is too large to fit into the available
					// vertical space
					if ( tempRect.Bottom > insideBorders.Bottom && i != whichLine )
					{
						// move element to a new column
						columnLeft = unreversedRight;
						// Marks this item as the top of a new column, so the next pass places it
						// at the origin row; the first item of a column is never moved, even if it
						// is too tall.
						whichLine = i;
					}
					else
					{
						break;
					}
				} while ( true );

				// Add some space in between the items
				//
				tempRect.Height += this.OptionSetEditor.VerticalItemSpacing;
				
				// Keep the element within the right boundary.
				//
				int maxRight = tempRect.Right - insideBorders.Right;
				// Items wider than the space are shortened, with a 2 pixel gap to the inner right
				// edge; a very narrow area can make the width zero or negative.
				if ( maxRight > 0 )
				{
					tempRect.Width -= maxRight + 2;
				}
				
				// The vertical spacing is already in this rect, so the next item's Bottom-based
				// position includes the gap.
				elem.Rect = tempRect;

				// Keep track of the right most element.
				//
                if ( elem.Rect.Right > unreversedRight )
                    unreversedRight = elem.Rect.Right;

				// An item that starts past the right edge ends the layout; it and all later items
				// are left out of the children.
				if ( elem.Rect.Left > insideBorders.Right )
				{
					// This element is off the option area.
					//
					break;
				}

                // Items are added only after the break check, so OptionElementFromIndex(i - 1) on
                // the next pass finds the item placed just before.
                this.ChildElements.Add(elem);
            }

            // Released right after the loop, before the text elements are changed below.
            if ( null != g )
                this.Owner.ReleaseCachedGraphics( g );

            // Set the HotkeyPrefix on the OptionSetOptionButton's TextUIElement
            // 
            bool showHotkeyPrefix = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
         
            // The option elements must build their own children first, because the text element
            // set below is only created then.
            this.VerifyChildElements( true );

		
			foreach (UIElement element in this.ChildElements)
			{
				OptionSetOptionButtonUIElement optionButton = element as OptionSetOptionButtonUIElement;

				if (null == optionButton)
					continue;

				// Assumes each option button has a text element after verifying; one without would
				// throw on the next lines.
				TextUIElementBase textElement = optionButton.GetDescendant(typeof(TextUIElementBase)) as TextUIElementBase;
				bool showKeyboardCues = this.Owner.ShowKeyboardCues( this.OwnerContext );
				if (showHotkeyPrefix)
				{
					// Hotkey prefixes are drawn as underlines only when keyboard cues are showing;
					// otherwise the prefix is hidden but still works.
					textElement.HotkeyPrefix = showKeyboardCues ? HotkeyPrefix.Show : HotkeyPrefix.Hide;
				}
				else
				{
					textElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				}

				// Wrapping is turned on only with column limits, matching the wrapped measuring in
				// GetPreferredSizeHelper.
				textElement.MultiLine = true;

				if ( 0 < maxColumnWidth || 0 < minColumnWidth )
					textElement.WrapText = true;
			}

		}
        finally 
        {
            // Always cleared, even on early return or an exception, so later layouts are not
            // blocked forever.
            this.isInPositionChildElements = false;
        }
        }

        /// <summary>
        /// Unknown alignment values fall back to Left and Middle, giving MiddleLeft, the same as
        /// the image element's default.
        /// </summary>
        private static ContentAlignment ResolveImageAlignment (AppearanceData appearance)
        {
            switch ( appearance.ImageHAlign )
            {
                default:
                case HAlign.Left:
                    switch ( appearance.ImageVAlign )
                    {
                        default:
                        case VAlign.Middle:
                            return System.Drawing.ContentAlignment.MiddleLeft;
                        case VAlign.Top:
                            return System.Drawing.ContentAlignment.TopLeft;
                        case VAlign.Bottom:
                            return System.Drawing.ContentAlignment.BottomLeft;
                    }
                    
                case HAlign.Center:
                    switch ( appearance.ImageVAlign )
                    {
                        default:
                        case VAlign.Middle:
                            return System.Drawing.ContentAlignment.MiddleCenter;
                        case VAlign.Top:
                            return System.Drawing.ContentAlignment.TopCenter;
                        case VAlign.Bottom:
                            return System.Drawing.ContentAlignment.BottomCenter;
                    }
                    
                case HAlign.Right:
                    switch ( appearance.ImageVAlign )
                    {
                        default:
                        case VAlign.Middle:
                            return System.Drawing.ContentAlignment.MiddleRight;
                        case VAlign.Top:
                            return System.Drawing.ContentAlignment.TopRight;
                        case VAlign.Bottom:
                            return System.Drawing.ContentAlignment.BottomRight;
                    }
            }
        }

    /// <summary>
    /// Gets a OptionSetOptionButtonUIElement by comparing the info against the element. If there is no match it returns a new OptionSetOptionButtonUIElement. 
    /// It will also remove the OptionSetOptionButtonUIElement from the old collection if found.
    /// </summary>
    /// <param name="oldElements">The old UIElements Collections of elements.</param>
    /// <param name="text">The text to match</param>
    /// <param name="image">The image to match</param>
    /// <param name="pressed">The pressed state to match</param>
    /// <param name="ValueListIndex">The ValueList index for this item</param>
    private OptionSetOptionButtonUIElement GetOptionSetOptionButtonUIElement( UIElementsCollection oldElements, string text, System.Drawing.Image image, bool pressed, int ValueListIndex)
    {
        // Reuse goes by list index alone; text, image and pressed state are set again whether or
        // not the element is new.
        OptionSetOptionButtonUIElement elem = null;

        if (oldElements!=null)
        {
            // try to find a matching element in the old collection
            //
            for (int i = 0; i < oldElements.Count; i++)
            {
                if ( oldElements[i] != null )
                {
                    elem = (OptionSetOptionButtonUIElement)oldElements[i];

                    // if we found a match remove it from the list and exit the loop
                    //

                    if ( elem != null &&
                        elem.ValueListIndex == ValueListIndex )
                    {
                        // The used slot is nulled so one old element cannot be handed out twice.
                        oldElements[i] = null;

                        // reset the values 
                        //
                        elem.Text = text;
                        // Setting the image again resets the image rect to the image's natural
                        // size before layout clamps it.
                        elem.InternalSetImage(image);
                        if (pressed)
                            elem.CheckState = CheckState.Checked;
                        else
                            elem.CheckState = CheckState.Unchecked;

                        return elem;
                    }
                }
            }
        }

        // New elements are parented to this element, and their list index stays fixed for later
        // reuse.
        elem = new OptionSetOptionButtonUIElement(this, ValueListIndex);

        elem.Text = text;
        elem.InternalSetImage(image);
        if (pressed)
            elem.CheckState = CheckState.Checked;
        else
            elem.CheckState = CheckState.Unchecked;

        return elem;
    }

    /// <summary>
    /// Returns null for children that are not option elements; an index out of range throws.
    /// </summary>
    private OptionSetOptionButtonUIElement OptionElementFromIndex( int index )
		{
			return this.ChildElements[index] as OptionSetOptionButtonUIElement;
		}

            

        #endregion PositionChildElements

        #region OnBeforeDraw

        /// <summary>
        /// Called before the element is drawn.
        /// </summary>
        protected override void OnBeforeDraw()
        {
            // The editor value is tracked in lastOwnerValue in PositionChildElements
            // and compared here so the child elements get repositioned when it changes.
            //
            if ( null != this.Owner && ! this.IsInEditMode )
            {
                // Outside edit mode, the owner's value is read on each draw so a changed value
                // leads to a new layout.
                object editorValue = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor,
                    this.Owner, this.OwnerContext );

                // Values are compared as references, so a boxed value type read fresh each time
                // never matches the saved one; each such draw marks the layout dirty.
                if ( editorValue != this.lastOwnerValue && ! this.isInPositionChildElements )
                {
                    // Always set the lastOwnerValue to current value so we
                    // don't end up in infinite recursion.
                    //
                    this.lastOwnerValue = editorValue;

                    // The layout is marked dirty here and then rebuilt when the base draw runs,
                    // within this same paint.
                    this.childElementsCollectionDirty = true;
                }
            }
            base.OnBeforeDraw();
        }
        #endregion OnBeforeDraw

        #region ClipSelf/ClipChildren
        /// <summary>
        /// Determines whether the element should clip itself so that
        /// it won't paint outside of its rect
        /// </summary>
        protected override bool ClipSelf
        {
            get { return true; }
        }

        /// <summary>
        /// Determines whether child elements will be clipped so that
        /// they won't paint outside of its rect
        /// </summary>
        protected override bool ClipChildren
        {
            get { return true; }
        }
        #endregion //ClipSelf/ClipChildren

        #endregion //Methods

		#region OptionSetEditor

		/// <summary>
		/// Null when the editor is not an OptionSetEditor; several callers above use it without
		/// checking.
		/// </summary>
		internal OptionSetEditor OptionSetEditor
		{
			get
			{
				return this.Editor as OptionSetEditor;
			}
		}

		#endregion //OptionSetEditor
    }
}
