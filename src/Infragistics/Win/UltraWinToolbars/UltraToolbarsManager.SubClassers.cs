/*
 * Three NativeWindow subclassers let the toolbars manager intercept the window messages of an MDI
 * client, an MDI parent form and a host form. Each one assigns the native handle in its
 * constructor and keeps an active flag; while that flag is false, every message goes straight to
 * base.WndProc. If the handle is released while the subclasser is active and the control is not
 * disposed, OnHandleChange subscribes to HandleCreated and Disposed so the new handle can be
 * re-assigned later; those handlers are removed again on disposal or deactivation.
 * MdiClientSubClasser restores menus around MDI child destroy and activate and tracks maximized
 * children, MdiParentSubClasser suppresses painting when the manager asks for it, and
 * FormSubClasser forwards messages to WndProcImpl and forces a frame recalculation when it is
 * activated or deactivated.
 */
using System;
using System.Security.Permissions;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;


using System.Drawing.Design;

using System.Drawing.Imaging;
using System.Collections.Generic ;
using System.Configuration;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager class

	/// <summary>
	/// The toolbars manager class.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, 
		ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
		#region SubClasser Classes

		private partial class MdiClientSubClasser : NativeWindow
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="MdiClientSubClasser"/> class.
			/// </summary>
			internal MdiClientSubClasser( UltraToolbarsManager toolbarsManager, MdiClient mdiClient )
			{
				// Both references are stored before AssignHandle because WndProc and the event
				// handlers read them once messages start arriving.
				this.toolbarsManager = toolbarsManager;
				this.mdiClient       = mdiClient;
                // Reading mdiClient.Handle creates the native handle if it does not exist yet.
                AssignHandle( mdiClient.Handle );
				// Active is set last, so any message delivered while AssignHandle runs takes the
				// pass-through path in WndProc.
				this.active  = true;
			}

			#endregion Constructor

			#region Methods

			#region Deactivate
			/// <summary>
			/// Deactivates the <see cref="MdiClientSubClasser"/>.
			/// </summary>
			internal void Deactivate()
			{
				// The handle stays assigned; clearing active makes every later message go straight
				// to base.WndProc.
				this.active = false;
				this.UnhookControlEvents();
			}
			#endregion // Deactivate

			#region WndProc overide

			/// <summary>
			/// The link demand requires immediate callers to hold unmanaged code permission.
			/// </summary>
			[ SecurityPermission( SecurityAction.LinkDemand, UnmanagedCode = true ) ]
			protected override void WndProc( ref Message m )
			{
				// These are Win32 message ids and RedrawWindow flags used only inside this method.
				const int WM_SETREDRAW   = 0x000B;
				const int WM_MDIDESTROY  = 0x0221;
				const int WM_MDIACTIVATE = 0x0222;
				const int WM_MDISETMENU  = 0x0230;

				const uint RDW_INVALIDATE    = 0x0001;
				const uint RDW_INTERNALPAINT = 0x0002;
				const uint RDW_ERASE         = 0x0004;
				const uint RDW_ALLCHILDREN   = 0x0080;
				const uint RDW_ERASENOW      = 0x0200;
				const uint RDW_FRAME         = 0x0400;

				// Inactive subclassers skip the switch, and the message reaches base.WndProc at
				// the end.
				if ( this.active )
				{
					switch ( m.Msg )
					{
						case WM_MDIDESTROY:
						case WM_MDIACTIVATE:
							// ProcessingSysCommand is set true further down, so a nested MDI
							// destroy or activate raised during this processing skips the block
							// and is handled normally.
							if ( this.toolbarsManager.ProcessingSysCommand == false &&
								 this.toolbarsManager.systemMenu != null &&
								 this.toolbarsManager.dockWithinContainer != null
								)
							{
								try
								{
									// cache the parent window handle
									IntPtr h = NativeWindowMethods.GetParentApi( m.HWnd );

                                    // Activating the child that is already active needs no menu
                                    // work; break leaves the switch, the finally block resets the
                                    // flag, and base.WndProc at the end handles the message.
                                    if (m.Msg == WM_MDIACTIVATE &&
                                        this.toolbarsManager.ActiveMdiChildForm != null &&
                                        this.toolbarsManager.ActiveMdiChildForm.Handle == m.WParam)
                                        break;

                                    // Destroying a child that is not the active one also skips
                                    // menu restoration and goes to base.WndProc.
                                    if (m.Msg == WM_MDIDESTROY &&
                                        this.toolbarsManager.ActiveMdiChildForm != null &&
                                        this.toolbarsManager.ActiveMdiChildForm.Handle != m.WParam)
                                        break;

									// The flag is set before RestoreMenus and base processing so
									// that re-entrant messages on this path do not restore the
									// menus again.
									this.toolbarsManager.ProcessingSysCommand = true;

									this.toolbarsManager.RestoreMenus();

                                    // The previous value is saved and restored in the finally
                                    // block, so nested destroys unwind correctly and the flag is
                                    // reset even if base processing throws.
                                    bool previousIsInMdiDestroy = this.isInMdiDestroy;

                                    if (m.Msg == WM_MDIDESTROY)
                                    {
                                        // The WM_MDISETMENU case reads this flag while
                                        // base.WndProc is destroying the child, and leaves the
                                        // menu alone when it has already been restored.
                                        this.isInMdiDestroy = true;
                                    }

                                    try
                                    {
                                        base.WndProc(ref m);
                                    }
                                    finally
                                    {
                                        this.isInMdiDestroy = previousIsInMdiDestroy;
                                    }

									// Send some messages to force the top level
									// parent to refresh itself. For some reason the 
									// system menu is not redrawn properly.
									//
									this.toolbarsManager.ProcessingSysCommand = false;
									// h is the parent of the MDI client, read before base
									// processing; redraw is re-enabled on it, then RedrawWindow
									// invalidates and erases it, its frame and all of its children
									// immediately.
									NativeWindowMethods.SendMessageApi( h, WM_SETREDRAW, NativeWindowMethods.TRUE, IntPtr.Zero );
									NativeWindowMethods.RedrawWindowApi( h, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE | RDW_INTERNALPAINT | RDW_ERASE | RDW_ALLCHILDREN | RDW_ERASENOW | RDW_FRAME );
									// Returning skips the final base.WndProc because the message
									// has already been processed above.
									return;
								}
								catch
								{
								}
								finally // make sure to set ProcessingSysCommand back to False
								{
									// This runs on every exit from the try block (break, return or
									// a swallowed exception), so the manager never stays stuck in
									// the processing state.
									this.toolbarsManager.ProcessingSysCommand = false ;
								}
							}
							break;

						case WM_MDISETMENU:
                            // Only when a system menu toolbar exists are the client's children
                            // rescanned for maximized forms.
                            if ( this.toolbarsManager.SystemMenuToolbar != null )
							{
								// in case a maximized mdi child was created (and rendered the system menu visible)
								// after we had already initialized the flag to check for a visible system menu
								// then we need to check this here to see if such a maximized mdi child has been created.
								//
								System.Collections.IEnumerator en = this.mdiClient.Controls.GetEnumerator( );

                                // The enumerator is disposed in finally when it implements
                                // IDisposable, just as a foreach loop would do.
                                try
                                {
                                    while (en.MoveNext())
                                    {
                                        Control control = (Control)en.Current;

                                        Form content;

                                        content = control as Form;

                                        // Only maximized child forms whose handle already
                                        // exists are added here.
                                        if (null != content &&
                                            content.IsHandleCreated &&
                                            FormWindowState.Maximized == content.WindowState)
                                            this.toolbarsManager.AddMaximizedMdiChildForm(content);
                                    }
                                }
                                finally
                                {
                                    System.IDisposable disposable = en as System.IDisposable;

                                    if (disposable != null)
                                        disposable.Dispose();
                                }
							}

							// Leave the menu alone if it has already been restored while an mdi child is destroyed.
							if ( this.isInMdiDestroy && m.WParam == this.toolbarsManager.lastRestoredParentMenu )
								break;

							// If the child is restoring and we have a buddy toolbar in 
							// use then the system menu will get displayed again. We should 
							// delay the recreation of the menu until the user opens it again.
							if ( m.WParam != IntPtr.Zero && 
								this.toolbarsManager.SystemMenuToolbar != null && 
								this.toolbarsManager.dockWithinContainer != null )
								NativeWindowMethods.DestroyMenuApi( m.WParam );
							// After the menu checks, the message still reaches base.WndProc below.
							break;
					}
				}
				// This line is reached by inactive subclassers, by unhandled messages and by every
				// case that breaks out of the switch.
				base.WndProc( ref m );
			}
			#endregion WndProc overide

			#region OnHandleChange

			/// <summary>
			/// Called when the window handle has changed.
			/// </summary>
			protected override void OnHandleChange()
			{
				// set up an event handler if the handle has been destroyed so
				// we can assign the new one
				//
				if ( this.active											&& 
					this.mdiClient != null									&&
					!this.mdiClient.IsDisposed								&& 
					!this.mdiClient.IsHandleCreated							)
				{
					// A live client without a handle means its handle was destroyed and may be
					// recreated; these handlers re-assign the new handle or clean up on disposal.
					this.mdiClient.HandleCreated += new EventHandler( this.OnControlHandleCreated );
					this.mdiClient.Disposed	+= new EventHandler( this.OnControlDisposed );
				}
				
				base.OnHandleChange();
			}

			#endregion // OnHandleChange

			#region UnhookControlEvents

			private void UnhookControlEvents()
			{
				// Removing a handler that was never added does nothing, so this method is safe to
				// call whichever subscriptions are actually present.
				this.mdiClient.HandleCreated -= new EventHandler( this.OnControlHandleCreated );
				this.mdiClient.Disposed -= new EventHandler( this.OnControlDisposed );

				// These two removals undo the subscriptions made in
				// OnMaximizedMdiChildrenCollectionCreated.
				this.mdiClient.Disposed -= new EventHandler(OnMdiClientDisposed);
				this.mdiClient.ControlRemoved -= new ControlEventHandler(OnMdiClientControlRemoved);
			}

			#endregion // UnhookControlEvents

			#region OnControlDisposed, OnControlHandleCreated

			private void OnControlDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents();
			}

			private void OnControlHandleCreated( object sender, EventArgs e )
			{
				// These are one-shot handlers: they are detached before the new handle is
				// assigned, and OnHandleChange attaches them again if needed.
				this.mdiClient.HandleCreated -= new EventHandler( this.OnControlHandleCreated );
				this.mdiClient.Disposed -= new EventHandler( this.OnControlDisposed );
				this.AssignHandle( this.mdiClient.Handle );
			}

			#endregion OnControlDisposed, OnControlHandleCreated

			#region OnMaximizedMdiChildrenCollectionCreated
			/// <summary>
			/// Called when the manager creates its maximized-children collection, so removals and
			/// disposal of the client keep that collection in step.
			/// </summary>
			internal void OnMaximizedMdiChildrenCollectionCreated()
			{
				this.mdiClient.Disposed				+= new EventHandler( this.OnMdiClientDisposed );
				this.mdiClient.ControlRemoved		+= new ControlEventHandler( this.OnMdiClientControlRemoved );
			}
			#endregion // OnMaximizedMdiChildrenCollectionCreated

			#region OnMdiClientControlRemoved
			private void OnMdiClientControlRemoved( object sender, ControlEventArgs e )
			{
				// Non-form controls are passed as null through the as cast.
				this.toolbarsManager.RemoveMaximizedMdiChildForm( e.Control as Form );
			}
			#endregion // OnMdiClientControlRemoved

			#region OnMdiClientDisposed
			/// <summary>
			/// When the client is disposed, every subscription is dropped and the manager's
			/// maximized children are cleared.
			/// </summary>
			private void OnMdiClientDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents();

				this.toolbarsManager.ClearMaximizedMdiChildren();
			}
			#endregion // OnMdiClientDisposed

			#endregion Methods
		}

		[ System.Security.SuppressUnmanagedCodeSecurity ]
        [System.Security.SecurityCritical()]
        [System.Runtime.InteropServices.ComVisible( false )]
		private class MdiParentSubClasser : NativeWindow
		{
			#region Member Variables

			private UltraToolbarsManager toolbarsManager;
			private bool active;
			private Form form;	

			#endregion Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="MdiParentSubClasser"/> class.
			/// </summary>
			internal MdiParentSubClasser(UltraToolbarsManager toolbarsManager, Form form )
			{
				// Reading Handle first makes sure the form's native window exists before it is
				// assigned.
				IntPtr hwnd = form.Handle;

				this.form = form;
				this.toolbarsManager = toolbarsManager;
				this.AssignHandle( hwnd );
				this.active  = true;
			}

			#endregion Constructor

			#region Methods

			#region Deactivate
			/// <summary>
			/// Deactivates the <see cref="MdiParentSubClasser"/>.
			/// </summary>
			internal void Deactivate()
			{
				this.active = false;
				this.UnhookControlEvents();
				// The form is cleared only after UnhookControlEvents, which dereferences it; later
				// OnHandleChange calls then see null and hook nothing.
				this.form = null;
			}
			#endregion // Deactivate

			#region WndProc overide

			[ SecurityPermission( SecurityAction.LinkDemand, UnmanagedCode = true ) ]
			protected override void WndProc( ref Message m )
			{
				if ( this.active )
				{
					switch ( m.Msg )
					{
						// Defer to the form's empty region.
						case WindowsMessages.WM_PAINT:
						case WindowsMessages.WM_ERASEBKGND:
						case WindowsMessages.WM_NCPAINT:
							// While the manager prevents MDI parent painting, all three paint
							// messages are consumed here instead of reaching the form.
							if (toolbarsManager.PreventMdiParentPaintProcessing)
							{
								if (m.Msg == WindowsMessages.WM_PAINT)
								{
									// BeginPaint/EndPaint run only when wParam carries no device
									// context; they validate the update region without drawing, so
									// Windows stops resending WM_PAINT.
									if (m.WParam == IntPtr.Zero)
									{
										NativeWindowMethods.PAINTSTRUCT ps;

										ps = new NativeWindowMethods.PAINTSTRUCT();
										NativeWindowMethods.BeginPaint(m.HWnd, out ps);

										NativeWindowMethods.EndPaint(m.HWnd, ref ps);
										// no need to fall into the base class since we should have just
										// validated the entire window
									}
								}
								else if (m.Msg == WindowsMessages.WM_NCPAINT)
								{
									// The skipped non-client paint is recorded in the manager's
									// invalidation flags.
									this.toolbarsManager.UpdateMdiParentInvalidationFlags(WmPaintEvents.WM_NCPAINT);

									// this call is required for DWM to work
									if (NativeWindowMethods.IsDWMCompositionEnabled)
										base.WndProc(ref m);
								}
								else
								{
									// The skipped background erase is recorded the same way.
									this.toolbarsManager.UpdateMdiParentInvalidationFlags(WmPaintEvents.WM_ERASEBKGND);
								}

								// A zero result with an early return keeps the message from base
								// processing, except for WM_NCPAINT under DWM composition.
								m.Result = IntPtr.Zero;
								return;
							}
							break;
					}
				}

				base.WndProc( ref m );
			}
			#endregion WndProc overide

			#region OnHandleChange

			/// <summary>
			/// Called when the window handle has changed.
			/// </summary>
			protected override void OnHandleChange()
			{
				// set up an event handler if the handle has been destroyed so
				// we can assign the new one
				//
				if ( this.active											&& 
					this.form != null										&&
					!this.form.IsDisposed									&& 
					!this.form.IsHandleCreated								)
				{
					// This is the same re-hook pattern as the MDI client: if the form's handle is
					// destroyed, these handlers wait for the new one to be created.
					this.form.HandleCreated += new EventHandler( this.OnControlHandleCreated );
					this.form.Disposed	+= new EventHandler( this.OnControlDisposed );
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

			#region OnControlDisposed, OnControlHandleCreated

			private void OnControlDisposed( object sender, EventArgs e )
			{
				this.UnhookControlEvents();
			}

			private void OnControlHandleCreated( object sender, EventArgs e )
			{
				// The handlers are removed before assigning, so each destroy/create cycle
				// re-subscribes only through OnHandleChange.
				this.UnhookControlEvents();
				this.AssignHandle( this.form.Handle );
			}

			#endregion OnControlDisposed, OnControlHandleCreated

			#endregion Methods
		}

		[ System.Security.SuppressUnmanagedCodeSecurity ]
        [System.Security.SecurityCritical()]
        [System.Runtime.InteropServices.ComVisible( false )]
		private partial class FormSubClasser : NativeWindow
		{
			#region Member Variables

			private UltraToolbarsManager toolbarsManager;
			private bool                 active;
			private Form                 form;
            /// <summary>
            /// This is checked in Activate, which assigns the form's current handle when it is set
            /// and the handle exists.
            /// </summary>
            private bool                 assignHandleNeeded;

			private bool needsLayoutWhenRestored;

			private bool correctFormSizeInNCCalcSize;
			private bool correctFormSizeInWindowPosChanging;

			private int performAutoScaleBaseSizeCheckCount;
			private int correctFormSizeInWindowPosChangingCount = 0;
			// Added to keep track when a Maximized form is returned to the Normal state
			private FormWindowState lastWindowStateInWM_WINDOWPOSCHANGING = FormWindowState.Normal;
			private bool nextSizeChangeIndicatesFormRestoringWindowBounds = false;
			private int windowHeightCorrectionAfterRestore = 0;

			// State switch bits to track Caption/VisibleBorder bit [re]moval.
			private bool isCaptionBitStrippedFromStyle;
			private bool areStyleBitsBeingRemoved;
			private bool areStyleBitsBeingReAdded;
			
			/// <summary>
			/// While this is true, UpdateWindowFrame does nothing.
			/// </summary>
			internal bool inWMCreate = false;

			private bool restoringFromMinimizedState;

			private bool processingWM_WINDOWPOSCHANGED;
 
			/// <summary>
			/// This is set by Deactivate(true) instead of clearing active.
			/// </summary>
			private bool delayDeactiveUntilDestroyed;

			#endregion Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="FormSubClasser"/> class.
			/// </summary>
			internal FormSubClasser( UltraToolbarsManager toolbarsManager, Form form, IntPtr handle )
			{
                // Correction of the form size during WM_NCCALCSIZE starts out enabled.
                this.correctFormSizeInNCCalcSize = true;


				this.toolbarsManager = toolbarsManager;
				this.form            = form;
				this.AssignHandle( handle );
				this.active          = true;

				// This is true only when the form is minimized at the time it is subclassed.
				needsLayoutWhenRestored = form.WindowState == FormWindowState.Minimized;
				
				// Listen for component changes when a component change service is available.
				// 
                System.ComponentModel.Design.IComponentChangeService icc = this.ComponentChangeService;

				// The component change service is present only when one can be obtained; otherwise
				// no ComponentChanging handler is attached.
				if ( null != icc )
					icc.ComponentChanging += this.OnComponentChanging;
			}

			#endregion Constructor

			#region Methods

			#region Activate

			/// <summary>
			/// Activates the <see cref="FormSubClasser"/>.
			/// </summary>
			/// <seealso cref="Deactivate"/>
			internal void Activate()
			{
				this.active = true;

				// The flag is cleared before AssignHandle so that a pending assignment happens
				// only once.
				if ( this.assignHandleNeeded && this.form.IsHandleCreated )
				{
					this.assignHandleNeeded = false;
					this.AssignHandle( this.form.Handle );
				}

				// The frame is recalculated so the non-client area reflects the newly active
				// state.
				this.UpdateWindowFrame( );

				this.HookDesignSurfaceLoaded( );
			}

			#endregion // Activate

			#region Deactivate

			/// <summary>
			/// Deactivates the <see cref="FormSubClasser"/>.
			/// </summary>
			/// <seealso cref="Activate"/>
			internal void Deactivate( bool delayUntilDestroyed )
			{
				// The design surface handler is removed on both paths, including the delayed one.
				this.UnhookDesignSurfaceLoaded( );

				if ( delayUntilDestroyed )
				{
                    // With the delay, active stays true and the frame is not updated; only the
                    // flag records that deactivation is pending.
                    this.delayDeactiveUntilDestroyed = true;
					return;
				}

                this.active = false;

				this.UpdateWindowFrame( );

				this.delayDeactiveUntilDestroyed = false;
			}

			#endregion // Deactivate

            #region UpdateWindowFrame

            private void UpdateWindowFrame()
            {
                // Nothing is done while the form or manager is disposing or before the form has a
                // handle.
                if (this.form == null || this.form.Disposing || this.toolbarsManager.isDisposing ||
                    !this.form.IsHandleCreated)
                    return;

                // The frame change is skipped while WM_CREATE is being processed.
                if (this.inWMCreate)
                    return;

                int left, top, width, height;

                left = 0;
                top = 0;
                width = 0;
                height = 0;

                // SWP_FRAMECHANGED with the no-move, no-size and no-z-order flags makes Windows
                // recalculate the non-client area while ignoring the zero coordinates and keeping
                // the position, size and z-order.
                int flags = NativeWindowMethods.SWP_NOMOVE | NativeWindowMethods.SWP_NOSIZE |
                    NativeWindowMethods.SWP_NOZORDER | NativeWindowMethods.SWP_FRAMECHANGED |
                    NativeWindowMethods.SWP_NOACTIVATE | NativeWindowMethods.SWP_NOOWNERZORDER;

                NativeWindowMethods.SetWindowPosApi(this.Handle, IntPtr.Zero, left, top,
                    width, height, flags);
            }

            #endregion // UpdateWindowFrame

			#region WndProc overide

			[ SecurityPermission( SecurityAction.LinkDemand, UnmanagedCode = true ) ]
			protected override void WndProc(ref Message m)
			{
				// All message handling for the form is delegated to WndProcImpl.
				this.WndProcImpl(ref m);
			}

			#endregion // WndProc overide

			#endregion Methods
		}

		#endregion SubClasser Classes
	}
	#endregion // UltraToolbarsManager class
}
