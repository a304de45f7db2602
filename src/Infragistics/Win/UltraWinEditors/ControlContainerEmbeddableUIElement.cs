using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinEditors
{
	#region ControlContainerEmbeddableUIElement Class
	/// <summary>
	/// UI element for the control container editor.
	/// </summary>
	public class ControlContainerEmbeddableUIElement : EmbeddableUIElementBase
	{
		#region Private Vars
		private ControlContainerEditorEditAreaUIElement editAreaElement;
		private TextUIElement textElement;
		private Rectangle editArea = Rectangle.Empty;
		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ControlContainerEmbeddableUIElement"/>.
		/// </summary>
		public ControlContainerEmbeddableUIElement ( UIElement parentElement,
													   EmbeddableEditorOwnerBase owner, 
													   EmbeddableEditorBase editor,
													   object ownerContext,
													   bool includeEditElements, bool reserveSpaceForEditElements,
													   bool drawOuterBorders, bool isToolTip )
			: base ( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion // Constructor

		#region Base overrides

		#region InitAppearance
		/// <summary>
		/// Called to initialize the appearance of this element. 
		/// </summary>
		/// <param name="appearance">The appearance object to initialize.</param>
		/// <param name="requestedPropFlags">Property flags that specify which properties are requested.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			EmbeddableUIElementBase highestLevelEmbeddableElement = this.HighestLevelEmbeddableElement;
			
			if ( highestLevelEmbeddableElement.IsToolTip )
				EmbeddableEditorBase.ApplyToolTipAppearance( ref appearance, ref requestedPropFlags, this );
			
			bool isHotTracking  = this.IsHotTracking;
			bool isInEditMode   = highestLevelEmbeddableElement.IsInEditMode;

			if ( !isInEditMode )
				this.ControlContainerEditor.ResolveNullTextAppearance( ref appearance, ref requestedPropFlags, 
                    this.Owner, this.OwnerContext, isHotTracking );

			// Hold back these flags from the error and owner appearances when this
			// element is nested and request them again afterwards.
			// 
			AppearancePropFlags flushAppFlags = highestLevelEmbeddableElement != this
				? requestedPropFlags & (AppearancePropFlags)0xC00000000L
				: default( AppearancePropFlags );

			requestedPropFlags &= ~flushAppFlags;

			ValidatorManager.MergeErrorAppearance( this, ref appearance, ref requestedPropFlags );

			bool gotAppearance = this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, 
				EmbeddableEditorArea.Text, isHotTracking );

			// The held-back bits are restored so that the display style and themed appearances
			// below can still fill them.
			requestedPropFlags |= flushAppFlags;



			EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );
			EmbeddableEditorBase.MergeDisplayStyleAppearance( displayStyle, ref appearance, ref requestedPropFlags, this );



			// Merge the appearance from the Editor associated with the EditAreaUIElement.
			// 
			EmbeddableEditorBase.MergeThemedEditAreaAppearance( this, ref appearance, ref requestedPropFlags );



			// If the owner doesn't return an appearance then some of the properties are resolved
			// here, for the text alignment properties, which are not hooked into the appearance
			// business object.
			if ( !gotAppearance )
			{
				EditorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );
			}

			// WindowFrame is the final fallback for the border colour. XOR clears the flag here
			// only because the test above showed it was set.
			if ( 0 != ( requestedPropFlags & AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.WindowFrame;
				requestedPropFlags ^= AppearancePropFlags.BorderColor;
			}
		}
		#endregion // InitAppearance

		#region IsDataFullyVisible

		/// <summary>
		/// Returns true if the data associated with this element is fully visible. Default implementation 
		/// returns true.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				// If there is no text displayed then always return true.
				if ( null == this.TextElement )
					return true;

				return this.TextElement.IsTextFullyVisible;
			}
		}

		#endregion // IsDataFullyVisible

		#region OnMouseDown
		/// <summary>
		/// A common means for elements to receive notification of MouseDown events.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">If true, then the mouse is positioned over an adjustable area.</param>
		/// <param name="captureMouseForElement"></param>
		/// <returns>True if you don't want the mouse event to be processed. False if you want the OnMouseDown mouse event to be passed on.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
            if (this.ControlContainerEditor.EditingControl == null)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			EmbeddableMouseDownEventArgs args = 
				new EmbeddableMouseDownEventArgs( this, false, e, false, false );

            // When there is no owner, the element is treated as enabled and not in design mode.
            bool isDisabled = (this.Owner != null) ? !this.Owner.IsEnabled(this.OwnerContext) : false;
            bool isDesigner = (this.Owner != null) ? this.Owner.DesignMode : false;

            if (isDisabled || isDesigner)
            {
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            }            

			// This flag stays set until OnMouseUp clears it.
			if ( null != this.ControlContainerEditor.EditingControl && this.ControlContainerEditor.CanFocus )
				this.ControlContainerEditor.EnteringEditFromMouseClick = true;
			else
				this.ControlContainerEditor.EnteringEditFromMouseClick = false;

			// Call the element mouse down event so that the client can take over if they want.
			this.RaiseMouseDownEvent( args );

			// Only bother with the rest of the stuff if the action taken on the LMB.
			//
			if ( e.Button == MouseButtons.Left )
			{
				// Get the editor for this element.
				//
				ControlContainerEditor ee = this.ControlContainerEditor;
						
				// Whether the element can enter edit mode depends on the DisplayStyle of the owner
				// and the EnterEditModeOnClick property which is passed back from the owner.
				//		
				if (false == this.IsInEditMode && 
					this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
				{
					ee.EnterEditMode( this );

					// If the owner control cannot take focus after entering edit mode, edit mode
					// is left again, so the editor is never left editing without focus.
					if ( this.IsInEditMode && ! ee.EditingControl.Focused )
					{
						System.Windows.Forms.Control ctl = this.Owner.GetControl( this.OwnerContext );
						if ( null != ctl )
						{
							if ( ! ctl.Focus( ) )
								ee.ExitEditMode( true, true );
						}
					}
				}

				bool isInEditMode = args.EmbeddableElement.IsInEditMode;

				return args.EatMessage;
			}

			return args.EatMessage;
		}
		#endregion // OnMouseDown

		#region OnMouseUp
		/// <summary>
		/// A common means for elements to receive notification of MouseUp events.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <returns>True if you don't want the mouse event to be processed. False if you want the OnMouseUp mouse event to be passed on to the underlying control.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			this.ControlContainerEditor.EnteringEditFromMouseClick = false;

			return base.OnMouseUp( e );
		}
		#endregion // OnMouseUp

		#region PositionChildElements
		// <summary>  		
		// Called when the element's position, rectangle or size changes, to adjust
		// its child elements.
		// </summary>
		protected override void PositionChildElements( )
		{
			// The old children are detached so that reusable elements can be pulled out of
			// origChildElements. Any element that is not re-added is dropped.
			UIElementsCollection origChildElements = this.childElementsCollection;
			this.childElementsCollection = null;
                      
			Rectangle workingRect = this.RectInsideBorders;

			// Get the owner, context, and the control container editor.
			//
			EmbeddableEditorOwnerBase owner			= this.Owner;
			object ownerContext						= this.OwnerContext;
			ControlContainerEditor ced				= this.ControlContainerEditor;
			bool isInEditMode						= this.IsInEditMode;
            ControlContainerEditorHost rendererHost = null != ced ? ced.ControlContainerEditorHost : null;

			// At this point do the work required to position the image.
			//
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
			owner.ResolveAppearance( ownerContext, ref appearance, ref flags );

			ImageUIElement imageElement = null;

			// If there is an image then create an element for it.
			//
			if ( null != appearance.Image )
			{
				ImageList imageList = owner.GetImageList( ownerContext );
				System.Drawing.Image image = appearance.GetImage( imageList );

				// Determine the size of the image by calling out to the owner. Owner could
				// have provied its own size of the image, which could be different from the
				// size of the image itself.
				//
				Size imageSize = Size.Empty;
				// The owner's image size takes priority over the image's own size. When the owner
				// gives no size, image.Size is used, which assumes GetImage returned an image.
				if ( !owner.GetSizeOfImages( ownerContext, out imageSize ) )
					imageSize = image.Size;

				Rectangle imageRect = workingRect;
				imageRect.Width		= imageSize.Width;
				imageRect.Height	= imageSize.Height;

				// centerDown is true when the image is horizontally centred. In that case the
				// vertical cases take the image height out of the working rect instead of the
				// width.
				bool centerDown		= appearance.ImageHAlign == HAlign.Center;
				bool centerAcross	= appearance.ImageVAlign == VAlign.Middle;

				switch ( appearance.ImageHAlign ) 
				{
					default:
					case HAlign.Left:
						workingRect.X += imageSize.Width;
						workingRect.Width -= imageSize.Width;
						break;
					case HAlign.Center:
						// Example: with a working width of 100 and an image width of 16, the image
						// X moves by 50 - 8 = 42.
						imageRect.X += (workingRect.Width) / 2;
						imageRect.X -= imageRect.Width / 2;
						break;
					case HAlign.Right:
						workingRect.Width -= imageSize.Width;
						imageRect.X = workingRect.Right;
						break;
				}

				// Now do the vertical positioning.
				//
				switch ( appearance.ImageVAlign )
				{
					default:
					case VAlign.Top:
						if ( centerDown ) 
						{
							workingRect.Y += imageSize.Height;
							workingRect.Height -= imageSize.Height;
						} 
						else 
						{
						}
						break;
					case VAlign.Middle:
						imageRect.Y += workingRect.Height / 2;
						imageRect.Y -= imageRect.Height / 2;
						break;
					case VAlign.Bottom:
						imageRect.Y = workingRect.Bottom - imageSize.Height;
						if ( centerDown ) 
							workingRect.Height -= imageSize.Height;
						else 
						{
						}
						break;
				}

				imageElement = new ImageUIElement( this, image );
				imageElement.Rect = imageRect;
			}

			// Allocate the rect of the rendering control editor and the edit area.
			//
			this.editArea = this.AdjustRectForRightToLeft( workingRect );
			this.editArea = this.AdjustRectForZooming( workingRect );

			// When not in edit mode, the cell shows either the rendered control or plain text, and
			// never both. The edit-area and text references are cleared first so that only the one
			// built here remains.
			if ( !isInEditMode )
			{
				this.EditAreaElement = null;
				this.TextElement = null;

				if ( this.ControlContainerEditor.ShouldRenderRenderingControl )
				{
					ControlContainerEditorEditAreaUIElement editAreaElement = UIElement.ExtractExistingElement( 
						origChildElements, typeof( ControlContainerEditorEditAreaUIElement ), true ) as ControlContainerEditorEditAreaUIElement;

					// If there was a control container editor element that was created before then
					// initialize it and use it otherwise create a new one.
					//
					if ( null != editAreaElement )
						editAreaElement.Initialize( this );
					else
						editAreaElement = new ControlContainerEditorEditAreaUIElement( this );

					editAreaElement.Rect = workingRect;

					this.ChildElements.Add( editAreaElement );
					this.EditAreaElement = editAreaElement;
				}
				else
				{
					string text = this.ControlContainerEditor.GetElementText( this.HighestLevelEmbeddableElement, true );

					TextUIElement textElement = UIElement.ExtractExistingElement( 
						origChildElements, typeof( TextUIElement ), true ) as TextUIElement;

					// If there was a text element that was created before reuse it by initializing
					// otherwise create a new one.
					//
					if ( null != textElement )
						textElement.Text = text;
					else
						textElement = new TextUIElement( this, text );

					// The text rendered is always tracked, to report to the client
					// whether the entire text is visible or not.
					//
					textElement.TrackCharactersRendered = true;

					// Set the padding of the TextUIElement.
					//
					Size padding;
					if ( owner.GetPadding( ownerContext, out padding ) )
						textElement.Padding = padding;

					// A 2-pixel left inset for the text. The width shrinks by the same amount so
					// the right edge stays where it was.
					textElement.Rect = new System.Drawing.Rectangle( workingRect.Left + 2, 
						workingRect.Top, workingRect.Width - 2, workingRect.Height );

					bool multiline = IsToolTip || this.Owner.IsMultiLine( this.OwnerContext );

					textElement.MultiLine = multiline;

					// Text only wraps when it is also multi-line. Tooltips always do both.
					textElement.WrapText = ( IsToolTip || Owner.WrapText( OwnerContext ) ) && multiline;

					this.ChildElements.Add( textElement );
					this.TextElement = textElement;
				}
			}

			EmbeddableEditorBase editorBeingExited = this.Editor;
			bool isEditorBeingExited = null != editorBeingExited && editorBeingExited.IsExitingEditMode;
			// The host is moved only while editing and not during exit, and only when its bounds
			// have actually changed. This avoids a SetBounds call on every layout pass.
			if ( null != rendererHost && isInEditMode && ! isEditorBeingExited 
				&& this.editArea != rendererHost.Bounds )
			{
				rendererHost.SetBounds( this.editArea.X, this.editArea.Y, this.editArea.Width, this.editArea.Height );
			}

			// Add the image element if created.
			//
			if ( null != imageElement )
				this.ChildElements.Add( imageElement );
		}
		#endregion // PositionChildElements

		#endregion // Base overrides

		#region Private/Internal Properties

		#region ControlContainerEditor

		internal ControlContainerEditor ControlContainerEditor
		{
			get
			{
				return this.Editor as ControlContainerEditor;
			}
		}

		#endregion

		#region EditArea

		internal System.Drawing.Rectangle EditArea
		{
			get
			{
				return this.editArea;				
			}
		}		

		#endregion // EditArea

		#region EditAreaElement

		private ControlContainerEditorEditAreaUIElement EditAreaElement
		{
			get
			{
				return this.editAreaElement;
			}
			set
			{
				this.editAreaElement = value;
			}
		}

		#endregion // EditAreaElement

		#region TextElement

		private TextUIElement TextElement
		{
			get
			{
				return this.textElement;
			}
			set
			{
				this.textElement = value;
			}
		}

		#endregion // TextElement

		#endregion // Private/Internal Properties

    }
	#endregion // ControlContainerEmbeddableUIElement Class

	#region ControlContainerEditorEditAreaUIElement Class
	/// <summary>
	/// Control container editor edit area UI element.
	/// </summary>
	public class ControlContainerEditorEditAreaUIElement : UIElement 
	{
		#region Private Members
		private ControlContainerEmbeddableUIElement	controlContainerEmbeddableUIElement;
		#endregion // Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="ControlContainerEditorEditAreaUIElement"/>.
		/// </summary>
		/// <param name="controlContainerEmbeddableUIElement"></param>
		public ControlContainerEditorEditAreaUIElement( ControlContainerEmbeddableUIElement controlContainerEmbeddableUIElement ) 
			: base( controlContainerEmbeddableUIElement )
		{
			this.Initialize( controlContainerEmbeddableUIElement );
		}
		#endregion // Constructor

		#region Initialize
		/// <summary>
		/// Called to initialize this element. 
		/// </summary>
		/// <param name="controlContainerEmbeddableUIElement">Specifies the ControlContainerEmbeddableUIElement for this object</param>
		public void Initialize( ControlContainerEmbeddableUIElement controlContainerEmbeddableUIElement )
		{
			this.controlContainerEmbeddableUIElement = controlContainerEmbeddableUIElement;
		}
		#endregion // Initialize

		#region Base Class Overrides

		#region DrawForeground
		/// <summary>
		/// Called to draw the main object for this element.
		/// </summary>
		/// <param name="drawParams">UIElement draw params structure.</param>
		/// <remarks>
		/// <p class="body">Call the DrawImage and DrawText methods on the drawParams object passed in to draw an image and text respectively.</p>
		/// </remarks>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			ControlContainerEmbeddableUIElement element = this.controlContainerEmbeddableUIElement;
			
			// Don't bother drawing the image if the element is in edit mode.
			// 
			if ( element.IsInEditMode )
				return;

			ControlContainerEditor editor = this.ControlContainerEditor;
				
			// Get the bounding rect without borders.
			//
			Rectangle rectInsideBorders = drawParams.ElementDrawingRectInsideBorders;

			// Each draw produces a fresh image for the current size. It is disposed right after
			// being drawn.
			System.Drawing.Image rendererImage = editor.GetRendererImage(
				rectInsideBorders.Size, 
				element.Owner, 
				element.OwnerContext, controlContainerEmbeddableUIElement );

			if ( null == rendererImage )
				return;

			// Draw the image
			//
			drawParams.Graphics.DrawImage( rendererImage, drawParams.ElementDrawingRectInsideBorders );

			if ( null != rendererImage )
				rendererImage.Dispose( );
		}
		#endregion // DrawForeground

		#region DrawBackColor
		/// <summary>
		/// Called to draw the background color for the object.
		/// </summary>
		/// <param name="drawParams">UIElement draw params structure.</param>
		// 
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Do nothing because the rendering control host in the ControlContainerEmbeddableUIElement
			// will paint the background.
			//
		}
		#endregion // DrawBackColor		

		#region IsElementDrawn

		// IsElementDrawn property indicates whether this element gets drawn by its parent 
		// UIElement if it has one. If not then this property simply returns true.
		//
		/// <summary>
		/// Determines if this element is drawn by its parent.
		/// </summary>
		public override bool IsElementDrawn
		{
			get
			{
				// The element under the host's current embeddable element is not drawn by its
				// parent, because the live host control covers it.
				if ( this.ControlContainerEditor.RenderingControlHost.controlContainerEmbeddableUIElement == this.controlContainerEmbeddableUIElement )
					return false;

				return base.IsElementDrawn;
			}
		}

		#endregion // IsElementDrawn

        #region OnMouseDown
		/// <summary>
		/// A common means for elements to receive notification of MouseDown events.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">If true, then the mouse is positioned over an adjustable area.</param>
		/// <param name="captureMouseForElement"></param>
		/// <returns>True if you don't want the mouse event to be processed. False if you want the OnMouseDown mouse event to be passed on to the underlying control.</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion // OnMouseDown

		#region OnMouseUp
		/// <summary>
		/// A common means for elements to receive notification of MouseUp events.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <returns>True if you don't want the mouse event to be processed. False if you want the OnMouseUp mouse event to be passed on to the underlying control.</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			return base.OnMouseUp (e);
		}
		#endregion // OnMouseUp

		#region SetRendererValue

		private void SetRendererValue( object ownerValue )
		{
			ControlContainerEmbeddableUIElement ced = this.controlContainerEmbeddableUIElement;
			ced.ControlContainerEditor.RendererValue = ownerValue;
		}

		#endregion // SetRendererValue
		#endregion // Base Class Overrides

		#region Private Properties

		#region ControlContainerEditor

		private ControlContainerEditor ControlContainerEditor
		{
			get
			{
				// The controlContainerEmbeddableUIElement can be null.
				//
				if ( null == this.controlContainerEmbeddableUIElement )
					return null;

				return this.controlContainerEmbeddableUIElement.ControlContainerEditor;
			}
		}

		#endregion // ControlContainerEditor

		#endregion // Private Properties
    }

    #endregion // ControlContainerEditorEditAreaUIElement Class

    #region ControlContainerEditorHost Class
    /// <summary>
    /// The rendering control.
    /// </summary>
    internal class RenderingControlHost : System.Windows.Forms.ContainerControl
	{
		#region Private Vars

		/// <summary>
		/// Referece to the ControlContainerEmbeddableUIElement parent of this control.
		/// </summary>
		internal ControlContainerEmbeddableUIElement controlContainerEmbeddableUIElement;

		/// <summary>
		/// Prevents recursive re-drawing.
		/// </summary>
		private bool isDrawingControl;

		#endregion // Private Vars

		#region Constructor
		/// <summary>
		/// Initealizes a new <see cref="RenderingControlHost"/>.
		/// </summary>
		public RenderingControlHost()
		{
			this.TabStop = false;
		}
		#endregion // Constructor

		#region SetEmbeddableElement
		/// <summary>
		/// Sets the EmbeddableUIElement reference.
		/// </summary>
		/// <param name="controlContainerEmbeddableUIElement">The embeddable UI element instance</param>
		public void SetEmbeddableElement( ControlContainerEmbeddableUIElement controlContainerEmbeddableUIElement )
		{
			this.controlContainerEmbeddableUIElement = controlContainerEmbeddableUIElement;
		}
		#endregion // SetEmbeddableElement

		#region Overrides

		#region OnPaintBackground
		/// <summary>
		/// OnPaintBackground event handler.
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground( System.Windows.Forms.PaintEventArgs pevent )
		{
		}
		#endregion // OnPaintBackground

		#region OnPaint
		/// <summary>
		/// OnPaint event handler.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
		{
			// Prevent recursive re-drawing.
			//
			if ( this.isDrawingControl )
				return;

			if ( null == this.controlContainerEmbeddableUIElement )
				return;

			// Retrieve the renderer control.
			//
			EmbeddableEditorOwnerBase owner = controlContainerEmbeddableUIElement.Owner;
			object ownerContext = controlContainerEmbeddableUIElement.OwnerContext;
			Control rendererControl = owner.GetControl( ownerContext );
			Rectangle rectInsideBorders = controlContainerEmbeddableUIElement.Rect;
			
			bool savedPaintInProgress = this.isDrawingControl;
			this.isDrawingControl = true;

			// If it's a tooltip then only paint the background of the control and not what the
			// usercontrol draws.
			//
			if ( this.controlContainerEmbeddableUIElement.IsToolTip )
			{
				AppearanceData appearance = new AppearanceData( );
				AppearancePropFlags appFlags = AppearancePropFlags.BackColor;
				this.controlContainerEmbeddableUIElement.InitAppearanceInternal( ref appearance, ref appFlags );
				Color backColor = appearance.BackColor;
				e.Graphics.Clear( backColor );

				this.isDrawingControl = savedPaintInProgress;
                return;
			}				

			GraphicsState state = e.Graphics.Save( );

			try
			{
				// The translation shifts drawing so that the element's rect origin lands at the
				// host's client origin.
				e.Graphics.TranslateTransform( -rectInsideBorders.X, -rectInsideBorders.Y );

				PaintEventArgs args = new PaintEventArgs( e.Graphics, rectInsideBorders );

				// Paint the background of the control first.
				//
				this.InvokePaintBackground( rendererControl, args );

				// Do the actual painting of the rendering control.
				//
				this.InvokePaint( rendererControl, args );
			}
			finally
			{
				e.Graphics.Restore( state );			
				this.isDrawingControl = savedPaintInProgress;
			}
		}
		#endregion // OnPaint

		#region OnEnter
		/// <summary>
		/// Called when the this has received focus.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnEnter( System.EventArgs e )
		{
			base.OnEnter( e );
		}
		#endregion // OnEnter

		#region SetBoundsCore
		/// <summary>
		/// SetBoundsCore 
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="specified"></param>
		protected override void SetBoundsCore( int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified )
		{
			// The requested position is ignored, and the host is always placed at -32768, -32768
			// with only the size applied.
			base.SetBoundsCore( -32768, -32768, width, height, specified );
		}
		#endregion // SetBoundsCore

		#endregion // Overrides
	}
	#endregion // ControlContainerEditorHost Class
}
