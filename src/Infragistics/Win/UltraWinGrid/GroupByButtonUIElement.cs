using System;
using System.Collections;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// A UIElement for an individual instance of a GroupByBox label.
    /// </summary>
    public class GroupByButtonUIElement : HeaderUIElementBase
    {
        /// <summary>
        /// Created on first use by AccessibilityInstance and then kept. Initialize does not reset
        /// it, so a button recycled for another definition keeps the same accessible object.
        /// </summary>
        System.Windows.Forms.AccessibleObject accessibleObject;
        GroupByBox.ButtonDefinition buttonDef;
        /// <summary>
        /// startDraggig means the left button went down here and a drag may still start once the
        /// mouse moves far enough. dragging is set only after the grid has actually started the
        /// drag.
        /// </summary>
        private bool dragging, startDraggig;
        /// <summary>
        /// The point of the last mouse down. OnMouseMove measures the drag threshold from it.
        /// </summary>
        private System.Drawing.Point lastClickedPoint = Point.Empty;

        #region IsUiaElement
        /// <summary>
        /// [Intrenal Use Only]
        /// </summary>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }
        #endregion  //IsUiaElement
        
        #region CreateUIAutomationProvider
        /// <summary>
        /// Creates a UIAutomation provider for this element.
        /// </summary>
        protected override IRawElementProviderFragment CreateUIAutomationProvider()
        {
            return (new GroupByButtonUIElementUiaProviderStub(this)).Provider;
        }
        #endregion  //CreateUIAutomationProvider

        internal GroupByButtonUIElement(
            UIElement parent,
            GroupByBox.ButtonDefinition buttonDef
            ) : base(parent, false, false)
        {
            this.Initialize(buttonDef);
        }

        /// <summary>
        /// Called by the constructor and again when GroupByBoxUIElement recycles this button for
        /// another definition, so everything tied to the old definition is rebound here.
        /// buttonDef.column must be non-null, because its Header becomes the primary context.
        /// </summary>
        internal void Initialize(GroupByBox.ButtonDefinition buttonDef)
        {
            this.buttonDef = buttonDef;

            this.PrimaryContext = buttonDef.column.Header;

            // Reset the cached accessibility object ptr that is held in the UIElementUiaProviderStub
            this.ResetUiaProvider();
        }

        /// <summary>
        /// Indicates the border style of the element. When overridden in a derived class, returns the style of the border of the object.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.GroupByBox.ButtonBorderStyleResolved;
            }
        }

        /// <summary>
        /// Returns the GroupByBox exposed by the Grid
        /// </summary>
        internal GroupByBox GroupByBox
		{
            get { return (GroupByBox)this.Parent.GetContext( typeof( GroupByBox ), true ); }
		}

        /// <summary>
        /// Gets an object that represents a type specified as a parameter.
        /// </summary>
        /// <param name="type">The Type of object we are looking for.</param>
        /// <param name="recursive">Determines wether the search recursively traerses up the UIElement tree.</param>
        /// <returns>an object of the appropriate type or null if not found</returns>
        public override object GetContext(System.Type type, bool recursive )
        {
            // The band comes from the definition rather than the parent chain. When both are set,
            // the column's band takes precedence over buttonDef.band.
            if ( typeof( UltraGridBand ) == type )
            {
                if ( this.buttonDef.column != null )
                    return this.buttonDef.column.Band;
                else if ( this.buttonDef.band != null )
                    return this.buttonDef.band;
            }

            // HeaderBase and ColumnHeader queries both return this button's column header, so a
            // search for either type finds it.
            if ( typeof( HeaderBase ) == type
                && this.buttonDef.column != null )
                return this.buttonDef.column.Header;

            if ( typeof( ColumnHeader ) == type
                && this.buttonDef.column != null )
                return this.buttonDef.column.Header;

            return base.GetContext( type, recursive );
        }

        /// <summary>
        /// Returns false to indicate if descendant search should stop
        /// </summary>
        /// <param name="type"></param>
        /// <param name="contexts"></param>
        /// <returns></returns>
        protected override bool ContinueDescendantSearch( System.Type type, object[] contexts )
        {
            // The search stops once a context clearly belongs to another button: it has the same
            // type as this button's primary context but is a different instance, or it is a band
            // other than this one. When contexts is null, the search always continues.
            if ( contexts != null )
            {
                object primaryContext = this.PrimaryContext;
                System.Type primaryContextType = null != primaryContext ? primaryContext.GetType( ) : null;

                UltraGridBand band = null != this.buttonDef.column
                    ? this.buttonDef.column.Band
                    : this.buttonDef.band;

                for ( int i = 0; i < contexts.Length; i++ )
                {
                    object context = contexts[i];

                    if ( context != null )
                    {
                        // a context of the same type that belongs to another button
                        if ( primaryContextType == context.GetType( ) && context != primaryContext )
                            return false;

                        // a band other than the one of this button
                        if ( null != band && context is UltraGridBand && context != band )
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Initializes the appearance of the element.
        /// </summary>
        /// <param name="appearance">An initialized AppearanceData structure that contains the current resolved property values.</param>
        /// <param name="requestedProps">Identifies the properties that still need to be resolved leading up to this point.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            GroupByBox gb = this.GroupByBox;

            // Resolution runs in two passes, without fonts here and with fonts after the base
            // call. That way font settings from the button override those coming from the band.
            gb.ResolveGroupByButtonAppearance(
                ref appearance,
                ref requestedProps,
                this.buttonDef,
                false);
            
            base.InitAppearance( ref appearance, ref requestedProps );

            // The fonts should override the setting from the band, so they
            // are resolved after resolving the rest of the properties.
            gb.ResolveGroupByButtonAppearance(
                ref appearance,
                ref requestedProps,
                this.buttonDef,
                true );

            // These properties are dropped from the request so that no later resolution changes
            // the button's colors or text alignment.
            requestedProps &= ~(
                AppearancePropFlags.BorderColor |
                AppearancePropFlags.BackColor |
                AppearancePropFlags.ForeColor |
                AppearancePropFlags.TextVAlign |
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.ForeColorDisabled );
        }

		/// <summary>
		/// Returns null for a band-label definition. Members that dereference Header assume the
		/// button is backed by a column.
		/// </summary>
		internal HeaderBase Header
		{
			get
			{
                if ( this.buttonDef.column != null )
                    return this.buttonDef.column.Header;

			    return null;
			}
		}

        /// <summary>
        /// Positions child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Extract the previously created child elements so they can be
            // re-used, and clear the child element collection.
            //
            TextUIElement textElem = null;
            SortIndicatorUIElement sortIndicatorElem = null;
            ImageUIElement imageElem = null;

            // Existing text, sort indicator and image children are pulled out and reused, so a
            // layout pass does not allocate new elements. Any other children are dropped by Clear.
            if ( null != this.childElementsCollection )
            {
                textElem = ( TextUIElement )UIElement.ExtractExistingElement(
                    ( ArrayList )this.childElementsCollection, typeof( TextUIElement ), true );

                sortIndicatorElem = (SortIndicatorUIElement)UIElement.ExtractExistingElement(
                    (ArrayList)this.childElementsCollection, typeof(SortIndicatorUIElement), true);

                imageElem = (ImageUIElement)UIElement.ExtractExistingElement(
                    (ArrayList)this.childElementsCollection, typeof(ImageUIElement), true);

                this.childElementsCollection.Clear( );
            }

			// Enter a labelElem into that slot
			//
            if ( null == textElem )
                textElem = new TextUIElement( this, string.Empty );

			// We start with our rect
			//
			System.Drawing.Rectangle rectInsideBorders = this.RectInsideBorders;

            // Calculate the sort indicator element rect and give
            // it to the sort indicator elem.
            //
            System.Drawing.Rectangle sortRect = rectInsideBorders;
            bool needSortIndicatorElem = false;
            SortIndicator sortInd = this.Header.SortIndicator;
            // Only Ascending and Descending get an indicator. It takes a fixed-width strip at the
            // right edge, and the content area ends where the strip starts. Example: inside rect
            // X=10, Width=100, indicator width 16 gives strip X=94, Width=16 and content width 84.
            if ( SortIndicator.Ascending == sortInd || SortIndicator.Descending == sortInd )
            {
                needSortIndicatorElem = true;
                sortRect = rectInsideBorders;
                UltraGridLayout layout = this.GroupByBox.Layout;
                sortRect.X = rectInsideBorders.Right - layout.SORT_INDICATOR_ELEMENT_WIDTH;
                sortRect.Width = layout.SORT_INDICATOR_ELEMENT_WIDTH;
                rectInsideBorders.Width = sortRect.Left - rectInsideBorders.Left;
            }

			// Indent the text from the left and right border by 1 pixel
			//
			rectInsideBorders.Inflate( -1, 0 );

            // Cache the group by box item appearance as we'll be using it for
            // the image element.
            //
            AppearanceData appData = new AppearanceData( );

            // Resolved into a separate AppearanceData, used only for the image and its alignment.
            this.GroupByBox.ResolveGroupByButtonAppearance( ref appData, AppearancePropFlags.AllRender, this.buttonDef );

            // Calculate image rect
            //
            System.Drawing.Image image = null;
            Size unscaledImageSize = Size.Empty;
			this.GroupByBox.CalcDisplayedImageSize( 
				appData, 
                rectInsideBorders.Height, 
				out image,
                out unscaledImageSize );
            
            if ( null != image )
            {
                if ( null == imageElem )
                    imageElem = new ImageUIElement( this, image );
                else
                    imageElem.Image = image;

                imageElem.Scaled = true;

                // Make sure the size is not greater than the one available
                //
                if ( rectInsideBorders.Width > 2 && 
                    unscaledImageSize.Width > rectInsideBorders.Width - 2 )
                    unscaledImageSize.Width = rectInsideBorders.Width - 2;

				System.Drawing.Rectangle imageRect = rectInsideBorders;
				imageRect.Width = unscaledImageSize.Width;
				imageRect.Height = unscaledImageSize.Height;

				// Apply the resolved image alignment.
				//
				DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageRect, rectInsideBorders );
				DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageRect, rectInsideBorders );

				// Keep the image off of the borders.
				//
				if ( imageRect.Top == rectInsideBorders.Top )
					imageRect.Y += 1;
				else if ( imageRect.Bottom == rectInsideBorders.Bottom )
					imageRect.Y -= 1;
				// For left and right alignment the text area loses the image width plus a 1-pixel
				// gap, and for left alignment it also starts after the image. A centered image
				// overlaps the text and leaves the area unchanged. Example: X=11, Width=80, image
				// 16 gives image X=12, text X=28, text Width=63.
				switch ( appData.ImageHAlign )
				{
					case HAlign.Center:
						break;
					case HAlign.Right:
						imageRect.X -= 1;
						rectInsideBorders.Width -= imageRect.Width + 1;
						break;
					case HAlign.Default:
					case HAlign.Left:
					default:
						// Deflate the text rect to take into consideration the image.
						// Keep the image off the edges, if possible start text after the image.
						//
						imageRect.X += 1;
						rectInsideBorders.Width -= imageRect.Width + 1;
						rectInsideBorders.X = rectInsideBorders.X + imageRect.Width + 1;
						break;
				}

                imageElem.Rect = imageRect;

                this.ChildElements.Add( imageElem );
            }

            // Position the sort indicator, if we calculated eit earlier.
            //
            sortRect.Y = rectInsideBorders.Top;
            // The strip takes its height from the text area. The earlier Inflate changed only the
            // horizontal size, so this matches the height inside the borders.
            sortRect.Height = rectInsideBorders.Height;

            if ( needSortIndicatorElem )
            {
                // A reused indicator is re-initialized because the sort direction may have changed
                // since the last layout.
                if ( null == sortIndicatorElem )
                    sortIndicatorElem = new SortIndicatorUIElement( this, SortIndicator.Ascending == this.Header.SortIndicator );
                else
                    sortIndicatorElem.InitAscending( SortIndicator.Ascending == this.Header.SortIndicator );

                sortIndicatorElem.Rect = sortRect;
                this.ChildElements.Add( sortIndicatorElem );
            }
            
			textElem.Rect = rectInsideBorders;

			textElem.Text = this.buttonDef.Caption;

			// The text element is always added, and after the image and the sort indicator.
			this.ChildElements.Add( textElem );

        }

		/// <summary>
		/// Calls OnCaptureAborted. Ends a drag operation that is in progress.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// If a drag was running, it is cancelled and the base handler is skipped. Otherwise
			// the base class handles the lost capture.
			if ( this.EndDragHelper( true ) )
				return;

			base.OnCaptureAborted( );
		}

		#region Tool Tip related 

		/// <summary>
		/// Returns true to indicate that this element wants mouse hover notification.
		/// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// Called when mouse hovers over this element.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			UltraGrid grid = this.GroupByBox.Layout.Grid as UltraGrid;

			if ( null == grid )
				return;

			// The tooltip is suppressed only when the band's header tip style resolves to Hide. A
			// definition without a column never suppresses it here.
			if ( null != this.buttonDef.column && null != this.buttonDef.column.Band 
				&& TipStyle.Hide == this.buttonDef.column.Band.TipStyleHeaderResolved )
				return;

			string tip = this.buttonDef.Caption;

			// The caption only decides whether a tip appears. The text shown is a resource string.
			if ( null != tip )
			{
				ToolTip toolTip = grid.TooltipTool;
				if ( null != toolTip )
				{
					toolTip.SetMargin( 1, 1, 1, 1 );
					toolTip.ToolTipText = Shared.SR.GetString( "GroupByButtonToolTip" );
					toolTip.Show( );
				}
			}
		}

		#endregion // Tool Tip related

		#region HeaderUIElementBase overrides

		#region OnMouseDown

		/// <summary>
		/// Called when a mouse button is pressed over the element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <param name="adjustableArea">True if the mouse is over an adjustable area.</param>
		/// <param name="captureMouseForElement">The element that captures the mouse.</param>
		/// <returns>True if the mouse down was handled.</returns>
		protected internal override bool OnMouseDown(
			MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Only exit edit mode and not commit.
			//
			this.Header.Layout.ExitEditModeHelper( true, true );

			// The click point and both drag flags are reset for every button, so a click with
			// another button cannot continue an earlier drag.
			this.lastClickedPoint = new Point( e.X, e.Y );
			this.startDraggig = false;
			this.dragging = false;

			// Only left mouse button going forward, 
			// so handle it
			//
            if (e.Button != MouseButtons.Left)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            

            // Capturing the mouse keeps move and up events coming here while a drag leaves the
            // button's bounds.
            captureMouseForElement = this;

            this.startDraggig = true;

            return true;
			
		}

		#endregion // OnMouseDown

		#region OnMouseMove

		/// <summary>
		/// Called when the mouse moves over this element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{

            Point p = new Point(e.X, e.Y);

			UltraGrid grid = null;

			if ( null != this.Header && null != this.Header.Band.Layout )
				grid = this.Header.Band.Layout.Grid as UltraGrid;


            // Once dragging, every move goes to the grid's drag handling, after horizontal
            // auto-scroll, and base handling is skipped.
            if (grid != null && this.dragging)
            {
				ISelectionManager dragHitter = grid;
				if ( null != dragHitter )
				{
					// Horizontal scrolling support
					//
					int maxScrollPixesInOneIteration = 200;
					// 200 is the most pixels scrolled per move. The value is passed by ref, so the
					// callee may change the amount.
					if ( dragHitter.DoesDragNeedScrollHorizontal( p, ref maxScrollPixesInOneIteration ) )
						dragHitter.DoDragScrollHorizontal( maxScrollPixesInOneIteration );
				}
                
                grid.DragMoveHelper( p, false );
				
                return;
            }

            if (this.startDraggig)
            {
                if( this.ActiveThemeMouseTracking )
					this.Invalidate( );

				// A drag begins only after the mouse moves more than 4 pixels from the press
				// point. A move of (3,3) is about 4.24 and starts one; a move of (2,2) does not.
				int x = p.X - lastClickedPoint.X;
                int y = p.Y - lastClickedPoint.Y;

                // after a decent movement to indicate
                // I is very much a move operation,
                // we can do the actordan
				//
                if( (Math.Sqrt(x * x + y * y)) > 4 
                    && null != grid )
                {
                    bool b = false;

                    if( this.Header is ColumnHeader )
                    {
                        ColumnHeader ch = (ColumnHeader)this.Header;

                        UltraGridColumn col = this.Header.Column;

                        // In row-layout mode the grid's layout drag is started first. The column
                        // drag then starts only when the group-by box is not hidden.
                        if ( col.Band.UseRowLayoutResolved )
                        {
                            // give the UI from the layout the
                            // opportunity to tell us whether
                            // or not this is a permissible operation
                            // to do, or not...
                            //
                            grid.StartGridBagLayoutDrag( col, true );

                            if ( !col.Band.Layout.GroupByBox.HiddenResolved )
                                b = ch.StartDragNoSelection( true );
                        }
                        else
                            b = ch.StartDragNoSelection( true );
                    }

                    // Once the drag has started, this move is processed right away and the state
                    // moves from pending to dragging.
                    if( b )
                    {
                        // process this drag now, so it looks
                        // more responsive...
                        //
                        grid.DragMoveHelper( p, false );
                        this.startDraggig = false;
                        this.dragging = true;
                        return;
                    }
                }
            }

			base.OnMouseMove( e );

		}

		#endregion // OnMouseMove

		#region OnMouseUp

		/// <summary>
		/// Called when a mouse button is released over the element
		/// </summary>
		/// <param name="e">Mouse Event Arguments</param>
		protected internal override bool OnMouseUp(MouseEventArgs e)
        {

            UltraGrid grid = null;

            // Any mouse up ends a pending drag, so later moves without a new press cannot start
            // one.
            this.startDraggig = false;

			if ( null != this.Header && null != this.Header.Band.Layout )
				grid = this.Header.Band.Layout.Grid as UltraGrid;

			// Ending a drag consumes the mouse up, so dropping the button does not also toggle it.
			if ( this.dragging && null != grid )
			{
                this.dragging = false;
                ((ISelectionManager)grid).OnDragEnd( false );

                if( this.ActiveThemeMouseTracking )
    				this.Invalidate( );

                return true;
            }

            // A left click without a drag toggles grouping through the column. Band labels have no
            // column and do nothing here.
            if ( this.buttonDef.column != null
                && MouseButtons.Left == e.Button )
            {
                UltraGridColumn column = this.buttonDef.column;
                column.ClickGroupByButton();
            }

            return base.OnMouseUp( e );
		}

		#endregion // OnMouseUp

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves this element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave( );

			UltraGrid grid = this.GroupByBox.Layout.Grid as UltraGrid;

			if ( null == grid )
				return;

			if ( grid.HasTooltipTool )
			{
				ToolTip toolTip = grid.TooltipTool;
				if ( null != toolTip )
					toolTip.Hide( );
			}
		}

		#endregion // OnMouseLeave

		#region IsAccessibleElement

		/// <summary>
		/// Returns true to indicate that this element is an accessible element.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		#endregion // IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an object that represents the accessibility of the object.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// Reaches the grid through Header, so this requires a button backed by a column.
				if ( null == this.accessibleObject )
					this.accessibleObject = this.Header.Band.Layout.
						Grid.CreateAccessibilityInstance( this );

				return this.accessibleObject;
			}
		}

		#endregion // AccessibilityInstance

		/// <summary>
		/// Returns the HeaderStyle that is appliable to this element.
		/// </summary>
		protected override HeaderStyle HeaderStyle
		{
			get
			{
				HeaderBase header = this.Header;
				if ( null != header )
				{
					UltraGridColumn column = header.Column;
					if ( null != column && null != column.Band )
						return column.Band.HeaderStyleResolved;
				}

				return HeaderStyle.Default;
			}
		}

		/// <summary>
		/// Returns true if mouse tracking is enabled as per the active HeaderStyle. This
		/// method exists so derived classes can overrride it to turn it off depending on some
		/// other condition.
		/// </summary>
		protected override bool ActiveThemeMouseTracking
		{
			get
			{
				// Hot-tracking invalidation happens only for the WindowsXPCommand, XPThemed and
				// WindowsVista styles.
				switch ( this.HeaderStyle )
				{
					case HeaderStyle.Default:
						return false;
					case HeaderStyle.Standard:
						return false;
					case HeaderStyle.WindowsXPCommand:
					case HeaderStyle.XPThemed:
					case HeaderStyle.WindowsVista:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Overridden. Draws the element themed when the header style is XPThemed.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Only XPThemed draws through the theme. The other tracking styles still draw
			// themselves.
			if ( HeaderStyle.XPThemed == this.HeaderStyle )
				return base.DrawTheme( ref drawParams );

			return false;
		}

		/// <summary>
		/// Returns true when the mouse is over the element.
		/// </summary>
		protected override bool RequiresSeparator
		{
			get 
			{
				return 0 != ( UIElementButtonState.MouseOver & this.HeaderState );
			}
		}

        /// <summary>
        /// <see cref="UIElement.UIRole"/>
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Column buttons and band labels get different style roles. A definition with
                // neither has no role.
                if (null != this.buttonDef.column)
                    return StyleUtils.GetRole(this.GroupByBox.Layout, StyleUtils.Role.GroupByBoxColumnHeader);
                else if (null != this.buttonDef.band)
                    return StyleUtils.GetRole(this.buttonDef.band, StyleUtils.Role.GroupByBoxBandLabel);

                return null;
            }
        }

		#endregion // HeaderUIElementBase overrides

		#region OnDispose

		/// <summary>
		/// Ends a drag operation that is in progress and disposes the element.
		/// </summary>
		protected override void OnDispose()
		{
			// Cancels a drag that is still running, so the grid is not left in drag mode by a
			// disposed element.
			this.EndDragHelper( true );

			base.OnDispose( );
		}

		#endregion // OnDispose

		#region EndDragHelper

		/// <summary>
		/// Clears the pending state in all cases. Returns true only when an active drag was ended
		/// with the grid.
		/// </summary>
		private bool EndDragHelper( bool cancelled )
		{
			UltraGrid grid = null;

			this.startDraggig = false;

			if ( null != this.Header && null != this.Header.Band.Layout )
				grid = this.Header.Band.Layout.Grid as UltraGrid;

			if ( this.dragging && null != grid )
			{
				this.dragging = false;
				((ISelectionManager)grid).OnDragEnd( cancelled );
				return true;
			}

			return false;
		}

		#endregion // EndDragHelper

		#region GroupByButtonUIElementUiaProviderStub Class

		internal class GroupByButtonUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			#region Constructor

			internal GroupByButtonUIElementUiaProviderStub(GroupByButtonUIElement groupByButtonUIElement)
				: base(groupByButtonUIElement)
			{
			}

			#endregion // Constructor

			#region Properties

			#region ColumnHeader

			public ColumnHeader ColumnHeader
			{
				get { return this.GroupByButtonUIElement.GetContext(typeof(ColumnHeader)) as ColumnHeader; }
			}

			#endregion // ColumnHeader

			#region GroupByButtonUIElement

			public GroupByButtonUIElement GroupByButtonUIElement
			{
				get { return this.Context as GroupByButtonUIElement; }
			}

			#endregion // GroupByButtonUIElement

			#endregion // Properties
		
			#region Methods

			#region GetDefaultName

			/// <summary>
			/// Assumes a column header is present.
			/// </summary>
			protected internal override string GetDefaultName()
			{
				return this.ColumnHeader.Caption;
			}

			#endregion // GetDefaultName

			#region GetAutomationId

			protected override string GetAutomationId()
			{
				UltraGridColumn groupByColumn = this.ColumnHeader.Column;
				// The automation id is built from the band and column indexes, for example "Band:
				// 0, Column: 3".
				return String.Format("Band: {0}, Column: {1}", groupByColumn.Band.Index, groupByColumn.Index);
			}

			#endregion // GetAutomationId

			#region GetControlType
			
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Button;
			}

			#endregion // GetControlType

			#region GetIsKeyboardFocusable
			
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			#endregion // GetIsKeyboardFocusable

			#endregion // Methods
		}

		#endregion // GroupByButtonUIElementUiaProviderStub Class

		#region GroupByButtonAccessibleObject Class

		/// <summary>
        /// AccessObject class of group by box header
        /// </summary>
		public class GroupByButtonAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Creates an instance of the GroupByButtonAccessibleObject.
			/// </summary>
			/// <param name="element">The GroupByButtonUIElement to associated with the AccessibleObject.</param>
			public GroupByButtonAccessibleObject( GroupByButtonUIElement element )
				: base( element, AccessibleRole.PushButton )
			{
			}

			private GroupByButtonUIElement Button
			{
				get
				{
					return this.UIElement as GroupByButtonUIElement;
				}
			}

			private HeaderBase Header
			{
				get
				{
					return this.Button.Header;
				}
			}

			/// <summary>
			/// Gets/sets the name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// A name that was set explicitly wins. Otherwise the header caption is used
					// with mnemonic markers removed.
					if ( null == name )
						name = Utilities.StripMnemonics( this.Header.Caption ); 

					return name;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Gets the default action for the element.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					// No default action when disabled.
					if ( !this.UIElement.Enabled )
						return null;

					return SR.GetString( "AccessibleActionPush" );
				}
			}

			/// <summary>
			/// Performs the default action for this element.
			/// </summary>
			public override void DoDefaultAction()
			{
				if ( !this.UIElement.Enabled )
					return;

				// Does nothing for a button without a column header.
				UltraGridColumn column = ( null != this.Button.Header ) ? this.Button.Header.Column : null;
				if ( null != column )
					column.ClickGroupByButton( );
			}
		}

		#endregion // GroupByButtonAccessibleObject Class
	}
}
