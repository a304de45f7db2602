/*
 * Builds and drives the context menus of the explorer bar: an item menu, a group menu, a
 * navigation-pane menu, an "other" menu with only Add Group, and the navigation pane's
 * quick-customize menu. The fixed menus are created on first access and then reused, and each get
 * refreshes their touch metrics and right-to-left setting. Menu entries are found by their
 * MergeOrder value, not by reference, so the enabling code and the click handlers only need the
 * ContextMenuItemType mapping. The handlers act on LastContextMenuGroup and LastContextMenuItem,
 * which must be set before a menu is shown. ShowGroupContextMenuHelper does this just before it
 * shows the group menu.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Configuration;

using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;
using System.Management;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Touch;
using Infragistics.Win.IGControls;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region UltraExplorerBar Class
	public partial class UltraExplorerBar : UltraControlBase,
        IUltraLicensedComponent,
        IImageListProvider,
        ISupportInitialize,
		ICodeDomSerializableEX,
		ISelectionManager, 
		IItemContainer,
        System.Configuration.IPersistComponentSettings,
        IValidatorClient
		,Infragistics.Win.Touch.IGestureConsumer
        ,INotificationBadgeSettingsOwner
    {
		#region Private Properties

			#region ItemContextMenu

            /// <summary>
            /// Lazily built item menu with Remove and Rename entries; the enabled state of both is
            /// recomputed on every get, so callers should read this property only after
            /// LastContextMenuItem points at the item that was right-clicked.
            /// </summary>
            internal IGContextMenu ItemContextMenu
			{
				get
				{
					// The entries are created only once, so later changes to resource strings or
					// handlers take effect only for a new control instance.
					if ( this.itemContextMenu == null )
					{
						this.itemContextMenu = new IGContextMenu();
						MenuItem newMenuItem = null;

						// remove item
						newMenuItem = new IGMenuItem(SR.GetString("ContextMenu_RemoveItem"), new EventHandler(this.OnContextMenuRemoveItem));                        
                        newMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RemoveItem);
						this.itemContextMenu.MenuItems.Add ( newMenuItem );

						// rename item
						newMenuItem = new IGMenuItem(SR.GetString("ContextMenu_RenameItem"), new EventHandler(this.OnContextMenuRenameItem));
                        newMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RenameItem);
						this.itemContextMenu.MenuItems.Add ( newMenuItem );	
					}

					// Entries are matched by MergeOrder, so an entry added by other code with a
					// different MergeOrder keeps whatever Enabled state it already had.
					foreach (MenuItem menuItem in this.itemContextMenu.MenuItems)
					{
						// Remove needs a current item that is not being edited in place; Rename
						// also needs AllowEdit and a non-separator style. When LastContextMenuItem
						// resolves to null (none, or disabled), both entries are disabled.
						if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RemoveItem) )
							menuItem.Enabled = LastContextMenuItem != null && LastContextMenuItem.IsInEditMode == false;
						if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RenameItem) )
							menuItem.Enabled = LastContextMenuItem != null && LastContextMenuItem.SettingsResolved.AllowEdit  && LastContextMenuItem.SettingsResolved.Style != ItemStyle.Separator && LastContextMenuItem.IsInEditMode == false;
					}
                    
                    // Refreshed on every access so that changes to touch mode or RightToLeft after
                    // the menu was first built are still applied.
                    this.itemContextMenu.TouchMetricsEnabled = this.AreTouchMetricsEnabled;
                    this.itemContextMenu.RightToLeft = this.RightToLeft;

                    return this.itemContextMenu;
				}
			}

			#endregion //ItemContextMenu

			#region LastContextMenuGroup

			/// <summary>
			/// Remembers the group the last context menu was opened for. The getter never returns a
			/// group whose EnabledResolved is false.
			/// </summary>
			internal UltraExplorerBarGroup LastContextMenuGroup
			{
				get
				{
					UltraExplorerBarGroup group = this.lastContextMenuGroup;
					// A disabled group is dropped from the field, not just hidden from this call,
					// so it stays null even if the group is enabled again later.
					if ( null != group && ! group.EnabledResolved )
						this.lastContextMenuGroup = group = null;

					return group;
				}
				set
				{
					this.lastContextMenuGroup = value;
				}
			}

			#endregion //LastContextMenuGroup

			#region LastContextMenuItem

			/// <summary>
			/// Same pattern as LastContextMenuGroup, but an item counts as disabled through
			/// SettingsResolved.Enabled, and a disabled item is cleared from the field permanently.
			/// </summary>
			internal UltraExplorerBarItem LastContextMenuItem
			{
				get
				{
					UltraExplorerBarItem item = this.lastContextMenuItem;
					// Clearing here makes every handler that checks LastContextMenuItem for null
					// treat a disabled item as if no item had been right-clicked.
					if ( null != item && ! item.SettingsResolved.Enabled )
						item = this.lastContextMenuItem = null;

					return item;
				}
				set
				{
					this.lastContextMenuItem = value;
				}
			}

			#endregion //LastContextMenuItem
			
			#region NavigationContextMenu

            /// <summary>
            /// Navigation-pane menu with Open In New Window and Navigation Pane Options. Unlike the
            /// item menu, its entries are never enabled or disabled here.
            /// </summary>
            internal IGContextMenu NavigationContextMenu
			{
				get
				{
					// Built once; only the touch and right-to-left settings below are refreshed on
					// each get.
					if ( this.navigationContextMenu == null )
					{
						this.navigationContextMenu = new IGContextMenu();
						MenuItem newMenuItem = null;

						// open new window
						newMenuItem = new IGMenuItem(SR.GetString("NavigationContextMenu_OpenInNewWindow"), new EventHandler(this.OnNavigationContextMenuOpenInNewWindow));
                        newMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.OpenInNewWindow);
						this.navigationContextMenu.MenuItems.Add ( newMenuItem );

						// navigation pane options
						newMenuItem = new IGMenuItem(SR.GetString("NavigationContextMenu_NavigationPaneOptions"), new EventHandler(this.OnNavigationContextMenuNavigationPaneOptions));
                        newMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.NavigationPaneOptions);
						this.navigationContextMenu.MenuItems.Add ( newMenuItem );
					}
                                        
                    this.navigationContextMenu.TouchMetricsEnabled = this.AreTouchMetricsEnabled;
                    this.navigationContextMenu.RightToLeft = this.RightToLeft;

                    return this.navigationContextMenu;
        		}
			}
			
			#endregion //NavigationContextMenu

			#region NavigationOverflowAreaQuickCustomizeMenu

            internal IGContextMenu NavigationOverflowAreaQuickCustomizeMenu
			{
				// The menu is always reused, but its items are re-created
				// every time the menu is requested (since the user can hide/show groups).
				//
				get
				{
					if ( this.navigationOverflowAreaQuickCustomizeMenu == null )
						this.navigationOverflowAreaQuickCustomizeMenu = new IGContextMenu();

                    this.navigationOverflowAreaQuickCustomizeMenu.TouchMetricsEnabled = this.AreTouchMetricsEnabled;
                    this.navigationOverflowAreaQuickCustomizeMenu.RightToLeft = this.RightToLeft;

                    // Clearing first is required because PopulateQuickCustomizeMenu only appends,
                    // so without it each request would stack another full set of entries.
                    this.navigationOverflowAreaQuickCustomizeMenu.MenuItems.Clear();
                    this.PopulateQuickCustomizeMenu(this.navigationOverflowAreaQuickCustomizeMenu);

                    return this.navigationOverflowAreaQuickCustomizeMenu;
				}
			}

			#endregion //NavigationOverflowAreaQuickCustomizeMenu

			#region OtherContextMenu

            /// <summary>
            /// Menu shown outside groups and items; its single Add Group entry is always enabled.
            /// </summary>
            internal IGContextMenu OtherContextMenu
			{
				get
				{
					if ( this.otherContextMenu == null )
					{
						this.otherContextMenu = new IGContextMenu();
						MenuItem newMenuItem = null;

						// add group
						newMenuItem = new IGMenuItem(SR.GetString("ContextMenu_AddGroup"), new EventHandler(this.OnContextMenuAddGroup));
                        newMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.AddGroup);
						this.otherContextMenu.MenuItems.Add ( newMenuItem );
					}

                    this.otherContextMenu.TouchMetricsEnabled = this.AreTouchMetricsEnabled;
                    this.otherContextMenu.RightToLeft = this.RightToLeft;
                                        
                    return this.otherContextMenu;
				}
			}

			
			#endregion //OtherContextMenu

        #endregion //Private Properties
        
        #region Private Methods

			#region Context Menu

			/// <summary>
			/// Appends a new group and scrolls it into view. The null check covers an Add that
			/// returns no group.
			/// </summary>
			private void OnContextMenuAddGroup( object sender, EventArgs e )
			{
				UltraExplorerBarGroup newGroup = this.Groups.Add();
				if ( newGroup != null )
					newGroup.EnsureGroupInView();
			}

			/// <summary>
			/// Removes LastContextMenuGroup after a Yes/No confirmation whose default button is No.
			/// The IndexOf check skips a group that has already left this control's Groups
			/// collection.
			/// </summary>
			private void OnContextMenuRemoveGroup( object sender, EventArgs e )
			{
				// Prompt the User to continue
				//
				if ( this.LastContextMenuGroup != null && this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					// The group's text is formatted into the confirmation message.
					DialogResult result = UltraMessageBox.UltraMessageBoxManager.Show(
						this,
						SR.GetString( "ConfirmGroupRemove", this.LastContextMenuGroup.Text ),
						SR.GetString( "ConfirmGroupRemoveTitle" ),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );

					if ( result == DialogResult.Yes )
					{
						// After the removal the visible-groups list is marked dirty and the child
						// UI elements are dirtied, so the next layout pass rebuilds the group
						// list.
						this.Groups.Remove( this.LastContextMenuGroup );
                        this.VisibleGroupsManager.VisibleGroupsDirty = true;
                        if (this.UIElement != null)
                            this.UIElement.DirtyChildElements(true);
                    }
				}
			}

			/// <summary>
			/// Starts in-place renaming of LastContextMenuGroup, but only while the group still has
			/// an explorer bar and is still in Groups.
			/// </summary>
			private void OnContextMenuRenameGroup( object sender, EventArgs e  )
			{
				// Let the User enter a new name
				//
				if ( this.LastContextMenuGroup != null &&
					 this.LastContextMenuGroup.ExplorerBar != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					// We now have in-place editing, which is much more desireable than bringing up a dialog
					//                  
					this.LastContextMenuGroup.Rename();
				}
			}

			/// <summary>
			/// Adds an empty item to the last right-clicked group and scrolls to it. The true
			/// argument is passed straight to EnsureItemInView.
			/// </summary>
			private void OnContextMenuAddItem( object sender, EventArgs e  )
			{
				if ( this.LastContextMenuGroup != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{	
					UltraExplorerBarItem newItem = this.LastContextMenuGroup.Items.Add();
					if ( newItem != null )
						newItem.EnsureItemInView(true);			
				}
			}
			
		
			/// <summary>
			/// Each of the five style handlers sets Settings.Style on the last group only when the
			/// clicked entry was not already checked. PrepareGroupContextMenuEntries checks the
			/// entry that matches the resolved style, so choosing the current style leaves Settings
			/// untouched.
			/// </summary>
			private void OnContextMenuSmallImages( object sender, EventArgs e )
			{
				if ( this.LastContextMenuGroup != null &&
					this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					MenuItem menuItem = sender as MenuItem;
					// A sender that is not a MenuItem is ignored rather than treated as a click.
					if(menuItem != null && menuItem.Checked == false)
					{
						this.LastContextMenuGroup.Settings.Style = GroupStyle.SmallImages;
					}
				}
			}

			private void OnContextMenuSmallImagesWithText( object sender, EventArgs e )
			{
				if ( this.LastContextMenuGroup != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					MenuItem menuItem = sender as MenuItem;
					if(menuItem != null && menuItem.Checked == false)
					{
						this.LastContextMenuGroup.Settings.Style = GroupStyle.SmallImagesWithText;
					}
				}
			}

			private void OnContextMenuLargeImages( object sender, EventArgs e )
			{
				if ( this.LastContextMenuGroup != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					MenuItem menuItem = sender as MenuItem;
					if(menuItem != null && menuItem.Checked == false)
					{
						this.LastContextMenuGroup.Settings.Style = GroupStyle.LargeImages;
					}
				}
			}

			private void OnContextMenuLargeImagesWithText( object sender, EventArgs e )
			{
				if ( this.LastContextMenuGroup != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					MenuItem menuItem = sender as MenuItem;
					if(menuItem != null && menuItem.Checked == false)
					{
						this.LastContextMenuGroup.Settings.Style = GroupStyle.LargeImagesWithText;
					}
				}
			}

			private void OnContextMenuLargeImagesWithTextBelow( object sender, EventArgs e )
			{
				if ( this.LastContextMenuGroup != null &&
					 this.Groups.IndexOf( this.LastContextMenuGroup ) > -1 )
				{
					MenuItem menuItem = sender as MenuItem;
					if(menuItem != null && menuItem.Checked == false)
					{
						this.LastContextMenuGroup.Settings.Style = GroupStyle.LargeImagesWithTextBelow;
					}
				}
			}


			/// <summary>
			/// Removes LastContextMenuItem from its own group's Items after confirmation. The
			/// ExplorerBar check skips an item that is no longer attached to a control.
			/// </summary>
			private void OnContextMenuRemoveItem( object sender, EventArgs e )
			{
				// Prompt the User to continue
				//
				if ( this.LastContextMenuItem != null && this.LastContextMenuItem.ExplorerBar != null )
				{
					DialogResult result = UltraMessageBox.UltraMessageBoxManager.Show(
						this,
						SR.GetString( "ConfirmItemRemove", this.LastContextMenuItem.Text ),
						SR.GetString( "ConfirmItemRemoveTitle" ),
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );

					// The item is removed through its Group, so this relies on an item with an
					// ExplorerBar also having a Group.
					if ( result == DialogResult.Yes )
						this.LastContextMenuItem.Group.Items.Remove( this.LastContextMenuItem );
				}
			}

			/// <summary>
			/// Starts in-place editing of the item; Rename is enabled in ItemContextMenu only when
			/// AllowEdit is resolved true.
			/// </summary>
			private void OnContextMenuRenameItem( object sender, EventArgs e )
			{
				// Let the User enter a new name
				//
				if ( this.LastContextMenuItem != null && this.LastContextMenuItem.ExplorerBar != null )
				{
					// We now have in-place editing, which is much more desireable than bringing up a dialog
					//    
					this.LastContextMenuItem.Rename();
				}
			}

			#endregion //Context Menu

            #region Methods

			/// <summary>
			/// Prepares the specified context menu to have its entries enabled/disabled based on the last context menu group
			/// </summary>
			private void PrepareGroupContextMenuEntries( ContextMenu groupContextMenu )
			{
				// Loop through the enabled and disabled context menu entries
				//
				foreach ( MenuItem menuItem in groupContextMenu.MenuItems )
				{                
					// Remove Group needs a current group that is not in edit mode. Rename Group
					// also needs the resolved AllowEdit.
					if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RemoveGroup) )
						menuItem.Enabled = this.LastContextMenuGroup != null && this.LastContextMenuGroup.IsInEditMode == false;
					if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RenameGroup) )
						menuItem.Enabled = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.AllowEdit && this.LastContextMenuGroup.IsInEditMode == false;
					// Add Item and all five style entries are disabled for a group that hosts a
					// control, since such a group shows a control rather than items.
					if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.AddItem) ||
						menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImages) ||
						menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImagesWithText) ||
						menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImages) ||
						menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithText) ||
						menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithTextBelow) )
						menuItem.Enabled = this.LastContextMenuGroup != null && this.LastContextMenuGroup.IsControlContainer == false;               
					// The style entries act like radio buttons: at most one is checked, the one
					// equal to the resolved style. With no current group, none is checked.
					if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImages) )                
                        menuItem.Checked = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.Style == GroupStyle.SmallImages;                    
					else if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImagesWithText) )
                        menuItem.Checked = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.Style == GroupStyle.SmallImagesWithText;
					else if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImages) )
                        menuItem.Checked = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.Style == GroupStyle.LargeImages;
					else if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithText) )
                        menuItem.Checked = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.Style == GroupStyle.LargeImagesWithText;
					else if ( menuItem.MergeOrder == UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithTextBelow) )
                        menuItem.Checked = this.LastContextMenuGroup != null && this.LastContextMenuGroup.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow;
				}
			}

            /// <summary>
            /// Appends the standard group entries in a fixed order: Add, Remove and Rename Group, a
            /// separator, Add Item, a separator, then the five styles. It never clears the menu, so
            /// calling it twice on one menu duplicates every entry.
            /// </summary>
            private void PopulateGroupMenuWithStandardItems(System.Windows.Forms.ContextMenu contextMenu)
			{
				MenuItem menuItem = null;

				// Add Group
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_AddGroup"), new EventHandler(this.OnContextMenuAddGroup))
				{
                    MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.AddGroup)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Remove Group
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_RemoveGroup"), new EventHandler(this.OnContextMenuRemoveGroup))
				{
                    MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RemoveGroup)
				};
				contextMenu.MenuItems.Add( menuItem );
				
				// Rename Group
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_RenameGroup"), new EventHandler(this.OnContextMenuRenameGroup))
				{
                    MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.RenameGroup)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Add Separator
				menuItem = new IGMenuItem("-");
				// Separators get no MergeOrder, so PrepareGroupContextMenuEntries leaves them as
				// they are.
				contextMenu.MenuItems.Add( menuItem );

				// Add Item
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_AddItem"), new EventHandler(this.OnContextMenuAddItem))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.AddItem)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Add Separator
				menuItem = new IGMenuItem("-");
				contextMenu.MenuItems.Add( menuItem );

				// Small Images
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_SmallImages"), new EventHandler(this.OnContextMenuSmallImages))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImages)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Small Images With Text
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_SmallImagesWithText"), new EventHandler(this.OnContextMenuSmallImagesWithText))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.SmallImagesWithText)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Large Images
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_LargeImages"), new EventHandler(this.OnContextMenuLargeImages))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImages)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Large Images With Text
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_LargeImagesWithText"), new EventHandler(this.OnContextMenuLargeImagesWithText))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithText)
				};
				contextMenu.MenuItems.Add( menuItem );

				// Large Images With Text Below
				menuItem = new IGMenuItem(SR.GetString("ContextMenu_LargeImagesWithTextBelow"), new EventHandler(this.OnContextMenuLargeImagesWithTextBelow))
				{
					MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.LargeImagesWithTextBelow)
				};
				contextMenu.MenuItems.Add( menuItem );
				
			}

			/// <summary>
			/// Fires ContextMenuInitializing, records the group, prepares the entries and shows the
			/// menu at the mouse. Nothing is shown when default menus are turned off, when the
			/// event is cancelled, when the handler sets the menu to null, or when no entry is
			/// enabled.
			/// </summary>
			private void ShowGroupContextMenuHelper( IGContextMenu groupContextMenu, UltraExplorerBarGroup group, ClickArea clickArea )
			{
				// Returns before the event is fired, so handlers see no ContextMenuInitializing at
				// all in this case.
				if ( false == this.ShouldDisplayDefaultContextMenu )
					return;

				// A ContextMenu counts as custom only when one is assigned and the
				// dummyContextMenuIsSet flag is false. Handlers receive this through the event
				// args.
				bool hasCustomContextMenu = this.ContextMenu != null && this.dummyContextMenuIsSet == false;

				// The item argument is null because this path is only for group menus.
				CancelableContextMenuInitializingEventArgs eventArgs =
					new CancelableContextMenuInitializingEventArgs( this, groupContextMenu, clickArea, hasCustomContextMenu, group, null );
				this.FireEvent( UltraExplorerBarEventIds.ContextMenuInitializing, eventArgs );

				if ( eventArgs.Cancel )
					return;

				// Set only after a non-cancelled event, so a cancel keeps the previous group and
				// item. The item is cleared so item-based handlers cannot act on an item from an
				// earlier menu.
				this.LastContextMenuGroup = group;
				this.LastContextMenuItem = null;

				// A handler that sets ContextMenu to null suppresses the menu, but
				// LastContextMenuGroup is already updated at this point.
				if ( eventArgs.ContextMenu == null )
					return;

				// A handler may substitute its own menu. Only the default group menu has its
				// entries enabled and checked here; a substituted menu is shown as it is.
				if ( eventArgs.ContextMenu == groupContextMenu )
					this.PrepareGroupContextMenuEntries( eventArgs.ContextMenu );

				// Only show the menu if at least one of its entries is enabled
				//
				bool hasEnabledEntries = false;
				foreach ( MenuItem menuItem in eventArgs.ContextMenu.MenuItems )
				{
					if ( menuItem.Enabled )
					{
						hasEnabledEntries = true;
						break;
					}
				}

				if ( hasEnabledEntries )
				{
					this.VerifyDefaultContextMenusStyle();
					// The mouse position is converted from screen to client coordinates because
					// Show takes a position relative to this control.
					eventArgs.ContextMenu.Show( this, this.PointToClient( Control.MousePosition ) );
				}
			}

			#endregion //Methods            
        #endregion //Private Methods


        #region NavigationPane

            #region Private Methods

			/// <summary>
			/// Both the navigation menu and the quick-customize menu open the same options dialog.
			/// </summary>
			private void OnNavigationContextMenuNavigationPaneOptions( object sender, EventArgs e )
			{
				this.DisplayNavigationPaneOptionsDialog();
			}

			/// <summary>
			/// Uses the lastNavigationContextMenuGroup field directly rather than a property, so no
			/// enabled check is applied to the group passed in the event.
			/// </summary>
			private void OnNavigationContextMenuOpenInNewWindow( object sender, EventArgs e )
			{
				OpenInNewWindowEventArgs eventArgs 
					= new OpenInNewWindowEventArgs( this.lastNavigationContextMenuGroup );
				this.FireEvent( UltraExplorerBarEventIds.OpenInNewWindow, eventArgs );
			}

		

			/// <summary>
			/// Toggles the visibility of the group that the clicked Add or Remove Buttons entry
			/// stands for. The group's index is recovered by subtracting GROUP_MENUITEM_ID_BASE
			/// from the entry's MergeOrder.
			/// </summary>
			private void OnQuickCustomizeGroupClicked(object sender, EventArgs e)
			{
				Infragistics.Win.IGControls.IGMenuItem menuItem = sender as Infragistics.Win.IGControls.IGMenuItem;

				if( null == menuItem )
				{
					Debug.Fail( "sender is not a MenuItem in OnQuickCustomizeGroupClicked." );
					return;
				}
				// Entries below the base value come from elsewhere and are rejected with a debug
				// failure instead of being used as an index.
				if( menuItem.MergeOrder < GROUP_MENUITEM_ID_BASE || 
					menuItem.MergeOrder > menuItem.MergeOrder + this.Groups.Count )
				{
					Debug.Fail( "group indexer is out of range." );
					return;
				}

				// The index is a position in Groups, not in VisibleGroups, because
				// PopulateQuickCustomizeMenu numbers the entries by their Groups index. For
				// example, an entry with MergeOrder GROUP_MENUITEM_ID_BASE + 2 toggles Groups[2].
				this.ToggleGroupVisibility( this.Groups[ menuItem.MergeOrder - GROUP_MENUITEM_ID_BASE ] );
			}
			

		
			private void OnQuickCustomizeNavigationPaneOptions( object sender, EventArgs e )
			{
				this.DisplayNavigationPaneOptionsDialog( );
			}

			/// <summary>
			/// Lowers the maximum header count to one less than the number of headers the metrics
			/// currently show. For example, 4 shown headers gives NavigationMaxGroupHeaders 3.
			/// </summary>
			private void OnQuickCustomizeShowFewerButtons( object sender, EventArgs e )
			{
				// Only supports modifying the Outlook style
				if ( false == this.IsOutlookNavigationPaneStyle )
					return;

				// CanShowFewerNavigationButtons guards this, so the count is not lowered when the
				// guard is false.
				if( this.CanShowFewerNavigationButtons )
					this.NavigationMaxGroupHeaders = this.Metrics.NavigationPane.NavigationGroupHeaderCount - 1;
			}

			/// <summary>
			/// Raises the header limit by one, but only for the Outlook navigation style and only
			/// when more buttons can be shown.
			/// </summary>
			private void OnQuickCustomizeShowMoreButtons( object sender, EventArgs e )
			{
                // Only supports modifying the Outlook style
                if ( false == this.IsOutlookNavigationPaneStyle )
					return;
				// If we can show more buttons, increment that count.
				if (this.CanShowMoreNavigationButtons)
				{
					// Reaching the full visible-group count stores -1 instead of the number. For
					// example, with 4 headers shown and 5 visible groups the new value 5 equals
					// the count, so -1 is stored; with 7 visible groups 5 is stored.
					int newMaxHeaders = this.Metrics.NavigationPane.NavigationGroupHeaderCount + 1;
                    // If we are setting this to the actual number of groups to show, we should reset it to the default (-1).
                    if ( newMaxHeaders == this.VisibleGroups.Count )
                        this.NavigationMaxGroupHeaders = -1;
                    else
						this.NavigationMaxGroupHeaders = newMaxHeaders;
				}
			}

			/// <summary>
			/// Selects a group that was pushed out of both the header area and the overflow area.
			/// The entry's MergeOrder minus BUMPED_GROUP_MENUITEM_ID_BASE gives the group's
			/// position in VisibleGroups.
			/// </summary>
			private void OnQuickCustomizeBumpedGroupClicked(object sender, EventArgs e)
			{
				Infragistics.Win.IGControls.IGMenuItem menuItem = sender as Infragistics.Win.IGControls.IGMenuItem;

				if( null == menuItem )
				{
					Debug.Fail( "sender is not a MenuItem in OnQuickCustomizeGroupClicked." );
					return;
				}
				if( menuItem.MergeOrder < BUMPED_GROUP_MENUITEM_ID_BASE || 
					menuItem.MergeOrder > menuItem.MergeOrder + this.VisibleGroups.Count )
				{
					Debug.Fail( "group indexer is out of range." );
					return;
				}

                // EnabledResolved is checked again at click time, because it may have changed
                // after the menu was built.
                UltraExplorerBarGroup group = this.VisibleGroupsManager.VisibleGroups[menuItem.MergeOrder - BUMPED_GROUP_MENUITEM_ID_BASE] as UltraExplorerBarGroup;
				if (null != group && group.EnabledResolved)
					this.SelectedGroup = group;
			}

			/// <summary>
			/// Appends the quick-customize entries: Show More and Show Fewer Buttons, an optional
			/// Navigation Pane Options entry, an Add or Remove Buttons submenu, then the bumped
			/// groups. The MergeOrder values it assigns are what the click handlers decode.
			/// </summary>
			private void PopulateQuickCustomizeMenu( IGContextMenu contextMenu )
			{
				IGMenuItem menuItem = null;

				// Show More Buttons
				menuItem = new IGMenuItem(SR.GetString("NavigationQuickCustomizeMenu_ShowMoreButtons"), new EventHandler(this.OnQuickCustomizeShowMoreButtons));
				menuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.ShowMoreButtons);
				// Enabled is computed once when the menu is built, so it reflects the state at the
				// moment the menu was requested.
				menuItem.Enabled = this.CanShowMoreNavigationButtons;
				menuItem.Image = this.QuickCustomizeMenuShowMoreButtonsImage;
				contextMenu.MenuItems.Add( menuItem );

				// Show Fewer Buttons
				menuItem = new IGMenuItem(SR.GetString("NavigationQuickCustomizeMenu_ShowFewerButtons"), new EventHandler(this.OnQuickCustomizeShowFewerButtons));
				menuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.ShowFewerButtons);
				menuItem.Enabled = this.CanShowFewerNavigationButtons;
				menuItem.Image = this.QuickCustomizeMenuShowFewerButtonsImage;
				contextMenu.MenuItems.Add( menuItem );

				// Navigation Pane Options
				if ( this.NavigationAllowGroupReorder || this.TotalGroupsThatAllowHiding > 0 )
				{
					// Offered only when reordering is allowed or at least one group may be hidden,
					// the two things the options dialog changes here.
					menuItem = new IGMenuItem(SR.GetString("NavigationQuickCustomizeMenu_NavigationPaneOptions"), new EventHandler(this.OnQuickCustomizeNavigationPaneOptions));
					menuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.NavigationPaneOptions);
					contextMenu.MenuItems.Add( menuItem );
				}

				// Add or Remove Buttons, with one entry for each group that may be hidden
				IGMenuItem addOrRemoveMenuItem = new IGMenuItem(SR.GetString("NavigationQuickCustomizeMenu_AddOrRemoveButtons"));
				addOrRemoveMenuItem.MergeOrder = UltraExplorerBarUtility.ContextMenuItemTypeToMergeOrder(ContextMenuItemType.AddOrRemoveButtons);

				// Counts the submenu entries, so that an empty Add or Remove Buttons submenu is
				// never added.
				int hideableGroupCount = 0;
				for ( int i = 0; i < this.Groups.Count; i++ )
				{
					UltraExplorerBarGroup group = this.Groups[i];
					// Groups that may not be hidden get no entry, but the loop index still
					// advances, so each MergeOrder keeps matching the group's Groups index.
					if ( false == group.SettingsResolved.NavigationAllowHide )
						continue;

					menuItem = new IGMenuItem(group.Text, new EventHandler(this.OnQuickCustomizeGroupClicked));
					// Example: with three groups where group 1 does not allow hiding, the entries
					// get GROUP_MENUITEM_ID_BASE + 0 and + 2.
					menuItem.MergeOrder = GROUP_MENUITEM_ID_BASE + i;

					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.Image;
					// Only the Image property is resolved for the group header. The image is taken
					// from the overflow-button image list, and the control's default overflow
					// image is used when the group has none.
					group.ResolveHeaderAppearance( ref appData, ref flags, false, false, false, false, false, false );

					Image image = null;
					if ( appData.Image != null )
						image = appData.GetImage( group.NavigationOverflowButtonImageList );
					else
						image = this.DefaultNavigationOverflowButtonImage;

					// The check mark shows the group's current Visible state, which the click
					// handler then toggles.
					menuItem.Checked = group.Visible;
					menuItem.Image = image;
					addOrRemoveMenuItem.MenuItems.Add( menuItem );
					hideableGroupCount++;
				}

				if ( hideableGroupCount > 0 )
					contextMenu.MenuItems.Add( addOrRemoveMenuItem );

				// Groups that were bumped out of both the header area and the overflow area
				int bumpedGroupCount = 0;
				// Visible groups before NavigationGroupHeaderCount occupy header slots, so the
				// scan starts there.
				for ( int i = this.Metrics.NavigationPane.NavigationGroupHeaderCount; i < this.VisibleGroups.Count; i++ )
				{
					UltraExplorerBarGroup group = this.VisibleGroupsManager.VisibleGroups[i] as UltraExplorerBarGroup;

					// A group with a non-empty overflow-button or header rectangle is still on
					// screen, so only groups with neither rectangle are listed.
					if ( false == group.VirtualRectNavigationOverflowButtonArea.IsEmpty ||
						 false == group.VirtualRectNavigationGroupHeaderArea.IsEmpty )
						continue;

					menuItem = new IGMenuItem(group.Text, new EventHandler(this.OnQuickCustomizeBumpedGroupClicked));
					// Numbered by VisibleGroups index to match OnQuickCustomizeBumpedGroupClicked.
					menuItem.MergeOrder = BUMPED_GROUP_MENUITEM_ID_BASE + i;

					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.Image;
					group.ResolveHeaderAppearance( ref appData, ref flags, false, false, false, false, false, false );

					Image image = null;
					if ( appData.Image != null )
						image = appData.GetImage( group.NavigationOverflowButtonImageList );
					else
						image = this.DefaultNavigationOverflowButtonImage;

					menuItem.Image = image;

					// Separate the bumped groups from the entries above
					if ( bumpedGroupCount == 0 && contextMenu.MenuItems.Count > 0 )
						contextMenu.MenuItems.Add( new IGMenuItem("-") );

					// A disabled group is listed but cannot be clicked. The check mark shows which
					// bumped group is currently selected.
					menuItem.Enabled = group.EnabledResolved;
					menuItem.Checked = group == this.SelectedGroup;
					contextMenu.MenuItems.Add( menuItem );
					bumpedGroupCount++;
				}
			}

		    #endregion //Private Methods
		#endregion //NavigationPane               
    }
    #endregion //UltraExplorerBar Class
}
