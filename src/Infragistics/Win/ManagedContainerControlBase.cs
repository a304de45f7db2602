using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Win
{
    /// <summary>
    /// The base class for all custom controls that wish to integrate with the Infragistics managed control architecture.
    /// </summary>
    public abstract class ManagedContainerControlBase : ContainerControl, IUltraControlElement, IControlElementEventProcessor
    {
		#region Member Variables

		private UltraComponentControlManagerBase owner = null;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		private List<WeakReference> eventProcessorControlElements;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ManagedContainerControlBase"/> class.
		/// </summary>
		protected ManagedContainerControlBase()
		{
			// UserPaint with AllPaintingInWmPaint makes all drawing happen in OnPaint through the
			// control element, with no separate background erase. Opaque starts on and is
			// re-evaluated by VerifyDoubleBufferState once the handle exists.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Opaque, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.UpdateStyles();

			// These are static events, so they hold a reference to this control until Dispose
			// removes the handlers; skipping that removal would keep a disposed control reachable.
			XPThemes.ThemeChanged += new EventHandler(this.OnThemeChanged);
			AnimatedImageManager.AnimationResumed += new EventHandler(this.OnAnimationResumed);
		}

		#endregion

		#region Base Overrides

		/// <summary>
		/// Returns/sets the cursor for the control. 
		/// </summary>
		public override Cursor Cursor
		{
			// The cursor the element tree reports for the part under the mouse wins. Otherwise the
			// owner's cursor is used, and the control's own cursor applies only when there is no
			// owner.
			get
			{
				if (null != this.ControlUIElement)
				{
					Cursor controlCursor = this.ControlUIElement.CurrentCursor;

					if (null != controlCursor)
						return controlCursor;
				}
				if (null != this.owner)
				{
					return owner.Cursor;
				}
				else
					return base.Cursor;
			}
			set
			{
				// Setting stores the value on the base control only. The getter can still return a
				// different cursor while an element or an owner supplies one.
				base.Cursor = value;
			}
		}

		#endregion

		#region Owner

		/// <summary>
		/// The manager that owns this control.
		/// </summary>
		/// <exception cref="NotSupportedException">If you try to set this property and it already has a non-null 
		/// value (it can only be set once), a NotSupportedException is generated.</exception>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DefaultValue(null)]
		[Browsable(false)]
		public UltraComponentControlManagerBase Owner
		{
			get
			{
				return this.owner;
			}

			// The owner can be assigned only once. Setting the same reference again does nothing,
			// while setting a different one, including null, throws once an owner exists.
			set
			{
				// The object casts compare references, so an overloaded equality operator on the
				// manager type is not used.
				if (this.owner != null && value != this.owner)
					throw new NotSupportedException(SR.GetString("LE_NotSupportedException_101"));

				if (this.owner == value)
					return;

				// The field is assigned before ManagedControlInitialized runs, so the manager
				// already sees this control's Owner as itself during that call.
				this.owner = value;

				if (this.owner != null)
					this.owner.ManagedControlInitialized(this);

				// Called on every real change so that double buffering follows the new owner's
				// theme and alpha-blend settings.
				this.OwnerChanged();
			}
		}

		#endregion

		#region SubObjectPropChangeHandler

		/// <summary>
		/// A <see cref="SubObjectPropChangeEventHandler"/> that can be used to monitor property changes on sub-objects.
		/// </summary>
		/// <remarks>
		/// <para class="body">Use this handler to listen to prop change events from sub-objects.  This 
		/// handler will route notifications to the <see cref="OnSubObjectPropChanged"/> method.</para>
		/// </remarks>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created lazily and cached, so callers subscribing and later unsubscribing get
				// the same delegate instance.
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

        #endregion

        #region ControlUIElement

		/// <summary>
		/// The <see cref="ControlUIElementBase"/> for the control.  It provides the visual representation of the control.  Also provides the functionality responsible for handling mouse and keyboard events.
		/// </summary>
		protected abstract ControlUIElementBase ControlUIElement
		{
			get;
		}

		#endregion

		#region Methods

		#region OnOwnerChanged

		/// <summary>
		/// Notification that <see cref="Owner"/> was either set or reset.
		/// </summary>
		protected virtual void OwnerChanged()
		{
			// Has no effect until the handle is created; OnCreateControl repeats the check at that
			// point.
			this.VerifyDoubleBufferState();
		}

        #endregion

        #region OnPaint

        /// <summary>
		/// Overridden. Draws the control.
		/// </summary>
		/// <param name="pe">Contains information about the control to paint</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			ControlUIElementBase mainElement = this.ControlUIElement;
			// Nothing is drawn without an owner or while the owner is updating. Only the base
			// OnPaint runs then, and because the control is opaque the area may be left unpainted.
			if (mainElement != null && this.owner != null && !this.owner.IsUpdating)
				mainElement.Draw(pe.Graphics, pe.ClipRectangle, !this.GetStyle(ControlStyles.OptimizedDoubleBuffer), this.owner.AlphaBlendMode);

			base.OnPaint(pe);
		}

        #endregion

        #region OnKeyDown

        /// <summary>
		/// Overridden. Raises the KeyDown event and routes unhandled keys to the control's elements.
		/// </summary>
		/// <param name="e">Contains information about the key that was pressed.</param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Handlers of the public KeyDown event run first. A key they mark handled never
			// reaches the control elements.
			base.OnKeyDown( e );

			if ( e.Handled )
				return;            

			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.KeyDown,
				e );
		}

        #endregion

        #region OnSubObjectPropChanged

        /// <summary>
		/// Notification that a property on a sub-object has been changed.
		/// </summary>
		/// <param name="propChange">Object that contains details regarding to the property change that occurred.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

        #endregion

        #region OnThemeChanged

        private void OnThemeChanged(object sender, EventArgs e)
		{
			// The theme event can be raised on another thread, so the handler marshals itself to
			// the UI thread. Exceptions from Invoke, for example when the handle is already gone,
			// are swallowed, and the rest always runs on the UI thread.
			if (this.InvokeRequired)
			{
				try
				{
					this.Invoke(new EventHandler(this.OnThemeChanged));
				}
				catch
				{
				}
				return;
			}

			this.VerifyDoubleBufferState();	
		}

        #endregion

        #region VerifyDoubleBufferState
        private bool UseDoubleBuffer
		{
			get 
			{
				// Without an owner, double buffering is always wanted.
				if (null == this.owner)
					return true;

				// The last argument is true only when the back color is partly transparent (alpha
				// below 255) and transparent back colors are enabled. That can never happen in
				// this class, because the constructor turns the style off.
				return UltraControlBase.ShouldUseDoubleBuffer(this.owner.UseOsThemesResolved, owner.AlphaBlendMode, this.BackColor.A < 255 && this.GetStyle(ControlStyles.SupportsTransparentBackColor));
			}
		}

		private void VerifyDoubleBufferState()
		{
			// Styles are changed only on a live, created control. Changing them earlier or during
			// disposal is skipped.
			if (this.IsDisposed || this.Disposing || !this.Created)
				return;

			bool useDoubleBuffer = this.UseDoubleBuffer;

			// Each style is written only when it differs from the current value, to avoid needless
			// style updates.
			if (useDoubleBuffer != this.GetStyle(ControlStyles.OptimizedDoubleBuffer))
				this.SetStyle(ControlStyles.OptimizedDoubleBuffer, useDoubleBuffer);

			// The control counts as opaque unless it has a translucent back color and transparency
			// support. For example, alpha 128 with the style on gives false, while alpha 255
			// always gives true.
			bool isControlOpaque = (this.BackColor.A == 255 || !this.GetStyle(ControlStyles.SupportsTransparentBackColor));
			if (isControlOpaque != this.GetStyle(ControlStyles.Opaque))
				this.SetStyle(ControlStyles.Opaque, isControlOpaque);
		}
        #endregion

        #region Dispose

        #region OnCreateControl

        /// <summary>
		/// Overridden. Called after the control has been created.
		/// </summary>
		/// <remarks>
		/// <para class="body">We override this method to adjust the <see cref="ControlStyles.OptimizedDoubleBuffer"/>
		/// style value according to whether the control should use osthemes or not. We need to do this because
		/// the painting code paints backgrounds and borders using the OS theme which would be a secondary step
		/// after the Windows DC's double buffering (it would paint over the background already double buffered).</para>
		/// </remarks>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			this.VerifyDoubleBufferState();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the Control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                // Removing a new delegate built from the same method and target detaches the
                // handler added in the constructor.
                XPThemes.ThemeChanged -= new EventHandler(this.OnThemeChanged);
				AnimatedImageManager.AnimationResumed -= new EventHandler(OnAnimationResumed);
			}

			base.Dispose( disposing );
		}

        #endregion

        #endregion

        #region OnClick
        /// <summary>
		/// Overridden. Raises the Click event
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnClick(EventArgs e)
		{
			// For these events the control elements are notified before the base method raises the
			// public event, so elements update first. OnKeyDown is the only one that raises its
			// public event first.
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.Click,
				e);

			base.OnClick( e );
		}
        #endregion

        #region OnDoubleClick

        /// <summary>
		/// Overridden. Raises the DoubleClick event
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnDoubleClick(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.DoubleClick,
				e);

			base.OnDoubleClick( e );
		}

        #endregion

        #region OnFontChanged

        /// <summary>
		/// Overridden. Raises the FontChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnFontChanged(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.FontChanged,
				e);

			base.OnFontChanged( e );
		}

        #endregion

        #region OnGotFocus

        /// <summary>
		/// Overridden. Raises the GotFocus event.
		/// </summary>
		/// <param name="e">>An EventArgs that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.GotFocus,
				e);

			base.OnGotFocus( e );
		}

        #endregion

        #region OnLostFocus

        /// <summary>
		/// Overridden. Raises the LostFocus event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.LostFocus,
				e);

			base.OnLostFocus( e );
		}

        #endregion

        #region OnMouseDown

        /// <summary>
		/// Overridden. Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseDown,			
				e );

			base.OnMouseDown( e );
		}

        #endregion

        #region OnMouseEnter

        /// <summary>
		/// Overridden. Raises the MouseEnter event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseEnter,			
				e );

			base.OnMouseEnter( e );
		}

        #endregion

        #region OnMouseHover

        /// <summary>
		/// Overridden. Raises the MouseHover event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseHover(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseHover,			
				e );

			base.OnMouseHover( e );
		}

        #endregion

        #region OnMouseLeave

        /// <summary>
		/// Overridden. Raises the MouseLeave event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseLeave,			
				e );

			base.OnMouseLeave( e );
		}

        #endregion

        #region OnMouseMove

        /// <summary>
		/// Overridden. Raises the MouseMove event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseMove,		
				e );

			base.OnMouseMove( e );
		}

        #endregion

        #region OnMouseUp

        /// <summary>
		/// Overridden. Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.MouseUp,		
				e );

			base.OnMouseUp( e );
		}

        #endregion

        #region OnParentChanged

        /// <summary>
		/// Overridden. Raises the ParentChanged event.
		/// </summary>
		/// <param name="e">>An EventArgs that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.ParentChanged,
				e);

			base.OnParentChanged( e );
		}

        #endregion

        #region OnResize

        /// <summary>
		/// Overridden. Raises the Resize event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.Resize,
				e);

			base.OnResize( e );
		}

        #endregion

        #region OnVisibleChanged

        /// <summary>
		/// Overridden. Raises the VisibleChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			Utilities.ProcessEvent(
				this,
				ControlUIElementBase.ProcessEvent.VisibleChanged,			
				e);

			base.OnVisibleChanged( e );
        }
		#endregion

		#region OnAnimationResumed

		/// <summary>
		/// Same thread marshalling as OnThemeChanged. Exceptions from Invoke are swallowed.
		/// </summary>
		private void OnAnimationResumed(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				try
				{
					this.Invoke(new EventHandler(this.OnAnimationResumed));
				}
				catch
				{
				}

				return;
			}

			ControlUIElementBase mainElement = this.ControlUIElement;

			// The argument passes whether a handle exists, so elements are dirtied without
			// invalidation before the control is created.
			if (mainElement != null)
				mainElement.DirtyChildElements(this.IsHandleCreated);

			// Derived classes are called only after the elements have been dirtied.
			this.OnAnimationResumed();
		}

		/// <summary>
		/// Method that will be invoked after the ControlUIElement's child elements have been invalidated.
		/// </summary>
		protected virtual void OnAnimationResumed()
		{ 
		}

		#endregion

		#endregion //Methods

		#region IUltraControlElement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get
			{
				return this.ControlUIElement;
			}
		}

		#endregion

		#region IControlElementEventProcessor Members

		List<WeakReference> IControlElementEventProcessor.ControlUIElements
		{
			get
			{
				// Created on first access. HasControlUIElements checks the field directly so that
				// querying it never allocates the list.
				if (this.eventProcessorControlElements == null)
					this.eventProcessorControlElements = new List<WeakReference>();

				return this.eventProcessorControlElements;
			}
		}

		bool IControlElementEventProcessor.HasControlUIElements
		{
			get
			{
				return this.eventProcessorControlElements != null && this.eventProcessorControlElements.Count > 0;
			}
		}

		#endregion
	}
}
