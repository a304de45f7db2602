using System;
using System.Collections.Generic;

using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using System.Drawing.Imaging;
using System.ComponentModel;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// Embeddable UI element capable of displaying an <see cref="EditorWithMask"/>.
	/// </summary>
	public class EditorWithMaskEmbeddableUIElement : EmbeddableEditorButtonUIElementBase
	{
        private MaskInfo maskInfo = null;
		private MaskedEditUIElement maskEditElement = null;
        private EditorWithMaskSpinButtonUIElement maskSpinElement = null;
		private bool inPositionChildElements = false;

		/// <summary>
		/// Returns the rect that is left once the ink button is placed. The rect is unchanged when
		/// no ink button is shown, when the container neither includes nor reserves edit elements,
		/// or when the provider returns no element.
		/// </summary>
		private System.Drawing.Rectangle PositionInkButtonElement( System.Drawing.Rectangle rect, IInkProvider inkProvider, EditorWithMask editorWithMask, EmbeddableUIElementBase embeddableElement )
		{
			// if we should show an ink button element ...
			//
			if ( editorWithMask.ResolveShowInkButton( inkProvider, this.Owner, this.OwnerContext ) )
			{
				// ok, try to allocate rect for it ...
				//
				if ( embeddableElement.IncludeEditElements || embeddableElement.ReserveSpaceForEditElements )
				{
					InkEditorPopupButtonUIElement inkButtonUIElement = inkProvider.GetInkEditorPopupButtonUIElement( this, null );
					if ( inkButtonUIElement != null )
					{	
						System.Drawing.Rectangle r = rect;

						// need to size...
						Size inkButtonSize;
                        // Without touch metrics, the button is limited to a square of the row
                        // height. With touch metrics only the height is limited, so the provider
                        // may return a wider button.
                        if (!this.AreTouchMetricsEnabled)
						    inkButtonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( rect.Height, rect.Height ) );
                        else
                            inkButtonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( int.MaxValue, rect.Height ) );

						// The button is right-aligned and vertically centered. For a rect height
						// of 20 and a button height of 16, it starts 2 pixels below the top.
						r.X = r.Right - inkButtonSize.Width;
						r.Width = inkButtonSize.Width;

						r.Y = r.Y + ( ( r.Height - inkButtonSize.Height ) / 2 );
						r.Height = inkButtonSize.Height;

						inkButtonUIElement.Rect = r;

						// Only the width shrinks; the remaining rect keeps its full height and
						// left edge.
						rect = new Rectangle( rect.Location, new Size( rect.Width - r.Width, rect.Height ) );

						this.ChildElements.Add( inkButtonUIElement );
					}
				}
			}

			return rect;
		}

        /// <summary>
        /// Creates an instance of EditorWithMaskEmbeddableUIElement.
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="owner"></param>
        /// <param name="editor"></param>
        /// <param name="ownerContext"></param>
        /// <param name="includeEditElements">Determines if edit elements should be added to the child element collection.</param>
        /// <param name="reserveSpaceForEditElements">Determines if space for edit elements should be reserved.</param>
        /// <param name="drawOuterBorders">Determines whether control should draw outside borders.</param>
        /// <param name="isToolTip">Determines if this element will be used for tooltip popups.</param>
        public EditorWithMaskEmbeddableUIElement(UIElement parentElement,
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor,
			object ownerContext, bool includeEditElements,
			bool reserveSpaceForEditElements,
            bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements,
			reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

        internal void InitParent(UIElement parent)
        {
            this.parentElement = parent;
        }

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.Editor;
			}
		}

		internal EditInfo EditInfo
		{
			get
			{
				// Edit state is only exposed for the element the editor is currently editing; for
				// any other element this returns null.
				EditorWithMask me = this.MaskedEdit;
				
				if ( this == me.MaskedEditElementBeingEdited )
					return me.EditInfo;

				return null;
			}
		}

		/// <summary>
		/// Returns a reference to the MaskInfo object for this element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property always returns a reference to a valid MaskInfo object. If the UIElement has not
		/// yet been initialized it will be created by this call.</p>
		/// </remarks>
		internal MaskInfo MaskInfo
		{
			get
			{
				// The mask info is created lazily by running the same sync done before drawing.
				// After this the field is set, unless the sync throws.
				if ( this.maskInfo == null )
					this.OnBeforeDraw();

				return this.maskInfo;
			}
		}

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext			    = this.OwnerContext;

				if( owner != null )
				{
					EmbeddableElementDisplayStyle style = owner.GetDisplayStyle( ownerContext );
					return style;
				}

				return EmbeddableElementDisplayStyle.Standard;
			}
		}

        internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;

				if ( editor == null )
					return false;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				if ( displayStyle != EmbeddableElementDisplayStyle.Standard )
				{
					bool activeBorders = false;
					// An explicit True or False from the owner wins. Only Default falls back to
					// hot tracking, which tests whether the mouse is over the container element.
					DefaultableBoolean hasFocus = this.Owner.DrawAsActive( this.OwnerContext );
					if ( DefaultableBoolean.True == hasFocus )
						activeBorders = true;
					else if ( DefaultableBoolean.False == hasFocus )
						activeBorders = false;
					else if ( this.Owner.IsHotTrackingEnabled( this.OwnerContext ) )
					{	
						UIElement containerElement = this.HighestLevelEmbeddableElement;

						if ( containerElement == null )
							containerElement = this;

						if ( containerElement is EmbeddableUIElementBase )
						{
							if ( ( (EmbeddableUIElementBase)containerElement ).IsMouseOverElement )
								activeBorders = true;
						}
						else
						{
							// When the container is not an embeddable element, the screen mouse
							// position is converted to client coordinates and tested against its
							// clip rect. This needs a live control handle.
							Point p = Control.MousePosition;
							Control c = this.Owner.GetControl( this.OwnerContext );
							if ( c != null && !c.IsDisposed && c.IsHandleCreated )
							{
								p = c.PointToClient( p );
								Rectangle clipRect = containerElement.ClipRect;
								if ( clipRect.Contains( p ) )
									activeBorders = true;
							}
						}
					}

					return activeBorders;
				}

				return false;
			}
		}

		internal void GetImageSize( Image img, out Size imageSize )
		{
			// Sizes set by the owner are used as they are, with no fitting to the element.
			bool isSizeSpecified = this.Owner.GetSizeOfImages( this.OwnerContext, out imageSize );

			if ( isSizeSpecified )
				return;

			Rectangle newRect = this.RectInsideBorders;
			
			// The 2 pixels are a margin inside the borders. An image that fits in the height keeps
			// its height and is clipped in width only. A taller image is scaled to the height,
			// keeping its aspect ratio: a 32x64 image in a 30 px space becomes 14x28.
			if ( img.Height <= newRect.Height - 2 )
			{
				int drawWidth = Math.Min( img.Width, ( newRect.Width - 2 ) );
				imageSize = new Size( drawWidth, img.Height );
			}
			else
			{
				float	aspectRatio = img.Width / (float)img.Height;
				imageSize = new Size( (int)( ( newRect.Height - 2 ) * aspectRatio ), newRect.Height - 2 );
			}
		}

		internal void GetImageAlignment( out HAlign horz, out VAlign vert )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
			this.InitAppearance( ref appData, ref flags );

			// Default alignments resolve to left and middle, which the image layout in
			// PositionChildElements depends on.
			if ( HAlign.Default == appData.ImageHAlign )
				horz = HAlign.Left;
			else
				horz = appData.ImageHAlign;
			if ( VAlign.Default == appData.ImageVAlign )
				vert = VAlign.Middle;
			else
				vert = appData.ImageVAlign;
		}

		internal Image GetImage()
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.InitAppearance( ref appData, ref flags );

			// An Image value is used directly. Any other value set there is resolved through the
			// owner's image list, which needs an owner.
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				if ( appData.Image is Image )
					return appData.Image as Image;

                if (this.Owner == null)
                    return null;

                System.Windows.Forms.ImageList imageList = this.Owner.GetImageList( this.OwnerContext );

                return appData.GetImage( imageList );
			}

			return null;
		}

		/// <summary>
		/// This method returns a reference to a context of the specified type, if any of the specified type exist.
		/// </summary>
		/// <param name="type">A Type object specifying the type of context being requested.</param>
		/// <param name="checkParentElementContexts">Boolean flag that determines whether to continue traversing up the parent tree on this element while recursively calling the GetContext method.</param>
		/// <returns>An object of the specified type if it exists.</returns>
		/// <remarks>
		/// <p class="body">For a detailed description of contexts, please see <see cref="Infragistics.Win.UIElement.GetContext()"/>.</p>
		/// </remarks>
		/// <seealso cref="UIElement.GetContext()" />
		/// <seealso cref="UIElement.GetAncestor(Type)" />
		/// <seealso cref="UIElement.GetDescendant(Type)" />
		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			// A null type or any base type of EditorWithMask is answered with this element's
			// editor before the base lookup runs.
			if (type == null || type == typeof(EditorWithMask) || typeof(EditorWithMask).IsSubclassOf(type))
			{
				if (this.MaskedEdit != null)
					return this.MaskedEdit;
			}

			return base.GetContext (type, checkParentElementContexts);
		}

		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
            // Tooltip appearance is merged first, so the values it sets take priority over those
            // merged after it.
            if (this.IsToolTip)
            {
                // Apply any tooltip specified appearance data if this element is
                // used to display a tooltip
                EmbeddableEditorBase.ApplyToolTipAppearance(ref appData, ref requestedProps, this);
            }

			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			this.ValidatorManager.MergeErrorAppearance( this, ref appData, ref requestedProps );

			EditorWithMask.ResolveAppearance( ref appData, ref requestedProps, this );

			// ----------------------------------------------------------------------------
			// Resolve the edit area appearance relative to the owner
			// ----------------------------------------------------------------------------
			this.Owner.ResolveAppearance( this.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Default, false, null );
			EmbeddableEditorBase.MergeDisplayStyleAppearance( displayStyle, ref appData, ref requestedProps, this );

			EmbeddableEditorBase.MergeThemedEditAreaAppearance( this, ref appData, ref requestedProps );

			// A border color is always given if none has been resolved yet. Clearing the flag
			// keeps later merges from overriding it.
			if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps ^= AppearancePropFlags.BorderColor;
			}
		}

		protected override void PositionChildElements()
		{
			// The flag stops SyncOwnerInfo from dirtying child elements while they are being laid
			// out; the finally block clears it even when layout throws, so later syncs can still
			// invalidate.
			this.inPositionChildElements = true;

			try
			{
				
				// This verifies that our array of elements is up-to-date
				//
				this.OnBeforeDraw();

				if ( null == this.maskEditElement )
				{
					this.maskEditElement = new MaskedEditUIElement( this );
				}

				#region Main Element Rect Calculation
			
				// This call adjusts the rect of the element
				// to Position it properly in the available space
				//
				Rectangle rect = this.Rect;

				EmbeddableElementDisplayStyle elementDisplayStyle = this.DisplayStyle;
			
				// Nested elements and the Standard style use the rect inside borders. Office-style
				// containers draw their own outer border, so they inset by 2 pixels for Office2000
				// and by 1 pixel for the other styles listed.
				if ( EmbeddableElementDisplayStyle.Standard == elementDisplayStyle || this.HighestLevelEmbeddableElement != this )
				{
					rect = this.RectInsideBorders;
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == elementDisplayStyle )
				{
					if ( this.DrawOuterBorders )
						rect.Inflate( -2, -2 );
				}
				else if ( EmbeddableElementDisplayStyle.OfficeXP == elementDisplayStyle ||
					EmbeddableElementDisplayStyle.Office2003 == elementDisplayStyle ||
                    EmbeddableElementDisplayStyle.VisualStudio2005 == elementDisplayStyle ||
                    EmbeddableElementDisplayStyle.Office2007 == elementDisplayStyle ||
                    EmbeddableElementDisplayStyle.WindowsVista == elementDisplayStyle ||
					EmbeddableElementDisplayStyle.ScenicRibbon == elementDisplayStyle ||
                    EmbeddableElementDisplayStyle.Office2010 == elementDisplayStyle ||
					EmbeddableElementDisplayStyle.Office2013 == elementDisplayStyle )
				{
					if ( this.DrawOuterBorders )
						rect.Inflate( -1, -1 );
				}

				System.Collections.ICollection buttonElements = null;

				// If we should include edit elements or reserve space for them, create
				// them now because we need to pass a rect to the main edit that
				// clears any edit button areas
				//
				if ( this.IncludeEditElements || this.ReserveSpaceForEditElements )
				{
					// Button elements are created before ChildElements is cleared, because
					// CreateButtonElements reads the current collection and shrinks rect by the
					// space the buttons take.
					buttonElements = this.CreateButtonElements( ref rect,
						this.IncludeEditElements,
						elementDisplayStyle,
						rect,
						this.ChildElements );
				}

				// The collection is rebuilt from scratch on every layout; every child, including
				// the reused maskEditElement and maskSpinElement, must be added again below.
				this.ChildElements.Clear();

				IInkProvider inkProvider	= this.InkProvider;
				EditorWithMask editorWithMask  = this.Editor as EditorWithMask;
				EmbeddableUIElementBase containerElement = this.HighestLevelEmbeddableElement;
				
				// The ink button is placed first, at the right edge of the rect left over by the
				// edit buttons. Its width comes off rect before the edit area is sized.
				rect = this.PositionInkButtonElement( rect, inkProvider, editorWithMask, containerElement );

				// Add the button elements after positioning the ink button element.
				//
				if ( buttonElements != null )
				{
					foreach( UIElement button in buttonElements )
						this.ChildElements.Add( button );
				}


				#endregion Main Element Rect Calculation

				// The edit area gets whatever is left after buttons and ink button. The spin
				// button and image steps below may shrink it further.
				this.maskEditElement.Rect			= rect;
				this.ChildElements.Add( this.maskEditElement );

				if ( ( containerElement.IncludeEditElements ||
					containerElement.ReserveSpaceForEditElements ) &&
					( SpinButtonDisplayStyle.OnLeft == this.MaskedEdit.SpinButtonDisplayStyle ||
					SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle ) )
				{
                    // The spin element is only created when edit elements are included. With only
                    // reserved space, the width is still taken from rect, but nothing is drawn
                    // there.
                    if (this.maskSpinElement == null && containerElement.IncludeEditElements)
                        this.maskSpinElement = new EditorWithMaskSpinButtonUIElement(this, false, 5, 1);

					if ( this.maskSpinElement != null )
						this.maskSpinElement.InitializeAccelerationSettings( 
							editorWithMask.SpinButtonIntervalSettings.InitialDelay,
							editorWithMask.SpinButtonIntervalSettings.Interval,
							editorWithMask.SpinButtonIntervalSettings.AccelerationEnabled,
							editorWithMask.SpinButtonIntervalSettings.AccelerationThreshold,
							editorWithMask.SpinButtonIntervalSettings.AcceleratedInterval );

					Rectangle spinButtonRect = rect;

                    // Under touch metrics the spin area is twice the optimal touch element width;
                    // otherwise it is the scaled vertical scroll bar width for the control.
                    spinButtonRect.Width = this.AreTouchMetricsEnabled ? 2 * Infragistics.Win.Touch.TouchUtilities.GetTouchElementSize(this.Control, Infragistics.Win.Touch.TouchElementSizes.Optimal).Width : ScaledSystemInformation.GetVerticalScrollBarWidth(this.Control);
					if ( SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle )
					{
						spinButtonRect.X	 = rect.Right - spinButtonRect.Width;
						rect.Width		-= spinButtonRect.Width;
					}
					else
					{
						rect.Width		-= spinButtonRect.Width;
						rect.X			+= spinButtonRect.Width;
					}

					// Set the rect directly on the element so that we don't invalidate the 
					// cached clipping area set up by the base class's PositionChildElements
					// method.
					this.maskEditElement.Rect = rect;

					
					if ( this.maskSpinElement != null && containerElement.IncludeEditElements )
					{
						this.maskSpinElement.Rect	= spinButtonRect;

                        this.ChildElements.Add(this.maskSpinElement);
					}

				}
				else
				{
                    // An empty rect keeps a spin element that is no longer shown from being
                    // hit-tested at its old position.
                    if (this.maskSpinElement != null)
                        this.maskSpinElement.Rect = Rectangle.Empty;
				}

				Image img = this.GetImage();

				if ( img != null )
				{
					HAlign imgHAlign = HAlign.Default;
					VAlign imgVAlign = VAlign.Default;
					this.GetImageAlignment( out imgHAlign, out imgVAlign );

					// Always draw images on top of the edit text area... and if they'll
					// be covered by the Edit elements... don't draw them at all...
					if ( ( imgHAlign != HAlign.Center || this.Editor.IsInEditMode == false || this.Editor.ElementBeingEdited != containerElement ) )
					{
						ImageUIElement imgUIElement = new ImageUIElement( this, img );
						imgUIElement.Scaled = true;

						Size imageSize = Size.Empty;
						this.GetImageSize( img, out imageSize );

						// The image is aligned within the edit area after buttons and spin are
						// removed, so it never overlaps them.
						Rectangle newRect	= this.maskEditElement.RectInsideBorders;
						Rectangle imgRect	= new Rectangle( newRect.Left, 
							newRect.Top,
							imageSize.Width,
							imageSize.Height );

						DrawUtility.AdjustHAlign( imgHAlign, ref imgRect, newRect );
						DrawUtility.AdjustVAlign( imgVAlign, ref imgRect, newRect );

						if ( HAlign.Left == imgHAlign )
						{
							// A left image is shifted 1 pixel in, and the edit area starts 1 pixel
							// after it. The width drops by image width + 3; for a 16 px image, an
							// edit area of 100 px becomes 81 px.
							imgRect.Offset( 1, 0 );
							Rectangle elementRect = this.maskEditElement.Rect;
							this.maskEditElement.Rect = new Rectangle( imgRect.Right + 1, elementRect.Top, 
								elementRect.Width - (imgRect.Width + 3), elementRect.Height );
						}
						else if ( HAlign.Right == imgHAlign )
						{
							// A right image is shifted 1 pixel in from the right. The edit area
							// keeps its left edge and loses image width + 3 from its width.
							imgRect.Offset( -1, 0 );
							Rectangle elementRect = this.maskEditElement.Rect;
							this.maskEditElement.Rect = new Rectangle( elementRect.Left, elementRect.Top, 
								elementRect.Width - (imgRect.Width + 3), elementRect.Height );
						}

						Color transparentColor	= this.Owner.GetImageTransparentColor( this.OwnerContext );

						// Color.Transparent means no transparent color is set. Any other color is
						// remapped to transparent when the image is drawn.
						if ( transparentColor != Color.Transparent )
						{
							ColorMap[] colorMaps	= new ColorMap[1];
							colorMaps[0]			= new ColorMap();
							colorMaps[0].NewColor	= Color.Transparent;
							colorMaps[0].OldColor	= transparentColor;

							imgUIElement.ColorMaps	= colorMaps;
						}

						imgUIElement.Rect = imgRect;

						this.ChildElements.Add( imgUIElement );
					}
				}
			}
			finally
			{
				this.inPositionChildElements = false;
			}
		}

		public override bool IsDataFullyVisible
		{
			get
			{
				// Visibility is measured against the masked edit child, so false is returned until
				// layout has created it, or when there is no owner control.
				MaskedEditUIElement maskedEditElement = this.GetDescendant( typeof( MaskedEditUIElement ) ) as MaskedEditUIElement;

				if ( maskedEditElement == null )
					return false;

				Control ownerControl = this.Owner.GetControl( this.OwnerContext );

				if ( ownerControl == null )
					return false;

				AppearanceData appData	= new AppearanceData();
				AppearancePropFlags flags	= AppearancePropFlags.FontData;
				this.InitAppearance( ref appData, ref flags );

				string strValue = string.Empty;

				UIElement del = this.HighestLevelEmbeddableElement;
				if ( del != null )
				{
					// While this container is being edited, the editor's live value is measured.
					// Otherwise the owner's value is filtered, then formatted with the owner's
					// format info, so the text matches what is displayed.
					if ( this.Editor.ElementBeingEdited == del )
						strValue = this.Editor.DataValueToText( this.Editor.Value, this.Owner, this.OwnerContext );
					else
					{
						// DataValueToText is going to be called on the value retrieved from the owner
						// so we'll call the GetDataFilteredDestinationValue for the owner since 
						// we'll use it to get the filtered value for the mask element.
						object ownerValue = this.MaskedEdit.GetDataFilteredDestinationValue( Infragistics.Win.ConversionDirection.OwnerToEditor,this.maskInfo.Owner,this.maskInfo.OwnerContext );

						// pass the owner as the context to use the owner's format info when calling DataValueToText.
						strValue = this.Editor.DataValueToText( ownerValue, this.Owner, this.OwnerContext );
					}


				}

				Graphics graphics	= this.Owner.GetCachedGraphics( this.OwnerContext );
				Font edit_font		= appData.CreateFont( ownerControl.Font );
				Size textSize		= Size.Empty;
				SizeF measureSize;
				if( edit_font != null)
				{
					measureSize		= DrawUtility.MeasureString(graphics, strValue, edit_font, this.Owner, this.OwnerContext );
					textSize		= measureSize.ToSize();
				}
				else
				{
					measureSize = DrawUtility.MeasureString(graphics, strValue, ownerControl.Font, this.Owner, this.OwnerContext);
					textSize	= measureSize.ToSize();
				}

				Size pad = Size.Empty;
				// The owner's padding is taken off the measured size before it is compared with
				// the edit area.
				if ( this.Owner.GetPadding( this.OwnerContext, out pad ) )
				{
					textSize.Width  -= pad.Width;
					textSize.Height -= pad.Height;
				}

				// The font is created here, so it is disposed here. The graphics object is
				// borrowed from the owner's cache and must be released back to it.
				if( edit_font != null)
					edit_font.Dispose();

				this.Owner.ReleaseCachedGraphics( graphics );
				
				Rectangle rectInsideBorders = maskedEditElement.RectInsideBorders;

				if ( textSize.Width > rectInsideBorders.Width )
					return false;

				if ( textSize.Height > rectInsideBorders.Height )
					return false;

				return true;
			}
		}

		// Is the maskInfo Current ?
        internal bool IsSameMaskData()
        {
            // Without mask info nothing can match, which forces a full rebuild in SyncOwnerInfo.
            if (null == this.maskInfo)
                return false;

            string mask = null;
            Type dataType = null;

            // The editor's expected type takes precedence, and the owner's data type is only used
            // when none is set. This is the same order SyncOwnerInfo uses.
            dataType = this.MaskedEdit.ExpectedType;

            if (dataType == null)
                dataType = this.Owner.GetDataType(this.OwnerContext);

            if (dataType != this.MaskInfo.DataType)
                return false;

            MaskMode inputMode, displayMode, promptMode;

            this.Owner.GetMaskInfo(this.OwnerContext, out mask, out inputMode, out displayMode, out promptMode);

            string strFormatString;
            IFormatProvider formatProvider = null;
            this.Owner.GetFormatInfo(this.OwnerContext, out strFormatString, out formatProvider);

            // Format providers are compared by reference, so an equal but distinct provider
            // instance counts as a change.
            if (formatProvider != this.MaskInfo.FormatProvider)
                return false;

            // A null mask and an empty mask are treated as the same.
            string strMask = mask == null ? string.Empty : mask;
            string strInputMask = this.MaskInfo.InputMask == null ? string.Empty : this.MaskInfo.InputMask;
			if ( string.Compare( strMask, strInputMask, StringComparison.CurrentCulture ) != 0 )
				return false;

            return true;
        }

		internal void SyncOwnerInfo()
		{
			this.SyncOwnerInfo(false);
		}

		/// <summary>
		/// Method to synch the type and masking info.. Following method syncs up the maskInfo
		/// for the current element's editor with the owner's mask information.
		/// in case of datatype/other changes this is the right place to do all
		/// updating info before drawing or after any additional setup.
		/// </summary>
		internal void SyncOwnerInfo(bool forceRegetValueFromOwner)
		{
            // Cached min and max values are dropped on every sync, so changes to limits are picked
            // up even when the mask data is unchanged.
            if (null != this.maskInfo)
                this.maskInfo.ClearCachedMinMaxValues();
            
            // When the type, provider or mask has changed, a new MaskInfo is built. A value being
            // edited is carried over so the edit is not lost.
            if ( !this.IsSameMaskData() )
            {
                if (!this.inPositionChildElements)
                    this.DirtyChildElements(false);


                object currentMaskedEditValue = null;

                try
                {
                    if (this.maskInfo != null && this.maskInfo.IsBeingEdited)
                    {
                        try
                        {
                            // Reading Value can throw while the type and format are out of step.
                            // In that case the raw text with prompts and literals is kept instead,
                            // and an empty string counts as no value.
                            currentMaskedEditValue = this.MaskedEdit.Value;
                        }
                        catch (Exception)
                        {
                            // Recover from the transient state the mask can be in when
                            // the expected type and format string don't match.
                            currentMaskedEditValue = this.MaskedEdit.GetText(MaskMode.IncludeBoth);

							if ( currentMaskedEditValue != null && currentMaskedEditValue is string && ( (string)currentMaskedEditValue ).Length <= 0 )
								currentMaskedEditValue = null;
                        }
                    }
                }
                catch (Exception)
                {
                }

                maskInfo = new MaskInfo(this.MaskedEdit, this.Owner, this.OwnerContext);

                try
                {
                    // The value is reapplied through EditInfo, which is only non-null while this
                    // element is being edited. Failures are ignored, so an incompatible value is
                    // simply dropped.
                    if (currentMaskedEditValue != null)
                        this.EditInfo.Value = currentMaskedEditValue;
                }
                catch (Exception)
                {
                }

            }
            else
            {
                // first get the type
                // 
                Type expectedType = this.MaskedEdit.ExpectedType;

                // if this is null ask the owner
                // 
                if (null == expectedType)
                    expectedType = this.Owner.GetDataType(this.OwnerContext);

                // If the return value is still null then we have a problem so need 
                // to throw an exception.
                if (null == expectedType)
                    throw new Exception(Shared.SR.GetString("LE_Exception_56"));

                // An unsupported type or an undefined mask mode raises an exception instead of
                // building a mask over it.
                if (false == EditorWithMask.SupportsDataType(expectedType))
                    throw new Exception(Shared.SR.GetString("LE_Exception_57"));

                // next get the mask information
                string mask = null;

                MaskMode inputMode;
                MaskMode displayMode;
                MaskMode promptMode;

                this.Owner.GetMaskInfo(this.OwnerContext, out mask, out inputMode, out displayMode, out promptMode);

                if (false == Infragistics.Win.UltraWinMaskedEdit.MaskInfo.IsMaskModeDefined(inputMode))
                    throw new System.ComponentModel.InvalidEnumArgumentException(Shared.SR.GetString("LE_ArgumentException_58"), (int)inputMode, typeof(MaskMode));

                if (false == Infragistics.Win.UltraWinMaskedEdit.MaskInfo.IsMaskModeDefined(promptMode))
                    throw new System.ComponentModel.InvalidEnumArgumentException(Shared.SR.GetString("LE_ArgumentException_59"), (int)promptMode, typeof(MaskMode));

                if (false == Infragistics.Win.UltraWinMaskedEdit.MaskInfo.IsMaskModeDefined(displayMode))
                    throw new System.ComponentModel.InvalidEnumArgumentException(Shared.SR.GetString("LE_ArgumentException_60"), (int)displayMode, typeof(MaskMode));

                // now the format information
                string formatString;
                IFormatProvider formatProvider = null;
                this.Owner.GetFormatInfo(this.OwnerContext, out formatString, out formatProvider);

                // now we are ready to intialize our Maskinfo interface.
                if (null == maskInfo || maskInfo.MaskEditor != this.MaskedEdit)
                {
                    maskInfo = new MaskInfo(this.MaskedEdit, this.Owner, this.OwnerContext);
                    maskInfo.Initialize(this.Owner, this.OwnerContext, displayMode, promptMode, inputMode, expectedType, formatString);
                }
                else
                {
					maskInfo.Initialize(this.Owner, this.OwnerContext, displayMode, promptMode, inputMode, expectedType, formatString);

					// Make sure the positioning of the element was dirtied.
					if ( displayMode != maskInfo.DisplayMode &&
						this.inPositionChildElements == false )
					{
						this.DirtyChildElements(false);
					}
                }
            }

			if (maskInfo != null)
            {
				// The value is taken again from the owner when forced, when not editing, or while
				// entering edit mode. During an edit, the user's value is left alone.
				if ( forceRegetValueFromOwner || !maskInfo.IsBeingEdited || MaskedEdit.IsEnteringEditMode )
                {
                    if (!maskInfo.DesignMode)
                    {
                        object destinationValue = this.MaskedEdit.GetDataFilteredDestinationValue(Infragistics.Win.ConversionDirection.OwnerToEditor, maskInfo.Owner, maskInfo.OwnerContext);

                        // Refresh the mask info's Value from the owner's data.
                        // 
                        if (maskInfo.InternalRefreshValue(destinationValue) && !this.inPositionChildElements)
                            this.DirtyChildElements(false);
                    }
                }
            }
		}

		protected override void OnBeforeDraw()
		{
			this.SyncOwnerInfo();
		}

		protected override void OnAfterDraw( ref UIElementDrawParams defaultDrawParams )
		{
			EditInfo info = this.EditInfo;

			if ( info != null )
				info.OnAfterDraw( ref defaultDrawParams );
		}

		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			bool onSpinButton = false;

			if ( null != this.MaskInfo && null != this.MaskInfo.Owner )
			{
				Control c = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );

				if ( null != c && !c.IsDisposed )
				{
					Point p = c.PointToClient( System.Windows.Forms.Control.MousePosition );

					UIElement elem = this.ElementFromPoint( p, UIElementInputType.MouseDoubleClick );

					// A double click on a spin or other button is reported as such, so handlers
					// can tell it apart from a click in the text.
					SpinButtonUIElement spinElem = null == elem ? null : (SpinButtonUIElement)elem.GetAncestor( typeof( SpinButtonUIElement ) );

					ButtonUIElementBase buttonElem = null == elem ? null : (ButtonUIElementBase)elem.GetAncestor( typeof( ButtonUIElementBase ) );
						
					if ( null != spinElem || null != buttonElem )
						onSpinButton = true;
				}
			}
			
			EmbeddableUIElementBase containerElement = this.HighestLevelEmbeddableElement;

			if ( containerElement != null )
				containerElement.RaiseDoubleClickEvent(containerElement, onSpinButton);
		}

		/// <summary>
		/// OnMouseDown processing
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">True if mouse went down on a resizeable border</param>
		/// <param name="captureMouseForElement">An element can request that it be given non-client mouse messages
		/// by setting an element reference here during the OnMouseDown call. This field is ignored if set to null on return
		/// from the call.</param>
		/// <returns>Boolean - true if element processes mouse down and the default processing should be bypassed.</returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// Just fire Mouse down event in design mode
			if ( this.Owner != null && this.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// The down event is raised on the container element, with a flag showing whether a
			// spin or other button was hit. Returning true skips default processing.
			bool onSpinButton = false;

			// Check to see if we have clicked on the spin button
			Point p = new Point( e.X, e.Y );
			UIElement elem = this.ElementFromPoint( p, UIElementInputType.MouseDownUp );

			SpinButtonUIElement spinElem = elem == null ? null : (SpinButtonUIElement)elem.GetAncestor( typeof(SpinButtonUIElement) );
			ButtonUIElementBase buttonElem = elem == null ? null : (ButtonUIElementBase)elem.GetAncestor( typeof(ButtonUIElementBase) );
			
			if ( null != spinElem || null != buttonElem )
				onSpinButton = true;

			EmbeddableUIElementBase containerElement = this.HighestLevelEmbeddableElement;

			if ( containerElement != null && containerElement.RaiseMouseDownEvent( containerElement, e, onSpinButton ) )
				return true;

			return false;
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// Enter and leave redraw the element so hot-tracked borders update, unless the owner
			// suppresses it.
			if ( !this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
				this.DirtyChildElements();
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			if ( !this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
				this.DirtyChildElements();
		}

		// Only draw the back color on the main edit element
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Don't draw background on embedded edit elements when they are in edit mode
			if ( this.HighestLevelEmbeddableElement != this )
				return;
			base.DrawBackColor( ref drawParams );
		}

		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Don't draw background on embedded edit elements when they are in edit mode
			if ( this.HighestLevelEmbeddableElement != this )
				return;

			base.DrawImageBackground( ref drawParams );
		}

		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
            // Only theme if we allow OS theming
            UltraControlBase ultraControl = drawParams.ControlElement.Control as UltraControlBase;
            // Themes are drawn only for an outer, self-bordered, Standard-style element in a
            // control that resolves OS themes. In every other case the normal border drawing is
            // used.
            if ( ultraControl == null || !ultraControl.UseOsThemesResolved )
                return false;

			// Only theme outer borders
			if ( this.HighestLevelEmbeddableElement != this )
				return false;

			// If this element is drawing it's own borders, don't draw the theme.
			if ( !this.DrawOuterBorders )
				return false;

			// Themed borders apply to 'Standard' borderstyle only
			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;
			
			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				state = ThemedEdit.EditState.ReadOnly;
			
			// Disabled is checked after read-only, so a disabled read-only editor draws as
			// disabled.
			if ( this.Owner.IsEnabled( this.OwnerContext ) == false )
				state = ThemedEdit.EditState.Disabled;

            // EditorButtons do not apply hot tracking to the edit area elements, so don't worry about that here
            
			return XPThemes.Edit.DrawEditArea( state, ref drawParams,  this.Rect, drawParams.InvalidRect );
		}

		protected override bool DrawsFocusRect
		{
			get
			{
				// No focus rect is drawn while the container is in edit mode.
				if( this.HighestLevelEmbeddableElement.IsInEditMode )
					return false;
				return this.Owner.ShouldDrawFocus( this.OwnerContext );
			}
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( this.DrawOuterBorders == false )
					return UIElementBorderStyle.None;

				EmbeddableEditorBase editor = this.Editor;
				// Borders are only drawn when this element is the editor's own embeddable element
				// type; derived element types get none.
				if ( null == editor || this.GetType() != editor.GetEmbeddableElementType( ) )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle ds = this.DisplayStyle;

				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
			
				if ( EmbeddableElementDisplayStyle.Standard == ds )
				{
					if ( this.Owner.GetBorderStyle( this.OwnerContext, out borderStyle ) == false )
						borderStyle = UIElementBorderStyle.None;
				}
				// For the listed Office styles, a border only appears when the element is active
				// or hot-tracked, or when its control is disabled. Office2007, Vista,
				// ScenicRibbon, Office2010 and Office2013 always show a border.
				if (ds == EmbeddableElementDisplayStyle.Office2000 ||
					ds == EmbeddableElementDisplayStyle.OfficeXP ||
					ds == EmbeddableElementDisplayStyle.Office2003 ||
					ds == EmbeddableElementDisplayStyle.VisualStudio2005 ||
					ds == EmbeddableElementDisplayStyle.Office2007 ||
					ds == EmbeddableElementDisplayStyle.WindowsVista ||
					ds == EmbeddableElementDisplayStyle.ScenicRibbon ||
					ds == EmbeddableElementDisplayStyle.Office2010 ||
					ds == EmbeddableElementDisplayStyle.Office2013)
				{
					bool fHasBeenActive = ds == EmbeddableElementDisplayStyle.Office2007 ||
						this.DrawAsActive == true ||
						ds == EmbeddableElementDisplayStyle.WindowsVista ||
						ds == EmbeddableElementDisplayStyle.ScenicRibbon ||
						ds == EmbeddableElementDisplayStyle.Office2010 ||
						ds == EmbeddableElementDisplayStyle.Office2013;

					// Check to see if the HighestLevelEmbeddableElement has been disabled
					//
					EmbeddableUIElementBase containerElement = this.HighestLevelEmbeddableElement;
					if ( null != containerElement )
					{
						System.Windows.Forms.Control c =
							containerElement.Owner.GetControl( containerElement.OwnerContext );

						if ( null != c )
						{
							bool isEnabled = c.Enabled;
							if ( !isEnabled )
								fHasBeenActive = true;
						}
					}

					if ( fHasBeenActive )
					{
						if ( ds == EmbeddableElementDisplayStyle.WindowsVista )
						{
							return EditorWithText.CalculateBorderStyle( this );
						}

						const UIElementBorderStyle defaultStyle = UIElementBorderStyle.Solid;

						// Office2000 uses an inset border, and the other Office styles use a solid
						// one. Vista uses the calculated text-editor style instead.
						borderStyle = ds == EmbeddableElementDisplayStyle.Office2000 ? UIElementBorderStyle.Inset :
							defaultStyle;
					}
				}

				return borderStyle;
			}
		}
	}
}
