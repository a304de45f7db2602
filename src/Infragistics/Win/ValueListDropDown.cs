namespace Infragistics.Win
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using Infragistics.Shared;
    using System.Collections;
    using System.Collections.Generic;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Win.LayeredForm;

    using System.Security.Permissions;

    /// <summary>
    /// Summary description for ValueListDropDown.
    /// </summary>
    [ToolboxItem(false)]
    internal class ValueListDropDown : UltraControlBase, Infragistics.Win.Touch.IGestureConsumer
    {
        #region Constants
        private const string BoldTagOpen = "<b>";
        private const string BoldTagClose = "</b>";
        #endregion //Constants

        #region Private Vars

        private ValueList								 valueList;
		private ValueListDropDownUIElement				 mainElement;
		private ValueListDropDownScrollManager			 scrollManager;
		private int										 selectedIndex = -1;
		private System.EventHandler						 dropDownManagerCloseUpEventHandler;
		private ValueListDropDownAppearanceManager		 appearanceManager;
		private int										 highlightItemIndex = -1;
		private ValueListItemUIElement					 lastMouseDownItemElement = null;
		private bool									 mouseHasEnteredControl = false;
		private List<ValueListItem>						 mruItems = null;
		private ValueListDropDownItemsCollection		 allItems;
		private bool									 isInOnCloseUp = false;
		private bool									 isDroppingDown = false;
		private System.Drawing.Color					 imageTransparentColor = System.Drawing.Color.Transparent;
		private System.Windows.Forms.Timer				 autoCloseUpTimer = null;
        private FilteredValueListDropDownItemsCollection filteredItems;
        private Rectangle                                lastEditRectLocation = Rectangle.Empty;
        private bool                                     lastMouseDownWasOnCheckBox = false;
        private Dictionary<ValueListItem, AutoSuggestFilterModeInfo> cachedTextSelections;
        private ToolStripOverflow                        toolStripOverflow;

        private ValueListDropDownUltraControl            valueListDropDownUltraControl;

        #endregion Private Vars
        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="valueList">ValueList used to construct a ValueListDropDown</param>
		public ValueListDropDown( ValueList valueList )
		{
			if ( valueList == null )
				throw new ArgumentNullException("valueList");

			this.valueList = valueList;

			this.valueList.ListChanged += new ValueListChangedEventHandler( this.ValueList_ListChanged );
			this.valueList.SubObjectPropChanged	+= new SubObjectPropChangeEventHandler( this.ValueList_SubObjectPropChanged );

		}

		#endregion // Constructor

		#region AppearanceManager

		internal ValueListDropDownAppearanceManager AppearanceManager
		{
			get 
			{
				// Lazily create an AppearanceManager.
				//
				if ( null == this.appearanceManager )
					this.appearanceManager = new ValueListDropDownAppearanceManager( this );

				return this.appearanceManager;
			}
		}

		#endregion // AppearanceManager

		#region ControlUIElement

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.mainElement )
					this.mainElement = new ValueListDropDownUIElement( this, this.ValueListDropDownUltraControl);

				return this.mainElement;
			}
		}
		#endregion // ControlUIElement

        #region ValueListDropDownUltraControl

        private ValueListDropDownUltraControl ValueListDropDownUltraControl
        {
            get
            {
                if (this.valueListDropDownUltraControl == null)
                {
                    // This is created once. An owner that changes later is not picked up.
                    IUltraControl ultraControl = this.ValueListOwner == null ? null : this.ValueListOwner.UltraControl;
                    this.valueListDropDownUltraControl = new ValueListDropDownUltraControl(this, ultraControl);
                }
                return this.valueListDropDownUltraControl;
            }
        }
        #endregion //ValueListDropDownUltraControl

        #region CurrentState
        public ValueListDropDownStates CurrentState
        {
            get
            {
                ValueListDropDownStates states = ValueListDropDownStates.None;

                int i = this.SelectedIndex;
                int j = this.ValueListItems.Count;

                if (i != -1)
                    states |= ValueListDropDownStates.HasSelectedItem;

                if (i == 0)
                    states |= ValueListDropDownStates.FirstItemIsSelected;

                // With no items and no selection, i and j - 1 are both -1, so an empty list
                // reports its last item as selected.
                if (i == j - 1)
                    states |= ValueListDropDownStates.LastItemIsSelected;

                if (this.IsDroppedDown)
                {
                    states |= ValueListDropDownStates.IsDroppedDown;

                    // Check boxes are reported only while dropped down and only with a visible
                    // style and a non-empty glyph size.
                    if (null != this.valueList &&
                        null != this.valueList.CheckBoxInfo &&
                        this.valueList.CheckBoxInfo.Style != CheckStyle.None &&
                        !this.valueList.CheckBoxInfo.Size.IsEmpty)
                    {
                        states |= ValueListDropDownStates.HasCheckBoxes;
                    }
                }

                return states;
            }
        }
        #endregion CurrentState

        #region CloseUpEventHandler
        private System.EventHandler DropDownManagerCloseUpEventHandler
        {
            get
            {
                if ( null == this.dropDownManagerCloseUpEventHandler )
                    this.dropDownManagerCloseUpEventHandler = new System.EventHandler( this.OnDropDownManagerCloseUp );

                return this.dropDownManagerCloseUpEventHandler;
            }
        }
        #endregion // CloseUpEventHandler

        #region Private Properties

        // Made HasMRUItems public.
        //
        /// <summary>
        /// Returns true if there's one or more items in the mru list.
        /// </summary>
        public bool HasMRUItems
        {
            get
            {
                return null != this.MRUItems && this.MRUItems.Count > 0;
            }
        }

        internal int HighlightItemIndex
		{
			get
			{
                return highlightItemIndex;
			}
			set
			{
				highlightItemIndex = value;

				// Fire off accessibility event so accessibility utility indicates that 
				// the selected value has changed.
				//
				// ----------------------------------------------------------------------
				int adjustedChildID = highlightItemIndex - this.ScrollManager.ScrollPosition;
				this.AccessibilityNotifyClients( AccessibleEvents.Focus, adjustedChildID );
				this.AccessibilityNotifyClients( AccessibleEvents.Selection, adjustedChildID );
				// ----------------------------------------------------------------------
			}
		}


		internal int InitialHighlightItemIndex
		{
			get
			{
				int value = this.SelectedIndex;
				// With no selection, or with no MRU rows, the item index and the list row are the
				// same.
				if ( value < 0 || !this.HasMRUItems )
					return value;

				// We need to check to see if the selected item is in the MRU Items list.
				//
				// --------------
				ValueListItem valueListItem = this.ValueListItems[ value ];
				List<ValueListItem> mruItemList = this.MRUItems;

				int listIndex = -1;
				// The selected item is visible among the MRU rows at the top, so that copy gets
				// the first highlight.
				if ( this.IsMRUItemVisible( valueListItem, 0, out listIndex ) )
					return listIndex;

				// --------------
				// In the case when the MRU list is displayed above the regular list, we should
				// adjust the value returned by InitialHighlightItemIndex to account for the mru
				// items displayed above.
				//
				return value + mruItemList.Count;
			}
		}

		#endregion Private Properties

		#region Public Properties

		#region IsDroppedDown

		public bool IsDroppedDown
		{
			get 
			{
				IValueListOwner valueListOwner = ValueListOwner; 
				Control parentControl = null != valueListOwner ? valueListOwner.Control : null;

				// JDN 11/01/04 AutoCloseup feature
                // Return false if the isInOnCloseUp flag is set becuase the current drop down
                // may already have been closed up. If IsDroppedDown is accessed after OnCloseup
                // is called and before EditorWithCombo.DropDown sets the isInOnCloseUp to false,
                // if this returns false due to isInOnCloseUp being true, DoCloseUp will bypass
                // it, so we won't have dupes of the calls to DropDownManager.CloseDropDown and
                // OnCloseup.
                //
                if (this.isInOnCloseUp)
                    return false;

                // 
                if (this != DropDownManager.GetCurrentDropDownControl(parentControl))
                    return false;

                if (null != parentControl)
                    return DropDownManager.IsDroppedDown(parentControl);

                return false;
			} 
		}

		#endregion // IsDroppedDown

		#region Items

		/// <summary>
		/// Returns the collection of items that will be displayed in the drop down including the MRU items.
		/// </summary>
		internal ValueListDropDownItemsCollection Items
		{
			get
			{
                // SSP 11/19/04 IDataErrorInfo Support
                // Added GetItems method.
                //
				bool isFiltered = false;
				return this.GetItems( out isFiltered );
			}
		}

        // Added GetItems method so we can get the isFiltered status in the same call
        // rather than accessing Items and later accessing FilteredItems.

        internal ValueListDropDownItemsCollection GetItems( out bool isFiltered )
        {
            FilteredValueListDropDownItemsCollection filteredItems = this.FilteredItems;
            isFiltered = filteredItems.IsFiltered;
            if ( isFiltered )
                return this.filteredItems;

            if ( this.allItems == null )
                this.allItems = new ValueListDropDownItemsCollection( this );

            return this.allItems;
        }
		#endregion // Items

		#region LastMouseDownItemElement

		internal ValueListItemUIElement LastMouseDownItemElement
		{
			get
			{
				return this.lastMouseDownItemElement;
			}
			set
			{
				this.lastMouseDownItemElement = value;
			}
		}

        #endregion // LastMouseDownItemElement

        #region LastMouseDownWasOnCheckBox
        internal bool LastMouseDownWasOnCheckBox
        {
            get
            {
                return this.lastMouseDownWasOnCheckBox;
            }
            set
            {
                this.lastMouseDownWasOnCheckBox = value;
            }
        }
        #endregion // LastMouseDownWasOnCheckBox

        #region MaxDropDownItems
        public int MaxDropDownItems
		{
			get
			{
				return this.valueList.MaxDropDownItems;
			}
		}

		#endregion // MaxDropDownItems

		#region MouseHasEnteredControl
		internal bool MouseHasEnteredControl
		{
			get
			{
				return this.mouseHasEnteredControl;
			}
		}
		#endregion // MouseHasEnteredControl

		#region MRUItems

		internal List<ValueListItem> MRUItems
		{
			get
			{
				if ( null == this.mruItems )
				{
					this.mruItems = new List<ValueListItem>( 0 );
				}

				IMRUListProvider mruListProvider = this.valueList.MRUListProvider;

				// if the count is 0 then recreate the MRU list
				if ( this.mruItems.Count == 0 )
				{
					if ( mruListProvider == null ||
						mruListProvider.SupportsMRUList == false ||
						mruListProvider.MaxItems == 0 )
					{
						return this.mruItems;
					}

					ArrayList mruList = mruListProvider.MRUList;

					for ( int i = 0; i < mruList.Count; i++ )
					{
						object dataValue = mruList[ i ];
						int itemIndex = -1;
						ValueListItem valueListItem = this.ValueListItems.GetItemFromDataValue( ref itemIndex, dataValue );

						// MRU data values that match no current item are dropped without a
						// message.
						if ( valueListItem != null )
						{
							this.mruItems.Add( valueListItem );
						}
					}
				}

				return this.mruItems;
			}
		}

		#endregion // MRUItems

		#region ScrollManager

		internal ValueListDropDownScrollManager ScrollManager
		{
			get
			{
				if ( null == this.scrollManager )
					this.scrollManager = new ValueListDropDownScrollManager( this );

				return this.scrollManager;
			}
		}

		#endregion // ScrollManager

		#region SelectedIndex

		public int SelectedIndex
		{
			get
			{
				this.VerifySelectedIndex( ref this.selectedIndex );

				return this.selectedIndex;
			}
			set
			{
				SetSelectedIndexHelper( value, true );
			}
		}

		private void SetSelectedIndexHelper( int value, bool bringIntoView )
		{
			if ( value != this.selectedIndex )
			{
				int itemCount = this.ValueListItems.Count;

				// Only -1 and indexes below the item count are accepted. Other negative values get
				// through this check, and VerifySelectedIndex leaves them unchanged.
				if ( value != -1 && value >= itemCount )
					throw new IndexOutOfRangeException();

				this.selectedIndex = value;

				// only scroll to the thumb position when selection occurs via code because bringing into view
				// is taken care of in processing key events
				if ( bringIntoView )
				{
					this.ScrollManager.SetScrollPosition( this.selectedIndex );
					this.Refresh( );
				}

				this.OnSelectedIndexChanged( );
			}
		}

		/// <summary>
		/// Initializes the selected index to the value specified. This sets the selectedIndex private variable directly
		/// hence no need for range checking.
		/// </summary>
		internal void InitializeSelectedIndex( int value )
		{
			// set the private variable directly because we know that the value specified will be in the list
			// since we are initializing
			this.selectedIndex = value;
		}
		#endregion // SelectedIndex

		#region SelectedItem

		public ValueListItem SelectedItem
		{
			get
			{
				int index = this.SelectedIndex;

				if ( -1 == index )
					return null;

				return this.ValueListItems[ index ];
			}
			set
			{
				int index = this.ValueListItems.IndexOf( value );

				if ( index >= 0 )
					this.SelectedIndex = index;
			}
		}

		#endregion // SelectedItem

		#region Text

		public override string Text
		{
			get
			{
				int index = this.SelectedIndex;

				if ( index < 0 )
					return string.Empty;

				return this.ValueListItems[ index ].DisplayString;
			}
			set
			{
				IValueList vl = this.ValueList;
				int i = this.SelectedIndex;

				// SSP 7/8/02
				// Fixed an off by one bug.
				// vl.GetValue returns null if the newly set item does not fall in the drop down
				// items (for that matter vl.GetValue only considers display mode of the drop down)
				// when it doesn't, we set the properties to the uninitialized values
				// For example if we have a masked value list with a prompt and the text "085" in the
				// edit region and if you press the down arrow key to cycle through the value, we
				// get a null from the value list otherwise we used to continue setting the value
				// to empty string. This is ok. Howver instead of relying on this returning
				// null, we should account for the behavior as well and set the properties
				// appropriately.
				//
				object o = vl.GetValue( value, ref i );

				// If vl.GetValue returned null, then - 1 the new index.
				// 
				if ( null == o )
				    i = -1;

				this.SelectedIndex = i;
			}
		}

		#endregion // Text

		#region UIElement

		public ValueListDropDownUIElement UIElement
		{
			get 
			{
				return this.ControlUIElement as ValueListDropDownUIElement;
			} 
		}

		#endregion // UIElement

		#region Value

		public object Value
		{
			get
			{
				int index = this.SelectedIndex;

				if ( index < 0 )
					return null;

				return this.ValueListItems[ index ].DataValue;
			}
			set
			{
				IValueList vl = this.ValueList;
				int i = this.SelectedIndex;

				// SSP 7/8/02
				// Fixed an off by one bug. See comment in the Text property.
				//
				string s = vl.GetText( value, ref i );

				// Null text means the value matches no item, so the selection is cleared.
				if ( s == null )
					i = -1;

				this.SelectedIndex = i;
			}
		}

		#endregion // Value

		#region ValueList

		public ValueList ValueList
		{
			get
			{
				return this.valueList;
			}
		}

		#endregion // ValueList

		#region ValueListItems

		public ValueListItemsCollection ValueListItems
		{
			get
			{
				return this.ValueList.ValueListItems;
			}
		}
		#endregion // ValueListItems

		#region ValueListOwner
		internal IValueListOwner ValueListOwner
		{
			get
			{
				return this.ValueList.Owner;
			}
		}
		#endregion // ValueListOwner

		#region ImageTransparentColor

		internal System.Drawing.Color ImageTransparentColor
		{
			get
			{
				return this.imageTransparentColor;
			}
		}

		#endregion // ImageTransparentColor

		#endregion // Public Properties

		#region Private Methods

		#region BringItemIntoView
		public void BringItemIntoView( int index, ValueListDropDownAction keyAction )
		{
			// if the item is already in view then no need to adjust the scroll position
			if ( this.IsItemInView( index ) )
				return;

			int newIndex = index;

			// the code below is for when down or page down are pressed to select items
			if ( keyAction == ValueListDropDownAction.SelectNextItem ||
				keyAction == ValueListDropDownAction.PageDown )
			{
				int visibleHeight = 0;
				int currIndex = newIndex;
				ValueListDropDownItemsCollection items = this.Items;
				ValueListItemMetrics itemMetrics = this.valueList.ItemMetrics;

				// take off the border width because the first item is always positioned right below the border
				System.Drawing.Rectangle itemArea = this.UIElement.RectInsideBorders;
				int itemAreaHeight = itemArea.Height;
				
				if ( ! this.UIElement.ControlRectangeIsScaledDown )
					itemAreaHeight = Utilities.GetZoomedValue( itemAreaHeight, this.ZoomFactor, true );

				//
				System.Drawing.Size itemAreaSize = ValueListItemMetrics.GetItemAreaSize( this );

				// This walks upward from the target row and adds up item heights until a page is
				// full, so that the target ends up as the bottom visible row.
				for ( newIndex = currIndex; newIndex >= 0; newIndex-- )
				{
					ValueListItem vlItem = items[ newIndex ];
					System.Drawing.Size tmpSize = itemMetrics.GetItemSize( vlItem, newIndex );

					//
					tmpSize.Height = Math.Min( tmpSize.Height, itemAreaSize.Height );

					visibleHeight += tmpSize.Height;

					if ( visibleHeight >= itemAreaHeight )
					{
						// Overshooting means the top row would be cut off. Starting one row lower
						// keeps the target fully visible. For example, rows of 20 in a 50 pixel
						// area fill up at 60, so the walk stops at the third row back and the
						// start moves one row down.
						if ( visibleHeight > itemAreaHeight )
							newIndex += 1;

						break;
					}
				}
			}

			this.ScrollManager.SetScrollPosition( newIndex );

			// need to refresh because newly visible items should be dirtied
			this.UIElement.DirtyChildElements( );
		}
		#endregion BringItemIntoView

		#region DoCloseUp
        // Added DoCloseUp overload that takes in closeDropDownManager parameter.
        //
        /// <summary>
        /// Provides functionaly of closing up the drop down. When you call this method, the drop down 
        /// will be closed up.
        /// </summary>
        public void DoCloseUp( )
        {
            this.DoCloseUp(false);
        }

        /// <summary>
        /// Provides functionaly of closing up the drop down. When you call this method, the drop down 
        /// will be closed up.
        /// </summary>
        /// <param name="closeDropDownManager">A value of true means close up the drop down in the drop down manager as well.</param>
        public void DoCloseUp( bool closeDropDownManager )
        {
			this.OnCloseUp( closeDropDownManager );
		}

		#endregion // DoCloseUp

		#region DoDropDown

		/// <summary>
		/// Provides functionality of dropping down the list.
		/// </summary>
		/// <returns>Returns true if the drop down is opened up</returns>
		public bool DoDropDown( Rectangle editRect, int index )
		{
            // We should also attach and detach in DoDropDown. Otherwise, the attached to overflow
            // may remain non-null if for some reason we never got a chance to detach from the
            // overflow because up to that moment DoDropDown was never called.
            //
			if ( null != this.toolStripOverflow )
				this.AttachToolStripOverflow( this.toolStripOverflow, false );

			Control ownerControl = null == this.ValueListOwner ? null : this.ValueListOwner.Control;
			if ( null != ownerControl )
			{
                // If the control is parented on a toolstripoverflow then attach to that to 
                // cancel closing of it if the user planted the control on the ToolStripOverflow
                // and the toolstrip is opened up.
                //
				ToolStripOverflow toolStripOverflow = Utilities.GetParent( ownerControl ) as ToolStripOverflow;
				if ( null != toolStripOverflow )
					this.AttachToolStripOverflow( toolStripOverflow, true );

                // 
                if ( ownerControl is UltraControlBase )
                {
                    this.ZoomFactor = ((UltraControlBase)ownerControl).ZoomFactor;

                    // The edit rect is zoomed before it is stored in lastEditRectLocation. Later
                    // repositioning from filters therefore reuses the zoomed size.
                    editRect.Width = Utilities.GetZoomedValue( editRect.Width, this.ZoomFactor, true );
                    editRect.Height = Utilities.GetZoomedValue( editRect.Height, this.ZoomFactor, true );
                }
			}

            this.lastEditRectLocation = editRect;

			return this.ShowHelper( editRect, index, true );
		}
        #endregion // DoDropDown

        #region AttachToolStripOverflow

        private void AttachToolStripOverflow( ToolStripOverflow overflow, bool attach )
        {
            // Ignore.
            //
            if ( null == overflow )
                return;
            
            // Keep a reference to the last overlfow that we attached to.
            //
            if ( attach )
                this.toolStripOverflow = overflow;

            // Only if the overlfow that we're supposed to be attached to 
            // has not already been detached.
            //
			if ( null != this.toolStripOverflow )
			{
				// The handler is always removed before it is added, so attaching twice never
				// leaves two subscriptions.
				this.toolStripOverflow.Closing -= new ToolStripDropDownClosingEventHandler( this.ToolStripOverflow_Closing );
				if ( attach )
					this.toolStripOverflow.Closing += new ToolStripDropDownClosingEventHandler( this.ToolStripOverflow_Closing );
			}

            // When detaching set the reference to null.
            //
            if ( ! attach )
                this.toolStripOverflow = null;
        }

        void ToolStripOverflow_Closing( object sender, ToolStripDropDownClosingEventArgs e )
        {
            if ( this.IsDisposed )
            {
                if ( null != this.toolStripOverflow )
                    this.AttachToolStripOverflow( this.toolStripOverflow, false );
                return;
            }

            // Detach from an overflow other than the one that is closing.
            //
            if ( null != this.toolStripOverflow && this.toolStripOverflow != sender )
            {
                this.AttachToolStripOverflow( this.toolStripOverflow, false );
                return;
            }
			
			if ( null != this.toolStripOverflow && sender == this.toolStripOverflow )
			{
				IValueListOwner valueListOwner = this.ValueListOwner;
				Control ownerControl = null != valueListOwner ? valueListOwner.Control : null;

				if ( null != ownerControl )
				{
					ToolStripOverflow overflow = Utilities.GetParent( ownerControl ) as ToolStripOverflow;

					// If the owner control is on the overflow that is closing, the close reason
					// is AppClicked and the owner control has focus, then keep the overflow open.
					//
					if ( ( null != ( overflow ) )
						&& ( overflow == this.toolStripOverflow )
						&& e.CloseReason == ToolStripDropDownCloseReason.AppClicked
						&& ownerControl.ContainsFocus
						)
					{
						e.Cancel = true;
					}
				}
			}
        }
        #endregion // AttachToolStripOverflow

        #region ShowHelper
        private bool ShowHelper( Rectangle editRect, int index, bool isDroppingDown )
		{
			// If this is already dropped down, a second DoDropDown does nothing and does not reset
			// the selection.
			if ( isDroppingDown && this.IsDroppedDown )
				return true;

			// JDN 11/01/04 AutoCloseup feature
			// If closing up the drop down manager, this function should return
			// immediately so as not to re-drop down the drop down.  This function
			// was being called again since the drop down manager was closed up
			// within the close up of this drop down.
			if (this.isInOnCloseUp)
			{
				// When not calling DoDropDown directly this function is used in
				// other parts of the code.  We dont want to just return.
				//
				this.DelayedDoDropDown(editRect, index);
				return true;
			}

			IValueListOwner owner = this.ValueListOwner;

			if ( null == owner )
				return false;

			// SSP 5/22/02
			// Added code so even when owner tells us the selected index,
			// it's sanity checked. Basically negative values are resetn to -1.
			//
			this.selectedIndex = index;
			this.VerifySelectedIndex( ref this.selectedIndex );

			// initialize the drop down state before dropping down
			if ( isDroppingDown )
				this.Initialize();


			Control control = owner.Control;
			Size dropDownSize = this.GetDropDownSize( editRect, true, true );
			Point  pt = this.GetDropDownLocation( editRect, dropDownSize );

            // Adjust dropDownSize based on the ZoomFactor as well becuase we can't use UltraControlBase.ControlPadding
            // here since the control is always scaled down. We can't do that because the drop down area is unbounded -
            // its height may exceed the bounds of the control which is not supported by a Control.
            //
            dropDownSize.Width = (int)Math.Round( dropDownSize.Width * this.ZoomFactor );
            dropDownSize.Height = (int)Math.Round( dropDownSize.Height * this.ZoomFactor );

            System.EventHandler closeUpHandlerDelegate = this.DropDownManagerCloseUpEventHandler;

			// SSP 7/17/02
			// Owner may no longer be a combo (for instance could also be a drop down).
			// Although we determine the corners for combos, leave the code for corners
			// to be none for non combos because I am not sure what should be the corners
			// in that case.
			//
			Corners corners = Corners.None;

			// Use rounded corners for the Office 2007 and later display styles.
			//
			if ( owner.DisplayStyle == EmbeddableElementDisplayStyle.Office2007 ||
				owner.DisplayStyle == EmbeddableElementDisplayStyle.ScenicRibbon ||
				owner.DisplayStyle == EmbeddableElementDisplayStyle.Office2010 ||
				owner.DisplayStyle == EmbeddableElementDisplayStyle.Office2013 )
			{
				corners = Corners.All;
			}

			// SSP 12/8/04
			// Added EatMouseMessageOnAutoCloseup functionality.
			// 
			bool isDroppedDown = false;
			if ( isDroppingDown )
			{
                try
                {
					this.isDroppingDown = true;

					DropDownManagerParameters dParams = new DropDownManagerParameters( 
						control, this, null, closeUpHandlerDelegate,
						editRect, dropDownSize, pt, false );

					dParams.RoundedCorners = corners;

					// We need to be able to determine the value list that the dropdown is currently attached to so
					// we can prevent form getting re-sized if the user resizes the dropdown.
					//
					dParams.DropDownResizeHandleOwner = this.ValueList;

					// Eat the mouse message on auto close-up only when the filtered drop down
					// of a combo isn't visible.
					// 
					EditorWithCombo swc = this.ValueList.Owner as EditorWithCombo;
					if ( null != swc )
						dParams.EatMouseMessageOnAutoCloseup = ! swc.AutoCompleteModeInfo.IsFilteredDropDownVisible;

					// pass on the parameters to the DropDownManager
					DropDownManager.DropDown( dParams );
				}
				finally
				{
					// The flag covers only the DropDownManager.DropDown call. Mouse enters raised
					// during it are ignored by OnMouseEnterElement.
					this.isDroppingDown = false;
				}

				isDroppedDown = DropDownManager.IsDroppedDown( control );
				
				// We are going to capture the control. This should prevent the drop down form
				// from closing up when the user clicks on a thrid party control on a differnt
				// ultra control.
				//
				if ( isDroppedDown && ! this.Capture && Control.MouseButtons == MouseButtons.Left )
					Utilities.SetControlCapture( this, true );
			}
			else
			{
				// When this is not a drop down, the list is open already and only its screen
				// bounds are recalculated, for example after a filter changes the item count.
				Rectangle dropDownScreenRect = new Rectangle( pt, dropDownSize );
				DropDownManager.ResetDropDownPositionAndSize( control, dropDownScreenRect, editRect );
			}

			// mark the scroll manager dirty if the control is shorter than the drop down
			if ( this.Height < dropDownSize.Height )
				this.ScrollManager.IsDirty = true;

			if ( isDroppingDown )
				this.CreateAutoCloseUpTimer( true );

			// SSP 12/9/04
			// Return true from the function when isDroppedDown isn't specified.
			// 
			return isDroppingDown ? isDroppedDown : true;
		}
		#endregion // ShowHelper

		#region DelayedDoDropDown
		private delegate bool DelayedDoDropDownHandler( Rectangle editRect
			, int index );
		private void DelayedDoDropDown( System.Drawing.Rectangle editRect, int index )
		{
			try
			{
				// set the flag to true because if the mouse is over the control and the drop down
				// manager closing occured because of a mouse down event in the combo's main element,
				// the mouse down event will be fired on re-dropping down of the combo resulting in
				// the value list closing up again. If the mouse has entered the control then the
				// mouse over event will be fired before the mouse down event onthe combo's main
				// element resulting in the mouse down event being eaten up which stops the value
				// list from closing up again
				this.mouseHasEnteredControl = true;

				DelayedDoDropDownHandler doDropDownHandlerDelegate = new DelayedDoDropDownHandler(this.DoDropDown);

				// BeginInvoke needs a window handle. Any exception, for example when there is no
				// handle, is swallowed and the delayed drop down is lost.
				this.BeginInvoke( doDropDownHandlerDelegate, new object[]{ editRect, index } );
			}
			catch{}
		}
		#endregion // DelayedDoDropDown

		#region GetDropDownLocation

		internal Point GetDropDownLocation( Rectangle editRect, Size dropdownSize )
		{
			DropDownListAlignment dropDownListAlignment = this.valueList.DropDownListAlignment;
			
			int		xStart = editRect.Left;

			// Since the control is always scaled down, we can't rely on the width to know how much width
			// the control occupies on the screen. Modify the editRect and dropdownSize by the ZoomFactor
			// and calculate in those values instead. The editRect and dropdownSize are of the unscaled
			// controls.
			//
			int editWidth = (int)Math.Round( editRect.Width * this.ZoomFactor );
			// Both widths are zoomed before the alignment math. For example, with Right alignment,
			// an edit width of 100 and a list width of 150 at zoom 1, xStart moves 50 pixels left.
			int dropdownWidth = (int)Math.Round( dropdownSize.Width * this.ZoomFactor );

			switch ( dropDownListAlignment )
			{
                case DropDownListAlignment.Left:
                    // we already set left above no need for resetting
                    break;

			    case DropDownListAlignment.Right:

                    // left + full width of edit - width of dropdown
                    xStart += editWidth - dropdownWidth;
				
                    break;

			    case DropDownListAlignment.Center:
			    {
				    int xAdjust = 0;
				    int direction = 0;
            
                    if (dropdownWidth > editWidth)
                    {
                        // Centering splits the extra width with integer division. For example, 150
                        // over 100 moves left by 25, and 151 over 100 also moves left by 25.
                        xAdjust = (dropdownWidth - editWidth)/2;
                        direction = -1;
                    }
                    else
					if (dropdownWidth < editWidth)
					{
						xAdjust = (editWidth - dropdownWidth)/2;
						direction = 1;
					}

				    xStart = editRect.Left + (xAdjust * direction);

				    break;
			    }
			}

			// The list starts right below the zoomed edit height.
			return new Point( xStart, editRect.Top + (int)Math.Round( editRect.Height * this.ZoomFactor ) );
		}

		#endregion // GetDropDownLocation
		
		#region GetDropDownHeight

		// Added constrainHeight parameter.
		//
		internal int GetDropDownHeight( int borderHeight, bool includeMruDividerHeight, bool constrainHeight = false )
		{
			ValueList valueList = this.ValueList;
			IValueListOwner valueListOwner = null != valueList ? valueList.Owner : null;
			if ( null != valueListOwner )
			{
				// The resizing code is supposed to take care of clearing cached metrics,
				// however since this code doesn't get executed in the background thread,
				// it never gets resized hence the problem. So check directly and clear
				// the cached metrics.
				//
				ValueListItemMetrics cachedItemMetrics = valueList.ItemMetrics;
				if ( cachedItemMetrics.HasDisplayStyleChanged( valueListOwner.DisplayStyle ) )
					cachedItemMetrics.ResetCachedItemHeightInfo( );
			}
			

			int itemHeight = this.GetItemHeight();
			
			// handle the maximum drop down items limit
			int maxItems = this.valueList.MaxDropDownItems;
			int numItems = this.Items.Count;

			// MaxDropDownItems caps the row count, and every row is counted at the single uniform
			// height. Variable height rows are therefore only estimated here.
			numItems = Math.Min( numItems, maxItems );

			int retValue = numItems * itemHeight;

			retValue += borderHeight; 
			
			if ( includeMruDividerHeight )
			{
				int mruDividerHeight = ValueListItemMetrics.GetMruDividerHeight( this );
				retValue += mruDividerHeight;
			}

			// 
			if ( constrainHeight && null != valueListOwner )
			{
				Control ownerControl = valueListOwner.Control;
				Rectangle scrRect = DropDownManager.GetDropDownScreenRect( ownerControl );

				// When constrained, the height never goes past the screen area that the
				// DropDownManager reports for the owner.
				retValue = Math.Min( scrRect.Height, retValue );
			}

			return retValue;
		}
		#endregion // GetDropDownHeight

		#region GetDropDownSize

		// Added an overload that takes in includeBorderWidth and includeBorderHeight flags.
		// 
		internal Size GetDropDownSize( Rectangle editRect, bool includeBorderWidth, bool includeBorderHeight )
		{
			int width = 0;
			int height = 0;
			Size borderSize = ValueListItemMetrics.GetBorderSize( this );
			int borderWidth = borderSize.Width;
			int borderHeight = borderSize.Height;

			// The height comes before the width, because a width worked out from the content needs
			// it to decide whether a vertical scroll bar adds width.
			height += this.GetDropDownHeight( includeBorderHeight ? borderHeight : 0, true, false );

			// handle the setting of the drop down items
			int dropDownListWidth = this.valueList.DropDownListWidth;
			// SSP 3/8/05 - NAS 5.2 Max Drop Down area width
			// Get the min width as well.
			//
			int dropDownListMinWidth = this.valueList.DropDownListMinWidth;

			// Added special case for when the Width is 0 in which case - the drop down width will be
			// the width of the edit region.
			//
			if ( dropDownListWidth > 0 )
			{
				width = dropDownListWidth;
			}
			else if ( 0 == dropDownListWidth )
			{
				width = editRect.Width;
			}
			else
			{
				// SSP 8/12/03 - Optimizations
				// Calculate the width based on the scrolling extent of the scroll manager.
				//
				Size extent = this.ScrollManager.ScrollExtent;

				width = extent.Width;

				if ( this.ScrollManager.NeedsVerticalScrollbar( height ) )
				{
					ScrollBarLook scrollBarLook = this.ScrollManager.HasVScrollBarInfo ? this.ScrollManager.VScrollBarInfo.GetScrollBarLookIfAllocated( ) : null;
					int scrollBarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved( this, scrollBarLook, this.ComponentRole );

					width += scrollBarWidth;
				}

				width = Math.Max( editRect.Width, width );
			}
	
			// handle the minimum drop down width
			// SSP 3/8/05 - NAS 5.2 Max Drop Down area width
			// Get the min width as well.
			//
			if ( dropDownListMinWidth > 0 )
				width = Math.Max( width, dropDownListMinWidth );

			// Added an overload that takes in includeBorderWidth and includeBorderHeight flags.
			// 
			if ( includeBorderWidth )
				width += borderWidth;
   
			return new Size( width, height );
		}

		#endregion // GetDropDownSize

		#region GetItemHeight

		internal int GetItemHeight()
		{
			// Check whether the height can be fetched from the Metrics first. 
			// Only when OwnerDrawFixed, then store a font-based height
			//
			bool hasFixedItemHeight;

			if ( this.valueList.DrawMode == DrawMode.OwnerDrawVariable )
			{
				hasFixedItemHeight = false;
				int height = 0;

				this.valueList.ItemMetrics.GetItemHeightInfo( out hasFixedItemHeight, out height );

				// Only an owner draw variable list with a fixed height reported by the metrics
				// returns early. All other lists measure the font.
				if( hasFixedItemHeight )
					return height;
			}

			// SSP 6/18/02
			// This doesn't always give an accurate font height, dependong on the 
			// font associated with the value list. For example, if the font is
			// Wingings, this doesn't return the proper height. However if you
			// measure string "Wj", the height returned appears to be correct.
			// 
			// ------------------------------------------------------------------
			int itemHeight = this.Font.Height;
			
			Graphics graphics = null;

			try
			{
				graphics = this.CreateGraphics( );
				// "Wj" has both a tall capital and a descender, which gives a fuller line height
				// than Font.Height for some fonts. If measuring fails, the code falls back to
				// Font.Height.
				itemHeight = System.Drawing.Size.Ceiling( 
                    DrawUtility.MeasureString( graphics, "Wj", this.Font, 
                    DrawUtility.GetGdiDrawStringFlags( this.valueList.Owner ) ) ).Height;
			}
			catch ( Exception )
			{
			}
			finally
			{
				if ( null != graphics )
					graphics.Dispose( );
			}
			// ------------------------------------------------------------------

			// SSP 8/12/03
			// If the Touch overlay is enabled, then we want to increase the height based on the touch element size.
			//
			Control ownerControl = null != this.valueList.Owner ? this.valueList.Owner.Control : null;
			bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled( ownerControl );
			if ( touchMetricsEnabled )
			{
				Size touchSize = Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize( ownerControl, Infragistics.Win.Touch.TouchElementSizes.InfrequentUse );

				itemHeight = Math.Max( itemHeight, touchSize.Height );
			}

			int valueListHeight = this.valueList.ItemHeight;
			
			// An explicit positive ItemHeight on the value list takes precedence, even over the
			// touch minimum worked out above.
			if ( valueListHeight <= 0 )
				return itemHeight;
			else return valueListHeight;
		}

		#endregion // GetItemHeight

		#region Initialize
		private void Initialize()
		{
			// Clear the mruItems and recalculate then when the drop down is dropped down.
			// This fixes the problem with mru items not getting updated properly in the
			// drop down list.
			// 
			if ( null != this.mruItems )
				this.mruItems.Clear( );

			this.lastMouseDownItemElement = null;

			// initialize the selected values, but use the initial values from
			// the MRU list if the selected item appears in the list
			this.highlightItemIndex = this.InitialHighlightItemIndex;
			// make sure that the scroll position is initialized to show the current highlighted item
			// also mark it dirty in order for it to reconcile
			this.ScrollManager.SetScrollPosition( highlightItemIndex );
			this.mouseHasEnteredControl = false;
            // 
            this.lastMouseDownWasOnCheckBox = false;

			// mark it as dirty when the drop down manager is shown
			// because new item height and the sizes may be different
			this.ScrollManager.IsDirty = true;

			IValueListOwner valueListOwner = this.ValueListOwner;
			if ( null != valueListOwner )
			{
				// SSP 7/20/01
				// Passed in the parent dropdown window
				//
				this.Parent = valueListOwner.Control;
			
				// set the font for the ddl
				// JAS 2005 v2 Border Merging
				//
				AppearanceData appearanceData = new AppearanceData();
				AppearancePropFlags propData = AppearancePropFlags.FontData;
				valueListOwner.ResolveValueListAppearance( ref appearanceData, propData );
			
				// Set the font to be based on the control's font first. This
				// will allow for a font set on the control to be used as a
				// starting point for the SetFont override to base the font on
				this.SetFont( ref appearanceData );

				// Add ScrollBarLook and viewStyle to IValueListEx
				this.ScrollManager.ScrollBarLook = valueListOwner.ScrollBarLook;
				this.ScrollManager.ViewStyle = valueListOwner.ScrollBarViewStyle;

                // SSP 5/29/07 - NAS 7.2 Transparent Image Buttons
                // Get the ImageTransparentColor off the editor element being edited rather
                // than from the editor itself.
                // 
                EmbeddableEditorBase embeddableEditorBase = valueListOwner as EmbeddableEditorBase;
                if ( null != embeddableEditorBase )
                {
                    EmbeddableUIElementBase elementBeingEdited = embeddableEditorBase.ElementBeingEdited;
                    EmbeddableEditorOwnerBase owner = null != elementBeingEdited ? elementBeingEdited.Owner : null;
                    object ownerContext = null != elementBeingEdited ? elementBeingEdited.OwnerContext : null;

                    // Without an element being edited or an owner, the transparent color from the
                    // previous drop down is kept.
                    this.imageTransparentColor = null != owner ? owner.GetImageTransparentColor( ownerContext ) : this.imageTransparentColor;
                }
			}
		}

		#endregion // Initialize

		#region InternalOnMouseWheel
		internal void InternalOnMouseWheel( MouseEventArgs args )
		{
			this.OnMouseWheel( args );
		}
		#endregion // InternalOnMouseWheel

		#region IsItemInView
		public bool IsItemInView( int index )
		{
			int scrollPosition					= this.ScrollManager.ScrollPosition;
			// The loop starts at the scroll position, so any row above it is out of view.
			if ( index < scrollPosition )
				return false;

			int visibleHeight					= 0;
			ValueListDropDownItemsCollection items = this.Items;
			int itemCount						= items.Count;
			ValueListItemMetrics itemMetrics	= this.valueList.ItemMetrics;

			// take off the border width because the first item is always positioned right below the border
			System.Drawing.Rectangle itemArea			= this.UIElement.RectInsideBorders;
			int itemAreaHeight							= itemArea.Height;
			
			if ( ! this.UIElement.ControlRectangeIsScaledDown )
				itemAreaHeight = Utilities.GetZoomedValue( itemAreaHeight, this.ZoomFactor, true );

			for ( int i = scrollPosition; i < itemCount; i++ )
			{
				ValueListItem vlItem = items[ i ];
				System.Drawing.Size tmpSize = itemMetrics.GetItemSize( vlItem, i );

				visibleHeight += tmpSize.Height;

				// The row that fills or overflows the area returns false before its index is
				// checked, so a row that is only partly visible counts as out of view.
				if ( visibleHeight >= itemAreaHeight )
					return false;

				if ( i == index )
					return true;
			}

			return false;
		}

		#endregion // IsItemInView

		#region IsMRUItemVisible

		// We need to check to see if the selected item is in the MRU Items list.
		//
		

		internal bool IsMRUItemVisible( ValueListItem valueListItem, int startIndex,
			out int listIndex )
		{
			listIndex = -1;

			if ( null == valueListItem || !this.HasMRUItems )
				return false;

			List<ValueListItem> mruItemList = this.MRUItems;
			int mruItemCount				= mruItemList.Count;

			// Rows in the drop down list start with the MRU items. Only positions below the MRU
			// count can hold an MRU row.
			if ( startIndex >= mruItemCount )
				return false;

			// see if the item is in the MRU list
			int itemIndex = mruItemList.IndexOf( valueListItem );
			if ( itemIndex < 0 )
				return false;

			// now see if the item is in view
			ValueListDropDownItemsCollection items = this.Items;
			ValueListItemMetrics itemMetrics	   = this.valueList.ItemMetrics;

			// take off the border width because the first item is always positioned right below the border
			System.Drawing.Rectangle itemArea      = this.UIElement.RectInsideBorders;
			System.Drawing.Size itemAreaSize       = itemArea.Size;
			int visibleHeight                      = 0;

			// we should determine if the drop down list items are visible
			for ( int i = startIndex; i < mruItemCount; i++ )
			{
				ValueListItem vlItem = items[ i ];

				// found the item, so lets say that the drop down list item is visible and set the index
				if ( object.ReferenceEquals( vlItem, valueListItem ) )
				{
					listIndex = i;
					return true;
				}

				System.Drawing.Size tmpSize = itemMetrics.GetItemSize( vlItem );

				visibleHeight += tmpSize.Height;

				// Rows are measured from startIndex, so visibility assumes the list is scrolled to
				// startIndex. Here the area height is not zoomed, unlike in IsItemInView.
				if ( visibleHeight > itemAreaSize.Height )
				{
					return false;
				}
			}
			return false;
		}


		#endregion // IsMRUItemVisible

		#region OnCloseUp
        // Added DoCloseUp overload that takes in closeDropDownManager parameter.
        // Added OnCloseUp overload that takes in closeDropDownManager parameter.
        //
        protected virtual void OnCloseUp( bool closeDropDownManager )
		{
			// It's possible for OnCloseUp to get called while we're not dropped down and we may
			// have got attached to overflow during the last drop down. Detach from the overflow.
			// 
			if ( null != this.toolStripOverflow )
				this.AttachToolStripOverflow( this.toolStripOverflow, false );

			// The overflow detach above runs before this re-entrancy check, so even a nested or
			// repeated call leaves the drop down detached from any ToolStripOverflow.
			if ( this.isInOnCloseUp )
				return;

			try
			{
				// While this flag is set, IsDroppedDown returns false and ShowHelper defers any
				// drop down through BeginInvoke, so owner callbacks made during close-up cannot
				// re-open the list in the middle of closing it.
				this.isInOnCloseUp = true;

                // Close the drop  down if closeDropDownManager is true.
                //
				IValueListOwner valueListOwner = this.ValueListOwner;

				if ( null != valueListOwner )
				{
                    if ( closeDropDownManager )
						DropDownManager.CloseDropDown( valueListOwner.Control );

					// The owner may drop the list down again inside its OnCloseUp. When that
					// happens the method returns early and leaves mouse capture and the drag
					// scroll timer alone, but the finally block still kills the auto close-up
					// timer.
					valueListOwner.OnCloseUp();

					// since the user could have dropped down the list in the the valueListOwner.OnCLoseUp event,
					// check for droppeddown flag here
					if ( this.IsDroppedDown )
						return;
				}

                // SSP 4/11/03 - Optimizations
                // Instead of calling TerminateCapture which will call Release for each element with capture,
                // fire off the seprate call to release the mouse capture.
                //
                if ( this.Capture )
                    this.UIElement.TerminateCapture( );

				Utilities.SetControlCapture( this, false );
				this.ScrollManager.KillDragScrollTimer( false );
			}
			finally
			{
				// Kill the timer that we use for auto closeup that handles the case when
				// the drop down closes up without this control receiving WM_MOUSEDOWN message
				// such as when the user clicks on a differnt UltraCombo or uses the app
				// menu.
				//
				this.CreateAutoCloseUpTimer( false );

				// This is cleared last, after the timer has been killed, so IsDroppedDown keeps
				// returning false for the whole close-up sequence.
				this.isInOnCloseUp = false;
			}
		}


		#endregion // OnCloseUp

		#region OnDropDownManagerCloseUp

		private void OnDropDownManagerCloseUp( object sender, System.EventArgs e )
		{
			// Pass in closeDropDownManager parameter as false. 
			//
			this.OnCloseUp( false );
		}

		#endregion // OnDropDownManagerCloseUp

        #region EditorTextChangedHelper
        internal void EditorTextChangedHelper( int index )
		{
		}

		#endregion // EditorTextChangedHelper

		#region OnMouseEnterElement
		protected override void OnMouseEnterElement( UIElementEventArgs e )
		{
			// check for this flag because when the drop down manager closes on the mouse down on the parent 
			// control, the mouse enters this control, and this flag ensures that it's only set when
			// mouse down occurs in the drop down list, so that the toggle in the parent control can work
			// using a mouse down event on itself.
			//
			if ( !this.isDroppingDown )
				this.mouseHasEnteredControl = true;

			base.OnMouseEnterElement( e );
		}
		#endregion // OnMouseEnterElement

		#region OnMouseDown

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown( e );

			Rectangle r;

			// Guard against the UIElement being null.
			UIElement uiElem = this.UIElement;
			if ( uiElem == null )
				r = new System.Drawing.Rectangle( 0, 0, this.Size.Width, this.Size.Height );
			else
				r = Utilities.GetRectangleForZoomFactor( uiElem.Rect, this.ZoomFactor, false );

			// A press outside the drop down's zoomed bounds closes the list through the value
			// list. Inside the bounds it does nothing here.
			if ( ! r.Contains( e.Location ) )
			{
				// It is valid to have a null value for the valuelist, especially in the case where
				// the drop down manager's on down event handler called on the form. We just need to 
				// guard against the NRE here.
				IValueList itemlist = this.valueList;
				if ( itemlist != null )
					itemlist.CloseUp();
			}
		}

		#endregion // OnMouseDown

		#region OnMouseMove

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove( e );

			// JJD 4/8/02
			// Added moused down check to make sure that this is a drag
			// NOTE: We also need to check to see if the mouse had previously
			// entered the control
			if ( this.mouseHasEnteredControl &&
				e.Button == MouseButtons.Left )
			{
				// AS - 10/16/01
				// Check to make sure the mouse capture is not a scrollbar
				// which means we're dragging the scrollbar thumb
				if ( null != this.mainElement )
				{
					UIElement elementWithCapture = this.mainElement.ElementWithMouseCapture;
					
					// While a scroll bar part holds capture, the thumb is being dragged, so drag
					// scrolling by the list itself is stopped.
					if ( null != elementWithCapture && 
						null != elementWithCapture.GetAncestor( typeof( ScrollBarUIElement ) ) )
					{
						this.ScrollManager.KillDragScrollTimer( false );
						return;
					}
				}
				Point mousePt           = new Point( e.X, e.Y );
				Rectangle itemArea		= Utilities.GetRectangleForZoomFactor( this.UIElement.Rect, this.ZoomFactor, false );

				// check to see if the mouse cursor is out of the item bounds vertically
				if ( mousePt.Y < 0 || mousePt.Y > itemArea.Bottom )
				{
					// JJD 4/8/02
					// Test once ore the relative y min and max
					//
					int direction	= mousePt.Y < 0 ? -1: 1;
					int offset		= mousePt.Y < 0 ? Math.Abs( mousePt.Y ): mousePt.Y - itemArea.Bottom;

					this.ScrollManager.OnDragScrollPositionChanged( offset, direction );
				}
				else
					this.ScrollManager.OnDragScrollPositionChanged( 0, 0 );
			}
			else
				this.ScrollManager.KillDragScrollTimer( false );
		}


		#endregion // OnMouseMove

		#region OnMouseUp

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Capture is read before base.OnMouseUp releases it. After that, the check on the
			// thumb could no longer see who had it.
			UIElement elementWithCapture = null;
			
			ControlUIElementBase controlUIElement = this.ControlUIElement;

			if ( controlUIElement != null )
				elementWithCapture = controlUIElement.ElementWithMouseCapture;

			bool mouseEnteredBefore = this.mouseHasEnteredControl;

			// JJD 9/14/01
			// Call base class so it can release the mouse capture
			base.OnMouseUp( e );

			// If the scrollbar thumb has capture, then the scrollbar thumb was clicked on and
			// hence we should not terminate the drop down
			//
			if ( elementWithCapture is ScrollThumbUIElement )
				return;

			// The release picks or closes only when the mouse entered the list before it. Mono hands a release that
			// was queued before the list took the capture (the press on the owner let go at once) to the list, at the
			// coordinates of the window it was pressed in.
			if ( !mouseEnteredBefore )
				return;

			if ( e.Button == MouseButtons.Left )
			{
				// A left click closes the list only if the mouse entered the list after it was
				// dropped down and this control still holds capture. A release that ends a press
				// started on the owner therefore leaves the list open.
				bool clickClosesDropDown = this.mouseHasEnteredControl && this.Capture;

                // RS ValueList Style
                // Make the mouse up work like Office.NET style value list.
                //
                CheckBoxInfo checkBoxInfo = this.valueList.CheckBoxInfo;
                if ( null != checkBoxInfo )
                {
                    // When the whole item toggles the check, or the press began on the check box,
                    // the click only changes the check state and the list stays open.
                    if ( ItemCheckArea.Item == checkBoxInfo.ItemCheckArea ||
                        ( ItemCheckArea.CheckBox == checkBoxInfo.ItemCheckArea && this.LastMouseDownWasOnCheckBox ) )
                        clickClosesDropDown = false;
                }
				
				Point mousePoint = new Point( e.X, e.Y );
                
				// Regardless of whether the user held the mouse down and then moved it to 
                // select an item in the drop list or just clicked on an item to select it, 
                // we need to select that item.
				//
				ValueListItem currentValueListItem = this.SelectedItem;

				ValueListItem selectedValueListItem = null;

				// Fall back to the item the mouse went down on if there's no item under the mouse.
				//
				ValueListItemUIElement mouseDownedOnItemElem = this.LastMouseDownItemElement;
				ValueListItem itemUnderMouse = this.ValueListItemFromPoint( mousePoint );

				// This falls back to the item under the mouse down so that a release just outside
				// the items still selects the item that was pressed.
				if ( null != itemUnderMouse )
					selectedValueListItem = itemUnderMouse;
				else if ( null != mouseDownedOnItemElem )
					selectedValueListItem = mouseDownedOnItemElem.ValueListItem;

				if ( null != selectedValueListItem && !object.ReferenceEquals( selectedValueListItem, currentValueListItem ) )
					this.SelectItemByMouse( selectedValueListItem );

				if ( clickClosesDropDown )
					this.OnCloseUp( true );
			}
		}

		#endregion // OnMouseUp

		#region OnMouseWheel

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			// Call the base class's version of the method
			base.OnMouseWheel( e );

			// Handle the HandledMouseEventArgs instace because mouse wheel is fired via the
			// filtering event instead of the regular messaging pump if the app is using
			// mouse wheel filtering.
			// 
			HandledMouseEventArgs handledMouseEventArgs = e as HandledMouseEventArgs;
			if ( null != handledMouseEventArgs )
			{
				// Wheel events may also arrive through a message filter. An event that is already
				// handled is skipped, so a single notch never scrolls twice.
				if ( handledMouseEventArgs.Handled )
					return;

				handledMouseEventArgs.Handled = true;
			}

			// The two values below are going to be multiplied by the number of notches to 
			// get the mouse wheel's effect.
			
			// Get the amount of lines to scroll on each notch, also get the direction toward
			// which we'll scroll
			//
			int scrollDirection		= ( e.Delta > 0 ) ? -1 : 1;
			// We should not scroll 0 lines as we're checking if it is greater than 0 
			int scrollMultiple		= scrollDirection * Math.Max( 1, SystemInformation.MouseWheelScrollLines );
			
			this.ScrollManager.DoDragScroll( scrollMultiple );
		}

		#endregion // OnMouseWheel

		#region OnSelectedIndexChanged

		protected virtual void OnSelectedIndexChanged()
		{
			this.valueList.ProcessSelectedIndexChanged( this.selectedIndex, false, false );
		}

		#endregion // OnSelectedIndexChanged

		#region OnSelectionChangeCommitted

		// Factored out the SelectionChangeCommitted code from the ProcessSelectedIndexChanged to its
		// own method.
		// 
		protected virtual void OnSelectionChangeCommitted()
		{
			this.valueList.ProcessSelectionChangeCommitted();
		}

		#endregion // OnSelectionChangeCommitted

		#region OnResize
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );

			this.ScrollManager.IsDirty = true;
			this.ScrollManager.RecalculateMetrics( );
		}
		#endregion // OnResize

		#region PerformAction
		public bool PerformAction(ValueListDropDownAction actionCode)
		{
			return this.PerformAction( actionCode, false, false );
		}

        // Added an overload that takes in shift and control flags.
        //    
		public bool PerformAction(ValueListDropDownAction actionCode, bool shift, bool control)
		{
			int index								= this.HighlightItemIndex;
			int maxItems							= this.MaxDropDownItems;
			int scrollPosition						= this.ScrollManager.ScrollPosition;
			// This is the last valid index, not the count. It becomes -1 when the list is empty,
			// and the clamp below then pulls any move to 0.
			int itemCount							= Items.Count - 1;
			bool retValue							= false;

			switch ( actionCode )
			{
				case ValueListDropDownAction.SelectFirstItem:
				case ValueListDropDownAction.SelectLastItem:
				case ValueListDropDownAction.SelectNextItem:
				case ValueListDropDownAction.SelectPreviousItem:
				case ValueListDropDownAction.PageUp:
				case ValueListDropDownAction.PageDown:
				{
					int tmpHighlightItemIndex = index;

					switch ( actionCode )
					{
						case ValueListDropDownAction.SelectFirstItem:
						case ValueListDropDownAction.SelectLastItem:
								bool isFirst = actionCode == ValueListDropDownAction.SelectFirstItem;
                    
								tmpHighlightItemIndex = isFirst ? 0 : itemCount;
							
							break;
						case ValueListDropDownAction.SelectNextItem:
							tmpHighlightItemIndex++;
							break;
						case ValueListDropDownAction.SelectPreviousItem:
							tmpHighlightItemIndex--;
							break;
						case ValueListDropDownAction.PageUp:
							// A page moves by MaxDropDownItems rows, whatever the real item
							// heights are. For example, with the highlight at 3 and
							// MaxDropDownItems 8, PageUp goes to -5, which the clamp turns into 0.
							tmpHighlightItemIndex -= maxItems;
							break;
						case ValueListDropDownAction.PageDown:
							tmpHighlightItemIndex += maxItems;
							break;
					}

					// only if the high light item index has changed, update the key selection
					if ( tmpHighlightItemIndex != index )
					{
						tmpHighlightItemIndex = Math.Min( tmpHighlightItemIndex, itemCount );
						tmpHighlightItemIndex = Math.Max( tmpHighlightItemIndex, 0 );

						this.HighlightItemIndex = tmpHighlightItemIndex;
						// The field is passed rather than tmpHighlightItemIndex, so any change
						// made by the HighlightItemIndex setter is what gets selected.
						this.SelectItemByKeyboard( this.highlightItemIndex, actionCode );
						retValue = true;
					}
					break;
				}

				case ValueListDropDownAction.CommitSelection:
				
					// Factored out the SelectionChangeCommitted code from the ProcessSelectedIndexChanged to its
					// own method.
					// 
					this.OnSelectionChangeCommitted();

					retValue = true;
					break;
                
				case ValueListDropDownAction.CloseDropDown:
					this.OnCloseUp( true );
					retValue = true;
					break;
			}

			// if we enter any of the above cases make sure that the drop down gets repainted once the action is taken care of
			if ( retValue == true )
				this.UIElement.DirtyChildElements( );

			return retValue;
		}

		#endregion // PerformAction

		#region SelectItemByKeyboard
		internal void SelectItemByKeyboard( int index, ValueListDropDownAction keyAction )
		{
			this.SelectItemByKeyboard( index, keyAction, false );
		}

		internal void SelectItemByKeyboard( int index, ValueListDropDownAction keyAction, bool setHighlightItemIndex )
		{
			ValueListDropDownItemsCollection items = this.Items;

			if ( index < 0 || index >= items.Count )
				return;

			ValueListItem valueListItem = items[ index ];

			// see if the valuelistitem is the the collection of valueListitems of the control 
			// that owns the drop down list as opposed to the mru items or other drop down items
			int itemIndex = this.ValueListItems.IndexOf( valueListItem );
			
			if ( itemIndex >= 0 )
			{
				// AS 12/3/03
				// There are times when we select without wanting to change
				// the highlight item index - for example if the up/down
				// selection flag is set in the combo. This is so they can
				// do the keyboard select like Office but maintain focus
				// in the editor.
				//
				if ( setHighlightItemIndex )
					this.HighlightItemIndex = index;

				// set the value list item first
				this.SetSelectedIndexHelper( itemIndex, false );
						
				// make sure the item is in view
				this.BringItemIntoView( index, keyAction );
			}
		}
			
		/// <summary>
		/// Select the item by the keyboard
		/// </summary>
		internal void SelectItemByKeyboard( int actualIndex, int mruListIndex, int mruItemCount )
		{
			// The MRU rows sit above the regular items. For example, actual index 2 with 3 MRU
			// items is list row 5.
			int index = actualIndex + mruItemCount;
			
			ValueListDropDownItemsCollection items = this.Items;

			// if the index is out of bounds then return
			if ( index < 0 || index >= items.Count )
				return;
			
			ValueListItem valueListItem = items[ index ];

			if ( actualIndex >=0 )
			{
				// note the drop down list item (not the value list item) index in the variable listIndex,
				// so that appropriate increment or decrement properties are set depending on the current
				// range (somewhere between the MRU items or not)
				this.HighlightItemIndex = ( mruListIndex < 0 ) ? index : mruListIndex;

				// finally set the value list item
				this.SetSelectedIndexHelper( actualIndex, false );

				// make sure the item is in view
				// figure out whether the item should be brought into view from the top or from the bottom;
				// default is from the bottom
				this.BringItemIntoView( this.highlightItemIndex, ValueListDropDownAction.SelectNextItem );

				// since this can be called in the context of a user clicking on a list item, force a repaint
				// since the selection needs to be immediately painted on screen
				this.UIElement.DirtyChildElements( );
			}
		}
		
		#endregion // SelectItemByKeyboard
	
		#region SelectItemByMouse
		
		internal void SelectItemByMouse( ValueListItem valueListItem )
		{
			int index = this.ValueListItems.IndexOf( valueListItem );
			
			if ( index >= 0 )
			{
				// RS ValueList Style
				// Make the mouse up work like Office.NET style value list.
				//
				ItemCheckArea itemCheckArea = null != this.valueList.CheckBoxInfo ? this.valueList.CheckBoxInfo.ItemCheckArea : ItemCheckArea.CheckBox;
				bool mouseDownOnCheckBox = this.LastMouseDownWasOnCheckBox;
				bool commitChanges = true;
				switch ( itemCheckArea )
				{
					case ItemCheckArea.CheckBox:
						if ( mouseDownOnCheckBox )
							commitChanges = false;
						break;
					case ItemCheckArea.Item:
						commitChanges = false;
						break;
				}

				// SetSelectedIndexHelper fires the ValueList.OnSelectedIndexChanges
				this.SetSelectedIndexHelper( index, false );
			
				// OnSelectionChangeCommitted fires the ValueList.OnSelectionChangeCommitted
				if ( commitChanges )
				{
					// 
					EditorWithCombo ewc = this.ValueListOwner as EditorWithCombo;
					if ( null != ewc )
						ewc.LastSelectionChangeCommittedTrigger = SelectionChangeCommittedTrigger.MouseClick;

					// Factored out the SelectionChangeCommitted code from the ProcessSelectedIndexChanged to its
					// own method.
					// 
					this.OnSelectionChangeCommitted();
				}
			}
		}
		#endregion // SelectItemByMouse

		#region ValueListItemFromPoint

		public ValueListItem ValueListItemFromPoint( int X, int Y )
		{
			return this.ValueListItemFromPoint( new System.Drawing.Point( X, Y ) );
		}


		public ValueListItem ValueListItemFromPoint( System.Drawing.Point point )
		{
			// JJD 10/18/01
            // Return null if the drop down box isn't actually dropped down. Since
            // the drop down manager's mousehook will hit test on this control
            // even if it is no loner visible
            if (!this.IsDroppedDown)
                return null;

			ValueListDropDownUIElement mainElement = this.UIElement;
			UIElement element								= mainElement.ElementFromPoint( point );

			while ( element != null )
			{
                
				if ( element is ValueListItemUIElement )
				{
					ValueListItemUIElement vlItemElement	= ( ValueListItemUIElement )element;
					return vlItemElement.ValueListItem;
				}

				element										= element.Parent;
			}

			return null;
		}

		#endregion // ValueListItemFromPoint

		#region VerifySelectedIndex
		private void VerifySelectedIndex( ref int selectedIndex )
		{
			// if it is -1, then there's nothing to sanity check
			// and if the index exceeds the count to greater
			// then outside the boundary
			if ( selectedIndex >= 0 )
			{
				ValueListItemsCollection items = this.ValueListItems;

				if ( selectedIndex >= items.Count )
					selectedIndex = -1;
			}
		}

		#endregion // VerifySelectedIndex

		#endregion Private Methods

		#region SetFont

		// Added logic to base the font off the owner control's font
		// if the ApperanceData doesn't include fontdata.
		//
		internal void SetFont( ref AppearanceData appData )
		{
			// figure out the font that should be used for the drop down

			IValueListOwner owner = this.ValueListOwner;
			if ( null != owner && null != owner.Control )
			{
				this.Font = owner.Control.Font;

			
				if ( appData.HasFontData )
				{
                    System.Drawing.Font font = appData.CreateFont( this.Font );
                    if ( null != font )
					    this.Font = font;
				}
			}
		}


		#endregion // SetFont

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Do cleanup.
				if ( null != this.scrollManager )
					this.scrollManager.Dispose();

                // Kill the auto close-up timer as well.
                //
                
                this.CreateAutoCloseUpTimer( false );

				// Only ListChanged is unhooked here. The SubObjectPropChanged handler stays on the
				// value list after dispose.
				this.valueList.ListChanged -= new ValueListChangedEventHandler( this.ValueList_ListChanged );

                // Detach from the ToolStripOverflow if not detached already. This is to prevent leaks.
                // 
                if ( null != this.toolStripOverflow )
                    this.AttachToolStripOverflow( this.toolStripOverflow, false );
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region AutoCloseup timer

		private void CreateAutoCloseUpTimer( bool create )
		{
			if ( create )
			{
				// create the timer
				if ( null == this.autoCloseUpTimer )
				{
					this.autoCloseUpTimer = Utilities.CreateTimer();
					// The timer polls every 100 ms. It catches cases where focus leaves without
					// this control getting a mouse down, such as a click on another combo or on
					// the app menu.
					this.autoCloseUpTimer.Interval = 100;
					this.autoCloseUpTimer.Tick += new System.EventHandler( this.OnAutoCloseUpTimerTick );
					this.autoCloseUpTimer.Enabled = true;
				}
			}
			else
			{
				if ( null != this.autoCloseUpTimer )
				{
					// The handler is removed before Dispose, so a tick that is already queued
					// cannot reach OnAutoCloseUpTimerTick for a timer that has been discarded.
					this.autoCloseUpTimer.Tick -= new System.EventHandler( this.OnAutoCloseUpTimerTick );
					this.autoCloseUpTimer.Dispose();
					this.autoCloseUpTimer = null;
				}
			}
		}

		private void OnAutoCloseUpTimerTick( object sender, System.EventArgs e )
		{
			IValueListOwner valueListOwner			= this.ValueListOwner;
			Control ownerControl					= null != valueListOwner ? valueListOwner.Control : null;
			LayeredWindowForm layeredWndForm		= ownerControl as LayeredWindowForm;
			bool cannotActivateForm					= null != layeredWndForm ? ! layeredWndForm.CanActivate : false;

			// 
			Control ctl = Utilities.GetParent( ownerControl );
			bool isOverflow = ctl is ToolStripOverflow && this.toolStripOverflow == ctl;

			// SSP 1/11/05
			// Added IsControlOnActiveDropDownForm check because there are circumstances where
			// we get into the drop down of the combo in the package form and from the drop down
			// of the combo on the package form, we get into the drop down of the other combo.
			// Also, added the same check here since there my be mdi child windows involved
			// which we still got to make sure we don't close the drop down.
			//
			if ( null != ownerControl && ! Utilities.IsControlOnActiveForm( ownerControl ) 
				&& !IsControlOnActiveDropDownForm( ownerControl ) 
				&& ! IsControlParentedInMdiContainer( ownerControl )
				// Also check to make sure the control is not planted on the overflow menu if one
				// is opened up.
				// 
                && !isOverflow
				// Do not close-up dropdown, if the control is on a layered window and the layered 
				// window cannot be activated. Otherwise, it will close the dropdown, which will
				// leave a timer behind.
				// 
				&& ! cannotActivateForm
				)
			{
				// JDN 11/05/04 AutoCloseup feature
				this.DoCloseUp( true );
			}
		}
		#endregion AutoCloseup timer

		#region IsControlOnActiveDropDownForm

		private static bool IsControlOnActiveDropDownForm( System.Windows.Forms.Control control )
		{
			// Make sure the app has UIPermission. Otherwise SecurityException is
			// thrown.
			//
			try 
			{
				// Reading Form.ActiveForm can need the AllWindows UI permission. If the assert or
				// the walk throws, the result is false.
				UIPermission UIPerm = new UIPermission(UIPermissionWindow.AllWindows); 
				UIPerm.Assert();

				if ( control != null )
				{
					Form activeForm = Form.ActiveForm;
					if ( null == activeForm )
						return false;

					// If the control is contained within a drop down form, then
					// obtain the dropDownForm's parentForm and compare that to the
					// active form.
					//
					Control obj = control.Parent;
					while ( null != obj )
					{
						// If obj is a DropDownFormBase instance, then it's a drop down form.
						//
						if ( obj is DropDownManager.DropDownFormBase )
						{
							// If the drop down is the active form, then the passed in 
							// control is on the active drop down form
							//
							if ( obj == activeForm )
								return true;

							Form owner = ((Form)obj).Owner;
							while ( null != owner )
							{
								if ( activeForm == owner )
									return true;

								// An MDI child on the owner chain counts only if it is its
								// parent's active child. The walk then moves on to the MDI parent.
								if ( owner.IsMdiChild )
								{
									Form mdiParent = owner.MdiParent;
									if ( null == mdiParent || ! object.ReferenceEquals( mdiParent.ActiveMdiChild, owner ) )
										return false;

									owner = mdiParent;
								}
								else if ( owner.TopLevel )
									owner = owner.Owner;
								else
									owner = owner.ParentForm;
							}

							// Only the nearest DropDownFormBase ancestor is checked. The loop
							// stops there.
							break;
						}

						obj = obj.Parent;
					}
				}
			}
			catch ( Exception ) { }

			
			return false;
		}

		#endregion // IsControlOnActiveDropDownForm

		#region IsControlParentedInMdiContainer

		// SSP 5/29/07
		// I've renamed it to IsControlParentedInMdiContainer instead of IsControlParentedInModalForm
		// because that's what it does. Original comments follow.
		// Made the modal form check recursive by checking the parent forms recursively.
		// 
		private static bool IsControlParentedInMdiContainer( Control control )
		{
			Form form = Utilities.FindForm( control );

			// If the form is an Mdi child then return false.
			//
			if ( null == form || form.IsMdiChild )
				return false;

			// Check the parents of the form recursively to see if any of those is
			// an Mdi parent.
			//
			Control parent = Utilities.GetParent( form );

			// We know that the form does not have an mdi parent because we checked for that
			// above. So return false right away if there are no parents.
			//
			if ( null == parent )
				return false;

			// Do recursive parent check for the Form.IsMdiContainer.
			//
			Control lastClosestParent;
			do
			{
				lastClosestParent = Utilities.GetParent( parent );
				if ( null == lastClosestParent )
					break;

				// still has more parents. keep going up the chain.
				parent = lastClosestParent;            
			} while ( ! ( lastClosestParent is Form ) || ! ( (Form) lastClosestParent ).IsMdiContainer );

			// If we got out of the above loop while parent points to an mdi container then
			// the form is parented in an mdi container.
			//
			if ( null != parent && parent is Form && ( (Form)parent ).IsMdiContainer )
				return true;

			return false;
		}
		#endregion // IsControlParentedInMdiContainer

		#region ValueList_ListChanged

		private void ValueList_ListChanged( object sender, ValueListChangedEventArgs e )
		{
			// Unfiltered item lists are read live from the value list. Only the filtered snapshot
			// must be rebuilt when the list changes.
			if ( this.FilteredItems.IsFiltered )
				this.RefreshFilter( );
		}

		#endregion // ValueList_ListChanged

		#region GetCheckBoxInfo

		internal static CheckBoxInfo GetCheckBoxInfo( ValueList valueList, EmbeddableEditorOwnerBase owner, object ownerContext, Control owningControl )
		{
			// Without a value list, owner or owning control there is no CheckBoxInfo, and callers
			// treat that as no check boxes.
			if ( null == valueList || null == owner || null == owningControl )
				return null;

            // 
            IUltraControlElement uiEle = owningControl as IUltraControlElement;
            ControlUIElementBase controlMainUIElement = null != uiEle ? uiEle.MainUIElement : null;

			System.Drawing.Size size = UIElementDrawParams.GetGlyphSize( GlyphType.CheckBox, owner, ownerContext, controlMainUIElement );

			// SSP 8/5/05
			// Pass the item check area along to the CheckBoxInfo.
			// 
			EditorCheckedListSettings checkedListSettings = owner.GetCheckedListSettings( ownerContext );
			// Owners with no checked list settings fall back to ItemCheckArea.CheckBox.
			ItemCheckArea itemCheckArea = null != checkedListSettings ? checkedListSettings.ItemCheckArea : ItemCheckArea.CheckBox;

			return new CheckBoxInfo( size, valueList, itemCheckArea );
		}

		internal class CheckBoxInfo
		{
			internal System.Drawing.Size Size = System.Drawing.Size.Empty;
			internal System.Drawing.ContentAlignment Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			internal CheckStyle Style;

			// SSP 8/5/05
			// Pass the item check area along to the CheckBoxInfo.
			// 
			internal ItemCheckArea ItemCheckArea;

			internal CheckBoxInfo( System.Drawing.Size size, ValueList valueList, ItemCheckArea itemCheckArea )
			{
				this.Size = size;
				this.Style = valueList.CheckBoxStyle;
				this.Alignment = valueList.CheckBoxAlignment;
				this.ItemCheckArea = itemCheckArea;
			}

			private Margins padding = null;

			public Margins Padding
			{
				get
				{
					if ( null == padding )
					{
						padding = new Margins( 1, 1, 1, 1, false );

						// The 2 pixel gap goes on the side of the box that faces the text. Other
						// alignments keep 1 pixel on every side.
						switch ( this.Alignment )
						{
							case System.Drawing.ContentAlignment.MiddleRight:
							case System.Drawing.ContentAlignment.TopRight:
							case System.Drawing.ContentAlignment.BottomRight:
								padding.Left = 2;
								break;
							case System.Drawing.ContentAlignment.BottomLeft:
							case System.Drawing.ContentAlignment.MiddleLeft:
							case System.Drawing.ContentAlignment.TopLeft:
							case System.Drawing.ContentAlignment.MiddleCenter:
								padding.Right = 2;
								break;
						}
					}
					return padding;
				}
			}
		}
		#endregion // GetCheckBoxInfo

		#region OnKeyDown

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// check for the return and other valuelist appropriate keys that need to go to the textbox for processing

			// SSP 12/8/04
			// Let the combo editor handle the key first.
			// 
			EditorWithCombo ewc = this.ValueListOwner as EditorWithCombo;
			// The combo editor sees keys first, so the list only handles keys the editor leaves
			// unhandled.
			if ( null != ewc )
				ewc.InternalOnEmbeddableTextBoxListenerKeyDown( e );

			if ( ! e.Handled )
				base.OnKeyDown (e);
		}
		#endregion // OnKeyDown

		#region IsInputKey

		protected override bool IsInputKey(Keys keyData)
		{
			// Added the pageup and page down keys because we now let the value list handle them
			// regardless of who is editing.
			//
			// ---------------------------------------------------------------------------------
			//
			EditorWithCombo swc = this.ValueListOwner as EditorWithCombo;
			// A key counts as input here if the combo editor says so. Otherwise the base rule
			// applies.
			bool retValue = ( null != swc && swc.IsInputKey(keyData) );

			if (retValue == false)
			{
				return base.IsInputKey (keyData);
			}
			// ---------------------------------------------------------------------------------
			return retValue;
		}
		#endregion // IsInputKey

		#region ValueList_SubObjectPropChanged

		private void ValueList_SubObjectPropChanged( PropChangeInfo propChange )
		{
			// SSP 1/20/05 - NAS 5.1 Filter Row
			// Dirty the drop down UIElement so it causes the App6 checkbox to get re-rendered.
			//
			if ( this.IsDroppedDown )
				this.UIElement.DirtyChildElements( true );
		}

		#endregion // ValueList_SubObjectPropChanged

		#region FormatTextForSelection

		internal string FormatTextForSelection( ValueListItemUIElement valueListItemUIElement, string itemFilter )
		{
			ValueListItem valueListItem = null != valueListItemUIElement ? valueListItemUIElement.ValueListItem : null;
			if ( null == valueListItem )
				return string.Empty;

			// Get the display string form the item.
			//
			string retVal = valueListItem.DisplayString;
			if ( string.IsNullOrEmpty( retVal ) )
				return string.Empty;

			// Highlight the matched text if there's a cached selection for the item.
			//
			AutoSuggestFilterModeInfo autoSuggestFilterModeInfo = null;
            if (this.CachedTextSelections.TryGetValue(valueListItem, out autoSuggestFilterModeInfo))
            {
                // When the display text holds markup, the escaped form is used, so the highlight
                // span sits on escaped text and the offsets refer to that form.
                if (autoSuggestFilterModeInfo.DisplayTextHasXml)
                    retVal = autoSuggestFilterModeInfo.DisplayTextEsc;

                // Get the indexes of where the highlight starts and ends.
                //
                int selectionStart = autoSuggestFilterModeInfo.SelectionStart;
                int selectionLength = autoSuggestFilterModeInfo.SelectionLength;
                
                // Sanity check.
                if (selectionStart + selectionLength > retVal.Length)
                    return retVal;

                // Construct the formatted string and return it if there is a selection.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(retVal.Length + 7);
                if (selectionStart > 0)
                    sb.Append(retVal.Substring(0, selectionStart));

                // The highlight style depends on whether this row is the highlighted one, so the
                // match can stay readable on the selection colors.
                bool drawAsSelected = this.HighlightItemIndex == valueListItemUIElement.ListIndex;
                StyleInfo resolvedHighlightStyleInfo = this.GetResolvedAutoSuggestHighlightStyleInfo(drawAsSelected);
                string styleInfoString = resolvedHighlightStyleInfo.ToString();

                // An empty resolved style leaves out the span, so the matched text appears
                // unstyled but in place.
                if (!string.IsNullOrEmpty(styleInfoString))
                    sb.AppendFormat("<span style=\"{0}\">", resolvedHighlightStyleInfo.ToString());

                sb.Append(retVal.Substring(selectionStart, selectionLength));
                
                if (!string.IsNullOrEmpty(styleInfoString))
                    sb.AppendFormat("</span>");


                if (selectionStart + selectionLength < retVal.Length)
                    sb.Append(retVal.Substring(selectionStart + selectionLength));

                string tmp = sb.ToString();
                
                return tmp;
            }

			return retVal;
		}

        private StyleInfo GetResolvedAutoSuggestHighlightStyleInfo(bool drawAsSelected)
        {
            AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor 
                | AppearancePropFlags.FontName | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic
                | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
            AppearanceData resolvedAppearanceData = ValueList.GetResolvedAutoSuggestHighlightAppearance(this.valueList, drawAsSelected, ref flags);

            StyleInfo styleInfo = new StyleInfo();
            // A flag still set after resolving means that property did not resolve and is left out
            // of the style. Cleared flags are copied. FontSize is requested but never copied.
            if ((flags & AppearancePropFlags.BackColor) == 0)
                styleInfo.Appearance.BackColor = resolvedAppearanceData.BackColor;

            if ((flags & AppearancePropFlags.ForeColor) == 0)
                styleInfo.Appearance.ForeColor = resolvedAppearanceData.ForeColor;

            if ((flags & AppearancePropFlags.FontBold) == 0)
                styleInfo.Appearance.FontData.Bold = resolvedAppearanceData.FontData.Bold;

            if ((flags & AppearancePropFlags.FontItalic) == 0)
                styleInfo.Appearance.FontData.Italic = resolvedAppearanceData.FontData.Italic;

            if ((flags & AppearancePropFlags.FontUnderline) == 0)
                styleInfo.Appearance.FontData.Underline = resolvedAppearanceData.FontData.Underline;

            if ((flags & AppearancePropFlags.FontStrikeout) == 0)
                styleInfo.Appearance.FontData.Strikeout = resolvedAppearanceData.FontData.Strikeout;

            if ((flags & AppearancePropFlags.FontName) == 0)
                styleInfo.Appearance.FontData.Name = resolvedAppearanceData.FontData.Name;

            return styleInfo;
        }
        #endregion // FormatTextForSelection

        #region CreateAccessibilityInstance

        protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
        {
			return new ValueListDropDownControlAccessibleObject( this );
        }

        #region ValueListDropDownControlAccessibleObject

        protected class ValueListDropDownControlAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
        {
            public ValueListDropDownControlAccessibleObject( ValueListDropDown valueListDropDown )
                : base( valueListDropDown )
            {
            }

            private ValueListDropDown ValueListDropDown
            {
                get
                {
                    return this.Owner as ValueListDropDown;
                }
            }

            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.List;
                }
            }

            public override System.Windows.Forms.AccessibleObject GetChild( int index )
            {
                ValueListItemUIElement[] valueListItemUIElements = this.GetValueListItemUIElements();
                if ( valueListItemUIElements == null )
                    return null;

                if ( index >= 0 && index < valueListItemUIElements.Length )
                {
                    AccessibleObject accessibleObject = valueListItemUIElements[ index ].AccessibilityInstance;
                    return accessibleObject;
                }

                return null;
            }

            public override int GetChildCount()
            {
                ValueListItemUIElement[] valueListItemUIElements = this.GetValueListItemUIElements();
                if ( valueListItemUIElements == null )
                    return 0;

                return valueListItemUIElements.Length;
            }

            private ValueListItemUIElement[] GetValueListItemUIElements()
            {
                ValueListDropDown valueListDropDown = this.ValueListDropDown;

                ValueListDropDownUIElement valueListDropDownUIElement = valueListDropDown.UIElement;
                if ( valueListDropDownUIElement == null )
                    return null;

                // Accessibility children are only the item elements that exist now, which are the
                // rows in view. Child indexes are relative to the first visible row.
                ValueListItemContainerUIElement valueListItemContainerUIElement =
                    valueListDropDownUIElement.GetDescendant( typeof( ValueListItemContainerUIElement ) ) as ValueListItemContainerUIElement;
                if ( valueListItemContainerUIElement == null )
                    return null;

                ArrayList valueListItemUIElementList = new ArrayList();
                foreach ( UIElement uiElement in valueListItemContainerUIElement.ChildElements )
                {
                    if ( uiElement is ValueListItemUIElement )
                        valueListItemUIElementList.Add( uiElement );
                }

                ValueListItemUIElement[] valueListItemUIElements =
                    valueListItemUIElementList.ToArray( typeof( ValueListItemUIElement ) ) as ValueListItemUIElement[];

                return valueListItemUIElements;
            }
        }

        #endregion // ValueListDropDownControlAccessibleObject

        #endregion CreateAccessibilityInstance

        #region InternalNotifyAccessibleClients

        internal void InternalNotifyAccessibleClients( AccessibleEvents accessibleEvents, int index )
		{
			this.AccessibilityNotifyClients( accessibleEvents, index );
		}

		#endregion // InternalNotifyAccessibleClients

		#region FilterList

		internal int ApplyFilter( string text, AutoSuggestFilterMode filterMode, bool apply )
		{
			int selectionStart = this.FilteredItems.Reset( text, filterMode );
			this.OnFilterApplied( apply );

			// If we are not even applying, then return -1 right away.
			//
			if ( ! apply )
				return -1;

			return selectionStart;
		}

		internal void RefreshFilter( )
		{
			this.FilteredItems.Reset( );
			this.OnFilterApplied( true );
		}

		#endregion // FilterList

		#region OnFilterApplied

		private void OnFilterApplied( bool apply )
		{
			// Office 2007 app like auto suggest style of filtering setter of the IsFiltered
			// property doesn't have effect on the drop down list. We need to adjust the height
			// of the drop down list, which we do in the ShowHelper. Remember that bit of
			// implementation may change at any time.
			//
			if ( apply && this.IsDroppedDown )
				this.ShowHelper( this.lastEditRectLocation, -1, false );

			// Make sure the items get redrawn.
			//
			this.UIElement.DirtyChildElements( true );
		}

		#endregion // OnFilterApplied

		#region FilteredItems

		internal FilteredValueListDropDownItemsCollection FilteredItems
		{
			get
			{
				if ( null == this.filteredItems )
					this.filteredItems = new FilteredValueListDropDownItemsCollection( this );

				return this.filteredItems;
			}
		}

		#endregion // FilteredItems

		#region HasFilteredItemsCollectionBeenCreated

		internal bool HasFilteredItemsCollectionBeenCreated
		{
			get
			{
				return null != this.filteredItems;
			}
		}

		#endregion // HasFilteredItemsCollectionBeenCreated

        #region CachedTextSelections

        internal Dictionary<ValueListItem, AutoSuggestFilterModeInfo> CachedTextSelections
        {
            get
            {
                if (null == this.cachedTextSelections)
                    this.cachedTextSelections = new Dictionary<ValueListItem, AutoSuggestFilterModeInfo>();

                return this.cachedTextSelections;
            }
        }
        #endregion // CachedTextSelections

        #region ShouldItemsUseFormattedTextElement

        internal bool ShouldItemsUseFormattedTextElement(out string itemFilter)
        {
            itemFilter = string.Empty;
            if (null == this.filteredItems)
                return false;

            AutoSuggestFilterMode autoSuggestFilterMode = this.filteredItems.FilterMode;
            if (!this.ValueList.ShouldFormatFilteredItems(autoSuggestFilterMode))
                return false;

            itemFilter = this.filteredItems.ItemFilter;
            // Formatted text is used only when the filter mode allows it and there is filter text
            // to match.
            return !string.IsNullOrEmpty(itemFilter);
        }
		#endregion // ShouldItemsUseFormattedTextElement

		#region Touch support

		#region Private/Internal Methods
        #region GetGestureInfo

        Infragistics.Win.Touch.GestureInfo Infragistics.Win.Touch.IGestureConsumer.GetGestureInfo(Point clientPos)
        {
            Infragistics.Win.Touch.GestureInfo retVal = null;

            // If we find a ValueListItemContainerUIElement we can create some pan info, otherwise 
            // we'll disable panning completely within this control (e.g. clicked in the MRU dividers)
            // by passing a null panning info.
            //
            UIElement element = this.UIElement == null ? null : this.UIElement.ElementFromPoint(clientPos);
            Infragistics.Win.Touch.GestureModes modes = Infragistics.Win.Touch.GestureModes.All;
            UIElement scrollingContainer = null;
            while (element != null)
            {
                // If we find a scroller then disable selection and capture the scrollingelement
                if (element is ScrollBarUIElement)
                {
                    // A touch on the scroll bar turns off all gestures, so dragging the thumb
                    // never selects or pans.
                    modes = Infragistics.Win.Touch.GestureModes.None;    // Use of the scrollbar shouldn't cause selection
                    break;
                }

                if (element is ValueListItemContainerUIElement)
                {
                    scrollingContainer = (ValueListItemContainerUIElement)element;
                    break;
                }

                element = element.Parent;
            }

            // Retrieve the veritical scrollbar infos
            ScrollBarInfo vertScrollBarInfo = this.ScrollManager.HasVScrollBarInfo ? this.ScrollManager.VScrollBarInfo : null;
            // A vertical scroll bar that is disabled is treated as missing, so panning has no bar
            // to drive.
            if (vertScrollBarInfo != null && !vertScrollBarInfo.EnabledResolved)
                vertScrollBarInfo = null;

            // Create the panning info
            retVal = new Infragistics.Win.Touch.GestureInfo(null, vertScrollBarInfo, modes, scrollingContainer);

            return retVal;
        }
        #endregion //GetGestureInfo

        #region ConvertItemsToScrollUnits
        int Infragistics.Win.Touch.IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
        {
            // Scroll units are rows, so a count of items is already in scroll units.
            return items;
        }
        #endregion //ConvertItemsToScrollUnits

        #region ConvertPixelsToScrollUnits
        int Infragistics.Win.Touch.IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
        {
            if (containerElement == null)
                return pixels;

            int averageItemHeight = 1;
            ValueListItemMetrics itemMetrics = this.ValueList == null ? null : this.ValueList.ItemMetrics;
            if (itemMetrics != null)
            {
                // The item size with a null item stands in for an average row. The height is at
                // least 1, so the division never divides by zero. For example, 90 pixels over rows
                // of 18 is 5 scroll units.
                Size itemSize = itemMetrics.GetItemSize(null);
                averageItemHeight = Math.Max(itemSize.Height, 1);
            }

            return pixels / averageItemHeight;
        }
        #endregion //ConvertPixelsToScrollUnits

        #region StartDragSelection
        bool Infragistics.Win.Touch.IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType)
        {
            initialSelection = null;
            selectableItemType = null;
            return false;
        }
        #endregion //StartDragSelection

        #region GesturesEnabled

        bool Infragistics.Win.Touch.IGestureConsumer.GesturesEnabled
        {
            get
            {
                if (!this.Enabled)
                    return false;

                ValueListDropDownUltraControl valueListForPanning = this.ValueListDropDownUltraControl;
                Infragistics.Win.Touch.IGestureConsumer parentConsumer = valueListForPanning.OwnerUltraControl as Infragistics.Win.Touch.IGestureConsumer;
                // Gestures are enabled only when the owning Ultra control is a gesture consumer
                // with gestures on. Without one they are off.
                if (parentConsumer != null)
                    return parentConsumer.GesturesEnabled;

                return false;
            }
        }
        #endregion // GesturesEnabled

        #region SupportsPressAndHold
        bool Infragistics.Win.Touch.IGestureConsumer.SupportsPressAndHold(Point clientPos)
        {
            return false;
        }
        #endregion //SupportsPressAndHold

        #region GetSupportedPanningActions
        Infragistics.Win.Touch.SupportedPanningActions Infragistics.Win.Touch.IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
        {
            Infragistics.Win.Touch.SupportedPanningActions retVal = Infragistics.Win.Touch.SupportedPanningActions.None;

            // If there is no element (which can happen when the cursor is hovering over a divider),
            // then we return no panning actions
            if (containerElement == null)
                return retVal;

            // Vertical scrolling is the only thing we support, assuming vert scrollbar is enabled
            ScrollBarInfo vertScrollBarInfo = this.ScrollManager.HasVScrollBarInfo ? this.ScrollManager.VScrollBarInfo : null;
            if (vertScrollBarInfo != null && vertScrollBarInfo.EnabledResolved)
                retVal |= Infragistics.Win.Touch.SupportedPanningActions.VerticalScrolling;

            return retVal;                
        }
        #endregion //GetSupportedPanningActions

        #region PerformDefaultAction
        bool Infragistics.Win.Touch.IGestureConsumer.PerformDefaultAction(Infragistics.Win.Touch.GestureEventArgs eventArgs)
        {
            return false;
        }
        #endregion //PerformDefaultAction        

        #region StartGesture
        void Infragistics.Win.Touch.IGestureConsumer.StartGesture(Infragistics.Win.Touch.Gesture gesture)
        {
        }
        #endregion //StartGesture 

        #region RaiseEvent

        void Infragistics.Win.Touch.IGestureConsumer.RaiseEvent(Infragistics.Win.Touch.GestureEventIds eventId, System.EventArgs eventArgs)
        {
            // Gesture events are raised on the owning Ultra control, because the drop down is not
            // the control the application handles.
            UltraControlBase parentOfDropDown = this.ValueListDropDownUltraControl.OwnerUltraControl as UltraControlBase;
            if (parentOfDropDown != null)
                UltraControlBase.RaiseGestureEvent(parentOfDropDown, eventId, eventArgs);
        }
        #endregion //RaiseEvent
        #endregion // Private/Internal Methods
        #endregion // Touch support

        #region CreateUIAutomationProvider

        // MD 9/19/07 - Automation/AccessibilityObject changes
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment
            CreateUIAutomationProvider( object context )
        {
            if ( context == this )
            {
                // Only a request for this control itself gets the drop down's own provider. Other
                // contexts go to the base.
                ValueListDropDownUIAProviderStub providerStub = new ValueListDropDownUIAProviderStub( this );
                return providerStub.Provider;
            }

            return base.CreateUIAutomationProvider( context );
        }

		#endregion CreateUIAutomationProvider
    }
}
