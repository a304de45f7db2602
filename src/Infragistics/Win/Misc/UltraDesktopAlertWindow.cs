/*
 * Hosts the content of one desktop alert inside a DesktopAlertWindowFormBase form that is created
 * on first access to Form, and builds its UI element hierarchy the same way. Show displays the
 * form with starting bounds and opacity, then listens for form moves so that moves made outside an
 * animation are written back to the animation manager. PerformAnimation applies each animation
 * step's bounds and opacity. Close closes and disposes the form and clears the reference, and
 * disposing the control also disposes its window info.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Defines the content and behavior of a desktop alert window.
	/// </summary>
	[ToolboxItem(false)]
	public class UltraDesktopAlertWindow : UltraControlBase
	{
		#region Member Variables

		private UltraDesktopAlertWindowInfo windowInfo;
		private DesktopAlertWindowFormBase	form;
		private UltraDesktopAlertWindowUIElement controlElement;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// A null window info is rejected here because members such as DesktopAlert dereference it
		/// without a check.
		/// </summary>
		internal UltraDesktopAlertWindow( UltraDesktopAlertWindowInfo windowInfo ) : base()
		{
			if (windowInfo == null)
			{
				throw new ArgumentNullException("windowInfo");
			}
			else
			{
				this.windowInfo = windowInfo;
			}
		}

		#endregion Constructor

		#region Base Class Overrides

			#region ControlUIElement

		/// <summary>
		/// Gets the main enclosing <see cref="ControlUIElementBase"/> instance used by the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (null == this.controlElement)
				{
					this.controlElement = new UltraDesktopAlertWindowUIElement(this);
				}

				return this.controlElement;
			}
		}

			#endregion ControlUIElement

		#endregion Base Class Overrides
		
		#region Properties

			#region Public Properties

		#region UIElement

		internal UltraDesktopAlertWindowUIElement UIElement
		{
			get { return this.ControlUIElement as UltraDesktopAlertWindowUIElement; }
		}
		#endregion UIElement

			#endregion Public Properties
			#region Internal Properties

		/// <summary>
		/// A negative width or height in newBounds means keep the size, and a negative X or Y means
		/// keep the location. Example: newBounds (-1, -1, 200, 100) against an old 200x80 window
		/// flags only Size, so SetBounds ignores the location. An opacity of zero or less leaves
		/// the form's opacity unchanged.
		/// </summary>
		internal void PerformAnimation(float newOpacity, Rectangle newBounds)
		{
			Size newSize = newBounds.Size;
			Point newLocation = newBounds.Location;

			Rectangle oldBounds = this.Bounds;
			oldBounds = this.RectangleToScreen(oldBounds);

			bool sizeChanged = newSize.Width >= 0 
				&& newSize.Height >= 0 
				&& (newSize.Width != oldBounds.Width || newSize.Height != oldBounds.Height);

			bool locationChanged = newLocation.X >= 0
				&& newLocation.Y >= 0
				&& (newLocation.X != oldBounds.X || newLocation.Y != oldBounds.Y);

			if (sizeChanged || locationChanged)
			{
				BoundsSpecified boundsSpecified = BoundsSpecified.None;

				if (sizeChanged)
					boundsSpecified |= BoundsSpecified.Size;

				if (locationChanged)
					boundsSpecified |= BoundsSpecified.Location;


				this.Form.SetBounds(newLocation.X, newLocation.Y, newSize.Width, newSize.Height, boundsSpecified);

				UltraDesktopAlertWindowUIElement element = this.UIElement;

				// The child elements are dirtied and verified again so the layout matches the new
				// bounds before Refresh repaints.
				element.DirtyChildElements(false);

				element.VerifyChildElements();


				this.Refresh();
			}

			if (newOpacity > 0.0f)
			{
				if (null != this.form)
					this.form.Opacity = newOpacity;
			}
		}

		internal void Show( Rectangle initialBounds, float initialOpacity )
		{
			DesktopAlertWindowFormBase form = this.Form;

			form.ShowWindow(initialBounds, initialOpacity);

			// Subscribe to the LocationChanged event.
			form.LocationChanged += this.OnFormLocationChanged;

			this.Invalidate();
			this.Update();
		}

		private void OnFormLocationChanged(object sender, EventArgs e)
		{
			Form form = sender as Form;

			// Moves made while animating are skipped because the animation itself sets the
			// location, and only a differing location is copied.
			if (form != null && !form.IsDisposed && !form.Disposing && this.windowInfo != null && !this.windowInfo.Disposed &&
				!this.windowInfo.IsAnimating && this.windowInfo.AnimationManager.Location != form.Location)
			{
				this.windowInfo.AnimationManager.Location = form.Location;
			}
		}

		/// <summary>
		/// The form reference is cleared so a later Form access builds a new form.
		/// </summary>
		internal void Close()
		{
			if (null != this.form)
			{
				this.form.Close();

				if (!this.form.Disposing)
					this.form.Dispose();

				this.form = null;
			}
		}

		/// <summary>
		/// Does nothing before the form exists, unlike the Form property, which would create one.
		/// </summary>
		internal void MoveWindow(Point screenPos)
		{
			if (null != this.form)
				this.form.Location = screenPos;
		}

		/// <summary>
		/// Causes the UI element hierarchy for the alert window to be recreated.
		/// </summary>
		internal void DirtyControlElement()
		{
			this.DirtyControlElement(true);
		}

		/// <summary>
		/// With refresh false the elements are rebuilt but repainting is left to the caller.
		/// </summary>
		internal void DirtyControlElement(bool refresh)
		{
			UltraDesktopAlertWindowUIElement element = this.UIElement;

			if (null != element) 
			{
				element.DirtyChildElements(false);

				element.VerifyChildElements();

				if (refresh)
					this.Refresh();
			}
		}

		#endregion Internal Properties

		#endregion Properties

		#region Methods

			#region Base Class Overrides

				#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != this.windowInfo)
					this.windowInfo.Dispose();
			}

			base.Dispose(disposing);

		} 

				#endregion Dispose

		#endregion Base Class Overrides

			#region Internal Methods

		internal DesktopAlertWindowFormBase Form
		{
			get
			{
				if (this.form == null)
					this.form = new DesktopAlertWindowFormBase(this);

				return this.form;
			} 
		}

		internal UltraDesktopAlert DesktopAlert
		{
			get { return this.windowInfo.DesktopAlert; }
		} 
			#endregion Internal Methods
		
		#region Infragistics Internal Methods


		internal UltraDesktopAlertWindowInfo WindowInfo
		{
			get { return this.windowInfo; } 
		}
		#endregion //Infragistics Internal Methods

		#endregion Methods
	}
}
