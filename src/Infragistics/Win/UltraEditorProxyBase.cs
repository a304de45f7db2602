using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using Infragistics.Shared;
using WinKeys = System.Windows.Forms.Keys;

namespace Infragistics.Win
{
	/// <summary>
	/// Abstract base class for a proxy control for an <see cref="EmbeddableEditorBase"/>
	/// </summary>
	/// <remarks>
	/// <para class="body"><see cref="UltraEditorProxyBase"/> is an abstract base class that supports the 
	/// embedding of an <see cref="EmbeddableEditorBase"/> into a <see cref="UIElement"/>.</para>	
	/// </remarks>
	public abstract class UltraEditorProxyBase : UltraControlBase
	{
		#region Private Vars

		/// <summary>
		/// Created lazily by ControlUIElement and kept for the life of the control.
		/// </summary>
		private UltraEditorProxyUIElement				mainElement = null;

		// When set, Focused reports only the base control's focus state instead of
		// also considering the editor's text box.
		// 
		private bool useBaseFocused;

		/// <summary>
		/// True only while OnLeave runs. It blocks re-entrant OnLeave and makes OnGotFocus return
		/// early when focus bounces back during the edit-mode exit.
		/// </summary>
		private bool isInOnLeave;

		/// <summary>
		/// Set by OnLeave when the editor refused to leave edit mode. OnValidating then cancels
		/// validation, which keeps focus in the control.
		/// </summary>
		private bool didExitEditModeFailOnLeave;
		/// <summary>
		/// Set by OnEnter when entering edit mode failed. The next OnGotFocus clears it instead of
		/// retrying.
		/// </summary>
		private bool didEnterEditModeFailOnEnter;
		#endregion // Private Vars
		
		#region Constants
		
		/// <summary>
		/// Total size in pixels including borders: 120 by 20.
		/// </summary>
		private const int DefaultControlWidth = 120;
		private const int DefaultControlHeight = 20;
		
		#endregion // Constants
		
		#region Constructor

		/// <summary>
		/// Creates an instance of <see cref="UltraEditorProxyBase"/> 
		/// </summary>
		public UltraEditorProxyBase()
		{
			// Added SupportsTransparentBackColor because Back color doesn't seem to work otherwise.
			// 
			this.SetStyle( System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true );
		}

		#endregion // Constructor

		#region IsDesignMode

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		#endregion IsDesignMode

		#region IsFocused

		internal bool IsFocused
		{
			get { return base.Focused; }
		}

		#endregion IsFocused

		#region BaseOwner (Abstract)

		/// <summary>
		/// Designer routing property. A <see cref="EmbeddableEditorOwnerBase"/> which can be used to access members of the owner when using the designer.
		/// </summary>
		/// <remarks>
		/// <para class="body">Provided for use by the designer. <b>Never</b> use; use Owner instead.</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract EmbeddableEditorOwnerBase BaseOwner { get; }

		#endregion //BaseOwner

		#region Editor (Abstract)

		/// <summary>
		/// The editor embedded in the control.
		/// </summary>
		public abstract EmbeddableEditorBase Editor { get; }

		#endregion //Editor

		#region MainElement

		internal ControlUIElementBase MainElement
		{
			get { return this.ControlUIElement; }
		}

		#endregion //MainElement

		#region Owner (Abstract)

		/// <summary>
		/// The owner of the embedded editor.
		/// </summary>
		protected internal abstract UltraEditorProxyOwnerBase Owner { get; }

		#endregion //Owner

		#region OwnerContext (Abstract)

		/// <summary>
		/// The context passed to the owner of the embedded editor.
		/// </summary>
		protected internal abstract object OwnerContext { get; }

		#endregion //OwnerContext

		#region ControlUIElement
		
		// We need a ui element to draw the embeddable editor and supply
		// the parent element to it.
		//
		/// <summary>
		/// Returns the primary UIElement of the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// This is a nice spot to intialize the element.
				//
				if ( null == this.mainElement )
					this.mainElement = new UltraEditorProxyUIElement( this );

				return this.mainElement;
			}
		}

		#endregion //ControlUIElement

		#region DefaultSize
		
		/// <summary>
		/// Returns the default size of the control
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				// The default width is treated strictly as the width of the control including the borders.
				return new Size( DefaultControlWidth, DefaultControlHeight );
			}
		}

		#endregion //DefaultSize

		#region Focus

		/// <summary>
		/// Attempts to give the input focus to the control. 
		/// </summary>
		/// <returns>True if successful</returns>
		/// <remarks>
		/// <para class="body">This method will handle focusing the proper internal elements so that the
		/// editor within the proxy will receive input focus. This is necessary because if the proxy were
		/// to receive focus directly its handling of the <see cref="Control.OnGotFocus"/> method would
		/// immediately cancel editmode which would not show the text or allow input.</para>
		/// </remarks>
		public bool Focus()
		{
			// useBaseFocused is forced on during base.Focus so that Focused reflects only the
			// control itself. It is restored in finally, even if Focus throws.
			bool temp = this.useBaseFocused;
			this.useBaseFocused = true;
			bool ret;
			try
			{
				ret = base.Focus( );				
			}
			finally
			{
				this.useBaseFocused = temp;
			}

			return ret;
		}

		/// <summary>
		/// Gets a value indicating if the control has received focus.
		/// </summary>
        public override bool Focused
		{
			get
			{
				// While this is true, the editor's text box is ignored, so focus on the text box
				// does not count as focus on the control.
				if ( this.useBaseFocused )
					return base.Focused;
				
				if ( base.Focused )
					return true;

				// The control is also considered focused when the editor's text box has the focus.
				// 
				if ( null != this.Editor && this.Editor is EditorWithText
					&& null != ((EditorWithText)this.Editor).TextBox
					&& ((EditorWithText)this.Editor).TextBox.Focused )
					return true;

				return false;
			}
		}

		#endregion //Focus

		#region FocusInternal

		/// <summary>
		/// Attempts to give the input focus to the control. 
		/// </summary>
		/// <returns>True if successful</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected internal override bool FocusInternal()
		{
			return this.Focus();
		}

		#endregion //FocusInternal

		#region IsInputChar
		/// <summary>
		/// Overridden. Called to determine if a given character can be treated as an input character for editing
		/// </summary>
		/// <param name="charCode">The character to process</param>
		/// <returns>
		/// True indicates that the character is a valid editing character.
		/// False indicates that the Alt key is pressed.
		/// </returns>
		protected override bool IsInputChar(char charCode)
		{
			// Characters typed while the Alt key is held down are not treated as input characters.
			//
            if ((UltraControlBase.ModifierKeys & WinKeys.Alt) == WinKeys.Alt)
				return false;
			else
				return true;
		}

		#endregion //IsInputChar

		#region Methods
		
		#region protected

		#region OnEnabledChanged

		/// <summary>
		/// Overridden. Raises the EnabledChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged( e );

			// Editor elements are dirtied so they redraw in the new enabled or disabled
			// appearance.
			if (null != this.ControlUIElement)
				this.ControlUIElement.DirtyChildElements();
		}

		#endregion OnEnabledChanged
        
        #region OnEnter

		/// <summary>
		/// Invoked when the control is entered
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnEnter( EventArgs e )
		{
			base.OnEnter( e );
			
			if ( null != this.ControlUIElement )
			{
				// The embeddable element must exist before edit mode is entered, so the child
				// elements are verified first.
				this.ControlUIElement.VerifyChildElements( true );

				// The failure flag is reset when no entry is attempted. When the editor is already
				// in edit mode, or no element was found, it keeps its earlier value.
				if ( null != this.Editor && !this.Editor.IsInEditMode && !this.Editor.IsEnteringEditMode )
				{
					EmbeddableUIElementBase element = (EmbeddableUIElementBase)this.ControlUIElement.GetDescendant( typeof( EmbeddableUIElementBase ) );

					if ( null != element )
						this.didEnterEditModeFailOnEnter = !this.Editor.EnterEditMode( element );
				}
				else this.didEnterEditModeFailOnEnter = false;
			}
		}

		#endregion //OnEnter

		#region OnGotFocus

		/// <summary>
		/// Overridden. Raises the GotFocus event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnGotFocus(EventArgs e)
		{					
			// Don't enter into edit mode if this happens to be recursive call to the OnGotFocus.
			//
			if ( this.isInOnLeave )
				return;

			// OnGotFocus can be called re-entrantly while the editor is entering or exiting edit mode
			// (e.g. when the editor focuses its text box), so don't do anything in that case.
			if ( null == this.Editor || this.Editor.IsEnteringEditMode || this.Editor.IsExitingEditMode )
				return;

			// Edit mode already failed in OnEnter, so OnGotFocus does not try again and clears the
			// flag instead.
			if ( this.didEnterEditModeFailOnEnter )
			{
				this.didEnterEditModeFailOnEnter = false;
			}
			else
			{
				if ( !this.Editor.IsInEditMode )
				{
					if ( this.ControlUIElement != null)
					{
						this.ControlUIElement.VerifyChildElements( true );
						
						// Attempt to enter edit mode.
						//
						EmbeddableUIElementBase element = (EmbeddableUIElementBase)this.ControlUIElement.GetDescendant( typeof( EmbeddableUIElementBase ) );

						// If we couldn't get into edit mode, then leave.
						//
						if ( null != element && !this.Editor.EnterEditMode(element) )
							return;

						// If the editor could take focus but did not get it, the editor is focused
						// so that it is not left in edit mode without focus.
						if ( this.Editor.CanFocus && !this.Editor.Focused )
							this.Editor.Focus( );
					}
				}
				else if ( this.Editor.CanFocus && ! this.Editor.Focused )
				{
					this.Editor.Focus( );
				}

				// The editor focus is re-applied after the current message completes, because the
				// text box can only take focus once the focus change in progress has settled.
				if ( this.Editor is EditorWithText && this.IsFocused && ! this.useBaseFocused )
					this.BeginInvoke( new System.Windows.Forms.MethodInvoker( DelayedInvokeEditorFocus ) );
			}

			// Not reached on the early returns above, so the GotFocus event is not raised in those
			// cases.
			base.OnGotFocus( e );
		}

		#endregion //OnGotFocus

		#region OnKeyDown

		/// <summary>
		/// Overridden. Raises the KeyDown event.
		/// </summary>
		/// <param name="e">An KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown( e );

			if ( e.Handled ) 
			return;

			// Only keys the editor accepts as input are forwarded to the owner. This assumes Owner
			// is not null whenever Editor is set.
			if ( null != this.Editor && this.Editor.IsInputKey( e.KeyData ) )
				this.Owner.RaiseKeyDown( e );
		}

		#endregion //OnKeyDown

		#region OnKeyPress

		/// <summary>
		/// Overridden. Raises the KeyPress event.
		/// </summary>
		/// <param name="e">KeyPressEventArgs</param>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress( e );
			
			if ( e.Handled ) 
				return;	

			// Unlike KeyDown and KeyUp, every unhandled key press is forwarded without asking the
			// editor.
			this.Owner.RaiseKeyPress( e );
		}

		#endregion //OnKeyPress

		#region OnKeyUp

		/// <summary>
		/// Overridden. Raises the KeyUp event.
		/// </summary>
		/// <param name="e">>A KeyEventArgs that contains the event data.</param>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp( e );

			if ( e.Handled ) 
			return;					

			if ( null != this.Editor && this.Editor.IsInputKey( e.KeyData ) )
				this.Owner.RaiseKeyUp( e );
		}

		#endregion //OnKeyUp

		#region OnLeave

		/// <summary>
		/// Overridden. Raises the Leave event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLeave(EventArgs e)
		{
			// Prevent recursive processing of the leave.
			// 
			if ( this.isInOnLeave )
				return;

			try
			{
				this.isInOnLeave = true;

				// Check if the editor supports going out of edit mode
				if (null != this.Editor && this.Editor.IsInEditMode && !this.Owner.IsEditorAlwaysInEditMode(this.Editor) )
				{
					// Exit edit mode without cancelling, so the edited value is kept.
					this.didExitEditModeFailOnLeave = !this.Editor.ExitEditMode( false, true );

					// When the exit fails, base.OnLeave is skipped, so the Leave event is not
					// raised, and OnValidating later cancels.
					if ( this.didExitEditModeFailOnLeave )
						return;
				}
				else
					this.didExitEditModeFailOnLeave = false;

				
				if (this.ControlUIElement != null)
					this.ControlUIElement.DirtyChildElements(true);

				base.OnLeave(e);
			}
			finally
			{
				// Always cleared, including on the early return after a failed exit.
				this.isInOnLeave = false;
			}
		}

		#endregion // OnLeave

		#region OnValidating

		/// <summary>
		/// Overridden. Raises the Validating event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnValidating(CancelEventArgs e)
		{
			// In OnLeave we are allowing exit from edit mode to be canceled. So here we need
			// to cancel Validating to prevent input focus from leaving.
			// 
			if ( this.didExitEditModeFailOnLeave )
			{
				// Cancelling keeps focus in the control. base.OnValidating is not called, so the
				// Validating event is not raised.
				e.Cancel = true;
				return;
			}

			base.OnValidating( e );

			if ( e.Cancel )
				return;

			// Make sure that we're out of edit mode when the focus leaves the control
			//
			if (null != this.Editor && this.Editor.IsInEditMode )
				e.Cancel = !this.Editor.ExitEditMode( false, true );
		}

		#endregion //OnValidating

		#endregion //protected

		#endregion //Methods

		#region DelayedInvokeEditorFocus

		private void DelayedInvokeEditorFocus( )
		{
			// This runs later through BeginInvoke, so the control may already be disposed or no
			// longer focused.
			if ( this.IsDisposed || this.Disposing || null == this.Editor )
				return;

			if ( ! this.ContainsFocus )
				return;

			if ( ! this.Editor.IsInEditMode )
			{
				EmbeddableUIElementBase element = (EmbeddableUIElementBase)this.ControlUIElement.GetDescendant( typeof( EmbeddableUIElementBase ) );
				if ( null != element )
					this.Editor.EnterEditMode( element );
			}
			else
			{
				if ( this.Editor.CanFocus && ! this.Editor.Focused )
					this.Editor.Focus( );
			}
		}

		#endregion // DelayedInvokeEditorFocus
	}

	#region UltraEditorProxyUIElement class

	/// <summary>
	/// Class that is responsible for drawing the proxy control.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class is used as the primary UIElement of an <see cref="UltraEditorProxyBase"/> 
	/// and hosts the embeddable element of its editor.</para>
	/// </remarks>
	public class UltraEditorProxyUIElement : ControlUIElementBase
	{
		/// <summary>
		/// The last editing element that was created.
		/// </summary>
		protected EmbeddableUIElementBase lastElement = null;

		/// <summary>
		/// Returns the <see cref="UltraEditorProxyBase"/>
		/// </summary>
		private UltraEditorProxyBase EditorProxy
		{
			get { return (UltraEditorProxyBase)this.Control; }
		}

		/// <summary>
		/// Initilizes a new instance of <see cref="UltraEditorProxyUIElement"/>.
		/// </summary>
		public UltraEditorProxyUIElement( UltraEditorProxyBase editorProxy ) : base( editorProxy, editorProxy )
		{
		}

		/// <summary>
		/// Invoked when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// The owner can suppress redrawing on hover, for example to avoid repainting when
			// appearances do not change.
			if ( ! this.EditorProxy.Owner.SuppressEnterLeaveInvalidation( this.EditorProxy.OwnerContext ) )
				this.DirtyChildElements( );
		}

		/// <summary>
		/// Invoked when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// Need to dirty child elements to update elements (appearances).
			//
			base.OnMouseLeave();

			if ( ! this.EditorProxy.Owner.SuppressEnterLeaveInvalidation( this.EditorProxy.OwnerContext ) )
				this.DirtyChildElements( );
		}

		/// <summary>
		/// Virtual method that can be overridden to return whether EditElements are
		/// to be included in the ChildElements collection and whether, even if they are
		/// NOT in the childelements, Space is to be reserved for them in the per-column
		/// case.
		/// </summary>
		/// <param name="includeEditElements"></param>
		/// <param name="reserveSpaceForEditElements"></param>
        protected virtual void QueryEditElements(out bool includeEditElements, out bool reserveSpaceForEditElements)
		{
			// By default edit elements are included and space is reserved for them.
			includeEditElements = reserveSpaceForEditElements = true;
		}

		/// <summary>
		/// Positions the child elements of this UIElement.
		/// </summary>
        protected override void PositionChildElements()
		{
			// exit out if the editor proxy doesn't have an editor which 
			// may occur during initialization
			if ( null == this.EditorProxy || this.EditorProxy.Editor == null )
				return;

			// preserve the old childelements so that they can be used in the positioning
			UIElementsCollection oldChildElements = this.childElementsCollection;			

			// clear out all the old elements
			if ( childElementsCollection != null )
				childElementsCollection.Clear();

			bool includeEditElements, reserveSpace;

			this.QueryEditElements(out includeEditElements, out reserveSpace);

			// The previous element is passed in so the editor can reuse it. It is stored for the
			// next layout pass.
			EmbeddableUIElementBase embeddableElement = this.EditorProxy.Editor.GetEmbeddableElement( this, this.EditorProxy.Owner, this.EditorProxy.OwnerContext, includeEditElements, reserveSpace, false, lastElement);

			// The element returned here is used without a null check, so GetEmbeddableElement must
			// never return null.
			this.lastElement = embeddableElement;

			// set the rect
			embeddableElement.Rect = this.RectInsideBorders;

			// add the element and return
			this.ChildElements.Add( embeddableElement );

			// Derived classes receive the previous child collection to position additional
			// elements.
			this.PositionChildElementsHelper( oldChildElements );
		}

		/// <summary>
		/// Position child elements helper.
		/// </summary>
		/// <param name="oldChildElements"></param>
		protected virtual void PositionChildElementsHelper( UIElementsCollection oldChildElements )
		{
		}
	}

	#endregion // UltraEditorProxyUIElement class
}
