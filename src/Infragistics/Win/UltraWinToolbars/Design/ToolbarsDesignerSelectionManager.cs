/*
 * Defines the customizers that a toolbars manager works with while in customize mode.
 * ToolbarCustomizerBase gives no-op or fixed answers to most IToolbarCustomizer members.
 * OnEnterCustomizeMode records the manager and subscribes to a static keyboard hook,
 * OnExitCustomizeMode undoes both, and the hook handles Escape, arrow, Return and Ctrl keys in
 * between. QuickToolCustomizer enters customize mode for a single tool and starts dragging it,
 * routing mouse input from a private capture form. It leaves customize mode when the drag ends,
 * when another application is activated or when it is disposed. Each enter must be matched by an
 * exit, so that the static event subscriptions are removed.
 */
namespace Infragistics.Win.UltraWinToolbars.Design
{
	#region Using directives

	using System;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Security;
	using System.Security.Permissions;
	
	#endregion // Using directives

	#region ToolbarCustomizerBase Class
	internal abstract class ToolbarCustomizerBase : IToolbarCustomizer, IDisposable
	{
		#region Member Variables

		/// <summary>
		/// Set between OnEnterCustomizeMode and OnExitCustomizeMode and null otherwise.
		/// DragItemStart for toolbars, DialogOwner and the mouse forwarders in QuickToolCustomizer
		/// need it to be set.
		/// </summary>
		private UltraToolbarsManager managerBeingDesigned;
		/// <summary>
		/// Set by Dispose; QuickToolCustomizer checks it so that no new capture form is created
		/// after disposal.
		/// </summary>
		private bool isDisposed;

		#endregion // Member Variables

		#region Constructor
		protected ToolbarCustomizerBase()
		{
		} // ToolbarCustomizerBase()
		#endregion // Constructor

		#region Properties

		#region ControlToReceiveCapture (abstract)

		/// <summary>
		/// Control that SetCapture directs mouse capture to; a null value makes SetCapture do
		/// nothing.
		/// </summary>
		protected abstract Control ControlToReceiveCapture
		{
			get;
		}

		#endregion // ControlToReceiveCapture (abstract)
		#region ManagerBeingDesigned

		protected internal virtual UltraToolbarsManager ManagerBeingDesigned
		{
			get { return this.managerBeingDesigned; }
		}

		#endregion // ManagerBeingDesigned
		#region IsDisposed

		protected internal bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		#endregion // IsDisposed
		#region InternalManager

		/// <summary>
		/// Manager whose popups and navigation the base methods act on. It is null in this class,
		/// which turns CloseToolContextMenus, IsPointOverPopupMenu and the Escape and arrow
		/// handling for it into no-ops.
		/// </summary>
		protected virtual UltraToolbarsManager InternalManager
		{
			get { return null; }
		}

		#endregion // InternalManager

		#endregion // Properties

		#region Methods

		#region ShowDialog (abstract)
		public abstract DialogResult ShowDialog(System.Windows.Forms.Form form);
		#endregion // ShowDialog (abstract)
		#region CloseToolContextMenus
		public virtual void CloseToolContextMenus()
		{
			if (this.InternalManager != null)
				this.InternalManager.PopupManager.CloseAllPopups();
		}

		#endregion // CloseToolContextMenus
		#region DisplayNewToolContextMenu
		public virtual void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt)
		{
		}
		#endregion // DisplayNewToolContextMenu
		#region DisplayToolContextMenu

		public void DisplayToolContextMenu(ToolBase tool, Point pt)
		{
			// Uses an empty exclusion rectangle and RightOfExclusionRect as the defaults for the
			// full overload.
			this.DisplayToolContextMenu(tool, pt, Rectangle.Empty, DropDownPosition.RightOfExclusionRect);
		}

		public virtual void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition)
		{
		}

		#endregion // DisplayToolContextMenu
		#region DisplayToolbarList
		public virtual void DisplayToolbarList(Point screenPt)
		{
		}

		#endregion // DisplayToolbarList
		#region IsCustomizeDialogHandle
		public virtual bool IsCustomizeDialogHandle(IntPtr handle)
		{
			return false;
		}

		#endregion // IsCustomizeDialogHandle
		#region IsEnabled
		public virtual bool IsEnabled
		{
			get
			{ return true; }
		}

		#endregion // IsEnabled
		#region IsPointInCurrentOpenSubForm
		public virtual bool IsPointInCurrentOpenSubForm(Point screenPt)
		{
			return false;
		}
		
		#endregion // IsPointInCurrentOpenSubForm
		#region IsPointOverCustomizer
		public virtual bool IsPointOverCustomizer(Point screenPt)
		{
			return false;
		}
				
		#endregion // IsPointOverCustomizer
		#region IsPointOverPopupMenu
		// If the point is over one of the popups, it needs to
		// be considered over the customizer so that the selected
		// tool can also be changed from the context menu.
		//
		public virtual bool IsPointOverPopupMenu(Point screenPt)
		{
			if (null != this.InternalManager)
			{
				foreach (PopupControlBase popup in this.InternalManager.PopupControls)
				{
					if (DesignerUtilities.IsPointOverControl(popup, screenPt))
						return true;
				}
			}

			return false;
		}
				
		#endregion // IsPointOverPopupMenu
		#region OnExistingToolsInserted
		public virtual void OnExistingToolsInserted(ToolsCollectionBase destination)
		{
		}
		
		#endregion // OnExistingToolsInserted
		#region OnApplicationMenuButtonClicked
		public virtual void OnApplicationMenuButtonClicked()
		{
		}
		
		#endregion // OnApplicationMenuButtonClicked
		#region OnContextualTabGroupClicked
		public virtual void OnContextualTabGroupClicked(ContextualTabGroup group)
		{
		}
		
		#endregion // OnContextualTabGroupClicked
		#region OnGalleryFilterClicked
		public virtual void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter)
		{
		}
		
		#endregion // OnGalleryFilterClicked
		#region OnGalleryGroupClicked
		public virtual void OnGalleryGroupClicked(GalleryToolItemGroup group)
		{
		}
		
		#endregion // OnGalleryGroupClicked
		#region OnGalleryItemClicked
		public virtual void OnGalleryItemClicked(GalleryToolItem item)
		{
		}
		
		#endregion // OnGalleryItemClicked
		#region OnNewCustomizeToolSelected
		public virtual void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint)
		{
		}
		
		#endregion // OnNewCustomizeToolSelected
		#region OnNewToolAdded
		public virtual void OnNewToolAdded(ToolBase tool)
		{
		}
		
		#endregion // OnNewToolAdded
		#region OnRibbonGroupClicked
		public virtual void OnRibbonGroupClicked(RibbonGroup group)
		{
		}
		
		#endregion // OnRibbonGroupClicked
		#region OnTabClicked
		public virtual void OnTabClicked(RibbonTab tab)
		{
		}
		
		#endregion // OnTabClicked
		#region OnToolbarClicked
		public virtual void OnToolbarClicked(UltraToolbarBase toolbar)
		{
		}
		
		#endregion // OnToolbarClicked
		#region OnToolbarsManagerInitialized
		public virtual void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
		{
		}
		#endregion // OnToolbarsManagerInitialized
		#region SelectedObject
		public virtual object SelectedObject
		{
			get
			{
				return null;
			}
		}
		
		#endregion // SelectedObject
		#region ShouldDisplayInsertionPoint
		public virtual bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement)
		{
			return false;
		}
		
		#endregion // ShouldDisplayInsertionPoint
		#region ShouldDisplayRibbonAddButtons
		public virtual bool ShouldDisplayRibbonAddButtons
		{
			get	
			{ 
				return true; 
			}
		}

		#endregion // ShouldDisplayRibbonAddButtons
		#region ShouldDisplayToolbarList
		public virtual bool ShouldDisplayToolbarList
		{
			get
			{ 
				return false; 
			}
		}

		#endregion // ShouldDisplayToolbarList
		#region ShouldDisplayDesignerButtons
		public virtual bool ShouldDisplayDesignerButtons
		{
			get	
			{ 
				return false; 
			}
		}

		#endregion // ShouldDisplayDesignerButtons
		#region ShouldDisplayNewToolPlaceHolder
		public virtual bool ShouldDisplayNewToolPlaceHolder(object toolsOwner)
		{
			return false;
		}

		#endregion // ShouldDisplayNewToolPlaceHolder

		#region OnEnterCustomizeMode
		public virtual void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned)
		{
			// The manager is stored before the hook subscription, so a SecurityException raised by
			// subscribing still leaves the customizer in customize mode, but without key handling.
			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			
			try
			{
				if (Utilities.CanAssert)
				permission.Assert();

				this.managerBeingDesigned = managerBeingDesigned;
				// KeyboardHookManager.KeyHook is static, so this handler keeps the customizer
				// referenced until OnExitCustomizeMode removes it.
				KeyboardHookManager.KeyHook += new KeyHookEventHandler(OnKeyboardHookCallback);
			}
			catch (SecurityException)
			{
			}
			
		}
		#endregion // OnEnterCustomizeMode
		#region OnExitCustomizeMode
		public virtual void OnExitCustomizeMode()
		{
			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			
			try
			{
				if (Utilities.CanAssert)
				permission.Assert();

				this.managerBeingDesigned = null;
				// Removing a freshly created delegate works because delegates compare equal by
				// target and method, so it matches the one added on enter.
				KeyboardHookManager.KeyHook -= new KeyHookEventHandler(OnKeyboardHookCallback);
			}
			catch (SecurityException)
			{
			}
		}
		
		#endregion // OnExitCustomizeMode
		#region SetCapture
		public virtual void SetCapture(bool capture)
		{
			Control c = this.ControlToReceiveCapture;

			if (c != null)
				ToolbarsManagerUtilities.SetControlCapture(c, capture);
		}
		#endregion // SetCapture
		#region DragItemStart
		public virtual void DragItemStart(DragItemType itemType)
		{
			// Closes InternalManager's popups first. A toolbar drag also closes the designed
			// manager's popups, which requires ManagerBeingDesigned to be set.
			this.CloseToolContextMenus();

			if (itemType == DragItemType.Toolbar)
				this.ManagerBeingDesigned.PopupManager.CloseAllPopups();
		}

		#endregion // DragItemStart
		#region DragItemEnd
		public virtual void DragItemEnd(DragItemType itemType)
		{
		}
		#endregion // DragItemEnd

		#region ExpandToolbarsToDisplayAllTools
		public virtual bool ExpandToolbarsToDisplayAllTools
		{
			get { return false; }
		}

		#endregion // ExpandToolbarsToDisplayAllTools

		#region DialogOwner
		public virtual System.Windows.Forms.IWin32Window DialogOwner
		{
			get
			{ 
				// Dialogs are owned by the designed manager's DockWithinContainer, so this
				// requires customize mode to have been entered.
				return this.ManagerBeingDesigned.DockWithinContainer; 
			}
		}
		#endregion // DialogOwner

		#region AllowToolCustomization
		public virtual bool AllowToolCustomization
		{ 
			get { return true; }
		}

		#endregion // AllowToolCustomization

		#region Dispose
		public virtual void Dispose()
		{
			// The flag is set first, so IsDisposed already reads true while ExitCustomizeMode
			// runs.
			this.isDisposed = true;

			// Exits only while this customizer is still the manager's active dialog, so disposing
			// a customizer that has already been replaced leaves the current mode alone.
			if (this.ManagerBeingDesigned != null &&
				this.ManagerBeingDesigned.Customizing &&
				this.ManagerBeingDesigned.CustomizeDialog == this)
			{
				this.ManagerBeingDesigned.ExitCustomizeMode(this);
			}
		}
		#endregion // Dispose

		#region ShouldProcessKeyHookMessage
		/// <summary>
		/// Passes a hook message on only if it is unhandled, the customizer is enabled, the hook
		/// code is zero and a designed manager is set. Focus must also not be on another thread's
		/// control or inside a TextBox.
		/// </summary>
		protected virtual bool ShouldProcessKeyHookMessage(KeyHookEventArgs e)
		{
			if (e.Handled)
				return false;

			if (this.IsEnabled == false)
				return false;

			if (e.HookCode != 0)
				return false;

			UltraToolbarsManager manager = this.ManagerBeingDesigned;
			if (manager == null)
				return false;

			// Special check for the textbox within the application
			// popup. Normally this would be handled via the context
			// but we shouldn't really modify the context here
			// as we should try and leave it the way it was found.
			// 
			IntPtr handle = NativeWindowMethods.GetFocusApi();
			
			// FromHandle matches only a control's own handle. FromChildHandle also walks up to the
			// nearest managed parent, which covers native child windows such as the edit part of a
			// combo.
			Control focusedControl = Control.FromHandle(handle);

			// have to try a few other *find* methods, e.g. when focus is
			// on a parent and the textbox is a child (e.g. toolcombo)
			if ( focusedControl == null )
				focusedControl = Control.FromChildHandle( handle );
						
			// Keystrokes are ignored while focus is on a control owned by another thread, so the
			// parent walk below only touches controls of the calling thread.
			if (focusedControl != null && focusedControl.InvokeRequired)
				return false;

			// Walks from the focused control up through its parents, so focus in a TextBox, or in
			// any control nested inside one, leaves the keys to that TextBox.
			while (focusedControl != null)
			{
				if (focusedControl is TextBox)
					return false;

				focusedControl = focusedControl.Parent;
			}

			return true;
		}
		#endregion // ShouldProcessKeyHookMessage

		#region OnKeyboardHookCallback
		protected virtual void OnKeyboardHookCallback(object sender, KeyHookEventArgs e)
		{
			if (this.ShouldProcessKeyHookMessage(e) == false)
				return;

			UltraToolbarsManager manager;
			Keys key;

			if (e.EventType == KeyHookEventType.KeyDown)
			{
				switch (key = e.KeyData)
				{
					case Keys.Escape:
						// ShouldProcessKeyHookMessage has already confirmed the manager is set.
						// Escape cancels any tool drag in progress, passes the key to
						// InternalManager when there is one, and is consumed either way.
						manager = this.ManagerBeingDesigned;
						if (manager.ToolBeingDragged != null)
							manager.DragToolCancelled();

						if (this.InternalManager != null)
							this.InternalManager.ProcessEscapeKey(true, false);

						e.Handled = true;
						break;
					case Keys.Left:
					case Keys.Right:
					case Keys.Up:
					case Keys.Down:
					case Keys.Return:
						// Navigation keys are consumed only when InternalManager reports that it
						// processed them; otherwise they reach their usual target.
						if (this.InternalManager != null &&
							this.InternalManager.ProcessNavigationKey(e.KeyCode, true, false))
						{
							e.Handled = true;
						}
						break;
					case Keys.ControlKey:
						// While a toolbar or tool is being dragged, pressing Ctrl re-applies the
						// current cursor position, and the key is not consumed. The KeyUp branch
						// does the same, so both the press and the release of Ctrl are acted on.
						manager = this.ManagerBeingDesigned;
						if (manager.ToolbarBeingDragged != null || manager.ToolBeingDragged != null)
							ToolbarsManagerUtilities.SetCursorPosition(Cursor.Position);
						break;
				}
			}
			else if (e.EventType == KeyHookEventType.KeyUp)
			{
				switch (key = e.KeyData)
				{
					case Keys.ControlKey:
						manager = this.ManagerBeingDesigned;
						if (manager.ToolbarBeingDragged != null || manager.ToolBeingDragged != null)
							ToolbarsManagerUtilities.SetCursorPosition(Cursor.Position);
						break;
				}
			}
		} 
		#endregion // OnKeyboardHookCallback

		#endregion // Methods
	}
	#endregion // ToolbarCustomizerBase Class
	#region QuickToolCustomizer Class
	/// <summary>
	/// Customizer for dragging one tool outside the customize dialog; the dialog-related members
	/// keep the base defaults.
	/// </summary>
	internal class QuickToolCustomizer : ToolbarCustomizerBase
	{
		#region Member Variables

		/// <summary>
		/// Created on first use by DockWithinContainer and released in Dispose; its mouse events
		/// are forwarded to the designed manager.
		/// </summary>
		private Control dockWithinContainer;
		#endregion // Member Variables

		#region Properties

		#region DockWithinContainer

		private Control DockWithinContainer
		{
			get 
			{
				// Not created again after disposal, so ControlToReceiveCapture then returns null
				// and SetCapture does nothing.
				if (this.dockWithinContainer == null && !this.IsDisposed)
				{
					// A plain Form serves as the capture target for SetCapture. Its mouse down, up
					// and move events feed the manager's customize-dialog mouse handlers.
					this.dockWithinContainer = new Form();
					this.dockWithinContainer.MouseDown += new MouseEventHandler(this.OnDockWithinContainerMouseDown);
					this.dockWithinContainer.MouseUp += new MouseEventHandler(this.OnDockWithinContainerMouseUp);
					this.dockWithinContainer.MouseMove += new MouseEventHandler(this.OnDockWithinContainerMouseMove);
				}

				return this.dockWithinContainer;
			}
		}

		#endregion // DockWithinContainer
		#region ControlToReceiveCapture (override)
		protected override Control ControlToReceiveCapture
		{
			get { return this.DockWithinContainer; }
		} 
		#endregion // ControlToReceiveCapture (override)

		#endregion // Properties

		#region Methods

		#region Dispose

		public override void Dispose()
		{
			if (this.dockWithinContainer != null)
			{
				// Handlers are detached before disposal, so the form no longer references this
				// customizer.
				this.dockWithinContainer.MouseDown -= new MouseEventHandler(this.OnDockWithinContainerMouseDown);
				this.dockWithinContainer.MouseUp -= new MouseEventHandler(this.OnDockWithinContainerMouseUp);
				this.dockWithinContainer.MouseMove -= new MouseEventHandler(this.OnDockWithinContainerMouseMove);

				this.dockWithinContainer.Dispose();
				this.dockWithinContainer = null;
			}
			// base.Dispose runs last: it marks the customizer disposed and exits customize mode if
			// this is still the manager's active dialog.
			base.Dispose();
		} 

		#endregion // Dispose

		#region DragItemEnd (Base Class Overrides)
		public override void DragItemEnd(DragItemType itemType)
		{
			base.DragItemEnd(itemType);

			// The end of any drag ends quick customize mode, provided this customizer is still the
			// manager's active dialog.
			if ((this.ManagerBeingDesigned != null &&
				this.ManagerBeingDesigned.Customizing &&
				this.ManagerBeingDesigned.CustomizeDialog == this))
			{
				this.ManagerBeingDesigned.ExitCustomizeMode(this);
			}
		}
		#endregion // DragItemEnd (Base Class Overrides)

		#region OnEnterCustomizeMode (base override)
		public override void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned)
		{
			// The base call stores the manager and hooks the keyboard; after that, application
			// activation is watched as well.
			base.OnEnterCustomizeMode (managerBeingDesigned);

			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			
			try
			{
				if (Utilities.CanAssert)
				permission.Assert();

				// DropDownManager.ActivationChanged is static, like the key hook, so
				// OnExitCustomizeMode must remove this subscription.
				DropDownManager.ActivationChanged += new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);
			}
			catch (SecurityException)
			{
			}
		}
		#endregion // OnEnterCustomizeMode (base override)

		#region OnExitCustomizeMode (base override)
		public override void OnExitCustomizeMode()
		{
			base.OnExitCustomizeMode ();

			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			
			try
			{
				if (Utilities.CanAssert)
				permission.Assert();

				DropDownManager.ActivationChanged -= new DropDownManager.ActivationChangedEventHandler(this.OnActivationChanged);
			}
			catch (SecurityException)
			{
			}
		}
		#endregion // OnExitCustomizeMode (base override)

		#region ShowDialog (IToolbarCustomizer override)
		public override DialogResult ShowDialog(System.Windows.Forms.Form form)
		{
            return DesignerUtilities.ShowDialog(this.ManagerBeingDesigned, form, false);
		}
		#endregion // ShowDialog (IToolbarCustomizer override)

		#region OnDockWithinContainer...

		private void OnDockWithinContainerMouseDown(object sender, MouseEventArgs e)
		{
			// These forwarders require ManagerBeingDesigned to be set, so mouse events must arrive
			// only between entering and exiting customize mode.
			this.ManagerBeingDesigned.OnCustomizeDialogMouseDown(e);
		}

		private void OnDockWithinContainerMouseUp(object sender, MouseEventArgs e)
		{
			this.ManagerBeingDesigned.OnCustomizeDialogMouseUp(e);
		}

		private void OnDockWithinContainerMouseMove(object sender, MouseEventArgs e)
		{
			this.ManagerBeingDesigned.OnCustomizeDialogMouseMove(e);
		}
		#endregion // OnDockWithinContainer...

		#region EnterQuickCustomizeMode
		/// <summary>
		/// Returns false, without changing anything, for a null tool, a tool with no manager or a
		/// special tool. It also does so for a ribbon-group or application-menu tool when the
		/// customizer may not affect the ribbon, for a tool whose toolbar disallows customizing,
		/// and when unmanaged-code permission is missing. Otherwise it enters customize mode with
		/// this customizer, marks the tool as being customized and starts dragging it.
		/// </summary>
		internal bool EnterQuickCustomizeMode(ToolBase tool)
		{
			if (tool == null)
				return false;

			UltraToolbarsManager manager = tool.ToolbarsManager;

			if (manager == null)
				return false;

			if (tool.IsSpecialTool)
				return false;

			if (tool.OwnerIsRibbonGroup && !manager.CanCustomizerAffectRibbon)
				return false;

			if (tool.OwnerIsApplicationMenuArea && !manager.CanCustomizerAffectRibbon)
				return false;

			if (tool.OwnerIsToolbarInternal && 
				!tool.OwningToolbarInternal.AllowCustomizeResolved)
				return false;			

			SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			
			try
			{
				// The permission is verified before any state changes. Enter and exit swallow a
				// SecurityException, whereas here the caller gets false.
				ToolbarsManagerUtilities.VerifyPermission(permission);
			}
			catch (SecurityException)
			{
				return false;
			}

			manager.EnterCustomizeMode(this);
			
			manager.ToolBeingCustomized = tool;
			manager.OnDragToolBegin(tool);
			// True only if OnDragToolBegin left this tool as the one being dragged. For example,
			// if the drag did not start, ToolBeingDragged is some other value and the result is
			// false.
			return manager.ToolBeingDragged == tool;
		} 
		#endregion // EnterQuickCustomizeMode

		#region OnActivationChanged
		/// <summary>
		/// Only activation of another application exits; activation changes within this application
		/// keep the quick customization running. Unlike Dispose and DragItemEnd, this does not
		/// first check that this customizer is the active dialog.
		/// </summary>
		private void OnActivationChanged(object sender, DropDownManager.ActivationChangedEventArgs e)
		{
			// if another application was activated then leave customize mode
			if (e.Type == DropDownManager.ActivationChangeType.ActivateApp
				&& this.ManagerBeingDesigned != null
				)
			{
				this.ManagerBeingDesigned.ExitCustomizeMode(this);
			}
		}
		#endregion // OnActivationChanged

		#endregion // Methods
	}
	#endregion // QuickToolCustomizer Class
}
