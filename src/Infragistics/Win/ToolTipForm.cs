using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	/// <summary>
	/// A borderless, non-selectable pop-up that draws a ToolTip and, while it is shown, hides
	/// itself on any mouse button press anywhere in the application, through an application message
	/// filter.
	/// </summary>
	internal class ToolTipForm : Form, IMessageFilter
	{
		private ToolTip			toolTip;
		private System.Windows.Forms.Control owningControl;
		private bool			filterAdded = false;
		protected bool          canAddMessageFilter = true;

		public ToolTipForm(ToolTip toolTip, System.Windows.Forms.Control owningControl)
		{
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolTip;

			this.AccessibleName = toolTip.ToolTipText;

			this.toolTip = toolTip;
			this.owningControl = owningControl;
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ControlBox = false; 

			// Minimum Size needs to be set when we are running in a partial trust environment.
			if(!this.IsFullTrust)
				this.MinimumSize = Size.Empty;

			// Need to set ControlStyles on the Form to eliminate Flicker and because of these changes,
			// the Tooltip is not calling OnPaint, it's only calling OnPaintBackground.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			// Initial state is not visible so we need to force a paint when we are ready.
			this.Visible = false;

			// Forces the handle to be created now so that CreateHandle applies the region and
			// opacity before the first show.
			this.CreateControl();
			// We don't want this form to be visible, it will be made visible
			// in ShowToolTip.
			this.Hide();

			// Set the RightToLeft property using the same value as the 
			// owningControl, if it is an IUltraControlElement.
			//
			IUltraControlElement owner = this.owningControl as IUltraControlElement;
			if ( owner != null )
			{
				UIElement element = owner.MainUIElement;
				if ( element != null )
					this.RightToLeft = element.RightToLeft;
			}
		}

		internal ToolTip ToolTip
		{
			get { return this.toolTip; }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// All drawing happens here, because with AllPaintingInWmPaint and UserPaint set,
			// OnPaint stays empty and painting goes through this method.
			this.toolTip.ToolTipMetrics.DrawToolTip(e.Graphics, this.toolTip.ToolTipMetrics.GetDrawToolTipInfo(false));

			// Don't do the base implementation since
			// we call the ToolTipMetrics.DrawToolTip method directly.
		}
		/// <summary>
		/// The base method is not called, so MouseDown handlers on this form are never raised.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// We need to do this so the ToolTip infrastructure
			// knows the ToolTip is no longer visible.
			//
			if (this.toolTip != null)
				this.toolTip.Hide();
		}


		protected override void OnPaint(PaintEventArgs e)
		{
		}

		public System.Windows.Forms.Control OwningControl
		{
			get { return this.owningControl; }
		}

		private void AddFilter()
		{
			if (this.filterAdded)
				return;

			if ( !this.canAddMessageFilter )
				return;

			if ( this.IsDisposed || this.Disposing )
				return;

			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				// Assert lets the filter be registered even when callers lack unmanaged-code
				// permission; if it fails, filtering is switched off for good.
				perm.Assert( );

				Utilities.AddMessageFilter( this );
			}
			catch
			{
				this.canAddMessageFilter = false;
				return;
			}

			this.filterAdded = true;
		}

		private void RemoveFilter()
		{
			if (!this.filterAdded)
				return;

			this.filterAdded = false;
			Utilities.RemoveMessageFilter(this);
		}

		#region IMessageFilter Members
		/// <summary>
		/// Always returns false so the click still reaches its target; the tip only hides.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			switch (m.Msg)
			{
				case NativeWindowMethods.WM_LBUTTONDOWN:
				case NativeWindowMethods.WM_RBUTTONDOWN:
				case NativeWindowMethods.WM_MBUTTONDOWN:
				case NativeWindowMethods.WM_NCLBUTTONDOWN:
				case NativeWindowMethods.WM_NCMBUTTONDOWN:
				case NativeWindowMethods.WM_NCRBUTTONDOWN:
				{
					this.Hide( );

					break;
				}
			}
			return false;
		}


		#endregion

		#region OnClosed

		protected override void OnClosed(EventArgs e)
		{
			this.RemoveFilter();
			base.OnClosed(e);
		}

		#endregion //OnClosed

		#region OnLoad

		protected override void OnLoad(EventArgs e)
		{
			this.AddFilter();
			base.OnLoad(e);
		}

		#endregion // OnLoad
		
		#region OnVisibleChanged

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
			{
				this.AddFilter();
			}
			else
			{
				if (this.filterAdded && this.IsHandleCreated)
				{
					// Calling BeginInvoke because Invoke would block the calling thread
					// until the RemoveFilter completes and would cause another wm_paint
					// to be generated.
					// 
					this.BeginInvoke( new MethodInvoker( this.RemoveFilter ) );
				}
			}

			base.OnVisibleChanged(e);
		}

		#endregion //OnVisibleChanged

		#region OnHandleDestroyed

		protected override void OnHandleDestroyed(EventArgs e)
		{
			this.RemoveFilter();
			base.OnHandleDestroyed(e);
		}
		#endregion //OnHandleDestroyed

		#region OnHandleCreated

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.AddFilter();
		}
		#endregion //OnHandleCreated

		protected virtual bool IsFullTrust
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether shadows are displayed around the form. Default is false.
		/// </summary>
		protected internal virtual bool DisplayShadow
		{
			get { return false; }
			set { }
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region CreateHandle
		
		protected override void CreateHandle()
		{
			base.CreateHandle();

			// only create a region for balloon tooltips
			if (!this.RecreatingHandle)
			{
				// set the balloon region
				try
				{
					if (this.toolTip.IsBalloon || this.toolTip.IsOffice2007 || this.toolTip.IsWindowsVista)
						this.Region = this.toolTip.ToolTipMetrics.GetToolTipRegion();
					else
						this.Region = null;
				}
				catch (System.Security.SecurityException) { }
			
				// set the opacity (mostly used to compute the shadow but also used
				// by different tip styles)
				this.Opacity = this.toolTip.Opacity;
			}
		}


		#endregion // CreateHandle

	}


	internal class ToolTipFormEx : ToolTipForm
	{
		#region Private Variables

		/// <summary>
		/// Win32 class style for a drop shadow; it applies only when the window is created, so
		/// changing it needs a handle recreation.
		/// </summary>
		private const int CS_DROPSHADOW = 0x20000;
		private bool displayShadow = false;

		#endregion // Private Variables

		#region Constructor

		public ToolTipFormEx(ToolTip toolTip, System.Windows.Forms.Control owningControl)
			: base( toolTip, owningControl )
		{
		}

		#endregion // Constructor

		#region Overrides

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			
			// Topmost without activation, so the tip stays above other windows without taking
			// focus from the owner.
			NativeWindowMethods.MakeTopMost( this, true, false );
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Hides when the application loses or gains activation, so a tip does not outlive
				// a switch to another app.
				case NativeWindowMethods.WM_ACTIVATEAPP:
					this.Hide( );
					break;
				case NativeWindowMethods.WM_LBUTTONDOWN:
				case NativeWindowMethods.WM_RBUTTONDOWN:
				case NativeWindowMethods.WM_MBUTTONDOWN:
				case NativeWindowMethods.WM_NCLBUTTONDOWN:
				case NativeWindowMethods.WM_NCMBUTTONDOWN:
				case NativeWindowMethods.WM_NCRBUTTONDOWN:
					// Call Hide instead of toolTip.Hide to hide the control. Calling toolTip.Hide 
					// would cause TooltipForm to be recreated each time the tooltip is displayed
					// and that causes flickering.
					// 
					this.Hide( );
					return;
				case NativeWindowMethods.WM_NCHITTEST:
					// HTTRANSPARENT (-1) passes mouse hit-testing through to the window
					// underneath. Once the message filter has failed, the tip stays hit-testable
					// so that clicks on it still reach it and hide it.
					if ( this.canAddMessageFilter )
					{
						// Report the window as transparent for hit testing.
						m.Result = (System.IntPtr)( -1 );
						return;
					}
					break;
				case NativeWindowMethods.WM_GETMINMAXINFO:
				{
					base.WndProc (ref m);

					// The client area of windows form may have maximum size limitations depending
					// on the current machine's display settings. We are setting the ClientSize of
					// the form to the right value for our tooltips. However underlying tooltip window
					// will gets its size reduced since the AdjustWindowRect takes maximum size limitations
					// into account. Below code handles that.
					// Problem we are fixing here: When display settings are set to say "Large" instead of
					// "Normal", the tooltips wrap text and display a thin tooltip. Note that normally
					// (that is display settings are set to "Normal"), there is no such problem.
					//
					NativeWindowMethods.MINMAXINFO mmi = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(
						m.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );
					// Lets the window shrink to 1x1 pixel, so Windows does not enforce its default
					// minimum size and the tooltip can be sized to fit its text.
					mmi.ptMinTrackSize = new NativeWindowMethods.POINT( 1, 1 );
					// Removes the maximum limit as well, so the tooltip is not shrunk below its text size.
					mmi.ptMaxTrackSize = new NativeWindowMethods.POINT( int.MaxValue, int.MaxValue );
					Marshal.StructureToPtr( mmi, m.LParam, true );

					m.Result = System.IntPtr.Zero;
					return;
				}
			}

			base.WndProc (ref m);
		}

		#endregion // Overrides

		#region Base Class Overrides

		#region IsFullTrust

		protected override bool IsFullTrust
		{
			get
			{
				return true;
			}
		}

		#endregion // IsFullTrust

		#region CreateParams

		// Overrides the CreateParams property 
		// and sets the CS_DROPSHADOW on the window.
		//
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;

				if ( this.displayShadow )
				{
					OperatingSystem osInfo = Environment.OSVersion;
					if ( osInfo.Platform == PlatformID.Win32NT )
					{
                        // CS_DROPSHADOW exists only on NT version 5.1 and later; older systems get
                        // no shadow.
                        if (osInfo.Version.Major > 5 || (osInfo.Version.Major == 5 && osInfo.Version.Minor >= 1)) // Windows XP or later.
							cp.ClassStyle |= CS_DROPSHADOW;
					}
				}

				return cp;
			}
		}

		#endregion // CreateParams

		#region DisplayShadow

		/// <summary>
		/// Gets or sets whether shadows are displayed around the form. Default is false.
		/// </summary>
		protected internal override bool DisplayShadow
		{
			get
			{
				return this.displayShadow;
			}
			set
			{
				if ( this.displayShadow == value )
					return;

				this.displayShadow = value;

				// The class style is read only when the window is created, so a change made after
				// the handle exists requires recreating the window.
				if ( this.IsHandleCreated )
					this.RecreateHandle();
			}
		}

		#endregion // DisplayShadow

		#endregion // Base Class Overrides
	}
}
