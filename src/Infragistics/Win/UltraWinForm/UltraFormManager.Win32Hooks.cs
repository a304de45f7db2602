/*
 * Subclasses the native windows of the managed form, its MDI client and its MDI parent, and
 * installs a thread-local WH_CALLWNDPROC hook for the form. Each NativeWindow subclasser
 * intercepts messages only while its active flag is set; when its control's handle is destroyed,
 * it waits for HandleCreated and reattaches to the new handle. EndInitImpl finishes
 * initialization: it hooks up deserialized objects, installs the hook when the display style is
 * not Standard, hooks the parent form or UserControl, and syncs associated objects. The hook waits
 * for a WM_NCCALCSIZE with zero wParam sent to the managed form, queues SynchronizeFormBorderStyle
 * and removes itself. hookHandle and hookCallBack are guarded by the static HookSyncObject.
 */
using System;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Layout;


namespace Infragistics.Win.UltraWinForm
{
	public partial class UltraFormManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, Infragistics.Win.UltraWinToolbars.IToolbarsManager, IHandleUserPreferenceChanged
	{
		#region Private Members

		#region Constants

        /// <summary>
        /// Each key is a distinct object instance, so only reference identity tells them apart.
        /// </summary>
        private static readonly object EVENT_FORMACTIVATIONCHANGED       = new object();
		private static readonly object EVENT_FORMDISPLAYSTYLECHANGED     = new object();
		private static readonly object EVENT_DISPOSED                    = new object();
		private static readonly object EVENT_TOOLBARFORMBORDERSTYLECHANGED = new object();

		/// <summary>
		/// Read once from the string resources when the type is initialized.
		/// </summary>
		internal static readonly String DOCK_AREA_NAME_SUFFIX = SR.GetString("DockAreaNameSuffix");

		/// <summary>
		/// Static and mutable, so the value is shared by every UltraFormManager in the process.
		/// </summary>
		internal static Size MdiParentMainMenuBarControlBoxToolSize = new Size( 16, 16 );

		/// <summary>
		/// Static, so installing and removing hooks is serialized across all manager instances, not
		/// just within one.
		/// </summary>
		private static readonly object HookSyncObject = new object();
		
		#endregion //Constants

		#endregion Private Members

		#region Win32 Hooks

		#region Win32 Hooks

		/// <summary>
		/// Subclasses the MdiClient so that, on a rounded form, activating or destroying the active
		/// MDI child runs with ProcessingSysCommand set and menus restored, followed by a full
		/// repaint of the client's parent.
		/// </summary>
		[System.Security.SuppressUnmanagedCodeSecurity()]
		[System.Runtime.InteropServices.ComVisible( false )]
		[System.Security.SecurityCritical()]
		private class MdiClientSubClasser : NativeWindow
		{
			#region Member Variables

			UltraFormManager formManager;
			bool active;
			MdiClient mdiClient;
			/// <summary>
			/// Set to true only while default processing of WM_MDIDESTROY runs, then restored to
			/// its earlier value.
			/// </summary>
			bool isInMdiDestroy;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="formManager"></param>
			/// <param name="mdiClient"></param>
			internal MdiClientSubClasser( UltraFormManager formManager, MdiClient mdiClient )
			{
				this.formManager = formManager;
				this.mdiClient   = mdiClient;

				
				// Subclass it.
				this.AssignHandle( mdiClient.Handle );

				// Set after AssignHandle, so the OnHandleChange raised by AssignHandle sees active
				// as false and subscribes no events.
				this.active = true;

				
			}

			#endregion // Constructor

			#region Deactivate

			/// <summary>
			/// The handle stays assigned; with active false, WndProc passes every message straight
			/// to the base.
			/// </summary>
			internal void Deactivate( )
			{
				this.active = false;
				this.UnhookControlEvents( );
			}

			#endregion // Deactivate

			#region WndProc

			[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
			protected override void WndProc(ref Message m )
			{
				if ( this.active )
				switch ( m.Msg )
				{
					case NativeWindowMethods.WM_MDIDESTROY:
					case NativeWindowMethods.WM_MDIACTIVATE:
						{
							// ProcessingSysCommand also blocks re-entry while this handler is
							// running default processing further down.
							if ( ! this.formManager.ProcessingSysCommand && this.formManager.IsFormRounded 
								&& null != this.formManager.form )
							{
								try
								{
									// Captured up front because the parent is redrawn after
									// default processing.
									IntPtr mdiClientParent = NativeWindowMethods.GetParentApi( m.HWnd );

									
									#region Activating the mdi child window

									// For WM_MDIACTIVATE, wParam holds the handle of the child
									// being activated. A break here leaves the switch and falls
									// through to the plain base.WndProc call at the end.
									if ( m.Msg == NativeWindowMethods.WM_MDIACTIVATE )
									{
										// If activating the already active window then don't handle it.
										if ( null != this.formManager.ActiveMdiChildForm && 
											this.formManager.ActiveMdiChildForm.Handle == m.WParam )
											break;
									}

									#endregion // Activating the mdi child window

									#region Destroying the mdi child window.

									// Only destroying the active child (or any child when none is
									// active) takes the special path. Destroying an inactive child
									// is processed normally.
									if ( m.Msg == NativeWindowMethods.WM_MDIDESTROY )
									{
										if ( null != this.formManager.ActiveMdiChildForm &&
											this.formManager.ActiveMdiChildForm.Handle != m.WParam )
											break;
									}

									#endregion // Destroying the mdi child window.

									
									this.formManager.ProcessingSysCommand = true;

									this.formManager.RestoreMenus( );
									
									// Saved and restored instead of reset to false, so a nested
									// WM_MDIDESTROY during default processing leaves the outer
									// value intact.
									bool origIsInMdiDestroy = this.isInMdiDestroy;
									
									if ( m.Msg == NativeWindowMethods.WM_MDIDESTROY )
										this.isInMdiDestroy = true;
									
									try
									{
										base.WndProc( ref m );
									}
									finally
									{
										this.isInMdiDestroy = origIsInMdiDestroy;
									}
									
									this.formManager.ProcessingSysCommand = false;

									// Redraw is switched on for the parent. The parent and all its
									// children are then invalidated, including frames, and erased
									// immediately.
									NativeWindowMethods.SendMessageApi( mdiClientParent, NativeWindowMethods.WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero );
									NativeWindowMethods.RedrawWindowApi( mdiClientParent, IntPtr.Zero, IntPtr.Zero, NativeWindowMethods.RDW_ALLCHILDREN | NativeWindowMethods.RDW_ERASE | NativeWindowMethods.RDW_FRAME | NativeWindowMethods.RDW_INVALIDATE | NativeWindowMethods.RDW_INTERNALPAINT | NativeWindowMethods.RDW_ERASENOW );

									// The message was already processed by base.WndProc inside the
									// try block, so returning skips the second base call below.
									return;
								}
								catch
								{
								}
								finally
								{
									// Clears the flag on every exit path, including breaks and
									// swallowed exceptions.
									this.formManager.ProcessingSysCommand = false;
								}
							}							
						}
						break;
				}

				base.WndProc( ref m );
			}
			#endregion // WndProc

            #region OnHandleChange

            /// <summary>
            /// When the handle changes while the MdiClient has no handle (it was destroyed but not
            /// disposed), it subscribes to HandleCreated to reattach later and to Disposed to stop
            /// waiting.
            /// </summary>
            protected override void OnHandleChange()
            {
                if ( this.active && this.mdiClient != null && ! this.mdiClient.IsDisposed && ! this.mdiClient.IsHandleCreated  )
                {
                    this.mdiClient.HandleCreated += new EventHandler( this.OnControlHandleCreated );
                    this.mdiClient.Disposed += new EventHandler( this.OnControlDisposed );
                }

                base.OnHandleChange();
            }

            #endregion // OnHandleChange

			#region UnhookControlEvents

			/// <summary>
			/// Removes all four handlers. Removing a delegate that was never added is a no-op for
			/// .NET events, so this is safe to call from any state.
			/// </summary>
			private void UnhookControlEvents()
			{
                this.mdiClient.HandleCreated -= new EventHandler( this.OnControlHandleCreated );
                this.mdiClient.Disposed -= new EventHandler( this.OnControlDisposed );
				this.mdiClient.Disposed -= new EventHandler( this.OnMdiClientDisposed );
				this.mdiClient.ControlRemoved -= new ControlEventHandler( this.OnMdiClientControlRemoved );
			}

			#endregion // UnhookControlEvents

			#region OnControlDisposed

			private void OnControlDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents( );
			}

			#endregion // OnControlDisposed

			#region OnControlHandleCreated

			/// <summary>
			/// Unhooking first means the reattach happens once per handle recreation; a later
			/// destroy subscribes again through OnHandleChange.
			/// </summary>
			private void OnControlHandleCreated( object sender, EventArgs e )
			{
				this.UnhookControlEvents( );

				this.AssignHandle( this.mdiClient.Handle );
			}

			#endregion // OnControlHandleCreated

			#region OnMaximizedMdiChildrenCollectionCreated

			/// <summary>
			/// These subscriptions are added only once the maximized MDI children collection
			/// exists, to track children leaving the client.
			/// </summary>
			internal void OnMaximizedMdiChildrenCollectionCreated( )
			{
				this.mdiClient.Disposed += new EventHandler( this.OnMdiClientDisposed );
				this.mdiClient.ControlRemoved += new ControlEventHandler( this.OnMdiClientControlRemoved );
			}

			#endregion // OnMaximizedMdiChildrenCollectionCreated

			#region OnMdiClientControlRemoved

			private void OnMdiClientControlRemoved( object sender, ControlEventArgs e )
			{
				// The as cast yields null for removed controls that are not forms.
				this.formManager.RemoveMaximizedMdiChildForm( e.Control as Form );
			}

			#endregion // OnMdiClientControlRemoved

			#region OnMdiClientDisposed

			private void OnMdiClientDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents( );

				// Clears the maximized MDI children collection once the client is disposed.
				this.formManager.ClearMaximizedMdiChildren( );
			}

			#endregion // OnMdiClientDisposed
		}

		/// <summary>
		/// Subclasses the MDI parent form to swallow its painting messages while
		/// PreventMdiParentPaintProcessing is true, recording each skipped WM_NCPAINT and
		/// WM_ERASEBKGND.
		/// </summary>
		[System.Security.SuppressUnmanagedCodeSecurity()]
		[System.Runtime.InteropServices.ComVisible( false )]
		[System.Security.SecurityCritical()]
		private class MdiParentSubClasser : NativeWindow
		{
			#region Member Variables

			private UltraFormManager formManager;
			private bool active;
			private Form form;


			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="formManager"></param>
			/// <param name="form"></param>
			internal MdiParentSubClasser( UltraFormManager formManager, Form form )
			{
				// Reading Form.Handle creates the handle if it does not exist yet, so AssignHandle
				// always gets a valid window.
				IntPtr formHandle = form.Handle;
				this.form = form;
				this.formManager = formManager;
				
				// Subclass it.
				this.AssignHandle( formHandle );

				// Set after AssignHandle for the same reason as in the MDI client subclasser: the
				// OnHandleChange raised during construction hooks nothing.
				this.active = true;
			}

			#endregion // Constructor

			#region Deactivate

			internal void Deactivate( )
			{
				this.active = false;
				this.UnhookControlEvents( );
				// Cleared after unhooking because UnhookControlEvents dereferences form. A null
				// form also stops OnHandleChange from subscribing again.
				this.form = null;
			}

			#endregion // Deactivate			
            
			#region WndProc

			[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
			protected override void WndProc(ref Message m )
			{
				if ( this.active )
					switch ( m.Msg )
					{
						case NativeWindowMethods.WM_ERASEBKGND:
						case NativeWindowMethods.WM_PAINT:
						case NativeWindowMethods.WM_NCPAINT:
						{
							if ( this.formManager.PreventMdiParentPaintProcessing )
							{
								switch ( m.Msg )
								{
									case NativeWindowMethods.WM_PAINT:
									{
										// A zero wParam means no device context was supplied.
										// BeginPaint/EndPaint validates the update region, so
										// Windows stops resending WM_PAINT while painting is
										// suppressed.
										if ( m.WParam == IntPtr.Zero )
										{
											NativeWindowMethods.PAINTSTRUCT ps = new NativeWindowMethods.PAINTSTRUCT( );
											NativeWindowMethods.BeginPaint( m.HWnd, out ps );
											NativeWindowMethods.EndPaint( m.HWnd, ref ps );
										}
									}
									break;
									case NativeWindowMethods.WM_NCPAINT:
									{
										// Records that a non-client paint was skipped.
										this.formManager.UpdateMdiParentInvalidationFlags( WmPaintEvents.WM_NCPAINT );
										// Under DWM composition we need to let ncpaint be processed, otherwise the default
										// caption gets shown for a brief moment.
										// 
										if ( NativeWindowMethods.IsDWMCompositionEnabled )
											base.WndProc( ref m );
									}
										break;
									case NativeWindowMethods.WM_ERASEBKGND:
										// Records the skipped background erase.
										this.formManager.UpdateMdiParentInvalidationFlags( WmPaintEvents.WM_ERASEBKGND );
										break;
								}

								// All three suppressed messages return zero. For WM_ERASEBKGND
								// this reports that the background was not erased. Under DWM it
								// also overwrites whatever result base processing set for
								// WM_NCPAINT.
								m.Result = IntPtr.Zero;
								return;
							}
						}
						break;
					}

				base.WndProc( ref m );
			}

			#endregion // WndProc

            #region OnHandleChange

            protected override void OnHandleChange()
            {
                // Same reattach-on-recreate logic as the MDI client subclasser, applied to the
                // parent form.
                if ( this.active && this.form != null && ! this.form.IsDisposed && ! this.form.IsHandleCreated  )
                {
                    this.form.HandleCreated += new EventHandler( this.OnControlHandleCreated );
                    this.form.Disposed += new EventHandler( this.OnControlDisposed );
                }

                base.OnHandleChange();
            }

            #endregion // OnHandleChange
   
			#region UnhookControlEvents

			private void UnhookControlEvents()
			{
				this.form.HandleCreated -= new EventHandler( this.OnControlHandleCreated );
				this.form.Disposed -= new EventHandler( this.OnControlDisposed );
			}

			#endregion // UnhookControlEvents

			#region OnControlDisposed

			private void OnControlDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents( );
			}

			#endregion // OnControlDisposed

			#region OnControlHandleCreated

			private void OnControlHandleCreated( object sender, EventArgs e )
			{
				this.UnhookControlEvents( );

				// Reattaches to the form's newly created handle after dropping the one-shot
				// subscriptions.
				this.AssignHandle( this.form.Handle );
			}

            #endregion // OnControlHandleCreated
        }

        [System.Security.SuppressUnmanagedCodeSecurity()]
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.Security.SecurityCritical()]
        private partial class FormSubClasser : NativeWindow
		{
			#region Private Members

			private UltraFormManager formManager;
			private System.Windows.Forms.Form form;
			private bool active;

			/// <summary>
			/// Consumed by Activate, which reassigns the form's current handle only if the form has
			/// one at that point.
			/// </summary>
			private bool assignHandleNeeded;
			private bool needsLayoutWhenRestored;

			/// <summary>
			/// Defaults to true, unlike the other correction flag, which defaults to false.
			/// </summary>
			private bool correctFormSizeInNCCalcSize = true;
			private bool correctFormSizeInWindowPosChanging;
			
			private int performAutoScaleBaseSizeCheckCount = 0;
			
			private int correctFormSizeInWindowPosChangingCount = 0;
			
			/// <summary>
			/// Holds the form's window state as last seen during WM_WINDOWPOSCHANGING.
			/// </summary>
			private FormWindowState lastWindowStateInWM_WINDOWPOSCHANGING;

			// Indicates that the next non-zero size change means that the form is
			// restoring its window bounds.
			//
			private bool nextSizeChangeIndicatesFormRestoringWindowBounds = false;
			private int windowHeightCorrectionAfterRestore		   = 0;
			private bool isCaptionBitStrippedFromStyle   = false;

			private bool areStyleBitsBeingRemoved = false;
			private bool areStyleBitsBeingReAdded = false;
			
			/// <summary>
			/// Internal so code outside this class can set it; while true, UpdateWindowFrame does
			/// nothing.
			/// </summary>
			internal bool inWMCreate;

			private bool restoringFromMinimizedState;

            private bool processingWM_WINDOWPOSCHANGED;

			/// <summary>
			/// Set by Deactivate(true), which leaves active true instead of turning it off.
			/// </summary>
			private bool delayDeactiveUntilDestroyed = false;
			#endregion Private Members

			#region Constructor

			/// <summary>
			/// The handle is passed in separately, not read from form.Handle. The constructor
			/// subscribes to ComponentChanging only when a change service exists, which is at
			/// design time.
			/// </summary>
			internal FormSubClasser(UltraFormManager formManager, System.Windows.Forms.Form form, IntPtr handle)
			{
				this.formManager = formManager;
				this.form = form;

				
				this.AssignHandle(handle) ;
				this.active= true;

				// A form created minimized is marked so that a layout can run when it is restored.
				this.needsLayoutWhenRestored = form.WindowState == FormWindowState.Minimized;

				IComponentChangeService changeService = this.ComponentChangeService;
				if ( null != changeService )
				{
					changeService.ComponentChanging += new ComponentChangingEventHandler( this.OnComponentChanging );
				}
			}


			#endregion //Constructor

			#region Activate

			/// <summary>
			/// Re-enables processing, reattaches to the form handle if that was deferred, forces a
			/// frame recalculation so the non-client area reflects the active state, and hooks the
			/// design surface loaded notification.
			/// </summary>
			internal void Activate( )
			{
				this.active = true;

				if ( this.assignHandleNeeded && this.form.IsHandleCreated )
				{
					this.assignHandleNeeded = false;
					this.AssignHandle( this.form.Handle );
				}

				this.UpdateWindowFrame( );

				this.HookDesignSurfaceLoaded( );
			}

			#endregion // Activate

			#region UpdateWindowFrame

			
			
			/// <summary>
			/// Does nothing when there is no usable window: no form, the form disposing, the
			/// manager disposing, no handle, or during WM_CREATE.
			/// </summary>
			private void UpdateWindowFrame( )
			{
				if ( null == this.form || this.form.Disposing || this.formManager.isDisposing || ! form.IsHandleCreated )
					return;

				// In WMCreate there's no need to call the SetWindowPos.
				// 
				if ( this.inWMCreate )
					return;

				// SWP_FRAMECHANGED with no move, size, z-order or activation changes makes Windows
				// send WM_NCCALCSIZE, so the non-client frame is recomputed for the current active
				// state.
				NativeWindowMethods.SetWindowPosApi( this.Handle, System.IntPtr.Zero, 0, 0, 0, 0, 
					NativeWindowMethods.SWP_FRAMECHANGED | NativeWindowMethods.SWP_NOZORDER |
					NativeWindowMethods.SWP_NOMOVE  | NativeWindowMethods.SWP_NOREPOSITION |
					NativeWindowMethods.SWP_NOSIZE |
					NativeWindowMethods.SWP_NOOWNERZORDER | NativeWindowMethods.SWP_NOACTIVATE );
			}


			#endregion // UpdateWindowFrame

			#region Deactivate

			/// <summary>
			/// The design surface is unhooked in both cases. With delayUntilDestroyed the
			/// subclasser stays active and only records the request; otherwise it deactivates and
			/// refreshes the frame at once.
			/// </summary>
			internal void Deactivate( bool delayUntilDestroyed )
			{
                this.UnhookDesignSurfaceLoaded( );

				if ( delayUntilDestroyed )
				{
					this.delayDeactiveUntilDestroyed = true;
					return;
				}

				this.active = false;
				this.UpdateWindowFrame( );
				this.delayDeactiveUntilDestroyed = false;
			}
			#endregion // Deactivate

			#region WndProc

			[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode=true)]
			protected override void WndProc(ref Message m )
			{
				// All message handling for the form is delegated to WndProcImpl.
				this.WndProcImpl( ref m );
			}

			#endregion // WndProc
        }
		#endregion // Win32 Hooks

		#endregion Win32 Hooks

		#region EndInitImpl

		/// <summary>
		/// Completes the ISupportInitialize cycle. At design time it registers the form; at run
		/// time it sets up the hook and form events. The LoadEventWatcher is disposed in the
		/// finally block on every path.
		/// </summary>
		private void EndInitImpl( )
		{
			if ( this.DesignMode && null != this.form )
			{
				this.HookComponentChangeService();
				this.RegisterForm();
			}

			// Cleared before the rest of the work, so the calls that follow see the component as
			// initialized.
			this.initializing = false;

            // Created before any hookup, so WasLoadFired can later tell whether the container's
            // Load already happened.
            UltraFormManager.LoadEventWatcher loadWatcher = new UltraFormManager.LoadEventWatcher(this);

            try
            {

                if (this.deserializedObjectsNeedToBeHookedUp)
                {

                    // The flag is cleared before hookup, so the hookup runs at most once even if
                    // it throws.
                    this.deserializedObjectsNeedToBeHookedUp = false;
                    this.HookupDeserializedObjects();
                }
            

                this.DelayedRefreshGlass();

                if (!this.DesignMode)
                {
                    #region Install Hook

                    // The hook is needed only for a non-standard display style.
                    if (this.FormStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.Standard)
                        this.InstallHook();

                    #endregion // Install Hook

                    #region Hook Form Events

                    // formEventsAlreadyHooked keeps repeated EndInit calls from hooking the form
                    // events twice.
                    if (!this.formEventsAlreadyHooked)
                    {
                        if (null != this.form)
                        {
                            this.formEventsAlreadyHooked = true;

                            this.onParentChangedForm = this.form;
                            // Removing the handler before adding it guarantees a single
                            // subscription.
                            this.form.ParentChanged -= new EventHandler(this.OnFormParentChanged);
                            this.form.ParentChanged += new EventHandler(this.OnFormParentChanged);
                        }

                        // The Form property is used here, not the field. When it is null, the
                        // manager falls back to a UserControl container.
                        Form parentForm = this.Form;

                        #region With Form Parent

                        if (null != parentForm)
                        {
                            this.formEventsAlreadyHooked = true;

                            // If Load already fired, its event will not be raised again, so
                            // OnFormLoad is called directly to perform the load-time work.
                            this.HookEndInitForm(parentForm);

                            // If the Form.Load method has already fired.
                            //
                            if (loadWatcher.WasLoadFired)
                                this.OnFormLoad(parentForm, EventArgs.Empty);
                        }

                        #endregion // With Form Parent
                        #region With UserControl Parent

                        else
                        {

                            // Reached only when there is no parent form. The UserControl gets the
                            // same treatment, with its own Load check.
                            UserControl userControl = this.FindContainer() as UserControl;
                            if (null != userControl)
                            {
                                this.formEventsAlreadyHooked = true;

                                this.HookEndInitUserControl(userControl);

                                // If the Form.Load method has already fired.
                                //
                                if (loadWatcher.WasLoadFired)
                                    this.OnFormLoad(userControl, EventArgs.Empty);
                            }
                        }

                        #endregion // With UserControl Parent

                    }

                    #endregion // Hook Form Events
                }

                // These syncs run at both design time and run time, after the event hookup.
                this.SyncAssociatedObjectsVisibleState();

                this.SyncAssociatedObjectsEnabledState();

                // Reset the cached value so we get the correct value
                this.FormStyleSettings.ResetCachedResolvedStyle();

                // Runs before OnEndInit, so EndInit listeners see sibling components already
                // updated.
                this.RefreshPreferredViewStyleOnSiblingComponents();

                this.OnEndInit();
            }
			finally
            {
                if ( null != loadWatcher )
                    ((IDisposable)loadWatcher).Dispose();
			}
		}

		#endregion // EndInitImpl

		#region InstallHook

		/// <summary>
		/// Returns false when there is no form or when installation throws. Exceptions are
		/// swallowed, so a failed install leaves the form in its standard behavior.
		/// </summary>
		private bool InstallHook( )
		{
			if ( null == this.form )
				return false;

			bool success = false;

			try
			{
				this.InstallHookUnsafe( );
				success = true;
			}
			catch { }

			return success;
		}

		#endregion // InstallHook

		#region RemoveHook

		/// <summary>
		/// Any exception from unhooking is swallowed.
		/// </summary>
		private void RemoveHook( )
		{
			try
			{
				this.RemoveHookUnsafe( );
			}
			catch { }
		}

		#endregion // RemoveHook

		#region InstallHookUnsafe

		private void InstallHookUnsafe( )
		{
			lock ( HookSyncObject )
			{
				// Reinstalling replaces the existing hook, so each manager holds at most one hook.
				// The nested lock in RemoveHookUnsafe is fine because C# lock is re-entrant on the
				// same thread.
				if ( this.hookHandle != IntPtr.Zero )
					this.RemoveHookUnsafe( );

				// The delegate is kept in a field so the garbage collector cannot collect it while
				// native code still holds the callback.
				if ( null == this.hookCallBack )
					this.hookCallBack = new NativeWindowMethods.HookProc( this.HookProc );

				// Ensures the hook is removed if the UI thread exits before the hook removes
				// itself.
				Application.ThreadExit += new EventHandler( this.OnApplicationThreadExit );
				// A thread-local hook on the current thread, with no module handle, so it sees
				// only messages sent to this thread's windows.
				this.hookHandle = NativeWindowMethods.SetWindowsHookExApi(
					NativeWindowMethods.WH_CALLWNDPROC, this.hookCallBack, IntPtr.Zero, 
					NativeWindowMethods.GetCurrentThreadIdApi( ) );
			}
		}

		#endregion // InstallHookUnsafe

		#region RemoveHookUnsafe

		/// <summary>
		/// Only unsubscribes and unhooks when a hook is present, and zeroes hookHandle so a second
		/// call does nothing.
		/// </summary>
		private void RemoveHookUnsafe( )
		{
			lock ( HookSyncObject )
			{
				if ( this.hookHandle != IntPtr.Zero )
				{
					Application.ThreadExit -= new EventHandler( this.OnApplicationThreadExit );
					NativeWindowMethods.UnhookWindowsHookExApi( this.hookHandle );
					this.hookHandle = IntPtr.Zero;
				}
			}
		}

		#endregion // RemoveHookUnsafe

		#region HookProc

		private IntPtr HookProc( int ncode, IntPtr wParam, IntPtr lParam )
		{
			// Every sent message on the thread passes through here. lParam points to a CWPSTRUCT
			// describing it.
			NativeWindowMethods.CWPSTRUCT cwp = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure( lParam, typeof( NativeWindowMethods.CWPSTRUCT ) );

			switch ( cwp.message )
			{
				case NativeWindowMethods.WM_NCCALCSIZE:
				{
					// A zero wParam for WM_NCCALCSIZE means lParam holds a plain RECT rather than
					// NCCALCSIZE_PARAMS. Only this case for the managed form is handled.
					if ( IntPtr.Zero == cwp.wParam )
					{
						Form formCurrent = FormManagerUtilities.ControlFromHandle( cwp.hwnd ) as Form;
						if ( null != formCurrent && formCurrent == this.form )
						{
							if ( this.FormStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.Standard )
							{
								this.CheckIfFormSubclasserNeeded( );

								// BeginInvoke defers the border style sync until after the current
								// message finishes, instead of changing styles inside the size
								// calculation.
								this.form.BeginInvoke( new SynchronizeFormDisplayStyleDelegate( this.SynchronizeFormBorderStyle ), new object[]{ false } );
							}

							// Removing the hook.
							//
							IntPtr ret = NativeWindowMethods.CallNextHookExApi( this.hookHandle, ncode, wParam, lParam );
							this.RemoveHook( );
							return ret;
						}
					}
				}
					break;
			}

			// All other messages are passed on unchanged.
			return NativeWindowMethods.CallNextHookExApi( this.hookHandle, ncode, wParam, lParam );
		}

		#endregion // HookProc

		#region OnApplicationThreadExit

		private void OnApplicationThreadExit( object sender, EventArgs e )
		{
			// Removes the hook when the UI thread exits.
			this.RemoveHook( );
		}
		#endregion // OnApplicationThreadExit

        /// <summary>
        /// Explicit interface implementation that forwards to OnUserPreferenceChanged.
        /// </summary>
        void IHandleUserPreferenceChanged.OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            this.OnUserPreferenceChanged(sender, e);
        }
    }
}
