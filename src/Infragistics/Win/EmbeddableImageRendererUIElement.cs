namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.IO;

	using Infragistics.Shared;

	public class EmbeddableImageRendererUIElement : EmbeddableUIElementBase
	{
		private object      lastOwnerVal    = null;
		/// <summary>
		/// The stream is kept with the image and closed with it when this element owns both.
		/// </summary>
		private Stream		imageStream	= null;				// cache the stream to keep 
		// the image alive and to be able to dispose of it
		private bool		disposeCachedImage = false;			// for dipost we need to know if the cached image was created by this class
		private System.Drawing.Image		cachedImage = null;				// cache the image for painting

		/// <summary>
		/// Initializes a new <see cref="EmbeddableImageRendererUIElement"/>.
		/// </summary>
		/// <param name="parentElement">The parent of <see cref="EmbeddableImageRendererUIElement"/></param>
		/// <param name="owner">The owner (<see cref="EmbeddableEditorOwnerBase"/>, e.g. Grid, DataSource)</param>
		/// <param name="editor">The editor (<see cref="EmbeddableImageRenderer"/>) to associate with this element.</param>
		/// <param name="ownerContext">The context in which this element is being created.</param>
		/// <param name="includeEditElements">Whether the element should add any child text elements to itself.
		/// If false, the caller must set the Text property appropriately since this element will not provide
		/// the text otherwise.</param>
		/// <param name="reserveSpaceForEditElements">Whether to position this element with the intent to
		/// reserve space for child text elements or other child elements.  If false the text elements won't
		/// fit within this elements rectangle.</param>
		/// <param name="drawOuterBorders">Whether the element should draw any borders.  If false, the element
		/// will not draw any borders and will not reserve space for them in the layout.</param>
		/// <param name="isToolTip">Whether this element is being used as a tooltip.  This helps determine
		/// the border style of the element.</param>
		public EmbeddableImageRendererUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) {}

		internal void InitParent(UIElement parent)
		{
			// Re-parents the element without recreating it, so the cached image survives.
			this.parentElement = parent;
		}

		internal EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				return (EmbeddableImageRenderer)this.Editor;
			}
		}

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object context = this.OwnerContext;
				// Without an owner the element draws as Standard.
				if ( owner != null )
					return owner.GetDisplayStyle( context );
				return EmbeddableElementDisplayStyle.Standard;
			}
		}

		internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				if (editor == null)
					return false;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Only Office2000 and OfficeXP styles track active state; all others return false.
				if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 ||
					displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
				{
					bool drawAsActive = false;

					DefaultableBoolean drawAsActiveStatic = this.Owner.DrawAsActive( this.OwnerContext );

					// An explicit owner setting wins over hot tracking.
					if ( drawAsActiveStatic == DefaultableBoolean.True )
						drawAsActive = true;
					else if ( drawAsActiveStatic == DefaultableBoolean.False )
						drawAsActive = false;
					else
					{
						if ( this.Owner.IsHotTrackingEnabled( this.OwnerContext ) )
						{
							UIElement elem = this.HighestLevelEmbeddableElement;

							if ( elem == null )
								elem = this;

							if ( elem is EmbeddableUIElementBase )
							{
								// Embeddable elements track mouse-over themselves.
								if ( ((EmbeddableUIElementBase)elem).IsMouseOverElement )
									drawAsActive = true;
							}
								// se the position of the mouse to determine if mouse
								// is over the entire element since there could be child elements
							else
							{
								Point ptMouse = Control.MousePosition;

								Control ctrlOwner = this.Owner.GetControl( this.OwnerContext );

								// The control may be gone or handleless; then the element is drawn
								// inactive.
								if ( null != ctrlOwner && !ctrlOwner.IsDisposed && ctrlOwner.IsHandleCreated )
								{
									// convert the point to client coordinates of the owner and compare 
									// it to the clipping rectangle of the top most embeddable element
									ptMouse = ctrlOwner.PointToClient( ptMouse );

									Rectangle clipRect = elem.ClipRect;

									if ( clipRect.Contains( ptMouse ) )
										drawAsActive = true;
								}
							}
						}
					}

					return drawAsActive;
				}

				return false;
			}
		}

		private void DiposeCachedImage()
		{
			// Images supplied by the editor but not created by it are not disposed, only released
			// when replaced.
			if ( this.disposeCachedImage )
			{
				if ( this.cachedImage != null )
                    cachedImage.Dispose();
				this.cachedImage = null;

				if ( null != this.imageStream )
					this.imageStream.Close();

				this.imageStream = null;

				this.disposeCachedImage = false;
			}
		}

	    private System.Drawing.Image GetCachedImage()
		{
            object owner = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );

			// Reference comparison: a new object with equal content still rebuilds the image.
			if ( this.lastOwnerVal != owner )
			{
				// dipose of the cached image if we own it
				this.DiposeCachedImage();

				EmbeddableImageRenderer editor = this.ImageRenderer;

				// The editor reports through disposeCachedImage whether this element owns the
				// returned image and stream.
				this.cachedImage = editor.GetImage( owner, this.Owner, this.OwnerContext, out this.imageStream, out this.disposeCachedImage );

				// A null image falls back to the default image, which is never disposed here.
				if ( this.cachedImage == null )
					this.cachedImage = editor.GetDefaultImageResolved(this.Owner, this.OwnerContext);

                // Stored after loading so a failed GetImage throws before the cache is marked
                // current.
                this.lastOwnerVal = owner;				
			}

			return this.cachedImage;
		}

		/// <summary>
		/// Indicates whether to clip children to the <see cref="UIElement.ClipRect"/> while drawing.
		/// </summary>
		protected override bool ClipSelf
		{
			get	{ return true; }
		}

		/// <summary>
		/// Retrieves the specified typed context from within the UIElement tree. 
		/// </summary>
		/// <param name="type">The type of the context being requested</param>
		/// <param name="checkParentElementContexts">Boolean indicating if you the method should check the parent element(s) contexts</param>
		/// <returns>The specified Context parameter or null if not found</returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
            // A null type or EmbeddableImageRenderer or any of its base types returns the editor
            // itself.
            if ( type == null || typeof( EmbeddableImageRenderer) == type || typeof(EmbeddableImageRenderer).IsSubclassOf( type ) )
            {
                EmbeddableImageRenderer e = this.ImageRenderer;

                if ( e != null )
                    return e;
            }

            return base.GetContext( type, checkParentElementContexts );
        }

		/// <summary>
		/// Initialize the element's specified appearance data to the values from this.Owner returned by this.Owner.ResolveImageRendererAppearance.
		/// </summary>
		/// <param name="appData">The instance of AppearanceData to initialize.</param>
		/// <param name="requestedProps">The properties from this.Owner.BaseFont, like ForeColor, BackColor, BorderColor, etc.</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Tool tip appearance is applied first so the owner's appearance resolution does not
			// override it.
			if ( this.IsToolTip )
				EmbeddableEditorBase.ApplyToolTipAppearance( ref appData, ref requestedProps, this );

			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			EmbeddableImageRenderer.ResolveAppearance( ref appData, ref requestedProps, this.Owner, this.OwnerContext);

			if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle )
			{
				// OfficeXP forces the highlight border and removes the flag so later resolution
				// cannot change it.
				appData.BorderColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// Positions child elements with the <see cref="ChildElements"/> collection of this instance.
		/// </summary>
		protected override void PositionChildElements()
		{
			EmbeddableImageRenderer editor = this.ImageRenderer;
            // The existing image element is reused before the collection is cleared.
            ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof(ImageUIElement), true );

			this.ChildElements.Clear();
			
			if ( imageElement == null )
				imageElement = new ImageUIElement( this, null );

			Rectangle rectInsideBorders = this.RectInsideBorders;
			System.Drawing.Size padding = System.Drawing.Size.Empty;

			// Subtract off the padding provided by the owner
			if(this.Owner.GetPadding( this.OwnerContext, out padding ))
				rectInsideBorders.Inflate(-padding.Width, -padding.Height);

			imageElement.Rect = rectInsideBorders;
			// Scaled by default; the ScaleImage setting below only applies when a non-empty image
			// exists.
			imageElement.Scaled = true;

			// Especially for the checkbox editor
			imageElement.RenderGrayScaleDisabledImages = editor.RenderGrayScaleDisabledImages;

            System.Drawing.Image image = imageElement.Image;

            if ( this.Owner != null )
            {
                // The owner's value replaces any image already on the element.
                image = this.GetCachedImage();
            }

			imageElement.Image = image;

			Color transparentColor = editor.GetResolvedTransparentColor(this.Owner, this.OwnerContext);
			// A fully transparent or empty colour maps nothing, so the colour map is cleared.
			if(!transparentColor.IsEmpty && transparentColor.A != 0)
			{
				ColorMap map = new System.Drawing.Imaging.ColorMap();
				map.OldColor = transparentColor;
				map.NewColor = Color.Transparent;

				imageElement.ColorMaps = new ColorMap[]{ map };
			}
			else
				imageElement.ColorMaps = null;


            Size imageSize = image == null ? Size.Empty : image.Size;
			
			if ( image != null && imageSize.Width > 0 && imageSize.Height > 0 )
			{
				imageElement.MaintainAspectRatio = editor.MaintainAspectRatio;
				imageElement.DrawBorderShadow = editor.DrawBorderShadow;
				imageElement.BorderShadowColor = editor.GetBorderShadowColorResolved( this.Owner, this.OwnerContext);
				imageElement.BorderShadowDepth = editor.BorderShadowDepth;
				switch ( editor.ScaleImage )
				{
					case ScaleImage.Never:
						imageElement.Scaled = false;
						break;
					case ScaleImage.Always:
						imageElement.Scaled = true;
						break;
					case ScaleImage.OnlyWhenNeeded:
						// if the rect is smaller that the image scale it
						if ( rectInsideBorders.Width / (imageSize.Width + (float)(editor.DrawBorderShadow ? editor.BorderShadowDepth : 0)) > 1 &&
							rectInsideBorders.Height / (imageSize.Height + ((float)(editor.DrawBorderShadow ? editor.BorderShadowDepth : 0))) > 1 )
							imageElement.Scaled = false;
						else
							imageElement.Scaled = true;
						break;
				}
			}

			if ( imageElement != null )
			{
				imageElement.Rect = rectInsideBorders;
				this.ChildElements.Add(imageElement);
			}

		}

		/// <summary>
		/// Returns true if the text was drawn without clipping
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get 
			{
				// The entire bitmap is always visisble besides
				// scrolling does not effect the bitmap position like
				// text so we always return true
				return true;
			}
		}

		/// <summary>
		/// Called before the element is drawn - compares the value of the owner to the cached value.  
		/// </summary>
		protected override void OnBeforeDraw()
		{
			if ( this.Owner != null )
			{	
				object owner = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );

				// A changed value marks children dirty so PositionChildElements loads the new
				// image before drawing.
				if ( lastOwnerVal != owner )
				{
					this.DirtyChildElements( false );
				}
			}

			base.OnBeforeDraw();
		}

		/// <summary>
		/// Called after the background and border elements have been painted.
		/// </summary>
		/// <param name="defaultDrawParams">Initialized UIElementDrawParams structure that specifies the behavior of the drawing engine.</param>
		protected override void OnAfterDraw( ref UIElementDrawParams defaultDrawParams	 )
		{
			base.OnAfterDraw( ref defaultDrawParams );
		}

		// Dirty the image to repaint it if we're in an office style and the 
		// mouse enters/leaves
		//
        /// <summary>
        /// Called when the mouse enters the element.
        /// </summary>
        protected internal override void OnMouseEnter()
        {
            base.OnMouseEnter();
			
			// Children are dirtied so the active look in office styles is redrawn on enter and
			// leave.
			this.DirtyChildElements();
        }

        /// <summary>
        /// Called when the mouse leaves the element.
        /// </summary>
        protected internal override void OnMouseLeave()
        {
            base.OnMouseLeave();
			
			this.DirtyChildElements();
		}

		// Don't draw the back color for child embeddable elements
		// because their color will over the parent's color when the
		// even or odd scroll bar are pressed while in edit mode
		// since they are rendered after the child element was painted.
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Only the top embeddable element paints a back colour.
			if ( this.HighestLevelEmbeddableElement != this )
				return;

			base.DrawBackColor( ref drawParams );

		}

		/// <summary>
		/// Called when the element is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Owned image and stream are released before the base disposes the rest.
			this.DiposeCachedImage();

			base.OnDispose();
		}

		/// <summary>
		/// Returns the UIElementBorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( !this.DrawOuterBorders )
					return UIElementBorderStyle.None;

				EmbeddableEditorBase editor = this.Editor;

				if (editor == null)
					return UIElementBorderStyle.None;

                // Borders are drawn only when this is the editor's own element type, not a
                // subclass or a nested use.
                if (this.GetType() != editor.GetEmbeddableElementType())
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

				if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
				{
					if ( !this.Owner.GetBorderStyle( this.OwnerContext, out borderStyle) )
						borderStyle = UIElementBorderStyle.None;
				}
				else if ( 
					displayStyle == EmbeddableElementDisplayStyle.Office2000 ||
					displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
					displayStyle == EmbeddableElementDisplayStyle.Office2003 ||
					displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
				{
					// Look at the highest level embeddable element instead which
					// may be a child of this element if we're tying to determine
					// the active state.
					//
					if ( this.DrawAsActive )
						borderStyle = displayStyle == EmbeddableElementDisplayStyle.Office2000 ?
							UIElementBorderStyle.Inset : UIElementBorderStyle.Solid;
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.Office2007 ||
					displayStyle == EmbeddableElementDisplayStyle.WindowsVista ||
					displayStyle == EmbeddableElementDisplayStyle.ScenicRibbon ||
					displayStyle == EmbeddableElementDisplayStyle.Office2010 ||
					displayStyle == EmbeddableElementDisplayStyle.Office2013)
				{
					// There is only one border style to contend with and draws on all four sides
					borderStyle = UIElementBorderStyle.Solid;
				}

				return borderStyle;
			}
		}
	}
}
