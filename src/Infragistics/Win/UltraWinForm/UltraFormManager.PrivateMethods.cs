/*
 * Manages a form's custom caption and docking behavior, mostly through Win32 calls, designer
 * services and event subscriptions. The form and its user control are hooked through paired hook
 * and unhook helpers, each of which unhooks first so handlers are never attached twice. Dock areas
 * are created or destroyed through the designer host when one exists, so they take part in
 * serialization and undo, and are built directly at run time. When the active MDI child changes,
 * InternalSetActiveMdiChildManager links the child's manager, runs CheckMdiChildWindowState to
 * hide or restore the parent menu, merges, then restores layout and redraw in a finally block.
 * Caption images are loaded lazily from embedded resources into index-addressed caches whose
 * streams are kept open until the matching image is released.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabs;

using Infragistics.Shared;

using Drawing = System.Drawing;
using ComponentCollection = System.ComponentModel.ComponentCollection;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// Manages the display of a form and its docking areas.
	/// </summary>
	public partial class UltraFormManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolbarsManager, IHandleUserPreferenceChanged
	{
		#region Private Methods

		#region CheckMdiChildWindowState

		/// <summary>
		/// Keeps the parent's menu bar in step with the active MDI child's window state, acting
		/// only when the state differs from cachedMdiChildWindowState. For example, going from
		/// Normal to Maximized notifies formStyleSettings, stores Maximized and detaches the parent
		/// menu. Going from Maximized to Normal notifies, stores Normal and calls RestoreMenus. Any
		/// exception from the native calls is swallowed, so a failure leaves the cached state
		/// already updated.
		/// </summary>
		private void CheckMdiChildWindowState()
		{
			Form activeChild = this.ActiveMdiChildForm;
			// With no active child, or a form that is not rounded, menus are always restored and
			// elements dirtied, and the cached child state is left unchanged.
			if (null == activeChild || false == this.IsFormRounded)
			{
				this.RestoreMenus();
				this.DirtyChildElements();

				return;
			}

			// Returning here on an unchanged state means repeated calls during activation and
			// resizing do no native work.
			if (activeChild.WindowState == this.cachedMdiChildWindowState)
				return;

			if (this.formStyleSettings != null)
			{
				// The style settings are told only about transitions into or out of Maximized, so
				// Normal to Minimized raises no notification.
				if (this.cachedMdiChildWindowState == FormWindowState.Maximized ||
					activeChild.WindowState == FormWindowState.Maximized)
				{
					this.formStyleSettings.OnMdiChildMaximizedStateChanged();
				}
			}
				

			this.cachedMdiChildWindowState = activeChild.WindowState;

			// Any state other than Maximized means the parent menu should be visible again.
			if (activeChild.WindowState != FormWindowState.Maximized)
			{
				this.RestoreMenus();
				this.cachedMdiChildWindowState = activeChild.WindowState;
				return;
			}

			// if the mdi child has just been maximized then all we need to do is
			// set its parent's menu to IntPtr.Zero. Then we need to make sure
			// its child elements are regenerated.
			//
			try
			{
				// Passing false to GetSystemMenu returns the window's current system menu without
				// resetting it. A non-zero handle means the child shows a control box, so its
				// image is verified and the child elements are rebuilt to show it.
				IntPtr menu = NativeWindowMethods.GetSystemMenuApi(activeChild.Handle, false);
				if (menu != IntPtr.Zero)
				{
					this.VerifyMdiChildControlBoxImage();
					this.DirtyChildElements();
				}

				// clear the menu of the mdi parent
				Form form = this.Form;
				if (form.Handle != IntPtr.Zero)
				{
					// The parent's menu handle is stored in cachedParentMenu before SetMenu
					// detaches it, and nothing is detached when the form has no menu.
					this.cachedParentMenu = NativeWindowMethods.GetMenuApi(form.Handle);
					if (cachedParentMenu != IntPtr.Zero)
					{
						bool activeChildVisible;

						// if we are in the middle of processing
						// a WM_SYSCOMMAND the window will be applied when we 
						// get the WM_SIZE message from windows
						if (this.processingSysCommand)
							activeChildVisible = false;
						else
							activeChildVisible = NativeWindowMethods.IsWindowVisibleApi(activeChild.Handle);

						// Turning WM_SETREDRAW off while the menu is removed stops an intermediate
						// frame from painting. It is turned back on only when it was turned off
						// here.
						if (activeChildVisible)
							NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.FALSE, IntPtr.Zero);

						NativeWindowMethods.SetMenuApi(form.Handle, IntPtr.Zero);

						if (activeChildVisible)
						{
							NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero);
							// A full redraw, including the non-client frame where the menu bar
							// lived and all child windows, is needed because painting was
							// suspended during the menu change.
							NativeWindowMethods.RedrawWindowApi(form.Handle, IntPtr.Zero, IntPtr.Zero,
								NativeWindowMethods.RDW_FRAME | NativeWindowMethods.RDW_ERASE |
								NativeWindowMethods.RDW_INVALIDATE | NativeWindowMethods.RDW_ALLCHILDREN |
								NativeWindowMethods.RDW_ERASENOW | NativeWindowMethods.RDW_INTERNALPAINT);
						}
					}
				}
			}
			catch
			{
			}
		}

		#endregion //CheckMdiChildWindowState

		#region ClearBitmapCache
		/// <summary>
		/// Releases cached caption images and their source streams for indexes 0 through 44. The
		/// five plain caption button slots (close, restore, minimize, maximize and context help)
		/// are kept unless disposing is true. For example, with disposing false, the CloseWindow
		/// slot is skipped and CloseWindow2010 is released. Each image is disposed before its
		/// stream is closed, because an image created by Image.FromStream needs its stream open for
		/// as long as it lives.
		/// </summary>
		private void ClearBitmapCache(bool disposing)
		{
            for (int i = 0; i < 45; i++)
            {
                switch ((UltraFormManager.CachedBitmapIndex)i)
                {
                    case UltraFormManager.CachedBitmapIndex.CloseWindow:
                    case UltraFormManager.CachedBitmapIndex.RestoreWindow:
                    case UltraFormManager.CachedBitmapIndex.MinimizeWindow:
                    case UltraFormManager.CachedBitmapIndex.MaximizeWindow:
                    case UltraFormManager.CachedBitmapIndex.ContextHelp:
                        // continue skips the release code for a kept slot. break only leaves the
                        // switch, so the slot is still released.
                        if (!disposing)
                            continue;
                        break;
                }

                if (null != this.cachedBitmaps[i])
                {
                    this.cachedBitmaps[i].Dispose();
                    this.cachedBitmaps[i] = null;
                }

                if (null != this.cachedBitmapStreams[i])
                {
                    this.cachedBitmapStreams[i].Close();
                    this.cachedBitmapStreams[i] = null;
                }
            }

        }
		#endregion ClearBitmapCache

		#region ClearMaximizedMdiChildren

		private void ClearMaximizedMdiChildren()
		{
			if (this.maximizedMdiChildren == null)
				return;

			// The keys are copied into a list first, so RemoveMaximizedMdiChildForm can change the
			// dictionary without breaking the enumeration.
			List<Form> forms = new List<Form>(this.maximizedMdiChildren.Keys);

			foreach (Form form in forms)
				this.RemoveMaximizedMdiChildForm(form);

			// Setting the dictionary to null makes later calls and CorrectMaximizedMdiChildSize
			// return early until it is created again.
			this.maximizedMdiChildren = null;
		}

		#endregion //ClearMaximizedMdiChildren

		#region CorrectMaximizedMdiChildSize
		/// <summary>
		/// Acts only when the active child is still recorded as maximized. The entry is removed
		/// first, so the correction runs once per recorded maximize. A WM_SIZE carrying the
		/// parent's current size is then sent, which makes the parent lay the maximized child out
		/// to its own client area. A SecurityException from reading the handle is ignored.
		/// </summary>
		private void CorrectMaximizedMdiChildSize( Form mdiParent )
		{
			if (this.maximizedMdiChildren == null)
				return;

			Form child = mdiParent.ActiveMdiChild;

			if (child == null || false == this.maximizedMdiChildren.ContainsKey(child))
				return;
			
			this.RemoveMaximizedMdiChildForm( child );

			Control parent = FormManagerUtilities.GetParent( child );
			if (parent == null)
				return;

			try
			{
                // MDI Parents do not always have to be the screen dimensions.
                // We need to adjust the child to the size of the client area
                // of the MDI Parent and not the size of the screen.
                //
                NativeWindowMethods.SendMessageApi(parent.Handle, NativeWindowMethods.WM_SIZE, IntPtr.Zero,
                    NativeWindowMethods.EncodeSize(parent.Size));
			}
            catch (SecurityException)
			{
			}
		}
		#endregion //CorrectMaximizedMdiChildSize

		#region CreateFormSubClasser

		/// <summary>
		/// Reading form.Handle creates the window handle if it does not exist yet, so the
		/// subclasser is always attached to a real window. An existing formSubClasser is replaced
		/// without being deactivated here.
		/// </summary>
		private void CreateFormSubClasser()
		{
			Form form = this.form;

			if (null != form)
				this.formSubClasser = new FormSubClasser(this, form, form.Handle);
		}

		#endregion // CreateFormSubClasser

		#region CreateMdiSubClassers
		/// <summary>
		/// Attaches to the first MdiClient among the form's controls. The parent subclasser is
		/// created only after a client subclasser exists, so a form with no MdiClient gets neither.
		/// Once both exist, repeated calls create nothing new.
		/// </summary>
		private void CreateMdiSubClassers(Form form)
		{
			if (this.mdiClientSubClasser == null)
			{
				foreach (Control control in form.Controls)
				{
					if (control is MdiClient)
					{
						this.mdiClientSubClasser = new MdiClientSubClasser(this, control as MdiClient);
						break;
					}
				}
			}

			if (this.mdiClientSubClasser != null && this.mdiParentSubClasser == null)
				this.mdiParentSubClasser = new MdiParentSubClasser(this, form);
		}
		#endregion //CreateMdiSubClassers

		#region DeactivateFormSubClasser

		private void DeactivateFormSubClasser()
		{
			DeactivateFormSubClasser(false);
		}

		/// <summary>
		/// The delay flag is passed through to FormSubClasser.Deactivate. Unlike the MDI
		/// subclassers, the formSubClasser field keeps its reference.
		/// </summary>
		private void DeactivateFormSubClasser(bool delay)
		{
			FormSubClasser sub = this.formSubClasser as FormSubClasser;

			if (null != sub)
				sub.Deactivate(delay);
		}

		#endregion //DeactivateFormSubClasser

		#region DeactivateMdiSubClassers

		/// <summary>
		/// Each field is cleared before Deactivate is called, so a reentrant call made during
		/// deactivation finds null and does not deactivate the same subclasser twice.
		/// </summary>
		private void DeactivateMdiSubClassers()
		{
			MdiClientSubClasser mdiClientSubClasser = this.mdiClientSubClasser as MdiClientSubClasser;

			if (null != mdiClientSubClasser)
			{
				this.mdiClientSubClasser = null;
				mdiClientSubClasser.Deactivate();
			}

			MdiParentSubClasser mdiParentSubClasser = this.mdiParentSubClasser as MdiParentSubClasser;

			if (null != mdiParentSubClasser )
			{
				this.mdiParentSubClasser = null;
				mdiParentSubClasser.Deactivate();
			}
		}
		#endregion //DeactivateMdiSubClassers

		#region DisposeToolTipHelper
		/// <summary>
		/// A null tooltip is ignored, so callers can pass fields that were never created.
		/// </summary>
		private static void DisposeToolTipHelper(ToolTip toolTip)
		{
			if (null != toolTip)
				toolTip.Dispose();
		}
		#endregion DisposeToolTipHelper

		#region DisposeControlBoxImage
		/// <summary>
		/// The image is disposed before its backing stream is closed, for the same stream-lifetime
		/// reason as the bitmap cache. Both fields end up null, so the method can be called
		/// repeatedly.
		/// </summary>
		private void DisposeControlBoxImage()
		{
			if (this.controlBoxImage != null)
			{
				this.controlBoxImage.Dispose();
				this.controlBoxImage = null;
			}

			if (this.controlBoxImageStream != null)
			{
				this.controlBoxImageStream.Close();
				this.controlBoxImageStream = null;
			}
		}
		#endregion //DisposeControlBoxImage

		#region DisposeMdiChildControlBoxImage
		/// <summary>
		/// Same release order as DisposeControlBoxImage, applied to the image used for the
		/// maximized MDI child's control box.
		/// </summary>
		private void DisposeMdiChildControlBoxImage()
		{
			if (this.mdiChildControlBoxImage != null)
			{
				this.mdiChildControlBoxImage.Dispose();
				this.mdiChildControlBoxImage = null;
			}

			if (this.mdiChildControlBoxImageStream != null)
			{
				this.mdiChildControlBoxImageStream.Close();
				this.mdiChildControlBoxImageStream = null;
			}
		}
		#endregion //DisposeMdiChildControlBoxImage

		#region CreateDockingAreas

		/// <summary>
		/// Adds Left, Right, Top and Bottom dock areas to the control, but only for positions whose
		/// current area is not valid for it. In the designer the names must be unique in the
		/// container. For a control named Form1, the root is "_Form1" followed by the suffix. If
		/// any of the four names exists, the code tries root + "1_", then root + "2_", and so on.
		/// Slots for positions that already have a valid area stay null in the array passed to
		/// AddRange.
		/// </summary>
		private void CreateDockingAreas(System.Windows.Forms.Control control)
		{
            IDesignerHost host = this.DesignerHost;


			UltraFormDockArea[] dockAreasToCreate = new UltraFormDockArea[4];

            // Determine a name for the docking areas which is not already taken.
			//
			string dockAreaNameRoot = "_" + control.Name + UltraFormManager.DOCK_AREA_NAME_SUFFIX;

            if (null != host)
            {
                ComponentCollection comps = host.Container.Components;
				string originalDockAreaNameRoot = dockAreaNameRoot;

				// use a counter so each pass tries a new name
				int loopCounter = 1;
				// All four names are checked together, so a clash on any one moves every area to
				// the same new root and the four names stay consistent.
				while (comps[dockAreaNameRoot + "Left"] != null ||
					comps[dockAreaNameRoot + "Right"] != null ||
					comps[dockAreaNameRoot + "Top"] != null ||
					comps[dockAreaNameRoot + "Bottom"] != null)
				{
					// The counter is appended to the original root each time rather than to the
					// previous attempt, giving root1_, root2_ and so on, not root1_2_.
					dockAreaNameRoot = originalDockAreaNameRoot + (loopCounter++) + "_";
				}
            }

			// only create a dockArea if one doesn't already exist on our form
			//
			if (false == this.IsDockAreaValid(this.dockAreas[(int)DockedPosition.Left],control))
			{
                // Creating through the designer host registers the component under the chosen
                // name, so it is serialized and sited. Without a host, a plain instance is built.
                if ( null != host )
					dockAreasToCreate[0] = host.CreateComponent( 
						typeof(UltraFormDockArea), dockAreaNameRoot + "Left" ) as UltraFormDockArea;
				else
				    dockAreasToCreate[0] = new UltraFormDockArea();

				dockAreasToCreate[0].Initialize(DockedPosition.Left);
                dockAreasToCreate[0].FormManager = this;

			}
			if (false == this.IsDockAreaValid(this.dockAreas[(int)DockedPosition.Right],control))
			{
                if ( null != host )
					dockAreasToCreate[1] = host.CreateComponent( 
						typeof(UltraFormDockArea), dockAreaNameRoot + "Right" ) as UltraFormDockArea;
				else
				    dockAreasToCreate[1] = new UltraFormDockArea();

				dockAreasToCreate[1].Initialize(DockedPosition.Right);
				dockAreasToCreate[1].FormManager = this;
			}
			if (false == this.IsDockAreaValid(this.dockAreas[(int)DockedPosition.Top],control))
			{
                if ( null != host )
					dockAreasToCreate[2] = host.CreateComponent( 
						typeof(UltraFormDockArea), dockAreaNameRoot + "Top" ) as UltraFormDockArea;
				else
				    dockAreasToCreate[2] = new UltraFormDockArea();

				dockAreasToCreate[2].Initialize(DockedPosition.Top);
				dockAreasToCreate[2].FormManager = this;
			}
			if (false == this.IsDockAreaValid(this.dockAreas[(int)DockedPosition.Bottom],control))
			{
                if ( null != host )
					dockAreasToCreate[3] = host.CreateComponent( 
						typeof(UltraFormDockArea), dockAreaNameRoot + "Bottom" ) as UltraFormDockArea;
				else
				    dockAreasToCreate[3] = new UltraFormDockArea();

				dockAreasToCreate[3].Initialize(DockedPosition.Bottom);
				dockAreasToCreate[3].FormManager = this;
			}

			// Array slots 0 to 3 are filled in the fixed order Left, Right, Top, Bottom, whatever
			// the numeric values of DockedPosition are.
			control.Controls.AddRange(dockAreasToCreate);
		}

        /// <summary>
        /// Runs RefreshGlass only when a refresh was requested. The flag is cleared after the
        /// refresh, so an exception from RefreshGlass leaves the request pending.
        /// </summary>
        private void DelayedRefreshGlass()
        {
            if (!delayedRefreshGlassRequired)
                return;

            this.RefreshGlass();

            delayedRefreshGlassRequired = false;
        }

		#endregion // CreateDockingAreas

		#region DestroyDockingAreas

		/// <summary>
		/// Removes all four dock areas and empties their slots in dockAreas. In the designer,
		/// DestroyComponent is used so the serializer drops their declarations, and all removals
		/// share one transaction so they form a single undo unit. At run time, each area is removed
		/// from the form, detached from this manager and disposed. Any exception cancels the
		/// transaction and is not rethrown, so slots processed before the failure are already null.
		/// </summary>
		private void DestroyDockingAreas()
		{
            IDesignerHost host = this.DesignerHost;

			#region New Code

			DesignerTransaction transaction = null;

			if (host != null)
				transaction = host.CreateTransaction();

            // If we don't destroy (host.DestroyComponent) the docking area when in 
            // designer mode, then the serializer wouldn't serialize the docking areas at all
            // because it doesn't know what to serialize since there is no declaration of the
            // dock areas left in the designer.
            // 
			try
			{
				for (int i = 0; i < 4; i++)
				{
					UltraFormDockArea dockArea = this.dockAreas[i];

					if (null != dockArea)
					{
                        if (null != host)
						{
							// The area is detached from this manager before the host destroys it,
							// so it does not report back to a manager during its own teardown.
							dockArea.FormManager = null;
							host.DestroyComponent(dockArea);
						}
						else
						{
							this.form.Controls.Remove(dockArea);
							dockArea.FormManager = null;
							dockArea.Dispose();
						}

						this.dockAreas[i] = null;
					}
				}

                if (null != transaction)
					transaction.Commit();
			}
			catch
			{
                if (null != transaction)
					transaction.Cancel();
			}

			#endregion //New Code
		}
		#endregion DestroyDockingAreas

		#region DisposeUserPrefChanged

		/// <summary>
		/// Disposes of the UP changed tracker
		/// </summary>
		private void DisposeUserPrefChanged()
		{
			// The tracker is disposed and the field cleared, so a second call does nothing.
			if (null != this.userPreferenceChangedTracker)
			{
				this.userPreferenceChangedTracker.Dispose();
				this.userPreferenceChangedTracker = null;
			}
		}

		#endregion // DisposeUserPrefChanged

		#region ExtendGlass
		/// <summary>
		/// Extends the DWM frame into the client area, using height as the top margin passed to the
		/// margins constructor. haveExtendedGlass is true only when the call returns 0, which is
		/// S_OK. lastGlassExtensionHeight records the Top margin as passed. Nothing is done for a
		/// missing handle or at design time.
		/// </summary>
		private void ExtendGlass(IntPtr handle, int height)
		{
			if (handle == IntPtr.Zero)
				return;

			if (this.IsDesignMode)
				return;

			NativeWindowMethods.MARGINS margins = new NativeWindowMethods.MARGINS(0, 0, height, 0);

			int result = NativeWindowMethods.DwmExtendFrameIntoClientAreaApi(handle, ref margins);

			this.haveExtendedGlass = result == 0;
			this.lastGlassExtensionHeight = margins.Top;
		}

		/// <summary>
		/// The extension height is the caption area height from the current metrics. It is applied
		/// only when the resolved display style calls for the manager to draw its own glass area.
		/// </summary>
		private void ExtendGlassIntoCaption(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return;

			if (this.IsDesignMode)
				return;

			if (!FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(this.FormStyleSettings.FormDisplayStyleResolved))
				return;

			this.ExtendGlass(handle, this.FormStyleSettings.Metrics.CaptionAreaHeight);
		}
		#endregion //ExtendGlassIntoCaption

		#region ForceRecreateHandle
		/// <summary>
		/// Rebuilds a form's window handle by calling the non-public RecreateHandle through
		/// reflection, returning true when that call succeeds. If reflection is denied or the
		/// method is not found, ShowInTaskbar is flipped twice. Windows Forms recreates the handle
		/// when that property changes on a created form, and the value ends up as it started. That
		/// path returns false. Other exceptions from the invoked method are not caught.
		/// </summary>
		internal static bool ForceRecreateHandle(Form form)
		{
			try
			{
				// RecreateHandle is private - use reflection to call it
				//
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod;
				form.GetType().InvokeMember("RecreateHandle", flags, null, form, null);
				return true;
			}

			catch (SecurityException)
			{
			}
			catch (System.MissingMethodException)
			{
			}

			form.ShowInTaskbar = !form.ShowInTaskbar;
			form.ShowInTaskbar = !form.ShowInTaskbar;

			return false;
		}
		#endregion //ForceRecreateHandle

		#region GetCachedBitmap
		/// <summary>
		/// Loads a caption image on first use and caches it with its stream under the same index.
		/// An index with no file mapping returns null and caches nothing, so each such call runs
		/// the switch again. A resource that cannot be found leaves both the image and the stream
		/// null, so the next call retries the load.
		/// </summary>
		private System.Drawing.Image GetCachedBitmap(CachedBitmapIndex index)
		{
			if (this.cachedBitmaps[(int)index] == null)
			{
				string fileName;

				switch (index)
				{
					case CachedBitmapIndex.CloseWindow:
						fileName = "CloseWindow.ico";
						break;
					case CachedBitmapIndex.RestoreWindow:
						fileName = "RestoreWindow.ico";
						break;
					case CachedBitmapIndex.MinimizeWindow:
						fileName = "MinimizeWindow.ico";
						break;
					case CachedBitmapIndex.MaximizeWindow:
						fileName = "MaximizeWindow.ico";
						break;
                    case CachedBitmapIndex.CloseWindow2007Blue:
                        fileName = "CaptionClose2007Blue.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindow2007Blue:
                        fileName = "CaptionMinimize2007Blue.png";
                        break;
                    case CachedBitmapIndex.RestoreWindow2007Blue:
                        fileName = "CaptionRestore2007Blue.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindowMdi2007Blue:
                        fileName = "MdiCaptionMinimize2007Blue.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindow2007Blue:
                        fileName = "CaptionMaximize2007Blue.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindowMdi2007Blue:
                        fileName = "MdiCaptionMaximize2007Blue.png";
                        break;
                    case CachedBitmapIndex.RestoreWindowMdi2007Blue:
                        fileName = "MdiCaptionRestore2007Blue.png";
                        break;
                    case CachedBitmapIndex.CloseWindowMdi2007Blue:
                        fileName = "MdiCaptionClose2007Blue.png";
                        break;
                    case CachedBitmapIndex.CloseWindow2007Black:
                        fileName = "CaptionClose2007Black.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindow2007Black:
                        fileName = "CaptionMinimize2007Black.png";
                        break;
                    case CachedBitmapIndex.RestoreWindow2007Black:
                        fileName = "CaptionRestore2007Black.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindowMdi2007Black:
                        fileName = "MdiCaptionMinimize2007Black.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindow2007Black:
                        fileName = "CaptionMaximize2007Black.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindowMdi2007Black:
                        fileName = "MdiCaptionMaximize2007Black.png";
                        break;
                    case CachedBitmapIndex.RestoreWindowMdi2007Black:
                        fileName = "MdiCaptionRestore2007Black.png";
                        break;
                    case CachedBitmapIndex.CloseWindowMdi2007Black:
                        fileName = "MdiCaptionClose2007Black.png";
                        break;
                    case CachedBitmapIndex.CloseWindow2007Silver:
                        fileName = "CaptionClose2007Silver.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindow2007Silver:
                        fileName = "CaptionMinimize2007Silver.png";
                        break;
                    case CachedBitmapIndex.RestoreWindow2007Silver:
                        fileName = "CaptionRestore2007Silver.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindowMdi2007Silver:
                        fileName = "MdiCaptionMinimize2007Silver.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindow2007Silver:
                        fileName = "CaptionMaximize2007Silver.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindowMdi2007Silver:
                        fileName = "MdiCaptionMaximize2007Silver.png";
                        break;
                    case CachedBitmapIndex.RestoreWindowMdi2007Silver:
                        fileName = "MdiCaptionRestore2007Silver.png";
                        break;
                    case CachedBitmapIndex.CloseWindowMdi2007Silver:
                        fileName = "MdiCaptionClose2007Silver.png";
                        break;
                    case CachedBitmapIndex.ContextHelp2007Blue:
                        fileName = "ContextHelp2007Blue.png";
                        break;
                    case CachedBitmapIndex.ContextHelp2007Black:
                        fileName = "ContextHelp2007Black.png";
                        break;
                    case CachedBitmapIndex.ContextHelp2007Silver:
                        fileName = "ContextHelp2007Silver.png";
                        break;
                    case CachedBitmapIndex.MdiCaptionCloseButton:
                        fileName = "MdiCaptionCloseRibbon.png";
                        break;
                    case CachedBitmapIndex.MdiCaptionRestoreButton:
                        fileName = "MdiCaptionRestoreRibbon.png";
                        break;
                    case CachedBitmapIndex.MdiCaptionMinimizeButton:
                        fileName = "MdiCaptionMinimizeRibbon.png";
                        break;
                    case CachedBitmapIndex.CloseWindow2010:
						fileName = "CaptionClose2010.png";
						break;
					case CachedBitmapIndex.MinimizeWindow2010:
						fileName = "CaptionMinimize2010.png";
						break;
					case CachedBitmapIndex.RestoreWindow2010:
						fileName = "CaptionRestore2010.png";
						break;
					case CachedBitmapIndex.MaximizeWindow2010:
						fileName = "CaptionMaximize2010.png";
						break;

					case CachedBitmapIndex.ContextHelp:
						fileName = "ContextHelp.png";
						break;
					case CachedBitmapIndex.ContextHelp2010:
						fileName = "ContextHelp2010.png";
						break;
					case CachedBitmapIndex.CloseWindow2013:
                        fileName = "CaptionClose2013.png";
                        break;
                    case CachedBitmapIndex.MinimizeWindow2013:
                        fileName = "CaptionMinimize2013.png";
                        break;
                    case CachedBitmapIndex.RestoreWindow2013:
                        fileName = "CaptionRestore2013.png";
                        break;
                    case CachedBitmapIndex.MaximizeWindow2013:
                        fileName = "CaptionMaximize2013.png";
                        break;

					case CachedBitmapIndex.ContextHelp2013:
						fileName = "ContextHelp2013.png";
						break;
					default:
						return null;
				}

				// the images are embedded resources under UltraWinForm.Images
				System.Type type = typeof(UltraComponentBase);
				fileName = @"UltraWinForm.Images." + fileName;
				// The stream is kept in cachedBitmapStreams rather than closed here, because
				// Image.FromStream needs it open for the image's lifetime. ClearBitmapCache closes
				// it later.
				this.cachedBitmapStreams[(int)index] = type.Module.Assembly.GetManifestResourceStream(type, fileName);
				Stream stream = this.cachedBitmapStreams[(int)index];

				if (null != stream)
					this.cachedBitmaps[(int)index] = System.Drawing.Image.FromStream(stream);
			}
			return this.cachedBitmaps[(int)index];
		}
		#endregion //GetCachedBitmap

		#region GetParentForHiddenContainedControls
		/// <summary>
		/// Returns the container where hidden child controls should be moved
		/// to.
		/// </summary>
		/// <returns></returns>
		private Control GetParentForHiddenContainedControls()
		{
			// If we're disposing/disposed, then we can
			// just use the container control.
			//
            if (this.IsDisposed || this.IsDisposing)
                return this.FindContainer();

			// find the first valid dock area
			//
			Control parent;

			// Dock areas are tried in the order Top, Left, Bottom, Right. The first one that
			// exists and is not disposing wins, even if the parent it returns is null.
			if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Top, out parent))
				return parent;

			if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Left, out parent))
				return parent;

			if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Bottom, out parent))
				return parent;

			if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Right, out parent))
				return parent;

            // With no usable dock area, hidden controls go to the containing control.
            return FindContainer();

		}
		#endregion //GetParentForHiddenContainedControls

		#region GetParentForHiddenContainedControlsHelper
		/// <summary>
		/// Returns false only when the area at this position is missing, disposed or disposing.
		/// Otherwise it returns true with whatever the area reports as its parent for hidden
		/// controls.
		/// </summary>
		private bool GetParentForHiddenContainedControlsHelper(DockedPosition dockedPosition, out Control parent )
		{
			parent = null;

			UltraFormDockArea dockArea = dockAreas[(int)dockedPosition];

			if (dockArea == null)
				return false;

			if (dockArea.IsDisposed || dockArea.Disposing)
				return false;

			parent = dockArea.GetParentForHiddenContainedControls(true);

			return true;
		}
		#endregion //GetParentForHiddenContainedControlsHelper

		#region HookComponentChangeService

		/// <summary>
		/// The subscription is made at most once. The flag is set only when the change service is
		/// found, so a call made where no service exists can be repeated later and still subscribe.
		/// </summary>
		private void HookComponentChangeService()
		{
			if (this.hookedIntoComponentChangeService)
				return;

			IComponentChangeService changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

			if (changeService	!= null)
			{
				this.hookedIntoComponentChangeService = true;
				changeService.ComponentRemoving += new ComponentEventHandler(this.OnComponentRemoving);
				changeService.ComponentRename	 += new ComponentRenameEventHandler(this.OnComponentRename);
				changeService.ComponentAdded	 += new ComponentEventHandler(this.OnComponentAdded);
				changeService.ComponentChanged	 += new ComponentChangedEventHandler(this.OnComponentChanged);
				changeService.ComponentChanging	 += new ComponentChangingEventHandler(this.OnComponentChanging);
			}
		}
		#endregion HookComponentChangeService

		#region HookFormEvents
		/// <summary>
		/// Moves the layout, resize, parent, padding and form-level subscriptions to the current
		/// container. Nothing is hooked while initializing is set. Unhooking first means switching
		/// containers never leaves handlers on the old one, and hookedContainerControl is recorded
		/// even when it is null.
		/// </summary>
		private void HookFormEvents()
		{
			if (this.initializing)
				return;

			ContainerControl control = this.FindContainer();

			this.UnhookFormEvents();

			this.hookedContainerControl = control;

			if (control != null)
			{
				control.Layout	   += new LayoutEventHandler(this.OnFormLayout);
				control.Resize	   += new EventHandler(this.OnFormResize);

				control.ParentChanged += new EventHandler( this.OnFormParentChanged );

				// Hook up to PaddingChanged event
				//
				control.PaddingChanged += new EventHandler(this.OnFormPaddingChanged);
			}

            Form form = control as Form;

			if (null != form)
			{
                form.Activated += new EventHandler(this.OnFormActivated);
                form.Closed    += new EventHandler(this.OnFormClosed);
                form.Deactivate+= new EventHandler(this.OnFormDeactivate);
                form.MdiChildActivate += new EventHandler(this.OnFormMdiChildActivated);
				form.SizeChanged += new EventHandler(this.OnFormSizeChanged);
				form.TextChanged += new EventHandler(this.OnFormTextChanged);

				#region Enclose try statement in PermissionSet Assert
				try
				{
					UIPermission permission = 
						new UIPermission(UIPermissionWindow.AllWindows);

					// The UI permission is asserted only when assertion is possible. A
					// SecurityException during the MDI parent hookup or VerifyMdiChildState is
					// ignored, so the rest of the setup still runs.
					if (Utilities.CanAssert)
						permission.Assert();

					// If we're showing a mdi child, then we want to hook up to the 
					// mdi parent as well.
					//
					if (null != form.MdiParent)
						this.HookMdiParentEvents(form.MdiParent);

					// Needs to come after the code that hooks
					// up to the mdi parent above.
					//
					this.VerifyMdiChildState(form);

					System.Security.CodeAccessPermission.RevertAssert();

				}
				catch (System.Security.SecurityException) { }
				#endregion Enclose try statement in PermissionSet Assert

				#region Set DockAreaDocked restore state property
				DockAreaState dockAreaState;

				// A pending cachedDockAreaRestoreState is used once and reset to None. Otherwise
				// the state is taken from the form as it is now.
				if (DockAreaRestoreState.None != this.cachedDockAreaRestoreState)
				{
					dockAreaState = new DockAreaState(this.cachedDockAreaRestoreState);
					this.cachedDockAreaRestoreState = DockAreaRestoreState.None;
				}
				else
					dockAreaState = new DockAreaState(form);

				// Save an initial form state in the dock area state prop, used in the RestoreMaximize
				this.DockAreaState = dockAreaState;
				#endregion Set DockAreaDocked restore state property

				// cachedFormWindowState starts from the form's current state, so later state
				// changes are compared against the state at hook time.
				this.cachedFormWindowState = form.WindowState;

				// Calling the text handler directly brings the caption in line with the form's
				// current text without waiting for a TextChanged event.
				this.OnFormTextChanged(form, EventArgs.Empty);
			}
		}
		#endregion HookFormEvents

		#region HookActiveMdiChildEvents
		/// <summary>
		/// Subscribes to resize, dispose, close and text changes of the new active child. Unhooking
		/// runs when either tracked field is set, so stale references are cleared. Passing null
		/// only unhooks, leaving hookedActiveMdiChild unset.
		/// </summary>
		private void HookActiveMdiChildEvents(Form activeMdiChild)
		{
			// Unhook whenever either hooked field is set so that
			// the fields we maintain are cleared.
			//
			if (null != hookedActiveMdiChild ||
				null != hookedActiveMdiChildCaption)
				this.UnhookActiveMdiChildEvents();

			if (activeMdiChild != null)
			{
				activeMdiChild.Resize += new EventHandler(this.OnActiveMdiChildResize);
				activeMdiChild.Disposed += new EventHandler(this.OnActiveMdiChildDisposed);
				activeMdiChild.Closed	 += new EventHandler(this.OnActiveMdiChildClosed);

				// hook up to text change of active child
				//
				activeMdiChild.TextChanged	 += new EventHandler(this.OnActiveMdiChildTextChanged);

				this.hookedActiveMdiChild	 = activeMdiChild;
			}
		}
		#endregion HookActiveMdiChildEvents

		#region HookEndInitForm
		/// <summary>
		/// Subscribes to Load and HandleCreated of the form being initialized, replacing any
		/// previous form's subscriptions. At design time, Load is never raised, so OnFormLoad is
		/// called directly at once.
		/// </summary>
		private void HookEndInitForm(Form form)
		{
			// We need to first unhook the event handler because otherwise
			// the previous form will still be hooked into.
			//
			this.UnhookEndInitForm();

			this.hookedEndInitForm = form;
			if (form != null)
			{
				form.Load += new EventHandler(this.OnFormLoad);
				form.HandleCreated += new EventHandler(this.OnFormHandleCreated);
				

				// If the form is being hosted in the designer the form
				// load events will not be called so fake one here
				//
				if (this.IsDesignMode)
					this.OnFormLoad(form, EventArgs.Empty);

				// Hook so we can watch for mdi child activation on the mdi container
				//
				form.MdiChildActivate += new EventHandler(OnFormMdiChildActivated);

				// Need to hook up to the mdi parent if the form is an mdi child.
				//
				#region Enclose try statement in PermissionSet Assert
				try
				{
					UIPermission permission;

					permission = new UIPermission(UIPermissionWindow.AllWindows);
					if (Utilities.CanAssert)
						permission.Assert();

					// Both calls run under the asserted UI permission. HookMdiParentEvents
					// receives null for a form that is not an MDI child, which only unhooks the
					// previous parent.
					this.CheckForLazyLayout(form);

					this.HookMdiParentEvents(form.MdiParent);

				}
				catch (System.Security.SecurityException) { }
				#endregion Enclose try statement in PermissionSet Assert
			}
		}
		#endregion HookEndInitForm

		#region HookEndInitUserControl

		/// <summary>
		/// User-control version of HookEndInitForm, with the same unhook-first order and the same
		/// simulated Load at design time, but with no MDI hookup.
		/// </summary>
		private void HookEndInitUserControl(UserControl userControl)
		{
			this.UnhookEndInitUserControl();

			this.hookedUserControl = userControl;
			if (userControl != null)
			{
				userControl.Load += new EventHandler(this.OnFormLoad);
				userControl.HandleCreated += new EventHandler(this.OnFormHandleCreated);

				// If the form is being hosted in the designer the form
				// load events will not be called so fake one here
				//
				if (this.IsDesignMode)
					this.OnFormLoad(userControl, EventArgs.Empty);
			}
		}
		#endregion HookEndInitUserControl

		#region HookMdiParentEvents
		private void HookMdiParentEvents(Form mdiParent)
		{
			this.UnhookMdiParentEvents();
			if (mdiParent != null)
			{
				// hook up to form events directly
				this.hookedMdiParent = mdiParent;
				// Child activation and the parent's own activation and deactivation all go to one
				// handler, so any of them triggers the same recalculation.
				this.hookedMdiParent.MdiChildActivate += new EventHandler(this.OnMdiParentFormActivationChanged);
				this.hookedMdiParent.Activated	+= new EventHandler(this.OnMdiParentFormActivationChanged);
				this.hookedMdiParent.Deactivate += new EventHandler(this.OnMdiParentFormActivationChanged);
			}
		}
		#endregion HookMdiParentEvents

		#region HookupDeserializedObjects

		/// <summary>
		/// Completes objects restored from serialization: the style settings get their owning
		/// manager and report sub-object property changes to this manager.
		/// </summary>
		private void HookupDeserializedObjects()
		{
			if (this.formStyleSettings != null)
			{
				this.formStyleSettings.Initialize(this);
				this.formStyleSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			if (this.formStyleSettings != null)
			{
				this.formStyleSettings.Initialize(this);
			}
		}

		#endregion // HookupDeserializedObjects

		#region Initialize

		/// <summary>
		/// Creating the user preference tracker can throw a TypeLoadException or a
		/// SecurityException. Swallowing them lets the manager run without preference-change
		/// notifications, in which case the bitmap cache is not cleared on those changes.
		/// </summary>
		private void Initialize()
		{
			// hook into the user pref changed tracker so we
			// can clear the bitmap cache
			//
			try
			{
				this.InitUserPreferenceChanged();
			}
			catch
			{
			}
		}

		#endregion Initialize

		#region InitializeForm

		/// <summary>
		/// Assigning the same form again does nothing. For a new form, the base type is recorded at
		/// design time, the form is registered as a docking-area parent, and change-service and
		/// form events are hooked, in that order.
		/// </summary>
		private void InitializeForm(Form newForm)
		{
			if (this.form == newForm)
				return;

			this.form = newForm;

            if (this.IsDesignMode)
                this.formBaseType = (newForm != null) ? newForm.GetType() : null;

			Infragistics.Win.UltraWinDock.DockingAreaManager.RegisterDockingAreaParent(this.form);

			this.HookComponentChangeService();
			this.HookFormEvents();
		}

		#endregion // InitializeForm

		#region InitUserPreferenceChanged

		/// <summary>
		/// Hooks into the User Pref changed tracker.
		/// </summary>
		/// <exception cref="System.TypeLoadException"></exception>
		/// <exception cref="System.Security.SecurityException"></exception>
		private void InitUserPreferenceChanged()
		{
			this.userPreferenceChangedTracker = new UserPreferenceChangedTracker(this);
		}
		#endregion // InitUserPreferenceChanged

		#region InternalSetActiveMdiChildManager

		/// <summary>
		/// Used internally to set the active child manager. 
		/// </summary>
		/// <param name="newActiveMdiChildManager"></param>
		/// <param name="calledFromMdiChildActivate"></param>
		private void InternalSetActiveMdiChildManager(UltraFormManager newActiveMdiChildManager, bool calledFromMdiChildActivate)
		{
			this.InternalSetActiveMdiChildManager(newActiveMdiChildManager, calledFromMdiChildActivate, false);
		}


		/// <summary>
		/// Switches the MDI parent to a new active child manager. When calledFromMdiChildActivate
		/// is true, the field is not set from the argument, and the child is taken from the form's
		/// ActiveMdiChild. For example, an activation with the manager unchanged and
		/// remergeIfUnchanged false only runs CheckMdiChildWindowState. A changed manager is linked
		/// to this parent and merged, and the finally block then resumes layout and redraw.
		/// </summary>
		private void InternalSetActiveMdiChildManager(UltraFormManager newActiveMdiChildManager, bool calledFromMdiChildActivate, bool remergeIfUnchanged)
		{
			UltraFormManager oldActiveMdiChildManager = this.activeMdiChildManager;
			bool beginEndInitCalled	 = false;

			Form form = this.Form;
			Form activeChild = null;

			if (null != form && form.IsMdiContainer)
			{
				activeChild = form.ActiveMdiChild;

				// force OnFormLoad to be called if it hasn't been called
				// yet. Otherwise, if the FormManager.ActiveMdiChildManager
				// is set in the Form_Load event, this event will get called
				// again and the property will get set to null
				//
				if (false == this.formLoadProcessingDone)
					this.OnFormLoad(form, EventArgs.Empty);
			}

			// The previous value of the flag is saved and restored in finally, so a nested call
			// does not clear the flag while an outer call is still running.
			bool wasInternalSetActiveMdiChildManagerCall = this.isActiveMdiChildManagerChanging;

			try
			{
				this.isActiveMdiChildManagerChanging = true;

				if (!calledFromMdiChildActivate)
					this.activeMdiChildManager = newActiveMdiChildManager;
				else
				{
					// if the active child is null then break out
					//
					if (activeChild == null)
					{
						// keep track of the active child form ourselves
						//
						this.SetNonManagedActiveMdiChildForm(null);

						this.RestoreMenus();						
						return;
					}
				}

				// if the active child manager is null then not much to do, 
				// however we still need to call CheckMdiChildWindowState 
				//
				if (null == this.activeMdiChildManager)
				{
					// A child without its own manager is still tracked, and the menu state is
					// checked so a maximized unmanaged child still hides the parent menu.
					this.SetNonManagedActiveMdiChildForm(activeChild);

					this.CheckMdiChildWindowState();
					return;
				}
				else
				{
					if (calledFromMdiChildActivate)
					{
						// keep track of the active child form ourselves
						//
						this.SetNonManagedActiveMdiChildForm(activeChild);
					}
					else
						this.HookActiveMdiChildEvents(activeChild);

					// When the manager is unchanged, merging is skipped unless remergeIfUnchanged
					// asks for it.
					if (this.activeMdiChildManager == oldActiveMdiChildManager &&
						false == remergeIfUnchanged)
					{
						// no change - just make sure the menus are hidden properly
						this.CheckMdiChildWindowState();
						return;
					}
				}

				// The child manager is linked to this parent before the window state is checked
				// and the merge runs, so the merge sees the parent relationship.
				this.activeMdiChildManager.InternalSetMdiParentManager(this);

				this.CheckMdiChildWindowState();

				this.MergeMdiChild(this.activeMdiChildManager);

				this.activeMdiChildManager.DirtyChildElements();

				// This flag is set only after the merge path completes. Every early return, and
				// any exception, leaves it false, so the finally block skips the layout and redraw
				// restoration.
				beginEndInitCalled = true;
			}
			finally
			{
				this.isActiveMdiChildManagerChanging = wasInternalSetActiveMdiChildManagerCall;

				if (beginEndInitCalled)
				{
					// Dirty the child elements in case they are internally cached
					//
					this.DirtyChildElements();

					if (this.newMdiChildInitializing != null && this.newMdiChildInitializing.Form != null)
					{
						this.newMdiChildInitializing.Form.ResumeLayout(true);

						Form parentForm = this.Form;
						ITabbedMdiManager mdiManager = parentForm == null ? null : MdiParentManager.GetTabbedMdiManager(parentForm);
						// When a tabbed MDI manager is active, redraw is restored through
						// BeginInvoke after that manager has handled the change. Otherwise it is
						// restored at once.
						if (mdiManager != null && mdiManager.Enabled)
						{
							// Use BeginInvoke to turn redraw back on once the
							// tabbed mdi manager has processed the change.
							//
							this.Form.BeginInvoke(new MethodInvoker(this.ResetDockContainerRedrawState));
						}
						else
							this.SetRedraw(true);
					}
				}

				// The initializing child is cleared on every exit, whichever path was taken.
				this.newMdiChildInitializing = null;
			}
		}
		#endregion InternalSetActiveMdiChildManager

		#region InvalidateNonClientAreas
		/// <summary>
		/// For any display style other than Standard, each existing dock area invalidates its own
		/// non-client area and the method returns. For Standard, the caption area element of the
		/// style settings is dirtied, and only when style settings exist.
		/// </summary>
		internal void InvalidateNonClientAreas()
		{
            if (this.currentFormDisplayStyle != FormDisplayStyle.Standard)
            {
                if (null != dockAreas)
                {
                    for (int i = 0; i < this.dockAreas.Length; i++)
                    {
                        if (null != this.dockAreas[i])
                            this.dockAreas[i].InvalidateNonClientAreas();
                    }
                }

                return;
            }

			if (this.HasFormStyleSettings)
                this.FormStyleSettings.DirtyUltraFormCaptionAreaElement();

		}

		#endregion // InvalidateNonClientAreas

		#endregion //Private Methods
	}
}
