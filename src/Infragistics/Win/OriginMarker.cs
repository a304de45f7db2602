using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// OriginMarker is a form that we display when the user middle-clicks a
	/// control to give them a visual cue as to the panning mode.
	/// </summary>
	internal class OriginMarker : Form
	{
		#region Constructor

		/// <summary>
		/// The marker is a borderless, taskbar-less form placed manually, so it can sit at the
		/// cursor over the owning control.
		/// </summary>
		internal OriginMarker ( UltraControlBase owningControl, bool supportsVerticalPanning, bool supportsHorizontalPanning)
		{
			// Never show ourselves explicitly
			//
			this.firstShow = true;
			// Kept hidden until ShowMarker positions and shows it without activation.
			Hide ();

			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.FormBorderStyle = FormBorderStyle.None;

			// Set the size of the form to exactly the size of the
			// form for origin marker.
			//
			Size = new Size(OriginMarker.originMarkSize, OriginMarker.originMarkSize);

			this.owningControl = owningControl;
			this.supportsVerticalPanning = supportsVerticalPanning;
			this.supportsHorizontalPanning = supportsHorizontalPanning;

			// set to the desired size
			SetBoundsCore(0, 0, OriginMarker.originMarkSize, OriginMarker.originMarkSize, BoundsSpecified.Size);

			// Move our position to wherever the user's current mouse position is. If we wait until we show ourselves, then
			// we get flashing as we briefly appear in the wrong position and move.
			this.SetBounds(Cursor.Position.X, Cursor.Position.Y,  OriginMarker.originMarkSize, OriginMarker.originMarkSize);

			// Throws if neither panning direction is supported, since no bitmap applies to that
			// case.
			this.InitializePanningBitmap();
		}
		#endregion Constructor

		#region Methods (private, internal)

		private bool firstShow;

		/// <summary>
		/// The bitmap is reloaded only when the setting actually changes.
		/// </summary>
		internal void ResetHorizontalPanning(bool newValue)
		{
			if (this.supportsHorizontalPanning != newValue)
			{
				this.supportsHorizontalPanning = newValue;
				this.InitializePanningBitmap();
			}
		}

		internal void ResetVerticalPanning(bool newValue)
		{
			if (this.supportsVerticalPanning != newValue)
			{
				this.supportsVerticalPanning = newValue;
				this.InitializePanningBitmap();
			}
		}

		private void InitializePanningBitmap()
		{
			// One time initialization of our viewable area bitmap.
			Type t = typeof( UltraControlBase );
			System.IO.Stream dataStream = null;
			
			// Both directions pick the two-way bitmap; otherwise the single supported direction
			// picks its own.
			if (this.supportsHorizontalPanning && this.supportsVerticalPanning)
				dataStream = t.Module.Assembly.GetManifestResourceStream(t, "2DPanning.bmp");
			else if (this.supportsHorizontalPanning)
				dataStream = t.Module.Assembly.GetManifestResourceStream(t, "HorizontalOnlyPanning.bmp");
			else if (this.supportsVerticalPanning)
				dataStream = t.Module.Assembly.GetManifestResourceStream(t, "VerticalOnlyPanning.bmp");

			if (dataStream != null )
			{
				this.BackgroundImage = new Bitmap(dataStream);
			}
			else
			{
				// A missing stream, including the case of no panning direction, is treated as an
				// error instead of showing an empty marker.
				throw new Exception(ResourceStrings.GetString("LE_Exception_91"));
			}
		}

		/// <summary>
		/// Overridden. Called by Windows Forms to create a Windows Handle.
		/// </summary>
		protected override void CreateHandle()
		{
			base.CreateHandle ();

			// A recreated handle keeps its existing region and size, so this runs only on first
			// creation.
			if (!this.RecreatingHandle)
			{
				// Set the size of the form to exactly the size of the
				// form for origin marker.
				//
				//must do AGAIN because recreatinghandle checks the DesiredSize
				//and restores it to the wrong size
				Size = new Size(OriginMarker.originMarkSize, OriginMarker.originMarkSize);
					
				// Make the window a pretty transparent one
				//
				using (ImageRegion imgRegion = new ImageRegion(this.BackgroundImage, System.Drawing.Color.Magenta))
				{
					// Magenta pixels in the bitmap become transparent, leaving only the marker's
					// shape visible. The region is cloned because the source is disposed at the
					// end of the using block.
					this.Region = imgRegion.Region.Clone();
				}
            }
		}

		/// <summary>
		/// Centres the 28-pixel marker on the given point, e.g. a point at (100, 200) puts its
		/// top-left corner at (86, 186).
		/// </summary>
		internal void ShowMarker(Point screenPos)
		{
			if (this.firstShow)
			{
				this.firstShow = false;
			}

			// Position the marker so that its center is where the mouse pointer is.
			screenPos.X -= originMarkSize / 2;
			screenPos.Y -= originMarkSize / 2;

			this.SetBounds( screenPos.X, screenPos.Y, 
				OriginMarker.originMarkSize, OriginMarker.originMarkSize, BoundsSpecified.All );

			// Since the Show method causes activation of the form, it causes deactivation of the
			// owning form, so the owning form will receive WndProc message before this form is
			// even shown.
			//
			this.ShowNoActivate();
		}

		/// <summary>
		/// Called when the form becomes Activated.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnActivated(EventArgs e)
		{
			// With no owning form to hand activation back to, the marker keeps it.
			if ( null == this.owningControl )
				return;

			Form owningForm = this.owningControl.FindForm();

			if (owningForm == null)
				return;

            // Give the activation back to the owning form.
            Utilities.ActivateForm(owningForm);

			// Keeps the marker above the owning form after activation moves back to it.
			this.BringToFront ();
		}

        internal void ShowNoActivate()
        {
            // Since the Show method causes activation of the form, it causes deactivation of the
            // owning form, so the owning form will receive WndProc message before this form is
            // even shown.
            //
            try
            {
                // Moves the window without resizing or activating it, so the owning form keeps
                // focus and its pan messages.
                NativeWindowMethods.SetWindowPos(this.Handle,
                                                  IntPtr.Zero,
                                                  this.Location.X,
                                                  this.Location.Y,
                                                  0,
                                                  0,
                                                  OriginMarker.SWP_NoActivate | OriginMarker.SWP_NoSize);

                NativeWindowMethods.ShowWindow(this.Handle, OriginMarker.SW_ShowNoActivate);
            }
            catch (Exception)
            {
                // Fall back to showing the form the ordinary way.
                this.Show();
            }
        }

        #endregion Methods (private, internal)

        #region Constants

		/// <summary>
		/// Width and height of the marker in pixels; the centring in ShowMarker uses half of it.
		/// </summary>
		private const int originMarkSize = 28;

		private const int SWP_NoSize = 0x0001;
		private const int SWP_NoActivate = 0x0010;
		private const int SW_ShowNoActivate = 8;

		#endregion // Constants

		#region Member Variables

		// The vertical and horizontal panning indicator logic requires me to hold onto
		// a bool indicating whether we are in a vertical pan or horizontal pan.
		private bool supportsVerticalPanning;
		private bool supportsHorizontalPanning;
		private UltraControlBase owningControl;

		#endregion Member Variables
	}
}
