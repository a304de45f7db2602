using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	#region DesktopAlertWindowFormBase Class

	/// <summary>
	/// A base class used to provide basic functionality to be the basis for a Form used by Infragistics controls.
	/// </summary>
	[ToolboxItem( false )]
	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class DesktopAlertWindowFormBase : System.Windows.Forms.Form
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DesktopAlertWindowFormBase"/> class.
		/// </summary>
		/// <param name="desktopAlertWindow"></param>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public DesktopAlertWindowFormBase( System.Windows.Forms.Control desktopAlertWindow )
		{
			if ( null == desktopAlertWindow )
				throw new ArgumentNullException( "desktopAlertWindow" );

			// Starts with zero client size and a 1x1 minimum, so the popup gets its size only from
			// the bounds given to ShowWindow.
			this.AutoScaleBaseSize = new Size( 5, 13 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Name = "DesktopAlertWindow";
			this.Text = "DesktopAlertWindow";

			this.ClientSize = Size.Empty;
			this.MinimumSize = new Size( 1, 1 );

			// Set desktop alert windows' AllowTransparency to true by default.
			//
			this.AllowTransparency = true;

			// The hosted control must stay at index 0 in Controls; DesktopAlertWindow reads it
			// from there.
			desktopAlertWindow.Dock = DockStyle.Fill;
			this.Controls.Add( desktopAlertWindow );
		}
	
		#endregion // Constructor

		#region OnClosed

		/// <summary>
		/// OnClosed handler.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );
		}

		#endregion // OnClosed

		#region OnSizeChanged

		/// <summary>
		/// OnSizeChanged handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );
		}

		#endregion // OnSizeChanged

		#region OnLocationChanged

		/// <summary>
		/// OnLocationChanged handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLocationChanged( EventArgs e )
		{
			base.OnLocationChanged( e );
		}

		#endregion // OnLocationChanged

		#region ShowWindow

		/// <summary>
		/// Displays the window at specified location and opacity without activation and
		/// in the process also makes it top most.
		/// </summary>
		/// <param name="bounds"></param>
		/// <param name="opacity"></param>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ShowWindow( System.Drawing.Rectangle bounds, float opacity )
		{
			// Starting from zero opacity before the handle exists keeps the window from flashing
			// at full opacity as it is created.
			if ( !this.IsHandleCreated )
				this.Opacity = 0d;

			System.Windows.Forms.Control desktopAlertWindow = this.DesktopAlertWindow;
			if ( null != desktopAlertWindow )
				desktopAlertWindow.Visible = true;

			// We need to take care of opacity ourselves.
			//
			opacity = Math.Min( opacity, 1f );
			// Opacity is clamped to the range 0 to 1; for example, 1.5 becomes 1 and -0.2 becomes
			// 0.
			opacity = Math.Max( opacity, 0f );
			this.Opacity = opacity;

			// The bounds are set before the first show; SetWindowPos below keeps this size because
			// SWP_NOSIZE is passed.
			this.SetBoundsCore( bounds.Left, bounds.Top, bounds.Width, bounds.Height, System.Windows.Forms.BoundsSpecified.All );

			// Only a hidden window is shown; a visible one is just moved, resized and re-faded.
			if ( !this.Visible )
				this.ShowNoActivate( bounds.Location, true );
		}

		/// <summary>
		/// Show window at specified location without activation and then also makes it top most.
		/// </summary>
		/// <param name="location"></param>
		private void ShowNoActivate( System.Drawing.Point location, bool topMost )
		{
			IntPtr hwndInsertAfter = topMost ? NativeWindowMethods.HWND_TOPMOST : IntPtr.Zero;
			
			const uint SWP_NOSIZE = 0x0001;
			const uint SWP_NOACTIVATE = 0x0010;
			const uint flags = SWP_NOACTIVATE | SWP_NOSIZE;
			const uint SW_SHOWNA = 8;

			IntPtr hWnd = this.Handle;
			// SWP_NOACTIVATE and SW_SHOWNA show the window without taking focus from the active
			// application, unlike Form.Show.
			NativeWindowMethods.SetWindowPos( hWnd, hwndInsertAfter, location.X, location.Y, 0, 0, flags );
			NativeWindowMethods.ShowWindow( hWnd, SW_SHOWNA );
		}

		#endregion // ShowWindow

		#region Dispose

		/// <summary>
		/// Cleans up all the resources right before the window is disposed.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				System.Windows.Forms.Control desktopAlertWindow = this.DesktopAlertWindow;
				// Removed before disposal so the hosted control is not disposed together with the
				// form.
				if ( null != desktopAlertWindow )
					this.Controls.Remove( desktopAlertWindow );
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region DefaultSize

		/// <summary>
		/// Resets the value of this property to its default value
		/// </summary>
		// The default size is empty ( 0, 0 ) so that the form 
		// does not calculate the bounds of the popup based on the default size width.
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override Size DefaultSize
		{
			get
			{
				return Size.Empty;
			}
		}

		#endregion // DefaultSize

		#region IsFullTrust

		/// <summary>
		/// Returns if the Form is in fulltrust or not.
		/// </summary>
		protected internal virtual bool IsFullTrust
		{
			get
			{
				return false;
			}
		}

		#endregion // IsFullTrust

		#region DesktopAlertWindow

		internal System.Windows.Forms.Control DesktopAlertWindow
		{
			get
			{
				System.Windows.Forms.Control.ControlCollection controls = this.Controls;

				return null != controls && controls.Count > 0 ? controls[0] : null;
			}
		}

		#endregion // DesktopAlertWindow

		#region CreateParams

		/// <summary>
		/// CretaParm windows message handler
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams cp = base.CreateParams;
				
				// Specify that this form should be treated as a tool window.
				cp.ExStyle |= (int)ExtendedWindowStyles.WS_EX_TOOLWINDOW;

				return cp;
			}
		}

		#endregion // CreateParams
	}

	#endregion // DesktopAlertWindowFormBase Class

	#region DesktopAlertWindowForm Class

	/// <summary>
	/// A form to be used to display <see cref="Infragistics.Win.UltraDesktopAlert"/>.
	/// </summary>
	[ToolboxItem( false )]
	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class DesktopAlertWindowForm : DesktopAlertWindowFormBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DesktopAlertWindowForm"/> class.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public DesktopAlertWindowForm( System.Windows.Forms.Control desktopAlertWindow )
			: base( desktopAlertWindow )
		{
		}
	
		#endregion // Constructor

		#region WndProc

		/// <summary>
		/// Handles the window messages of the desktop alert window.
		/// </summary>
		/// <param name="message"></param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode )]
		protected override void WndProc( ref System.Windows.Forms.Message message )
		{
			const int WM_MOUSEACTIVATE = 0x0021;
			const int MA_NOACTIVATE = 3;

			// Prevent the desktop alert window from being activated when it is clicked.
			//
			if ( WM_MOUSEACTIVATE == message.Msg )
			{
				// Returning MA_NOACTIVATE tells Windows not to activate the window when it is
				// clicked, while the click is still delivered.
				message.Result = (IntPtr)MA_NOACTIVATE;
				return;
			}

			// When a desktop alert window is displayed, it doesn't honor the taskbar.
			// If the taskbar is set to be always on top, then it covers the desktop alert window.
			// To address this, we prevent the desktop alert from growing to the maximum size
			// by handling the WM_GETMINMAXINFO message.
			//
			if ( NativeWindowMethods.WM_GETMINMAXINFO == message.Msg )
			{
				// Call the dedault window proc.
				//
				base.WndProc( ref message );

				// Get the structure out of the message.
				//
				NativeWindowMethods.MINMAXINFO minmaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure( message.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );

				// Lowers the minimum tracking size to 1x1 so Windows does not enlarge small alert
				// windows to its default minimum.
				minmaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT( 1, 1 );
				
				// Put the structure instance back into the message.
				//
				Marshal.StructureToPtr( minmaxInfo, message.LParam, true );

				// Indicate that we handled the message by setting the result to IntPtr.Zero.
				//
				message.Result = IntPtr.Zero;
				return;
			}

			if ( NativeWindowMethods.WM_NCCALCSIZE == message.Msg )
			{
				// message.wParam = 1 if message.lParam argument points to
				// an NCCALSIZE_PARAMS structure.
				//
				IntPtr resultFlag = message.WParam;

				// A WParam of 1 means LParam holds an NCCALCSIZE_PARAMS structure. The structure
				// is read before the default processing and written back afterward, so the default
				// non-client changes are discarded.
				if ( ( 1 == resultFlag.ToInt64() ) && 
					// If the window is minimized then don't do any drawing
					this.WindowState != FormWindowState.Minimized )
				{
					// Get the structure out of the message.
					//
					NativeWindowMethods.NCCALCSIZE_PARAMS ncCalcSizeParams = (NativeWindowMethods.NCCALCSIZE_PARAMS)message.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );

					// Perform the default action on the message.
					//
					base.WndProc( ref message );

					// Marshal the structure back into the message.
					//
					Marshal.StructureToPtr(ncCalcSizeParams, message.LParam, false);
					return;
				}
			}

			// Pass all remaining messages to the base wndProc implementation.
			//
			base.WndProc( ref message );
		}

		#endregion // WndProc

		#region CreateParams

		/// <summary>
		/// CretaParm windows message handler
		/// </summary>
		protected override CreateParams CreateParams
		{
			[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode )]
			get
			{
				const int CS_SAVEBITS = 0x0800;

				CreateParams cp = base.CreateParams;
				// CS_SAVEBITS lets Windows save the screen behind the popup and restore it when
				// the popup is hidden, so windows underneath need not repaint.
				cp.ClassStyle |= CS_SAVEBITS;
				// Specify that this form should be treated as a tool window.
				cp.ExStyle |= (int)ExtendedWindowStyles.WS_EX_TOOLWINDOW;
				return cp;
			}
		}

		#endregion // CreateParam

		#region IsFullTrust

		/// <summary>
		/// Returns if the Form is in fulltrust or not.
		/// </summary>
		protected internal override bool IsFullTrust
		{
			get
			{
				return true;
			}
		}

		#endregion // IsFullTrust
	}

	#endregion // DesktopAlertWindowForm Class
}
