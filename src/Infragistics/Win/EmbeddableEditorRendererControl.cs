using System;
using System.Drawing;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region EmbeddableEditorRendererControl

	/// <summary>
	/// A class used internally by EmbeddableEditorBase to render itself 'headlessly'
	/// </summary>
	internal class EmbeddableEditorRendererControl : UltraControlBase
	{
		#region MainUIElement

		private class MainUIElement : Infragistics.Win.ControlUIElementBase
		{
			#region Constructor
			/// <summary>
			/// Passes the control as both owner control and component of the element; a null
			/// control is rejected before it is stored.
			/// </summary>
			internal MainUIElement( EmbeddableEditorRendererControl control )
				: base( control, control, false )
			{
				if ( control == null )
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_170"),SR.GetString("LE_ArgumentNullException_170"));

				this.rendererControl	= control;
			}
			#endregion //Constructor

			#region Rect

			public override Rectangle Rect
			{
				get
				{
					return base.Rect;
				}
				set
				{
					// Child elements are only re-verified when the rectangle actually changes, so
					// repeated layout passes with the same size do no work.
					if ( this.rectValue != value )
					{
						base.Rect = value;

						this.VerifyChildElements( true );
					}
				}
			}
			#endregion //Rect

			#region Private properties/methods

			#region RendererControl
			private EmbeddableEditorRendererControl RendererControl
			{
				get
				{
					return this.rendererControl;
				}
			}
			#endregion //RendererControl

			#region PositionChildElements
			protected override void PositionChildElements()
			{
				// Nothing is drawn until Initialize has supplied both an editor and an owner;
				// until then the element keeps no children.
				if ( null == this.RendererControl ||
					null == this.RendererControl.Editor )
					return;

				if ( null == this.RendererControl.Owner )
					return;

				EmbeddableEditorBase editor				= this.RendererControl.Editor;
				EmbeddableEditorOwnerBase owner			= this.RendererControl.Owner;
				object ownerContext						= this.RendererControl.OwnerContext;

				// never 'setup' the element. We only want initialize the 
				// appearances for the current state.
				this.embeddableElement = editor.GetEmbeddableElement(this
					, owner, ownerContext
					, false // Do Not setup the element.
					, false // Do Not setup the element inplace; create a new one.
					, false // Do Not update the alpha blended elements.
					, true // Force update the appearance for this element.
					, this.embeddableElement );

				// Clearing before the add keeps at most one child, even when the editor hands back
				// the same element instance.
				this.ChildElements.Clear();

				if ( this.embeddableElement != null )
				{
					// The embedded element fills the area inside this element's borders.
					this.embeddableElement.Rect = this.RectInsideBorders;
					this.ChildElements.Add( this.embeddableElement );
				}
			}
			#endregion //PositionChildElements

			#region OnPreMouseDown
			/// <summary>
			/// Called when the left mouse button is depressed (to set focus) - Called before UltraControlBase processes this action
			/// </summary>
			/// <param name="msgInfo">A <see cref="MouseMessageInfo"/> instance that conatains the mouse event info</param>
			/// <returns><b>False</b> to continue with the default processing. <b>True</b> to terminate default processing.</returns>
			protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
			{
				// just ignore the mouse down to allow the control to retain the focus
				return true;
			}
			#endregion //OnPreMouseDown

			#region RightToLeft

			/// <summary>
			/// The renderer has no meaningful parent to inherit from, so the value comes straight
			/// from the hosting control.
			/// </summary>
			public override RightToLeft RightToLeft
			{
				// RightToLeft settings will be resolved by the owner.
				// The control will not know about their own parent. 
				// So just use the RightToLeft from the control.
				//
				get { return this.Control.RightToLeft; }
			}
			#endregion //RightToLeft

			#endregion //Private properties/methods

			#region Member vars

			private EmbeddableEditorRendererControl rendererControl;
			private EmbeddableUIElementBase embeddableElement;

			#endregion //Member vars
		}
		#endregion //MainUIElement

		#region Constructor
		internal EmbeddableEditorRendererControl()
		{
			// Verify the controls behavior
			//
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.UserMouse, true );
			this.SetStyle( ControlStyles.StandardClick, false );
            
			// Applies the changed styles to the existing window handle.
			this.UpdateStyles();

			// Sizes the main element to the client area right away so it is valid before the first
			// resize.
			this.ControlUIElement.Rect = this.ClientRectangle;
		}
		#endregion //Constructor

		#region Methods

		#region Initialize
		/// <summary>
		/// Editor and owner are required; ownerContext may be null and is handed back to the owner
		/// unchanged.
		/// </summary>
		internal void Initialize( EmbeddableEditorBase editor, 
			EmbeddableEditorOwnerBase owner, 
			object ownerContext )
		{
			if ( null == editor )
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_168"),SR.GetString("LE_ArgumentNullException_168"));
		
			if ( null == owner )
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_67"),SR.GetString("LE_ArgumentNullException_169"));

			this.editor			= editor;
			this.owner			= owner;
			this.ownerContext	= ownerContext;

			// The owner's font must be applied before the child elements are rebuilt so the editor
			// measures with it.
			this.ApplyOwnerFont();

			// Set the ZoomFactor of the control, otherwise for some editors
			// like the DateTimeEditorPart, they cannot tell that they
			// are being rendered in a zoomed situation. 
			//
			UltraControlBase ultraControlBase = this.owner == null ? null : this.owner.GetControl(this.ownerContext) as UltraControlBase;
			// If the owner's control is not an UltraControlBase, or none is returned, the renderer
			// draws unzoomed at 1.0.
			float zoomFactor = ultraControlBase == null ? 1.0f : ultraControlBase.ZoomFactor;
			
			this.ZoomFactor = zoomFactor;

			// force dirty the child elements so they get recreated
			//
			this.ControlUIElement.DirtyChildElements();
		}
		#endregion //Initialize

		#region ApplyOwnerFont
		
		/// <summary>
		/// Copies the owner control's font as a private clone so the renderer never shares, or
		/// disposes, the owner's Font instance.
		/// </summary>
		private void ApplyOwnerFont()
		{
			Control ownerControl = this.Owner == null ? null : this.Owner.GetControl(this.OwnerContext);

			if (ownerControl != null)
			{
				Font ownerFont = ownerControl.Font;
				Font newFont = ownerFont == null ? null : (Font)ownerFont.Clone();
				this.Font = newFont;

				// If the Font setter did not keep the clone, the clone is unused and is disposed
				// at once; otherwise the earlier clone is released and the new one is held until
				// next time or Dispose.
				if (this.Font != newFont)
				{
					newFont.Dispose();
				}
				else
				{
					//	Dispose the old Font we cloned so they don't just
					//	pile up as the control is used on a form.
					//
					if (this.fontToDispose != null)
						this.fontToDispose.Dispose();

					this.fontToDispose = newFont;
				}
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			// Any font change, including one made from outside, is overridden by a fresh copy of
			// the owner's font before listeners are notified.
			this.ApplyOwnerFont();
			base.OnFontChanged(e);
		}

		#endregion //ApplyOwnerFont

		#endregion //Methods

		#region Properties

		#region Private Properties

		#region Editor
		internal EmbeddableEditorBase Editor
		{
			get
			{
				return this.editor;
			}
		}
		#endregion //Editor

		#region Owner
		internal EmbeddableEditorOwnerBase Owner
		{
			get
			{
				return this.owner;
			}
		}
		#endregion //Owner

		#region OwnerContext
		internal object OwnerContext
		{
			get
			{
				return this.ownerContext;
			}
		}
		#endregion //OwnerContext

		#region Internal Properties

		// We need to return our own UIElement.
		//
		protected override Infragistics.Win.ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created lazily so the base class always gets this control's own MainUIElement,
				// even when it asks during base construction.
				if ( null == this.controlElement )
					this.controlElement = new MainUIElement( this );

				return this.controlElement;
			}
		}
		#endregion //ControlUIElement

		#endregion //Private Properties

		#endregion //Properties	
		
		#region Overrides

		#region OnResize
		/// <summary>
		/// Children are dirtied before the base call and the rect is set after it, so the element
		/// is rebuilt at the new client size rather than repainted at the old one.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			// remove the ui elements so we force recreate so we get a complete
			// repaint. Otherwise the embeddable element will just try to repaint
			// the new size.
			this.ControlUIElement.DirtyChildElements();

			base.OnResize( e );

			// set the rect to make sure it is up-to-date after the base call
			//
			this.ControlUIElement.Rect = this.ClientRectangle;
		}
		#endregion //OnResize

		#region OnSizeChanged
		// Even if we're not resizing the control, we need to handle this event
		// for some of our embedded editors to work correctly (i.e. the MaskedTextBoxTool).
		//
		protected override void OnSizeChanged(EventArgs e)
		{
			// remove the ui elements so we force recreate so we get a complete
			// repaint. Otherwise the embeddable element will just try to repaint
			// the new size.
			this.ControlUIElement.DirtyChildElements();

			base.OnSizeChanged(e);
			
			// set the rect to make sure it is up-to-date after the base call
			//
			this.ControlUIElement.Rect = this.ClientRectangle;
		}
		#endregion //OnSizeChanged

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			
			// The held clone is released after the base dispose, once the control no longer uses
			// it.
			base.Dispose(disposing);

			//	Dispose the clone of the control's Font we made in case
			//	we didn't before.
			//
			if (this.fontToDispose != null)
			{
				this.fontToDispose.Dispose();
				this.fontToDispose = null;
			}
		}

		#endregion //Dispose
		#endregion //Overrides

		#region Member Variables

		private EmbeddableEditorBase					editor;
		private EmbeddableEditorOwnerBase				owner;
		private object									ownerContext;
		private Infragistics.Win.ControlUIElementBase	controlElement;

		//	Holds a font we cloned in ApplyOwnerFont and need to
		//	dispose when we dispose or the next time we close a font.
		//
		private Font									fontToDispose;

		#endregion // Member Variables
	}

	#endregion //EmbeddableEditorRendererControl

	#region EmbeddableEditorRendererControlEx

	/// <summary>
	/// A class that can be used to avoid throwing focus context changed
	/// errors when an MDI window is closed.
	/// </summary>
	internal class EmbeddableEditorRendererControlEx : EmbeddableEditorRendererControl
	{
		/// <summary>
		/// Same renderer, but its window handle ignores focus messages.
		/// </summary>
		internal EmbeddableEditorRendererControlEx()
		{
		}

		// WM_SETFOCUS causes an unwanted strain on the system resourcs / CPU, since the control
		// that is called to process this message refuses focus.  Instead, we'll just ignore
		// this message altogether.
		//
		protected override void WndProc(ref Message m)
		{
			const int WM_SETFOCUS = 0x0007; 


			// Only WM_SETFOCUS is intercepted; every other message takes the normal path.
			switch (m.Msg)
			{
				case WM_SETFOCUS:
					// The message is answered here and never reaches the base procedure, so no
					// focus handling runs at all.
					m.Result = (System.IntPtr)(-1);
					break;

				default:
					base.WndProc(ref m);
					break;

			} 
		}
	}

	#endregion //EmbeddableEditorRendererControlEx
}
