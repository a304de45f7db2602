using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;


namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Displays the top-level UI element for the <see cref="UltraTree"/> control
    /// </summary>
    public class UltraTreeUIElement : ControlUIElementBase
    {
        #region Private Members

        private UltraTree               treeControl;
        private NodeClientAreaUIElement nodeClientAreaUIElement;

        #endregion Private Members

        #region Constructor

        internal UltraTreeUIElement( UltraTree control ):base(control,control)
        {
            treeControl = control;
        }

		#endregion Constructor

        #region TreeControl

        internal UltraTree TreeControl
		{
            get
            { 
                return this.treeControl;
            }
		}

		#endregion TreeControl

		#region BorderStyle

        /// <summary>
		/// Returns the border style of the control.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UIElementBorderStyle borderStyle = this.TreeControl.BorderStyle;

                // A themed border is forced to Solid unless the user asked for None; otherwise the
                // resolved style is used.
                if ( this.IsBorderThemed && borderStyle != UIElementBorderStyle.None )
                    borderStyle = UIElementBorderStyle.Solid;
                else
				    borderStyle = this.TreeControl.BorderStyleResolved;

				return borderStyle;
			}
		}

        private bool IsBorderThemed
        {
            get
            {
                UltraTree tree = this.TreeControl;

                // The border is themed only when OS themes are both enabled for the tree and
                // active in the system.
                if ( ! tree.UseOsThemesResolved || ! XPThemes.IsThemeActive )
                    return false;

                AppearanceData resolvedAppData = new AppearanceData( );
                AppearancePropFlags flag1 = AppearancePropFlags.ThemedElementAlpha;
                    
                tree.ResolveBorderProperties( ref resolvedAppData, ref flag1 );
                
                // A fully transparent themed alpha with nothing left unresolved turns theming off
                // for the border.
                if ( 0 == flag1 && Alpha.Transparent == resolvedAppData.ThemedElementAlpha )
                    return false;

                return true;
            }
        }
        
        #endregion BorderStyle

		#region BackColor

		/// <summary>
		/// override to do nothing
        /// </summary>
        /// <param name="drawParams">draw parameters</param>
        protected override void DrawBackColor( ref Infragistics.Win.UIElementDrawParams drawParams )
        {
        }

		#endregion  BackColor

		#region DrawImageBackground

		/// <summary>
		/// Draws the background image.
		/// </summary>
		/// <param name="drawParams">Encapsulates the information needed to draw an element appearance</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// do not draw the image.  
		}

		#endregion  DrawImageBackground

		#region InitAppearance

		/// <summary>
		/// Initalizes the appearance structure.
		/// </summary>
		/// <param name="appearance">The appearance structure to use</param>
		/// <param name="requestedProps">A flags structure that identifies the properties to resolve.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Resolve only border properties from the control since we are handling
			// the drawing manually.
			//
			this.TreeControl.ResolveBorderProperties(ref appearance, ref requestedProps);
		}

		#endregion  InitAppearance

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection childList = this.ChildElements;

            // Clearing the collection makes every child re-added below the only children after
            // this pass; anything not added again is dropped from the element tree.
            this.childElementsCollection = null;

			// The node area is looked up before the child list is rebuilt and reused if found, so
			// element state survives a relayout; a new one is created only on first layout.
			NodeClientAreaUIElement nodeClientArea = (NodeClientAreaUIElement)UltraTreeUIElement.ExtractExistingElement(childList, typeof(NodeClientAreaUIElement), true);

			if ( null == nodeClientArea )
				nodeClientArea = new NodeClientAreaUIElement( this );

			this.nodeClientAreaUIElement = nodeClientArea;

			// The node area's children are marked dirty without invalidating, so they are rebuilt
			// against the rectangle assigned further down.
			nodeClientArea.DirtyChildElements( false );

			// Start with the area inside the borders and exclude the visible scrollbars.
			Rectangle nodeClientRect = this.RectInsideBorders;

            // Scrollbar widths are subtracted from the inside-border rectangle; any exception
            // while querying the scroll state is swallowed and the full rectangle is kept.
            try
            {
                if ( ((IScrollableControl)this.Control).IsScrollShown( ScrollBarType.vertical ) )
                    nodeClientRect.Width -= ((UltraTree)this.Control).ScrollbarControl.VScrollRect.Width;

                if ( ((IScrollableControl)this.Control).IsScrollShown( ScrollBarType.horizontal ) )
                    nodeClientRect.Height -= ((UltraTree)this.Control).ScrollbarControl.HScrollRect.Height;
            }
            catch
            {
            }

            // Add column header UIElement we the OutlookExpressColumnSet column set is being displayed
            // and the DisplayStyle is set to OutlookExpress and the SeparateHeaderAreaInOutlookExpressViewStyle
            // property is true.
            // 
            UltraTree tree = this.Control as UltraTree;
            if ( tree.ColumnSettings.SettingsResolved.HasSeparateHeaderAreaInOutlookExpressViewStyle )
            {
                UltraTreeColumnSet sysColSet = tree.ColumnSettings.OutlookExpressDisplayColumnSet;

                if ( null != sysColSet ) 
                {
                    ColumnHeaderAreaUIElement chElem =
                        UltraTreeUIElement.ExtractExistingElement(
                            childList, typeof( ColumnHeaderAreaUIElement ), true ) as ColumnHeaderAreaUIElement;

                    if ( null == chElem )
                        chElem = new ColumnHeaderAreaUIElement( this, sysColSet );
                    else
                        chElem.Initialize( sysColSet );

                    ColumnSetLayoutManager lm = sysColSet.LayoutManager;

                    Size headerAreaSize = lm.HeaderAreaSize;

                    // The header band is shifted left by the horizontal scroll position so columns
                    // stay aligned with the node cells; with client left 2 and scroll 50, the band
                    // starts at -48.
                    int offset = nodeClientRect.Left - tree.GetScrollPosition( ScrollBarType.horizontal );

                    // The header is clipped so it never extends past the right inner border from
                    // its shifted origin; with inner width 300 and offset -48, at most 348 pixels
                    // are kept.
                    headerAreaSize.Width = Math.Min( headerAreaSize.Width, this.RectInsideBorders.Width - offset );

                    chElem.Rect = new Rectangle( 
                        new Point( offset, nodeClientRect.Top ),
                        headerAreaSize );

                    this.ChildElements.Add( chElem );

                    // The node area begins below the header band and loses its height, so nodes
                    // are never drawn under the headers.
                    nodeClientRect.Y += headerAreaSize.Height;                    
                    nodeClientRect.Height -= headerAreaSize.Height;
                }
            }

			// The node area is positioned only after the header band has taken its share of the
			// rectangle.
			nodeClientArea.Rect = nodeClientRect;
			this.ChildElements.Add( nodeClientArea );
            // Verifying here builds the node children for the final rectangle before the
            // scrollbars are laid out.
            nodeClientArea.VerifyChildElements();


            UltraTreeDisplayStyle displayStyle = this.TreeControl.DisplayStyleResolved;
            // Vertical and horizontal bars use the Vista look only for the WindowsVista display
            // style; every other style, Standard included, gets the default look.
            this.TreeControl.ScrollbarControl.VerticalScroll.ViewStyle = (displayStyle == UltraTreeDisplayStyle.Standard) ? 
                ScrollBarViewStyle.Default:
                (displayStyle == UltraTreeDisplayStyle.WindowsVista) ? 
                    ScrollBarViewStyle.WindowsVista : ScrollBarViewStyle.Default;

            this.TreeControl.ScrollbarControl.HorizontalScroll.ViewStyle =  
                (displayStyle == UltraTreeDisplayStyle.WindowsVista) ? 
                    ScrollBarViewStyle.WindowsVista : ScrollBarViewStyle.Default;

			if ( ((IScrollableControl)this.Control).IsScrollShown( ScrollBarType.vertical ) )
			{
				VerticalScrollbarUIElement vScroll = (VerticalScrollbarUIElement)
					UltraTreeUIElement.ExtractExistingElement(childList, typeof(VerticalScrollbarUIElement), true);

				if ( null == vScroll )
					vScroll = new VerticalScrollbarUIElement(this, this.TreeControl.ScrollbarControl.VerticalScroll);

				// Initialize runs on every layout, so a reused element always points at the
				// current tree as its primary context.
				vScroll.initialize( (UltraTree)this.Control );
				Rectangle vScrollRect = ((UltraTree)this.Control).ScrollbarControl.VScrollRect;
				vScroll.Rect = vScrollRect;
				this.ChildElements.Add( vScroll );

                // Set the state so the scrollbar gets shown.
                this.treeControl.ShowScrollBar(Infragistics.Win.UltraWinTree.ScrollBarType.vertical,true);
			}
            else
            {
                // When the bar is hidden its element is only extracted, not re-added, so it leaves
                // the child list; its scroll info is still reset.
                this.treeControl.ShowScrollBar(Infragistics.Win.UltraWinTree.ScrollBarType.vertical,false);

                VerticalScrollbarUIElement vScroll = (VerticalScrollbarUIElement)
                    UltraTreeUIElement.ExtractExistingElement(childList, typeof(VerticalScrollbarUIElement), true);

                // reset the scroll bar location to prevent an off by one issue d/t rounding
                if ( null != vScroll )
                    vScroll.ResetScrollInfo();
            }


			if ( ((IScrollableControl)this.Control).IsScrollShown( ScrollBarType.horizontal ) )
			{
				HorizontalScrollbarUIElement hScroll = (HorizontalScrollbarUIElement)
					UltraTreeUIElement.ExtractExistingElement(childList, typeof(HorizontalScrollbarUIElement), true);

				if ( null == hScroll )
					hScroll = new HorizontalScrollbarUIElement(this, this.TreeControl.ScrollbarControl.HorizontalScroll);

				hScroll.initialize( (UltraTree)this.Control  );
				hScroll.Rect = ((UltraTree)this.Control).ScrollbarControl.HScrollRect;
				this.ChildElements.Add( hScroll );

                // Set the state so the scrollbar gets shown.
                this.treeControl.ShowScrollBar(Infragistics.Win.UltraWinTree.ScrollBarType.horizontal,true);
			}
            else
            {
                // Same as the vertical case: a hidden horizontal bar drops out of the children
                // after its scroll info is reset.
                this.treeControl.ShowScrollBar(Infragistics.Win.UltraWinTree.ScrollBarType.horizontal,false);

                HorizontalScrollbarUIElement hScroll = (HorizontalScrollbarUIElement)
                    UltraTreeUIElement.ExtractExistingElement(childList, typeof(HorizontalScrollbarUIElement), true);

                // reset the scroll bar location to prevent an off by one issue d/t rounding
                if ( null != hScroll )
                    hScroll.ResetScrollInfo();
            }

            // Position the intersection element
            if (this.treeControl.ScrollbarControl.ShowIntersectionElement)
            {
                // The corner piece fills the gap where both scrollbars meet and is placed only
                // when the scrollbar control asks for it.
                Rectangle rect = this.treeControl.ScrollbarControl.IntersectionElementRect;

                ScrollbarIntersectionUIElement isect = (ScrollbarIntersectionUIElement)
                    UltraTreeUIElement.ExtractExistingElement(childList, typeof(ScrollbarIntersectionUIElement), true);

                            
                if (isect == null)
                    isect = new ScrollbarIntersectionUIElement(this);

				this.ChildElements.Add( isect );

                isect.Rect = rect;

            }
		}

		#endregion  PositionChildElements

        #region OnPreMouseDown

        /// <summary>
        /// On pre mouse down 
        /// </summary>
        /// <param name="msgInfo">mouse message info</param>
        /// <returns>returns whether further processing should take place or not.</returns>
        protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
        {
            Control control = this.Control;

            // A click on an enabled control that lacks focus moves focus into it first.
            if ( this.Enabled && !control.ContainsFocus )
                TreeUtils.FocusControl(control);
             
            // Returning true when focus did not arrive stops further mouse processing, except at
            // design time where it is allowed to continue.
            if ( this.TreeControl.ContainsFocus == false )
                return !this.TreeControl.IsDesignMode;
            else
                return false;
        }

        #endregion  // OnPreMouseDown

        #region KeyActionMappings

        /// <summary>
        /// Key action mappings
        /// </summary>
        protected override KeyActionMappingsBase KeyActionMappings
        {
            get
            {
                return this.treeControl.GetKeyActionMappings();
            }
        }

        #endregion KeyActionMappings

        #region PerformKeyAction

		/// <summary>
		/// PerformAction
		/// </summary>
		/// <param name="actionCode">actionCode</param>
		/// <param name="shiftKeyDown">shiftKeyDown</param>
		/// <param name="ctlKeyDown">ctlKeyDown</param>
		/// <returns>returns whether the action could be performed.</returns>
        protected override bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown)
		{
			return this.treeControl.PerformKeyAction(actionCode, shiftKeyDown, ctlKeyDown );
		}

		#endregion PerformKeyAction

		#region CurrentState

		/// <summary>
		/// Protected property, returns the states to compare.
		/// </summary>
		protected override long CurrentState
		{
			get
			{
				return this.treeControl.GetCurrentState();
			}
		}

		#endregion CurrentState   
 
        #region OnFontChanged

        /// <summary>
        /// Called when the font for the control has changed.
        /// </summary>
        protected override void OnFontChanged()
        {
            // Font changes alter node measurements, so cached metrics are invalidated before the
            // base class handles the change.
            this.treeControl.BumpMetricsVersion();

            base.OnFontChanged();
        }

        #endregion // OnFontChanged

        #region SupportsVerticalMousePanning

        /// <summary>
        /// Returns true if this control supports vertical scrollbar panning using the mouse.
        /// </summary>
        protected override bool SupportsVerticalMousePanning 
        { 
            get 
            {
                UltraTree tree = this.Control as UltraTree;

                // Vertical panning is offered only when some visible nodes lie outside the view.
                return ! tree.AllVisibleNodesAreInView;
            } 
        }

        #endregion // SupportsVerticalMousePanning

        #region SupportsHorizontalMousePanning

        /// <summary>
        /// Returns true if this control supports horizontal scrollbar panning using the mouse.
        /// </summary>
        protected override bool SupportsHorizontalMousePanning 
        {
            get
            {
                // Horizontal panning is offered only while a horizontal scrollbar element is
                // present in the tree.
                if (null != this.ControlElement.GetDescendant(typeof(HorizontalScrollbarUIElement)))
                    return true;

                return false;
            }
        }

        #endregion // SupportsHorizontalMousePanning

        #region OnMousePanHorizontal

        /// <summary>
        /// Called to pan the control horizontally. This is called at timed intervals when the user 
        /// hovers the mouse over the control.
        /// </summary>
        /// <param name="delta"></param>
        protected override void OnMousePanHorizontal(int delta)
        {
            int dluValue = this.treeControl.ScrollbarControl.HScrollPosition + delta;

            ScrollBarInfo hScroll = this.treeControl.ScrollbarControl.HorizontalScroll;

            // The new position is clamped to 0 through MaximumDragValue; with position 90, delta
            // 20 and maximum 100 it becomes 100.
            if (dluValue > hScroll.MaximumDragValue)
            {
                dluValue = hScroll.MaximumDragValue;
            }
            else if (dluValue < 0)
            {
                dluValue = 0;
            }

            // The scroll event is raised only when the clamped position actually changed, so
            // panning at an edge fires nothing.
            if (dluValue != this.treeControl.ScrollbarControl.HScrollPosition)
            {
                this.treeControl.ScrollbarControl.HScrollPosition = dluValue;

                ScrollEventType e = (delta > 0) ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement;
                ScrollEventArgs eArgs = new ScrollEventArgs(e, dluValue);
                this.treeControl.ScrollbarControl.OnHorizontalScroll(null, eArgs);
            }
        }

        #endregion // OnMousePanHorizontal

        #region OnMousePanVertical
        
        /// <summary>
        /// Called to pan the control vertically. This is called at timed intervals when the user 
        /// hovers the mouse over the control.
        /// </summary>
        /// <param name="delta"></param>
        protected override void OnMousePanVertical(int delta)
        {
            // We need to decrease the scroll positions by a proportional amount so that it 
            // doesn't have to scroll so quickly.  This appearance was emulated from the 
            // UltraGrid's vertical scrolling.
            delta = (delta / 12);

            // After division by 12 a delta of 30 moves the top node by 2 rows; deltas from -11 to
            // 11 become 0 and cause no scroll.
            int topVisibleIndex = this.treeControl.TopNode.VisibleIndex 
                + delta;
                
            if (topVisibleIndex < 0)
            {
                topVisibleIndex = 0;
            }
            else
            {
                // The upper bound keeps the last page full instead of scrolling past the final
                // visible node.
                int maxTopVisNodeIndex = this.treeControl.VisibleNodesManager.MaxTopNodeVisibleIndex;

                if (topVisibleIndex > maxTopVisNodeIndex)
                    topVisibleIndex =  maxTopVisNodeIndex;
            }

            if (topVisibleIndex != this.treeControl.TopNode.VisibleIndex)
            {
                ScrollEventType e = (delta > 0) ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement;
                ScrollEventArgs eArgs = new ScrollEventArgs(e, topVisibleIndex);
                // Unlike horizontal panning, no position is set here; the target top index is
                // passed only through the scroll event.
                this.treeControl.ScrollbarControl.OnVerticalScroll(null, eArgs);
            }
        }

        #endregion // OnMousePanVertical

        #region OnInkProviderRegistrationChanged

        /// <summary>
        /// Called when <see cref="UltraTree.InkProvider"/> property is changed or if <see cref="UIElement.UseInkProvider"/> value for elements is changed.
        /// Call base to invalidate cached drawing metric information
        /// </summary>
        /// <param name="inkProvider">The chaged InkProvider</param>
        /// <param name="inkProviderListVersion">The changed InkProviderListVersion</param>
        /// <seealso cref="IInkProvider"/>
        /// <seealso cref="UltraTree.InkProvider"/>
        /// <seealso cref="UIElement.UseInkProvider"/>
        protected internal override void OnInkProviderRegistrationChanged(IInkProvider inkProvider, int inkProviderListVersion)
        {
            // Ink providers can change glyph sizes, so metrics are invalidated before the base
            // class refreshes its cache.
            treeControl.BumpMetricsVersion();
            base.OnInkProviderRegistrationChanged(inkProvider, inkProviderListVersion);
        }

        #endregion //OnInkProviderRegistrationChanged

        #region OnInkProviderStateChange

        /// <summary>
        /// Called when InkProvider or the element has changed and the <see cref="IInkProvider.GetGlyph"/> may be returning a different visual.
        /// Call base to collect all necessary objects that need to be invalid and to invalidate them
        /// if necessary.
        /// </summary>
        /// <param name="invalidate">True if all relevant objects and UIElements should be invalidated</param>
        /// <seealso cref="IInkProvider"/>
        /// <seealso cref="UltraTree.InkProvider"/>
        /// <seealso cref="UIElement.UseInkProvider"/>
        protected internal override void OnInkProviderStateChange(bool invalidate)
        {
            this.treeControl.BumpMetricsVersion();
            base.OnInkProviderStateChange(invalidate);
        }

        #endregion //OnInkProviderStateChange

        #region DrawTheme

        /// <summary>
        /// Draw theme
        /// </summary>
        /// <param name="drawParams">draw parameters</param>
        /// <returns>returns a boolean value denoting whether the background was themed or not.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // With no border there is nothing themed to draw, so the caller falls back to normal
            // drawing.
            if (this.BorderStyle == UIElementBorderStyle.None)
                return false;

            this.DrawBackColor( ref drawParams );
            this.DrawImageBackground( ref drawParams );

            // The themed tree view background is drawn over the whole element but clipped to the
            // invalid region.
            return XPThemes.TreeView.DrawBackground(
                true,
                ref drawParams,
                this.Rect,
                drawParams.InvalidRect);
        }

        #endregion DrawTheme   

        #region GetGlyphInfo

        /// <summary>
        /// Returns the <see cref="GlyphInfoBase"/> for the specified <see cref="GlyphType"/>
        /// </summary>
        /// <param name="glyphType">The <see cref="GlyphType"/> for which the <see cref="GlyphInfoBase"/> is being requested</param>
        /// <param name="glyphInfo">Out paremeter that upon success will return the <see cref="GlyphInfoBase"/> for the specified glyph</param>
        /// <returns>True if un glyph information could be obtained</returns>
        protected internal override bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
        { 
            // Styled glyphs apply only when an app style role exists and sets resolution order;
            // otherwise the base lookup is used.
            ComponentRole role = this.ComponentRole;

            if (role != null)
            {
                ResolutionOrderInfo orderInfo = role.GetResolutionOrderInfo();
                if (orderInfo.UseStyleAfter || orderInfo.UseStyleBefore)
                {
                    switch (glyphType)
                    {
                        case GlyphType.CheckBox:
                            {
                                glyphInfo = role.CheckBoxGlyphInfo;
                                break;
                            }
                        case GlyphType.RadioButton:
                            {
                                glyphInfo = role.RadioButtonGlyphInfo;
                                break;
                            }
                        default:
                            {
                                glyphInfo = null;
                                break;
                            }
                    }

                    // A glyph from the role wins; the view style fallback is tried only when the
                    // role gives none for this type.
                    if (glyphInfo != null)
                        return true;

                    // We have to check to see the style looks like Office2007 since we don't have any
                    // built in GlyphInfo objects for other ViewStyles in the framework. If we did, then
                    // we wouldn't need to worry if this is one of those ViewStyles.
                    switch (role.ViewStyle)
                    {
                        case Infragistics.Win.AppStyling.ViewStyle.Office2007:
                            {
                                switch (glyphType)
                                {
                                    case GlyphType.CheckBox:
                                        glyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
                                        break;
                                    case GlyphType.RadioButton:
                                        glyphInfo = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
                                        break;
                                    default:
                                        glyphInfo = null;
                                        break;
                                }
                                break;
                            }
                        case Infragistics.Win.AppStyling.ViewStyle.ScenicRibbon:
                            {
                                switch (glyphType)
                                {
                                    case GlyphType.CheckBox:
                                        glyphInfo = UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo;
                                        break;
                                    case GlyphType.RadioButton:
                                        glyphInfo = UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo;
                                        break;
                                    default:
                                        glyphInfo = null;
                                        break;
                                }
                                break;
                            }
                    }

                    // Only checkbox and radio glyphs for Office2007 and ScenicRibbon resolve here;
                    // other styles and types return false without consulting the base.
                    return glyphInfo != null;
                }
            }

            return base.GetGlyphInfo(glyphType, out glyphInfo);
        }

        #endregion //GetGlyphInfo

        #region InternalSetElementsChanged

        /// <summary>
        /// Method invoked to mark elements as being "dirty" and requiring that they be be rebuilt.
        /// </summary>
        protected override void InternalSetElementsChanged()
        {
            base.InternalSetElementsChanged();
        }

        #endregion //InternalSetElementsChanged

        #region Rect

        /// <summary>
        /// Gets or sets the rectangle of the element. Changing it bumps the metrics version of the tree.
        /// </summary>
        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                // Metrics are invalidated only on an actual size or position change, so setting
                // the same rectangle again is cheap.
                if ( value != base.Rect )
                    this.treeControl.BumpMetricsVersion();

                base.Rect = value;
            }
        }

        #endregion Rect

        #region NodeClientAreaUIElement

        internal NodeClientAreaUIElement NodeClientAreaUIElement
		{
			get
			{
				return this.nodeClientAreaUIElement;
			}
		}

		#endregion NodeClientAreaUIElement

        #region IsPrint

        /// <summary>
        /// Gets a value indicating whether IsPrint
        /// </summary>
        public override bool IsPrint
        {
            get
            {
                return this.TreeControl.IsPrint;
            }
        }

        #endregion IsPrint

        #region PrintColorMode

        /// <summary>
        /// Gets a value indicating whether PrintColorMode
        /// </summary>
        public override ColorRenderMode PrintColorMode
        {
            get
            {
                if (this.TreeControl.IsPrint)
                    return this.TreeControl.PrintDocument.PrintColorStyle;

                return base.PrintColorMode;
            }
        }

        #endregion PrintColorMode

        #region RightToLeft

        /// <summary>
        /// Returns the right-to-left setting of the control.
        /// </summary>
        public override System.Windows.Forms.RightToLeft RightToLeft
        {
            get
            {
                return this.Control.RightToLeft;
            }
        }

        #endregion //RightToLeft

        #region ControlElementRectIsScaledDown

        /// <summary>
        /// Returns true when the Rect has been scaled down because the control 
        /// is printing and the PrintAutoFitAllColumns property is set to true.
        /// </summary>
        internal bool ControlElementRectIsScaledDown
        {
            get { return this.RectangleIsScaledDown; }
        }
        #endregion //ControlElementRectIsScaledDown
    }
    /// <summary>
    /// The UIElement for drawing a scrollbar UI at the top level
    /// </summary>
    public class VerticalScrollbarUIElement : UltraWinScrollBar.ScrollBarUIElement
    {
        private UltraTree ultraTree;
        internal VerticalScrollbarUIElement(UIElement parent, UltraWinScrollBar.ScrollBarInfo scrollInfo)
            : base(parent, scrollInfo)
        {
        }


        internal void initialize(UltraTree ultraTree)
        {
            this.ultraTree = ultraTree;

			this.PrimaryContext = ultraTree;
        }
        /// <summary>
        /// Public property which returns the instance of <see cref="UltraTree"/>.
        /// </summary>
        public UltraTree UltraTree
        {
            get
            {
                return this.ultraTree;
            }
        }
        internal void ResetScrollInfo()
        {
            this.Reset(null);
        }
    }
}
