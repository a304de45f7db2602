/*
 * Raises the toolbars manager's events. The add/remove accessors keep subscribers in the
 * component's Events list under static keys. Each protected OnXxx method rejects a null argument,
 * looks up the delegate under the matching key and invokes it with the manager as sender. Many
 * tool-related raisers then pass the same args object on to the tool or gallery tool, so the
 * tool's own handling runs after the manager's subscribers and sees any changes they made. One
 * designer-transaction handler reattaches dock areas that have no manager once a transaction
 * commits.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Layout;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Strings = Infragistics.Shared.SR;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX, ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// Subscribers are not kept in a delegate field but in the component's shared Events list
		/// under EVENT_AFTERCOMPONENTRESET, so an event nobody subscribes to takes no storage;
		/// whatever raises it must read the same key.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterComponentReset")]
		public event EventHandler AfterComponentReset
		{
			add
			{
				// AddHandler combines value with any delegate already stored under the key, so
				// adding the same handler twice makes it run twice per raise.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERCOMPONENTRESET, value);
			}
			remove
			{
				// RemoveHandler removes the last matching occurrence of value; removing a handler
				// that was never added leaves the stored delegate unchanged.
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERCOMPONENTRESET, value);
			}
		}

		/// <summary>
		/// Uses the same key-based storage as the other events here; the key used to add must be
		/// the key used when the event is raised, or subscribers are silently never called.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterCustomizeDialogClosed")]
		public event EventHandler AfterCustomizeDialogClosed
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERCUSTOMIZEDIALOGCLOSED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERCUSTOMIZEDIALOGCLOSED, value);
			}
		}

		/// <summary>
		/// Occurs after a menu popup has closed up.
		/// </summary>
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterApplicationMenuCloseUp")]
		public event EventHandler AfterApplicationMenuCloseUp
		{
			add
			{
				// This application-menu event is stored under EVENT_AFTERFILEMENUCLOSEUP, so code
				// raising it has to look up that key rather than one named after the application
				// menu.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUCLOSEUP, value);
			}
		}

		/// <summary>
		/// Occurs after a menu popup has dropped down.
		/// </summary>
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterApplicationMenuDropDown")]
		public event EventHandler AfterApplicationMenuDropDown
		{
			add
			{
				// Stored under EVENT_AFTERFILEMENUDROPDOWN, the same naming pairing as the
				// close-up event above.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUDROPDOWN, value);
			}
		}

		/// <summary>
		/// Takes its own delegate type, so a raiser must cast the stored delegate to
		/// AfterMiniToolbarHiddenEventHandler before invoking it.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterMiniToolbarHidden")]
		public event AfterMiniToolbarHiddenEventHandler AfterMiniToolbarHidden
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARHIDDEN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARHIDDEN, value);
			}
		}

		/// <summary>
		/// Occurs after the user has closed up a ribbon group. 
		/// </summary>
		protected virtual void OnAfterRibbonGroupCloseUp(RibbonGroupEventArgs e)
		{
			// A null argument is rejected with an ArgumentException before any subscriber runs, so
			// handlers can rely on e being present; the other raisers in this class check the same
			// way.
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// The indexer returns null when nothing is subscribed under the key, and casting null
			// is allowed, so the null test below is what skips the call. Copying into a local
			// means handlers added or removed while it runs only take effect on the next raise.
			RibbonGroupEventHandler ribbonGroupEventHandler = ((RibbonGroupEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONGROUPCLOSEUP]);
			if (ribbonGroupEventHandler != null)
			{
				// The manager passes itself as sender, and every subscriber receives the same args
				// object, so one handler's changes to it are visible to the next.
				ribbonGroupEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the user has opened a ribbon group and shown the popup dropdown area.
		/// </summary>
		protected virtual void OnAfterRibbonGroupDropDown(RibbonGroupEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Read under EVENT_AFTERRIBBONGROUPDROPDOWN; nothing is passed on to the group
			// afterwards, so only subscribers to the manager are told.
			RibbonGroupEventHandler ribbonGroupEventHandler = ((RibbonGroupEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONGROUPDROPDOWN]);
			if (ribbonGroupEventHandler != null)
			{
				ribbonGroupEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the user has closed up a ribbon tab.
		/// </summary>
		protected virtual void OnAfterRibbonTabCloseUp(RibbonTabEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Same lookup pattern under the tab close-up key; the args carry the tab and are not
			// passed on after the subscribers.
			RibbonTabEventHandler ribbonTabEventHandler = ((RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABCLOSEUP]);
			if (ribbonTabEventHandler != null)
			{
				ribbonTabEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the user opens a ribbon tab and shows of its groups.
		/// </summary>
		protected virtual void OnAfterRibbonTabDropDown(RibbonTabEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Because the raiser is virtual, an override that does not call this base version
			// stops every subscriber of the event from being called.
			RibbonTabEventHandler ribbonTabEventHandler = ((RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABDROPDOWN]);
			if (ribbonTabEventHandler != null)
			{
				ribbonTabEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the user selects a ribbon tab.
		/// </summary>
		protected virtual void OnAfterRibbonTabSelected(RibbonTabEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised after the selection has happened, so unlike the before-selected raiser its
			// args offer nothing to cancel.
			RibbonTabEventHandler ribbonTabEventHandler = ((RibbonTabEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONTABSELECTED]);
			if (ribbonTabEventHandler != null)
			{
				ribbonTabEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after a TaskPaneTool is selected and the TaskPane is shown.
		/// </summary>
		protected virtual void OnAfterTaskPaneToolSelected(TaskPaneToolbarEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers receive TaskPaneToolbarEventArgs, and no per-tool notification follows
			// the subscriber call.
			TaskPaneToolbarEventHandler taskPaneToolbarEventHandler = ((TaskPaneToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTASKPANETOOLSELECTED]);
			if (taskPaneToolbarEventHandler != null)
			{
				taskPaneToolbarEventHandler(this, e);
			}
		}

		/// <summary>
		/// Raises AfterToolActivate to the manager's subscribers first and then to the tool itself,
		/// so the tool's own handling runs after every external handler has seen the args.
		/// </summary>
		protected virtual void OnAfterToolActivate(ToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			ToolEventHandler toolEventHandler = ((ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLACTIVATE]);
			if (toolEventHandler != null)
			{
				toolEventHandler(this, e);
			}
			// e.Tool is dereferenced without a check, so callers must supply args whose Tool is
			// set; with a null Tool the subscribers still run and the call then throws
			// NullReferenceException.
			e.Tool.OnAfterToolActivate(e);
		}

		/// <summary>
		/// Occurs when a popup tool associated with the ToolbarsManager has closed up.
		/// </summary>
		protected virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers to the manager are notified before the tool and before the recently-used
			// flag is touched.
			ToolDropdownEventHandler toolDropdownEventHandler = ((ToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLCLOSEUP]);
			if (toolDropdownEventHandler != null)
			{
				toolDropdownEventHandler(this, e);
			}
			// The tool's own close-up notification runs next, ahead of the root-tool check below.
			e.Tool.OnAfterToolCloseup(e);
			// Only a root tool resets the flag: closing a submenu inside an open menu leaves
			// HideNonRecentlyUsedItems as it is, while closing the top-level popup sets it back to
			// true.
			if (e.Tool != null && e.Tool.IsRootTool)
			{
				this.HideNonRecentlyUsedItems = true;
			}
		}

		/// <summary>
		/// Occurs when a tool has been deactivated.
		/// </summary>
		protected virtual void OnAfterToolDeactivate(ToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Deactivation follows the same order as activation: manager subscribers first, then
			// the tool.
			ToolEventHandler toolEventHandler = ((ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDEACTIVATE]);
			if (toolEventHandler != null)
			{
				toolEventHandler(this, e);
			}
			// Passing the args on to the tool lets the tool react to losing activation after
			// external handlers have run.
			e.Tool.OnAfterToolDeactivate(e);
		}

		/// <summary>
		/// Only the manager's subscribers are notified; unlike activation or click, the drag-end
		/// args are not passed on to any tool.
		/// </summary>
		protected virtual void OnAfterToolDragEnd(AfterToolDragEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			AfterToolDragEventHandler afterToolDragEventHandler = ((AfterToolDragEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDRAGEND]);
			if (afterToolDragEventHandler != null)
			{
				afterToolDragEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after a popup tool is first dropped down.
		/// </summary>
		protected virtual void OnAfterToolDropdown(ToolDropdownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised after the popup has opened; subscribers run first and then the tool.
			ToolDropdownEventHandler toolDropdownEventHandler = ((ToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLDROPDOWN]);
			if (toolDropdownEventHandler != null)
			{
				toolDropdownEventHandler(this, e);
			}
			// Mirrors the close-up raiser's forwarding but, unlike it, does not change
			// HideNonRecentlyUsedItems.
			e.Tool.OnAfterToolDropdown(e);
		}

		/// <summary>
		/// Occurs after a tool, such as an edit box, is placed into edit mode or drop-down mode.
		/// </summary>
		protected virtual void OnAfterToolEnterEditMode(AfterToolEnterEditModeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			AfterToolEnterEditModeEventHandler afterToolEnterEditModeEventHandler = ((AfterToolEnterEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLENTEREDITMODE]);
			if (afterToolEnterEditModeEventHandler != null)
			{
				afterToolEnterEditModeEventHandler(this, e);
			}
			// The tool is told it entered edit mode only after the manager's subscribers have
			// handled the same args.
			e.Tool.OnAfterToolEnterEditMode(e);
		}

		/// <summary>
		/// Occurs after a tool, such as an edit box, has exited either edit mode or drop-down mode.
		/// </summary>
		protected virtual void OnAfterToolExitEditMode(AfterToolExitEditModeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			AfterToolExitEditModeEventHandler afterToolExitEditModeEventHandler = ((AfterToolExitEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLEXITEDITMODE]);
			if (afterToolExitEditModeEventHandler != null)
			{
				afterToolExitEditModeEventHandler(this, e);
			}
			// Exit from edit mode is passed on to the tool last, after all subscribers.
			e.Tool.OnAfterToolExitEditMode(e);
		}

		/// <summary>
		/// Occurs after a toolbar has reset.
		/// </summary>
		protected virtual void OnAfterToolbarReset(ToolbarEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Toolbar-level events carry ToolbarEventArgs and have no tool to pass them on to, so
			// the subscriber call is the whole raise.
			ToolbarEventHandler toolbarEventHandler = ((ToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERTOOLBARRESET]);
			if (toolbarEventHandler != null)
			{
				toolbarEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before the ToolbarsManager control is reset to its initial state.
		/// </summary>
		protected virtual void OnBeforeComponentReset(CancelEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers can set e.Cancel; this method does not read it, so the caller must
			// inspect the same args object after the call to decide whether the reset goes ahead.
			CancelEventHandler cancelEventHandler = ((CancelEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORECOMPONENTRESET]);
			if (cancelEventHandler != null)
			{
				cancelEventHandler(this, e);
			}
		}

		/// <summary>
		/// Subscribers receive BeforeDisplayCustomizeDialogEventArgs before the dialog is shown;
		/// any value they set on it is read by the caller once this returns.
		/// </summary>
		protected virtual void OnBeforeDisplayCustomizeDialog(BeforeDisplayCustomizeDialogEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			BeforeDisplayCustomizeDialogEventHandler beforeDisplayCustomizeDialogEventHandler = ((BeforeDisplayCustomizeDialogEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG]);
			if (beforeDisplayCustomizeDialogEventHandler != null)
			{
				beforeDisplayCustomizeDialogEventHandler(this, e);
			}
		}

		/// <summary>
		/// Although the args are CancelableToolEventArgs, they are not passed on to the tool; only
		/// the manager's subscribers see them.
		/// </summary>
		protected virtual void OnBeforeDisplayMoreItemsDialog(CancelableToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			CancelableToolEventHandler cancelableToolEventHandler = ((CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREDISPLAYMOREITEMSDIALOG]);
			if (cancelableToolEventHandler != null)
			{
				cancelableToolEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before the menu is about to drop-down.
		/// </summary>
		protected virtual void OnBeforeApplicationMenuDropDown(CancelEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Stored under EVENT_BEFOREFILEMENUDROPDOWN, the before-event partner of the file-menu
			// keys used by the application-menu events above.
			CancelEventHandler cancelEventHandler = ((CancelEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREFILEMENUDROPDOWN]);
			if (cancelEventHandler != null)
			{
				cancelEventHandler(this, e);
			}
		}

		/// <summary>
		/// Uses plain CancelEventArgs, so the only thing a subscriber can report back is Cancel.
		/// </summary>
		protected virtual void OnBeforeAutoHideRibbonDropDown(CancelEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			CancelEventHandler cancelEventHandler = ((CancelEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREAUTOHIDERIBBONDROPDOWN]);
			if (cancelEventHandler != null)
			{
				cancelEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when MiniToolbar is popping up.
		/// </summary>
		protected virtual void OnBeforeMiniToolbarShown(BeforeMiniToolbarShownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers receive BeforeMiniToolbarShownEventArgs; the raiser itself does nothing
			// with them after the call.
			BeforeMiniToolbarShownEventHandler beforeMiniToolbarShownEventHandler = ((BeforeMiniToolbarShownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREMINITOOLBARSHOWN]);
			if (beforeMiniToolbarShownEventHandler != null)
			{
				beforeMiniToolbarShownEventHandler(this, e);
			}
		}

		/// <summary>
		/// Navigation subscribers share one BeforeNavigationEventArgs; whatever they leave set on
		/// it is for the caller to act on.
		/// </summary>
		protected virtual void OnBeforeNavigation(BeforeNavigationEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			BeforeNavigationEventHandler beforeNavigationEventHandler = ((BeforeNavigationEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORENAVIGATION]);
			if (beforeNavigationEventHandler != null)
			{
				beforeNavigationEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a ribbon group drops down and shows its items.
		/// </summary>
		protected virtual void OnBeforeRibbonGroupDropDown(BeforeRibbonGroupDropDownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Before a group drops down, subscribers see BeforeRibbonGroupDropDownEventArgs;
			// nothing is passed on to the group.
			BeforeRibbonGroupDropDownEventHandler beforeRibbonGroupDropDownEventHandler = ((BeforeRibbonGroupDropDownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONGROUPDROPDOWN]);
			if (beforeRibbonGroupDropDownEventHandler != null)
			{
				beforeRibbonGroupDropDownEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a ribbon drops down and shows its groups.
		/// </summary>
		protected virtual void OnBeforeRibbonTabDropDown(BeforeRibbonTabDropDownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// The tab-level counterpart of the group drop-down raiser, read under
			// EVENT_BEFORERIBBONTABDROPDOWN.
			BeforeRibbonTabDropDownEventHandler beforeRibbonTabDropDownEventHandler = ((BeforeRibbonTabDropDownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONTABDROPDOWN]);
			if (beforeRibbonTabDropDownEventHandler != null)
			{
				beforeRibbonTabDropDownEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a <see cref="RibbonTab"/> is selected.
		/// </summary>
		protected virtual void OnBeforeRibbonTabSelected(BeforeRibbonTabSelectedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised before the tab is selected, so a subscriber's choice recorded in the args
			// reaches the caller before any selection change.
			BeforeRibbonTabSelectedEventHandler beforeRibbonTabSelectedEventHandler = ((BeforeRibbonTabSelectedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONTABSELECTED]);
			if (beforeRibbonTabSelectedEventHandler != null)
			{
				beforeRibbonTabSelectedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a shortcut key is processed.
		/// </summary>
		protected virtual void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers see the shortcut before the manager processes it; whether anything they
			// set stops the processing is decided by the caller reading e afterwards.
			BeforeShortcutKeyProcessedEventHandler beforeShortcutKeyProcessedEventHandler = ((BeforeShortcutKeyProcessedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORESHORTCUTKEYPROCESSED]);
			if (beforeShortcutKeyProcessedEventHandler != null)
			{
				beforeShortcutKeyProcessedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a TaskPaneTool is about to be selected an display its TaskPane.
		/// </summary>
		protected virtual void OnBeforeTaskPaneToolSelected(BeforeTaskPaneToolSelectedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised before the task pane tool is selected; only the manager's subscribers are
			// notified.
			BeforeTaskPaneToolSelectedEventHandler beforeTaskPaneToolSelectedEventHandler = ((BeforeTaskPaneToolSelectedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETASKPANETOOLSELECTED]);
			if (beforeTaskPaneToolSelectedEventHandler != null)
			{
				beforeTaskPaneToolSelectedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Cancelable activation: subscribers run first, then the tool's own OnBeforeToolActivate
		/// receives the same args, so it sees any Cancel value a subscriber set and may change it
		/// before control returns to the caller.
		/// </summary>
		protected virtual void OnBeforeToolActivate(CancelableToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			CancelableToolEventHandler cancelableToolEventHandler = ((CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLACTIVATE]);
			if (cancelableToolEventHandler != null)
			{
				cancelableToolEventHandler(this, e);
			}
			e.Tool.OnBeforeToolActivate(e);
		}

		/// <summary>
		/// Occurs before a tool is dragged.
		/// </summary>
		protected virtual void OnBeforeToolDragBegin(CancelableToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// The drag-begin args are not passed on to the tool, so a cancellation can come only
			// from the manager's subscribers.
			CancelableToolEventHandler cancelableToolEventHandler = ((CancelableToolEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLDRAGBEGIN]);
			if (cancelableToolEventHandler != null)
			{
				cancelableToolEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a popup tool is dropped down.
		/// </summary>
		protected virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			BeforeToolDropdownEventHandler beforeToolDropdownEventHandler = ((BeforeToolDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLDROPDOWN]);
			if (beforeToolDropdownEventHandler != null)
			{
				beforeToolDropdownEventHandler(this, e);
			}
			// The tool gets the BeforeToolDropdownEventArgs after the subscribers, the same order
			// as the other tool raisers.
			e.Tool.OnBeforeToolDropdown(e);
		}

		/// <summary>
		/// Occurs before a drop-down list of toolbars is shown.
		/// </summary>
		protected virtual void OnBeforeToolbarListDropdown(BeforeToolbarListDropdownEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers see the toolbar list before it drops down; no tool or toolbar is
			// notified afterwards.
			BeforeToolbarListDropdownEventHandler beforeToolbarListDropdownEventHandler = ((BeforeToolbarListDropdownEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLBARLISTDROPDOWN]);
			if (beforeToolbarListDropdownEventHandler != null)
			{
				beforeToolbarListDropdownEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs prior to a toolbar being reset.
		/// </summary>
		protected virtual void OnBeforeToolbarReset(CancelableToolbarEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Cancelable per-toolbar reset; the caller reads e after the call to know whether to
			// proceed.
			CancelableToolbarEventHandler cancelableToolbarEventHandler = ((CancelableToolbarEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLBARRESET]);
			if (cancelableToolbarEventHandler != null)
			{
				cancelableToolbarEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before a tool, such as an edit box, is placed into edit mode or dropdown mode.
		/// </summary>
		protected virtual void OnBeforeToolEnterEditMode(BeforeToolEnterEditModeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			BeforeToolEnterEditModeEventHandler beforeToolEnterEditModeEventHandler = ((BeforeToolEnterEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLENTEREDITMODE]);
			if (beforeToolEnterEditModeEventHandler != null)
			{
				beforeToolEnterEditModeEventHandler(this, e);
			}
			// The tool receives the enter-edit-mode args last, so it sees what subscribers left in
			// them.
			e.Tool.OnBeforeToolEnterEditMode(e);
		}

		/// <summary>
		/// Occurs before a tool, such as an edit box, has exited either edit mode or drop-down mode.
		/// </summary>
		protected virtual void OnBeforeToolExitEditMode(BeforeToolExitEditModeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			BeforeToolExitEditModeEventHandler beforeToolExitEditModeEventHandler = ((BeforeToolExitEditModeEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORETOOLEXITEDITMODE]);
			if (beforeToolExitEditModeEventHandler != null)
			{
				beforeToolExitEditModeEventHandler(this, e);
			}
			// The tool receives the exit-edit-mode args after every subscriber.
			e.Tool.OnBeforeToolExitEditMode(e);
		}

		/// <summary>
		/// Runs when a designer transaction closes. After a committed change it walks the dock
		/// container's child controls, binds any UltraToolbarsDockArea that has no manager to this
		/// one, and marks elements dirty.
		/// </summary>
		private void OnDesignerHostTransactionClose(object sender, System.ComponentModel.Design.DesignerTransactionCloseEventArgs e)
		{
			// A rolled-back transaction is ignored; only committed transactions start the repair
			// pass.
			if (!e.TransactionCommitted)
			{
				return;
			}
			// With no container set there are no dock areas to scan, so the handler stops here.
			if (this.dockWithinContainer == null)
			{
				return;
			}
			// An explicit enumerator is used with a finally block that disposes it when it
			// implements IDisposable, the same cleanup a foreach loop performs.
			IEnumerator enumerator = this.dockWithinContainer.Controls.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					System.Windows.Forms.Control control = (System.Windows.Forms.Control)enumerator.Current;
					UltraToolbarsDockArea ultraToolbarsDockArea = control as UltraToolbarsDockArea;
					// Only dock areas whose ToolbarsManager is null are claimed; a dock area
					// already bound to a manager is left untouched, and controls that are not dock
					// areas are only counted for the dirtying call below.
					if (ultraToolbarsDockArea != null && ultraToolbarsDockArea.ToolbarsManager == null)
					{
						ultraToolbarsDockArea.ToolbarsManager = this;
					}
					// DirtyAllElements is called once for each child control, not once per pass: a
					// container with five controls triggers five calls and an empty one triggers
					// none.
					this.DirtyAllElements();
				}
			}
			finally
			{
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		private void OnDesignerHostTransactionClosing(object sender, System.ComponentModel.Design.DesignerTransactionCloseEventArgs e)
		{
		}

		/// <summary>
		/// Occurs when the active item within a <see cref="GalleryTool"/> is changed.
		/// </summary>
		protected internal virtual void OnGalleryToolActiveItemChange(GalleryToolItemEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Declared protected internal, so other types in the assembly can raise gallery events
			// through the manager directly.
			GalleryToolItemEventHandler galleryToolItemEventHandler = ((GalleryToolItemEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLACTIVEITEMCHANGE]);
			if (galleryToolItemEventHandler != null)
			{
				galleryToolItemEventHandler(this, e);
			}
			// Passed on through e.GalleryTool rather than e.Tool, so gallery args must carry the
			// gallery tool or the call fails after the subscribers have run.
			e.GalleryTool.OnGalleryToolActiveItemChange(e);
		}

		/// <summary>
		/// Occurs when the filter of a <see cref="GalleryTool"/> is changed.
		/// </summary>
		protected internal virtual void OnGalleryToolFilterChange(GalleryToolFilterChangeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Filter changes are read under their own key and delegate type, separate from the
			// gallery item events.
			GalleryToolFilterChangeEventHandler galleryToolFilterChangeEventHandler = ((GalleryToolFilterChangeEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLFILTERCHANGE]);
			if (galleryToolFilterChangeEventHandler != null)
			{
				galleryToolFilterChangeEventHandler(this, e);
			}
			// The gallery tool is notified of the filter change after all subscribers.
			e.GalleryTool.OnGalleryToolFilterChange(e);
		}

		/// <summary>
		/// Occurs when the an item within a <see cref="GalleryTool"/> has been clicked.
		/// </summary>
		protected internal virtual void OnGalleryToolItemClick(GalleryToolItemEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Item clicks share GalleryToolItemEventArgs with active-item changes but are stored
			// under a different key, so subscribers to one never receive the other.
			GalleryToolItemEventHandler galleryToolItemEventHandler = ((GalleryToolItemEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLITEMCLICK]);
			if (galleryToolItemEventHandler != null)
			{
				galleryToolItemEventHandler(this, e);
			}
			// The gallery tool gets the click after subscribers, matching the other gallery
			// raisers.
			e.GalleryTool.OnGalleryToolItemClick(e);
		}

		/// <summary>
		/// The body is empty, so calling this has no effect unless a derived class overrides it.
		/// </summary>
		protected virtual void OnProcessEscapeKey()
		{
		}

		/// <summary>
		/// Occurs when the QuickAccessToolbar has been modified.
		/// </summary>
		protected virtual void OnQuickAccessToolbarModified(QuickAccessToolbarModifiedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Quick Access Toolbar changes are only announced to subscribers; nothing is passed on
			// afterwards.
			QuickAccessToolbarModifiedEventHandler quickAccessToolbarModifiedEventHandler = ((QuickAccessToolbarModifiedEventHandler)this.Events[UltraToolbarsManager.EVENT_QUICKACCESSTOOLBARMODIFIED]);
			if (quickAccessToolbarModifiedEventHandler != null)
			{
				quickAccessToolbarModifiedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when a <see cref="TaskPaneTool"/> is being resized by the user.
		/// </summary>
		protected virtual void OnTaskPaneToolResize(TaskPaneToolResizeEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised while the pane is being resized, so it can run many times during a single
			// drag.
			TaskPaneToolResizeEventHandler taskPaneToolResizeEventHandler = ((TaskPaneToolResizeEventHandler)this.Events[UltraToolbarsManager.EVENT_TASKPANETOOLRESIZE]);
			if (taskPaneToolResizeEventHandler != null)
			{
				taskPaneToolResizeEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when a TearawayToolbar has been created.
		/// </summary>
		protected virtual void OnTearawayToolbarCreated(TearawayToolbarCreatedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers are told after the tearaway toolbar exists; the args are not passed on
			// further.
			TearawayToolbarCreatedEventHandler tearawayToolbarCreatedEventHandler = ((TearawayToolbarCreatedEventHandler)this.Events[UltraToolbarsManager.EVENT_TEARAWAYTOOLBARCREATED]);
			if (tearawayToolbarCreatedEventHandler != null)
			{
				tearawayToolbarCreatedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when a toolbar has been modified.
		/// </summary>
		protected virtual void OnToolbarModified(ToolbarModifiedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Toolbar modifications go to subscribers only, through ToolbarModifiedEventArgs.
			ToolbarModifiedEventHandler toolbarModifiedEventHandler = ((ToolbarModifiedEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLBARMODIFIED]);
			if (toolbarModifiedEventHandler != null)
			{
				toolbarModifiedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when a tool has been clicked on.
		/// </summary>
		protected virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Click subscribers run before the tool's own click handling, so the tool acts on the
			// click after every external handler.
			ToolClickEventHandler toolClickEventHandler = ((ToolClickEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLCLICK]);
			if (toolClickEventHandler != null)
			{
				toolClickEventHandler(this, e);
			}
			// Passing the args on to the tool is the last step, so an exception in a subscriber
			// prevents the tool from ever seeing the click.
			e.Tool.OnToolClick(e);
		}

		/// <summary>
		/// Occurs when a tool has been double-clicked.
		/// </summary>
		protected virtual void OnToolDoubleClick(ToolEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			ToolEventHandler toolEventHandler = ((ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLDOUBLECLICK]);
			if (toolEventHandler != null)
			{
				toolEventHandler(this, e);
			}
			// Double-clicks follow the same subscriber-then-tool order but use plain
			// ToolEventArgs.
			e.Tool.OnToolDoubleClick(e);
		}

		/// <summary>
		/// Occurs when an error occurs in the edit process.
		/// </summary>
		protected virtual void OnToolEditError(ToolEditErrorEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Edit errors are reported to subscribers first, who receive ToolEditErrorEventArgs.
			ToolEditErrorEventHandler toolEditErrorEventHandler = ((ToolEditErrorEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLEDITERROR]);
			if (toolEditErrorEventHandler != null)
			{
				toolEditErrorEventHandler(this, e);
			}
			// The tool then gets the same error args, including anything subscribers changed in
			// them.
			e.Tool.OnToolEditError(e);
		}

		/// <summary>
		/// Occurs when a key is pressed down while a tool has focus.
		/// </summary>
		protected virtual void OnToolKeyDown(ToolKeyEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Key-down and key-up share ToolKeyEventArgs but are stored under separate keys.
			ToolKeyEventHandler toolKeyEventHandler = ((ToolKeyEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYDOWN]);
			if (toolKeyEventHandler != null)
			{
				toolKeyEventHandler(this, e);
			}
			// The tool sees the key-down only after every subscriber has handled it.
			e.Tool.OnToolKeyDown(e);
		}

		/// <summary>
		/// Occurs when a tool has focus and receives a keypress.
		/// </summary>
		protected virtual void OnToolKeyPress(ToolKeyPressEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			ToolKeyPressEventHandler toolKeyPressEventHandler = ((ToolKeyPressEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYPRESS]);
			if (toolKeyPressEventHandler != null)
			{
				toolKeyPressEventHandler(this, e);
			}
			// Character input uses ToolKeyPressEventArgs and is passed on to the tool after
			// subscribers.
			e.Tool.OnToolKeyPress(e);
		}

		/// <summary>
		/// Occurs when a key is released while a tool has focus.
		/// </summary>
		protected virtual void OnToolKeyUp(ToolKeyEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			ToolKeyEventHandler toolKeyEventHandler = ((ToolKeyEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYUP]);
			if (toolKeyEventHandler != null)
			{
				toolKeyEventHandler(this, e);
			}
			// Key-up reaches the tool last, in the same order as key-down.
			e.Tool.OnToolKeyUp(e);
		}

		/// <summary>
		/// Hides any tooltip before announcing the value change, then raises ToolValueChanged to
		/// subscribers and finally to the tool.
		/// </summary>
		protected virtual void OnToolValueChanged(ToolEventArgs e)
		{
			// When an MDI parent manager is set, that manager is asked to hide its tooltip;
			// otherwise this manager hides its own.
			if (this.MdiParentManagerInternal != null)
			{
				this.MdiParentManagerInternal.HideToolTip();
			}
			else
			{
				this.HideToolTip();
			}
			// Because the tooltip step comes first, a null argument still hides the tooltip before
			// the exception is thrown.
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			ToolEventHandler toolEventHandler = ((ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLVALUECHANGED]);
			if (toolEventHandler != null)
			{
				toolEventHandler(this, e);
			}
			// The tool is told its value changed after all subscribers.
			e.Tool.OnToolValueChanged(e);
		}

		/// <summary>
		/// Occurs before the Application Menu is displayed.
		/// </summary>
		protected virtual void OnBeforeApplicationMenu2010Displayed(BeforeApplicationMenu2010DisplayedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers get BeforeApplicationMenu2010DisplayedEventArgs before the menu appears;
			// the raiser does not read them back.
			BeforeApplicationMenu2010DisplayedEventHandler beforeApplicationMenu2010DisplayedEventHandler = ((BeforeApplicationMenu2010DisplayedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREAPPLICATIONMENU2010DISPLAYED]);
			if (beforeApplicationMenu2010DisplayedEventHandler != null)
			{
				beforeApplicationMenu2010DisplayedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the Application Menu has been displayed.
		/// </summary>
		protected virtual void OnAfterApplicationMenu2010Displayed(System.EventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// The after-displayed event takes plain EventArgs, so it carries no data and nothing
			// in it can be cancelled.
			EventHandler eventHandler = ((EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERAPPLICATIONMENU2010DISPLAYED]);
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the Application Menu has been closed.
		/// </summary>
		protected virtual void OnAfterApplicationMenu2010Closed(System.EventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Closing is announced with plain EventArgs under its own key, separate from the
			// after-displayed event.
			EventHandler eventHandler = ((EventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERAPPLICATIONMENU2010CLOSED]);
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before the Application Menu is closed.
		/// </summary>
		protected virtual void OnBeforeApplicationMenu2010Closed(BeforeApplicationMenu2010ClosedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Subscribers receive BeforeApplicationMenu2010ClosedEventArgs before the menu closes;
			// what they set is read by the caller after return.
			BeforeApplicationMenu2010ClosedEventHandler beforeApplicationMenu2010ClosedEventHandler = ((BeforeApplicationMenu2010ClosedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFOREAPPLICATIONMENU2010CLOSED]);
			if (beforeApplicationMenu2010ClosedEventHandler != null)
			{
				beforeApplicationMenu2010ClosedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs before the RibbonCustomizationDialog is displayed.
		/// </summary>
		protected virtual void OnBeforeRibbonCustomizationDialogDisplayed(BeforeRibbonCustomizationDialogDisplayedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Raised before the ribbon customization dialog is shown; only the manager's
			// subscribers see the args.
			BeforeRibbonCustomizationDialogDisplayedEventHandler beforeRibbonCustomizationDialogDisplayedEventHandler = ((BeforeRibbonCustomizationDialogDisplayedEventHandler)this.Events[UltraToolbarsManager.EVENT_BEFORERIBBONCUSTOMIZATIONDIALOGDISPLAYED]);
			if (beforeRibbonCustomizationDialogDisplayedEventHandler != null)
			{
				beforeRibbonCustomizationDialogDisplayedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after the RibbonCustomization dialog has been closed.
		/// </summary>
		protected virtual void OnAfterRibbonCustomizationDialogClosed(AfterRibbonCustomizationDialogClosedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// The after-closed args reach subscribers once the dialog has gone; nothing is passed
			// on afterwards.
			AfterRibbonCustomizationDialogClosedEventHandler afterRibbonCustomizationDialogClosedEventHandler = ((AfterRibbonCustomizationDialogClosedEventHandler)this.Events[UltraToolbarsManager.EVENT_AFTERRIBBONCUSTOMIZATIONDIALOGCLOSED]);
			if (afterRibbonCustomizationDialogClosedEventHandler != null)
			{
				afterRibbonCustomizationDialogClosedEventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs when the ToolbarsManager has finished loading.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void OnLoadHelperComplete(System.EventArgs e)
		{
			// EditorBrowsable(Never) hides this raiser from IntelliSense, but derived classes can
			// still override it; the null check applies as in the visible raisers.
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			EventHandler eventHandler = ((EventHandler)this.Events[UltraToolbarsManager.EVENT_LOADHELPERCOMPLETE]);
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		/// <summary>
		/// Occurs after ToolbarsManager is restored.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual void OnRestored(System.EventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentException(Strings.GetString("LE_V2_Exception_95"));
			}
			// Restored subscribers get plain EventArgs under EVENT_RESTORED; like the
			// load-complete raiser, it is hidden from IntelliSense.
			EventHandler eventHandler = ((EventHandler)this.Events[UltraToolbarsManager.EVENT_RESTORED]);
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}
	}
}
