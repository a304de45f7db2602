/*
 * Handles the explorer bar's context menus, image list, initialization and designer serialization
 * hooks, and mouse-up and drag-and-drop through the selection manager interface. Each context menu
 * method follows one pattern: stop when default menus are suppressed, raise a cancelable
 * initializing event, then show the menu from the event args at the mouse position if it was not
 * cancelled. A drag runs as OnDragStart, then OnDragMove on every mouse move, then OnDragEnd.
 * Those three share isInDragOperation, objectBeingDragged and the item and group drag-drop info
 * objects. The navigation pane helpers walk VisibleGroups by VisibleIndex to find header groups,
 * overflow groups and neighbouring groups.
 */
using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
using System.Reflection.Emit;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinExplorerBar
{ 
	#region UltraExplorerBar
	public partial class UltraExplorerBar : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, IImageListProvider, ISupportInitialize, ICodeDomSerializableEX, ICodeDomSerializable, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Private/Internal Methods

		#region ShowGroupHeaderContextMenu

		/// <summary>
		/// Routes a right-click on a group. In the Outlook navigation pane style it uses the
		/// navigation menu and reports GroupHeader when the click came from the pane header,
		/// NavigationButtons otherwise. Other styles use the group header context menu.
		/// </summary>
		internal void ShowGroupHeaderContextMenu( UltraExplorerBarGroup group, bool isNavigationPaneHeader )
		{
			if ( this.IsOutlookNavigationPaneStyle )
				ShowNavigationContextMenu(group, isNavigationPaneHeader ? NavigationPaneClickArea.GroupHeader : NavigationPaneClickArea.NavigationButtons);
			else
				ShowGroupContextMenuHelper( this.GroupHeaderContextMenu, group, ClickArea.GroupHeader );
		}

		#endregion //ShowGroupHeaderContextMenu
		
		#region ShowGroupItemAreaContextMenu
		/// <summary>
		/// Same routing as the header case, except the navigation pane reports GroupItemArea and
		/// other styles use the group item area context menu.
		/// </summary>
		internal void ShowGroupItemAreaContextMenu( UltraExplorerBarGroup group )
		{
			if ( this.IsOutlookNavigationPaneStyle )
				ShowNavigationContextMenu(group, NavigationPaneClickArea.GroupItemArea);
			else
				ShowGroupContextMenuHelper( this.GroupItemAreaContextMenu, group, ClickArea.GroupItemArea );
		}
		#endregion //ShowGroupItemAreaContextMenu
		
		#region ShowItemContextMenu
		/// <summary>
		/// The last context-menu group is cleared and the item recorded before the event fires, so
		/// handlers and menu commands read this item as the target.
		/// </summary>
		internal void ShowItemContextMenu( UltraExplorerBarItem item )
		{
			if ( !ShouldDisplayDefaultContextMenu )
				return;

            // Design-time verbs are enabled only when ContextMenu is set and dummyContextMenuIsSet
            // is false.
            bool enableDesignTimeShowVerbs = this.ContextMenu != null && !dummyContextMenuIsSet;

			this.LastContextMenuGroup = null;
			this.LastContextMenuItem = item;

			CancelableContextMenuInitializingEventArgs args = new CancelableContextMenuInitializingEventArgs( this, this.ItemContextMenu, ClickArea.Item, enableDesignTimeShowVerbs, null, item );
			// Handlers may cancel the menu or replace it through args.ContextMenu. The checks
			// below read the args rather than ItemContextMenu, so a replaced menu is the one
			// shown.
			FireEvent( UltraExplorerBarEventIds.ContextMenuInitializing, args );

			// if it's not cancelled show the default contextmenu for the UltraExplorerBar
			if ( false == args.Cancel && args.ContextMenu != null )
			{
				// verify that at least one item is enabled before displaying it.
				bool enabled = false;
				// A menu with no items, or with only disabled items, is not shown. The loop stops
				// at the first enabled item.
				foreach ( MenuItem menuItem in args.ContextMenu.MenuItems )
				{
					if ( menuItem.Enabled )
					{
						enabled = true;
						break;
					}
				}

				if ( enabled )
				{
					// Called just before Show so any style update applies to this showing of the
					// menu.
					this.VerifyDefaultContextMenusStyle();

                    // Control.MousePosition is in screen coordinates, so it is converted to client
                    // coordinates relative to this control for Show.
                    args.ContextMenu.Show(this, this.PointToClient(Control.MousePosition));

				}
			}
		}
		#endregion //ShowItemContextMenu

		#region ShowNavigationContextMenu
		/// <summary>
		/// Navigation pane variant: raises NavigationContextMenuInitializing. Unlike the item and
		/// other menus, it shows the menu without checking for an enabled menu item.
		/// </summary>
		internal void ShowNavigationContextMenu(UltraExplorerBarGroup group, NavigationPaneClickArea clickArea)
		{
			if (!this.ShouldDisplayDefaultContextMenu)
				return;

            bool enableDesignTimeShowVerbs = this.ContextMenu != null && !dummyContextMenuIsSet;

			CancelableNavigationContextMenuInitializingEventArgs args = new CancelableNavigationContextMenuInitializingEventArgs(this, this.NavigationContextMenu, enableDesignTimeShowVerbs, group);
			// The click area is set before the event fires so handlers can read which part of the
			// pane was clicked.
			args.SetClickArea( clickArea );

			FireEvent(UltraExplorerBarEventIds.NavigationContextMenuInitializing, args);

			// if it's not cancelled show the default contextmenu for the UltraExplorerBar
			if (false == args.Cancel && args.NavigationContextMenu != null)
			{
				//Save the navigation pane focused group so we can use it if a context menu command is clicked.
				this.lastNavigationContextMenuGroup = group;
				
				// verify theme
				this.VerifyDefaultContextMenusStyle();

				// show default context menu
				args.NavigationContextMenu.Show(this, this.PointToClient(Control.MousePosition));
			}
		}
		#endregion //ShowNavigationContextMenu

		#region ShowOtherContextMenu
		/// <summary>
		/// Menu for clicks that hit neither a group nor an item. No group or item goes into the
		/// args, ClickArea.Other is reported, and the same enabled-item check as the item menu
		/// applies.
		/// </summary>
		internal void ShowOtherContextMenu( )
		{
			if ( !this.ShouldDisplayDefaultContextMenu )
				return;

            bool enableDesignTimeShowVerbs = this.ContextMenu != null && !dummyContextMenuIsSet;

			CancelableContextMenuInitializingEventArgs args = new CancelableContextMenuInitializingEventArgs( this, this.OtherContextMenu, ClickArea.Other, enableDesignTimeShowVerbs, null, null );
			
			FireEvent( UltraExplorerBarEventIds.ContextMenuInitializing, args );

			// if it's not cancelled show the default contextmenu for the UltraExplorerBar
			if ( false == args.Cancel && args.ContextMenu != null )
			{
				// verify that at least one item is enabled before displaying it.
				bool enabled = false;
				foreach ( MenuItem menuItem in args.ContextMenu.MenuItems )
				{
					if ( menuItem.Enabled )
					{
						enabled = true;
						break;
					}
				}

				if ( enabled )
				{
					this.VerifyDefaultContextMenusStyle();
                    args.ContextMenu.Show(this, this.PointToClient(Control.MousePosition));
				}
			}
		}
		#endregion //ShowOtherContextMenu

		#endregion // Private/Internal Methods
		
		#region Private/Internal Properties

		#region ScrollHandler

		/// <summary>
		/// Creates the delegate on first read and caches it in scrollHandler, so every later read
		/// returns the same instance.
		/// </summary>
		protected System.Windows.Forms.ScrollEventHandler ScrollHandler
		{
			get
			{
				if (this.scrollHandler == null)
					this.scrollHandler = new System.Windows.Forms.ScrollEventHandler(this.OnScroll);

				return this.scrollHandler;
			}
		}

		#endregion //ScrollHandler

		#region ScrollValueChangedHandler

		/// <summary>
		/// Same lazy creation and caching as ScrollHandler, using scrollValueChangedHandler.
		/// </summary>
		protected System.EventHandler ScrollValueChangedHandler
		{
			get
			{
				if (this.scrollValueChangedHandler == null)
					this.scrollValueChangedHandler = new System.EventHandler(this.OnScrollValueChanged);

				return this.scrollValueChangedHandler;
			}
		}
		#endregion //ScrollValueChangedHandler
		
		#endregion // Private/Internal Properties

		#region Private Methods

		#region OnScrollValueChanged
		private void OnScrollValueChanged( object sender, System.EventArgs args )
		{
		}
		#endregion //OnScrollValueChanged

		#region OnScroll
		
		/// <summary>
		/// Copies the scrollbar's new value straight into ScrollPosition; the scroll type in args
		/// is not consulted.
		/// </summary>
		private void OnScroll( object sender, System.Windows.Forms.ScrollEventArgs args )
		{
			this.ScrollPosition = args.NewValue;
		}
		
		#endregion //OnScroll

		#endregion // Private Methods

		#region ImageList
	
		/// <summary>
		/// Prefers the small image list when it holds at least one image; otherwise returns the
		/// large list, which may itself be null. For example, a small list with zero images and a
		/// large list with five returns the large list.
		/// </summary>
		System.Windows.Forms.ImageList IImageListProvider.ImageList
		{
			get
			{
				if ( this.imageListSmall != null && this.imageListSmall.Images.Count > 0)
					return this.imageListSmall;
			
				return this.imageListLarge;
			}
		}

		#endregion	//ImageList
	
		#region ISupportInitialize Members
        
		/// <summary>
		/// Sets the initializing flag, and in design mode records that BeginInit ran, before
		/// OnBeginInit notifies derived code.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			this.isInitializing = true;
			if (this.DesignMode)
				this.DesignModeBeginInitCalled = true;

			this.OnBeginInit();
		}

		/// <summary>
		/// Clears the initializing flag first, then runs the work that needs every property set
		/// between BeginInit and EndInit to be in place: each group's container control is
		/// initialized, then shown or hidden.
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			this.isInitializing = false;

			foreach( UltraExplorerBarGroup group in this.Groups )
			{
				group.InitializeContainerControl( );

				group.SetContainerControlVisibleStatus( group.ShouldContainerControlBeVisible );
			}

			if ( this.DesignMode )
				this.ContextMenuManager.SetVerbsEnabledStatus( );

			this.VerifySelectableControlStyleSetting( );
			
			if( this.DesignMode )
			{
				// In design mode, Margins are forced to serialize only when the control's
				// inheritance level is Inherited. A null inheritance attribute means no forcing.
				InheritanceAttribute inheritanceAttribute = Infragistics.Win.Utilities.GetInheritanceAttribute( this );
				this.Margins.ForceSerialization = inheritanceAttribute != null && inheritanceAttribute.InheritanceLevel == InheritanceLevel.Inherited;
			}

			// Only call VerifyExpandState if ExpandedState is set since we will serialize it
			// 
			if( this.IsOutlookNavigationPaneStyle &&
				(this.ShouldSerializeNavigationPaneExpandedState( ) ||
				  this.ShouldSerializeNavigationPaneExpansionMode( )) )
				this.VerifyNavigationPaneExpandedState( );

			// OnEndInit runs last, so derived code sees groups, styles and navigation pane state
			// already settled.
			this.OnEndInit();

		}
		#endregion //ISupportInitialize Members

		#region ICodeDomSerializable

		/// <summary>
		/// Nothing is done before or after serialization here; follow-up work after deserialization
		/// happens in AfterDeserializationCompleted.
		/// </summary>
		void ICodeDomSerializable.AfterDeserialize(IDesignerSerializationManager manager)
		{
		}
		
		void ICodeDomSerializable.BeforeSerialize(CodeDomSerializationInfo serializationInfo)
		{ 
		}
		
		void ICodeDomSerializable.AfterSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}
		#endregion //ICodeDomSerializable
        
		#region ICodeDomSerializableEX

		/// <summary>
		/// Deserialized objects are hooked up again only when the serialization manager's full type
		/// name equals the fixed undo manager name; other managers cause no work here.
		/// </summary>
		void ICodeDomSerializableEX.AfterDeserializationCompleted( IDesignerSerializationManager manager )
		{
			if (manager.GetType().FullName == "Microsoft.VisualStudio.Designer.Serialization.UndoManager")
			{
				this.HookupDeserializedObjects();
			}
		}

		void ICodeDomSerializableEX.AfterSerializationCompleted( IDesignerSerializationManager manager )
		{
		}

		#endregion //ICodeDomSerializableEX
        
		#region About

        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraExplorerBar_P_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		public object About
		{
			// Always returns null. The property exists so the property grid can show it with the
			// attached about dialog editor.
			get { return null; }
		}
		#endregion // About

		#region License
		Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			// Exposes the license field through the licensing interface.
			get { return this.license; }
		}
		#endregion // License
		
		#region ISelectionManager Members

		/// <summary>
		/// Horizontal drag scrolling is never requested. Drag scrolling is driven by the drag
		/// scroll timer started in OnDragStart.
		/// </summary>
		bool ISelectionManager.DoesDragNeedScrollHorizontal(Point mouseLocation, ref int timerInterval)
		{
			return false;
		}

		void ISelectionManager.DoDragScrollHorizontal(int timerInterval)
		{
			
		}

		/// <summary>
		/// Completes a click. An item or group click fires only when the mouse-up lands on the same
		/// item or group that got the mouse-down, stored in lastGroupOrItemToReceiveMouseDown. An
		/// item under the point takes priority over the group.
		/// </summary>
		void ISelectionManager.OnMouseUp( ref MouseMessageInfo msginfo )
		{
			Point point = new Point( msginfo.X, msginfo.Y );

			IItemContainer ic = this.ItemContainer;
			UltraExplorerBarGroup group = ic.GroupFromPoint( point );
			UltraExplorerBarItem item = ic.ItemFromPoint( point );

			// With no recorded mouse-down target, no click fires; only the header's hover state is
			// restored.
			if ( null != this.lastGroupOrItemToReceiveMouseDown )
			{
				if ( null != item )
				{
					UltraExplorerBarItem lastItem = this.lastGroupOrItemToReceiveMouseDown as UltraExplorerBarItem;
					// The item must be the one that was pressed and the point must lie in its
					// click area, so pressing one item and releasing on another does nothing.
					if ( item == lastItem && item.IsPointInClickArea( point ) )
					{
						item.DoClick();

						// Dirty child elements so that appearances are reresolved.
						//
						if ( null != item.UIElement )
							item.UIElement.DirtyChildElements( true );
					}
				}
				else
				{
					// The group UI element is looked up before group is checked; the null checks
					// below cover a point with no group under it.
					UIElement groupUIElement = UltraExplorerBarUtility.GetGroupUIElement( group );
					if ( group != null && null != groupUIElement )
					{
						UltraExplorerBarGroup lastGroup = this.lastGroupOrItemToReceiveMouseDown as UltraExplorerBarGroup;
						if ( group == lastGroup )
						{
							// Only the header counts for a group click. Releasing in the group's
							// item area after pressing the group fires nothing.
							UltraExplorerBarGroupHeaderUIElement header = groupUIElement.GetDescendant( typeof( UltraExplorerBarGroupHeaderUIElement ) ) as UltraExplorerBarGroupHeaderUIElement;

							if ( null != header )
							{
								Rectangle groupRect = header.Rect;

								if ( groupRect.Contains( point ) )
								{
									// It should be in hovering state if the mouse is still within the
									// group header rect if the mouse down was done on it.
									//
									header.ButtonState = header.HeaderState;

									header.DirtyChildElements( true );

									// With animation enabled, Update repaints the control
									// synchronously before the click is processed.
									if (this.AnimationEnabledResolved)
										this.Update();

									bool doGroupHeaderClick = true;
									// When IsVisualStudio2005ToolboxStyle is true, a left-button
									// release over the expansion indicator skips DoHeaderClick.
									if (this.IsVisualStudio2005ToolboxStyle
										// Don't fire the header click if the user clicked
										// the expansion indicator
										&& (msginfo.Buttons & MouseButtons.Left) == MouseButtons.Left
										&& this.UIElement != null &&
										this.UIElement.ElementFromPoint(point) is GroupExpansionIndicatorUIElement)
									{
										doGroupHeaderClick = false;
									}

									if (doGroupHeaderClick)
										group.DoHeaderClick();
								}
							}
						}
					}
				}
			
				// Cleared after every mouse-up that had a recorded target, whether or not a click
				// fired, so the next click needs a fresh mouse-down.
				this.lastGroupOrItemToReceiveMouseDown = null;
			}
			else
			{
				// Restore the state to hovering
				// 
				if ( group != null )
				{
					UltraExplorerBarGroupHeaderUIElement header = group.UltraExplorerBarGroupHeaderUIElement;
					
					if ( null != header )
					{
						Rectangle groupRect = header.Rect;

						if ( groupRect.Contains( point ) )
						{
							// It should be in hovering state if the mouse is still within the
							// group header rect if the mouse down was done on it.
							//
							header.ButtonState = header.HeaderState;
						}
					}
				}
			}
		}

		/// <summary>
		/// While the navigation pane is collapsed, the flyout container control is returned instead
		/// of this control, so selection-driven mouse handling targets the flyout.
		/// </summary>
		Control ISelectionManager.GetControl( )
		{
			// Return the flyout control if it's displayed.
			//
			if ( this.IsNavigationPaneCollapsed )
				return this.NavigationPaneExpansionManager.FlyoutContainerControl;

			return this;
		}

		/// <summary>
		/// The bar keeps no selection of its own: these selection members return fixed results
		/// without changing state, and GetSelectionStrategy supplies the single-selection strategy.
		/// </summary>
		bool ISelectionManager.UnselectItem( ISelectableItem item, bool forceToggle )
		{
			return true;
		}

		ISelectableItem ISelectionManager.ItemNearestPoint( Point point, ISelectableItem item )
		{
			return null;
		}

		bool ISelectionManager.IsItemSelectableWithCurrentSelection( ISelectableItem item )
		{
			return true;
		}

		bool ISelectionManager.SelectItem( ISelectableItem item, bool forceToggle )
		{
			return true;
		}

		void ISelectionManager.ClearInitialSelection( )
		{
		}

		void ISelectionManager.TranslateItem( ref ISelectableItem item )
		{
		}

		ISelectableItem ISelectionManager.GetPivotItem( ISelectableItem item )
		{
            return null;
		}

		void ISelectionManager.EnterSnakingMode( ISelectableItem item )
		{
		}

		bool ISelectionManager.SelectRange(ISelectableItem item, bool forceToggle)
		{
			return true;
		}

		/// <summary>
		/// Activation through the selection manager always reports false.
		/// </summary>
		bool ISelectionManager.ActivateItem( ISelectableItem item )
		{
			return false;
		}

		ISelectionStrategy ISelectionManager.GetSelectionStrategy( ISelectableItem item )
		{
			return this.SelectionStrategySingle;
		}

		bool ISelectionManager.UnselectRange( 
            ISelectableItem item,
            bool forceToggle )
		{
            return true;
		}

		void ISelectionManager.SetInitialSelection( ISelectableItem item )
		{
		}

		void ISelectionManager.SetPivotItem( ISelectableItem item, bool isRangeSelect )
		{
		}


		void ISelectionManager.DoDragScrollVertical( int timerInterval )
		{
			
		}

		/// <summary>
		/// Records the dragged object and raises ItemDragging or GroupDragging. If the event is
		/// cancelled or mouse capture is lost, it ends through TerminateDragDropOperation. Returns
		/// true on every path, including the ones that end the drag.
		/// </summary>
		bool ISelectionManager.OnDragStart( ISelectableItem dragObject, Point mousePosition )
		{
			this.isInDragOperation = true;
			this.objectBeingDragged = dragObject;

			UltraExplorerBarItem item = this.objectBeingDragged as UltraExplorerBarItem;
			UltraExplorerBarGroup group = this.objectBeingDragged as UltraExplorerBarGroup;
			
			// Raise the events first
			//
			if( item != null )
			{
				CancelableItemEventArgs e = new CancelableItemEventArgs( item, false );
				FireEvent( UltraExplorerBarEventIds.ItemDragging, e );

				// If the navigation pane flyout is displayed then we need to check the capture
				// on the flyout container.
				//
				bool hasCapture = false;
				// Capture is checked on the control that received the mouse: the flyout container
				// when the navigation pane flyout is open, otherwise this control.
				if ( !this.IsNavigationPaneFlyoutVisible )
					hasCapture = this.Capture;
				else
					hasCapture = NavigationPaneExpansionManager.FlyoutContainerControl.Capture;

				if( e.Cancel || !hasCapture )
				{
					this.TerminateDragDropOperation( );
					return true;
				}
			}
			else if( group != null )
			{
				CancelableGroupEventArgs e = new CancelableGroupEventArgs( group, false );
				FireEvent( UltraExplorerBarEventIds.GroupDragging, e );

				// For group drags only this control's capture is checked; the flyout is not
				// consulted.
				if( e.Cancel || !this.Capture )
				{
					this.TerminateDragDropOperation( );
					return true;
				}
			}

			// If IsDragging is false at this point, no cursor or drag info is set up and no scroll
			// timer starts.
			if( this.IsDragging == false )
				return true;

			if( item != null )
			{
				// Clear the group drag drop info
				//
				this.GroupDragDropInfo.Reset( );

				// Resolve the cursor for the item. If the drag type is copy then use the 
				// DragPlus cursor
				//
				ItemDragOperation opType = item.DragOperationType;
				// Copy uses DragPlusCursor and Move uses DragCursor; any other operation type
				// keeps the current cursor. The group drag info is reset first so OnDragEnd sees
				// only item info.
				if( opType == ItemDragOperation.Copy )
					Cursor.Current = this.DragPlusCursor;
				else if( opType == ItemDragOperation.Move )
					Cursor.Current = this.DragCursor;

				this.ItemDragDropInfo.DragItem = item;

				// The drag action will be same as the item drag operation unless
				// the user switches it by pressing some key.
				//
				this.ItemDragDropInfo.DragAction = opType == ItemDragOperation.Move ? ItemDragAction.Move : ItemDragAction.Copy;
			}
			else if( group != null )
			{
				// Clear the item drag drop info
				//
				this.ItemDragDropInfo.Reset( );

				// Set the drag cursor
				//
				Cursor.Current = this.DragCursor;

				// Initialize the group drag drop info
				//
				this.GroupDragDropInfo.DragGroup = group;
			} 

			// Killing before starting means at most one drag scroll timer runs.
			KillDragScrollTimer();
			StartDragScrollTimer(); 

			return true;
		}

		/// <summary>
		/// Called on every mouse move during a drag. Restarting the hover timer makes its interval
		/// count from the last move. Clearing the mouse-down target means the mouse-up that ends a
		/// drag fires no click.
		/// </summary>
		void ISelectionManager.OnDragMove( ref MouseMessageInfo msginfo )
		{
			if ( ! this.isInDragOperation )
				return;

			KillDragHoverTimer();
			StartDragHoverTimer();
			this.lastGroupOrItemToReceiveMouseDown = null;
			
			Point point = new Point( msginfo.X, msginfo.Y );
			// Cursors.No is the default, kept when no valid drop target is found and nothing sets
			// another cursor.
			Cursor cursor = Cursors.No;
			
			UltraExplorerBarItem item = this.objectBeingDragged as UltraExplorerBarItem;
			UltraExplorerBarGroup group = this.objectBeingDragged as UltraExplorerBarGroup;

			this.DoDragScroll( );

			// Resolve the drag drop info
			//
			if ( !RefreshDragDropInfo( point, ref cursor ) )
			{
				// When RefreshDragDropInfo fails, no drag-over event fires and the cursor it left,
				// Cursors.No unless it changed it, is applied.
				Cursor.Current = cursor;
				return;
			}

			// Raise the events if one of the elements is valid
			//
			if( item != null )
			{
				if ( this.ItemDragDropInfo.DropItem != null || this.ItemDragDropInfo.DropGroup != null )
				{
					// The target group is the drop item's group, or the drop group itself when
					// dropping directly on a group.
					UltraExplorerBarGroup dropGroup = this.ItemDragDropInfo.DropItem == null ? this.ItemDragDropInfo.DropGroup : this.ItemDragDropInfo.DropItem.Group;

					// configurableItem is true when the item's resolved style equals the target
					// group's default item style, or when the item sets its own non-Default style.
					// For example, an item whose Settings.Style is Default and whose resolved
					// style differs from the target group's default gives false.
					bool configurableItem = this.ItemDragDropInfo.DragItem.SettingsResolved.Style == dropGroup.DefaultItemStyle;
					if ( this.ItemDragDropInfo.DragItem.Settings.Style != ItemStyle.Default )
						configurableItem = true;

					// The event starts from the item's own drag operation type, not the action
					// stored earlier, and the handler may change it through e.DragAction.
					ItemDragAction itemDragAction = ( item.DragOperationType == ItemDragOperation.Move ? ItemDragAction.Move : ItemDragAction.Copy );
					
					Cursor dragCursor = null;
					Point screenpoint = this.PointToScreen( point );
					ItemDragOverEventArgs e = new ItemDragOverEventArgs( item, configurableItem, itemDragAction, dragCursor, screenpoint, dropGroup );
					FireEvent( UltraExplorerBarEventIds.ItemDragOver, e );

					// Keep the current drag drop info after querying the user
					// about whether to allow the drop or not
					//
					this.ItemDragDropInfo.AllowDrop = e.AllowDrop;
					
					if ( e.DragCursor != null ) cursor = e.DragCursor;
					
					// A disallowed drop clears both drop targets, so OnDragEnd finds nothing to
					// drop on.
					if ( e.AllowDrop == false )
					{
						this.ItemDragDropInfo.DropItem = null;
						this.ItemDragDropInfo.DropGroup = null;

						if ( e.DragCursor == null )
							cursor = Cursors.No;
					}

					// Get the drag action set by the user.
					//
					this.ItemDragDropInfo.DragAction = e.DragAction;
					
					// If user hasn't specified any cursor then resolve it based
					// on the drop location and the drag action
					//
					if ( e.DragCursor == null )
					{
						// Cursor precedence: a cursor from the handler wins. Otherwise, no drop
						// target gives No, Copy gives DragPlusCursor and Move gives DragCursor.
						if ( this.ItemDragDropInfo.DropItem == null && this.ItemDragDropInfo.DropGroup == null )
                            cursor = Cursors.No;
						else if ( e.DragAction == ItemDragAction.Copy )
							cursor = this.DragPlusCursor;
						else if ( e.DragAction == ItemDragAction.Move )
							cursor = this.DragCursor;
					}
				}

				// Resolve the cursor even if the drop item is null
				//
				Cursor.Current = cursor;

                // Repaints the surface that draws the drag feedback: the flyout element when it is
                // open, otherwise the main element.
                if (this.IsNavigationPaneFlyoutVisible)
                    this.NavigationPaneExpansionManager.FlyoutContainerControlElement.DirtyChildElements(true);
                else
                    this.UIElement.DirtyChildElements(true);
			}
			else if( group != null )
			{
				if ( this.GroupDragDropInfo.DropGroup != null )
				{
					cursor = this.DragCursor;
					bool allowDrop = true;
					Cursor dragCursor = null;
					Point screenpoint = this.PointToScreen( point );
					// Next and Last map to After; First and Previous map to Before.
					GroupDropPosition dropPosition = 
                        ( this.GroupDragDropInfo.DropPosition == ItemPosition.Next || this.GroupDragDropInfo.DropPosition == ItemPosition.Last ) ? 
                        GroupDropPosition.After : GroupDropPosition.Before;

					GroupDragOverEventArgs e = new GroupDragOverEventArgs( group, allowDrop, dragCursor, this.GroupDragDropInfo.DropGroup, dropPosition, screenpoint );
					FireEvent( UltraExplorerBarEventIds.GroupDragOver, e );

					// Keep the current drag drop info after querying the user
					// about whether to allow the drop or not
					//
					this.GroupDragDropInfo.AllowDrop = e.AllowDrop;

					if ( e.DragCursor != null ) cursor = e.DragCursor;
					
					if ( e.AllowDrop == false )
					{
						this.GroupDragDropInfo.DropGroup = null;
                        
                        if ( e.DragCursor == null )
                            cursor = Cursors.No;
					}
				}

				// Resolve the cursor even if the drop item is null
				//
				Cursor.Current = cursor;
				// Group drags always repaint the main UI element, never the flyout.
				this.UIElement.DirtyChildElements( true );
			}		
		}

		/// <summary>
		/// When not cancelled, the drop is applied with designer change notifications off and
		/// IsBeingRepositioned set on the dragged object; the finally block restores both even if
		/// the drop throws. Drag state is then cleared by TerminateDragDropOperation.
		/// </summary>
		void ISelectionManager.OnDragEnd( bool cancelled )
		{
			if ( ! this.isInDragOperation )
				return;

			KillDragHoverTimer();

			// Kill the drag scrolling timer
			KillDragScrollTimer();

			if ( !cancelled )
			{
				// Disable the designer change notifications.
				//
				bool changeNotificationsDisabled = this.DesignerChangeNotificationsDisabled;
				this.DesignerChangeNotificationsDisabled = true;

				try
				{
					// Item info is checked first. A group's flag is set only when no drag item is
					// recorded, which matches the reset of the other info done in OnDragStart.
					if ( null != this.ItemDragDropInfo && null != this.ItemDragDropInfo.DragItem )
					{
						this.ItemDragDropInfo.DragItem.IsBeingRepositioned = true;
					}
					else if ( null != this.GroupDragDropInfo && null != this.GroupDragDropInfo.DragGroup )
					{
						this.GroupDragDropInfo.DragGroup.IsBeingRepositioned = true;
					}

					if ( this.objectBeingDragged is UltraExplorerBarItem && this.ItemDragDropInfo.AllowDrop )
					{
                        if ( this.ItemDragDropInfo.DropItem != null || this.ItemDragDropInfo.DropGroup != null )
                        {
                            UltraExplorerBarItem copiedItem = null;

							// Get the old group
							//
							UltraExplorerBarGroup oldGroup = this.ItemDragDropInfo.DragItem.Group;

							// Insert the drag item into the drop item location or group
							//
                            if (this.ItemDragDropInfo.DropItem != null)
							{
								// Move repositions the existing item relative to the drop item,
								// then scrolls the drop item into view.
								if ( this.ItemDragDropInfo.DragAction == ItemDragAction.Move )
								{
#pragma warning disable 618
                                    // Move "drag item" to be positioned in some relationship to the "drop item"
									this.ItemDragDropInfo.DragItem.Reposition( this.ItemDragDropInfo.DropItem, this.ItemDragDropInfo.DropPosition );
									this.ItemDragDropInfo.DropItem.EnsureItemInView( false );
#pragma warning restore 618						
								}
								else if ( this.ItemDragDropInfo.DragAction == ItemDragAction.Copy )
								{
									// Copying needs the drop item's group; without one the method
									// returns and no copy is made.
									if (this.ItemDragDropInfo.DropItem.Group == null) 
                                        return;

									copiedItem = this.ItemDragDropInfo.DragItem.Clone();

									ItemPosition dropPosition = this.ItemDragDropInfo.DropPosition;
									
#pragma warning disable 618
									// The clone is placed by drop position: First at index 0, Last
									// appended, Previous at the drop item's index so the drop item
									// shifts down, and Next just after the drop item.
									switch ( dropPosition )
									{
										case ItemPosition.First:
                                            this.ItemDragDropInfo.DropItem.Group.Items.Insert(0, copiedItem);
											break;
										case ItemPosition.Last:
                                            this.ItemDragDropInfo.DropItem.Group.Items.Add(copiedItem);
                                            break;
										case ItemPosition.Previous:
                                            this.ItemDragDropInfo.DropItem.Group.Items.Insert( this.ItemDragDropInfo.DropItem.Index, copiedItem );
                                            break;
										case ItemPosition.Next:
											// add the item at the end if the new item is dropped after the last item 
											// of the collection.
											//
                                            if ( this.ItemDragDropInfo.DropItem.Index == this.ItemDragDropInfo.DropItem.Group.Items.Count - 1 || this.ItemDragDropInfo.DropItem.Group.Items.Count == 0 )
											{
                                                this.ItemDragDropInfo.DropItem.Group.Items.Add(copiedItem);
											}
											else
											{
                                                this.ItemDragDropInfo.DropItem.Group.Items.Insert(this.ItemDragDropInfo.DropItem.Index + 1, copiedItem);
											}
											break;
									}
#pragma warning restore 618
									
									copiedItem.EnsureItemInView( false );
								}
							}
                            else if ( this.ItemDragDropInfo.DropGroup != null )               
                            {
								// Dropping on a group itself: Move first removes the item from its
								// current group, then the item, or a clone for Copy, is appended
								// to the drop group.
								if ( this.ItemDragDropInfo.DragAction == ItemDragAction.Move )
                                    this.ItemDragDropInfo.DragItem.Group.Items.Remove(this.ItemDragDropInfo.DragItem);

                                UltraExplorerBarItem item;
                                if ( this.ItemDragDropInfo.DragAction == ItemDragAction.Move )
                                    item = this.ItemDragDropInfo.DragItem;
                                else
                                    item = this.ItemDragDropInfo.DragItem.Clone();

                                if ( this.ItemDragDropInfo.DragAction == ItemDragAction.Copy )
                                    copiedItem = item;

                                this.ItemDragDropInfo.DropGroup.Items.Add( item );
							}

							// Raise the the item dropped event after placing the new item
							//
							ItemDragAction dragAction = this.ItemDragDropInfo.DragAction;
                        
							// The dropped event reports the clone for a copy and the original for
							// a move, together with the group the item came from, captured before
							// any change.
							UltraExplorerBarItem itm = copiedItem == null ? this.ItemDragDropInfo.DragItem : copiedItem;
							ItemDroppedEventArgs e = new ItemDroppedEventArgs( itm, dragAction, oldGroup );
							FireEvent( UltraExplorerBarEventIds.ItemDropped, e );

							// Re-adjust the group positions after inserting the new item
							this.VisibleGroupsManager.GroupPositionsDirty = true;
							// Group positions are marked dirty and then recalculated, since groups
							// now hold different items.
							this.VisibleGroupsManager.VerifyVisibleGroups();

							this.UIElement.DirtyChildElements( true );
						}
					}
					else if ( this.objectBeingDragged is UltraExplorerBarGroup && this.GroupDragDropInfo.AllowDrop && this.GroupDragDropInfo.DropGroup != null )
					{
						// The old index is captured before removal so GroupDropped can report
						// where the group came from.
						int oldIndex = this.GroupDragDropInfo.DragGroup.Index;

						// Remove the drag from the old location
						//
						this.Groups.Remove( this.GroupDragDropInfo.DragGroup );

						// Move the drag group to its new location
						//
#pragma warning disable 618

                        int temp = 0;

						switch( this.GroupDragDropInfo.DropPosition )
						{
							case ItemPosition.First:
								this.Groups.Insert( 0, this.GroupDragDropInfo.DragGroup );
								break;
							case ItemPosition.Last:
								this.Groups.Add( this.GroupDragDropInfo.DragGroup );
								break;
							case ItemPosition.Previous:
								// DropGroup.Index is read after the dragged group was removed, so
								// it is an index into the shorter list. For example, moving group
								// 0 before group 3 reads index 2 and inserts there, just before
								// the drop group.
								this.Groups.Insert( this.GroupDragDropInfo.DropGroup.Index, this.GroupDragDropInfo.DragGroup );
								break;
							case ItemPosition.Next :
                                // Next appends when the drop group is now last, otherwise inserts
                                // just after it.
                                temp = this.GroupDragDropInfo.DropGroup.Index;
                                if (temp == this.Groups.Count - 1)
                                    this.Groups.Add(this.GroupDragDropInfo.DragGroup);
                                else
                                    this.Groups.Insert(temp + 1, this.GroupDragDropInfo.DragGroup);
								break;
						}
#pragma warning restore 618
						this.GroupDragDropInfo.DragGroup.EnsureGroupInView( );

						GroupDroppedEventArgs e = new GroupDroppedEventArgs( this.GroupDragDropInfo.DragGroup, oldIndex );
						FireEvent( UltraExplorerBarEventIds.GroupDropped, e );
					}
				} 
				finally
				{
					if ( null != this.ItemDragDropInfo && null != this.ItemDragDropInfo.DragItem )
					{
						this.ItemDragDropInfo.DragItem.IsBeingRepositioned = false;
					}
					else if ( null != this.GroupDragDropInfo && null != this.GroupDragDropInfo.DragGroup )
					{
						this.GroupDragDropInfo.DragGroup.IsBeingRepositioned = false;
					}

					this.DesignerChangeNotificationsDisabled = changeNotificationsDisabled;
				}
			}

			// Drag is complete, so clear all drag drop information.
			//
			this.TerminateDragDropOperation( );
		}

		/// <summary>
		/// The selection limit is never reported as exceeded.
		/// </summary>
		bool ISelectionManager.IsMaxSelectedItemsExceeded( ISelectableItem item )
		{
			return false;
		}
		
			
		bool ISelectionManager.DoesDragNeedScrollVertical( Point mouseLocation, ref int timerInterval )
		{
			return false;
		}


		#endregion

		#region Navigation Pane

		#region GetLastNavigationGroupWithHeader

		/// <summary>
		/// Starts at visible index NavigationGroupHeaderCount - 1 and walks backward to the first
		/// group whose header is visible. For example, a count of 3 where group 2 hides its header
		/// and group 1 shows it returns group 1. Returns null outside the navigation pane style,
		/// when the count is zero, or when no group in range shows its header.
		/// </summary>
		internal UltraExplorerBarGroup GetLastNavigationGroupWithHeader()
		{
			if ( this.Style != UltraExplorerBarStyle.OutlookNavigationPane )
                return null;

			if (0 == this.Metrics.NavigationPane.NavigationGroupHeaderCount)
				return null;

			int index = this.Metrics.NavigationPane.NavigationGroupHeaderCount - 1;

			// get the group at the index specified in NavigationGroupHeaderCount, then continue to get the previous 
			// group until we find one that has a visible header (or we don't have a group to evaluate).
			UltraExplorerBarGroup group = VisibleGroups[ index ];
			while (group != null && false == group.SettingsResolved.HeaderVisible)
			{   
				if ( group.VisibleIndex > 0 )
					group = VisibleGroups[ group.VisibleIndex - 1 ];
				else
					group = null;
			}
			return group;
		}

		#endregion //GetLastNavigationGroupWithHeader

		#region GetAccessibleObjectAboveOverflowArea

		/// <summary>
		/// The accessible object above the overflow area is the last group with a visible header,
		/// or the splitter bar when there is no such group.
		/// </summary>
		internal AccessibleObject GetAccessibleObjectAboveOverflowArea()
		{
			UltraExplorerBarGroup lastGroupWithHeader = this.GetLastNavigationGroupWithHeader();
			if ( null != lastGroupWithHeader )
				return lastGroupWithHeader.AccessibilityObject;
			else
				return SplitterBarAccessibleObject;
		}
		#endregion //GetAccessibleObjectAboveOverflowArea

		#region GetFirstOverflowGroup

		/// <summary>
		/// The first overflow group is the visible group after the last header group. With no
		/// header group it is visible group 0; when the last header group is also the last visible
		/// group, there is none. For example, five visible groups with the last header at index 2
		/// gives the group at index 3.
		/// </summary>
		internal UltraExplorerBarGroup GetFirstOverflowGroup()
		{
			if ( this.Style != UltraExplorerBarStyle.OutlookNavigationPane || this.VisibleGroups.Count == 0)
				return null;

			UltraExplorerBarGroup firstOverflowGroup = null;

			UltraExplorerBarGroup lastGroupWithHeader = this.GetLastNavigationGroupWithHeader();
			// no navigation groups -- the 1st group is considered the first overflow group
			if (null == lastGroupWithHeader)
			{
				firstOverflowGroup = this.VisibleGroups[ 0 ];
			}
			else if ( lastGroupWithHeader.VisibleIndex != this.VisibleGroups.Count-1 )
			{
				// there are still overflow groups
				firstOverflowGroup = this.VisibleGroups[ lastGroupWithHeader.VisibleIndex + 1 ];
			}

			return firstOverflowGroup;
		}
		
		#endregion //GetFirstOverflowGroup
		
		#region GetNextVisibleGroup
		/// <summary>
		/// The group must be in VisibleGroups, since its neighbour is found by VisibleIndex; null
		/// is returned at either end.
		/// </summary>
		internal UltraExplorerBarGroup GetNextVisibleGroup( UltraExplorerBarGroup group )
		{
			if (this.IsLastVisibleGroup(group))
				return null;
			else
				return this.VisibleGroups[ group.VisibleIndex + 1];
		}
		#endregion //GetNextVisibleGroup
		
		#region GetPreviousVisibleGroup	
		internal UltraExplorerBarGroup GetPreviousVisibleGroup( UltraExplorerBarGroup group )
		{
            if ( this.IsFirstVisibleGroup( group ) )
                return null;
			else
				return this.VisibleGroups[ group.VisibleIndex - 1];
		}

		#endregion //GetPreviousVisibleGroup	

		#region IsLastVisibleGroup
		internal bool IsLastVisibleGroup( UltraExplorerBarGroup group )
		{
			return group.VisibleIndex == this.VisibleGroups.Count - 1;
		}
		#endregion //IsLastVisibleGroup
		
		#region IsFirstVisibleGroup
		internal bool IsFirstVisibleGroup( UltraExplorerBarGroup group )
		{
			return group.VisibleIndex == 0;
		}
		#endregion //IsFirstVisibleGroup

		#endregion // Navigation Pane

        #region GetAccessibleIndex

        /// <summary>
        /// Linear search over this control's accessible children. A match on the group's accessible
        /// object or on its overflow button object returns that position, and -1 means neither was
        /// found.
        /// </summary>
        private int GetAccessibleIndex(UltraExplorerBarGroup group)
        {
            for (int i = 0; i < this.AccessibilityObject.GetChildCount(); i++)
            {
                if (this.AccessibilityObject.GetChild(i) == group.AccessibilityObject)
                    return i;

                // Also returns the index of the overflow object.
                if (this.AccessibilityObject.GetChild(i) == group.OverflowButtonAccesibleObject)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Same search for an item's accessible object; -1 when it is not a direct child of this
        /// control.
        /// </summary>
        private int GetAccessibleIndex(UltraExplorerBarItem item)
        {
            for (int i = 0; i < this.AccessibilityObject.GetChildCount(); i++)
            {
                if (this.AccessibilityObject.GetChild(i) == item.AccessibilityObject)
                    return i;
            }

            return -1;
        }

        #endregion //GetAccessibleIndex
	}
	#endregion // UltraExplorerBar

}
