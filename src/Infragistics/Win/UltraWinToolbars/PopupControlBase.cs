#region Infragistics Source Cleanup Region

using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Infragistics.Shared; 
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;

using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UIAutomation;

using System.Collections;
using Infragistics.Win.Layout;
using System.Windows.Forms.Layout;
using Infragistics.Shared.Serialization;

using System.Security.Permissions;
using System.Security;

using Infragistics.Win.Touch;
using System.Windows.Automation.Provider;

#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupControlBase

	
	
	/// <summary>
	/// Abstract popup host for toolbar drop-downs. The first paint after creation can be turned
	/// into a timed animation; later paints draw normally and build drop shadows through the menu
	/// agent.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class PopupControlBase : UltraControlBase
		, IUltraControl
		, Touch.IGestureConsumer
	{
		#region Private Vars
		/// <summary>
		/// Created lazily by ControlUIElement from GetControlUIElement and reused for the life of
		/// the control.
		/// </summary>
		private ControlUIElementBase	mainElement			= null;
		
		private MenuAgentBase			menuAgent			= null;
		/// <summary>
		/// Starts true so that only the first paint can begin an animation. OnPaint clears it as
		/// soon as the animation starts, and the Dock setter reads it to refuse docking until then.
		/// </summary>
		private bool					animateNextPaint	= true;

		private System.Drawing.Bitmap	animationImage		= null;
		/// <summary>
		/// The 1-based frame counter. OnPaint advances it after each drawn frame, and the animation
		/// ends once it goes past animationStepTotal.
		/// </summary>
		private int						animationStepCurrent= 1;
		private int						animationStepTotal	= 1;
		
		/// <summary>
		/// The resolved style used for this run. Random is replaced by a concrete style in
		/// EstablishMenuAnimationStyle before any step runs.
		/// </summary>
		private MenuAnimationStyle		animationStyle;
		private System.Windows.Forms.Timer animationTimer	= null;
		private int						animationTimerInterval = 15;
		/// <summary>
		/// True only while AnimationTimerTick is running. OnPaint uses it to tell a frame forced by
		/// the timer's Update call apart from any other paint that arrives during the animation.
		/// </summary>
		private bool					inAnimationTimerTick = false;

		private System.Drawing.Rectangle animationSourceRect = System.Drawing.Rectangle.Empty;
		private System.Drawing.Rectangle animationDestRect	 = System.Drawing.Rectangle.Empty;
		
		private System.Drawing.Size		minimumDropDownSize = new System.Drawing.Size( 0, 0 );
		private System.Drawing.Size		maximumDropDownSize = new System.Drawing.Size( 0, 0 );
		/// <summary>
		/// A hidden helper that TakeFocus creates on first use and parents to this control.
		/// </summary>
		private TextBox					focusControl		= null;
		private object					gestureContext		= null;
		#endregion //Private Vars

		#region Constructor
		internal PopupControlBase( MenuAgentBase menuAgent )
		{
			// Styles are set before the agent is stored. ToolbarsManager reads
			// MenuAgent.ToolbarsManager, so the font can only be copied after menuAgent is
			// assigned.
			this.InitControlStyles( );

			this.menuAgent = menuAgent;
			if ( this.ToolbarsManager != null )
				this.Font = this.ToolbarsManager.MenuFont;
		}


		#endregion //Constructor

		#region GetControlUIElement
		/// <summary>
		/// Returns the main UI element of the popup control.
		/// </summary>
		protected internal abstract ControlUIElementBase GetControlUIElement();
		#endregion //GetControlUIElement

		#region CreateUIAutomationProvider
		/// <summary>
		/// Creates the UI automation provider for the specified context.
		/// </summary>
		/// <param name="context">The object for which a provider is requested.</param>
		protected override IRawElementProviderFragment CreateUIAutomationProvider( object context )
		{
			// Only the popup itself gets the toolbar stub. Any other context falls through to the
			// base provider.
			if ( context == this )
				return new PopupControlBaseUIAutomationProviderStub( this ).Provider;

			return base.CreateUIAutomationProvider( context );
		}
		#endregion //CreateUIAutomationProvider

		#region CreateAccessibilityInstance
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new PopupControlAccessibleObject( this );
		}
		#endregion //CreateAccessibilityInstance

		#region Dispose
		/// <summary>
		/// Cleans up used resources.
		/// </summary>
		/// <param name="disposing">If true, will dispose of used resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{				
				// Stops and disposes the timer and the frame bitmap so that no tick can reach this
				// control after disposal.
				this.AnimationCleanup( );

				// set animation flag and instance field on owner to false
				// for SBM popup close
				MenuAgentBase menuAgent = this.MenuAgent;

				// The popup tool is told the animation is complete even when the popup closes
				// mid-animation, so its animating state does not stay set.
				if ( null != menuAgent )
				{
					PopupToolBase popupTool = menuAgent.PopupTool;
					if ( popupTool != null )
						popupTool.OnActivateAnimationComplete( );
				}

				// dispose of our touch gesture context object
				//
				this.gestureContext = null;
			}

			base.Dispose( disposing );
		}
		#endregion //Dispose

		#region Dock
		/// <summary>
		/// Gets and sets whether the control is docked to its parent
		/// control and determines which edges of the control are anchored
		/// to the edges of its container.
		/// </summary>
		public override DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				// While the first animated paint is still pending, docking would resize the popup
				// that the animation is about to size frame by frame. The request is dropped, not
				// deferred, and OnPaint docks to Fill itself when the animation ends.
				if ( this.SupportsAnimationResolved &&
					 this.animateNextPaint )
				{
					//we can't let someone dock this during the initial menu paint
					//
					return;
				}

				base.Dock = value;
			}
		}
		#endregion //Dock

		#region OnKeyDown
		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// if the control is a TextEditor and it does not have focus
			// then if the user presses a key, pass it along to the editor
			if( this.ToolbarsManager != null )
				this.ToolbarsManager.ForwardKeyDownToEditor( e );

			base.OnKeyDown( e );
		}
		#endregion //OnKeyDown

		#region OnKeyPress
		/// <summary>
		/// Raises the KeyPress event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.KeyPressEventArgs"/> that contains the event data.</param>
		protected override void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// if the control is a TextEditor and it does not have focus
			// then if the user presses a key, pass it along to the editor
			if( this.ToolbarsManager != null )
				this.ToolbarsManager.ForwardKeyPressToEditor( e );
			
			base.OnKeyPress( e );
		}
		#endregion //OnKeyPress
		
		#region OnKeyUp
		/// <summary>
		/// Raises the KeyUp event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyUp( System.Windows.Forms.KeyEventArgs e )
		{
			// if the control is a TextEditor and it does not have focus
			// then if the user presses a key, pass it along to the editor
			if( this.ToolbarsManager != null )
				this.ToolbarsManager.ForwardKeyUpToEditor( e );
			
			base.OnKeyUp( e );
		}
		#endregion //OnKeyUp

		#region OnMouseDown
		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The flag is cleared on every press. OnMouseUp sets it only for a right click on a
			// SystemActionTool, and clears it again after base handling.
			this.ToolbarsManager.LeftButtonDownOnMenuItem = false;
			
			// Check for customizing and also give the manager a
			// chance to process this mouse event
			if ( this.ToolbarsManager.Customizing &&
				this.ToolbarsManager.ProcessMenuMouseDownWhileCustomizing( this.ControlElement, e ) )
				return;		
			
			base.OnMouseDown (e);

			// Check if we still have capture after this mouse down and if not take back control of the mouse
			if ( ControlUIElementBase.ControlElementWithMouseCapture == null )
				ToolbarsManagerUtilities.SetControlCapture( this, false );
		}
		#endregion //OnMouseDown

		
		#region OnMouseUp
		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			// A right click outside customize mode may open the toolbar list for the tool under
			// the cursor. ElementFromPoint needs the handle to exist.
			if (e.Button == MouseButtons.Right &&
				manager != null &&
				!manager.Customizing &&
				this.IsHandleCreated)
			{
				Point pt = new Point( e.X, e.Y );
				UIElement elem = this.ControlUIElement.ElementFromPoint( pt );
				if ( elem != null )
				{
					ToolBase activatedTool = elem.GetContext( typeof( ToolBase ) ) as ToolBase;

					// We shouldn't show the list for SystemActionTool items (such as Close, Transparency, Opacity, etc.)
					if (activatedTool is SystemActionTool)
					{
						this.ToolbarsManager.LeftButtonDownOnMenuItem = true;
					}
					else
					{
						// When the list is shown, the mouse-up is consumed, so base.OnMouseUp does
						// not run and the LeftButtonDownOnMenuItem flag is left as it is.
						if ( this.MenuAgent.ShowToolbarList( this.PointToScreen(pt), activatedTool ) )
						return;
					}
				}
			}

			base.OnMouseUp( e );

			if ( manager != null )
				manager.LeftButtonDownOnMenuItem = false;
		}
		#endregion //OnMouseUp

		#region OnPaint
		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="pe">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// While the timer runs, frames are drawn only on paints forced by the tick. Any other
			// paint returns early and leaves the frame count unchanged.
			if ( this.animationTimer != null && this.animationTimer.Enabled )
			{
				#region Animation is active on the timer
				// This is a paint that the tick did not cause, for example one from a resize or
				// from docking the parent. Returning here keeps such a paint from using up an
				// animation step.
				if ( !this.inAnimationTimerTick )
				{
					if ( this.DoubleBuffered )
					{
						// If we are doublebuffered we must redraw the region covered the previous animation frames
						// this screen operation will cause the removal of them and let us redraw
						// the next frame in the proper place.
						//
						// Sometimes, such as when a DateChooserPopup animated, if we do the above we won't see whatever is being
						// animated onto the screen. DoubleBuffered = false means the animation just leaves stray remnants
						// behind that are painted over very quickly. Here, we are preserving those screen bits.
						Rectangle screenRect = this.RectangleToScreen( this.ClientRectangle );
						pe.Graphics.CopyFromScreen( screenRect.X, screenRect.Y, 0, 0, screenRect.Size );
					}

					// Do not abort the animation on the next timer tick if we didn't need to paint - 
					// i.e. we needed to dock the popup parent as a result of the bounds changing or 
					// something 
					//
					return;
				}

				PerformNextAnimationStep( pe );
				
				// The counter is advanced after drawing, so the last frame drawn is the one at
				// animationStepTotal. With a total of 10, the tenth forced paint ends the
				// animation.
				++this.animationStepCurrent;

				if ( this.animationStepCurrent > animationStepTotal )
				{
					// The order here matters. The timer stops and the resources are freed first.
					// Then the hidden child controls are shown again, the popup is moved back to
					// the origin, the drop-down is set to its full size, docked to Fill, and
					// painted for real. Shadows are built from that final image before the owner
					// is told the animation is complete.
					this.AnimationTimer.Enabled = false;
					
					// All animation complete
					//
					AnimationCleanup( );
					this.ResetOwnerAnimationStatus( );

					foreach ( Control control in this.Controls )
					{
						if ( control is UltraControlBase )
							control.Visible = true;
					}

					// Each tick shifts the location negative so that the bottom or right part of
					// the full-size popup shows through the growing drop-down. That shift is
					// undone here.
					this.Location = new Point( 0, 0 );

					// There is an issue involving dropdowns and grip that we can work around
					// by resizing the dropdown to it's final size then calling base.OnPaint
					//
					this.MenuAgent.ResizeDropDown( this.Size );
					
					// By this point the popup has animateNextPaint set to false, so the Dock
					// setter accepts this assignment.
					this.Dock = DockStyle.Fill;

					base.OnPaint(pe);

					// Now setup the drop shadows with our final dropdown bitmap
					//
					this.MenuAgent.CreateDropShadows();

					MenuAgentBase menuAgent = this.MenuAgent;

					if ( null != menuAgent )
					{
						PopupToolBase popupTool = menuAgent.PopupTool;
						if ( null != popupTool )
							popupTool.OnActivateAnimationComplete( );
					}
				}

				return;
				#endregion //Animation is active on the timer
			}

			// The animation runs only on the first paint, and only if the subclass, the owner and
			// the manager all allow it. Every later paint takes the plain path.
			bool doAnimation = this.animateNextPaint &&
				this.SupportsAnimationResolved;
			
			if ( !doAnimation )
			{
                #region Not doing animation
                // The popup's alpha blend mode is kept in step with the manager's before each
                // plain paint.
                if ( this.ToolbarsManager.AlphaBlendMode != this.AlphaBlendMode )
					this.AlphaBlendMode = this.ToolbarsManager.AlphaBlendMode;

				base.OnPaint(pe);
				
				// call into the MenuAgent to create drop shadow bitmaps if it supports dropshadows
				this.MenuAgent.CreateDropShadows();

				return;
                #endregion //Not doing animation						
			}


            #region Doing Animation


            // Cleared first so that no later paint starts a second animation, and so that Dock
            // changes are allowed again.
            this.animateNextPaint	=	false;
			   
			// The whole popup is rendered once into an offscreen bitmap, including its
			// UltraControlBase children. Each animation frame then only copies from this bitmap.
			this.animationImage			= new System.Drawing.Bitmap(this.Size.Width, this.Size.Height);
			System.Drawing.Graphics g	= System.Drawing.Graphics.FromImage( this.animationImage );
			
			if ( ! DrawUtility.UseGDIPlusTextRendering )
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			this.ControlUIElement.Draw( g, new System.Drawing.Rectangle( 0, 0, this.Size.Width, this.Size.Height ), false,
				this.ToolbarsManager.AlphaBlendMode );

			foreach ( Control control in this.Controls )
			{
				if ( control is UltraControlBase )
				{
					// Each UltraControlBase child is drawn into its own bitmap at its own location
					// and then hidden. This keeps the live child from painting over the animated
					// image. The children are shown again when the animation completes.
					System.Drawing.Bitmap childBitmap = new System.Drawing.Bitmap( control.Size.Width, control.Size.Height );
					
					System.Drawing.Graphics childGraphics	= System.Drawing.Graphics.FromImage( childBitmap );

					if ( ! DrawUtility.UseGDIPlusTextRendering )
						g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

					((IUltraControlElement)control).MainUIElement.Draw( childGraphics, 
						new System.Drawing.Rectangle(
						0,
						0,
						control.Size.Width,
						control.Size.Height ),
						false, Infragistics.Win.AlphaBlendMode.Disabled );

					g.DrawImageUnscaled( childBitmap, control.Location.X, control.Location.Y, control.Size.Width, control.Size.Height );
					
					childBitmap.Dispose();
					childGraphics.Dispose();

					control.Visible = false;
				}
			}
			
			g.Dispose( );

			// The style must be resolved before the variables are set, because the step count and
			// the interval depend on the resolved style.
			this.EstablishMenuAnimationStyle( );
			this.InitializeMenuAnimationVariables( );

			if ( this.DoubleBuffered )
			{
				// If we are doublebuffered we must redraw the region covered the previous animation frames
				// this screen operation will cause the removal of them and let us redraw
				// the next frame in the proper place.
				//
				Rectangle screenRect = this.RectangleToScreen( this.ClientRectangle );
				pe.Graphics.CopyFromScreen( screenRect.X, screenRect.Y, 0, 0, screenRect.Size );
			}

			// Frames are counted from 1. This makes the first tick's rectangles one step tall
			// rather than empty.
			this.animationStepCurrent	= 1;
			this.AnimationTimer.Interval= animationTimerInterval;
			this.AnimationTimer.Enabled = true;
            #endregion // Doing Animation
		}

		#endregion //OnPaint

		#region ControlUIElement
		protected override ControlUIElementBase ControlUIElement
		{
			get 
			{
				if ( null == this.mainElement )
					this.mainElement = this.GetControlUIElement();
				
				return mainElement;
			}
		}

		#endregion ControlUIElement

		#region ControlElement
		internal ControlUIElementBase ControlElement
		{
			get
			{
				return this.ControlUIElement;
			}
		}
		#endregion //ControlElement	
	
		#region InitialSize
		/// <summary>
		/// The size of the PopupMenu before animation begins.
		/// </summary>
		protected internal virtual Size InitialSize 
		{
			get
			{
				// An animated popup starts at zero size and is grown each tick through
				// ResizeDropDown. A popup that is not animated starts at its full size.
				return this.SupportsAnimationResolved ? new Size(0, 0) : Size;
			}
		}
		#endregion //InitialSize
	
		#region MaximumDropDownSize
		/// <summary>
		/// Gets or sets the maximum size of the dropdown area.
		/// </summary>
		internal System.Drawing.Size MaximumDropDownSize
		{
			get { return maximumDropDownSize; }
			set { maximumDropDownSize = value; }
		}

		#endregion //MaximumDropDownSize
		
		#region MenuAgent
		internal  MenuAgentBase MenuAgent 
		{
			get { return menuAgent; }
		}
		
		#endregion //MenuAgent
	
		#region MinimumDropDownSize
		/// <summary>
		/// Gets or sets the minimum size of the dropdown area.
		/// </summary>
		internal System.Drawing.Size MinimumDropDownSize
		{
			get { return minimumDropDownSize; }
			set { minimumDropDownSize = value; }
		}
		#endregion //MinimumDropDownSize

		#region SupportsAnimation
		/// <summary>
		/// Indicates whether the control's appearance will animate when shown.
		/// </summary>
		protected internal virtual bool SupportsAnimation
		{
			get { return false; }
		}

		#endregion SupportsAnimation

		#region SupportsAnimationResolved
		internal bool SupportsAnimationResolved
		{
			get 
			{
				// All four conditions must hold: the subclass opts in, the owner's animation is
				// active, the manager enables animation, and the style is not None.
				if ( this.SupportsAnimation && 
					 this.IsAnimationActiveOnPopupToolOwner &&
					 this.ToolbarsManager.MenuAnimationEnabled == true &&					 
					 this.ToolbarsManager.MenuAnimationStyle != MenuAnimationStyle.None )
					return true;

				return false;
			}
		}

		#endregion //SupportsAnimationResolved

		#region ToolbarsManager
		internal UltraToolbarsManager ToolbarsManager 
		{ 
			// Every caller depends on menuAgent being non-null. The constructor stores it, and
			// nothing here clears it.
			get { return MenuAgent.ToolbarsManager; }
		}
		#endregion

		#region AnimationTimer
		private System.Windows.Forms.Timer AnimationTimer
		{
			get
			{
				if ( null == this.animationTimer )
				{
					// Created on first use and disabled, so that it only starts when OnPaint
					// enables it after the first frame setup. AnimationCleanup nulls it out, so a
					// later access would create a new one.
					this.animationTimer			= Infragistics.Win.Utilities.CreateTimer();
					this.animationTimer.Enabled = false;
					this.animationTimer.Tick	+= new EventHandler( this.AnimationTimerTick );
				}

				return animationTimer;
			}
		}
		#endregion //AnimationTimer

		#region IsAnimationActiveOnPopupToolOwner
		/// <summary>
		/// Returns whether animation is currently active on the parent tool
		/// </summary>
		protected internal virtual bool IsAnimationActiveOnPopupToolOwner
		{
			get { return MenuAgent.IsMenuAnimationActive; }
		}
		#endregion //IsAnimationActiveOnPopupToolOwner

		#region Methods

		#region InitControlStyles
		/// <summary>
		/// Initializes the control styles of this control.
		/// </summary>
		protected void InitControlStyles( )
		{
			// The popup itself never takes focus by tabbing. Focus goes through TakeFocus instead.
			// FixedWidth and FixedHeight are set because the size is driven from outside, by the
			// menu agent and the animation.
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.ContainerControl, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
			this.SetStyle(ControlStyles.ResizeRedraw, true ); // Honor all OnSize invalidation instead of just the window edge
			this.SetStyle(ControlStyles.UserMouse, true);
			this.SetStyle(ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.StandardDoubleClick, true);
			this.SetStyle( ControlStyles.FixedHeight, true );
			this.SetStyle( ControlStyles.FixedWidth, true );
			this.TabStop		=	false;
		}
		#endregion //InitControlStyles

        #region AccessibilityNotifyClientsInternal
        internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID = -1 )
        {
            // Notifying accessibility clients is skipped once disposal has begun, so that no
            // message goes out against a handle that is being torn down.
            if ( this.IsDisposed || this.Disposing )
                return;

            this.AccessibilityNotifyClients( accEvent, childID );
        }
        #endregion // AccessibilityNotifyClientsInternal

		#region TakeFocus
		/// <summary>
		/// Used to transfer focus to the specified popup control
		/// </summary>
		internal bool TakeFocus()
		{
			if ( this.IsDisposed || this.Disposing )
				return false;

			// if we don't have a focus control yet then create one.  The reason being
			// that when we make a popup control visible and call activate on it, sometimes the
			// popup will not actually get focus.  We need to focus another control that
			// the popup shares a form with and then focus the popup so that the
			// form will know it has a new control that is active.
			//
			if ( null == focusControl )
			{
				focusControl = new TextBox( );
				// The helper is placed far off-screen so that it never shows while it holds focus
				// for the popup's form.
				focusControl.Location = new Point( -10000, -10000 );

				this.Controls.Add( focusControl );
			}

			return ToolbarsManagerUtilities.FocusControl( this.focusControl );
		}
		#endregion TakeFocus

		#region AnimationCleanup
		private void AnimationCleanup( )
		{
			if ( this.animationTimer != null )
			{
				this.animationTimer.Enabled = false;
				// Unsubscribing before disposal means a pending tick cannot call back into this
				// control. The frame bitmap is disposed, but the field still keeps its reference.
				this.animationTimer.Tick	-= new EventHandler( this.AnimationTimerTick );
				this.animationTimer.Dispose();
				this.animationTimer			= null;
			}

			if ( this.animationImage != null )
				this.animationImage.Dispose();
		}
		#endregion //AnimationCleanup

		#region AnimationTimerTick
		private void AnimationTimerTick( Object source, System.EventArgs e )
		{
			// A tick that was already queued when the timer was disabled is ignored.
			if ( !this.AnimationTimer.Enabled )
				return;

			this.inAnimationTimerTick = true;

			try
			{
				this.SetRectsForNextAnimation( );
				// The drop-down window is grown to the frame size, and the popup is moved by a
				// negative offset. With a 100x200 popup and a destination of 100x40, it sits at
				// (0,-160), so only its bottom 40 rows show.
				this.MenuAgent.ResizeDropDown( this.animationDestRect.Size );

				this.Location = new Point( this.animationDestRect.Width - this.Size.Width,
										   this.animationDestRect.Height - this.Size.Height );

				// Update forces the paint to happen synchronously while inAnimationTimerTick is
				// true. That is how OnPaint knows this paint is an animation frame.
				this.Invalidate();

				try
				{
					// need to catch ObjectDisposedException in case the form is already
					// closed; for some reason even though we check to see if this control is disposed, sometimes when the 
					// timer elapses and it needs to call back in to this control it still results in an exception
					if ( this.animationStyle == MenuAnimationStyle.Fade)
					{
						try
						{
							// Setting Opacity on the form may demand window permission under
							// partial trust. The permission is asserted only where
							// Utilities.CanAssert allows it, and a SecurityException just skips
							// the fade for that step.
							UIPermission uiPermission = new UIPermission( UIPermissionWindow.AllWindows );
							if ( Utilities.CanAssert )
								uiPermission.Assert( );

							// Adjust the opacity
							//
							Form form = this.FindForm( );
							if ( form != null && !form.Disposing && !form.IsDisposed )
							{
								// we want the last Opacity we set to be 100%
								// if we don't do this when animationStepCurrent > animationStepTotal
								// we could end up calculating a value greater than 100%.
								if ( this.animationStepCurrent >= this.animationStepTotal )
									form.Opacity = 1;
								else
									form.Opacity =  Convert.ToDouble( this.animationStepCurrent ) / Convert.ToDouble( this.animationStepTotal );
							}
						}
						catch ( System.Security.SecurityException )
						{
						}
					}

					Update();	// Force the paint
				}
				catch ( System.ObjectDisposedException )
				{
				}			
			}
			finally
			{
				this.inAnimationTimerTick = false;
			}
		}
		#endregion AnimationTimerTick

		#region EstablishMenuAnimationStyle
		private void EstablishMenuAnimationStyle( )
		{
			MenuAnimationStyle animationStyle = this.ToolbarsManager.MenuAnimationStyle;
			
			switch (animationStyle)
			{
				case MenuAnimationStyle.Random:
					// choose a random animation type which is not any of the random ones
					this.animationStyle = (MenuAnimationStyle)this.ToolbarsManager.GetNextRandomNumber( (int)MenuAnimationStyle.Unfold, (int)MenuAnimationStyle.Fade + 1 );
					break;
				case MenuAnimationStyle.Unfold:
					this.animationStyle = MenuAnimationStyle.Unfold;
					break;
				case MenuAnimationStyle.Slide:
					this.animationStyle = MenuAnimationStyle.Slide;
					break;
				case MenuAnimationStyle.Fade:
					this.animationStyle = MenuAnimationStyle.Fade;
					break;
			}
		}
		#endregion //EstablishMenuAnimationStyle

		#region InitializeMenuAnimationVariables
		private void InitializeMenuAnimationVariables( )
		{
			// Any style without a case here keeps the previous step total and interval.
			switch ( this.animationStyle )
			{
				case MenuAnimationStyle.Fade:
					this.animationStepTotal = 10;
					this.animationTimerInterval = 24; // the fade animation is much more expensive
					break;
				case MenuAnimationStyle.Slide:
				case MenuAnimationStyle.Random:
					// Slide animations do not appear to be smooth in Windows XP. I have reduced the
					// number of animation steps to alleviate the problem. Windows XP looks a lot
					// smoother with the slide animations with slower intervals, so I've changed
					// the animation timer interval to 16.
					//
					if ( this.ToolbarsManager.IsNonOffice2000Style )
					{
						this.animationStepTotal = 12;
						this.animationTimerInterval = 15; 	// timer resolution is 10msecs
					}
					else
					{
						this.animationStepTotal = 10;
						this.animationTimerInterval = 16; 	// timer resolution is 10msecs
					}
					break;
				case MenuAnimationStyle.Unfold:
					// Unfold animations do not appear to be smooth in Windows XP. I have reduced the
					// number of animation steps to alleviate the problem. Windows XP looks a lot
					// smoother with the unfold animations, so I've changed the animation time.
					//
					if ( this.ToolbarsManager.IsNonOffice2000Style )
					{
						this.animationStepTotal = 12;
						this.animationTimerInterval = 15; 	// timer resolution is 10msecs
					}
					else
					{
						this.animationStepTotal = 15;
						this.animationTimerInterval = 15; 	// timer resolution is 10msecs					
					}
					break;
			}
		}
		#endregion //InitializeMenuAnimationVariables

		#region PerformNextAnimationStep
		private void PerformNextAnimationStep( System.Windows.Forms.PaintEventArgs pe )
		{
			switch ( this.animationStyle )
			{
				case MenuAnimationStyle.Slide:
				case MenuAnimationStyle.Random:
					this.PerformNextSlideAnimationStep( pe );
					break;
				case MenuAnimationStyle.Unfold:
					this.PerformNextUnfoldAnimationStep( pe );
					break;
				case MenuAnimationStyle.Fade:
					this.PerformNextFadeAnimationStep( pe );
					break;
			}
		}
		#endregion //PerformNextAnimationStep

		#region PerformNextFadeAnimationStep
		private void PerformNextFadeAnimationStep( System.Windows.Forms.PaintEventArgs pe )
		{
			Form form = this.FindForm();

			if (form == null)
				return;

			Rectangle rect = new Rectangle( new System.Drawing.Point( 0, 0 ), this.Size );
			pe.Graphics.DrawImage ( this.animationImage, rect, rect, GraphicsUnit.Pixel );
		}

		#endregion //PerformNextFadeAnimationStep

		#region PerformNextSlideAnimationStep
		private void PerformNextSlideAnimationStep( System.Windows.Forms.PaintEventArgs pe )
		{
			System.Drawing.Rectangle rect = new Rectangle( new System.Drawing.Point( 0, 0 ), this.Size );
			pe.Graphics.DrawImage( this.animationImage, rect, rect, System.Drawing.GraphicsUnit.Pixel );
		}
		#endregion //PerformNextSlideAnimationStep
		
		#region PerformNextUnfoldAnimationStep
		private void PerformNextUnfoldAnimationStep( System.Windows.Forms.PaintEventArgs pe )
		{
			System.Drawing.Rectangle rect = new Rectangle( new System.Drawing.Point( 0, 0 ), this.Size );
			pe.Graphics.DrawImage( this.animationImage, rect, rect, System.Drawing.GraphicsUnit.Pixel );
		}
		#endregion //PerformNextUnfoldAnimationStep

		#region ResetOwnerAnimationStatus
		private void ResetOwnerAnimationStatus( )
		{
			this.MenuAgent.IsMenuAnimationActive = false;
		}

		#endregion //ResetOwnerAnimationStatus

		#region SetRectsForNextAnimation
		private void SetRectsForNextAnimation( )
		{
			switch ( this.animationStyle )
			{
				case MenuAnimationStyle.Slide:
				case MenuAnimationStyle.Random:
					this.SetRectsForNextSlideAnimation( );
					break;
				case MenuAnimationStyle.Unfold:
					this.SetRectsForNextUnfoldAnimation( );
					break;
				case MenuAnimationStyle.Fade:
					this.SetRectsForNextFadeAnimation( );
					break;
			}
		}
		#endregion //SetRectsForNextAnimation

		#region SetRectsForNextFadeAnimation
		private void SetRectsForNextFadeAnimation( )
		{
			this.animationSourceRect = new Rectangle( new System.Drawing.Point( 0, 0 ), 
				new System.Drawing.Size(this.Size.Width, this.Size.Height) );

			this.animationDestRect = new System.Drawing.Rectangle( new System.Drawing.Point( 0, 0 ), 
				new System.Drawing.Size(this.Size.Width, this.Size.Height) );
		}
		#endregion //SetRectsForNextFadeAnimation

		#region SetRectsForNextSlideAnimation
		private void SetRectsForNextSlideAnimation( )
		{
			// Integer division, so the last frame can fall short by up to animationStepTotal-1
			// rows. For example, a height of 205 over 10 steps gives 20 per step, so the last
			// frame is 200 rows. The final docked paint then shows the full size.
			int StepHeight	= this.Size.Height / this.animationStepTotal;
			this.animationSourceRect = new System.Drawing.Rectangle( new System.Drawing.Point( 0, 0 ), 
				new System.Drawing.Size(this.Size.Width, this.Size.Height) );

			this.animationDestRect = this.animationSourceRect;
			this.animationDestRect.Height = StepHeight * this.animationStepCurrent;

			// The source is offset so that its bottom StepHeight*current rows line up with the
			// destination. The menu appears to slide down from the top edge.
			this.animationSourceRect.Offset( 0, this.Size.Height - StepHeight * this.animationStepCurrent );
		}
		#endregion //SetRectsForNextSlideAnimation

		#region SetRectsForNextUnfoldAnimation
		private void SetRectsForNextUnfoldAnimation( )
		{
			// Height and width grow linearly with the step. The width step uses total+2, so the
			// width reaches only about total/(total+2) of the full width by the last step.
			// Math.Min keeps the width within the control's size.
			int yStep		= this.Size.Height / this.animationStepTotal;

			// Increasing the number of animation steps to smooth out the unfolding of the menu.
			// Unfold animations appear to be more smooth in Windows XP.
			//
			int xStep		= this.Size.Width / ( this.animationStepTotal + 2);
			int height		= yStep * this.animationStepCurrent; 
			int width		= Math.Min( this.Size.Width, xStep * this.animationStepCurrent );

			this.animationSourceRect = new System.Drawing.Rectangle( new System.Drawing.Point( 0, 0 ),
				this.Size );

			this.animationDestRect = this.animationSourceRect;
			this.animationDestRect.Width  = width;
			this.animationDestRect.Height = height;

			this.animationSourceRect.Offset( this.Size.Width - width, this.Size.Height - height );
		}
		#endregion //SetRectsForNextUnfoldAnimation
		#endregion //Methods
				
		#region EventManager

		private ToolbarsEventManager EventManager { get { UltraToolbarsManager manager = this.ToolbarsManager; return null != manager ? manager.EventManager : null; } }

		#endregion EventManager

		#region GesturesEnabledResolved

		/// <summary>
		/// This is false when there is no manager.
		/// </summary>
		internal bool GesturesEnabledResolved { get { return this.ToolbarsManager is UltraToolbarsManager manager ? manager.GesturesEnabledResolved : false; } }

		#endregion GesturesEnabledResolved

		#region IGestureConsumer interface members


		int Infragistics.Win.Touch.IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
		{
			return GestureConsumer.ConvertItemsToScrollUnits(containerElement, orientation, items);
		}

		int Infragistics.Win.Touch.IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
		{
			return GestureConsumer.ConvertPixelsToScrollUnits(containerElement, orientation, pixels);
		}

		GestureInfo Infragistics.Win.Touch.IGestureConsumer.GetGestureInfo(Point clientPos)
		{
			return GestureConsumer.GetGestureInfo(this, clientPos);
		}

		/// <summary>
		/// A disabled control reports gestures as off no matter what the manager's setting is.
		/// </summary>
		bool Infragistics.Win.Touch.IGestureConsumer.GesturesEnabled { get { return this.Enabled ? this.GesturesEnabledResolved : false; } }
		
		bool Infragistics.Win.Touch.IGestureConsumer.SupportsPressAndHold(Point clientPos)
		{
			return GestureConsumer.SupportsPressAndHold(this.ToolbarsManager, clientPos);
		}

		SupportedPanningActions Infragistics.Win.Touch.IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
		{
			return GestureConsumer.GetSupportedPanningActions(containerElement, clientPos);
		}

		bool Infragistics.Win.Touch.IGestureConsumer.PerformDefaultAction(GestureEventArgs eventArgs)
		{
			return GestureConsumer.PerformDefaultAction(eventArgs);
		}

		void Infragistics.Win.Touch.IGestureConsumer.StartGesture(Gesture gesture)
		{
			GestureConsumer.StartGesture(this.ToolbarsManager, gesture);
		}

		bool Infragistics.Win.Touch.IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out System.Collections.Generic.IEnumerable<Infragistics.Shared.ISelectableItem> initialSelection, out Type selectableItemType)
		{
			return GestureConsumer.StartDragSelection(containerElement, modifierKeys, out initialSelection, out selectableItemType);
		}

		void Infragistics.Win.Touch.IGestureConsumer.RaiseEvent(Infragistics.Win.Touch.GestureEventIds eventId, EventArgs eventArgs)
		{
			// call our internal method to raise the event
			this.RaiseGestureEventInternal(eventId, eventArgs);
		}

		#endregion IGestureConsumer interface members
	
		#region OnGestureQueryStatus

		/// <summary>
		/// Raises the GestureQueryStatus event
		/// </summary>
		/// <param name="e">GestureQueryStatus event data</param>
		protected internal override void OnGestureQueryStatus(Infragistics.Win.Touch.GestureQueryStatusEventArgs e)
		{
			// Setting the area to None also clears the manager's GestureInProgress flag through
			// the setter.
			this.CurrentGestureArea = UltraToolbarsDockArea.GestureAreaType.None;

			// Base handling raises the public event, and it runs only when the manager's event
			// manager has that event enabled. The same gating is used for every gesture override
			// below. Each of these calls dereferences EventManager directly.
			if (this.EventManager.IsEnabled(ToolbarEventIds.GestureQueryStatus))
				base.OnGestureQueryStatus(e);
		}

		#endregion OnGestureQueryStatus

		#region OnGestureStarting

		/// <summary>
		/// Raises the GestureStarting event
		/// </summary>
		/// <param name="e">GestureStarting event data</param>
		protected internal override void OnGestureStarting(Infragistics.Win.Touch.GestureStartingEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.GestureStarting))
				base.OnGestureStarting(e);

			// the base control will verify the supportedGestures property. here we just want to 
			// verify weather the manager allows gestures.
			if (!((IGestureConsumer)this).GesturesEnabled)
				return;

			// Touch state is reset for every new gesture. prevTouchPoint is set only when a
			// scrollable menu area is under the touch point, and it stays null otherwise, so
			// DoTouchScroll does nothing.
			this.prevTouchPoint = null;
			this.gestureContext = null;

			this.CurrentGestureArea = UltraToolbarsDockArea.GestureAreaType.None;
			UIElement gestureAreaElement = this.GetGestureContainerUIElement(e.Location, true);

			if (null != gestureAreaElement)
			{
				// Don't want to Pan by default when on a gallery with a scrollbar visible;
				// user should use more precise method for scrolling.
				if (!(gestureAreaElement is PopupGalleryGroupAreaUIElement))
					this.prevTouchPoint = e.Location;
			}
		}

		#endregion OnGestureStarting

		#region OnGestureCompleted

		/// <summary>
		/// Raises the GestureCompleted event
		/// </summary>
		/// <param name="e">GestureCompleted event data</param>
		protected internal override void OnGestureCompleted(Infragistics.Win.Touch.GestureCompletedEventArgs e)
		{
			this.CurrentGestureArea = UltraToolbarsDockArea.GestureAreaType.None;
			this.gestureContext = null;

			if (this.EventManager.IsEnabled(ToolbarEventIds.GestureCompleted))
				base.OnGestureCompleted(e);
		}

		#endregion OnGestureCompleted

		#region OnPanGesture

		/// <summary>
		/// Raises the PanGesture event
		/// </summary>
		/// <param name="e">Pan gesture event data</param>
		protected internal override void OnPanGesture(Infragistics.Win.Touch.PanGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PanGesture))
				base.OnPanGesture(e);

			// if the event handler marked the event handled, we will not
			// perform the gesture.
			if (e.Handled)
				return;

			// the base control will verify the supportedGestures property. here we just want to 
			// verify weather the manager allows gestures.
			if (!((IGestureConsumer)this).GesturesEnabled)
				return;

			this.DoTouchScroll(e);
		}

		/// <summary>
		/// This scrolls the menu item area by whole items. The vertical distance since the last
		/// accepted point is converted into an item count, using the control height divided by the
		/// number of visible items.
		/// </summary>
		private void DoTouchScroll(Infragistics.Win.Touch.PanGestureEventArgs e)
		{
			if (this.prevTouchPoint == null)
				return;

			System.Drawing.Point currentTouchPoint = e.Location;
			System.Drawing.Point prevTouchPoint = (System.Drawing.Point)this.prevTouchPoint;
			int yDiff = prevTouchPoint.Y - currentTouchPoint.Y;
			int yAdjustment = Math.Abs(yDiff);
			int iScrollOffset = 0;

			if (yDiff == 0)
				return;

			UltraToolbarsDockArea.GestureAreaType currentGestureArea = this.CurrentGestureArea;

			if (currentGestureArea == UltraToolbarsDockArea.GestureAreaType.MenuArea)
			{
				var menuallElement = this.GetGestureContainerUIElement(UltraToolbarsDockArea.GestureAreaType.MenuArea) as MenuItemAreaUIElement;

				if (null != menuallElement)
				{
					var menuAgent = this.MenuAgent;
					int iFirstItemIndex = menuAgent.GetFirstItemIndex(menuallElement);
					int iLastItemIndex = menuAgent.GetLastItemIndex(menuallElement);
					// The count is last minus first, which can be one less than the inclusive
					// count. A count of zero or less means no scrolling.
					int iVisibleItemCount = iLastItemIndex - iFirstItemIndex;

					if (iVisibleItemCount > 0)
					{
						// For example, a height of 300 over 10 items gives 30 pixels per item. A
						// 65-pixel upward drag gives yDiff 65 and scrolls 2 items. A 20-pixel drag
						// scrolls nothing, and the previous point is kept, so the motion
						// accumulates.
						int yItemHeight = this.Height / iVisibleItemCount;

						if (yAdjustment >= yItemHeight)
							iScrollOffset = yDiff / yItemHeight;

						if (iScrollOffset != 0)
						{

							int iNewFirstItemIndex = iFirstItemIndex + iScrollOffset;

							// The whole pan is refused if the first index would go below zero or
							// the window would reach the visible item count. The previous point is
							// kept, so a later pan is measured from the same place.
							if (iNewFirstItemIndex < 0 ||
								iNewFirstItemIndex + iVisibleItemCount >= menuAgent.GetVisibleMenuItemCount(menuallElement))
								return;

							menuAgent.SetFirstItemIndex(menuallElement, iNewFirstItemIndex);
							menuallElement.DirtyChildElements(true);

							// update the previous touch point
							this.prevTouchPoint = currentTouchPoint;

							e.Handled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the element at the specified location that can be scrolled by a touch gesture.
		/// </summary>
		internal UIElement GetGestureContainerUIElement(Point location, bool startingGesture)
		{
			UIElement controlUIElement = this.ControlElement;

			if (controlUIElement == null)
				return null;

			// Check for an element at the specified location
			UIElement elementAtPoint = controlUIElement.ElementFromPoint(location);

			if (elementAtPoint != null)
			{
				// First check for an ancestor gallery area element if we are in a GalleryPopupMenuTool.
				// When in a PopupGalleryMenuTool in Outlook mode, this gallery's preview area
				// has a scrollable region.
				UIElement container = elementAtPoint.GetAncestor(typeof(PopupGalleryGroupAreaUIElement));
				if (null != container)
				{
					var popupGalleryGroupAreaUIElement = (PopupGalleryGroupAreaUIElement)container;

					// Is a scrollbar currently visible? If not, there is nothing to scroll.
					if (popupGalleryGroupAreaUIElement.GalleryTool.ShowScrollBarInDropDown())
					{
						// The gesture area and context are recorded only when a gesture is
						// starting. Calls made during the gesture only look up the element.
						if (startingGesture)
						{
							this.CurrentGestureArea = UltraToolbarsDockArea.GestureAreaType.GalleryPreviewArea;
							this.gestureContext = container.GetContext();
						}

						// A gallery preview area with a visible scrollbar takes priority over an
						// enclosing menu area. Without a scrollbar, the search falls back to the
						// menu area.
						return container;
					}
				}

				// Determine if we are in menu area. If so, we can pan.
				container = elementAtPoint.GetAncestor(typeof(MenuItemAreaUIElement));
				if (null != container)
				{
					if (startingGesture)
					{
						this.CurrentGestureArea = UltraToolbarsDockArea.GestureAreaType.MenuArea;
						this.gestureContext = container.GetContext();
					}

					return container;
				}
			}

			return null;
		}

		private UIElement GetGestureContainerUIElement(UltraToolbarsDockArea.GestureAreaType gestureArea)
		{
			UIElement controlUIElement = this.ControlElement;
			if (null == controlUIElement)
				return null;

			UltraToolbarsManager manager = this.ToolbarsManager;
			if (null == manager)
				return null;

			switch (gestureArea)
			{
				case UltraToolbarsDockArea.GestureAreaType.MenuArea:
					// The context saved at gesture start picks the same menu area again, even
					// after child elements are rebuilt.
					return controlUIElement.GetDescendant(typeof(MenuItemAreaUIElement), this.gestureContext);
				case UltraToolbarsDockArea.GestureAreaType.GalleryPreviewArea:

					// If the user is scrolling through a non-focused Gallery's preview, that Gallery's group preview area becomes our guestureElement,
					// not necessarily the one specified in gestureContext.
					return controlUIElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));

				default:
					break;
			}

			return null;
		}

		private Point? prevTouchPoint = null;
		private UltraToolbarsDockArea.GestureAreaType currentGestureArea = UltraToolbarsDockArea.GestureAreaType.None;

		private UltraToolbarsDockArea.GestureAreaType CurrentGestureArea
		{
			get { return this.currentGestureArea; }
			set
			{
				// The manager is notified only when the area changes, so GestureInProgress tracks
				// whether any area is active.
				if (this.currentGestureArea != value)
				{
					this.currentGestureArea = value;

					UltraToolbarsManager tm = this.ToolbarsManager;
					if (null != tm)
						tm.GestureInProgress = this.currentGestureArea != UltraToolbarsDockArea.GestureAreaType.None;
				}
			}
		}

		#endregion OnPanGesture

		#region OnZoomGesture

		/// <summary>
		/// Raises the ZoomGesture event
		/// </summary>
		/// <param name="e">ZoomGesture event data</param>
		protected internal override void OnZoomGesture(Infragistics.Win.Touch.ZoomGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.ZoomGesture))
				base.OnZoomGesture(e);
		}

		#endregion OnZoomGesture

		#region OnRotateGesture

		/// <summary>
		/// Raises the RotateGesture event
		/// </summary>
		/// <param name="e">RotateGesture event data</param>
		protected internal override void OnRotateGesture(Infragistics.Win.Touch.RotateGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.RotateGesture))
				base.OnRotateGesture(e);
		}

		#endregion OnRotateGesture

		#region OnPressAndTapGesture

		/// <summary>
		/// Raises the PressAndTapGesture event
		/// </summary>
		/// <param name="e">PressAndTapGesture event data</param>
		protected internal override void OnPressAndTapGesture(Infragistics.Win.Touch.PressAndTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PressAndTapGesture))
				base.OnPressAndTapGesture(e);
		}

		#endregion OnPressAndTapGesture

		#region OnTwoFingerTapGesture

		/// <summary>
		/// Raises the TwoFingerTapGesture event
		/// </summary>
		/// <param name="e">TwoFingerTapGesture event data</param>
		protected internal override void OnTwoFingerTapGesture(Infragistics.Win.Touch.TwoFingerTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.TwoFingerTapGesture))
				base.OnTwoFingerTapGesture(e);
		}

		#endregion OnTwoFingerTapGesture

		#region OnPressAndHoldGesture

		/// <summary>
		/// Raises the PressAndHoldGesture event
		/// </summary>
		/// <param name="e">PressAndHoldGesture event data</param>
		protected internal override void OnPressAndHoldGesture(Infragistics.Win.Touch.PressAndHoldGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PressAndHoldGesture))
				base.OnPressAndHoldGesture(e);
		}

		#endregion OnPressAndHoldGesture

		#region RaiseGestureEventInternal

		internal void RaiseGestureEventInternal(Infragistics.Win.Touch.GestureEventIds eventId, EventArgs eventArgs)
		{
			// cast the event args to the proper version and raise the event
			switch (eventId)
			{
				case Infragistics.Win.Touch.GestureEventIds.GestureQueryStatus:
					this.OnGestureQueryStatus(eventArgs as Infragistics.Win.Touch.GestureQueryStatusEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.GestureStarting:
					this.OnGestureStarting(eventArgs as Infragistics.Win.Touch.GestureStartingEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.PanGesture:
					this.OnPanGesture(eventArgs as Infragistics.Win.Touch.PanGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.ZoomGesture:
					this.OnZoomGesture(eventArgs as Infragistics.Win.Touch.ZoomGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.RotateGesture:
					this.OnRotateGesture(eventArgs as Infragistics.Win.Touch.RotateGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.PressAndTapGesture:
					this.OnPressAndTapGesture(eventArgs as Infragistics.Win.Touch.PressAndTapGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.TwoFingerTapGesture:
					this.OnTwoFingerTapGesture(eventArgs as Infragistics.Win.Touch.TwoFingerTapGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.PressAndHoldGesture:
					this.OnPressAndHoldGesture(eventArgs as Infragistics.Win.Touch.PressAndHoldGestureEventArgs);
					break;
				case Infragistics.Win.Touch.GestureEventIds.GestureCompleted:
					this.OnGestureCompleted(eventArgs as Infragistics.Win.Touch.GestureCompletedEventArgs);
					break;
			}
		}

		#endregion RaiseGestureEventInternal

		#region PopupControlBaseUIAutomationProviderStub class

		protected class PopupControlBaseUIAutomationProviderStub : UltraControlBase.UltraControlUIAProviderStub
		{
			internal PopupControlBaseUIAutomationProviderStub(PopupControlBase popupControlBase)
				: base(popupControlBase) 
			{
			}

			/// <summary>
			/// Starting from the base hit result, this descends through each provider that can
			/// resolve a point further, and stops at the deepest one that returns a provider.
			/// </summary>
			public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
			{
				IRawElementProviderFragment result = base.ElementProviderFromPoint(clientPoint);
				if (null == result)
					return null;

				IAutomationProviderFromPoint apps = Infragistics.Win.UIAutomation.Utilities.GetStub(result) as IAutomationProviderFromPoint;

				while (null != apps)
				{
					IRawElementProviderFragment temp = apps.AutomationProviderFromPoint(clientPoint);

					// none so quit
					if (null == temp)
						break;

					// remember it as the result to return
					result = temp;

					// Allow traversing into other element that may support IAutomationProviderFromPoint
					apps = Infragistics.Win.UIAutomation.Utilities.GetStub(result) as IAutomationProviderFromPoint;
				}

				return result;
			}

			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Pane;
			}

			private PopupControlBase PopupControl { get { return (UltraControl as PopupControlBase); } }
			private UltraToolbarsManager UltraToolbarsManager { get { return this.PopupControl.ToolbarsManager; } }
		}
		#endregion PopupControlBaseUIAutomationProviderStub class

		#region PopupControlAccessibleObject class

		private class PopupControlAccessibleObject : System.Windows.Forms.Control.ControlAccessibleObject
		{
			private AccessibleObject mainElementAccessibleObject;

			internal PopupControlAccessibleObject( PopupControlBase popupControl )
				: base( popupControl )
			{
				// The role is set on the control in the constructor. The main UI element is
				// wrapped with a menu popup role and used as a fallback for hit testing.
				popupControl.AccessibleRole = AccessibleRole.MenuPopup;				
				UIElementAccessibleObject uiElemAccObject = new UIElementAccessibleObject(popupControl.GetControlUIElement(), AccessibleRole.MenuPopup);
				this.mainElementAccessibleObject = uiElemAccObject.AccessibleObject;
			}

			public override AccessibleObject HitTest( int x, int y )
			{
				AccessibleObject accObject = base.HitTest( x, y );

				// Return the mainUIElement accessible object if the control's hit test is not
				// up to snuff.
				//
				if ( this == accObject || null == accObject )
					accObject = this.mainElementAccessibleObject.HitTest( x, y );

				return accObject;
			}

		}

		#endregion // PopupControlAccessibleObject class
	
	}
	#endregion //PopupControlBase
}
