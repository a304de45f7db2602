using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The form manager's synchronization with its form: the display style, the subclassers, the glass,
	/// the menus of a maximized MDI child, the system menu, the accessible objects and the appearances of
	/// its caption buttons, control box, menu bar and dock areas.
	/// </summary>
	public partial class UltraFormManager
	{
		#region Members

		private DockAreaRestoreState cachedDockAreaRestoreState;
		private DockAreaState dockAreaState;
		private string hookedActiveMdiChildCaption;

		#endregion // Members

		#region Properties

		/// <summary>The window state the dock areas were last laid out for.</summary>
		internal DockAreaState DockAreaState
		{
			get { return this.dockAreaState; }
			set { this.dockAreaState = value; }
		}

		/// <summary>The window state of the managed form; Normal without a form.</summary>
		internal FormWindowState FormWindowState
		{
			get { return null != this.form ? this.form.WindowState : FormWindowState.Normal; }
		}

		#endregion // Properties

		#region Initialization

		/// <summary>Called when the initialization of the manager begins; a derived manager adds its own work.</summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>Called when the initialization of the manager has ended; a derived manager adds its own work.</summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion // Initialization

		#region SynchronizeFormBorderStyle

		/// <summary>
		/// Brings the form in line with the resolved display style: the current style, the form's
		/// subclasser, its region and glass, and the border style the other managers read.
		/// </summary>
		internal void SynchronizeFormBorderStyle(bool initializing)
		{
			Form form = this.form;

			if (null == form || this.IsDisposed || this.IsDisposing)
				return;

			FormDisplayStyle displayStyle = this.forceStandardDisplayStyle
				? FormDisplayStyle.Standard
				: this.FormStyleSettings.FormDisplayStyleResolved;

			this.SetCurrentFormDisplayStyle(displayStyle);

			if (initializing || !form.IsHandleCreated)
				return;

			this.CheckIfFormSubclasserNeeded();
			this.UpdateFormRegion();
			this.RefreshGlass();
			this.SynchronizeToolbarFormBorderStyle();
			this.DirtyChildElements();
		}

		#endregion // SynchronizeFormBorderStyle

		#region Subclassers

		private void CheckIfFormSubclasserNeeded()
		{
			Form form = this.form;
			bool needed = null != form && !form.IsDisposed && form.IsHandleCreated
				&& this.FormStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.Standard;

			FormSubClasser subClasser = this.formSubClasser as FormSubClasser;

			if (needed == (null != subClasser))
			{
				if (needed)
					subClasser.Activate();

				return;
			}

			try
			{
				PermissionSet permissions = new PermissionSet(null);
				permissions.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
				permissions.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));

				if (Utilities.CanAssert)
					permissions.Assert();

				if (needed)
					this.CreateFormSubClasser();
				else
				{
					this.DeactivateFormSubClasser();
					this.formSubClasser = null;
				}

				PermissionSet.RevertAssert();
			}
			catch (SecurityException)
			{
			}
		}

		private void CheckIfMdiClientSubclasserNeeded(Form form)
		{
			// The MDI subclassers are wanted for the managed form when it is a live MDI container
			// with a handle, outside design mode.
			bool needed = null != form
				&& form == this.form
				&& form.IsMdiContainer
				&& !form.Disposing
				&& !form.IsDisposed
				&& form.IsHandleCreated
				&& !this.DesignMode;

			if (needed == (null != this.mdiClientSubClasser))
				return;

			try
			{
				PermissionSet permissions = new PermissionSet(null);
				permissions.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
				permissions.AddPermission(new UIPermission(UIPermissionWindow.SafeTopLevelWindows));

				if (Utilities.CanAssert)
					permissions.Assert();

				if (needed)
					this.CreateMdiSubClassers(form);
				else
					this.DeactivateMdiSubClassers();

				PermissionSet.RevertAssert();
			}
			catch (SecurityException)
			{
			}
		}

		#endregion // Subclassers

		#region Layout checks

		/// <summary>
		/// At design time a control docked to fill the container is brought to the front, so the dock
		/// areas keep the edges and the fill control takes what is left.
		/// </summary>
		private void CheckForFillControl(Control containerControl)
		{
			if (!this.DesignMode || !this.Initialized || null == containerControl)
				return;

			foreach (Control control in containerControl.Controls)
			{
				if (control.Dock == DockStyle.Fill && !(control is UltraFormDockArea))
				{
					control.BringToFront();
					break;
				}
			}
		}

		/// <summary>
		/// A form that is shown already when the manager hooks it lays out again, so its dock areas
		/// take their place at once.
		/// </summary>
		private void CheckForLazyLayout(Form form)
		{
			if (null != form && form.IsHandleCreated && form.Visible)
				form.PerformLayout();
		}

		/// <summary>
		/// An MDI child tells the manager of its parent to check the active child's window state (the
		/// parent shows a maximized child's caption buttons and menu).
		/// </summary>
		private void VerifyMdiChildState(Form form)
		{
			if (null == form || !form.IsMdiChild)
				return;

			UltraFormManager parentManager = this.MdiParentManagerInternal;

			if (null != parentManager)
				parentManager.CheckMdiChildWindowState();
		}

		/// <summary>
		/// Checks the MDI child window state when the previous child is still the active one, or no child
		/// is active any more.
		/// </summary>
		internal void VerifyActiveMdiChildHasChanged(Form previousActiveMdiChild)
		{
			Form ownerForm = this.form;

			if (null == ownerForm || !ownerForm.IsMdiContainer)
				return;

			Form newActiveMdiChild = ownerForm.ActiveMdiChild;

			if (null != previousActiveMdiChild && !previousActiveMdiChild.IsDisposed &&
				!previousActiveMdiChild.Disposing && newActiveMdiChild == previousActiveMdiChild)
			{
				this.CheckMdiChildWindowState();
				return;
			}

			if (null == newActiveMdiChild)
				this.CheckMdiChildWindowState();
		}

		/// <summary>
		/// Whether the rounded border keeps its resize area at the position: only the bottom of a
		/// maximized top-level form that covers its whole screen drops it.
		/// </summary>
		internal bool ShouldIncludeResizeArea(DockedPosition position)
		{
			if (DockedPosition.Bottom != position)
				return true;

			if (FormWindowState.Maximized != this.FormWindowState)
				return true;

			Form form = this.form;

			if (null == form)
				return true;

			Rectangle bounds = form.Bounds;
			return form.IsMdiChild || !bounds.Contains(Screen.FromRectangle(bounds).Bounds);
		}

		#endregion // Layout checks

		#region Menus

		/// <summary>
		/// Gives the form back the menu taken from it while an MDI child was maximized.
		/// </summary>
		internal void RestoreMenus()
		{
			if (this.cachedParentMenu != IntPtr.Zero)
			{
				try
				{
					this.lastRestoredParentMenu = this.cachedParentMenu;

					if (null != this.form && this.form.IsHandleCreated)
						NativeWindowMethods.SetMenuApi(this.form.Handle, this.cachedParentMenu);

					this.DirtyChildElements();
				}
				catch (SecurityException)
				{
				}

				this.cachedParentMenu = IntPtr.Zero;
			}

			this.cachedMdiChildWindowState = FormWindowState.Normal;
		}

		/// <summary>Shows the form's system menu below the rectangle (screen coordinates).</summary>
		internal void ShowSystemMenu(Form form, Rectangle screenRect)
		{
			this.ShowSystemMenu(new Point(screenRect.Left, screenRect.Bottom), true, form, screenRect, false);
		}

		/// <summary>Shows the form's system menu at the point (screen coordinates).</summary>
		internal void ShowSystemMenu(Point screenPoint, bool controlBox, Form form)
		{
			this.ShowSystemMenu(screenPoint, controlBox, form, Rectangle.Empty, false);
		}

		/// <summary>
		/// Shows the form's system menu at the point, or above the exclusion rectangle when
		/// <paramref name="showMenuUp"/> is set, and sends the command picked to the form.
		/// </summary>
		internal void ShowSystemMenu(Point screenPoint, bool controlBox, Form form, Rectangle exclusionRect, bool showMenuUp)
		{
			if (null == form || form.IsDisposed || !form.IsHandleCreated)
				return;

			try
			{
				IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi(form.Handle, false);

				if (IntPtr.Zero == systemMenu)
					return;

				Point location = showMenuUp && !exclusionRect.IsEmpty ? exclusionRect.Location : screenPoint;
				uint flags = NativeWindowMethods.TPM_RETURNCMD | NativeWindowMethods.TPM_LEFTBUTTON
					| (showMenuUp ? NativeWindowMethods.TPM_BOTTOMALIGN : NativeWindowMethods.TPM_TOPALIGN);

				int command = NativeWindowMethods.TrackPopupMenuExApi(systemMenu, flags, location.X, location.Y, form.Handle, IntPtr.Zero);

				if (command != 0)
					NativeWindowMethods.PostMessageApi(new HandleRef(form, form.Handle), NativeWindowMethods.WM_SYSCOMMAND, new IntPtr(command), IntPtr.Zero);
			}
			catch (SecurityException)
			{
			}
			catch (DllNotFoundException)
			{
			}
			catch (EntryPointNotFoundException)
			{
			}
		}

		#endregion // Menus

		#region RefreshGlass

		/// <summary>
		/// Extends the glass frame into the caption when the display style draws its own glass area,
		/// removes it otherwise, and updates the form's region. While the manager initializes or loads,
		/// the refresh waits.
		/// </summary>
		internal void RefreshGlass()
		{
			if (this.Initializing || this.Loading)
			{
				this.delayedRefreshGlassRequired = true;
				return;
			}

			Form form = this.form;

			if (null == form || !form.IsHandleCreated)
				return;

			if (this.FormStyleSettings.IsGlassSupportedResolved &&
				FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(this.CurrentFormDisplayStyle))
				this.ExtendGlassIntoCaption(form.Handle);
			else
				this.RemoveGlass(form.Handle);

			this.UpdateFormRegion();
		}

		#endregion // RefreshGlass

		#region CreateAccessibilityInstance

		/// <summary>
		/// The accessible object of a part of the form: the form area (the style settings), a dock area,
		/// or, from a context of the kind, the style settings and the system command, the caption area or
		/// a caption button.
		/// </summary>
		internal AccessibleObject CreateAccessibilityInstance(object context)
		{
			FormStyleSettings settings = context as FormStyleSettings;

			if (null != settings)
				return new FormStyleSettings.UltraFormAreaAccessibleObject(settings).AccessibleObject;

			UltraFormDockArea dockArea = context as UltraFormDockArea;

			if (null != dockArea)
				return new DockAreaAccessibleObject(dockArea);

			object[] parts = context as object[];

			if (null != parts && parts.Length >= 2 && parts[1] is FormStyleSettings)
			{
				settings = (FormStyleSettings)parts[1];

				switch ((FormStyleSettings.UltraFormAccessibleObjectContext)parts[0])
				{
					case FormStyleSettings.UltraFormAccessibleObjectContext.CaptionArea:
						return new FormStyleSettings.UltraFormCaptionAreaAccessibleObject(settings).AccessibleObject;
					case FormStyleSettings.UltraFormAccessibleObjectContext.CaptionButton:
						if (parts.Length >= 3 && parts[2] is int)
							return new FormStyleSettings.UltraFormCaptionButtonAccessibleObject(settings, (int)parts[2]).AccessibleObject;
						break;
				}
			}

			return null;
		}

		#endregion // CreateAccessibilityInstance

		#region Appearances

		/// <summary>
		/// Resolves a caption button's appearance: its defaults, its hot tracked or pressed state, the
		/// button, the caption area it stands on and the final defaults, in that order.
		/// </summary>
		internal void ResolveCaptionButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			UIRole uiRole, bool drawAsActive, bool drawAsPressed, bool isActiveTool, bool isMaximizedMdiChild,
			UIElementButtonStyle buttonStyle, int menuId, object context)
		{
			UIRole ownerRole = UltraFormStyleUtils.GetRole(this, isMaximizedMdiChild
				? UltraFormStyleUtils.Role.UltraFormMdiParentMenuBar
				: UltraFormStyleUtils.Role.UltraFormCaptionArea);

			ResolveAppearancePhaseInfo phaseInfo = new ResolveAppearancePhaseInfo(uiRole, ownerRole,
				drawAsActive, drawAsPressed, isActiveTool, isMaximizedMdiChild, (SystemButtonId)menuId, buttonStyle, context);

			phaseInfo.SetPhase(AppearanceResolutionPhase.Initial);
			this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);

			if (drawAsActive)
			{
				phaseInfo.SetPhase(drawAsPressed ? AppearanceResolutionPhase.Pressed : AppearanceResolutionPhase.HotTrack);
				this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
			}

			phaseInfo.SetPhase(AppearanceResolutionPhase.Tool);
			this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);

			phaseInfo.SetPhase(AppearanceResolutionPhase.ToolOwner);
			this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);

			phaseInfo.SetPhase(AppearanceResolutionPhase.Final);
			this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Resolves the appearance of the control box (the icon of a maximized MDI child) from the menu bar's role.
		/// </summary>
		internal void ResolveControlBoxAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = UltraFormStyleUtils.GetRole(this, UltraFormStyleUtils.Role.UltraFormMdiParentMenuBar, out order);

			if (null != role && (order.UseStyleBefore || order.UseStyleAfter))
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
		}

		/// <summary>
		/// Resolves the appearance of the menu bar that shows a maximized MDI child's caption: the role,
		/// then the style settings' appearance for that caption area.
		/// </summary>
		internal void ResolveMdiParentMainMenuBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = UltraFormStyleUtils.GetRole(this, UltraFormStyleUtils.Role.UltraFormMdiParentMenuBar, out order);

			if (null != role && order.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (order.UseControlInfo && null != this.formStyleSettings && this.formStyleSettings.HasMaximizedMdiChildFormCaptionAreaAppearance)
				this.formStyleSettings.MaximizedMdiChildFormCaptionAreaAppearance.MergeData(ref appearance, ref requestedProps);

			if (null != role && order.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
		}

		/// <summary>
		/// Resolves a dock area's appearance: its role (by its edge), then the form border's appearance.
		/// </summary>
		internal void ResolveDockAreaAppearance(UltraFormDockArea dockArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order = UltraFormStyleUtils.GetResolutionOrder(this);
			UIRole role = null != dockArea ? dockArea.UIRole : null;

			if (null != role && order.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (order.UseControlInfo && null != this.formStyleSettings && this.formStyleSettings.HasFormBorderAppearance)
				this.formStyleSettings.FormBorderAppearance.MergeData(ref appearance, ref requestedProps);

			if (null != role && order.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
		}

		#endregion // Appearances
	}
}
