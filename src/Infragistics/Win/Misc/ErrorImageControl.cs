using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	// A derived picturebox control which will be used
	// to create a region and display an error image.
	internal class ErrorImageControl : PictureBox
	{
		// Members...
		private ImageRegion					imageRegion				= null;
		private Control						control					= null;						// The input control to which we were attached
		private bool						hasError				= true;
		private Control						containerControl		= null;	
		private	bool						isMouseOver				= false;
		private UltraValidator				ultraValidator			= null;

		/// <summary>
		/// Only CreateInstance builds an instance, so every instance is bound to its input control
		/// and validator and has that control's events hooked.
		/// </summary>
		private	ErrorImageControl() 
			: base()
		{
		}

		// Create and return a new error image
		//
		internal static ErrorImageControl CreateInstance( Control control, UltraValidator ultraValidator )
		{
			ErrorImageControl eic = new ErrorImageControl();

			eic.control			= control;
			eic.ultraValidator	= ultraValidator;
			// Moves and visibility changes of the input control are followed from here on; Dispose
			// unhooks them, so the control does not keep this image alive.
			eic.HookControlEvents( true );

			return eic;
		}

		// Hook or unhook the events of the input control.
		//
		private void HookControlEvents( bool hook )
		{
			if ( control == null ) return;

			if ( hook )
			{
				control.VisibleChanged			+= new EventHandler( OnControlVisibleChanged		);
				control.SizeChanged				+= new EventHandler( OnControlBoundsChanged			);
				control.LocationChanged			+= new EventHandler( OnControlBoundsChanged			);				
			}
			else
			{
				control.VisibleChanged			-= new EventHandler( OnControlVisibleChanged		);
				control.SizeChanged				-= new EventHandler( OnControlBoundsChanged			);
				control.LocationChanged			-= new EventHandler( OnControlBoundsChanged			);				
			}
		}

		// Create or reset the imageRegion. 
		//
		internal void SetImage(	Image	image, 
								Size	imageSize, 
								Color	transparentColor )
		{
			// If different, set the base class image to the supplied image.
			//
			if ( image != this.Image )
			{
				this.Image = image;
			}

			// Create a new region or modify the existing one
			//
			if ( imageRegion == null )
			{
				this.imageRegion = new ImageRegion( image, transparentColor, imageSize );
			}
			else
			{
				// If different, modify the shape image
				//
				if ( image != imageRegion.ShapeImage )
				{
					imageRegion.ShapeImage		= image;
				}

				// If different, modify the shape size
				//
				if ( imageSize != imageRegion.ShapeSize )
				{
					imageRegion.ShapeSize		= imageSize;
				}

				// If different, modify the transparent color
				//
				if ( transparentColor != imageRegion.TransparentColor )
				{
					imageRegion.TransparentColor = transparentColor;
				}
			}

			// If different, modify the region
			//
			Region newRegion = this.imageRegion.Region;
			// Region is reassigned only when the object differs, so the window shape is not reset
			// when imageRegion hands back the same region.
			if ( this.Region != newRegion )
			{
				this.Region = newRegion;
			}
		}

		//
		// Sets the control's parent. This uses Microsoft's recommendation
		// which is to wrap the set in a try/catch.
		//
		internal bool SetParentSafe(Control parent)
		{
			// The cache is cleared first, so a failed parent change leaves containerControl null
			// and not pointing at the old parent.
			containerControl = null;

			try
			{
				this.Parent = parent;	
				this.containerControl = parent;	// Cache container
			}
			catch
			{
				return false;
			}

			return true;
		}

		protected override void Dispose( bool disposing )
		{
			if ( imageRegion != null )
			{
				this.imageRegion.Dispose();
				this.imageRegion = null;
			}

			// Unhooking has to come before control is nulled, since HookControlEvents returns
			// early when control is null.
			this.HookControlEvents( false );
			this.control				= null;
			this.containerControl		= null;			

			base.Dispose (disposing);
		}

		// Remember whether the mouse is over the image
		protected override void OnMouseEnter(EventArgs e)
		{			
			OnMouseEnterOrLeave( true );
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{		
			OnMouseEnterOrLeave( false );
			base.OnMouseLeave(e);
		}

		private void OnMouseEnterOrLeave( bool enter )
		{
			this.isMouseOver	= enter;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if ( IsControlAlive )
			{
				control.Select();
			}
				
			base.OnDoubleClick(e);
		}

		// Sets the visibility of the image.
		//
		internal void SetErrorImageVisibility( bool value )
		{
			// SetVisibility on a disposed or disposing control could throw, so calls at that point
			// are ignored.
			if ( this.IsDisposed || this.Disposing )
			{
				return;
			}

			// Verify the input control
			if ( !IsControlVisible )
			{
				return;
			}

			SetVisibility( value );
		}


		// Toggle the image visibility.
		//
		internal void ToggleErrorImageVisibility(  )
		{
			if ( this.IsDisposed || this.Disposing )
			{
				return;
			}

			// Verify the input control
			if ( !IsControlVisible )
			{
				return;
			}

			// Do nothing if no associated control.
			//
			if ( this.containerControl != null )
			{
				// Don't hide the error image when the mouse is over it.
				//
				if ( this.isMouseOver )
				{
					this.SetVisibility( true );
					return;
				}

				// Flipping Visible each call makes the icon blink when this is called again and
				// again.
				this.Visible = ! this.Visible;
			}
		}

		// Show the error image 
		//
		internal void ShowErrorImage( )
		{
			this.ShowErrorImageHelper( true );
		}

		// Hide the error image
		//
		internal void HideErrorImage()
		{
			this.ShowErrorImageHelper( false );
		}

		// Set the visiblity of the error image
		//
		internal bool ShowErrorImageHelper( bool show )
		{
			// If there's no control, bail.
			if ( control == null ) return false;

			// hasError is recorded before any early return, so it holds the requested state even
			// when the image cannot be parented.
			this.hasError = show;

			// Visibility is determined by the containing control.
			//
			if ( !show )
			{
				// Hiding is done by detaching from the parent, not by clearing Visible, so a later
				// VisibleChanged on the input control cannot bring the icon back.
				this.SetParentSafe( null );
				
				return true;
			}

			// Microsoft recommends a try/catch when using the 
			// Control property.
			//
			Control tempControl		= null;

			try
			{
				tempControl			= this.control.Parent;
			}
			catch
			{
			}

			// If no parent control, bail.
			//
			if ( tempControl == null )
			{
				return false;
			}

			// Set the parent control
			//
			this.containerControl			= tempControl;
			// The image becomes a sibling of the input control, so both share the parent's
			// coordinate space and the bounds from GetErrorImageBounds can be used as they are.
			if ( ! this.SetParentSafe( tempControl ) )
			{
				return false;
			}
			
			// Show or hide the image.
			this.SetVisibility( control.Visible );

			return true;
		}		

		// Sets the image visibility and brings the image to the front.
		//
		private void SetVisibility( bool visible )
		{
			this.Visible			= visible;
			if ( visible )
			{
				// Siblings added later would otherwise cover the icon, since it sits beside the
				// control in the same parent.
				this.BringToFront();
			}
		}

		// Event handler hooked on the input control
		//
		private void OnControlVisibleChanged( object sender, EventArgs e )
		{
			Control controlOld		= sender as Control;
			if ( this.control == null ) return;

			bool showValidator = controlOld.Visible;

			// Just show or hide the image...
			//
			this.SetVisibility( showValidator );
		}

		// Check whether the associated control is no longer accessible
		//
		private bool IsControlAlive
		{
			get 
			{
				if ( this.control != null					&& 
					!this.control.Disposing					&&
					!this.control.IsDisposed )
				{
					return true;
				}
	
				return false;
			}
		}

		// The control is visible if it is alive and its
		// visible property is true.
		//
		private bool IsControlVisible
		{
			get
			{
				if ( this.IsControlAlive )
				{
					return this.control.Visible;
				}

				return false;
			}
		}
		private void OnControlBoundsChanged(object sender, System.EventArgs e)
		{
			Control controlOld = sender as Control;
			if ( this.control == null ) return;

			// The new location comes from the control's Bounds, which are in parent coordinates
			// and match the image's parent.
			Point ptNew = Infragistics.Win.Misc.UltraWinValidator.ValidatorUtilities.GetErrorImageBounds( this.ultraValidator, controlOld.Bounds );
			
			this.Location =		ptNew;		
		}
	}
}
