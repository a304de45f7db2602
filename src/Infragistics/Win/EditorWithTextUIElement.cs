#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel;
using System.Collections.Generic;

using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;

using Infragistics.Win.UltraWinSpellChecker;


#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// Represents a container element for an <see cref="EditorWithText"/>.
	/// </summary>
	/// <seealso cref="EditorWithText"/>
	public class EditorWithTextUIElement : UltraWinEditors.EmbeddableEditorButtonUIElementBase
	{
		internal const int interElementPadding = 1;
		private bool mouseOver;
		private EditorWithText editorWithText;
		private bool inPositionChildElements;
		private object lastValue;
		private string lastFormat;
		private IFormatProvider lastFormatProvider;

		/// <summary>The editor the element draws, as an EditorWithText.</summary>
		internal EditorWithText EditorWithText
		{
			get { return this.editorWithText; }
		}

		private void PositionInkButtonElement(
			EditorWithText editorWithText, 
			EditorWithTextDisplayTextUIElement textUI, 
			UIElement oldInkBtnElement,
			bool isDropDownList,
			bool isInEditMode
			)
		{
			IInkProvider inkProvider = this.InkProvider;
			if (editorWithText.ResolveShowInkButton(inkProvider, this.Owner, this.OwnerContext) &&
				editorWithText.ShouldDisplayTextElement( this.Owner, this.OwnerContext )  &&
				!isDropDownList &&
				this.IncludeEditElements
				)
			{
				// OK, show ink button
				InkEditorPopupButtonUIElement inkButtonElement = inkProvider.GetInkEditorPopupButtonUIElement( this, oldInkBtnElement );
				if (inkButtonElement != null)
				{
					Rectangle textRect =  textUI.Rect;
					Rectangle rect = textRect;

					Size buttonSize;

					if ( this.AreTouchMetricsEnabled == false )
					{
						// Without touch metrics the button is limited to a square as high as the
						// text rect; with touch metrics its width is unlimited.
						buttonSize = inkProvider.GetInkEditorPopupButtonSize(new Size(textRect.Height, textRect.Height ));
					}
					else
					{
						buttonSize = inkProvider.GetInkEditorPopupButtonSize(new Size( int.MaxValue, textRect.Height) );
					}
					

					// The button takes the right end of the text rect, and the text element is
					// narrowed by the button's width.
					rect.X =  rect.Right - buttonSize.Width;
					rect.Width = buttonSize.Width;
					
					// center vertically
					rect.Y+=(rect.Height-buttonSize.Height)/2;
					rect.Height = buttonSize.Height;

					inkButtonElement.Rect = rect;
					textUI.Rect = new Rectangle( textRect.Location, new Size( textRect.Width -rect.Width, textRect.Height) );

					// Make room for the button in the text box. In RTL mode the text box
					// is shifted so the button stays on the left.
					//
					if ( editorWithText != null
						&&
						isInEditMode )
					{
						bool isRightToLeft = this.RightToLeftResolved;
						if ( !isRightToLeft )
							editorWithText.TextBoxRect = new Rectangle(
								editorWithText.TextBoxRect.Location,
								new Size( editorWithText.TextBoxRect.Width - rect.Width, editorWithText.TextBoxRect.Height )
								);
						else
							editorWithText.TextBoxRect = new Rectangle(
								editorWithText.TextBoxRect.X + rect.Width,
								editorWithText.TextBoxRect.Y,
								editorWithText.TextBoxRect.Width - rect.Width,
								editorWithText.TextBoxRect.Height
								);
					}

					this.ChildElements.Add( inkButtonElement );
				}
			}
		}


		/// <summary>
		/// Initializes a new <see cref="EditorWithTextUIElement"/>
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The inner owner to bind this UIElement to.</param>
        /// <param name="editor">The underlying editor</param>
		/// <param name="ownerContext">The context to which the inner owner will be bound to.</param>
		/// <param name="includeEditElements"></param>
		/// <param name="reserveSpaceForEditElements"></param>
		/// <param name="drawOuterBorders"></param>
		/// <param name="isToolTip"></param>
		public EditorWithTextUIElement(
			UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			EmbeddableEditorBase editor,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip
			) : base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
			this.editorWithText = editor as EditorWithText;

		}

		
		private class CachedAppearanceData
		{
			public AppearanceData		ResolvedAppearance;
			public AppearancePropFlags  UnresolvedProps;

			public CachedAppearanceData( ref AppearanceData resolvedAppearance, ref AppearancePropFlags unresolvedProps )
			{
				this.ResolvedAppearance = resolvedAppearance;
				this.UnresolvedProps	= unresolvedProps;
			}
		}

		private CachedAppearanceData cachedAppearance;

		private int cachedAppearanceVersion;
		
		/// <summary>
		/// Called after the appearance has been resolved.
		/// </summary>
		/// <param name="appearance">The appearance that has been resolved.</param>
		/// <param name="requestedPropFlags">The props that have been resolved</param>
		override protected void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Check for a cached appearance during a draw operation.
			//
			if ( this.cachedAppearance != null && this.cachedAppearanceVersion == ControlElement.DrawingVersion )
			{
				appearance = this.cachedAppearance.ResolvedAppearance;
				requestedPropFlags &= this.cachedAppearance.UnresolvedProps;
				return;
			}



			bool isDrawing = this.IsDrawing;
			AppearancePropFlags orginalFlags = requestedPropFlags;

			// While drawing, every render and cursor property is resolved at once so the result
			// can be cached whole for later calls in the same pass, whatever they request.
			if ( isDrawing )
			{
				requestedPropFlags = AppearancePropFlags.AllRenderAndCursor;
			}

			// Added tooltip support in the editors
			//
			EmbeddableUIElementBase highestLevelEmbeddableElement = this.HighestLevelEmbeddableElement;
			if ( highestLevelEmbeddableElement.IsToolTip )
				EmbeddableEditorBase.ApplyToolTipAppearance( ref appearance, ref requestedPropFlags, this );

			bool isHotTracking = this.IsHotTracking;

			bool isInEditMode = highestLevelEmbeddableElement.IsInEditMode;
			
			// The null text appearance should only be resolved for this element
			// when not in edit mode.
			//
			if ( !isInEditMode )
				this.editorWithText.ResolveNullTextAppearance( ref appearance, ref requestedPropFlags, (this.Owner), this.OwnerContext, isHotTracking );

			AppearancePropFlags hasBeenSetFlagsForEditAreaState = 0;
			// For a nested element, the disabled back colors are held back from the owner's
			// resolution and put back into the request afterwards, so the element that owns the
			// background decides them.
			if ( highestLevelEmbeddableElement != this )
			{
				hasBeenSetFlagsForEditAreaState = requestedPropFlags &
					(AppearancePropFlags.BackColorDisabled |
					AppearancePropFlags.BackColorDisabled2);

				requestedPropFlags &= ~hasBeenSetFlagsForEditAreaState;
			}

			// Any props set from the validation should not be reset outside the validation.
			//
			this.ValidatorManager.MergeErrorAppearance( this, ref appearance, ref requestedPropFlags );
			
			bool alreadyResolved = this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Text, isHotTracking );

			// Restores the disabled back color flags held back above so the later merges can still
			// resolve them.
			requestedPropFlags |= hasBeenSetFlagsForEditAreaState;

			EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );
			EmbeddableEditorBase.MergeDisplayStyleAppearance( displayStyle, ref appearance, ref requestedPropFlags, this );
			
			EmbeddableEditorBase.MergeThemedEditAreaAppearance( this, ref appearance, ref requestedPropFlags );

			if ( !alreadyResolved )
				EditorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );

			// The text box drawn over the element in edit mode needs a solid, gradient-free
			// background to match it.
			if ( isInEditMode && this.editorWithText != null && this.editorWithText.DisplaysTextBoxWhenInEditMode( this ) )
			{
				EditorWithText.MakeAppearanceOpaque( ref appearance );
				appearance.BackGradientStyle = GradientStyle.None;
			}
			
			// If this is not the highest level element then the highest level element is going to draw
			// the background. So reset back color related flags.
			//
			if ( highestLevelEmbeddableElement != this )
			{
				if ( ! this.IsInEditMode || !this.editorWithText.DisplaysTextBoxWhenInEditMode( this ) )
				{
					requestedPropFlags &= ~AppearancePropFlags.BackColor;
					appearance.BackColor = Color.Transparent;
					appearance.BackColor2 = Color.Transparent;
					requestedPropFlags &= ~AppearancePropFlags.BackHatchStyle;
					requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
					appearance.BackColorDisabled = Color.Transparent;

				}
				
			}

			// If the border color wasn't resolved yet, use the window frame color.
			//
			if ( ( requestedPropFlags & AppearancePropFlags.BorderColor ) != 0 )
			{
				appearance.BorderColor = SystemColors.WindowFrame;
				// The flag is known to be set here, so XOR clears it, marking the border color as
				// resolved.
				requestedPropFlags = requestedPropFlags ^ AppearancePropFlags.BorderColor;
			}

            // Cache the appearance during draw to minimize unnecessary resolution of the 
            // appearance and merging of the display style and edit area appearance.
            //
            if ( isDrawing )
            {
                // The cache keeps the flags left unresolved after the full request; the caller's
                // request is then narrowed back to what it originally asked for.
                this.cachedAppearance = new CachedAppearanceData(ref appearance, ref requestedPropFlags);

                // make sure to restore the props being requested and record the
                // current element version
                requestedPropFlags &= orginalFlags;
                this.cachedAppearanceVersion = ControlElement.DrawingVersion;
            }
		}

		
        #region CustomCursor

        /// <summary>
        /// Returns the <see cref="Cursor"/> to display mouse pointer when it is over the <b>ElementRectangle</b>.
        /// </summary>
        /// <value>A Cursor value.</value>
        public override Cursor Cursor
        {
            get
            {
                if ( false == Owner.UseDefaultEditorCursor( OwnerContext ) )
                    return base.Cursor;

                if ( !Owner.IsEnabled( OwnerContext ) || DefaultableBoolean.False == Owner.DrawAsActive( OwnerContext ) )
                    return base.Cursor;

                if ( !Owner.MustSelectFromList( OwnerContext ) )
                {
                    AppearanceData appData = new AppearanceData( );
                    AppearancePropFlags flags = AppearancePropFlags.Cursor;
                    this.InitAppearance( ref appData, ref flags );

                    // The I-beam is used only when no cursor is resolved and the mouse is over
                    // this element itself; if the last entered element is a child other than the
                    // text element, the base cursor is kept.
                    if ( null == appData.Cursor && this.mouseOver )
                    {
                        bool shouldRestoreCursor = false;

                        if ( this.HasChildElements )
                        {
                            ControlUIElementBase controlElement = this.ControlElement;
                            UIElement element = controlElement.LastElementEntered;

                            if ( null != element && this != element
                                && !( element is EditorWithTextDisplayTextUIElement ) )
                                shouldRestoreCursor = true;
                        }

                        if ( !shouldRestoreCursor )
                            return Cursors.IBeam;
                    }
                }

                return base.Cursor;
            }
        }
        #endregion //CustomCursor

		/// <summary>
		/// Draws the back color of the element. In edit mode the resolved back color
		/// is drawn directly.
		/// </summary>
		/// <param name="drawParams">the paramters used to draw this element</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( this.IsInEditMode && this.editorWithText != null && !this.editorWithText.IsDropDownList( this.Owner, this.OwnerContext ) )
			{
				AppearanceData appearanceData = new AppearanceData();
				AppearancePropFlags propFlags = AppearancePropFlags.BackColor | AppearancePropFlags.BackColorDisabled;
				this.InitAppearance( ref appearanceData, ref propFlags );

				DrawUtility.DrawBackColor(drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, 
					drawParams.Graphics, 
					ref appearanceData, 
					drawParams.ElementDrawingRect, 
					drawParams.InvalidRect, 
					this.Enabled, 
					drawParams.AlphaBlendMode, 
					false);
			}
			else
                base.DrawBackColor( ref drawParams );
		}

		internal void InternalSetLastValue( object lastValue, string format, IFormatProvider formatProvider )
		{
			this.lastValue = lastValue;
			this.lastFormatProvider = formatProvider;
			this.lastFormat = format;
		}
		/// <summary>
		/// Called immediately after an element is drawn.
		/// </summary>
		protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
		{
			base.OnAfterDraw(ref defaultDrawParams);
            
            // Clear cached appearances.
            //
			this.cachedAppearance = null;
		}
        
        /// <summary>
        /// Called before an element is drawn. Dirties the child elements if the value
        /// or the format information has changed.
        /// </summary>
        protected override void OnBeforeDraw( )
        {
			// we need to dirty the child elements if anything has changed.
            if ( null != this.Owner && !this.IsInEditMode )
            {
                string newLastFormat;
                IFormatProvider newLastFormatProvider;
                object newLastValue = this.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext );
                this.Owner.GetFormatInfo(this.OwnerContext, out newLastFormat, out newLastFormatProvider);

				// Reference equality covers null on both sides and Equals covers boxed values;
				// when value, format and provider are all unchanged the child elements are not
				// dirtied.
				if ( this.lastFormat == newLastFormat
					&&
					this.lastFormatProvider == newLastFormatProvider
					&&
					(
					this.lastValue == newLastValue 
					|| 
					(this.lastValue != null && this.lastValue.Equals( newLastValue ))
					)
					)
					return;
				this.lastValue          = newLastValue;
                this.lastFormat         = newLastFormat;
                this.lastFormatProvider = newLastFormatProvider;
            }

			// Drawing can start while child elements are being positioned; setting the dirty flag
			// then would make the layout run again.
			if ( ! this.inPositionChildElements )
				this.childElementsCollectionDirty = true;

            base.OnBeforeDraw( );
        }

        /// <summary>
        /// Sets the position for the child elements. This operation must be performed immediately before drawing.
        /// </summary>
		protected override void PositionChildElements()
		{
			// Re-entrancy guard: calls made during positioning can lead back here. The finally
			// block always clears the flag, even when an exception is thrown.
			if(this.inPositionChildElements)
				return;

			try
			{
				this.inPositionChildElements = true;

				// let the editor position any child elements within
				//
				EditorWithText editorWithCheckInternal = this.Editor as EditorWithText;
				if ( editorWithCheckInternal != null )
				{
					string textString = editorWithCheckInternal.GetElementText( this.HighestLevelEmbeddableElement, false );

					// create/reuse the EditorWithTextDisplayTextUIElement
					//
					EditorWithTextDisplayTextUIElement textUI = (EditorWithTextDisplayTextUIElement)UIElement.ExtractExistingElement(this.childElementsCollection, typeof(EditorWithTextDisplayTextUIElement), true );

					if ( textUI == null )
						textUI = new EditorWithTextDisplayTextUIElement( this, textString );
					else
					{
						textUI.Text = textString;
						textUI.MultiLine = false;
						textUI.WrapText  = false;
						textUI.Padding   = new Size( 0, 0 );
						textUI.HotkeyPrefix = HotkeyPrefix.None;
					}

					// The old children are detached so ExtractExistingElement can reuse matching
					// elements; children not added again below are dropped.
					UIElementsCollection oldElements = this.childElementsCollection;
					this.childElementsCollection = null;

					AppearanceData appData = new AppearanceData();

					AppearancePropFlags flags = 0;

					// The whole appearance is used, so request all render properties.
					// 
					flags = AppearancePropFlags.AllRender;

					this.InitAppearance( ref appData, ref flags );

					Control control = this.Owner.GetControl( this.OwnerContext );

					// calculate the tabstops
					//
					if (control != null)
					{
						Graphics grfx = DrawUtility.GetCachedGraphics(control);
						SizeF tabSize;

						Font tabFont = control.Font;
						Font newFont = appData.CreateFont(tabFont);

						if (newFont != null)
							tabFont = newFont;

						try
						{
							// One tab stop equal to the width of a tab character in the resolved
							// font. The temporary font and the cached graphics are released in
							// finally, even if measuring throws.
							tabSize = grfx.MeasureString( "\t", tabFont );
							float[] tabStops = { tabSize.Width };
							textUI.FirstTabOffset = 0;
							textUI.TabStops		  = tabStops;
						}
						finally
						{
							DrawUtility.ReleaseCachedGraphics(grfx);

							if (newFont != null)
								newFont.Dispose();
						}
					}

					textUI.TrackTextArea = this.Owner.DesignMode;

					Rectangle rect = ClientRect;

                    EmbeddableElementDisplayStyle localDisplayStyle = Owner.GetDisplayStyle(OwnerContext);                    

					if (localDisplayStyle == EmbeddableElementDisplayStyle.WindowsVista &&
						this.Owner.MustSelectFromList( this.OwnerContext ))
					{
						// get the width of the button and then deflate our rect by
						// it plus 2 pixels to accomodate the small gap that is drawn
						// between the host and the button.
						int buttonWidth = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth( localDisplayStyle, this );
						// The Vista drop-down button is drawn outside this rect, with a 2-pixel
						// gap between the host and the button.
						rect.Width -= buttonWidth + 2;
					}

                    ICollection editorButtonElements = CreateEditorElements(ref rect, oldElements);


					ICollection buttonElements = null;

					// create the button(s)
					if (this.IncludeEditElements || this.ReserveSpaceForEditElements)
					{
                        buttonElements = this.CreateButtonElements(ref rect, this.IncludeEditElements, localDisplayStyle, rect, oldElements );                        
					}

					UIElement inkBtnElement = UIElement.ExtractExistingElement( oldElements, typeof(InkEditorPopupButtonUIElement), false, null ) as UIElement;

					EditorWithTextOverflowIndicatorUIElement overflowIndicatorUIElement 
						= UIElement.ExtractExistingElement( oldElements, typeof(EditorWithTextOverflowIndicatorUIElement), false, null ) as EditorWithTextOverflowIndicatorUIElement;
	
					ImageUIElement imageUIElement = UIElement.ExtractExistingElement( oldElements, typeof(ImageUIElement), true ) as ImageUIElement;

					// add the editor specific elements
					//
					if ( null != editorButtonElements )
					{
						foreach( UIElement uiElement in editorButtonElements )
							this.ChildElements.Add( uiElement );
					}

					// add the button elements
					// 
					if ( null != buttonElements )
					{
						foreach( UIElement uiElement in buttonElements )
							this.ChildElements.Add( uiElement );
					}

					System.Drawing.Image image = this.GetImage( textString, ref appData );

					ImageUIElement displayImageElement = null;

					int adjustment = 0;
					// display the image if there is one
					//
					if ( image != null )
					{
						displayImageElement = imageUIElement;

						if (displayImageElement == null)
							displayImageElement = new ImageUIElement(this, image);
						else
						{
							displayImageElement.Image = image;
							displayImageElement.ColorMaps = null;
						}
						
						// set the image's transparent color
						//
						Color transparentColor = this.Owner.GetImageTransparentColor(this.OwnerContext);
						if (transparentColor != Color.Transparent)
						{
							ColorMap[] colorMap = new ColorMap[1];
							colorMap[0] = new ColorMap();
							colorMap[0].NewColor = Color.Transparent;
							colorMap[0].OldColor = transparentColor;
							displayImageElement.ColorMaps = colorMap;
						}

						Size imageSize;
						GetImageSize( image, out imageSize );

						displayImageElement.Scaled = true;
						Rectangle imgRect = new Rectangle( rect.Left, rect.Top, imageSize.Width, imageSize.Height );

						this.ChildElements.Add(displayImageElement);

						DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imgRect, rect );
						DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imgRect, rect );

						// Moves a left- or right-aligned image one pixel away from the edge.
						if (appData.ImageHAlign == HAlign.Left)
							imgRect.Offset(1, 0);
						else if (appData.ImageHAlign == HAlign.Right)
							imgRect.Offset(-1, 0);

						displayImageElement.Rect = imgRect;

						// Shifts the edit text box one more pixel when an image is shown.
						adjustment = 1;
					}

					int imageWidth = this.GetLargestImageWidth();		

					// when the text is aligned right we should make sure
					// to leave some space so the text cursor doesn't
					// extend into it when the box is empty.
					// 
					int textCursorBoost = 0;
					EmbeddableUIElementBase highestLevelElement = this.HighestLevelEmbeddableElement;

					// With GDI text and right-aligned text, two pixels are kept free at the right
					// so the caret does not run into the edge when the box is empty.
					if ( appData.TextHAlign == HAlign.Right 
						&& highestLevelElement != null 
						&& !highestLevelElement.UseGdiPlus )
						textCursorBoost = 2;

					if ( appData.ImageHAlign == HAlign.Center )
					{
						textUI.Rect = rect;
					}
					else if ( displayImageElement != null ) 
					{
						Rectangle newRect = rect;

						int tcr = 1;

						Rectangle  ir = displayImageElement.Rect;
						// The text width leaves room for the wider of this image and the largest
						// value-list image, plus one pixel on each side; e.g. a 100-pixel rect
						// with a 16-pixel image leaves 82, or 80 with the caret boost.
						int width = rect.Width - ( Math.Max( ir.Width, imageWidth ) + tcr * 2 );
						width -= textCursorBoost; //adjust for the text cursor

						if ( appData.ImageHAlign == HAlign.Right)
							newRect = new Rectangle( rect.Left, rect.Top, width, rect.Height );
						else
							newRect = new Rectangle( System.Math.Max( ir.Right, ir.Left + imageWidth ) + tcr, rect.Top, width, rect.Height);

						textUI.Rect = newRect;
					}
					else if ( displayImageElement == null ) 
					{
						int additionalTextCursorBoost = 2;

						if ( ! editorWithCheckInternal.DisplaysTextBoxWhenInEditMode( this ) )
							additionalTextCursorBoost = 0;

						if ( appData.ImageHAlign == HAlign.Right )
						{
							// With no value-list images, no extra gap is kept on the right.
							if ( imageWidth == 0 )
								additionalTextCursorBoost = 0;

							textUI.Rect = new Rectangle( rect.Left, 
								rect.Top, 
								rect.Width - imageWidth - additionalTextCursorBoost - textCursorBoost, 
								rect.Height );
						}
						else
						{
							textUI.Rect = new Rectangle( rect.Left +imageWidth + additionalTextCursorBoost, 
								rect.Top, 
								rect.Width - imageWidth - additionalTextCursorBoost - textCursorBoost, 
								rect.Height );
						}
					}


					bool showHotkeyPrefix = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
					textUI.HotkeyPrefix = showHotkeyPrefix ? HotkeyPrefix.Show : HotkeyPrefix.None;

					// Added support for word wrap.
					//
					bool isMultiLine = ( this.IsToolTip ? true : this.Owner.IsMultiLine( this.OwnerContext ) );
					textUI.MultiLine = isMultiLine;

					Size padding;
					if ( Owner.GetPadding(OwnerContext, out padding ) )
					    textUI.Padding   = padding;

					textUI.WrapText = this.IsToolTip || ( this.Owner.WrapText( this.OwnerContext ) && isMultiLine );
					if ( isMultiLine )
						textUI.TextVAlign = VAlign.Top;
					else
						textUI.TextVAlign = VAlign.Default;

					// if we are in edit mode set the environment and point the
					// editor with text at our textbox

					bool isDropDownList = editorWithCheckInternal.IsDropDownList( this.Owner, this.OwnerContext );
					bool inEditMode = this.IsInEditMode;

					// While the editor is still entering edit mode, no text box rect is computed
					// and no text element is added.
					if ( inEditMode && ! isDropDownList && ! editorWithCheckInternal.isInOnBeforeEnterEditMode )
					{
						// With GDI+ the text box is shifted two more pixels; with GDI, or when the
						// owner keeps the editor always in edit mode, only the image adjustment
						// applies.
						int deltaX = adjustment + 2;
						int deltaY = 0;

						if ( ! this.UseGdiPlus || this.Owner.IsEditorAlwaysInEditMode( this.Editor ) )
							deltaX = adjustment;

						Rectangle drawingRect = textUI.DrawingRect;

						// save textbox rect and pass it when positioning native TextBox
						editorWithCheckInternal.TextBoxRect = new Rectangle( drawingRect.Left + deltaX + padding.Width, 
							drawingRect.Top + deltaY + padding.Height, 
							drawingRect.Width - deltaX - padding.Width * 2, 
							drawingRect.Height - deltaY - padding.Height * 2 + this.SpellCheckerOffset );

						Rectangle textBoxRect = editorWithCheckInternal.TextBoxRect;
						// The text box is kept inside the clip rect, so it cannot extend past a
						// partly visible cell.
						this.ConstrainRectToClipRect( ref textBoxRect );
						editorWithCheckInternal.TextBoxRect = textBoxRect;
					}
					else if ( editorWithCheckInternal.ShouldDisplayTextElement( this.Owner, this.OwnerContext ) )
					{
						this.ChildElements.Add( textUI );
					}

					// Must come after the text box rect is set, because the ink button shrinks
					// that rect.
					this.PositionInkButtonElement( editorWithCheckInternal, textUI, inkBtnElement, isDropDownList, inEditMode );

					// If we are in an edit mode then reposition the Textbox if its position changed.
					//
					if ( ! isDropDownList && editorWithCheckInternal != null && inEditMode )
					{
						EmbeddableTextBox editor = editorWithCheckInternal.TextBox;

						editor.ApplyAppearance( );

						// The native control is moved only when its bounds differ, and never
						// during an auto-size edit.
						if ( editorWithCheckInternal.TextBoxRect != editor.Bounds 
							&& !editor.AutoSizeEditInfo.ProcessingAutoEdit )
							editor.PositionControl( editorWithCheckInternal.TextBoxRect );
					}

					bool hasTextElement = this.GetDescendant( typeof( EditorWithTextDisplayTextUIElement ) ) != null;
					bool showOverflowIndicator;
					bool showOverflowToolTip;
					Image overflowIndicatorImage;
					this.Owner.ShouldShowOverflowIndicator( this.OwnerContext, out showOverflowIndicator, out showOverflowToolTip, out overflowIndicatorImage );

					// Measured without the clip rect, so only text larger than its own area shows
					// the indicator, not text hidden by scrolling.
					bool displayOverflowIndicator = hasTextElement && showOverflowIndicator
						&& !this.Rect.IsEmpty
						&& !this.IsDataFullyVisibleHelper( false );

					if ( this.HighestLevelEmbeddableElement != null && this.HighestLevelEmbeddableElement.IsToolTip )
						displayOverflowIndicator = false;

					if ( displayOverflowIndicator )
					{
						// A 15x13 indicator at 96 DPI, scaled to the control's DPI.
						int indicatorHeight = DpiUtilities.ConvertToScaledDpi( control, 13 );
						int indicatorWidth = DpiUtilities.ConvertToScaledDpi( control, 15 );

						// make room for the indicator
						Rectangle textUIElRect = textUI.Rect;
						textUI.Rect = new Rectangle( textUIElRect.Location, new Size( textUIElRect.Width - indicatorWidth, textUIElRect.Height ) );

						string ttip         = editorWithCheckInternal.GetElementText( this, false );

						EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );
						ToolTipDisplayStyle toolTipDisplayStyle = GetToolTipDisplayStyle( displayStyle );

						EditorWithTextOverflowIndicatorUIElement ttPopup = null;
						if ( null == overflowIndicatorUIElement )
							ttPopup = new EditorWithTextOverflowIndicatorUIElement( this, ttip, toolTipDisplayStyle );
						else
						{
							ttPopup = overflowIndicatorUIElement;
							ttPopup.Initialize( ttip, toolTipDisplayStyle );
						}

						// Make sure the editor is clear of images that match an old dpi.
						int dpi = DpiUtilities.GetControlDpi( control );
						// Cached images made at an earlier DPI are dropped before the indicator
						// image is taken from the style cache.
						editorWithCheckInternal.VerifyDpi( dpi );

						object overflowIndicatorImageObj;
						if ( !editorWithCheckInternal.StylePropertyCache.GetCachedProperty( this.Owner, this.OwnerContext, StylePropertyCache.Property.Editor_OverflowIndicatorImage, out overflowIndicatorImageObj ) )
						{
							Image defaultOverflowIndicatorImage = editorWithCheckInternal.GetOverflowIndicatorImageDefault( new Size( indicatorWidth, indicatorHeight ) );
							overflowIndicatorImageObj = editorWithCheckInternal.StylePropertyCache.CachePropertyValue( this.Owner, this.OwnerContext, StylePropertyCache.Property.Editor_OverflowIndicatorImage, overflowIndicatorImage, null, defaultOverflowIndicatorImage );
						}

						ttPopup.Image = (Image)overflowIndicatorImageObj;

						// position the indicator after the text, vertically centered
						textUIElRect = textUI.Rect;
						Rectangle rtImg = new Rectangle( textUIElRect.Right, textUIElRect.Y, indicatorWidth, indicatorHeight );

						DrawUtility.AdjustVAlign( VAlign.Middle, ref rtImg, textUI.RectInsidePadding );

						ttPopup.Rect   = rtImg;
						this.ChildElements.Add( ttPopup );
					}
				}
			}
			finally
			{
				this.inPositionChildElements = false;
			}
        }
		
		private void ConstrainRectToClipRect( ref Rectangle rect )
		{
				Rectangle r = this.DrawingClipRect;
				int left = Math.Max( rect.Left, r.Left );
				int top  = Math.Max( rect.Top,  r.Top );
				int right = Math.Min( rect.Right, r.Right );
				int bottom = Math.Min( rect.Bottom, r.Bottom );
				rect = new Rectangle(left, top, right - left, bottom - top);
		}
		/// <summary>
		/// Returns or set a boolean indicating whether the element is enabled. Note, this property is not inherited
		/// by the node's descendants.
		/// </summary>
		/// <value>The enabled value. Enabled are <b>true</b>, disabled are <b>false</b>.</value>
		/// <remarks>
		/// <p class="body">
		/// Note that this property is not inherited by the node's child nodes.
		/// </p>
		/// </remarks>
		public override bool Enabled
		{
			get
			{
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			
			set
			{
				base.Enabled = value;
			}
		}

		// Sets the hasAttemptedEditMode to true so we can find out later
		// if the EnterEditMode call failed.
		//
		internal override void OnBeforeEnterEditMode()
		{
			this.hasAttemptedEditMode = true;
		}
		
		// This needs to be a data member because we need to be able to access that
		// from the OnBeforeEnterEditMode method to test if EnterEditMode in the
		// OnMouseDown below fails.
		//
		private bool hasAttemptedEditMode = false;
		
		/// <summary>
		/// Notifies the element that a mouse down has occured.
		/// </summary>
		/// <param name="e">The mouse event args.</param>
		/// <param name="adjustableArea">Indicates whether the mouse point is over an adjustable (resizable) area.</param>
		/// <param name="captureMouseForElement">The element for which mouse should be captured until the mouse is released.</param>
		/// <returns>Returns <b>true</b> if further processing by other elements should be halted.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			EmbeddableUIElementBase highestLevelEmbeddableElement = this.HighestLevelEmbeddableElement;
			EmbeddableMouseDownEventArgs mdEventArgs = new EmbeddableMouseDownEventArgs( highestLevelEmbeddableElement, false, e, false, false );

			if ( this.editorWithText.DisplaysTextBoxWhenInEditMode( this ) )
				this.editorWithText.EnteringEditFromMouseClick = true;
			else
				this.editorWithText.EnteringEditFromMouseClick = false;


			// forward the message
			//
			this.hasAttemptedEditMode = false;
			// OnBeforeEnterEditMode sets hasAttemptedEditMode while this call runs; if it is set
			// and edit mode was not entered, the click is passed up to outer elements.
			bool retVal = this.OnMouseDown( mdEventArgs, adjustableArea, ref captureMouseForElement );

			// Return true if the EnterEditMode call from the OnMouseDown call failed so
			// that elements further up in the hierarchy can handle the click.
			//
			if ( this.hasAttemptedEditMode && !this.IsInEditMode )
				return true;

			if ( e.Button == MouseButtons.Left )
			{
				EditorWithText editorWithTextLocal = this.Editor as EditorWithText;

                if (!this.IsInEditMode && (this.Owner.EnterEditModeOnClick(this.OwnerContext)))
                {
                    editorWithTextLocal.EnterEditMode(this.HighestLevelEmbeddableElement);

                    if (editorWithTextLocal.IsInEditMode
                         && editorWithTextLocal.ElementBeingEdited == this.HighestLevelEmbeddableElement
                         && this.editorWithText.TextBox.Focused == false)
                    {
                        Control ctrl = this.HighestLevelEmbeddableElement.Owner.GetControl(this.HighestLevelEmbeddableElement.OwnerContext);

						// If the control cannot take focus, edit mode is left again so the editor
						// does not stay in edit mode without focus.
						if (ctrl != null && false == ctrl.Focus())
							editorWithTextLocal.ExitEditMode(true, true);
                    }
                }

				// When edit mode has not been entered, the mouse-down args decide whether the
				// click is handled.
				if ( mdEventArgs.EmbeddableElement.IsInEditMode == false )
					return mdEventArgs.EatMessage;

                // drop down the list if the editor is a drop down list
				//
				bool droppedDown = false;
				if ( this.IsInEditMode 
					&& this.editorWithText.IsDropDownList( this.Owner, this.OwnerContext )
					&& this.editorWithText.DisplayDropDownListOnMouseDown( this.Owner, this.OwnerContext ) )
				{
					droppedDown = this.Editor.DropDown();
				}

				if ( droppedDown )
					mdEventArgs.EatMessage = true;

				return mdEventArgs.EatMessage;
			}

			return retVal;
		}
		
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return EditorWithText.CalculateBorderStyle( this );
			}
			// The border style is always calculated by the editor; values set here are ignored.
			set
			{
			}
		}

        #region GetImage

        internal System.Drawing.Image GetImage(string text, ref AppearanceData appData)
        {
            bool       isInEditMode = this.IsInEditMode;
            IValueList valueList = this.editorWithText.GetValueList(this);
            bool isValueProvidedByCheckedItems = this.IsValueProvidedByCheckedItems();

            // Without a value list or with checked items, just return the image set on the appearance.
            //
            if (valueList == null || isValueProvidedByCheckedItems)
                return this.GetImageFromAppearanceData(ref appData);

            // A centered image would sit under the text box in edit mode, so no image is shown.
            if (isInEditMode && appData.ImageHAlign == HAlign.Center && valueList.ShouldDisplayText == true)
                return null;

            if (!valueList.ShouldDisplayImage)
                return null;

            int index = -1;

            // if we are in editmode start with the valuelist's selected index
            //
            if (isInEditMode && !this.Editor.IsEnteringEditMode)
            {
                index = valueList.SelectedItemIndex;

                if (index > -1)
                {
                    object editorValue = this.Editor.IsValid ? this.Editor.Value : null;

                    if (editorValue != null)
                    {
                        object item1 = valueList.GetValue(index);

                        // The selected index can refer to a different item from the current value;
                        // the index is then looked up from the value instead.
                        if (!Object.Equals(item1, editorValue))
                            valueList.GetText(editorValue, ref index);
                    }
                }
            }
            else
            {
                // use the item index stored as the editor context
                //
                object editorContext = this.Owner.GetEditorContext(this.OwnerContext);

                // Outside edit mode, an item index saved by an earlier call through
                // SetEditorContext is used.
                if (editorContext is int)
                    index = (int)editorContext;
            }


            // if we have a valid index item resolve its appearance
            //
            if (index > -1 && index < valueList.ItemCount)
            {
                AppearancePropFlags propFlags = AppearancePropFlags.Image;

                valueList.ResolveItemAppearance(index, ref appData, ref propFlags, this.GetComponentRole());

                return this.GetImageFromAppearanceData(ref appData);
            }

            System.Drawing.Image originalImage = this.GetImageFromAppearanceData(ref appData);

            // The appearance image is kept as a fallback and cleared so that only an item's own
            // image counts as a match below.
            appData.Image = null;

            System.Drawing.Image lookupImage = null;

            // try to lookup the item text only if the valuelist
            // is set to display text in the edit area
            //
            if (valueList.ShouldDisplayText)
            {
                index = -1;
                valueList.GetValue(text, ref index);

                if (index > -1 && index < valueList.ItemCount)
                {
                    AppearancePropFlags propFlags = AppearancePropFlags.Image;

                    valueList.ResolveItemAppearance(index, ref appData, ref propFlags, this.GetComponentRole());

                    if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
                        lookupImage = this.GetImageFromAppearanceData(ref appData);
                }
            }
            else if (isInEditMode)
            {
                if (valueList.SelectedItemIndex > -1 && valueList.SelectedItemIndex < valueList.ItemCount)
                {
                    AppearancePropFlags propFlags = AppearancePropFlags.Image;

                    valueList.ResolveItemAppearance(valueList.SelectedItemIndex, ref appData, ref propFlags, this.GetComponentRole());

                    if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
                        lookupImage = this.GetImageFromAppearanceData(ref appData);
                }
            }
            else
            {
                // Get the value from the owner rather than relying on the editor value.
                //
                object editorValue = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);


                index = -1;
                valueList.GetText(editorValue, ref index);

                if (index > -1)
                {
                    AppearancePropFlags propFlags = AppearancePropFlags.Image;

                    valueList.ResolveItemAppearance(index, ref appData, ref propFlags, GetComponentRole());

                    if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
                        lookupImage = this.GetImageFromAppearanceData(ref appData);
                }
            }

            // store the index of the item so we can give some context
            // to our image resolution
            if (index > -1)
                this.Owner.SetEditorContext(this.OwnerContext, index);

            // fall back to the image from the appearance
            //
            if (lookupImage == null)
                lookupImage = originalImage;

            return lookupImage;
        }

        internal System.Drawing.Image GetImageFromAppearanceData( ref AppearanceData appData )
        {
            if ( ! appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
                return null;

            if ( appData.Image is System.Drawing.Image )
                return appData.Image as System.Drawing.Image;
            else if ( this.HighestLevelEmbeddableElement == null
                || this.HighestLevelEmbeddableElement.Owner == null )
                return null;
            else
            {
                ImageList imageList = this.HighestLevelEmbeddableElement.Owner.GetImageList( this.OwnerContext );
                return appData.GetImage(imageList);
            }

        }

        #endregion //GetImage

		/// <summary>
		/// Returns true if element is in edit mode.
		/// </summary>
		public override bool IsInEditMode	
		{ 
			get
			{
				if ( !this.Editor.IsInEditMode )
					return false;

				return this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited;
			}
		}

		internal void GetImageSize( System.Drawing.Image img, out System.Drawing.Size imageSize )
		{
			System.Drawing.Size originalImageSize = img != null ? img.Size : System.Drawing.Size.Empty;
			this.GetImageSize( originalImageSize, out imageSize );
		}

		internal void GetImageSize( System.Drawing.Size originalImageSize, out System.Drawing.Size imageSize )
		{
			// if the image size is zero, return Size.Empty
			//
			if ( originalImageSize.Width == 0 || originalImageSize.Height == 0 )
			{
				imageSize = System.Drawing.Size.Empty;
				return;
			}

			// A zero height already returned above, so the NaN branch is never taken here; ratio
			// is width over height, e.g. a 32x16 image gives 2.0.
			float ratio = originalImageSize.Height != 0 ? originalImageSize.Width / (float)originalImageSize.Height : float.NaN;

			System.Drawing.Rectangle clientRect = this.ClientRect;
			
			// if the owner specifies an image size, use it
			// constrained to the client area.
			//
			if ( this.Owner.GetSizeOfImages( this.OwnerContext, out imageSize ) )
			{
				// To leave some space on top and bottom
				System.Drawing.Size maxSize = new System.Drawing.Size((int)((clientRect.Height - 2)*ratio), clientRect.Height - 2);

				imageSize.Width  = Math.Min( maxSize.Width,  imageSize.Width );
				imageSize.Height = Math.Min( maxSize.Height, imageSize.Height );
				return;
			}

			if ( originalImageSize.Height <= clientRect.Height - 2 && 
				originalImageSize.Width <= clientRect.Width - 2 ) 
			{
				imageSize = originalImageSize;
				return;
			}

			// it doesn't fit, so start out with the width we'd use if all we did was 
			// reduce the height, deflate by 2 so the image isnt drawn
			// flush with the cell, and resize the width accordingly.
			//
			imageSize = new System.Drawing.Size((int)((clientRect.Height - 2)*ratio), clientRect.Height - 2 );

			// if the new width doesn't fit, we'll crop the width and resize the height
			//
			if ( imageSize.Width > clientRect.Width - 2 )
			{
				// The scaled width still overflows, so fit to the width less two pixels and derive
				// the height from it, capped at the height limit; e.g. a 100x50 image in a 30x40
				// client becomes 28x14.
				int imageHeight = (int)((clientRect.Width - 2) * (1/ratio));
				imageHeight = Math.Min( clientRect.Height - 2, imageHeight );
				imageSize = new System.Drawing.Size(clientRect.Width - 2, imageHeight);
				return;
			}
		}

		internal int GetLargestImageWidth()
		{
			System.Drawing.Size imageSize = System.Drawing.Size.Empty;

			IValueList valueList = this.Owner.GetValueList( this.OwnerContext );

			if ( valueList == null || !valueList.ShouldDisplayImage )
				return 0;

			ComponentRole role = StyleUtilities.GetComponentRole( this.Owner, this.OwnerContext );

			ValueList valueListAsValueList;
			if ( valueList is ValueList )
			{
				valueListAsValueList = valueList as ValueList;

				if ( !valueListAsValueList.ItemHasImages )
					return 0;
			}

			IProvideItemImageSize sizeProvider = valueList as IProvideItemImageSize;

			if( sizeProvider != null ) 
			{
				this.GetImageSize( sizeProvider.GetItemImageSize( role, this.GetImageList() ), out imageSize );
				return GetLargestImageWidthHelper( ref imageSize, imageSize.Width );
			}
            
			int itemCount = valueList.ItemCount;

			ValueList localVList;

			if ( valueList is ValueList )
			{
				localVList = valueList as ValueList;
				// Items from the MRU list are left out of the count.
				if ( localVList != null && localVList.MRUListProvider != null && localVList.MRUListProvider.MRUList != null )
					itemCount = itemCount - localVList.MRUListProvider.MRUList.Count;
			}

			Image image = null;
			int largestWidth = 0;
			for ( int i = 0; i < itemCount; i++ )
			{
				AppearanceData itemAppData = new AppearanceData();
				AppearancePropFlags propFlags = AppearancePropFlags.Image;

				valueList.ResolveItemAppearance( i, ref itemAppData, ref propFlags, role );

				image = this.GetImageFromAppearanceData( ref itemAppData );

				if ( image != null )
				{
					this.GetImageSize( image, out imageSize );

					largestWidth = Math.Max( largestWidth, imageSize.Width );
				}
			}

			return GetLargestImageWidthHelper( ref imageSize, largestWidth );
		}

		private int GetLargestImageWidthHelper( ref System.Drawing.Size imageSize, int largestWidth )
		{
			if ( largestWidth == 0 )
				return largestWidth;

			// An owner-set image size overrides the measured width, capped at the client height.
			if ( this.Owner.GetSizeOfImages( this.OwnerContext, out imageSize ) )
			{
				imageSize.Width = Math.Min( this.ClientRect.Height, imageSize.Width );
				return imageSize.Width;
			}
			return Math.Max( largestWidth, imageSize.Width );
		}

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}
		
		/// <summary>
		/// Gets the client rectangle. Deflates the rectangle to accomodate the effects of the DisplayStyle.
		/// The client rectangle is what becomes the 'text part' of the embeddable editor (for instance).
		/// </summary>	
		internal System.Drawing.Rectangle ClientRect
		{
			get
			{
				System.Drawing.Rectangle rect = this.ClientRectHelper;

				// Spell checker borrows pixels from the text element to draw the "squigglies".
				// 
				if ( ( null != this.editorWithText && this.editorWithText.IsInEditMode )
					|| ! this.Owner.IsMultiLine( this.OwnerContext ) )
				{
					rect.Height -= this.SpellCheckerOffset;
				}

				return rect;
			}
		}

		private Rectangle ClientRectHelper
		{
			get
			{
				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// if embedded in another embeddable element, just use the parent element's rect
				// since it is inset correctly.
				if ( this.Parent != null )
				{
					// Inside another embeddable element, the parent's rect is already inset, so
					// this element's rect is used as it is.
					EmbeddableUIElementBase elem = this.Parent.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

					if ( elem != null )
					{
						if ( displayStyle == EmbeddableElementDisplayStyle.WindowsVista
							&& elem.Owner.MustSelectFromList(elem.OwnerContext) )
							return elem.RectInsideBorders;

						return this.Rect;
					}

				}

				if (displayStyle == EmbeddableElementDisplayStyle.Standard)
					return this.RectInsideBorders;

				Rectangle rect = this.Rect;
				EditorWithText.DeflateForDisplayStyle( displayStyle, ref rect );

				return rect;
			}
		}

		/// <summary>
		/// Notifies the element that the mouse has entered the element's rect
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;
			base.OnMouseEnter();

			// Only cause repaint if invalidation of elements on mouse enter/leave
			// is needed.
			//
			if ( ! this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
				this.Invalidate();
		}

		/// <summary>
		/// Notifies the element that the mouse has left the element's rect
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
			base.OnMouseLeave();

			// Only cause repaint if invalidation of elements on mouse enter/leave
			// is needed.
			//
			if ( ! this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
				this.Invalidate();
		}

		/// <summary>
		/// Returns true if the data is fully visible.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				return this.IsDataFullyVisibleHelper( true );
			}
		}

		private bool IsDataFullyVisibleHelper( bool checkClipRect )
		{
            return this.IsDataFullyVisibleHelperCLR2( checkClipRect );
        }

        // Uses the editor's ShouldDisplayTextElement method to find 
        // out if the editor displays text at all.
        //
		private bool IsDataFullyVisibleHelperCLR2( bool checkClipRect )
		{
			EditorWithText editorWithText = this.Editor as EditorWithText;
			if ( null != editorWithText && ! editorWithText.ShouldDisplayTextElement( this.Owner, this.OwnerContext ) )
				return true;

			EditorWithTextDisplayTextUIElement textUI = this.GetDescendant( typeof( EditorWithTextDisplayTextUIElement ) ) as EditorWithTextDisplayTextUIElement;

			if ( null == textUI )
				return false;

			Control ctrl = this.Owner.GetControl( this.OwnerContext );
			if ( null == ctrl )
				return false;

			// get the font used to draw the display text
			AppearanceData appData;
			appData = new AppearanceData();

			AppearancePropFlags requestedFlags = AppearancePropFlags.FontData;
			this.InitAppearance( ref appData, ref requestedFlags );

			EmbeddableEditorOwnerBase owner = this.Owner;
			object ownerContext = this.OwnerContext;

			Graphics graphics = owner.GetCachedGraphics( ownerContext );

			Font font = appData.CreateFont( ctrl.Font );

			Size size = Size.Empty;

			Rectangle rect = textUI.RectInsidePadding;

			if ( null != font )
			{
				if ( textUI.MultiLine )
					size = Size.Ceiling( DrawUtility.MeasureString( graphics, textUI.Text, font, rect.Width, owner, ownerContext ) );
				else
					size = Size.Ceiling( DrawUtility.MeasureString( graphics, textUI.Text, font, owner, ownerContext ) );
			}
			else
			{
				if ( textUI.MultiLine )
					size = Size.Ceiling( DrawUtility.MeasureString( graphics, textUI.Text, ctrl.Font, rect.Width, owner, ownerContext ) );
				else
					size = Size.Ceiling( DrawUtility.MeasureString( graphics, textUI.Text, ctrl.Font, owner, ownerContext ) );
			}

			owner.ReleaseCachedGraphics( graphics );

			if ( null != font )
				font.Dispose( );

			if ( size.Width > rect.Width || size.Height > rect.Height )
				return false;

			if ( !checkClipRect )
				return true;

			Rectangle clipRect = textUI.ClipRect;

			if ( size.Width > clipRect.Width || size.Height > clipRect.Height )
				return false;

			return true;
		}


		/// <summary>
		/// This method is called to draw the editor using the appropriate XP themes. If themes are
		/// active, this method draws the editor using the themes and returns true, otherwise this
		/// method does nothing and returns false.
		/// </summary>
		/// <param name="drawParams">Draw parameters.</param>
		/// <returns>Returns true if the editor was drawn using the app themes. Returns false otherwise.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Do the theme drawing only if the themes haven't been disabled.
			//
			UltraControlBase ultraControlBase = drawParams.ControlElement.Control as UltraControlBase;
			if ( null == ultraControlBase || !ultraControlBase.UseOsThemesResolved )
				return false;

			// Don't draw the theme if we're not at the top level.
			//
			if ( this.HighestLevelEmbeddableElement != this )
				return false;

			if ( !this.DrawOuterBorders )
				return false;

			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				state = ThemedEdit.EditState.ReadOnly;

			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
				state = ThemedEdit.EditState.Disabled;

			// The image background is drawn only when the theme painted the edit area.
			bool drewThemeBackground = XPThemes.Edit.DrawEditArea( state,ref drawParams, this.Rect, drawParams.InvalidRect);

			if ( drewThemeBackground )
				this.DrawImageBackground( ref drawParams );

			return drewThemeBackground;
		}

		/// <summary>
		/// Method to create any editor specific cell elements.
		/// </summary>
		/// <param name="clientRect">Current client rect</param>
		/// <param name="uIElementsCollection">Childlements array</param>
        /// <returns></returns>
        protected virtual ICollection CreateEditorElements(ref Rectangle clientRect, UIElementsCollection uIElementsCollection )
		{
			return null;
		}

        /// <summary>
        /// Binds the element to an owner object and context and any other environmental
        /// information required by the element.
        /// </summary>
        /// <param name="owner">The owner to bind this element to</param>
		/// <param name="editor">The editor</param>
		/// <param name="ownerContext">The context that determines the state of the owner.</param>
        /// <param name="includeEditElements"></param>
        /// <param name="reserveSpaceForEditElements"></param>
        /// <param name="drawOuterBorders"></param>
        /// <param name="isToolTip"></param>
		public override void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements,
			bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			// Clear the appearance cache when re-initializing the element in case
			// the owner or context are changed.
			//
			this.cachedAppearance = null;

			base.Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		// Gets the image list from the control associated
		// with the highest level embeddable element being drawn.  We
		// use this to resolve image indexes when displaying items from
		// the value list
		//
		private System.Windows.Forms.ImageList GetImageList()                    
		{
			if (this.HighestLevelEmbeddableElement == null ||
				this.HighestLevelEmbeddableElement.Owner == null)
				return null;

			return this.HighestLevelEmbeddableElement.Owner.GetImageList( this.OwnerContext );
		}
		
		// Spell checker borrows 3 pixels from the text element to draw the "squigglies".
		//
		private int SpellCheckerOffset
		{
			get
			{
				int spellCheckerOffset = 0;

				IUltraSpellChecker spellChecker = this.Owner != null
                    ? this.Owner.GetSpellChecker(this.OwnerContext)
                    : null;

                if (spellChecker != null)
					spellCheckerOffset = 3;

				return spellCheckerOffset;
			}
		}



		private static ToolTipDisplayStyle GetToolTipDisplayStyle( EmbeddableElementDisplayStyle embeddableElementDisplayStyle )
		{
			switch ( embeddableElementDisplayStyle )
			{
				case EmbeddableElementDisplayStyle.Default:
				case EmbeddableElementDisplayStyle.Office2000:
				case EmbeddableElementDisplayStyle.OfficeXP:
				case EmbeddableElementDisplayStyle.Office2003:
					case EmbeddableElementDisplayStyle.VisualStudio2005:
				case EmbeddableElementDisplayStyle.Standard:
					return ToolTipDisplayStyle.Default;

				case EmbeddableElementDisplayStyle.Office2007:
				case EmbeddableElementDisplayStyle.ScenicRibbon:
                case EmbeddableElementDisplayStyle.Office2010:
					return ToolTipDisplayStyle.Office2007;

				case EmbeddableElementDisplayStyle.WindowsVista:
					return ToolTipDisplayStyle.WindowsVista;
      
				case EmbeddableElementDisplayStyle.Office2013:
					return ToolTipDisplayStyle.Office2013;
			}

			return ToolTipDisplayStyle.Default;
		}



		private bool IsValueProvidedByCheckedItems( )
		{
			EditorWithComboUIElement elem = this.HighestLevelEmbeddableElement as EditorWithComboUIElement;
			if ( null != elem )
			{
				EditorWithCombo editor = elem.Editor as EditorWithCombo;
				return editor.IsValueProvidedByCheckedItems( elem );
			}

			return false;
		}
    }
}
