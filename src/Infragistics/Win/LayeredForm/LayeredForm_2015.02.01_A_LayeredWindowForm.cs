using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.LayeredForm
{
	#region LayeredWindowForm
	/// <summary>
	/// A form which can be used to make a layered window (i.e. Alpha-Blended)
	/// </summary>
	/// <remarks>
	/// <para><seealso cref="LayeredWindowFormWithUIPermissions">LayeredWindowFormWithUIPermissions Class</seealso> for a version of the LayeredWindow which uses UI Permissions.</para>
	/// <para>You can use this as a base class for any layered window you want to make.</para>
	/// <para>By default the form draws a translucent box with a text message; override the Draw method to draw whatever you want.</para>
	/// <para>By default there are several properties that are needed to make a layered window which aren't default for a form (that you can alter if you derived from this):
	/// <list type="bullet">
	/// <item>FormBorderStyle = none;</item>
	/// <item>StartPosition = Manual;</item>
	/// <item>ShowInTaskbar = false;</item>
	/// </list>
	/// Also, by default, the form is set to be transparent.</para>
	/// <para>The Size property should probably be set when the form is created since a form with Width = 0 or Height = 0 shows nothing.</para>
	/// </remarks>
	public class LayeredWindowForm : Form
	{
		/// <summary>
		/// Value of the IsLayeredWindowSupported property.
		/// </summary>
		private static bool? cachedIsLayeredWindowSupported;

		/// <summary>
		/// The background image that we're using in this form (i.e. the screen area behind the layered window)
		/// </summary>
		private Bitmap cachedBackground;

		/// <summary>
		/// The bitmap that is being used for the layered window at the moment
		/// </summary>
		private Bitmap cachedCompositeImage = null;

		/// <summary>
		/// Pointer to the Bitmap.
		/// </summary>
		/// <remarks>We need to keep a cached reference to this in order to provide cleanup when UnManaged resources were allocated.</remarks>
		private IntPtr hbitmap = IntPtr.Zero;

		#region Constructor

		/// <summary>
		/// Public Constructor
		/// </summary>
		/// <remarks>This constructor class sets some form properties that are generally recommended for a form which is to be layered in order to work properly 
		/// (i.e. form does not have a border, is not displayed until it's initial position has been set, and does not appear in the taskbar so a user could close it from 
		/// the taskbar or see it when they use alt-tab)</remarks>
		public LayeredWindowForm()
		{
			// Not selectable, so keyboard focus does not move to the popup.
			this.SetStyle(ControlStyles.Selectable, false);

			// Double buffering is off because painting goes into a bitmap handed to the layered
			// window, not to the screen.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);

			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			this.AutoScaleMode = AutoScaleMode.None;

			this.Visible = false;

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.ControlBox = false;

			this.Text = null;	// Don't generally want the form to show any text as its 'title'.

			this.FormBorderStyle = FormBorderStyle.None;

			this.StartPosition = FormStartPosition.Manual;

			this.ShowInTaskbar = false;

			// This makes the background transparent by default.
			this.BackColor = Color.Transparent;

			// Without full trust the minimum size is held at 1x1. The full-trust subclass lowers
			// the minimum through WM_GETMINMAXINFO instead.
			if (!this.IsFullTrust)
				this.MinimumSize = new Size(1, 1);
		}

		#endregion Constructor

		#region Overrides

		/// <summary>
		/// Overridden. Releases the unmanaged resources used by the form and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The background and composite bitmaps are released only when disposing; base.Dispose
			// always runs.
			if (disposing)
			{
				this.DisposeCachedBackground();

				if (this.cachedCompositeImage != null)
				{
					this.cachedCompositeImage.Dispose();
					this.cachedCompositeImage = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <see cref="Control.OnPaint"/>
		protected override void OnPaint(PaintEventArgs e)
		{
			this.Draw(e.Graphics);
		}
		
		/// <summary>
		/// Overridden.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Intentionally empty: the background is not painted for a layered window.
		}
		#endregion Overrides

		#region Protected Methods

		#region IsLayeredWindowSupported

		/// <summary>
		/// Determines if layered windows are supported by the operating system.
		/// </summary>
		/// <returns>True if layered windows (i.e. alpha-blended windows) are supported, false if they are not.</returns>
		protected static bool IsLayeredWindowSupported
		{
			get
			{
				// Probed once per process and kept in the static for later calls.
				if (LayeredWindowForm.cachedIsLayeredWindowSupported == null)
					LayeredWindowForm.cachedIsLayeredWindowSupported = OSFeature.Feature.IsPresent(OSFeature.LayeredWindows);

				return (bool)LayeredWindowForm.cachedIsLayeredWindowSupported;
			}
		}
		#endregion IsLayeredWindowSupported

		#endregion Protected Methods

		#region Public Methods

		#region CanActivate

		/// <summary>
		/// Specifies whether the window can be made active
		/// </summary>
		/// <remarks>
		/// This is most typically used for derived classes to make a window 'modal', if that is what is desired
		/// </remarks>
		public virtual bool CanActivate
		{
			get
			{
				return true;
			}
		}
		#endregion CanActivate

		#region IsFullTrust

		/// <summary>
		/// Indicates if the layered window in implementing full-trust constraint
		/// </summary>
		protected virtual bool IsFullTrust
		{
			get
			{
				return false;
			}
		}
		#endregion IsFullTrust

		#region ShowNoActivate

		/// <summary>
		/// Shows the window but doesn't activate it. This is most typically used for alerting windows which just need to alert the user.
		/// </summary>
		/// <remarks>
		/// For example, this would be appropriate for a toaster window that just pops up and then disappears on it's own.
		/// </remarks>
		public void ShowNoActivate()
		{
			// The popup is made topmost only when its owner is topmost, so it does not rise above
			// unrelated windows.
			bool topmost = DropDownManager.IsTopMost(Utilities.GetOwner(this));

			// Failures while showing are swallowed, so a failed show leaves the window hidden
			// without raising an error.
			try
			{
				this.ShowNoActivateHelper(topmost);
			}
			catch (Exception)
			{
			}
		}
		#endregion //ShowNoActivate

		#region ShowNoActivateHelper

		private void ShowNoActivateHelper(bool topmost)
		{
			IntPtr insertAfter = topmost
				? NativeWindowMethods.HWND_TOPMOST
				: IntPtr.Zero;

			// Positions and orders the window without changing its size or activating it.
			// SW_SHOWNA then shows it, again without activating.
			NativeWindowMethods.SetWindowPos(this.Handle, insertAfter, this.Location.X, this.Location.Y, 0, 0, NativeWindowMethods.SWP.DONTACTIVATE | NativeWindowMethods.SWP.NOSIZE);
			NativeWindowMethods.ShowWindow(this.Handle, NativeWindowMethods.SW.SHOWNA);
		}
		#endregion //ShowNoActivateHelper

		#region DisposeCachedBackground

		/// <summary>
		/// Disposes of the cachedBackground bitmap which is used as the background of the layered window.
		/// </summary>
		private void DisposeCachedBackground()
		{
			if (this.cachedBackground != null)
			{
				this.cachedBackground.Dispose();
				this.cachedBackground = null;

				// The native bitmap handle is released only while a managed background exists.
				if (this.hbitmap != IntPtr.Zero)
				{
					// Assert the unmanaged code permission
					try
					{
						SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
						unmanagedCodePermission.Assert();

						//	Call the native method to delete the native bitmap object and 
						//	release the pointer
						this.DisposeNativeBitmap();
					}
					catch { }
				}
			}
		}
		#endregion DisposeCachedBackground

		#region DisposeNativeBitmap
		/// <summary>
		/// Disposes the native bitmap at the current pointer location
		/// </summary>
		/// <remarks>This method assumes you have the correct permissions.</remarks>
		private void DisposeNativeBitmap()
		{
			if (this.hbitmap != IntPtr.Zero)
			{
				NativeWindowMethods.DeleteObject(this.hbitmap);
				// Cleared after deletion, so a second call does nothing.
				this.hbitmap = IntPtr.Zero;
			}
		}
		#endregion DisposeNativeBitmap

		#region Draw

		/// <summary>
		/// Draws the form.
		/// </summary>
		/// <remarks>
		/// <para>The default drawing is a transparent box with a text message.</para>
		/// <para>One this method is overridden, this will typically be the only method that you need to override to achieve the desired painting.</para>
		/// </remarks>
		/// <param name="g">Graphics object to paint on.</param>
		public virtual void Draw(Graphics g)
		{
			Rectangle rect = this.ClientRectangle;

			// We want a translucent background, so use a Color whose RGB values were something 
			// like (128,255,255,255) (i.e. Opacity of 50% white
			g.Clear( Color.FromArgb(128, Color.White) );

			// Do a quick outline to show this is a fixed size
			g.DrawRectangle( Pens.Black, new Rectangle(0, 0, rect.Width - 1, rect.Height - 1) );

			//	Indent so we are inside the border line
			//
			rect.Inflate( -2, -2 );

			// A clone is used because StringFormat.GenericDefault is shared and must not be
			// changed.
			StringFormat format = (StringFormat) StringFormat.GenericDefault.Clone( );

			// Format the string to be centered.
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			// Now just draw a line of text.
			g.DrawString( "Override the 'Draw' method to draw something here.", 
				this.Font, Brushes.Black, rect, format );
		}

		#endregion Draw 
		#endregion Public Methods
	}
	#endregion LayeredWindowForm

	#region LayeredWindowFormWithUIPermissions
	/// <summary>
	/// Layered window form which performs layering with UI Permissions (rather than Unmanged Code Permissions)
	/// </summary>
	public class LayeredWindowFormWithUIPermissions : LayeredWindowForm
	{
		#region Constructor
		/// <summary>
		/// Public Constructor
		/// </summary>
		/// <remarks>This constructor class sets some form properties that are generally recommended for a form which is to be layered in order to work properly 
		/// (i.e. form does not have a border, is not displayed until it's initial position has been set, and does not appear in the taskbar so a user could close it from 
		/// the taskbar or see it when they use alt-tab)</remarks>
		public LayeredWindowFormWithUIPermissions()
		{
		}
		#endregion Constructor

		#region Overridden properties / methods 

		#region IsFullTrust
		/// <summary>
		/// Indicates if the layered window in implementing full-trust constraint
		/// </summary>
		protected override bool IsFullTrust
		{
			get
			{
				return true;
			}
		}
		#endregion IsFullTrust

		#region WndProc
		/// <summary>
		/// Overridden. Processes Windows messages.
		/// </summary>
		/// <param name="message">The Windows Message</param>
		protected override void WndProc(ref System.Windows.Forms.Message message)
		{
			switch (message.Msg)
			{
				case 0x21: //WM_MOUSEACTIVATE:

					// A mouse click does not activate the window when CanActivate is false.
					if (false == this.CanActivate)
					{
						message.Result = (IntPtr) 3; //MA_NOACTIVATE
					}
					break;

				case 0x24: //WM_GETMINMAXINFO:

					// Since this WM has to be handled first by the base class, we'll call the base class first, then we'll adjust the result (post-processing)
					base.WndProc(ref message);

					// Get the result as structure and practically remove the throttle on minumum window size (based on screen estate)
					NativeWindowMethods.MINMAXINFO minMaxInfo = (NativeWindowMethods.MINMAXINFO)Marshal.PtrToStructure(message.LParam, typeof(NativeWindowMethods.MINMAXINFO));

					// The minimum tracking size is lowered to 1x1 so the form can be smaller than
					// the system minimum.
					minMaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT(1, 1);

					Marshal.StructureToPtr(minMaxInfo, message.LParam, true); //need to pass in true here to force delete old memory location.

					// Set the result to null as per MS docs
					message.Result = IntPtr.Zero;

					// The message then falls through to base.WndProc again below.
					break;

				case 0x84: //WM_NCHITTEST:

					// Hit tests report the window as transparent, so mouse input passes to the
					// window beneath.
					message.Result = (IntPtr)(-1); //HTTRANSPARENT

					break;
			}

			base.WndProc(ref message);
		}
		#endregion WndProc
		#endregion Overridden properties/methods

		#region Base Class Overrides

		#region Create

		/// <summary>
		/// Overridden. Specifies the parameters to be passed to the base class handle creation
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				// WS_EX_LAYERED is added only when the OS supports it; otherwise the form is an
				// ordinary window.
				CreateParams cps = base.CreateParams;

				if ( LayeredWindowForm.IsLayeredWindowSupported )
				{
					// Make this form instance a layered window.
					cps.ExStyle |= (int) NativeWindowMethods.ExtendedWindowStyle.WS_EX_LAYERED;
				}

				return cps;
			}
		}
		#endregion Create 

		#region CreateHandle

		/// <summary>
		/// By design, when the handle is (re)created, the size of the form windows gets destroyed. This events forces re-size and redraw of windows
		/// </summary>
		protected override void CreateHandle()
		{
			// The size is saved before the handle is created and put back afterwards, then the
			// layered bitmap is rebuilt for the new handle.
			Size size = this.Size;

			base.CreateHandle();

			this.Size = size;

			this.InitializeLayeredWindowSafe();
		}
		#endregion CreateHandle

		#region OnPaint

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <see cref="Control.OnPaint"/>
		protected override sealed void OnPaint(PaintEventArgs e)
		{
			// We don't call the base method so that we can draw ourselves (by initializing the
			// layered window and then drawing it)
			this.InitializeLayeredWindowSafe();
		}
		#endregion OnPaint

		#region OnSizeChanged
		/// <summary>
		/// Adjusts alpha-bleded to sizing changes
		/// </summary>
		protected override void OnSizeChanged( EventArgs e )
		{
			// While the handle is being recreated, CreateHandle does the update once it finishes.
			if ( false == this.RecreatingHandle ) 
				this.InitializeLayeredWindowSafe();		// Otherwise wait until we're done creating the handle before we do this

			base.OnSizeChanged( e );
		}
		#endregion OnSizeChanged 

		#endregion Base Class Overrides

		#region Private Methods

		#region InitializeLayeredWindow

		/// <summary>
		/// Initializes this window as a layered window. Works under Medium Trust
		/// </summary>
		/// <remarks>Only call this when the handle has already been created</remarks>
		private void InitializeLayeredWindow()
		{
			if ( !IsLayeredWindowSupported )
				return;

			// Every unmanaged handle starts at zero so the finally block releases only what was
			// actually created.
			Bitmap tempBitmap = null;

			IntPtr screenDC = IntPtr.Zero;
			IntPtr tempDC = IntPtr.Zero;

			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;

			Point location = this.Location;
			Size size = this.Size;

			try
			{
				//	Create a C# Bitmap
				//
				tempBitmap = new Bitmap ( size.Width, size.Height, PixelFormat.Format32bppArgb );

				using ( Graphics graphics = Graphics.FromImage( tempBitmap ) )
				{
					//	Draw to the bitmap using our own virtual function.
					this.Draw( graphics );
				}

				//set up our memory allocations and pointers
				NativeWindowMethods.SIZE newSize = NativeWindowMethods.SIZE.FromSize( size );
				NativeWindowMethods.POINT sourceLocation = NativeWindowMethods.POINT.FromPoint( location );
				NativeWindowMethods.POINT topPos = new NativeWindowMethods.POINT( 0, 0 );

				IntPtr hThisWindow = this.Handle;

				NativeWindowMethods.BLENDFUNCTION blend =
					new NativeWindowMethods.BLENDFUNCTION();

				blend.BlendOp =(byte) NativeWindowMethods.BlendOp.AC_SRC_OVER;
				blend.BlendFlags = 0;	// Always set to zero currently
				// 255 means no extra overall fade; per-pixel alpha from the bitmap decides the
				// transparency.
				blend.SourceConstantAlpha = 255;
				blend.AlphaFormat = (byte) NativeWindowMethods.BlendOpFlags.AcSrcAlpha;

				screenDC = NativeWindowMethods.GetDC ( IntPtr.Zero );
				// GetHbitmap makes a new GDI bitmap that the finally block must delete.
				hBitmap = tempBitmap.GetHbitmap( Color.FromArgb( 0 ) );
				tempDC = NativeWindowMethods.CreateCompatibleDC( screenDC );

				hOldBitmap = NativeWindowMethods.SelectObject ( tempDC, hBitmap );

				NativeWindowMethods.UpdateLayeredWindow (
					hThisWindow, 
					screenDC, 
					ref sourceLocation, 
					ref newSize,  
					tempDC, 
					ref topPos, 
					0, 
					ref blend, 
					(int)NativeWindowMethods.LayeredWindowFlags.AlphaBlend );
			}
			finally
			{
				// Clean up the resources
				//
				if ( tempDC != IntPtr.Zero )
				{
					//	select our old bitmap back into the DC before releasing it
					//
					NativeWindowMethods.SelectObject( tempDC, hOldBitmap );
					NativeWindowMethods.DeleteDC( tempDC );
				}

				if ( hBitmap != IntPtr.Zero )
					NativeWindowMethods.DeleteObject( hBitmap );

				if ( screenDC != IntPtr.Zero )
					NativeWindowMethods.ReleaseDC ( IntPtr.Zero, screenDC );

				if (tempBitmap != null)
				{
					tempBitmap.Dispose();
				}
			}
		}

		/// <summary>
		/// Initializes a layered window after checking UI Permissions
		/// </summary>        
		/// <remarks>Only call this when the handle has already been created</remarks>
		internal void InitializeLayeredWindowSafe()
		{
			// Ensure that the form has a handle
			if (false == this.IsHandleCreated)
				return;

			// Verify that we can successfully do this
			if (LayeredWindowForm.IsLayeredWindowSupported)
			{
				// Only some of the operations require unmanaged code permission
				// so don't just throw when the first fails.
				//
				SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

				try
				{
					// The permission is asserted only when asserting is allowed. A
					// SecurityException then just skips the layered update.
					if ( Utilities.CanAssert )
						unmanagedCodePermission.Assert();

					this.InitializeLayeredWindow();
				}
				catch (SecurityException)
				{
				}
			}
		}
		#endregion InitializeLayeredWindow  

		#endregion Private Methods
	}
	#endregion LayeredWindowFormWithUIPermissions
}
