namespace Infragistics.Win.UltraWinTree {
    using System.Security.Permissions;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Collections;
    using System.Security.Cryptography;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System.Text;
    using Infragistics.Win.Touch;
    using Infragistics.Win.UltraWinTree.Design;
    
    public partial class UltraTree : 
            UltraControlBase,
            IUltraLicensedComponent,
            ISelectionManager,
            System.ComponentModel.ISupportInitialize,
            IScrollableControl,
            ISilentTextBoxOwner,
            IImageListProvider,
            ITreeDesignInfo,
            System.Configuration.IPersistComponentSettings,
            IValidatorClient, 
            IGestureConsumer {
        
        #region Properties
            
		#region SelectNode (internal)
		internal bool SelectNode( UltraTreeNode node, bool shift, bool control )
		{
            if ( null != node )
            {
                ISelectionStrategy strategy = this.GetSelectionManager().GetSelectionStrategy( node );

                if ( null != strategy )
                {
                    // The SelectionStrategyMultiAutoDrag was overridding the 
                    // ProcessKeyboardItem of the base interface MultiExtended
                    // Deal with this --- but in a broader fashion. 
                    if ( strategy.GetType() == typeof(SelectionStrategySingle) ||
                         strategy.GetType() == typeof(SelectionStrategySingleAutoDrag) )
                    {
                        return strategy.ProcessKeyBoardItem( node, shift, control);
                    }
                    else
                    {
                        return strategy.ProcessKeyBoardItem( node, shift, control, control);
                    }
                }
            }

            return false;
        }
		#endregion // SelectNode (internal)

        #endregion

        #region Methods

        #region OnDragEnter

        /// <summary>
        /// Raises the DragEnter event
        /// </summary>
        /// <param name="drgevent">A DragEventArgs that contains the event data. </param>
        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
        {
            // This flag lets the hover timer know that a drag which began in another control is
            // still over the tree.
            this.isInExternalDragDropOperation = true;

            base.OnDragEnter( drgevent );
        }
        #endregion //OnDragEnter

            #region OnDragLeave

        /// <summary>
        /// Raises the DragLeave event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data. </param>
        protected override void OnDragLeave(System.EventArgs e)
        {
            try
            {
                base.OnDragLeave(e);
            }
            finally
            {
                this.isInExternalDragDropOperation = false;
            }
		}
        #endregion //OnDragLeave

            #region OnDragDrop

        /// <summary>
        /// Raises the DragDrop event.
        /// </summary>
        /// <param name="drgevent">A DragEventArgs that contains the event data. </param>
        protected override void OnDragDrop( System.Windows.Forms.DragEventArgs drgevent )
        {
            try
            {
                base.OnDragDrop( drgevent );
            }
            finally
            {
                this.isInExternalDragDropOperation = false;
            }
        }
        #endregion //OnDragDrop

            #region OnDragOver

        /// <summary>
        /// Raises the DragOver event.  
        /// </summary>
        /// <param name="drgevent">A DragEventArgs that contains the event data. </param>
        protected override void OnDragOver( System.Windows.Forms.DragEventArgs drgevent )
        {
            // Remove tooltip when reordering a node
            //
            if (this.HotTrackingNode != null)
            {
                // Clearing the hot-tracking node hides its tooltip while a drag is over the tree.
                this.HotTrackingNode = null;
            }

            // hit test the drag and auto scroll if requested
            //
            if ( this.allowAutoDragScrolling )
            {
                Rectangle treeClientRectangle = this.DisplayRectangle;
                Point hitTestPoint = this.PointToClient( new Point( drgevent.X,
                    drgevent.Y ) );

                // start the necessary drag scrolls based upon the proximity
                // to the edges
                //
                ScrollDragArea scrollArea = this.IsInDragScrollArea( hitTestPoint );
                // Scrolling toward an edge is requested only when the matching scrollbar is shown.
                // Top and bottom are tested separately, so a very short area can trigger both.
                if ( this.IsVerticalScrollShown )
                {
                    if ( ( scrollArea & ScrollDragArea.VerticalBottom ) == ScrollDragArea.VerticalBottom )
                        this.ScrollbarControl.ScrollVertical( System.Windows.Forms.ScrollEventType.SmallIncrement );
                    if ( ( scrollArea & ScrollDragArea.VerticalTop ) == ScrollDragArea.VerticalTop )
                        this.ScrollbarControl.ScrollVertical( System.Windows.Forms.ScrollEventType.SmallDecrement );
                }

                if ( this.IsHorizontalScrollShown )
                {
                    if ( ( scrollArea & ScrollDragArea.HorizontalLeft ) == ScrollDragArea.HorizontalLeft )
                        this.ScrollbarControl.ScrollHorizontal( System.Windows.Forms.ScrollEventType.SmallDecrement );
                    if ( ( scrollArea & ScrollDragArea.HorizontalRight ) == ScrollDragArea.HorizontalRight )
                        this.ScrollbarControl.ScrollHorizontal( System.Windows.Forms.ScrollEventType.SmallIncrement );
                }
            }

            // see if we should start a timer for auto expansion
            //
            Point dropTarget = new Point( drgevent.X,
                drgevent.Y );

            dropTarget = this.PointToClient( dropTarget );

            UltraTreeNode hitNode = this.GetNodeFromPoint( dropTarget );
            // The timer is restarted only when the hovered node changes, so hovering still over
            // one node expands it once after the delay.
            if ( hitNode != this.lastHoverNode )
            {
                if ( this.dragHoverTimer == null )
                {
                    // The timer is created lazily on the first drag over the control, and the same
                    // timer is reused after that. The interval is read only at creation, so later
                    // changes to the delay do not apply to this timer.
                    this.dragHoverTimer = Utilities.CreateTimer();
                    this.dragHoverTimerTickHandler = new System.EventHandler( this.OnDragHoverTimerTick );
                    this.dragHoverTimer.Tick += this.dragHoverTimerTickHandler;
                    this.dragHoverTimer.Interval = this.autoDragExpandDelay;
                }

                this.lastHoverNode = hitNode;
                this.dragHoverTimer.Enabled = true;
            }

            base.OnDragOver( drgevent );
        }
        #endregion // OnDragOver

            #region OnMouseWheel

        /// <summary>
        /// Raises the MouseWheel event
        /// </summary>
        protected override void OnMouseWheel( MouseEventArgs e )
        {
            base.OnMouseWheel( e );

            // Don't want to scroll if already handled elsewhere.
            HandledMouseEventArgs handledEventArgs = e as HandledMouseEventArgs;
            // Handled is set before any scroll is tried. An event that reaches this control a
            // second time is then ignored rather than scrolled twice.
            if(handledEventArgs != null)
            {
                if(handledEventArgs.Handled)
                    return;
                else
                    handledEventArgs.Handled = true;
            }

            // If every node fits, the wheel does nothing. The event has still been marked as
            // handled above, so no parent scrolls on it either.
            if ( this.AllVisibleNodesAreInView )
                return;

			// At the bottom, wheel-down is dropped. Because this return comes before the units are
			// computed, the remainder buffer is left unchanged.
			if ( !this.CanScrollDown && e.Delta < 0 )
				return;  

			int scrollUnits = this.GetMouseWheelScrollUnits(handledEventArgs);

			// A positive wheel delta gives positive units, which lower the top visible index and
			// scroll up. A negative delta gives negative units and scrolls down.
			int newTopVisibleIndex = this.TopNode.VisibleIndex - scrollUnits;

			// The scroll type depends only on the sign of the units. With zero units it is
			// SmallDecrement, and the new value equals the current top index.
			ScrollEventType type = scrollUnits < 0 ? ScrollEventType.SmallIncrement 
				 : ScrollEventType.SmallDecrement;

			ScrollEventArgs args = new ScrollEventArgs(type, newTopVisibleIndex);

			this.ScrollbarControl.OnVerticalScroll(null, args);
		}

		private int GetMouseWheelScrollUnits(HandledMouseEventArgs args)
		{
			// A plain MouseEventArgs gives no units, so the scroll below keeps the current top
			// index.
			if (args == null)
				return 0;
			
			int defaultActualMouseWheelScrollSize = SystemInformation.MouseWheelScrollDelta;

			int currentDelta = args.Delta;
			int deltaSign = Math.Sign(currentDelta);

			// Reset the buffer if the wheel direction has changed
			if (Math.Sign(this.mouseWheelBuffer) != deltaSign)
				this.mouseWheelBuffer = 0;

			int remainder = 0;
			// DivRem truncates toward zero, so the remainder keeps the sign of the delta. With a
			// scroll delta of 120 and a wheel delta of -200, this gives -1 unit with a remainder
			// of -80.
			int mouseWheelUnits = Math.DivRem(currentDelta, defaultActualMouseWheelScrollSize, out remainder);

			// Partial deltas from fine-grained wheels build up across events. Two successive
			// deltas of 60 give 0 units and then 1 unit, leaving the buffer at 0.
			remainder = remainder + this.mouseWheelBuffer;
			if (Math.Abs(remainder) >= defaultActualMouseWheelScrollSize)
			{
				mouseWheelUnits = mouseWheelUnits + deltaSign;
				remainder = remainder - (defaultActualMouseWheelScrollSize * deltaSign);
			}

			this.mouseWheelBuffer = remainder;

			// When only a fraction of a notch has built up, the event is still marked as handled
			// so that nothing else scrolls on it.
			if (this.mouseWheelBuffer != 0 && mouseWheelUnits == 0)
				args.Handled = true;

			return mouseWheelUnits;
		}
        #endregion // OnMouseWheel

            #region OnResize
        /// <summary>
        /// Raises the Resize event
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);

            this.OnResizeHelper();
        }

        private void OnResizeHelper()
        {
            // if ViewStyle is OutlookExpress, there are some things to do
            if ( this.IsViewStyleOutlookExpress )
            {
                if ( this.ColumnSettings.SettingsResolved.AutoFitColumns )
                {
                    // Auto-fit column widths depend on the control width, so the metrics version
                    // is bumped to make them recalculate.
                    this.BumpMetricsVersion();
                }
            }
            
            this.ScrollbarControl.SetVScrollbarDirty(true);
            this.ScrollbarControl.SetHScrollbarDirty(true);

            // While the control is initializing, only the dirty flags are set. The recalculation
            // runs after that.
            if (this.initializing)
                return;

            // The maximum top index depends on the client height, so it must be recalculated
            // before the scrollbars are.
            this.VisibleNodesManager.DirtyMaxTopNodeVisibleIndex();

            this.ScrollbarControl.RecalcHScroll();
            this.ScrollbarControl.RecalcVScroll();

            bool allVisibleNodesAreInView = this.AllVisibleNodesAreInView;
            
            if ( this.VisibleNodesArray.Count > 0 )
            {
                // When everything fits, the view snaps back to the first node, so no rows are left
                // scrolled off the top.
                if ( allVisibleNodesAreInView )
                {
                    this.TopNode = this.VisibleNodesArray[0] as UltraTreeNode;
                }
                else
                {
                    this.VisibleNodesManager.VerifyScrollBoundsForTopNode();
                }
            }
        }
        #endregion // OnResize

            #region IsPointDesignTimeActive
        /// <summary>
        /// Returns whether the point specified causes design time behavior. 
        /// </summary>
        /// <param name="pt">The point that is being hit-tested for design time activation</param>
        /// <returns>Return true if the point is an area that should cause design time behavior.</returns>
        protected internal override bool IsPointDesignTimeActive(Point pt)
        {
            UIElement element = this.ControlUIElement.ElementFromPoint( pt );

            // Ancestors are walked too, so points over children of these elements also count.
            while ( element != null )
            {
                if ( element is ExpansionIndicatorUIElement ||
                    element is OptionButtonUIElement ||
                    element is CheckBoxUIElement  )
                    return true;

                if ( element is UltraTreeNodeColumnHeaderUIElement )
                    return true;

                // we need to see if the designactive element is a cell
                // and if it is make sure it is not a spinner
                if ( element is UltraTreeNodeCellUIElement )
                {
                    // A cell counts as design-active only when it is the element that would take a
                    // mouse down/up at this point.
                    UIElement buttonElement = this.ControlUIElement.AdjustableElementFromPoint ( pt, UIElementInputType.MouseDownUp ) as UltraTreeNodeCellUIElement;
                    if( buttonElement != null )
                        return true;
                }

                element = element.Parent;
            }

            return base.IsPointDesignTimeActive (pt);
        }
        #endregion //IsPointDesignTimeActive

            #region Scrollbar LOOK, Expansion Indicator

                #region Scrollbar LOOK

        /// <summary>
		/// Returns or sets an accessor object for the seven part scrollbar look that will be used to draw the scroll bars
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTree_P_ScrollBarLook")]
		public UltraWinScrollBar.ScrollBarLook ScrollBarLook
		{
			get
			{
				// A look that has been disposed is replaced with a fresh one. The change handler
				// is hooked only when the scrollbar control already exists.
				if (this.scrollbarLook == null || this.scrollbarLook.Disposed)
				{
					this.scrollbarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook( this.Appearances );

					if (this.scrollbarControl != null)
					{
						if ( this.ScrollbarControl.VerticalScroll != null )
							this.ScrollbarControl.VerticalScroll.ScrollBarLook = scrollbarLook;

						if ( this.ScrollbarControl.HorizontalScroll != null )
							this.ScrollbarControl.HorizontalScroll.ScrollBarLook = scrollbarLook;

						this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.scrollbarLook.InitializeAppearances( this.Appearances );
					}
				}

				return this.scrollbarLook;
			}
			set
			{
				// Assigning the same instance does nothing. The handler is moved from the old look
				// to the new one, so the old look can no longer raise changes on the tree.
				if (this.scrollbarLook != value)
				{
					if (this.scrollbarLook != null)
					{
						this.scrollbarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					}

					this.scrollbarLook = value;

					if (this.scrollbarControl != null)
					{
						if ( this.ScrollbarControl.VerticalScroll != null )
							this.ScrollbarControl.VerticalScroll.ScrollBarLook = scrollbarLook;

						if ( this.ScrollbarControl.HorizontalScroll != null )
							this.ScrollbarControl.HorizontalScroll.ScrollBarLook = scrollbarLook;
					}

					if (this.scrollbarLook != null)
					{
						this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						this.scrollbarLook.InitializeAppearances( this.Appearances );
					}

					this.NotifyPropChange( PropertyIds.ScrollBarLook, null );
				}
			}
		}
				
        /// <summary>
        /// Determines if the ScrollBarLook property should be persisted into code
        /// <p class="body">This method is used by the designer</p>
        /// </summary>
        /// <returns>True if the ScrollBarLook property has been set to a non-null value.</returns>
        protected bool ShouldSerializeScrollBarLook()
        {
            if ( this.scrollbarLook != null )
                return this.scrollbarLook.ShouldSerialize( );

            return false;
        }


        /// <summary>
        /// Resets the ScrollBarLook property's value to its default value.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetScrollBarLook()
        {
            if ( this.scrollbarLook != null )
                this.scrollbarLook.Reset( );
        }

		/// <summary>
		/// The property getter would allocate a look. This returns the field as it is and may
		/// return null.
		/// </summary>
		internal UltraWinScrollBar.ScrollBarLook GetScrollBarLookIfAllocated()
		{
			return this.scrollbarLook;
		}

        #endregion //Scrollbar LOOK

                #region Expansion Indicator

        /// <summary>
        /// Resets the ForceSuppressionOfExpansionIndicator property for all nodes to false.
        /// You can use the overloads of this method to reset all node's ForceSuppressionOfExpansionIndicator proeprty
        /// up to maximum indicated child level. 
        /// </summary>
        public void ResetExpansionIndicator( )
        {
            this.ResetExpansionIndicator( this.Nodes, true );
        }

        /// <summary>
        /// Resets the ForceSuppressionOfExpansionIndicator property for all nodes to false.
        /// You can use the overloads of this method to reset all node's ForceSuppressionOfExpansionIndicator proeprty
        /// up to maximum indicated child level. 
        /// </summary>
        /// <param name="level">An integer indicating the number of child node levels to reset ForceSuppressionOfExpansionIndicator for</param>
        public void ResetExpansionIndicator( int level )
        {
            // A level of zero resets only the root nodes. A positive level goes that many levels
            // further down.
            if ( level < 0 )
                throw new System.ArgumentException( SR.GetString("LE_ArgumentException_29") );

            int count = this.Nodes.Count;
            for ( int i = 0; i < count; i++ )
            {
                UltraTreeNode node = this.nodes[ i ];

                // Level is checked against zero here, so it is the node method that handles the
                // descent.
                if ( level > 0 )
                    node.ResetForceSuppresionOfExpansionIndicator( level );
                
                else
                    node.ForceSuppresionOfExpansionIndicator = false;
            }

            this.UIElement.DirtyChildElements( );
        }

        /// <summary>
        /// Resets the ForceSuppressionOfExpansionIndicator property for all nodes to false.
        /// You can use the overloads of this method to reset all node's ForceSuppressionOfExpansionIndicator proeprty
        /// up to maximum indicated child level. 
        /// </summary>
        /// <param name="node">An UltraTreeNode indicating the node from which to start recursive resetting</param>
        public void ResetExpansionIndicator( UltraTreeNode node )
        {
            if ( node == null )
                throw new System.ArgumentException( SR.GetString("LE_ArgumentException_30") );

            node.ResetForceSuppresionOfExpansionIndicator( );

            this.UIElement.DirtyChildElements( );
        }

        /// <summary>
        /// Resets the ForceSuppressionOfExpansionIndicator property for all nodes to false.
        /// You can use the overloads of this method to reset all node's ForceSuppressionOfExpansionIndicator proeprty
        /// up to maximum indicated child level. 
        /// </summary>
        /// <param name="nodesCollection">A TreeNodesCollection indicating the node from which to recursively reset</param>
        /// <param name="resetAllDescendants">A boolean indicating whether to reset all descendants for the specified nodes</param>
        public void ResetExpansionIndicator( TreeNodesCollection nodesCollection, bool resetAllDescendants )
        {
            if ( nodesCollection == null )
                throw new System.ArgumentException( SR.GetString("LE_ArgumentException_31") );

            for ( int i = 0; i < nodesCollection.Count; i++ )
            {
                UltraTreeNode node = nodesCollection[ i ];

                if ( resetAllDescendants )
                    node.ResetForceSuppresionOfExpansionIndicator( );

                else
                    node.ForceSuppresionOfExpansionIndicator = false;
            }

            this.UIElement.DirtyChildElements( );
        }

        #endregion //Expansion Indicator

            #endregion // Scrollbar LOOK, Expansion Indicator
        
            #region KEYBOARD AND DRAGDROP TIMER METHODS

        private void OnKeyboardTimerTick( Object sender, EventArgs args )
        {
            // The timer is torn down on its first tick, so the type-ahead search string expires
            // once after the pause.
            this.keyboardTimer.Enabled = false;
            this.keyboardTimer.Tick  -= this.keyboardTimerTickHandler;
            this.keyboardTimer = null;

            this.keyboardSearchString = "";
        }

        /// <summary>
        /// Handles a timer tick for the drag hover timer
        /// </summary>
        private void OnDragHoverTimerTick( Object sender, EventArgs args )
        {
            // verify that we are still dragging
            //
            // We need to check for drag in progress within the control as well as
            // for external drag drop operations which originate outside our control.
            if ( !this.dragInProgress && !this.isInExternalDragDropOperation )
                return;

            // retrieve the hover point
            //
            Point dropTarget = Cursor.Position;
            // The timer fires once per change of hover node. OnDragOver enables it again when the
            // node under the cursor changes.
            this.dragHoverTimer.Enabled = false;
            dropTarget = this.PointToClient( dropTarget );

            // verify that we are still in the same place and get the hit node
            //
            UltraTreeNode hitNode = this.GetNodeFromPoint( dropTarget );
            // When the cursor is inside the auto-scroll band, nodes are not expanded, so scrolling
            // does not also open the nodes it passes.
            if ( this.IsVerticalScrollShown && 
                IsInDragScrollArea( dropTarget ) != ScrollDragArea.None )
                return;

            // Expansion happens only when the node under the cursor at the tick is the same node
            // that started the timer.
            if ( hitNode != null && hitNode == this.lastHoverNode )
            {
                if ( hitNode.ShouldExpandOnHover() )
                    hitNode.Expanded = true;
            }
        }

        #endregion // KEYBOARD AND DRAGDROP TIMER METHODS
        
            #region IsInDragScrollArea
        /// <summary>
        /// Check if a point is in an area where dragging and scrolling are allowed
        /// near the edges of the client area
        /// </summary>
        /// <param name="pointToCheck"></param>
        /// <returns></returns>
        private ScrollDragArea IsInDragScrollArea( Point pointToCheck )
        {
            ScrollDragArea area = ScrollDragArea.None;

            Rectangle clientRect = this.DisplayRectangle;

            // abort if the pointToCheck isn't inside the clientRect
            //
            if ( !clientRect.Contains( pointToCheck ) )
                return ScrollDragArea.None;

            // vertical scrolling
            //
            if ( pointToCheck.Y > clientRect.Bottom - autoDragScrollThreshold )
                area |= ScrollDragArea.VerticalBottom;
            if ( pointToCheck.Y < clientRect.Top + autoDragScrollThreshold )
                area |= ScrollDragArea.VerticalTop;

            // horizontal scrolling
            //
            if ( pointToCheck.X < clientRect.Left + autoDragScrollThreshold )
                area |= ScrollDragArea.HorizontalLeft;
            if ( pointToCheck.X > clientRect.Right - autoDragScrollThreshold )
                area |= ScrollDragArea.HorizontalRight;

            return area;
        }
        #endregion // IsInDragScrollArea
        
            #region ToolTip
        internal Infragistics.Win.ToolTip ToolTip
        {
            get
            {
                if ( this.toolTip == null )
                {
                    // The tooltip is created once. Its display style is applied again on every
                    // access, so changes to the display style take effect on the next tooltip
                    // shown.
                    this.toolTip = new Infragistics.Win.ToolTip(this);
                    this.toolTip.AutoPopDelay = 5000;
                    this.toolTip.InitialDelay = 0;
                    this.toolTip.TopMost = false;
                    this.toolTip.RightMargin = 2;
                }

                switch ( this.DisplayStyleResolved )
                {
                    // Default leaves whatever style the tooltip already has.
                    case UltraTreeDisplayStyle.Default:
                        break;
                    case UltraTreeDisplayStyle.Standard:
                        this.toolTip.DisplayStyle = ToolTipDisplayStyle.Default;
                        this.toolTip.DisplayShadow = false;
                        break;
                    case UltraTreeDisplayStyle.WindowsVista:
                        this.toolTip.DisplayStyle = ToolTipDisplayStyle.WindowsVista;
                        this.toolTip.DisplayShadow = true;
                        break;
                    default:
                        this.toolTip.DisplayStyle = ToolTipDisplayStyle.Default;
                        this.toolTip.DisplayShadow = false;
                        break;
                }

                return this.toolTip;
            }
        }
		#endregion ToolTip
  
            #region IsInFullRowSelectMode
	
		internal bool IsInFullRowSelectMode
        {
            get
            {
                // Full-row selection applies only in the standard view style with no lines drawn,
                // since connector lines would break up the row highlight.
                return (
                    this.IsViewStyleStandard &&
                    this.FullRowSelect &&
                    !this.ShowLinesResolved &&
                    !this.ShowRootLinesResolved );
            }
        }
		#endregion //IsInFullRowSelectMode
                                  
			#region AllVisibleNodesAreInView

		internal bool AllVisibleNodesAreInView
		{
			get
			{
                // With zero or one visible node, there is nothing to scroll.
                if ( this.VisibleNodesArray.Count < 2 )
                {
                    return true;
                }

                Rectangle nonScrollRect = ((IScrollableControl)this).RectInsideBorders;
                Size sizeNeeded = this.VisibleNodesManager.ScrollSize;

				if (nonScrollRect.Height < sizeNeeded.Height)
				{
					return false;
				}

				// Figure out if we should scroll with just vertical. Use vertical scroll bar size
				int scrollBarWidth = 0;
				int scrollBarHeight = 0;
                this.GetScrollBarExtents( out scrollBarWidth, out scrollBarHeight );
                // If the content fits even after a horizontal scrollbar takes away its height, the
                // scrollbars can never hide a node.
                if ( nonScrollRect.Height - scrollBarHeight > sizeNeeded.Height )
                {
                    return true;
                }

                // In the narrow band where the content fits only without a horizontal bar, the
                // answer depends on which scrollbars are allowed.
                switch ( this.ScrollableResolved )
				{
					case Scrollbar.None:
						return false;
                    case Scrollbar.Vertical:
                        break;
                    
                    case Scrollbar.Horizontal:
					case Scrollbar.Automatic:
						return true;

					case Scrollbar.Both:
					{
						// Have to include scrollbarWidth in case Width is constrained by visible scrollbar
						if (nonScrollRect.Width - scrollBarWidth > sizeNeeded.Width)
						{
							return true;
						}

						return false;
					}
				}

				// Default to false;
				return false;
			}
		}

        internal void GetScrollBarExtents( out int vertical, out int horizontal )
        {
            UltraWinScrollBar.ScrollBarLook scrollBarLook = this.GetScrollBarLookIfAllocated();

            vertical = UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved( this, scrollBarLook, this.ComponentRole );
            horizontal = UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved( this, scrollBarLook, this.ComponentRole );
        }
        #endregion //AllVisibleNodesAreInView

        #region ISilentTextBoxOwner Members

        void ISilentTextBoxOwner.OnKeyDown(KeyEventArgs e)
        {
            this.OnKeyDown( e );
        }

        void ISilentTextBoxOwner.OnKeyPress(KeyPressEventArgs e)
        {
            this.OnKeyPress( e );
        }

        void ISilentTextBoxOwner.OnKeyUp(KeyEventArgs e)
        {
            this.OnKeyUp( e );
        }

        bool ISilentTextBoxOwner.ShouldProcessDialogKey(Keys keyData)
        {
            // Keys that the tree treats as input are kept from the dialog, so the dialog does not
            // take them for navigation.
            return !this.IsInputKey( keyData );
        }

        #endregion

            #region OnKeyDownForwarded
		internal  void OnKeyDownForwarded( System.Windows.Forms.KeyEventArgs e )
        {
            this.OnKeyDown( e );
        }
        #endregion OnKeyDownForwarded

            #region IImageListProvider Members

		System.Windows.Forms.ImageList IImageListProvider.ImageList
		{
			get { return this.imageList; }
		}

		#endregion

            #region HasUnmanagedCodeRights
		internal static bool HasUnmanagedCodeRights
        {
            get  
            {
                bool canDemand;

                // Any exception from the demand, not only a security exception, is read as having
                // no unmanaged-code rights.
                try
                {
                    // Catch the SecurityException in case we don't have rights. 
                    System.Security.Permissions.SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					// The assert is made only when asserting is allowed, so the demand checks the
					// callers' own grants otherwise.
					if (Utilities.CanAssert)
						perm.Assert();

					perm.Demand();
                    canDemand = true;
                }
                catch 
                {
                    canDemand = false;
                }

                return canDemand;
            }
        }
        #endregion // HasUnmanagedCodeRights
    
            #region ApplyTransparentColor
        internal static void ApplyTransparentColor(ImageUIElement imageElement, System.Drawing.Color transparentColor)
        {
            //	If the color is already transparent; don't do anything
            if ( transparentColor != Color.Transparent )
            {
                //	Otherwise, map the specified color to transparent on the ImageUIElement
                ColorMap[] colorMaps = new ColorMap[1];
                colorMaps[0] = new ColorMap();
                colorMaps[0].NewColor = Color.Transparent;
                colorMaps[0].OldColor = transparentColor;

                imageElement.ColorMaps = colorMaps;
            }
        }
        #endregion // ApplyTransparentColor
        
			#region VisibleNodesManager (internal)
		internal VisibleNodesManager VisibleNodesManager
		{
			get 
            {	
                if ( this.visibleNodesManager  == null )
                {
                    visibleNodesManager = new VisibleNodesManager( this );
                }

				return visibleNodesManager;
			}
		}
		#endregion VisibleNodesManager (internal)
		
			#region VisibleNodesArray (internal)
		internal System.Collections.ArrayList VisibleNodesArray
		{
			get
			{
				return this.VisibleNodesManager.VisibleNodes;
			}
		}
		#endregion VisibleNodesArray (internal)

			#region TopRootNode (internal)
		internal UltraTreeNode TopRootNode
		{
			get
			{
				// A null top node, or one that is already at the root, is returned unchanged.
				if ( this.TopNode == null || this.TopNode.Level == 0 )
					return this.TopNode;

				UltraTreeNode node = this.TopNode.Parent;
				while ( node != null )
				{
					if ( node.Level == 0 )
						return node;

					node = node.Parent;
				}

				// If no ancestor at level 0 is found, the top node itself is the answer.
				return this.TopNode;
			}
		}
		#endregion TopRootNode (internal)
    
			#region VerticalPositionVersion (internal) (temp public)
		internal uint VerticalPositionVersion
		{
			get
			{
				return this.verticalPositionVersion;
			}

			set
			{
				this.verticalPositionVersion = value;
			}
		}
		#endregion VerticalPositionVersion (internal) (temp public)
    
        #region GetOverallTop (internal) (temp public)

		/// <summary>
		/// This returns the cumulative height of the items
		/// from the first item to the item passes in.
		/// This function returns accurate values for scrolling.
		/// This method is relatively expensive as it might have
		/// force metrics resolution operations.
		/// Please use it judiciously.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		internal int GetOverallTop(UltraTreeNode node)
		{
			//return the cached value.
			if (node.cachedOverallTop != -1)
				return node.cachedOverallTop;

			//Get the visible node array maintained by the
			//VisibleNodesManage. This array is recreated at every metrics bump.
			System.Collections.ArrayList visibleNodes = this.VisibleNodesManager.VisibleNodes;

			int currentTop = 0;

			int countOfNodes = visibleNodes.Count;
			//Iterate through the VisibleNodesArray and cache
			//the overall top of every visible node.
			for (int i = 0; i < countOfNodes ; i ++)
			{
				UltraTreeNode visibleNode = visibleNodes[i] as UltraTreeNode;

			    // The loop casts each entry without a null check, so every entry of the visible
			    // array must be an UltraTreeNode.
			    visibleNode.cachedOverallTop = currentTop;
          
				// Each node adds its spacing before, its item height and its spacing after. With
				// 2, 16 and 2, every row moves the running top down by 20.
				int incrementalHeight = visibleNode.NodeSpacingBeforeResolved +
					visibleNode.ItemHeightResolved +
					visibleNode.NodeSpacingAfterResolved;

				currentTop += incrementalHeight;
			}

			//Now the cachedOverallTop is accurate for
			//this node so return it.
			return node.cachedOverallTop;
		}
		#endregion GetOverallTop (internal) (temp public)
        
			#region IsScrollingVertically (internal)
		internal bool IsScrollingVertically
		{
			get
			{
				return this.isScrollingVertically;
			}
			set
			{
				this.isScrollingVertically = value;
			}
		}

		// - - - - - - - - - - - - - - - - - - - - - - - - - - - -
		// Scrolls the control vertically, optimizing the repaint by scrolling the
		// already painted area where possible and only updating the rest.

		private void DoVerticalScroll(ScrollEventArgs arg, UltraTreeNode prevTopNode, int prevScrollPos)
		{
			//	Don't do any scrolling if nothing has changed
			if (arg.NewValue == prevScrollPos)
			{
				return;
			}

			//	No matter what the scroll type is, at this stage, if the scroll is not optimal
			//	simply dirty the ui and return.
			if (!this.CanOptimizeVerticalScroll)
			{
                this.UIElement.DirtyChildElements(true);
				return;
			}
			
			// Thumb release and end-of-scroll events carry a position that has already been
			// painted by earlier events, so they return early. Jumps to the first or last node are
			// repainted in full.
			switch (arg.Type)
			{
				case ScrollEventType.ThumbPosition:
				case ScrollEventType.EndScroll:
					return;
				case ScrollEventType.ThumbTrack:
					break;
				case ScrollEventType.First:
				case ScrollEventType.Last:
				{
                    this.UIElement.DirtyChildElements(true);
					return;
				}
			}

			//	Figure out if this is a significant change, and if it is, don't bother
			//	optimizing.
			bool isSignificantIncrementalChange = ( arg.NewValue > prevScrollPos 
				&& arg.NewValue >= VisibleNodesArray.Count - this.ScrollbarControl.LargeVerticalChange - 2);

			bool isSignificantDecrementalChange = ( arg.NewValue < prevScrollPos 
				&& arg.NewValue <= this.ScrollbarControl.LargeVerticalChange + 2 );

			if ( (isSignificantIncrementalChange && arg.NewValue > prevScrollPos) 
                || (isSignificantDecrementalChange && arg.NewValue < prevScrollPos ) )
			{
                this.UIElement.DirtyChildElements(true);
				return;
			}

			// With no earlier top node, the first visible node is used.
			if (prevTopNode == null)
				prevTopNode = this.VisibleNodesArray[0] as UltraTreeNode;

            // Force pending painting now, before the child elements are
            // dirtied, since the optimized rect would no longer be valid
            // once the control repaints from the cache.
            //
			this.Update();
            this.UIElement.DirtyChildElements(false);

            Rectangle rect    = Utilities.GetRectangleForZoomFactor( this.ViewableArea, ZoomFactor, false);
						
			//	Copy the rectangle of the scrollable area and move it in the
			//	appropriate direction by the height of the skipped nodes
			Rectangle scrolledRect = rect;
			Rectangle updateRect = new Rectangle();
            int  preUpdateThreshhold = 0;

			// Get the height of skipped nodes.
			int currentHeight = 0;
            UltraTreeNode node = null;
			// The shift is the total height of the nodes that scrolled past, between the old and
			// new top index. With an old index of 3, a new index of 5 and row heights of 20 each,
			// the shift is 40 pixels upward.
			if ( arg.NewValue > prevScrollPos )
			{
				for (int i = prevScrollPos; i < arg.NewValue; i += 1)
				{
					node = this.VisibleNodesArray[i] as UltraTreeNode;
					currentHeight += node.ItemHeightResolvedWithSpacing;
				}
			}
            else
			{
                for ( int i = arg.NewValue; i < prevScrollPos; i++ )
                {
                    node = this.VisibleNodesArray[i] as UltraTreeNode;
                    currentHeight += node.ItemHeightResolvedWithSpacing;
                }
            }

            // The shift is in zoomed pixels, so that it matches the zoomed viewable rectangle that
            // is being scrolled.
            preUpdateThreshhold = Utilities.GetZoomedValue( currentHeight, this.ZoomFactor, false );

			// Scrolling down moves the content up
			if ( arg.NewValue > prevScrollPos )
				preUpdateThreshhold = -preUpdateThreshhold;

			scrolledRect.Offset(0, preUpdateThreshhold);			// move to the regions to be scrolled
			// The clip keeps the moved rectangle inside the viewable area, so content is never
			// blitted outside it.
			scrolledRect = Rectangle.Intersect( scrolledRect, rect );

			// scroll the control			
            this.ScrollControl(0, preUpdateThreshhold, rect, scrolledRect, ref updateRect, true, true, true, 0 );

            this.Invalidate( rect );
            this.Update();
        }
		#endregion IsScrollingVertically (internal)
        
			#region CanOptimizeVerticalScroll (internal) 
		
		//Checks the appearance assigned to the control and returns
		//whether vertical scrolling can be optimized.
		internal bool CanOptimizeVerticalScroll
		{
			get
			{
                // Multicolumn view is not optimizable.
                //
                if ( !this.IsViewStyleStandard )
                    return false;

                // With no appearance assigned, there is no background image or gradient that would
                // tear when the pixels are shifted.
                if ( this.HasAppearance == false )
					return true;

				//Both Check for the Image property and the gradients
				//Image property will fail the optimization always.
				if ( this.Appearance.ImageBackground != null )
                    return false;

				// These gradient styles do not vary along the vertical direction, so rows that
				// have been shifted still line up with the background. Other styles can be
				// optimized only if they have no second colour, which makes them effectively
				// solid.
				GradientStyle gradStyle = this.Appearance.BackGradientStyle;
				switch (gradStyle)
				{
					case GradientStyle.Default:
					case GradientStyle.None:
					case GradientStyle.HorizontalBump:
					case GradientStyle.Horizontal :
						return true;
				}

                return ( this.Appearance.BackColor2 == Color.Empty );
			}
		}
        #endregion //FormatingOverrideOptimizable

			#region IsOnNodePropertyEditor (internal)

		internal bool IsOnNodePropertyEditor
		{
			get
			{
				return this.isOnNodePropertyEditor;
			}

			set
			{
				this.isOnNodePropertyEditor = value;
			}
		}

		#endregion IsOnNodePropertyEditor  (internal)

			#region ShowingTipForNode (internal)
		internal UltraTreeNode ShowingTipForNode
		{
			get{return this.showingTipForNode;}
			set{this.showingTipForNode = value;}
		}
		#endregion ShowingTipForNode
		#endregion PRIVATE METHODS

    }
}
