using System;
using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
namespace Infragistics.Win
{
	/// <summary>
	/// Managed control serves as the base class for all ultra control elements.
	/// (control that are displayed in a display area.)
	/// </summary>
	public abstract class ManagedControlBase : System.Windows.Forms.Control, IUltraControlElement, IControlElementEventProcessor
	{
		#region Private/Internal Members
		private UltraComponentControlManagerBase owner = null;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		/// <summary>
		/// Weak references let this control track its control elements without keeping them alive.
		/// </summary>
		private System.Collections.Generic.List<WeakReference> eventProcessorControlElements = null;
		#endregion //Private/Internal Members

		#region Constructor
		/// <summary>
		/// Managed control serves as the base class for all ultra control elements.
		/// (control that are displayed in a display area.)
		/// </summary>
		protected ManagedControlBase()
		{
			// We do our own painting so we need to set the UserPaint flag.
			// Also, we don't want to bother with the control erasing the background
			// so set AllPainting as well.
			SetStyle(ControlStyles.UserPaint, true);
			// UserPaint together with AllPaintingInWmPaint and Opaque means the control never
			// erases its own background; ControlUIElement.Draw must fill the whole clip area.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.UpdateStyles();

			// These are static events, so they hold a reference to this control until Dispose
			// removes the handlers.
			XPThemes.ThemeChanged += new EventHandler(OnThemeChanged);
			AnimatedImageManager.AnimationResumed += new EventHandler(OnAnimationResumed);
		}
		#endregion Constructor

		#region Properties
		#region Overriden/New Propreties
		/// <summary>
		/// Returns or sets the cursor that is associated with the control when the mouse is the control bounds.
		/// </summary>
		public override Cursor Cursor
		{
			get 
			{
				// The main element's cursor takes precedence.
				//
				if (null != this.ControlUIElement)
				{
					// A cursor from the main element, such as one set by a cursor filter, takes
					// priority over the owner's cursor.
					Cursor cursor = this.ControlUIElement.CurrentCursor;

					if (null != cursor)
						return cursor;
				}

				if (this.owner != null)
					return this.owner.Cursor;

				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

		/// <summary>
		/// Returns or sets the Ultra Component Manager which manages the components that are displayed in the control.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public UltraComponentControlManagerBase Owner
		{
			get
			{
				return this.owner;
			}
			set
			{
				// The owner may be assigned only once; setting a different owner afterwards
				// throws, including setting it back to null.
				if ( this.owner != null && value != this.owner )
					throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_101") );
				else if ( this.owner == value )
					return;

				this.owner = value;

				// The owner is told about the control before OwnerChanged runs, so derived
				// overrides see the manager already initialized.
				if ( this.owner != null )
					this.owner.ManagedControlInitialized( this );

				this.OwnerChanged();
			}
		}

		#endregion Overriden/New Propreties

		#region Protected Properties
		/// <summary>
		/// Returns a protected SubObjectPropChangeHandler which gets called when a sub object notifies for prop change.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion Protected Properties
		#region Abstract
		/// <summary>
		/// Returns the control's main element.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement 
		{ 
			get; 
		}

		#endregion Abstract
		#endregion Properties
		#region Methods 
		#region OwnerChanged
		/// <summary>
		/// Called when the Owner property has changed.
		/// </summary>
		protected virtual void OwnerChanged()
		{
			this.VerifyDoubleBufferState( );
		}
		#endregion OwnerChanged

		#region ControlUIElement Overridables

		#region OnPaint
		/// <summary>
		/// Invokes the ControlUIElement's Draw( Graphics dc, Rectangle clipRect ) method which paints the control and it's elements to the specified Graphics.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Drawing is skipped while the owner is batching updates or when there is no owner.
			// The control is opaque, so anything left undrawn stays as it was until EndUpdate
			// invalidates it.
			if ( null != this.ControlUIElement && null != this.owner && !this.owner.IsUpdating)
				this.ControlUIElement.Draw( pe.Graphics, pe.ClipRectangle, !this.GetStyle( ControlStyles.OptimizedDoubleBuffer ), this.owner.AlphaBlendMode );

			base.OnPaint( pe );
		}
		#endregion OnPaint

		#region OnKeyDown
		/// <summary>
		/// Checks for invokes ProcessKeyDown method of the control element and passes the key event arguments to it to handle.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// The base call raises the public KeyDown event first, so a handler that sets Handled
			// keeps the key from reaching the elements.
			base.OnKeyDown( e );

			if ( e.Handled )
				return;

			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.KeyDown, e );
		}
		#endregion OnKeyDown
		#endregion ControlUIElement Overridables

		#region Event Handlers

		#region OnSubObjectPropChange

		/// <summary>
		/// Called when an object that this component listens to has changed.
		/// </summary>
		/// <param name="propChange">Object that contains information about this call.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		#endregion // OnSubObjectPropertyChanged

		#region OnThemeChanged
		
		private void OnThemeChanged(object sender, EventArgs e)
		{
			// ThemeChanged can be raised on another thread; control styles must be changed on the
			// UI thread, so the call is marshalled there.
			if (this.InvokeRequired)
			{
				try
				{
					// Invoke throws if the handle is gone or being destroyed; in that case the
					// update is simply skipped.
					this.Invoke( new EventHandler( this.OnThemeChanged ) );
				}
				catch {}
				return;
			}

			this.VerifyDoubleBufferState( );
		}
		#endregion OnThemeChanged
		#region VerifyDoubleBufferState

		private bool UseDoubleBuffer
		{
			get
			{
				if (null == this.owner)
					return true;
				else
				{
					bool useOsThemes = this.owner.UseOsThemesResolved;
					// The alpha blend mode is taken into account when deciding on double buffering.
					// 
					AlphaBlendMode alphaBlendMode = this.owner.AlphaBlendMode;

					// Double buffering depends on themes, the alpha blend mode, and whether the
					// back colour is actually transparent, which needs both alpha below 255 and
					// transparency support enabled.
					return UltraControlBase.ShouldUseDoubleBuffer(
						useOsThemes,
						alphaBlendMode,
						this.BackColor.A < 255 && this.GetStyle( ControlStyles.SupportsTransparentBackColor ) );
				}
			}
		}


		private void VerifyDoubleBufferState()
		{
			// If we are disposing or if we haven't yet been created...
			if ( this.IsDisposed || this.Disposing || !this.Created )
				return;

			// Set OptimizedDoubleBuffer or clear it depending upon whether we need to use
			// double buffering.
			bool useDoubleBuffer = this.UseDoubleBuffer;
			// Styles are only set when they change, which avoids needless style updates.
			if ( useDoubleBuffer != this.GetStyle( ControlStyles.OptimizedDoubleBuffer ) )
				this.SetStyle( ControlStyles.OptimizedDoubleBuffer, useDoubleBuffer );

			// Set Opaque if BackColor's alpha is 255.  Clear it otherwise.
			bool opaque = this.BackColor.A == 255 || !this.GetStyle( ControlStyles.SupportsTransparentBackColor );
			if ( opaque != this.GetStyle( ControlStyles.Opaque ) )
				this.SetStyle( ControlStyles.Opaque, opaque );
		}
		#endregion // VerifyDoubleBufferState
		#region OnCreateControl
		/// <summary>
		/// On create control sets up the double buffering type for this control.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			this.VerifyDoubleBufferState( );
		}
		#endregion OnCreateControl
		#region Dispose
		/// <summary>
		/// Disposes the resources used by the object
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) 
		{
			if ( disposing )
			{
				// A new delegate for the same target and method is equal to the one that was
				// added, so this removes the original subscription.
				XPThemes.ThemeChanged -= new EventHandler(OnThemeChanged);
				AnimatedImageManager.AnimationResumed -= new EventHandler(OnAnimationResumed);
			}
			base.Dispose(disposing);
		}
		#endregion Dispose
		#region Events As Overrides
		/// <summary>
		/// On Click is called when the control is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// The elements receive the event before the base call raises the public Click event,
			// so element state is already up to date for handlers.
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Click, e );

			base.OnClick (e);
		}

		/// <summary>
		/// On DoubleClick is called when the control is double clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.DoubleClick, e );

			base.OnDoubleClick (e);
		}

		/// <summary>
		/// On Font Changed is called when the font associated with the control changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.FontChanged, e );

			base.OnFontChanged(e);
		}

		/// <summary>
		/// On GotFocus is called when the control gains focus.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.GotFocus, e );

			base.OnGotFocus (e);
		}
		/// <summary>
		/// On LostFocus is called when the control loses focus.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.LostFocus, e );

			base.OnLostFocus(e);
		}

		/// <summary>
		/// On MouseDown is called when a mouse button is pressed while the mouse is over the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseDown, e );

			base.OnMouseDown (e);
		}
		/// <summary>
		/// On MouseEnter is called when the mouse enters the bounds of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseEnter, e );

			base.OnMouseEnter(e);
		}
		/// <summary>
		/// On MouseHover is called when the mouse hovers above the control bounds.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseHover(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseHover, e );

			base.OnMouseHover(e);
		}

		
		/// <summary>
		/// On MouseLeave is called when the mouse leaves the bounds of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseLeave, e );

			base.OnMouseLeave(e);
		}
		/// <summary>
		/// On MouseMove is called when the mouse moves within the bounds of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseMove, e );

			base.OnMouseMove (e);
		}
		/// <summary>
		/// On MouseUp is called when the mouse up occurs while the mouse is within the bounds of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.MouseUp, e );

			base.OnMouseUp (e);
		}

		/// <summary>
		/// OnParentChanged is called when the parent of the control has changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.ParentChanged, e );

			base.OnParentChanged(e);
		}

		/// <summary>
		/// OnResize is called when the control is resized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Resize, e );

			base.OnResize (e);
		}

		/// <summary>
		/// On VisibleChanged is called when the control's visible property has changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.VisibleChanged, e );

			base.OnVisibleChanged (e);
		}
		#endregion Events As Overrides

		#region OnAnimationResumed
		private void OnAnimationResumed(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				try
				{
					this.Invoke(new EventHandler(this.OnAnimationResumed));
				}
				catch { }
				return;
			}

			if (this.ControlUIElement != null)
				this.ControlUIElement.DirtyChildElements(this.IsHandleCreated);

			this.OnAnimationResumed();
		}

		/// <summary>
		/// Called when animation is resumed. At this point control element positioning should be okay.
		/// </summary>
		protected virtual void OnAnimationResumed()
		{

		}
		#endregion //OnAnimationResumed

		#endregion Event Handlers
		#endregion Methods

		#region IUltraControlElement Interfaces
		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get
			{
				return this.ControlUIElement;
			}
		}
		#endregion IUltraControlElement Interfaces

		#region IControlElementEventProcessor implementation
		
		System.Collections.Generic.List<WeakReference> IControlElementEventProcessor.ControlUIElements
		{
			get
			{
				if ( null == this.eventProcessorControlElements )
					this.eventProcessorControlElements = new System.Collections.Generic.List<WeakReference>( );
				
				return this.eventProcessorControlElements;
			}
		}

		bool IControlElementEventProcessor.HasControlUIElements
		{
			get
			{
				// Checking the field directly avoids creating an empty list just to answer the
				// question.
				return null != this.eventProcessorControlElements && this.eventProcessorControlElements.Count > 0;
			}
		}
		#endregion // IControlElementEventProcessor implementation
	}
}
