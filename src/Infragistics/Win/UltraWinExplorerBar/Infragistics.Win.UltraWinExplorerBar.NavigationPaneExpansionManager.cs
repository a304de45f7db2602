/*
 * Lets an explorer bar's navigation pane collapse to a narrow strip and expand back to a
 * remembered width. While collapsed, it shows the selected group's content in a drop-down flyout.
 * The constructor hooks the bar's events. ExpandNavigationPane raises cancelable changing events,
 * then sets the state and width, places a control-container group's control, and raises the
 * completed events. OnExplorerBarSizeChanged takes over user resizing: it expands or collapses
 * when a threshold is crossed and records lastControlWidth, which serves as both the expanded
 * width and the flyout width. ShowNavigationPaneFlyout drops the flyout container down through
 * DropDownManager. Explicit close calls and the drop-down's own close-up callback both end in
 * OnNavigationPaneFlyoutClosed. Reentrancy flags guard each of these paths, and Dispose unhooks
 * the events and releases the flyout container and shadow.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinExplorerBar
{

	/// <summary>
	/// Holds the remembered expanded width, an optional collapsed-width override, and flags that
	/// let expansion, resize handling and flyout closing be entered from inside one another without
	/// repeating their work.
	/// </summary>
	internal class NavigationPaneExpansionManager
	{
		#region Private Members
		
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explorerBar;
		/// <summary>
		/// Width restored when expanding; updated by user resizing while expanded, by flyout
		/// resizing, and by a threshold-crossing expand, and copied into the flyout width after
		/// each handled bar resize.
		/// </summary>
		private int lastControlWidth;
		/// <summary>
		/// Set while OnExplorerBarSizeChanged runs so that a nested size change during expansion or
		/// collapse is ignored.
		/// </summary>
		private bool isInOnExplorerBarSizeChanged;
		/// <summary>
		/// True only inside the inner try of ExpandNavigationPane while the state and width are
		/// being applied; reset in its finally.
		/// </summary>
		private bool isExpanding;
		private bool isCollapsing;
		/// <summary>
		/// Zero means no override, so CollapsedWidth computes a width from the header image
		/// metrics; a Collapsing handler's PreferredWidth replaces it.
		/// </summary>
		private int collapsedWidth;
		/// <summary>
		/// Cached so the same delegate instance is handed to DropDownManager on every flyout
		/// display.
		/// </summary>
		private EventHandler dropDownManagerCloseUpEventHandler;
		private Infragistics.Win.UltraWinExplorerBar.NavigationPaneFlyoutContainerControl flyoutContainerControl;
		private bool isInOnNavigationPaneFlyoutClosed;
		private ShadowManager shadowManager;
		/// <summary>
		/// Looked up once from the flyout's element tree and then kept.
		/// </summary>
		private FlyoutResizeHandleUIElement flyoutResizeHandleElement;
		private bool isInExpandNavigationPane;
		/// <summary>
		/// When true, ExpandNavigationPane proceeds even if the requested state equals the current
		/// one; VerifyPendingExpandedStateChange clears it.
		/// </summary>
		private bool expandedStateChangePending;

		#endregion // Private Members

		#region Constructor

		public NavigationPaneExpansionManager(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explorerBar)
		{
			this.explorerBar = explorerBar;
			// A pane that starts collapsed is only a strip wide, so the bar's default width is
			// used as the width to expand to.
			this.lastControlWidth = this.explorerBar.IsNavigationPaneCollapsed ? this.explorerBar.DefaultSizeInternal.Width : this.explorerBar.Width;
			// Dispose calls HookEvents(false) to remove these handlers.
			this.HookEvents(true);
		}

		#endregion // Constructor

		#region Internal Properties

		#region CollapsedWidth

		public int CollapsedWidth
		{
			get
			{
				// Example: large images 32 wide, image padding left 4 and border 1 give 32 + 2*4 +
				// 1 = 41; the left padding is counted on both sides of the image.
				if (this.collapsedWidth == 0)
				{
					Size imageSize = this.explorerBar.UseLargeGroupHeaderImagesResolved ? this.explorerBar.ImageSizeLarge : this.explorerBar.ImageSizeSmall;
					Padding imagePadding = this.explorerBar.Metrics.Header.ImagePadding;
					int borderWidth = this.explorerBar.Metrics.BorderWidth;
					return imageSize.Width + 2 * imagePadding.Left + borderWidth;
				}
				else
					return this.collapsedWidth;
			}
		}

		#endregion //CollapsedWidth	
    
		#region ExpandedWidth

		public int ExpandedWidth
		{
			get
			{
				return this.lastControlWidth;
			}
		}

		#endregion // ExpandedWidth		
    
		#region ExpansionButtonState

		public RoleState ExpansionButtonState
		{
			get
			{
				// Searched on every call; RoleState.Normal is returned when the bar has no element
				// tree or no expansion button element.
				NavigationPaneExpansionButtonUIElement ui =
					this.explorerBar.UIElement == null
					? null : this.explorerBar.UIElement.GetDescendant(typeof(NavigationPaneExpansionButtonUIElement))
					as NavigationPaneExpansionButtonUIElement;
				
				return ui == null ? RoleState.Normal : ui.State;
			}
		}

		#endregion ExpansionButtonState

		#region CollapsedGroupAreaState
        
		public RoleState CollapsedGroupAreaState
		{
			get
			{
				NavigationPaneCollapsedGroupAreaUIElement ui =
					this.explorerBar.UIElement == null
					? null
					: this.explorerBar.UIElement.GetDescendant(typeof(NavigationPaneCollapsedGroupAreaUIElement)) as NavigationPaneCollapsedGroupAreaUIElement;
                
				return ui == null ? RoleState.Normal : ui.State;
			}
		}

		#endregion // CollapsedGroupAreaState

		#endregion // Internal Properties

		#region Private Properties

		#region DropDownManagerCloseUpEventHandler
		
			private EventHandler DropDownManagerCloseUpEventHandler
		{
			get
			{
				// Created once so later comparisons and removals see the same delegate.
				if (this.dropDownManagerCloseUpEventHandler == null)
					this.dropDownManagerCloseUpEventHandler = new EventHandler(this.OnDropDownManagerCloseUp);
                
				return this.dropDownManagerCloseUpEventHandler;
			}
		}

		#endregion // DropDownManagerCloseUpEventHandler

		#region FlyoutWidth


		/// <summary>
		/// Does nothing unless the flyout is currently dropped down.
		/// </summary>
		internal void SetFlyoutSize( int width, int height )
		{
			if ( ! this.IsFlyoutVisible )
				return;
			
			Size newSize = new Size( width, height );

			if ( width > 0 )
				newSize.Width = width;

			if ( height > 0 )
				newSize.Height = height;

			this.explorerBar.NavigationPaneFlyoutSize = newSize;
		}

		#endregion // FlyoutWidth

		#region FlyoutContainerControl

		public NavigationPaneFlyoutContainerControl FlyoutContainerControl
		{
			get
			{
				// Created lazily; RightToLeft is copied from the bar on every access so the flyout
				// follows later changes.
				if ( this.flyoutContainerControl == null )
				{
					this.flyoutContainerControl = new NavigationPaneFlyoutContainerControl( this.explorerBar );
					this.flyoutContainerControl.Name = "ExplorerBar.FlyoutContainerControl";
				}
                
				this.flyoutContainerControl.RightToLeft = this.explorerBar.RightToLeft;
				
				return this.flyoutContainerControl;
			}
		}

		#endregion // FlyoutContainerControl

		#region FlyoutContainerControlElement

		public NavigationPaneFlyoutContainerControlUIElement FlyoutContainerControlElement
		{
			get
			{
				// Null whenever the flyout is not dropped down, even if the container control
				// exists.
				return this.IsFlyoutVisible 
					? this.FlyoutContainerControl.UIElement
					: null;
			}
		}

		#endregion // FlyoutContainerControlElement

		#region IsFlyoutVisible

		public bool IsFlyoutVisible
		{
			get
			{
				// Visible only when the drop-down currently open for this bar is this manager's
				// container; any other drop-down of the same bar yields false.
				System.Windows.Forms.Control currentDropDown = DropDownManager.IsDroppedDown( this.explorerBar )
					? DropDownManager.GetCurrentDropDownControl(this.explorerBar)
					: null;

				return currentDropDown != null && currentDropDown == this.flyoutContainerControl;
			}
		}

		#endregion // IsFlyoutVisible

		#region GetShadowManager

		/// <summary>
		/// One ShadowManager is kept per dropped-down form; a different form disposes the old one
		/// and creates a new one.
		/// </summary>
		public ShadowManager GetShadowManager( DropDownManager.DropDownFormBase dropDownForm )
		{
			// If the form being shadowed has changed, recreate the ShadowManager.
			// 
			if ( null != this.shadowManager )
			{
				if ( this.shadowManager.FormToShadow != dropDownForm )
				{
					this.shadowManager.Dispose( );
					this.shadowManager = null;
				}
			}

			if ( null == this.shadowManager )
			{
				Rectangle bounds = dropDownForm.Bounds;
				// The form's bounds are passed for both rectangles.
				this.shadowManager = new ShadowManager( dropDownForm, bounds, bounds, true, true );
			}

			return this.shadowManager;
		}

		#endregion // GetShadowManager

		#region FlyoutResizeHandleElement

		private FlyoutResizeHandleUIElement FlyoutResizeHandleElement
		{
			get
			{
				// Returns null while the flyout is hidden and tries the lookup again on the next
				// access.
				if ( null == this.flyoutResizeHandleElement )
				{
					UIElement flyoutContainerElem = this.FlyoutContainerControlElement;
					
					if ( null != flyoutContainerElem )
					{
						this.flyoutResizeHandleElement = flyoutContainerElem.GetDescendant( typeof( FlyoutResizeHandleUIElement ) )
							as FlyoutResizeHandleUIElement;
					}
				}

				return this.flyoutResizeHandleElement;
			}
		}

		#endregion // FlyoutResizeHandleElement

		#region IsUserResizing

		private bool IsUserResizing
		{
			get
			{
				if ( ! this.IsFlyoutVisible )
					return false;

				ControlUIElementBase
					flyoutContainerElem = this.FlyoutContainerControlElement;
				FlyoutResizeHandleUIElement
					resizeHandle = this.FlyoutResizeHandleElement;

				// The user counts as resizing only while the resize handle element holds mouse
				// capture inside the visible flyout.
				return null != flyoutContainerElem && null != resizeHandle &&
					flyoutContainerElem.ElementWithMouseCapture == resizeHandle;
			}
		}
		#endregion // IsUserResizing
		
		#region IsControlContainer
		
		public bool IsControlContainer
		{
			get
			{
				UltraExplorerBarGroup grp = this.explorerBar.SelectedGroup;
				// False when no group is selected.
				return grp != null && grp.SettingsResolved.Style == GroupStyle.ControlContainer;
			}
		}
		#endregion //IsControlContainer

		#region FlyoutItemAreaSize

		public Size FlyoutItemAreaSize
		{
			get
			{
				if ( !this.IsFlyoutVisible )
					return Size.Empty;

				Size resolvedSize = this.explorerBar.NavigationPaneFlyoutSizeResolved;

				// Carve out the size of the resize area ..
				//
				resolvedSize.Height = resolvedSize.Height - FlyoutResizeHandleUIElement.elementSize.Height;

				// Carve out the border sizes ..
				//
				UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( this.FlyoutContainerControlElement.BorderStyle );
				resolvedSize.Height = resolvedSize.Height - ( borders.Top + borders.Bottom );
				resolvedSize.Width = resolvedSize.Width - ( borders.Left + borders.Right );

				return resolvedSize;
			}
		}

		#endregion //ItemAreaSize

		#region ExpandedStateChangePending

		public bool ExpandedStateChangePending
		{
			get
			{
				return this.expandedStateChangePending; 
			}
			set 
			{
				this.expandedStateChangePending = value;
			}
		}

		#endregion // ExpandedStateChangePending

		#region MinimumControlWidth

		public int MinimumControlWidth		
		{
			get
			{
				// The expansion button's width is the narrowest the bar or flyout may become.
				Size imageSize = this.explorerBar.NavigationPaneExpansionButtonUIElementSize;
				return imageSize.Width;
			}
		}

		#endregion // MinimumControlWidth

		#region MinimumFlyoutSize

		public Size MinimumFlyoutSize
		{
			get
			{
				// Square, so the flyout's minimum height equals its minimum width.
				return new Size( this.MinimumControlWidth, this.MinimumControlWidth );
			}
		}

		#endregion // MinimumFlyoutSize

		#endregion // Private Properties

		#region Public Methods

		#region ExpandNavigationPane

		public bool ExpandNavigationPane(bool expand)
		{
			// Defaults to also changing the bar's width.
			return this.ExpandNavigationPane( expand, true );
		}

		public bool ExpandNavigationPane(bool expand, bool changeWidth)
		{
			// A call made while another expansion is in progress is rejected with false.
			if ( this.isInExpandNavigationPane )
				return false;

			// Return on the basis of the expanded state, regardless of whether we are
			// expanding or collapsing, unless a state change is pending.
			//
			bool isCurrentlyExpanded = this.explorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Expanded;
			// Already in the requested state, so true is returned with no events, unless a pending
			// change forces the full sequence.
			if ( expand == isCurrentlyExpanded && !this.expandedStateChangePending )
				return true;

			try
			{
				this.isInExpandNavigationPane = true;
				this.isCollapsing = false;
				this.isExpanding = false;

				// Clearing the override makes CollapsedWidth compute the default before it is
				// offered to the Collapsing handlers.
				this.collapsedWidth = 0;

				// This is the width offered in the event args; handlers may replace it via
				// PreferredWidth.
				int width = expand ? this.ExpandedWidth : this.CollapsedWidth;

				NavigationPaneExpandedStateChangingEventArgsBase e = null;

				// Give the listeners a chance to cancel or to change the width.
				// ---------------------------------------------------------------
				if ( expand )
					e = new NavigationPaneExpandingEventArgs( width );
				else
					e = new NavigationPaneCollapsingEventArgs( width );

				if (expand)
					this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneExpanding, e );
				else
					this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneCollapsing, e );


				// Cancelled: the state and width stay unchanged, and the outer finally still
				// clears isInExpandNavigationPane.
				if ( e.Cancel )
					return false;

				// A negative preferred width keeps the computed collapsed width; only collapsing
				// stores an override.
				if ( ! expand && e.PreferredWidth >= 0 )
					this.collapsedWidth = e.PreferredWidth;

				// ---------------------------------------------------------------
				try
				{
					this.isExpanding = expand;
					this.isCollapsing = !this.isExpanding;

					// The state is set before the width, so the bar already reports the new state
					// while it is resized.
					this.explorerBar.NavigationPaneExpandedState = expand ? 
						NavigationPaneExpandedState.Expanded : NavigationPaneExpandedState.Collapsed;

					if ( changeWidth )
					{
						// Make sure the pane's width is at minimum width.
						// ---------------------------------------------------------------
						this.explorerBar.Width = Math.Max( MinimumControlWidth, e.PreferredWidth );
						// ---------------------------------------------------------------
					}

					// Moves a control-container group's control to the flyout, hides it, or
					// returns it to the bar, according to the new state.
					this.VerifyContainerControl();

					if ( expand )
						this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneExpanded, EventArgs.Empty );
					else
						this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneCollapsed, EventArgs.Empty );

					return true;
				}
				finally
				{
					this.isCollapsing = false;
					this.isExpanding = false;

					// Marks the list of activatable groups and items for rebuilding, since the
					// visible layout has changed.
					this.explorerBar.ActivateableGroupsAndItemsDirty = true;
				}
			}
			finally
			{
				this.isInExpandNavigationPane = false;
			}
		}

		#endregion // ExpandNavigationPane

		#region ShowNavigationPaneFlyout

		public bool ShowNavigationPaneFlyout( Point location, bool assumeClientCoordinates )
		{
			// Reading these properties creates the container and the close-up delegate on first
			// use.
			NavigationPaneFlyoutContainerControl container = this.FlyoutContainerControl;
			EventHandler closeUpHandler = this.DropDownManagerCloseUpEventHandler;

			// A control-container group's own control is moved into the flyout and shown there.
			if ( IsControlContainer )
			{
				UltraExplorerBarContainerControl expICont = this.explorerBar.SelectedGroup.Container;
				expICont.Visible = true;
				if ( ! container.Controls.Contains( expICont ) )
					container.Controls.Add( expICont );
			}

			Size size = this.explorerBar.NavigationPaneFlyoutSizeResolved;
			// With assumeClientCoordinates the location is taken as relative to the bar and
			// converted to screen coordinates.
			Point pt = assumeClientCoordinates ? this.explorerBar.PointToScreen( location ) : location;
			Rectangle currentBounds = new Rectangle( pt, size );
			NavigationPaneFlyoutDisplayingEventArgs e = new NavigationPaneFlyoutDisplayingEventArgs( currentBounds );

			// Raise the Displaying event ..
			//
			this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneFlyoutDisplaying, e );

			if ( e.Cancel )
				return false;
			
			// Displaying handlers may change the location and size, so the values from the args
			// are used from here on.
			pt = e.PreferredLocation;
			size = e.PreferredSize;

			// The flyout size is clamped to the resolved minimum and maximum before the drop-down
			// is opened.
			this.ApplyMinMaxFlyoutSize( ref size, 
				this.explorerBar.NavigationPaneFlyoutMinimumSizeResolved,
				this.explorerBar.NavigationPaneFlyoutMaximumSizeResolved );

			DropDownManagerParameters dropDownParameters = new DropDownManagerParameters(
				this.explorerBar, container, null, closeUpHandler, Rectangle.Empty, size, pt, false );
			dropDownParameters.DropDownFormIdentifier = "ExplorerBar.FlyoutContainerControl";

			DropDownManager.DropDown( dropDownParameters );		

			// Figure out if the navigation pane flyout was displayed on the screen.
			//
			bool wasDisplayed = this.IsFlyoutVisible;
			if ( wasDisplayed )
			{
				// Focus, shadow and active item are set only after a successful display;
				// VerifyActiveItem returns false while the flyout is hidden.
				container.Focus( );
				this.UpdateDropShadow( );

				this.explorerBar.ActivateableGroupsAndItemsDirty = true;
				this.VerifyActiveItem();
                
				// Fire the displayed event ..
				//
				this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneFlyoutDisplayed, EventArgs.Empty );
			}

			return wasDisplayed;
		}

		#endregion // ShowNavigationPaneFlyout

		#region CloseNavigationPaneFlyout

		/// <summary>
		/// A non-null item commits the active item; null closes the flyout without committing.
		/// </summary>
		public void CloseNavigationPaneFlyout(UltraExplorerBarItem item)
		{
			// If an item was clicked, close the navigation pane flyout and commit the item.
			//
			this.OnNavigationPaneFlyoutClosed( true, null != item );
		}

		public void CloseNavigationPaneFlyout( bool commit )
		{
			this.OnNavigationPaneFlyoutClosed( true, commit );
		}

		/// <summary>
		/// closeDropDownManager is false when the drop-down manager itself reports the close-up,
		/// because the drop-down is already closing.
		/// </summary>
		private void OnNavigationPaneFlyoutClosed( bool closeDropDownManager, bool commit )
		{
			// CloseDropDown can raise the close-up callback, which calls back here; this flag
			// makes that nested call return at once.
			if ( this.isInOnNavigationPaneFlyoutClosed )
				return;
			
			try
			{
				// VerifyActiveItem has to run before the drop-down is closed, because once
				// IsFlyoutVisible turns false it returns false and nothing could be committed.
				this.isInOnNavigationPaneFlyoutClosed = true;

				// verify the active item first.
				//
				bool isValidActiveItem = this.VerifyActiveItem();

				// close the flyout window
				//
				if ( closeDropDownManager ) // see if we need to close it.
					DropDownManager.CloseDropDown( this.explorerBar );

				// if this was a control conatiner,
				//
				if ( IsControlContainer )
				{
					// get a reference to the selected group container control
					//
					UltraExplorerBarContainerControl expICont = this.explorerBar.SelectedGroup.Container;

					// make it invisible
					//
					expICont.Visible = false;

					// move it back to the ultra explorer bar control so it is available for logical use
					//
					if ( !this.explorerBar.Controls.Contains( expICont ) )
						this.explorerBar.Controls.Add( expICont ); 
				}

				// determine whether we should commit the item if we have a valid active item
				UltraExplorerBarItem commitItem =
					isValidActiveItem && commit == true ? this.explorerBar.ActiveItem : null;
				// The first argument is !commit; the item is set only when committing with a valid
				// active item in the selected group, otherwise null.
				NavigationPaneFlyoutClosedEventArgs args = new NavigationPaneFlyoutClosedEventArgs( !commit, commitItem );
				this.explorerBar.FireEvent( UltraExplorerBarEventIds.NavigationPaneFlyoutClosed, args );

				// Because the flyout has moved, the child elements must be dirtied so the
				// container control is redrawn after we move it back.
				//
				this.explorerBar.DirtyChildElements(true);
			}
			finally
			{
				// Cleared in finally so a failing handler does not block later closes.
				this.isInOnNavigationPaneFlyoutClosed = false;
				// Set the dirty flag so it gets picked up during the next mouse event.
				// 
				this.explorerBar.ActivateableGroupsAndItemsDirty = true;
			}
		}

		#region OnDropDownManagerCloseUp

		private void OnDropDownManagerCloseUp(object sender, EventArgs e)
		{
			// Reached when the drop-down closes outside the explicit close methods; it neither
			// closes the drop-down again nor commits.
			this.OnNavigationPaneFlyoutClosed( false, false );
		}
		#endregion // OnDropDownManagerCloseUp
		#endregion // CloseNavigationPaneFlyout

		#region DirtyFlyoutUIElement

		public void DirtyFlyoutUIElement()
		{
			this.DirtyFlyoutUIElement( true );
		}

		public void DirtyFlyoutUIElement( bool invalidate )
		{
			// Reading FlyoutContainerControl creates the container if it does not exist yet.
			NavigationPaneFlyoutContainerControl container = this.FlyoutContainerControl;

			// Dirty and force the container element to be verified.
			//
			container.UIElement.DirtyChildElements( false );
			// The child elements are dirtied first, then verification rebuilds the layout at once
			// instead of waiting for the next paint.
			container.UIElement.VerifyChildElements( true );

			if ( invalidate )
			{
				// Invalidate followed by Update repaints the container immediately.
				container.Invalidate( );
				container.Update( );
			}
		}
		#endregion // DirtyFlyoutUIElement

		#region OnExplorerBarSizeChanged

		public bool OnExplorerBarSizeChanged( ref Size size )
		{
			// Returns false, meaning the size was left unchanged, unless the bar uses the
			// navigation pane style with expansion enabled.
			if ( !this.explorerBar.IsOutlookNavigationPaneStyle ||
				NavigationPaneExpansionMode.Disabled == this.explorerBar.NavigationPaneExpansionMode )
			{
				return false;
			}

			// If size has changed because we are expanding or collapsing the navigation pane
			// then we don't want to reset the size back.
			// 
			if ( this.isInOnExplorerBarSizeChanged )
				return false;

			// Make sure this initiates only from the user generated resizing and not
			// from the ExpandNavigationPane call.
			// 
			if ( this.isInExpandNavigationPane )
				return false;
            
			try
			{
				this.isInOnExplorerBarSizeChanged = true;

				bool sizeWasModified = false;
				bool isExpanded = this.explorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Expanded;

				// Auto-expansion applies only when the OnSizeChanged flag is set in the expansion
				// mode.
				bool isAutoExpand = ( this.explorerBar.NavigationPaneExpansionMode & NavigationPaneExpansionMode.OnSizeChanged) == NavigationPaneExpansionMode.OnSizeChanged;
				int threshold = this.explorerBar.NavigationPaneExpansionThresholdResolved;

				bool stateHasChanged = false;
                
				if ( isAutoExpand )
				{
					// Example: threshold 100 and an expanded pane dragged to 80 collapses it and
					// pins the width to CollapsedWidth; a collapsed pane dragged to 150 stores 150
					// and expands at 150.
					if ( size.Width < threshold && isExpanded )
					{
						// Pass in false for changeWidth.
						//
						sizeWasModified = this.ExpandNavigationPane( false, false );
					}
					else if ( size.Width >= threshold && ! isExpanded )
					{
						// If expanding, remember the width for use when we collapse.
						//
						this.lastControlWidth = size.Width;
					
						// Pass in false for changeWidth.
						//
						sizeWasModified = this.ExpandNavigationPane( true, false );
					}

					// If the size has changed because we expanded the navigation pane, then
					// we shouldn't be recaluclating the sizes because we will be setting
					// the width anyways.
					//
					stateHasChanged = sizeWasModified;
				}
				else
				{
					// Without auto-expansion the width is only kept from going below the collapsed
					// width, and the size is always reported as modified.
					sizeWasModified = true;
					size.Width = Math.Max( size.Width, this.CollapsedWidth );
				}

				// After a real state change, the width is replaced by the width of the new state.
				if ( stateHasChanged )
				{
					isExpanded = !isExpanded;
					size.Width = isExpanded ? this.ExpandedWidth : this.CollapsedWidth;
				}
				else
				{
					// While expanded, the user's width is remembered for the next expand and for
					// the flyout width.
					if ( isExpanded )
					{
						this.lastControlWidth = size.Width;
					}
					else
					{
						// A collapsed pane that did not expand is pinned to the strip width, so
						// dragging cannot widen it.
						size.Width = this.CollapsedWidth;
						sizeWasModified = true;
					}
				}

				return sizeWasModified;
			}
			finally
			{
				// Set the new flyout width to what could be the explorer bar width after being
				// expanded or collapsed. If the resize is being taken over this way, we don't
				// want to set NavigationPaneFlyoutWidth to 0 as this will cause it to revert to the
				// default width which won't be what the user wants.
				// 
				Size value = this.explorerBar.NavigationPaneFlyoutSize;
				// Runs after every handled resize, so the flyout width follows lastControlWidth
				// even when the resize was overridden.
				value.Width = this.lastControlWidth;
				this.explorerBar.NavigationPaneFlyoutSize = value;
				
				this.isInOnExplorerBarSizeChanged = false;
			}
		}
		#endregion // OnExplorerBarSizeChanged

		#region OnExplorerBarItemClick

		/// <summary>
		/// Item clicks matter here only while the flyout is shown; a click commits the item and
		/// closes the flyout.
		/// </summary>
		private void OnExplorerBarItemClick( object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e )
		{
			if ( !this.IsFlyoutVisible )
				return;

			// If the item was clicked, close the navigation pane flyout and commit the item.
			//
			this.CloseNavigationPaneFlyout( e.Item );
		}
		#endregion // OnExplorerBarItemClick

		#region OnFlyoutSizeChanged

		/// <summary>
		/// Called from the flyout container's OnResize; the new flyout width also becomes the width
		/// used for the next expand.
		/// </summary>
		public void OnFlyoutSizeChanged( Size newSize )
		{
			if ( this.IsFlyoutVisible )
			{
				this.SetFlyoutSize( newSize.Width, newSize.Height );
				this.lastControlWidth = newSize.Width;
			}
		}
		#endregion // OnFlyoutSizeChanged

		#region OnExplorerBarItemEditModeStatusChanged
		/// <summary>
		/// Entering or leaving edit mode lays out and repaints the flyout's elements while it is
		/// visible.
		/// </summary>
		private void OnExplorerBarItemEditModeStatusChanged( object sender, ItemEventArgs e )
		{
			if ( !this.IsFlyoutVisible )
				return;

			this.DirtyFlyoutUIElement( );
		}
		#endregion //OnItemEditModeStatusChanged
		
		#region HookEvents
		/// <summary>
		/// Unhooking with new delegate instances works because delegates of the same target and
		/// method compare equal.
		/// </summary>
		private void HookEvents(bool hook)
		{
			if (hook)
			{
				this.explorerBar.PropertyChanged += new PropertyChangedEventHandler(this.OnExplorerBarPropertyChanged);
				this.explorerBar.ItemClick += new ItemClickEventHandler(this.OnExplorerBarItemClick);
				this.explorerBar.SelectedGroupChanged += new SelectedGroupChangedEventHandler(this.OnExplorerBarSelectedGroupChanged);
				
				this.explorerBar.ItemEnteredEditMode += new ItemEnteredEditModeEventHandler(OnExplorerBarItemEditModeStatusChanged);
				this.explorerBar.ItemExitedEditMode  += new ItemExitedEditModeEventHandler(OnExplorerBarItemEditModeStatusChanged);
			}
			else
			{
				this.explorerBar.PropertyChanged -= new PropertyChangedEventHandler(this.OnExplorerBarPropertyChanged);
				this.explorerBar.ItemClick -= new ItemClickEventHandler(this.OnExplorerBarItemClick);
				this.explorerBar.SelectedGroupChanged -= new SelectedGroupChangedEventHandler(this.OnExplorerBarSelectedGroupChanged);

				this.explorerBar.ItemEnteredEditMode -= new ItemEnteredEditModeEventHandler(OnExplorerBarItemEditModeStatusChanged);
				this.explorerBar.ItemExitedEditMode  -= new ItemExitedEditModeEventHandler(OnExplorerBarItemEditModeStatusChanged);
			}
		}
		#endregion  //HookEvents

		#region Dispose
		/// <summary>
		/// Unhooks the bar's events first, then disposes the flyout container and the shadow
		/// manager and clears their references.
		/// </summary>
		public void Dispose()
		{
			this.HookEvents(false);

			if (this.flyoutContainerControl != null)
			{
				this.flyoutContainerControl.Dispose();
				this.flyoutContainerControl = null;
			}

			// Dispose of the ShadowManager.
			//
			if ( null != this.shadowManager )
			{
				this.shadowManager.Dispose( );
				this.shadowManager = null;
			}
		}
		#endregion // Dispose

		#endregion // Public Methods

		#region Internal Methods

		#region ApplyMinMaxFlyoutSize
		
		/// <summary>
		/// A limit of zero or less means no limit in that dimension. Max is applied after min, so
		/// it wins if they conflict. Example: 50x400 with max 300x350 and a 24 minimum flyout size
		/// gives 50x350.
		/// </summary>
		internal void ApplyMinMaxFlyoutSize( ref Size value, Size minSize, Size maxSize )
		{
			if ( minSize.Width > 0 )
				value.Width = Math.Max( value.Width, minSize.Width );
			if ( maxSize.Width > 0 )
				value.Width = Math.Min( value.Width, maxSize.Width );

			if ( minSize.Height > 0 )
				value.Height = Math.Max( value.Height, minSize.Height );
			if ( maxSize.Height > 0 )
				value.Height = Math.Min( value.Height, maxSize.Height );

			// Prevent the size from being less than the minimum flyout size so the user
			// can't resize the control smaller than that.
			// 
			value.Width = Math.Max( value.Width, this.MinimumFlyoutSize.Width );
			// The expansion button's width applies as a floor in both dimensions after the
			// configured limits.
			value.Height = Math.Max( value.Height, this.MinimumFlyoutSize.Height );


		}
		#endregion // ApplyMinMaxFlyoutSize

		#endregion // Internal Methods

		#region Private Methods

		#region OnExplorerBarPropertyChanged
		private void OnExplorerBarPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			
			// Any property change of the bar re-lays out the flyout, but only while it is shown.
			if (!this.IsFlyoutVisible)
				return;
			
			// Dirty the flyout's child elements so it lays itself out again.
			//
			// ----------------------------------------------------------------------------------
			UIElement flyoutUIElem = this.FlyoutContainerControl.UIElement;
			if ( null != flyoutUIElem )
				flyoutUIElem.DirtyChildElements( true );
			// ----------------------------------------------------------------------------------
		}
		#endregion // OnExplorerBarPropertyChanged

		#region OnExplorerBarSelectedGroupChanged
		private void OnExplorerBarSelectedGroupChanged(object sender, 
			Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
		{
			// The bar is read from sender, and the style and mode checks use that instance.
			UltraExplorerBar eb = sender as UltraExplorerBar;

			if (null == eb || 
				!eb.IsOutlookNavigationPaneStyle ||
				NavigationPaneExpansionMode.Disabled == eb.NavigationPaneExpansionMode )
				return;

			// A newly selected control-container group gets its control placed for the current
			// collapsed or flyout state.
			this.VerifyContainerControl();
		}
		#endregion // OnExplorerBarSelectedGroupChanged

		#region UpdateDropShadow
		internal void UpdateDropShadow()
		{
			this.UpdateDropShadow( false );
		}

		/// <summary>
		/// With removeShadows true the shadow is hidden; otherwise it is shown around the drop-down
		/// form.
		/// </summary>
		internal void UpdateDropShadow( bool removeShadows )
		{
			NavigationPaneFlyoutContainerControl navFlyoutCont =
				this.FlyoutContainerControl;

			if (navFlyoutCont != null)
			{
				// The container's parent is the drop-down form only while it is dropped down;
				// otherwise nothing is drawn.
				DropDownManager.DropDownFormBase form = 
					navFlyoutCont.Parent as DropDownManager.DropDownFormBase;
                
				if (null != form)
				{
					// Get the ShadowManager from this NavigationPaneExpansionManager.
					// 
					ShadowManager sm = this.GetShadowManager( form );
                    
					if (sm != null)
					{
						if ( removeShadows )
							sm.Hide( );
						else
						{
							// The rectangle to shadow is the bounds of the form being 
							// dropped down.
							//
							Rectangle tmp = form.Bounds;
                            sm.Show( tmp, tmp );							
						}
					}
				}
			}
		}
		#endregion // UpdateDropShadow

		#region VerifyActiveItem

		/// <summary>
		/// Returns false while the flyout is hidden. For a control-container group it clears the
		/// active item and returns true. Otherwise it keeps an active item from the selected group,
		/// or falls back to the first activatable entry, and reports whether the result belongs to
		/// the selected group.
		/// </summary>
		bool VerifyActiveItem()
		{
			if ( !this.IsFlyoutVisible )
				return false;

			UltraExplorerBarGroup selectedGroup = this.explorerBar.SelectedGroup;

			if ( this.IsControlContainer )
			{
				this.explorerBar.ActiveItem = null;
				return true;
			}

			// save off the current active item
			//
			UltraExplorerBarItem activatedItem = this.explorerBar.ActiveItem;

			// Select an appropriate item
			//
			if ( activatedItem == null || // if there is not current selected item
				activatedItem.Group == null || // or it's not from a selected group
				!activatedItem.Group.Selected ) // or it's not part of the currently selected group
			{
				// get the list of items that can be selected
				//
				ActivateableGroupsAndItemsArrayList items = this.explorerBar.ActivateableGroupsAndItems;

				// If the first activatable entry is a group rather than an item, the cast yields
				// null and the active item is cleared.
				UltraExplorerBarItem item = items.Count > 0 ? items[0] as UltraExplorerBarItem : null;

				// set the explorer bars active item
				//
				this.explorerBar.ActiveItem = item;
			}

			// return true if this item exists and is selected
			//
			activatedItem = this.explorerBar.ActiveItem;
			// Re-read because setting ActiveItem may not take the requested value.
			return activatedItem != null && activatedItem.Group != null && activatedItem.Group.Selected;
		}
		#endregion // VerifyActiveItem

		#region VerifyContainerControl

		/// <summary>
		/// Places the selected group's container control in one of three ways: in the flyout while
		/// it is shown, hidden while the pane is collapsed, or visible on the bar while it is
		/// expanded.
		/// </summary>
		public void VerifyContainerControl()
		{
			// If SelectedGroup is not a control container, return.
			// 
			if ( !IsControlContainer )
				return;

			bool isNPCollapsed = this.explorerBar.IsNavigationPaneCollapsed;
			bool visible = this.IsFlyoutVisible;
			UltraExplorerBarContainerControl container = 
				this.explorerBar.SelectedGroup.Container;
			NavigationPaneFlyoutContainerControl flyoutCont =
				this.FlyoutContainerControl;
			
			if ( visible )
			{
				if ( ! flyoutCont.Contains( container ) )
				{
					flyoutCont.Controls.Add( container );
					container.Visible = true;
				}
			}
			else if ( isNPCollapsed )
			{
				// Focus is moved to the bar before the container is hidden so it is not left
				// inside a hidden control.
				if ( container.ContainsFocus )
					this.explorerBar.Select();
				
				container.Visible = false;
			}
			else
			{
				container.Visible = true;

				if ( ! this.explorerBar.Contains( container ) )
					this.explorerBar.Controls.Add( container );
			}

			
		}
		#endregion // VerifyContainerControl

		#region VerifyPendingExpandedStateChange

		/// <summary>
		/// Reapplies the current expanded state through ExpandNavigationPane; the pending flag
		/// bypasses its same-state shortcut so events fire and the width is applied.
		/// </summary>
		public void VerifyPendingExpandedStateChange( )
		{
			// We should do nothing if there is no expansion state change pending.
			if ( this.expandedStateChangePending == false )
				return;

			try
			{
				// Expansion and collapsing are not possible when the expansion mode is disabled.
				//
				if ( NavigationPaneExpansionMode.Disabled == this.explorerBar.NavigationPaneExpansionMode )
					return;

				bool expand = this.explorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Expanded;

				this.ExpandNavigationPane( expand );
			}
			finally
			{
				// Cleared in finally, so the pending change is dropped even when the expansion
				// mode is disabled.
				this.expandedStateChangePending = false;
			}
		}

		#endregion // VerifyPendingExpandedStateChange

		#endregion // Private Methods
	}
}
