using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;
namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Element used to display a FormattedLinkLabel.
	/// </summary>
	public class FormattedLinkEmbeddableUIElement : EmbeddableEditorButtonUIElementBase
	{
		#region Infragistics internal code

		private LinkEditorInfo linkEditorInfo;
		private FormattedTextUIElement formattedTextElem;
		/// <summary>
		/// This guards against re-entering layout. SyncOwnerInfo runs inside PositionChildElements
		/// and would otherwise dirty the child elements while they are being positioned.
		/// </summary>
		private bool inPositionChildElements;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="editor">The editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="includeEditElements">Whether to include editor buttons and ink buttons.</param>
		/// <param name="reserveSpaceForEditElements">Whether to reserve space for editor buttons and ink buttons (if the editor needs them) even if includeEditElements is false.</param>
		/// <param name="drawOuterBorders">Whether to draw the outer border on the element.</param>
		/// <param name="isToolTip">Whether the element is being displayed in a tooltip.</param>
		public FormattedLinkEmbeddableUIElement(
			UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			EmbeddableEditorBase editor,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		/// <summary>
		/// Returns the rect left over once the ink button takes its place at the right edge. The
		/// rect comes back unchanged when there is no ink provider, when the button is not shown or
		/// when the provider returns no element. For example, a 200x20 rect with a 16x16 button
		/// puts the button at Right - 16 with Y + 2, and leaves a width of 184.
		/// </summary>
		private Rectangle PositionInkButtonElement( Rectangle rect, FormattedLinkEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext, ref InkEditorPopupButtonUIElement inkEditorPopupButtonElement )
		{
			IInkProvider inkProvider = this.InkProvider;

			if ( inkProvider != null && editor.ResolveShowInkButton( inkProvider, owner, ownerContext ) )
			{
				// reuse the existing ink button element
				InkEditorPopupButtonUIElement existingElement = (InkEditorPopupButtonUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
					typeof( InkEditorPopupButtonUIElement ), true );

				inkEditorPopupButtonElement = inkProvider.GetInkEditorPopupButtonUIElement( this, existingElement );

				if ( inkEditorPopupButtonElement != null )
				{
					Rectangle buttonRect = rect;
					Size buttonSize;

					// Without touch metrics the button is limited to a square of the rect height.
					// With them only the height is bounded, so the button may be wider.
					if ( !this.AreTouchMetricsEnabled )
						buttonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( rect.Height, rect.Height ) );
					else
						buttonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( int.MaxValue, rect.Height ) );

					// right align the button and center it vertically
					buttonRect.X = buttonRect.Right - buttonSize.Width;
					buttonRect.Width = buttonSize.Width;
					buttonRect.Y += (buttonRect.Height - buttonSize.Height) / 2;
					buttonRect.Height = buttonSize.Height;

					inkEditorPopupButtonElement.Rect = buttonRect;

					// Only the width shrinks; the remaining rect keeps its location and full
					// height.
					rect = new Rectangle( rect.Location, new Size( rect.Width - buttonRect.Width, rect.Height ) );
				}
			}

			return rect;
		}

		internal FormattedLinkEditor LinkEditor
		{
			get { return (FormattedLinkEditor)this.Editor; }
		}

		internal LinkEditorInfo LinkEditorInfo
		{
			get
			{
				// Created on first use with the current editor, owner and context. Initialize only
				// refreshes it once it exists.
				if (this.linkEditorInfo == null)
				    this.linkEditorInfo = new LinkEditorInfo(this.LinkEditor, this.Owner, this.OwnerContext);

				return this.linkEditorInfo;
			}
		}

		internal FormattedTextEditInfo EditInfo
		{
			get
			{
				// This is non-null only while in edit mode and only for the element the editor is
				// currently editing. Other elements that share the editor get null.
				if (!this.IsInEditMode)
                    return null;

                FormattedLinkEditor fl = this.LinkEditor;

                if (fl.ElementBeingEdited != this)
                    return null;

                return fl.EditInfo;
			}
		}

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext = this.OwnerContext;

				if (null != owner)
					return owner.GetDisplayStyle( ownerContext );

				return EmbeddableElementDisplayStyle.Standard;
			}
		}

		internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;

				if (null == editor)
					return false;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// The Standard display style is never drawn as active. For the other styles the
				// owner's True or False wins, and only Default falls through to hot tracking.
				if (EmbeddableElementDisplayStyle.Standard != displayStyle)
				{
					bool drawAsActive = false;
						
					DefaultableBoolean db = this.Owner.DrawAsActive( this.OwnerContext );

					if (DefaultableBoolean.True == db)
						drawAsActive = true;
					else if (DefaultableBoolean.False == db)
						drawAsActive = false;
					else if ( this.Owner.IsHotTrackingEnabled( this.OwnerContext ) )
					{
						UIElement element = this.HighestLevelEmbeddableElement;

						// if we can't get the top most element, just validate that we're in 
						// the client area of the editor
						if (null == element)
							element = this;

						// if it is derived from the base embeddable element base, call its IsMouseOverElement
						// which raises the event
						if (element is EmbeddableUIElementBase)
						{
							if (((EmbeddableUIElementBase)element).IsMouseOverElement)
								drawAsActive = true;
						}
						else
						{
							// otherwise just test if the mouse position is within the element's rect
							//
							Point pt = System.Windows.Forms.Control.MousePosition;
							System.Windows.Forms.Control ctl = this.Owner.GetControl( this.OwnerContext );

							// PointToClient needs a live window handle, so a disposed or
							// handle-less control leaves the element inactive.
							if (null != ctl && !ctl.IsDisposed && ctl.IsHandleCreated)
							{
								pt = ctl.PointToClient( pt );

								Rectangle r = element.ClipRect;

								if (r.Contains(pt))
									drawAsActive = true;
							}
						}
					}
				
					return drawAsActive;
				}

				return false;
			}
		}

		internal FormattedTextUIElement FormattedTextElem
		{
			get
			{				
				// This one text element is kept for the life of this element and reused by every
				// layout pass, whether or not a scroll container wraps it.
				if (this.formattedTextElem == null)
				    this.formattedTextElem = new FormattedTextUIElement(this);

				return this.formattedTextElem;
			}
		}

		internal ScrollableAreaUIElement ScrollableAreaElem
		{
			get
			{
				// Returns null before the text element exists. It is also null when the text
				// element sits directly under this element, because the ancestor walk then finds
				// no scroll container.
				if (this.formattedTextElem == null)
				    return null;

				return (ScrollableAreaUIElement)this.formattedTextElem.GetAncestor(typeof(ScrollableAreaUIElement));
			}
		}

		/// <summary>
		/// Called when the element is initially created.
		/// </summary>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="editor">The editor</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="includeEditElements">True to include any elements for editing such as editor buttons and ink buttons.</param>
		/// <param name="reserveSpaceForEditElements">If <paramref name="includeEditElements"/> is false and this value is true, space may be reserved for editing elements if the editor would traditionally includes editing elements. This may be useful when generating a bitmap for screen printing so that the size of the element won't be changed by virtue of the fact that you change whether to not to include edit elements.</param>
		/// <param name="drawOuterBorders">Whether to draw the outer border on the element.</param>
		/// <param name="isToolTip">Whether the element is being displayed in a tooltip.</param>
		public override void Initialize( EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			base.Initialize( owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

			// A LinkEditorInfo that does not exist yet needs no refresh here, since it is created
			// later from the current editor, owner and context.
			if (this.linkEditorInfo != null)
				this.linkEditorInfo.Initialize( (FormattedLinkEditor)editor, owner, ownerContext );
		}

		/// <summary>
		/// Returns the specified context for this element.
		/// </summary>
		/// <param name="type">A system.type derived from UIElement that indicates the context of interest</param>
		/// <param name="checkParentElementContexts">When true, the call will be forwarded to the element's parent if this UIElement can't supply the context</param>
		/// <returns>An element with the context requested or null if no context can be found</returns>
		public override object GetContext(System.Type type, bool checkParentElementContexts)
		{
			// A null type, FormattedLinkEditor itself or any base type or interface of it all
			// resolve to the editor. Every other type, or a missing editor, goes to the base
			// lookup.
			if (type == null || typeof(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor) == type || type.IsAssignableFrom(typeof(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor)))
			{
				FormattedLinkEditor linkEditor = this.LinkEditor;
				if (linkEditor != null)
					return linkEditor;
			}
			return base.GetContext(type, checkParentElementContexts);
		}

		/// <summary>
		/// Fills in an AppearanceData with values appropriate for the element.
		/// </summary>
		/// <remarks>
		/// <para class="body">The implementor will need to check whether each individual property value has been set and resolve the value based on the desired cascading order.</para>
		/// <para class="body">The element's own appearance values should always be resolved first.</para>
		/// </remarks>
		/// <param name="appData">AppearanceData object whose properties will be resolved.</param>
		/// <param name="requestedProps">Value indicating which properties should be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// If used as a tooltip call the static method in embeddableuiElementBase
			// that initializes the tooltip appearance
			//
			if (this.IsToolTip)
				EmbeddableEditorBase.ApplyToolTipAppearance(ref appData, ref requestedProps, this );
			
			// The sources are applied in a fixed order: tooltip, editor info, display style, then
			// theme. Reordering them can change which source supplies a property.
			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			// Get various Appearance properties
			//
			this.LinkEditorInfo.ResolveAppearance( ref appData, ref requestedProps );

			EmbeddableEditorBase.MergeDisplayStyleAppearance(displayStyle, ref appData, ref requestedProps, this );

			// Apply the ThemedEditAreaAppearance for tab scrolling.
			EmbeddableEditorBase.MergeThemedEditAreaAppearance(this, ref appData, ref requestedProps);
		}


		/// <summary>
		/// Re-position the elements that are the children of this element
		/// </summary>
		protected override void PositionChildElements()
		{
			// A nested call returns without doing anything; the outer pass finishes the layout.
			if ( this.inPositionChildElements )
				return;
		    
		    this.inPositionChildElements = true;
		    
		    try
		    {
		        // The owner's value is synced first so the layout below measures the current text.
		        // Because the guard is already set, the sync does not dirty the child elements
		        // again.
		        this.SyncOwnerInfo();

			    // Get our rect and compute the drawing rect which is
			    // our rect inflated down by our padding
			    //
			    Rectangle r = this.Rect;

			    FormattedLinkEditor fl = this.LinkEditor;

			    EmbeddableEditorOwnerBase owner = this.Owner;
			    object ownerContext = this.OwnerContext;

			    Size paddingMargin = new Size(0,0);
			    // The padding total is split across both sides. For example, a width total of 6
			    // gives X + 3 and Width - 6, while a total of 5 gives X + 2 and Width - 5, so the
			    // odd pixel ends up on the right.
			    fl.AdjustForBorderAndPadding( owner, ownerContext, ref paddingMargin );

			    // Create a suitable rect by adjusting for padding
			    //
			    r.X += paddingMargin.Width/2;
			    r.Width -= paddingMargin.Width;
			    r.Y += paddingMargin.Height/2;
			    r.Height -= paddingMargin.Height;

			    ICollection buttonElements = null;

			    InkEditorPopupButtonUIElement inkEditorPopupButtonElement = null;

			    // If the element is to include edit buttons then create the necessary
			    // button elements
			    //
			    if ( this.IncludeEditElements || this.ReserveSpaceForEditElements)
			    {
				    // CreateButtonElements shrinks r by ref, so the ink button is then taken from
				    // the right of whatever the editor buttons leave.
				    buttonElements = this.CreateButtonElements( ref r, 
													    this.IncludeEditElements, this.DisplayStyle,
													    r, this.ChildElements );

				    r = this.PositionInkButtonElement( r, fl, owner, ownerContext, ref inkEditorPopupButtonElement );
			    }

			    // reuse the scrolling element
			    ScrollableAreaUIElement scrollElem = (ScrollableAreaUIElement)UIElement.ExtractExistingElement( this.childElementsCollection,
				    typeof( ScrollableAreaUIElement ), true );

			    // Clear this element's bucket
			    //
			    this.ChildElements.Clear();
                
			    // The scroll element was extracted before the collection was cleared so it
			    // survives the clear and is reused below.
			    FormattedTextUIElement formattedTextElem = this.FormattedTextElem;

			    ScrollBarDisplayStyle scrollBarDisplayStyle = fl.ScrollBarDisplayStyle;
			    // Tooltips never scroll, whatever the editor's setting.
			    if ( this.IsToolTip )
				    scrollBarDisplayStyle = ScrollBarDisplayStyle.Never;

			    // If the element is to support scrolling layout appropriately
			    //
			    if ( ScrollBarDisplayStyle.Never != scrollBarDisplayStyle || this.EditInfo != null )
			    {
				    // A scroll container is used whenever scrollbars are possible, and also while
				    // editing even when the style is Never. Without scrolling, the text element is
				    // placed directly in this element's rect.
				    if ( scrollElem == null )
					    scrollElem = new ScrollableAreaUIElement( this, formattedTextElem );

				    scrollElem.Rect = r;

				    // If always or never show the scrollbar then sync the display style
				    //
				    if ( ScrollBarDisplayStyle.Always == scrollBarDisplayStyle || 
					    ScrollBarDisplayStyle.Never == scrollBarDisplayStyle )
				    {
					    // With Always or Never both bars are fixed, and only Automatic below
					    // decides per bar.
					    scrollElem.HorizScrollbarVisible = ScrollBarDisplayStyle.Always == scrollBarDisplayStyle;
					    scrollElem.VertScrollbarVisible = ScrollBarDisplayStyle.Always == scrollBarDisplayStyle;
				    }

				    // calculate how much space we need
				    //
				    Rectangle rectViewport = scrollElem.ViewPort;

				    // The first measure uses the viewport with whatever bars are currently shown.
				    Size sz = formattedTextElem.PositionElementsHelper( rectViewport, true );

				    // if it should display when needed, check if the current layout requires
				    // a scrollbar and if so, layout again
				    //
				    if ( ScrollBarDisplayStyle.Automatic == scrollBarDisplayStyle )
				    {
					    Rectangle rectInsideBorders = scrollElem.RectInsideBorders;
					    
					    // Need is judged against the area inside the borders, which ignores the
					    // space the current bars take.
					    bool desiredHorizScrollbarVisible = sz.Width > rectInsideBorders.Width;
					    bool desiredVertScrollbarVisible = sz.Height > rectInsideBorders.Height;

					    if (scrollElem.HorizScrollbarVisible != desiredHorizScrollbarVisible || 
						    scrollElem.VertScrollbarVisible != desiredVertScrollbarVisible )
					    {
						    // If any bar is showing, both are hidden and the content is measured
						    // again, so the decision starts from the full viewport.
						    if ( scrollElem.HorizScrollbarVisible || scrollElem.VertScrollbarVisible )
						    {
                                scrollElem.HorizScrollbarVisible = false;
							    scrollElem.VertScrollbarVisible = false;

							    rectViewport = scrollElem.ViewPort;

							    sz = formattedTextElem.PositionElementsHelper( rectViewport, true );
						    }

						    // Each bar is shown where the content overflows the bar-free viewport.
						    scrollElem.HorizScrollbarVisible = sz.Width > rectViewport.Width;
						    scrollElem.VertScrollbarVisible = sz.Height > rectViewport.Height;

						    if ( scrollElem.HorizScrollbarVisible || scrollElem.VertScrollbarVisible )
						    {
							    // Get the available viewport rect.
							    rectViewport = scrollElem.ViewPort;

							    // Showing one bar narrows the viewport and can create the need for
							    // the other. If the need changes again, both bars are shown and
							    // measured one last time. This caps the pass at four measurements
							    // and avoids an endless toggle.
							    sz = formattedTextElem.PositionElementsHelper( rectViewport, true );

							    // if the new size of the content causes the horiz scrollbar's need to change 
							    // again, temporarily show both and calc one last time
							    //
							    if ( scrollElem.HorizScrollbarVisible != (sz.Width > rectViewport.Width) || 
								    scrollElem.VertScrollbarVisible != (sz.Height > rectViewport.Height) )
							    {
								    scrollElem.HorizScrollbarVisible = true;
								    scrollElem.VertScrollbarVisible = true;

								    rectViewport = scrollElem.ViewPort;
								    sz = formattedTextElem.PositionElementsHelper( rectViewport, true );
							    }
						    }
					    }
				    }

				    this.ChildElements.Add( scrollElem );

				    // The text element is parented to the scroll element's inner container, not to
				    // the scroll element, so that scrolling moves it inside the viewport.
				    formattedTextElem.InternalSetParent( scrollElem.ContainerElem );
			    }
			    else // other wise manage the content directly in our element's bucket
			    {
				    // Make sure the element has this element as its parent just in case it is
				    // being reused for performance reasons
				    formattedTextElem.InternalSetParent(this);

				    // Set rect
				    formattedTextElem.Rect = r;

				    // The text element was reparented to this element above, which undoes any
				    // earlier placement inside a scroll container.
				    this.ChildElements.Add( formattedTextElem );
			    }

			    // If we created editor button elements, add them to our collection
			    //
			    if ( null != buttonElements )
			    {
				    foreach (UIElement currentButtonElement in buttonElements)
					    this.ChildElements.Add( currentButtonElement );
			    }

			    // If we created an ink editor button element, add it
			    //
			    if ( inkEditorPopupButtonElement != null )
				    this.ChildElements.Add( inkEditorPopupButtonElement );
		    }
            finally
            {
                // Cleared in finally so that an exception during layout does not leave every later
                // layout pass silently skipped.
                this.inPositionChildElements = false;
            }
		}

		/// <summary>
		/// Verifies the child elements by comparing the rect stored in this element's Rect
		/// property against the valid rect stored in this.validRect and then calling
		/// the PositionChildElements methods if they are different.
		/// </summary>
		/// <param name="controlElement">Specifies the parent ControlUIElementBase-derived object.</param>
		/// <param name="recursive">True to call VerifyChildElements of our own child elements.</param>
		protected override void VerifyChildElements(ControlUIElementBase controlElement, bool recursive)
		{
            // The flag is read before the base call because that call may reposition the child
            // elements and reset it. The edit info is told only when a layout actually ran.
            bool dirtyChildElements = this.childElementsCollectionDirty;
            
            base.VerifyChildElements( controlElement, recursive );

            if ( dirtyChildElements )
            {
                if ( this.EditInfo != null )
                {
                    this.EditInfo.OnAfterPositionChildElements(this);
                }
            }
		}

		/// <summary>
		/// Returns true if element and its child elements are fully visible.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				// With no text element among the descendants the data counts as not fully visible.
				FormattedTextUIElement formattedTextElement = (FormattedTextUIElement)this.GetDescendant( typeof(FormattedTextUIElement) );

				if ( null != formattedTextElement )
					return formattedTextElement.IsDataFullyVisible;
				
				return false;
			}
		}

		internal void SyncOwnerInfo()
		{
			this.SyncOwnerInfo( false );
		}

		internal void SyncOwnerInfo( bool forceRegetValueFromOwner )
		{
			LinkEditorInfo fdei = this.LinkEditorInfo;

			// Nothing happens unless the owner's value changed. While editing, the new value goes
			// to the edit session; otherwise it goes straight to the display element.
			if ( fdei.SyncOwnerInfo( forceRegetValueFromOwner ) )
			{
				if ( this.EditInfo != null )
					this.EditInfo.SetValue( fdei.Value, true );
				else
					this.FormattedTextElem.Value = fdei.Value;

				// During layout the caller is already positioning the child elements, so they are
				// not marked dirty again.
				if ( !this.inPositionChildElements )
					this.DirtyChildElements(false);
			}
		}

		/// <summary>
		/// Called immediately before the element is painted.
		/// </summary>
		protected override void OnBeforeDraw()
		{
			// The sync runs before painting so the drawn text reflects the owner's current value
			// even when no layout pass happened.
			this.SyncOwnerInfo();

			base.OnBeforeDraw ();
		}

		/// <summary>
		/// Called when a mouse double click is about to happen on our parent control and our rect contains the mouse.
		/// </summary>
		/// <param name="adjustableArea">Whether the element is in an area that allows adjusting such as a tracker in a grid between rows or columns.</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			bool isOverButtonElement = false;

			if ( null != this.Owner )
			{
				Control control = this.Owner.GetControl( this.OwnerContext );

				if ( null != control && !control.IsDisposed )
				{
					Point pt = control.PointToClient( System.Windows.Forms.Control.MousePosition );

					// Hit testing uses client coordinates, so the screen mouse position is
					// converted first.
					UIElement element = this.ElementFromPoint( pt, UIElementInputType.MouseDoubleClick );

					ButtonUIElementBase button = (null != element) ? (ButtonUIElementBase)element.GetAncestor( typeof(ButtonUIElementBase) ) : null;
				
					if (null != button)
						isOverButtonElement = true;
				}
			}			

			EmbeddableUIElementBase element2 = this.HighestLevelEmbeddableElement;

			if (null != element2)
				element2.RaiseDoubleClickEvent( element2, isOverButtonElement );
		}

		/// <summary>
		/// Called when the mouse is pressed over an element.
		/// </summary>
		/// <param name="e">Information about the mouse event.</param>
		/// <param name="adjustableArea">Whether the element is in an area that allows adjusting such as a tracker in a grid between rows or columns.</param>
		/// <param name="captureMouseForElement">Set to the element that requests exclusive mouse capture - typically this is set == this.</param>
		/// <returns>True if the event was handled (processed) and should not be passed on to the default processing or to any other elements. If false the event will be passed to other elements that exist at the same point as the mouse.</returns>		
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// In design mode the event goes to the base handling and no mouse-down event is
			// raised.
			if ( null != this.Owner && this.Owner.DesignMode )
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			bool isOverButtonElement = false;

			Point pt = new Point(e.X,e.Y);

			UIElement element = this.ElementFromPoint( pt, UIElementInputType.MouseDownUp );

			ButtonUIElementBase button = (null != element) ? (ButtonUIElementBase)element.GetAncestor( typeof(ButtonUIElementBase) ) : null;
				
			if (null != button)
				isOverButtonElement = true;

			EmbeddableUIElementBase element2 = this.HighestLevelEmbeddableElement;

			// No event is raised when the editor is already processing a mouse down on the
			// formatted text for this same top-level element. A raised event that is not handled
			// returns false, so other elements still see the mouse.
			if ( null != element2 && LinkEditor.processingMouseDownOnFormattedTextElem != element2 && element2.RaiseMouseDownEvent( element2, e, isOverButtonElement ) )
				return true;

			return false;
		}


		/// <summary>
		/// Called when the mouse enters the element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter ();

			this.OnMouseEnterLeaveHelper( true );
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave ();

			this.OnMouseEnterLeaveHelper( false );
		}

		private void OnMouseEnterLeaveHelper( bool enter )
		{
			// Let the owner decide whether entering or leaving the element
			// requires the child elements to be laid out again.
			//
			EmbeddableEditorOwnerBase eeob = this.Owner;
			object oc = this.OwnerContext;

			// The owner decides whether entering or leaving needs a new layout, for example when
			// hot tracking changes the look.
			if (!eeob.SuppressEnterLeaveInvalidation(oc))
				this.DirtyChildElements();
		}
		#endregion //Infragistics internal code

		#region Non-Infragistics internal code

		/// <summary>
		/// Draws the back color of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The back color is only drawn when this element is the highest level embeddable element.</p>
		/// </remarks>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// Only the outermost embeddable element paints the back color, so nested elements do
			// not paint over it.
			if ( this.HighestLevelEmbeddableElement != this )
				return;

			base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Gets a value that indicates whether default focus kues are added to the element rect.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default focus cues are a dotted rectangle the size of the element, drawn inside the inside border of the element directly after the focus border is painted.</p>
		/// </remarks>
		protected override bool DrawsFocusRect
		{
			get
			{
				// Don't show focus rect on the paint element in edit mode.
				//
				if (this.HighestLevelEmbeddableElement.IsInEditMode)
					return false;

				// When not editing, the owner decides whether the focus rect is drawn.
				return this.Owner.ShouldDrawFocus( this.OwnerContext );
			}
		}

		/// <summary>
		/// Returns/sets the style used to draw the border.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if (!this.DrawOuterBorders)
					return UIElementBorderStyle.None;

				// If we don't have an editor, return none
				EmbeddableEditorBase editor = this.Editor;

				if (null == editor)
					return UIElementBorderStyle.None;

				// Borders are drawn only when this element is exactly the type the editor embeds.
				// A derived or substituted element type draws none.
				if ( this.GetType( ) != editor.GetEmbeddableElementType( ) )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				UIElementBorderStyle uieBorderStyle = UIElementBorderStyle.None;
					
				// if a display style other than Standard is specified then
				// the border depends on the display style
				//
				if ( EmbeddableElementDisplayStyle.Standard == displayStyle )
				{
					// If owner doesn't give us a border than set the border style to none
					if ( !this.Owner.GetBorderStyle( this.OwnerContext, out uieBorderStyle ))
						uieBorderStyle = UIElementBorderStyle.None;
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle ||
					EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
					EmbeddableElementDisplayStyle.Office2003 == displayStyle ||
					EmbeddableElementDisplayStyle.VisualStudio2005 == displayStyle ||
					EmbeddableElementDisplayStyle.Office2007 == displayStyle ||
					EmbeddableElementDisplayStyle.WindowsVista == displayStyle ||
					 EmbeddableElementDisplayStyle.ScenicRibbon == displayStyle ||
					EmbeddableElementDisplayStyle.Office2010 == displayStyle ||
					EmbeddableElementDisplayStyle.Office2013 == displayStyle )
				{
					// Some display styles always show a border; the others only
					// show one when the element is active or the control is disabled.
					bool drawActiveBorder = false;
					// Office2007, WindowsVista, ScenicRibbon, Office2010 and Office2013 always
					// draw the border. Office2000, OfficeXP, Office2003 and VisualStudio2005 draw
					// it only while the element is drawn as active.
					if (EmbeddableElementDisplayStyle.Office2007 == displayStyle || 
						this.DrawAsActive ||
						EmbeddableElementDisplayStyle.WindowsVista == displayStyle ||
						EmbeddableElementDisplayStyle.ScenicRibbon == displayStyle ||
						EmbeddableElementDisplayStyle.Office2010 == displayStyle ||
						EmbeddableElementDisplayStyle.Office2013 == displayStyle )
					{
						drawActiveBorder = true;
					}
					else
					{
						drawActiveBorder = false;
					}

					EmbeddableUIElementBase hleb = this.HighestLevelEmbeddableElement;
					if ( null != hleb  )
					{
						Control owningControl = hleb.Owner.GetControl( hleb.OwnerContext );

						// A missing control counts as enabled, and a disabled control always draws
						// the border.
						bool enabled = null == owningControl || owningControl.Enabled;

						if ( !enabled )
							drawActiveBorder = true;
					}

					// Office2000 uses an inset border, and every other listed style uses solid.
					if (drawActiveBorder)
						uieBorderStyle = EmbeddableElementDisplayStyle.Office2000 != displayStyle ? UIElementBorderStyle.Solid : UIElementBorderStyle.Inset;
					
				}

				return uieBorderStyle;
			}
		}

		/// <summary>
		/// Called when a mouse action is about to occur over a specified point in the control
		/// </summary>
		/// <param name="p">Point being hit tested</param>
		/// <returns>True if the element has an action that is performed immediately</returns>
		public override bool HasImmediateMouseActionAtPoint( Point p )
		{
			UIElement element = this.ElementFromPoint( p );

			FormattedTextUIElement formattedTextElement = element.GetAncestor( typeof(FormattedTextUIElement) ) as FormattedTextUIElement;

			// Mouse actions inside the text element, such as links, count as immediate before the
			// base check runs.
			if (null != formattedTextElement)
				if ( formattedTextElement .HasMouseActionAt( p ) )
					return true;
			
			return base.HasImmediateMouseActionAtPoint (p);
		}

		#endregion //Non-Infragistics internal code
	}
}
