/*
 * Exposes the explorer bar's public events through custom add and remove accessors that keep every
 * handler in the shared EventsOptimized store under a per-event key. Protected virtual On methods
 * read that same key back and invoke the delegate with this control as sender. Internal code
 * raises events through FireEvent. It drops undefined ids, asks EventManager whether the id may
 * fire, and counts it as in progress. It then picks the On method for the id in a switch, casts
 * the arguments to the type that method expects, and lowers the in-progress count in a finally
 * block. An event's accessors, its On method and its FireEvent case must agree on the key and
 * argument type, or stored handlers are never reached.
 */
#region Using directives

using Infragistics.Shared;
using Infragistics.Win;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

#endregion Using directives

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region UltraExplorerBar

    /// <summary>
    /// Groups <see cref="UltraExplorerBarItem"/> objects into <see cref="UltraExplorerBarGroup"/>s.
    /// </summary>
	public partial class UltraExplorerBar : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, IImageListProvider, System.ComponentModel.ISupportInitialize, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {	
		#region Events

		/// <summary>
		/// Occurs before the active group changes.
		/// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_ActiveGroupChanging")]
		public event ActiveGroupChangingEventHandler ActiveGroupChanging
		{
			// Handlers go into EventsOptimized under EVENT_ACTIVEGROUPCHANGING rather than into a
			// delegate field. FireEvent passes them the arguments as CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ACTIVEGROUPCHANGING, value);
			}
			
			// Removal must use the same key as the add accessor above; a different key would leave
			// the handler attached and still invoked.
			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ACTIVEGROUPCHANGING, value);
			}
		}

		/// <summary>
		/// Occurs after the active group has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ActiveGroupChanged")]
		public event ActiveGroupChangedEventHandler ActiveGroupChanged
		{
			// Stored under EVENT_ACTIVEGROUPCHANGED; FireEvent hands these handlers
			// GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ACTIVEGROUPCHANGED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ACTIVEGROUPCHANGED, value);
			}
		}

		/// <summary>
		/// Occurs before the active item changes.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ActiveItemChanging")]
		public event ActiveItemChangingEventHandler ActiveItemChanging
		{
			// Stored under EVENT_ACTIVEITEMCHANGING; FireEvent passes CancelableItemEventArgs, the
			// item counterpart of the group changing events.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ACTIVEITEMCHANGING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ACTIVEITEMCHANGING, value);
			}
		}

		/// <summary>
		/// Occurs after the active item has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ActiveItemChanged")]
		public event ActiveItemChangedEventHandler ActiveItemChanged
		{
			// Stored under EVENT_ACTIVEITEMCHANGED; handlers receive ItemEventArgs through
			// OnActiveItemChanged.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ACTIVEITEMCHANGED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ACTIVEITEMCHANGED, value);
			}
		}

		/// <summary>
		/// Occurs when the context menu is initializing.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ContextMenuInitializing")]
		public event ContextMenuInitializingEventHandler ContextMenuInitializing
		{
			// Stored under EVENT_CONTEXTMENUINITIALIZING; FireEvent casts the arguments to
			// CancelableContextMenuInitializingEventArgs before raising it.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_CONTEXTMENUINITIALIZING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_CONTEXTMENUINITIALIZING, value);
			}
		}

		/// <summary>
		/// Occurs before a group is added.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupAdding")]
		public event GroupAddingEventHandler GroupAdding
		{
			// Stored under EVENT_GROUPADDING; raised with CancelableGroupEventArgs, the same
			// argument type as the other group events whose names end in "ing".
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPADDING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPADDING, value);
			}
		}

		/// <summary>
		/// Occurs after a group has been added.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupAdded")]
		public event GroupAddedEventHandler GroupAdded
		{
			// Stored under EVENT_GROUPADDED and raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPADDED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPADDED, value);
			}
		}

		/// <summary>
		/// Occurs when a group is clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupClick")]
		public event GroupClickEventHandler GroupClick
		{
			// Stored under EVENT_GROUPCLICK; unlike most events here it has no "ing" partner, and
			// FireEvent raises it with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPCLICK, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPCLICK, value);
			}
		}

		/// <summary>
		/// Occurs before a group collapses.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupCollapsing")]
		public event GroupCollapsingEventHandler GroupCollapsing
		{
			// Stored under EVENT_GROUPCOLLAPSING; FireEvent casts to CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPCOLLAPSING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPCOLLAPSING, value);
			}
		}

		/// <summary>
		/// Occurs after a group has collapsed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupCollapsed")]
		public event GroupCollapsedEventHandler GroupCollapsed
		{
			// Stored under EVENT_GROUPCOLLAPSED; raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPCOLLAPSED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPCOLLAPSED, value);
			}
		}

		/// <summary>
		/// Occurs before a group is dragged.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupDragging")]
		public event GroupDraggingEventHandler GroupDragging
		{
			// Stored under EVENT_GROUPDRAGGING; handlers receive CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPDRAGGING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPDRAGGING, value);
			}
		}

		/// <summary>
		/// Occurs while a group is dragged over the control.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupDragOver")]
		public event GroupDragOverEventHandler GroupDragOver
		{
			// Stored under EVENT_GROUPDRAGOVER; FireEvent casts to the dedicated
			// GroupDragOverEventArgs rather than the shared group arguments.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPDRAGOVER, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPDRAGOVER, value);
			}
		}

		/// <summary>
		/// Occurs after a group has been dropped.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupDropped")]
		public event GroupDroppedEventHandler GroupDropped
		{
			// Stored under EVENT_GROUPDROPPED; raised with GroupDroppedEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPDROPPED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPDROPPED, value);
			}
		}

		/// <summary>
		/// Occurs before a group enters edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupEnteringEditMode")]
		public event GroupEnteringEditModeEventHandler GroupEnteringEditMode
		{
			// Stored under EVENT_GROUPENTERINGEDITMODE; handlers receive CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPENTERINGEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPENTERINGEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs after a group has entered edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupEnteredEditMode")]
		public event GroupEnteredEditModeEventHandler GroupEnteredEditMode
		{
			// Stored under EVENT_GROUPENTEREDEDITMODE; raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPENTEREDEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPENTEREDEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs before a group exits edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupExitingEditMode")]
		public event GroupExitingEditModeEventHandler GroupExitingEditMode
		{
			// Stored under EVENT_GROUPEXITINGEDITMODE. This is the one group "ing" event whose
			// arguments FireEvent casts to a dedicated type,
			// CancelableGroupExitingEditModeEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPEXITINGEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPEXITINGEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs after a group has exited edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupExitedEditMode")]
		public event GroupExitedEditModeEventHandler GroupExitedEditMode
		{
			// Stored under EVENT_GROUPEXITEDEDITMODE; raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPEXITEDEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPEXITEDEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs before a group expands.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupExpanding")]
		public event GroupExpandingEventHandler GroupExpanding
		{
			// Stored under EVENT_GROUPEXPANDING; handlers receive CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPEXPANDING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPEXPANDING, value);
			}
		}

		/// <summary>
		/// Occurs after a group has expanded.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupExpanded")]
		public event GroupExpandedEventHandler GroupExpanded
		{
			// Stored under EVENT_GROUPEXPANDED; raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPEXPANDED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPEXPANDED, value);
			}
		}

		/// <summary>
		/// Occurs before a group is removed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupRemoving")]
		public event GroupRemovingEventHandler GroupRemoving
		{
			// Stored under EVENT_GROUPREMOVING; FireEvent casts to CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPREMOVING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPREMOVING, value);
			}
		}

		/// <summary>
		/// Occurs after a group has been removed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_GroupRemoved")]
		public event GroupRemovedEventHandler GroupRemoved
		{
			// Stored under EVENT_GROUPREMOVED; raised with GroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_GROUPREMOVED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_GROUPREMOVED, value);
			}
		}

		/// <summary>
		/// Occurs before an item is added.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemAdding")]
		public event ItemAddingEventHandler ItemAdding
		{
			// Stored under EVENT_ITEMADDING; handlers receive CancelableItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMADDING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMADDING, value);
			}
		}

		/// <summary>
		/// Occurs after an item has been added.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemAdded")]
		public event ItemAddedEventHandler ItemAdded
		{
			// Stored under EVENT_ITEMADDED; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMADDED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMADDED, value);
			}
		}

		/// <summary>
		/// Occurs before the check state of an item changes.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemCheckStateChanging")]
		public event ItemCheckStateChangingEventHandler ItemCheckStateChanging
		{
			// Stored under EVENT_ITEMCHECKSTATECHANGING; FireEvent casts to
			// CancelableItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMCHECKSTATECHANGING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMCHECKSTATECHANGING, value);
			}
		}

		/// <summary>
		/// Occurs after the check state of an item has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemCheckStateChanged")]
		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged
		{
			// Stored under EVENT_ITEMCHECKSTATECHANGED; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMCHECKSTATECHANGED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMCHECKSTATECHANGED, value);
			}
		}

		/// <summary>
		/// Occurs when an item is clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemClick")]
		public event ItemClickEventHandler ItemClick
		{
			// Stored under EVENT_ITEMCLICK; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMCLICK, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMCLICK, value);
			}
		}

		/// <summary>
		/// Occurs when an item is double clicked.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemDoubleClick")]
		public event ItemDoubleClickEventHandler ItemDoubleClick
		{
			// Stored under EVENT_ITEMDOUBLECLICK; raised with ItemEventArgs, the same type as
			// ItemClick.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMDOUBLECLICK, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMDOUBLECLICK, value);
			}
		}

		/// <summary>
		/// Occurs before an item is dragged.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemDragging")]
		public event ItemDraggingEventHandler ItemDragging
		{
			// Stored under EVENT_ITEMDRAGGING; handlers receive CancelableItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMDRAGGING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMDRAGGING, value);
			}
		}

		/// <summary>
		/// Occurs while an item is dragged over the control.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemDragOver")]
		public event ItemDragOverEventHandler ItemDragOver
		{
			// Stored under EVENT_ITEMDRAGOVER; FireEvent casts to ItemDragOverEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMDRAGOVER, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMDRAGOVER, value);
			}
		}

		/// <summary>
		/// Occurs after an item has been dropped.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemDropped")]
		public event ItemDroppedEventHandler ItemDropped
		{
			// Stored under EVENT_ITEMDROPPED; raised with ItemDroppedEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMDROPPED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMDROPPED, value);
			}
		}

		/// <summary>
		/// Occurs before an item enters edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemEnteringEditMode")]
		public event ItemEnteringEditModeEventHandler ItemEnteringEditMode
		{
			// Stored under EVENT_ITEMENTERINGEDITMODE; handlers receive CancelableItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMENTERINGEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMENTERINGEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs after an item has entered edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemEnteredEditMode")]
		public event ItemEnteredEditModeEventHandler ItemEnteredEditMode
		{
			// Stored under EVENT_ITEMENTEREDEDITMODE; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMENTEREDEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMENTEREDEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs before an item exits edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemExitingEditMode")]
		public event ItemExitingEditModeEventHandler ItemExitingEditMode
		{
			// Stored under EVENT_ITEMEXITINGEDITMODE; FireEvent casts to
			// CancelableItemExitingEditModeEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMEXITINGEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMEXITINGEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs after an item has exited edit mode.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemExitedEditMode")]
		public event ItemExitedEditModeEventHandler ItemExitedEditMode
		{
			// Stored under EVENT_ITEMEXITEDEDITMODE; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMEXITEDEDITMODE, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMEXITEDEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs before an item is removed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemRemoving")]
		public event ItemRemovingEventHandler ItemRemoving
		{
			// Stored under EVENT_ITEMREMOVING; handlers receive CancelableItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMREMOVING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMREMOVING, value);
			}
		}

		/// <summary>
		/// Occurs after an item has been removed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_ItemRemoved")]
		public event ItemRemovedEventHandler ItemRemoved
		{
			// Stored under EVENT_ITEMREMOVED; raised with ItemEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_ITEMREMOVED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_ITEMREMOVED, value);
			}
		}

		/// <summary>
		/// Occurs when the navigation context menu is initializing.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_NavigationContextMenuInitializing")]
		public event NavigationContextMenuInitializingEventHandler NavigationContextMenuInitializing
		{
			// Stored under EVENT_NAVIGATIONCONTEXTMENUINITIALIZING; FireEvent casts to
			// CancelableNavigationContextMenuInitializingEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_NAVIGATIONCONTEXTMENUINITIALIZING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONCONTEXTMENUINITIALIZING, value);
			}
		}
		
		#region 8.2 - Navigation Pane/Navigation Options

		/// <summary>
		/// Occurs when the navigation options dialog is displaying.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_NavigationOptionsDialogDisplaying")]
		public event NavigationOptionsDialogDisplayingEventHandler NavigationOptionsDialogDisplaying
		{
			// Stored under EVENT_NAVIGATIONOPTIONSDIALOGDISPLAYING.
			// OnNavigationOptionsDialogDisplaying below reads this key back, so the two must stay
			// identical.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_NAVIGATIONOPTIONSDIALOGDISPLAYING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONOPTIONSDIALOGDISPLAYING, value);
			}
		}
		#endregion // 8.2 - Navigation Pane/Navigation Options

		#region 8.2 - Navigation Pane/Pane Pinning

		/// <summary>
		/// Occurs when the OpenInNewWindow verb is executed
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_OpenInNewWindow")]
		public event OpenInNewWindowEventHandler OpenInNewWindow
		{
			// Stored under EVENT_OPENINNEWWINDOW, the key that OnOpenInNewWindow reads when the
			// event is raised.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_OPENINNEWWINDOW, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_OPENINNEWWINDOW, value);
			}
		}
		#endregion // 8.2 - Navigation Pane/Pane Pinning

		#region 9.2 - SelectedGroupChanging/Changed Events

		/// <summary>
		/// Occurs when the <see cref="UltraExplorerBar.SelectedGroup"/> is changing.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_SelectedGroupChanging")]
		public event SelectedGroupChangingEventHandler SelectedGroupChanging
		{
			// Stored under EVENT_SELECTEDGROUPCHANGING and read back by OnSelectedGroupChanging,
			// which receives CancelableGroupEventArgs.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_SELECTEDGROUPCHANGING, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_SELECTEDGROUPCHANGING, value);
			}
		}

		/// <summary>
		/// Occurs when the <see cref="UltraExplorerBar.SelectedGroup"/> has changed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_E_SelectedGroupChanged")]
		public event SelectedGroupChangedEventHandler SelectedGroupChanged
		{
			// Stored under EVENT_SELECTEDGROUPCHANGED and read back by OnSelectedGroupChanged.
			add
			{
				this.EventsOptimized.AddHandler(EVENT_SELECTEDGROUPCHANGED, value);
			}

			remove
			{
				this.EventsOptimized.RemoveHandler(EVENT_SELECTEDGROUPCHANGED, value);
			}
		}

		#endregion // 9.2 - SelectedGroupChanging/Changed Events

        #region 10.1 - Navigation Pane Minimized

        /// <summary>
        /// Occurs when the navigation pane has been collapsed.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneCollapsed")]
        public event System.EventHandler NavigationPaneCollapsed
        {
            // Uses plain System.EventHandler, so FireEvent passes its arguments through without a
            // cast.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANECOLLAPSED, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANECOLLAPSED, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane is collapsing.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneCollapsing")]
        public event NavigationPaneCollapsingEventHandler NavigationPaneCollapsing
        {
            // Stored under EVENT_NAVIGATIONPANECOLLAPSING. Its On method reads the entry back with
            // "as NavigationPaneCollapsingEventHandler", so only a delegate of that type is ever
            // invoked.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANECOLLAPSING, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANECOLLAPSING, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane has been expanded.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneExpanded")]
        public event System.EventHandler NavigationPaneExpanded
        {
            // Plain System.EventHandler like NavigationPaneCollapsed; FireEvent passes e
            // unchanged.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANEEXPANDED, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANEEXPANDED, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane is expanding.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneExpanding")]
        public event NavigationPaneExpandingEventHandler NavigationPaneExpanding
        {
            // Stored under EVENT_NAVIGATIONPANEEXPANDING and raised with
            // NavigationPaneExpandingEventArgs.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANEEXPANDING, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANEEXPANDING, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane flyout has been closed.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneFlyoutClosed")]
        public event NavigationPaneFlyoutClosedEventHandler NavigationPaneFlyoutClosed
        {
            // Stored under EVENT_NAVIGATIONPANEFLYOUTCLOSED and raised with
            // NavigationPaneFlyoutClosedEventArgs.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANEFLYOUTCLOSED, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANEFLYOUTCLOSED, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane flyout had been displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneFlyoutDisplayed")]
        public event System.EventHandler NavigationPaneFlyoutDisplayed
        {
            // Plain System.EventHandler; FireEvent passes e through uncast.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANEFLYOUTDISPLAYED, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANEFLYOUTDISPLAYED, value);
            }
        }

        /// <summary>
        /// Occurs when the navigation pane flyout is being displayed.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_E_NavigationPaneFlyoutDisplaying")]
        public event NavigationPaneFlyoutDisplayingEventHandler NavigationPaneFlyoutDisplaying
        {
            // Stored under EVENT_NAVIGATIONPANEFLYOUTDISPLAYING and raised with
            // NavigationPaneFlyoutDisplayingEventArgs.
            add
            {
                this.EventsOptimized.AddHandler(EVENT_NAVIGATIONPANEFLYOUTDISPLAYING, value);
            }

            remove
            {
                this.EventsOptimized.RemoveHandler(EVENT_NAVIGATIONPANEFLYOUTDISPLAYING, value);
            }
        }
        #endregion // 10.1 - Navigation Pane Minimized

		#endregion // Events

        #region OnNavigationOptionsDialogDisplaying

		/// <summary>
		/// Raises the <see cref="NavigationOptionsDialogDisplaying"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationOptionsDialogDisplaying(CancelableNavigationOptionsDialogDisplayingEventArgs e)
        {
            // A null e throws ArgumentException with a localized message. This also catches
            // arguments of the wrong type from FireEvent, whose "as" cast turns them into null.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            // The entry is cast directly rather than with "as", so a delegate of another type
            // under this key would throw InvalidCastException. A null entry passes the cast and is
            // skipped below.
            NavigationOptionsDialogDisplayingEventHandler eventHandler = (NavigationOptionsDialogDisplayingEventHandler)this.EventsOptimized[EVENT_NAVIGATIONOPTIONSDIALOGDISPLAYING];

            // With no handler attached nothing is invoked. An override that does not call this
            // base method stops all attached handlers from running.
            if (eventHandler != null)
                eventHandler(this, e);
        }
        #endregion OnNavigationOptionsDialogDisplaying

        #region OnOpenInNewWindow

		/// <summary>
		/// Raises the <see cref="OpenInNewWindow"/> event
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnOpenInNewWindow(OpenInNewWindowEventArgs e)
		{
			// Same null guard as the other On methods: a null e, or a mismatched argument object
			// that FireEvent cast to null, ends here with ArgumentException.
			if (e == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
			}

			// Direct cast of the stored delegate; only OpenInNewWindowEventHandler instances are
			// expected under EVENT_OPENINNEWWINDOW.
			OpenInNewWindowEventHandler eventHandler = (OpenInNewWindowEventHandler)this.EventsOptimized[EVENT_OPENINNEWWINDOW];

			if (eventHandler != null)
				eventHandler(this, e);
		}
		#endregion //OnOpenInNewWindow

        #region 9.2 - SelectedGroupChanging/Changed Events

		/// <summary>
		/// Raises the <see cref="SelectedGroupChanging"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnSelectedGroupChanging(CancelableGroupEventArgs e)
		{
			// Rejects a null e before any handler runs, so handlers never have to check their
			// arguments.
			if (e == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
			}

			// Reads back the key used by the SelectedGroupChanging add accessor; handlers get the
			// same e object that FireEvent was given.
			SelectedGroupChangingEventHandler eventHandler = (SelectedGroupChangingEventHandler)this.EventsOptimized[EVENT_SELECTEDGROUPCHANGING];

			if (eventHandler != null)
				eventHandler(this, e);
		}

		/// <summary>
		/// Raises the <see cref="SelectedGroupChanged"/> event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnSelectedGroupChanged(GroupEventArgs e)
		{
			// A null e throws ArgumentException, including the case where FireEvent received
			// arguments that are not GroupEventArgs.
			if (e == null)
			{
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
			}

			SelectedGroupChangedEventHandler eventHandler = (SelectedGroupChangedEventHandler)this.EventsOptimized[EVENT_SELECTEDGROUPCHANGED];

			if (eventHandler != null)
				eventHandler(this, e);
		}

		#endregion // 9.2 - SelectedGroupChanging/Changed Events

        #region 10.1 - Navigation Pane Minimized

        /// <summary>
        /// Raises the NavigationPaneCollapsed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneCollapsed(System.EventArgs e)
        {
            // Throws on a null e even though plain System.EventArgs carries no data; callers
            // should pass an instance such as System.EventArgs.Empty.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            // "as" turns a missing entry, or a delegate of another type, into null. In either case
            // the call is skipped rather than throwing, unlike the direct casts above.
            System.EventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANECOLLAPSED] as System.EventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Raises the NavigationPaneExpanded event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneExpanded(System.EventArgs e)
        {
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            System.EventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANEEXPANDED] as System.EventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Raises the NavigationPaneFlyoutClosed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneFlyoutClosed(NavigationPaneFlyoutClosedEventArgs e)
        {
            // Null arguments are rejected before the handler lookup.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            // "as" lookup: only a NavigationPaneFlyoutClosedEventHandler stored under this key is
            // invoked.
            NavigationPaneFlyoutClosedEventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANEFLYOUTCLOSED] as NavigationPaneFlyoutClosedEventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Raises the NavigationPaneFlyoutDisplayed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneFlyoutDisplayed(System.EventArgs e)
        {
            // Like OnNavigationPaneCollapsed, this needs a non-null EventArgs even though it
            // carries no data.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            System.EventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANEFLYOUTDISPLAYED] as System.EventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }
        /// <summary>
        /// Raises the NavigationPaneCollapsing event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneCollapsing(NavigationPaneCollapsingEventArgs e)
        {
            // A null e, or arguments that FireEvent could not cast to
            // NavigationPaneCollapsingEventArgs, throw ArgumentException here.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            NavigationPaneCollapsingEventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANECOLLAPSING] as NavigationPaneCollapsingEventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Raises the NavigationPaneExpanding event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneExpanding(NavigationPaneExpandingEventArgs e)
        {
            // Null arguments throw ArgumentException before any handler runs.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            NavigationPaneExpandingEventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANEEXPANDING] as NavigationPaneExpandingEventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        /// <summary>
        /// Raises the NavigationPaneFlyoutDisplaying event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnNavigationPaneFlyoutDisplaying(NavigationPaneFlyoutDisplayingEventArgs e)
        {
            // Null arguments throw ArgumentException, so a mismatched type passed to FireEvent for
            // this id surfaces here instead of in the handler.
            if (e == null)
            {
                throw new System.ArgumentException(SR.GetString("LE_V2_Exception_24"));
            }

            NavigationPaneFlyoutDisplayingEventHandler eventHandler = this.EventsOptimized[EVENT_NAVIGATIONPANEFLYOUTDISPLAYING] as NavigationPaneFlyoutDisplayingEventHandler;

            if (eventHandler != null)
                eventHandler(this, e);
        }

        #endregion // 10.1 - Navigation Pane Minimized

        #region FireEvent

        /// <summary>
        /// Central entry point for raising events by id. For example,
        /// FireEvent(UltraExplorerBarEventIds.SelectedGroupChanged, args), with args a
        /// GroupEventArgs, passes both checks and raises the in-progress count for that id. It then
        /// calls OnSelectedGroupChanged(args), which invokes any handlers, and the finally block
        /// lowers the count again.
        /// </summary>
        internal void FireEvent(UltraExplorerBarEventIds id, System.EventArgs e)
        {
            // A value cast from an integer that names no enum member returns here, before
            // EventManager is consulted or any count changes.
            if ( !System.Enum.IsDefined(typeof(UltraExplorerBarEventIds), id) )
                return;

            // When EventManager refuses the id, the method returns before incrementing, so no
            // matching decrement is needed.
            if (!this.EventManager.CanFireEvent(id))
                return;

			// The increment must come before the try so that the finally block only decrements a
			// count that was actually raised.
			this.EventManager.IncrementInProgress( id );

			try
			{
				// Each case casts e with "as", which yields null on a type mismatch. The switch
				// has no default, so an id without a case still passes through the increment and
				// decrement but raises nothing.
				switch( id )
				{
					case UltraExplorerBarEventIds.ActiveGroupChanging:
						this.OnActiveGroupChanging(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.ActiveGroupChanged:
						this.OnActiveGroupChanged(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.ActiveItemChanging:
						this.OnActiveItemChanging(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ActiveItemChanged:
						this.OnActiveItemChanged(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ContextMenuInitializing:
						this.OnContextMenuInitializing(e as CancelableContextMenuInitializingEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupAdding:
						this.OnGroupAdding(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupAdded:
						this.OnGroupAdded(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupClick:
						this.OnGroupClick(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupCollapsing:
						this.OnGroupCollapsing(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupCollapsed:
						this.OnGroupCollapsed(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupDragging:
						this.OnGroupDragging(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupDragOver:
						this.OnGroupDragOver(e as GroupDragOverEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupDropped:
						this.OnGroupDropped(e as GroupDroppedEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupEnteringEditMode:
						this.OnGroupEnteringEditMode(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupExitedEditMode:
						this.OnGroupExitedEditMode(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupExpanding:
						this.OnGroupExpanding(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupExpanded:
						this.OnGroupExpanded(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupRemoving:
						this.OnGroupRemoving(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupRemoved:
						this.OnGroupRemoved(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemAdding:
						this.OnItemAdding(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemAdded:
						this.OnItemAdded(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemCheckStateChanging:
						this.OnItemCheckStateChanging(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemCheckStateChanged:
						this.OnItemCheckStateChanged(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemClick:
						this.OnItemClick(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemDoubleClick:
						this.OnItemDoubleClick(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemDragging:
						this.OnItemDragging(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemDragOver:
						this.OnItemDragOver(e as ItemDragOverEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemDropped:
						this.OnItemDropped(e as ItemDroppedEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemEnteringEditMode:
						this.OnItemEnteringEditMode(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemExitedEditMode:
						this.OnItemExitedEditMode(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemRemoving:
						this.OnItemRemoving(e as CancelableItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemRemoved:
						this.OnItemRemoved(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.SelectedGroupChanging:
						// A mismatched e becomes null here, and OnSelectedGroupChanging then
						// throws ArgumentException; callers must pass CancelableGroupEventArgs for
						// this id.
						this.OnSelectedGroupChanging(e as CancelableGroupEventArgs);
						break;
					case UltraExplorerBarEventIds.SelectedGroupChanged:
						this.OnSelectedGroupChanged(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupEnteredEditMode:
						this.OnGroupEnteredEditMode(e as GroupEventArgs);
						break;
					case UltraExplorerBarEventIds.GroupExitingEditMode:
						// The exiting edit mode ids use dedicated argument types rather than the
						// plain cancelable group or item arguments.
						this.OnGroupExitingEditMode(e as CancelableGroupExitingEditModeEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemEnteredEditMode:
						this.OnItemEnteredEditMode(e as ItemEventArgs);
						break;
					case UltraExplorerBarEventIds.ItemExitingEditMode:
						this.OnItemExitingEditMode(e as CancelableItemExitingEditModeEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationContextMenuInitializing:
						// Routed to OnNavigationContextMenuInitializing with its own argument
						// type, separate from ContextMenuInitializing.
						this.OnNavigationContextMenuInitializing(e as CancelableNavigationContextMenuInitializingEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationOptionsDialogDisplaying:
						// Arguments must be CancelableNavigationOptionsDialogDisplayingEventArgs;
						// anything else becomes null and makes the On method throw.
						this.OnNavigationOptionsDialogDisplaying(e as CancelableNavigationOptionsDialogDisplayingEventArgs);
						break;

					case UltraExplorerBarEventIds.OpenInNewWindow:
						// Arguments that are not OpenInNewWindowEventArgs become null, and
						// OnOpenInNewWindow throws ArgumentException.
						this.OnOpenInNewWindow(e as OpenInNewWindowEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationPaneCollapsed:
						// Passed uncast because this event uses plain System.EventArgs; only a
						// null e makes the On method throw.
						this.OnNavigationPaneCollapsed(e);
						break;

					case UltraExplorerBarEventIds.NavigationPaneCollapsing:
						// A null from this cast reaches OnNavigationPaneCollapsing, which throws
						// ArgumentException.
						this.OnNavigationPaneCollapsing(e as NavigationPaneCollapsingEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationPaneExpanded:
						// No cast, as for the other plain System.EventHandler events.
						this.OnNavigationPaneExpanded(e);
						break;

					case UltraExplorerBarEventIds.NavigationPaneExpanding:
						this.OnNavigationPaneExpanding(e as NavigationPaneExpandingEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationPaneFlyoutClosed:
						// The cast must match NavigationPaneFlyoutClosedEventArgs; otherwise
						// OnNavigationPaneFlyoutClosed throws.
						this.OnNavigationPaneFlyoutClosed(e as NavigationPaneFlyoutClosedEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationPaneFlyoutDisplaying:
						// A mismatched argument type becomes null and throws in
						// OnNavigationPaneFlyoutDisplaying.
						this.OnNavigationPaneFlyoutDisplaying(e as NavigationPaneFlyoutDisplayingEventArgs);
						break;

					case UltraExplorerBarEventIds.NavigationPaneFlyoutDisplayed:
						// Plain System.EventArgs again, passed straight through.
						this.OnNavigationPaneFlyoutDisplayed(e);
						break;
				}
			}
			finally
			{
				// Runs even if a handler or an On method throws, so the in-progress count for id
				// always returns to its earlier value. Without it, a single exception would leave
				// the count raised.
				this.EventManager.DecrementInProgress( id );
			}
        }
        #endregion FireEvent
    
    }

    #endregion UltraExplorerBar
}
