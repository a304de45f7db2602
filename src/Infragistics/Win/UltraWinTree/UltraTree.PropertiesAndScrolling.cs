using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree.Design;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
namespace Infragistics.Win.UltraWinTree
{
	public partial class UltraTree : UltraControlBase, 
        IUltraLicensedComponent,
        ISelectionManager,
        ISupportInitialize,															 
		IScrollableControl,
        ISilentTextBoxOwner,
        IImageListProvider,
		ITreeDesignInfo,
        IPersistComponentSettings,
        IValidatorClient,
        IGestureConsumer
    {
		#region Properties

		#region Public Properties

		#region ExpansionIndicatorColorResolved

		internal System.Drawing.Color ExpansionIndicatorColorResolved
		{
			get
			{
				Color resultColor = this.ExpansionIndicatorColor;
				UltraTreeRole role = this.ComponentRole as UltraTreeRole;

				// give the role a chance to provide the value (for AppStyling)
				object resolvedColor = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorColor, resultColor );

				if ( resolvedColor is Color )
					return (Color)resolvedColor;

				// These reassignments leave resultColor equal to ExpansionIndicatorColor, with
				// Empty preserved when nothing is set and no default substituted.
				resultColor = resultColor.IsEmpty ? Color.Empty : resultColor;
				resultColor = this.ExpansionIndicatorColor.IsEmpty ? Color.Empty : this.ExpansionIndicatorColor;

				return resultColor;
			}
		}

		#endregion // ExpansionIndicatorColorResolved

        #region ExpansionIndicatorColor

		/// <summary>
		/// Returns whether the ExpansionIndicatorColor property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeExpansionIndicatorColor()
		{
			// The value is serialized whenever the field differs from the default, compared by
			// Color equality.
			return defaultExpansionIndicatorColor != this.expansionIndicatorColor;
		}

		/// <summary>
		/// Resets the ExpansionIndicatorColor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetExpansionIndicatorColor()
		{
			this.ExpansionIndicatorColor = defaultExpansionIndicatorColor;
		}

        #endregion ExpansionIndicatorColor

		#region NodeConnectorColor

		/// <summary>
		/// Returns or sets the <see cref="System.Drawing.Color"/> used to draw the lines that connect the nodes.
		/// </summary>
		/// <remarks>
		/// <para class="body">If it is set to Color.Empty, which is the default setting, the default color will be used.</para>
		/// </remarks>
		[ LocalizedDescription("LD_UltraTree_P_NodeConnectorColor")]
		[ LocalizedCategory("LC_Appearance")]
		public System.Drawing.Color NodeConnectorColor
		{
			get
			{
				return this.nodeConnectorColor;
			}
			set
			{
				if ( value != this.nodeConnectorColor )
				{
					this.nodeConnectorColor = value;
					this.NotifyPropChange( PropertyIds.NodeConnectorColor );
				}
			}
		}

		/// <summary>
		/// Returns whether the NodeConnectorColor property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeNodeConnectorColor()
		{
			return ! this.nodeConnectorColor.IsEmpty;
		}

		/// <summary>
		/// Resets the NodeConnectorColor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNodeConnectorColor()
		{
			this.NodeConnectorColor = Color.Empty;
		}

		internal System.Drawing.Color NodeConnectorColorResolved
		{
			get
			{
				Color resultColor = this.NodeConnectorColor;
				UltraTreeRole role = this.ComponentRole as UltraTreeRole;

				// give the role a chance to provide the value (for AppStyling)
				object resolvedColor = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.NodeConnectorColor, resultColor );

				if ( resolvedColor is Color )
					return (Color)resolvedColor;

				// Unlike the expansion indicator color, an empty connector color resolves to the
				// class default.
				return this.NodeConnectorColor.IsEmpty ? defaultNodeConnectorColor : this.NodeConnectorColor;
			}
		}

		#endregion // NodeConnectorColor

		#region NodeConnectorStyle

		/// <summary>
		/// Returns or sets the style of the lines that connect the nodes.
		/// </summary>
		[ LocalizedDescription("LD_UltraTree_P_NodeConnectorStyle")]
		[ LocalizedCategory("LC_Appearance")]
		public NodeConnectorStyle NodeConnectorStyle
		{
			get
			{
				return this.nodeConnectorStyle;
			}
			set
			{
				if ( value != this.nodeConnectorStyle )
				{
					if ( !Enum.IsDefined( typeof( NodeConnectorStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE_V3_Exception_45"), (int)value, typeof( NodeConnectorStyle ) );

					this.nodeConnectorStyle = value;
					this.NotifyPropChange( PropertyIds.NodeConnectorStyle );
				}
			}
		}

		/// <summary>
		/// Returns whether the NodeConnectorStyle property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeNodeConnectorStyle()
		{
			return this.nodeConnectorStyle != NodeConnectorStyle.Default;
		}

		/// <summary>
		/// Resets the NodeConnectorStyle property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNodeConnectorStyle()
		{
			this.NodeConnectorStyle = NodeConnectorStyle.Default;
		}

		internal NodeConnectorStyle NodeConnectorStyleResolved
		{
			get
			{
				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				NodeConnectorStyle defaultStyle;

				switch ( this.DisplayStyleResolved )
				{
					case UltraTreeDisplayStyle.Standard:
						defaultStyle = defaultNodeConnectorStyle;
						break;
					case UltraTreeDisplayStyle.WindowsVista:
						defaultStyle = NodeConnectorStyle.None;
						break;
					default:
						defaultStyle = defaultNodeConnectorStyle;
						break;
				}

				// An explicit style wins over the display-style default. With the Vista display
				// style, Default resolves to no connector lines. AppStyling may then override
				// either value, and a non-style result falls back to the class default.
				object style = this.NodeConnectorStyle == NodeConnectorStyle.Default ? defaultStyle : this.NodeConnectorStyle;

				// give the role a chance to provide the value (for AppStyling)
				style = role.GetPropertyValue( UltraTreeApplicationStylingCustomProperty.NodeConnectorStyle, style );

				if ( style is NodeConnectorStyle )
					return (NodeConnectorStyle)style;

				return defaultNodeConnectorStyle;
			}
		}

		internal UIElementBorderStyle NodeConnectorBorderStyle
		{
			get
			{
				// The connector style enum is cast directly to the border style, so their numeric
				// values must line up. Default becomes dotted, and inset or raised become their
				// soft variants.
				UIElementBorderStyle borderStyle = (UIElementBorderStyle)this.NodeConnectorStyleResolved;

				switch ( borderStyle )
				{
					case UIElementBorderStyle.Default:
						borderStyle = UIElementBorderStyle.Dotted;
						break;
					case UIElementBorderStyle.Inset:
						borderStyle = UIElementBorderStyle.InsetSoft;
						break;
					case UIElementBorderStyle.Raised:
						borderStyle = UIElementBorderStyle.RaisedSoft;
						break;
				}

				return borderStyle;
			}
		}

		#endregion // NodeConnectorStyle

		#region NextNodeIndex

		internal int NextNodeIndex
		{
			get
			{
				return this.nextNodeIndex;
			}
			set
			{
				this.nextNodeIndex = value;
			}
		}

		internal void ResetNextNodeIndex()
		{
			this.nextNodeIndex = 0;
		}

		#endregion // NextNodeIndex

		#endregion // Public Properties

		#region Internal Properties

		#region ImageSizeResolved

		internal Size ImageSizeResolved
		{
			get
			{
				// Unset overrides fall back to fixed defaults: a 16x16 image size, no reserved
				// checkbox or image space, no sorting and no comparer, and the standard node
				// style.
				if ( this.HasOverride && this.overrideObj.ShouldSerializeImageSize() )
					return this.overrideObj.ImageSize;
				else
					return new Size( 16, 16 );
			}
		}

		#endregion // ImageSizeResolved

		#region ReserveCheckBoxSpaceResolved

		internal bool		ReserveCheckBoxSpaceResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeReserveCheckBoxSpace() )
				{
					if (this.overrideObj.ReserveCheckBoxSpace == DefaultableBoolean.True)
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		#endregion // ReserveCheckBoxSpaceResolved

		#region ReserveImageSpaceResolved

		internal bool		ReserveImageSpaceResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeReserveImageSpace() )
				{
					if (this.overrideObj.ReserveImageSpace == DefaultableBoolean.True)
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}
		#endregion // ReserveImageSpaceResolved

		#region SortResolved

		internal SortType SortResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeSort() )
					return this.overrideObj.Sort;
				else
					return SortType.None;
			}
		}

		#endregion // SortResolved

		#region SortComparerResolved

		internal IComparer SortComparerResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeSort() )
					return this.overrideObj.SortComparer;
				else
					return null;
			}
		}
		#endregion // SortComparerResolved

		#region NodeStyleResolved

		internal NodeStyle NodeStyleResolved
		{
			get
			{
				if ( this.HasOverride && this.overrideObj.ShouldSerializeNodeStyle() )
					return this.overrideObj.NodeStyle;
				else
					return NodeStyle.Standard;
			}
		}
		#endregion // NodeStyleResolved

		#region RightMostNodePosition

		/// <summary>
		/// Finds the rightmost nodes visible position
		/// </summary>
		internal int RightMostNodePosition
		{
			get
			{
				return this.VisibleNodesManager.ScrollSize.Width;
			}
		}
		#endregion // RightMostNodePosition

		#region IsVerticalScrollShown

		internal bool		IsVerticalScrollShown
		{
			get
			{
				if ( this.IsPrint )
					return false;

				switch ( this.ScrollableResolved )
				{
					case Scrollbar.Always:
					// FlatAsNeeded always reports the vertical bar as shown, but it hides the
					// horizontal bar.
					case Scrollbar.FlatAsNeeded:
						return true;
					case Scrollbar.Automatic:
						if ( !this.AllVisibleNodesAreInView )
							return true;
						break;
					case Scrollbar.Never:
						return false;
					case Scrollbar.ShowWhenNeeded:
						if ( !this.AllVisibleNodesAreInView )
							return true;
						break;
					default:
						break;
				}

				return false;
			}
		}
		#endregion // IsVerticalScrollShown

		#region IsHorizontalScrollShown

		internal bool		IsHorizontalScrollShown
		{
			get
			{
				if ( this.IsPrint )
					return false;

				// don't show horizontal scroll bar in this case
				if ( false == this.IsViewStyleStandard
					&& this.ColumnSettings.SettingsResolved.AutoFitColumns )
					return false;

				switch ( this.ScrollableResolved )
				{
					case Scrollbar.Always:
						return true;
					case Scrollbar.Automatic:
						int scrollbarWidth = 0;

						if ( this.IsVerticalScrollShown )
							scrollbarWidth = this.ScrollbarControl.VScrollRect.Width;

						// The vertical scrollbar width is added because it takes space from the
						// same client width. The horizontal bar shows when content plus that bar
						// reaches the inside width.
						if ( this.RightMostNodePosition + scrollbarWidth >=
							((IScrollableControl)this).RectInsideBorders.Width )
							return true;
						break;
					case Scrollbar.FlatAsNeeded:
					case Scrollbar.ShowWhenNeeded:
					case Scrollbar.Never:
						return false;
					default:
						return false;
				}

				return false;
			}
		}

		#endregion // IsHorizontalScrollShown

		#region ShowScrollBar

		internal void ShowScrollBar( ScrollBarType scrollBarType, bool show )
		{
			switch( scrollBarType )
			{
				case ScrollBarType.horizontal:
					if ( this.recalcHScrollbars )
						this.ScrollbarControl.ShowHorizontalScroll( show );
					break;
				case ScrollBarType.vertical:
					if ( this.recalcVScrollbars )
						this.ScrollbarControl.ShowVerticalScroll( show );
					break;
				default:
					throw new System.ArgumentException( SR.GetString("LE_ArgumentException_27"));
			}
		}

		#endregion // ShowScrollBar

		#region IScrollableControl Implementations

		bool IScrollableControl.IsScrollShown( ScrollBarType scrollBarType )
		{
			switch( scrollBarType )
			{
				case ScrollBarType.horizontal:
					return this.IsHorizontalScrollShown;
				case ScrollBarType.vertical:
					return this.IsVerticalScrollShown;
				default:
					throw new System.ArgumentException( SR.GetString("LE_ArgumentException_27") );
			}
		}
		void IScrollableControl.DirtyControl()
		{
			this.UIElement.DirtyChildElements( !this.IsScrollingVertically );
		}

		Rectangle IScrollableControl.RectInsideBorders
		{
			get
			{
                Rectangle rectInsideBorders = this.UIElement.RectInsideBorders;

                // The rectangle is scaled for the zoom factor only when the element has not
                // already been scaled down, so zoom is never applied twice.
                if (false == this.UIElement.ControlElementRectIsScaledDown)
                    rectInsideBorders = Utilities.GetRectangleForZoomFactor(rectInsideBorders, this.ZoomFactor, true);

				// When the element has no usable size yet, for example before the first layout,
				// the control bounds are used instead.
				if ( rectInsideBorders.Height > 0 && rectInsideBorders.Width > 0 )
					return rectInsideBorders;
				else
					return this.Bounds;
			}
		}

		int IScrollableControl.MaxSize( ScrollBarType scrollBarType )
		{
			switch ( scrollBarType )
			{
				case ScrollBarType.vertical:
					if ( this.VisibleNodesArray != null &&
						this.VisibleNodesArray.Count > 0 )
					{
						if ( this.AllVisibleNodesAreInView )
							return 0;
						else
						{
                            // Scrollbar maximum = last valid top index + page size - 1, so the
                            // thumb can reach the last page. For example, with a max top index of
                            // 40 and LargeChange 9, the maximum is 48. At least 1 is returned, so
                            // the scrollbar never gets a zero range while nodes are out of view.
                            int maxTopNodeVisibleIndex = this.VisibleNodesManager.MaxTopNodeVisibleIndex +
                                ((IScrollableControl)this).LargeChange(ScrollBarType.vertical) - 1;

							// prevent zero max size
							return System.Math.Max(maxTopNodeVisibleIndex, 1);  
						}  
					}
					else
						return 0;
				case ScrollBarType.horizontal:
					{
						// ScrollSize is calculated taking all the settings into consideration.
						return this.VisibleNodesManager.ScrollSize.Width;
					}
				default:
					throw new System.ArgumentException( SR.GetString("LE_ArgumentException_27") );
			}
		}

		private bool CanScrollDown
		{
			get
			{
				UltraTreeNode ultraTreeNode = this.TopNode;

				if ( null == ultraTreeNode )
					return false;

				// The tree can scroll down only while the top node is above the largest allowed
				// top index.
				return ultraTreeNode.VisibleIndex< this.VisibleNodesManager.MaxTopNodeVisibleIndex;
			}
		}
		int IScrollableControl.MinSize( ScrollBarType scrollBarType )
		{
			switch ( scrollBarType )
			{
				case ScrollBarType.vertical:
					return 1;
				default:
					return 16;
			}
		}
		int IScrollableControl.LargeChange( ScrollBarType scrollBarType )
		{
			switch ( scrollBarType )
			{
				case ScrollBarType.vertical:
				{
					Rectangle rect = this.ViewableArea;
					int nHeight = rect.Height;
					int nAverageHeight = this.AverageNodeHeight;
					// A page is the number of average-height nodes that fit in the viewable area,
					// minus one so one node overlaps between pages. For example, height 200 with
					// an average of 20 gives 10, so the page is 9. Results of 0 or 1 are returned
					// unchanged so a page never becomes 0 through the subtraction.
					int retVal = (0 == nAverageHeight) ? 0 : (nHeight / nAverageHeight);

					if ( retVal <= 1 )
						return retVal;

					return retVal - 1;
				}
				default:
					return 0;
			}
		}

		internal int AverageNodeHeight
		{
			get
			{
				if ( this.VisibleNodesArray.Count == 0 )
					return 0;

				Size size = this.VisibleNodesManager.ScrollSize;

				// This is integer division of the total scroll height by the node count, so nodes
				// with differing heights are averaged and the remainder is dropped. For example,
				// 205 / 10 gives 20.
				return size.Height / this.VisibleNodesArray.Count;
			}
		}

		void IScrollableControl.OnScroll( ScrollBarType scrollBarType, ScrollEventArgs arg, ref int newPosition)
		{
			FireEvent( TreeEventIds.Scroll, new TreeScrollEventArgs(scrollBarType, arg) );

			// Call EndEdit if the tree is still in edit mode to 
			// prevent the editor from covering the scrollbars
			if ( this.ActiveNode != null && this.ActiveNode.IsEditing )
				this.ActiveNode.EndEdit( false );

			if ( scrollBarType == ScrollBarType.vertical )
			{
				UltraTreeNode lastFirst	= this.topNode;
				UltraTreeNode lastLast	= this.BottomVisibleNode;

				if ( arg.Type != ScrollEventType.EndScroll )
				{
					switch( arg.Type )
					{
						case ScrollEventType.SmallDecrement:
						case ScrollEventType.SmallIncrement:
						case ScrollEventType.LargeDecrement:
						case ScrollEventType.LargeIncrement:
						case ScrollEventType.ThumbTrack:
						case ScrollEventType.First:
						case ScrollEventType.Last:
							if (arg.NewValue >= 0 && arg.NewValue < this.VisibleNodesArray.Count)
							{
								int oldScrollVPosition = this.ScrollbarControl.VScrollPosition;
								// Update() paints any pending invalidation before the top node
								// changes. The old scroll position is captured first so
								// DoVerticalScroll can compare it with the new one.
								this.Update();
								// The thumb or arrow position is used directly as an index into
								// the visible nodes, so one scroll unit is one visible node.
								// Out-of-range values are ignored, and newPosition is then taken
								// from the current TopNode.
								this.TopNode = (UltraTreeNode)this.VisibleNodesArray[arg.NewValue];

								if (arg.NewValue != oldScrollVPosition)
								{ 
									this.DoVerticalScroll( arg, lastFirst, oldScrollVPosition );
								}
							}
							break;
						default:
							break;
					}
				} 
				// The scrollbar ends up at the top node's visible index even for EndScroll. This
				// assumes TopNode is not null whenever a vertical scroll event arrives.
				newPosition = this.TopNode.VisibleIndex;
			}
		}

		internal void ScrollLargeChange( ScrollEventType eventType )
		{
			UltraTreeNode node = null;
				
			if (eventType == ScrollEventType.LargeDecrement)
			{
				// Get amount we need to scroll up
				int firstVisibleIndex = this.TopNode.VisibleIndex;

				// Start by including the height of the top node (which
				// we may only partially show and so we will scroll off
				// of this node as well.
				int height			= this.TopNode.Bounds.Height;

				// If the loop reaches index 0 without overflowing, node stays at the first visible
				// node, which then becomes the top.
				for (int index = firstVisibleIndex - 1; index >= 0; index--)
				{
					node = (UltraTreeNode)this.VisibleNodesArray[index];

					height += node.ItemHeightResolvedWithSpacing;

					// When we've gotten off the top of the viewable area 
					// record that node as the node to scoll by 
					if ( height > this.ViewableArea.Height )
					{
						// if the node that puts us over is the node right above the top node then use it
						if (index == firstVisibleIndex - 1)
							break;

						node = (UltraTreeNode)this.VisibleNodesArray[index + 1];

						// And use it which will make it the top node in the view
						// and scroll the others off
						break;
					}
				}
			}
			else if (eventType == ScrollEventType.LargeIncrement)
			{
				// We want the current bottom node to be the top noe
				// after we scroll.
				node = this.BottomVisibleNode;
			}
			else
			{
				// we were called with the wrong eventType
				throw new System.ArgumentException( SR.GetString("LE_ArgumentException_26") );
			}

			// For LargeIncrement, the current bottom node becomes the top, so that node stays
			// visible across the page change.
			this.TopNode = node;
		}

		Control IScrollableControl.Control
		{
			get
			{
				return this;
			}
		}
		internal int GetScrollPosition( ScrollBarType scrollBarType )
		{
			switch ( scrollBarType )
			{
				case ScrollBarType.vertical:
					return this.ScrollbarControl.VScrollPosition;
				case ScrollBarType.horizontal:
					return this.ScrollbarControl.HScrollPosition;
				default:
					throw new System.ArgumentException( SR.GetString("LE_ArgumentException_27") );
			}
		}

		#endregion // IScrollableControl Implementations

		#region VScrollOriginOffSet

		internal int  VScrollOriginOffSet
		{
			get
			{
				// Since nodes may have overridden heights, calculate this
				// based on differences in the Top property of the rect.
				ArrayList list = this.VisibleNodesArray;
				UltraTreeNode firstNode = (list.Count > 0) ? list[0] as UltraTreeNode : null;
				UltraTreeNode topNode = this.TopNode;

				if (firstNode == null || topNode == null)
					return 0;

				// The offset is measured from bound tops rather than index times height, because
				// node heights can be overridden per node.
				return topNode.Bounds.Top - firstNode.Bounds.Top;
			}
		}

		#endregion // VScrollOriginOffSet

		#region TopNode

		internal UltraTreeNode InternalTopNode
		{
			get 
			{ 
				// The top node is lazily defaulted to the first visible node, so it is null only
				// when no nodes are visible.
				if ( this.topNode == null &&
					this.VisibleNodesArray.Count > 0 )
					this.topNode = this.VisibleNodesArray[ 0 ] as UltraTreeNode;
				
				return this.topNode;
			}
			set { this.topNode = value; }
		}

		/// <summary>
		/// Returns/Sets the top node of the control.
		/// </summary>
		[ Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraTreeNode TopNode
		{
			get
			{
				return this.InternalTopNode;
			}
			set
			{
				// Don't allow hidden nodes to be the top node.
				//
				if ( null != value && ! value.VisibleResolved )
					throw new Exception( SR.GetString( "UltraTree_Exception_CannotSetTopNodeToHiddenNode" ) );


				UltraTreeNode ultraTreeNode = value;
				// A node may become top only if every ancestor is expanded. Otherwise it is not in
				// the visible list and its VisibleIndex would be meaningless.
				while ( null != ultraTreeNode && null != ultraTreeNode.Parent )
				{
					if ( ultraTreeNode.Parent.Expanded )
						ultraTreeNode = ultraTreeNode.Parent;
					else
						throw new System.ArgumentException( SR.GetString("LE_ArgumentException_32") );
				}

				if ( value != this.InternalTopNode )
				{

					// While the user is dragging the vertical scrollbar, the scrollbar already
					// holds the position. Writing it back here would fight the drag.
					if ( null != value && ! this.IsScrollingVertically )
					{
						this.ScrollbarControl.VScrollPosition = value.VisibleIndex;
					}

					this.topNode = value;

					// Once the new top node is stored, the scroll bounds are checked against it,
					// and the adjustment may move it again.
					this.VisibleNodesManager.VerifyScrollBoundsForTopNode( this.ScrollBoundsResolved, true );
					this.NotifyPropChange( PropertyIds.TopNode );
				}
			}
		}

		#endregion // TopNode

		#region BottomVisibleNode

		internal UltraTreeNode    BottomVisibleNode
		{
			get
			{
                // If the top node is already adequately tall to display the
                // entire client area then return it.
                //
                if (TopNode.ItemHeightResolvedWithSpacing >= this.ViewableArea.Height)
                    return TopNode;

                UltraTreeNode ultraTreeNode = TopNode;
                // Heights are added to ViewableArea.Top and compared with Bottom, so the result is
                // the last node that fits completely. If every remaining node fits, the loop's
                // last node is returned.
                int totalHeight = this.ViewableArea.Top + TopNode.ItemHeightResolvedWithSpacing;
				int nIndex = TopNode.VisibleIndex + 1;

				for ( ;
					nIndex < this.VisibleNodesArray.Count;
					nIndex++ )
				{
					ultraTreeNode = this.VisibleNodesArray[ nIndex ] as UltraTreeNode;
					totalHeight += ultraTreeNode.ItemHeightResolvedWithSpacing;

					if ( totalHeight > this.ViewableArea.Bottom )
						return (UltraTreeNode)this.VisibleNodesArray[ nIndex - 1 ];
				}
				
				return ultraTreeNode;
			}
		}

		#endregion // BottomVisibleNode

		#region LastVisibleNode

		internal UltraTreeNode    LastVisibleNode
		{
			get
			{
				UltraTreeNode node = null;

				if (this.VisibleNodesArray != null && this.VisibleNodesArray.Count > 0)
					node = (UltraTreeNode)this.VisibleNodesArray[this.VisibleNodesArray.Count - 1];

				return node;
			}
		}
		#endregion // LastVisibleNode

		#region FirstVisibleNode

		internal UltraTreeNode    FirstVisibleNode
		{
			get
			{
				if (this.VisibleNodesArray != null && this.VisibleNodesArray.Count > 0)
					return (UltraTreeNode)this.VisibleNodesArray[0];
				else
					return null;
			}
		}
		#endregion // FirstVisibleNode

		#endregion // Internal Properties

		#region Protected Properties

		internal ScrollbarControl ScrollbarControl
		{
			get
			{
				if ( this.scrollbarControl == null )
				{
					this.scrollbarControl = new ScrollbarControl( this );
				}
				return this.scrollbarControl;
			}
		}
		#endregion // Protected Properties

		#endregion // Properties

		#region ShouldIndentRootLevel

		/// <summary>
		///  This method can be used by code in the ITreeOptions, etc. that needs to know if to indent the root level.  
		/// </summary>
		/// <remarks>
		/// <para class="body">The indent level is added to the root level, if required. </para>
		/// </remarks>
		[ Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]

		public bool ShouldIndentRootLevel
		{
			get
			{
				return this.ShowRootLinesResolved;
			}
		}

		#endregion  // ShouldIndentRootLevel

		#region HasNodeLevelOverride

		// The UltraTreeDesigner needs this.
		//
        /// <summary>
        /// Returns true if nodes at the specified level have a level override.
        /// </summary>
        /// <param name="index">Level index to check.</param>
        /// <returns>True if nodes at the specified node level have a level override.</returns>
		[ Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool HasNodeLevelOverride( int index )
		{
			// Level overrides are looked up by index, and a level past the list's end or with a
			// null entry has no override.
			if ( null != this.nodeLevelOverrides && this.nodeLevelOverrides.Count > index && null != this.nodeLevelOverrides[index] )
				return true;
			else
				return false;
		}

		#endregion // HasNodeLevelOverride

		#region Key Actions

		internal KeyActionMappingsBase GetKeyActionMappings()
		{
			return this.KeyActionMappings;
		}

		internal long GetCurrentState()
		{
			return (long)this.CurrentState;
		}

		internal bool PerformKeyAction( Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			return this.PerformAction( (UltraTreeAction)actionCode, shiftKeyDown, ctlKeyDown );
		}

		#endregion // Key Actions

		#region OnLeave

		/// <summary>
		/// Called when focus leaves the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnLeave( EventArgs e )
		{
			// isInOnLeave guards against re-entry, since ending an edit or committing a cell can
			// move focus and raise Leave again. The finally block clears the flag even when a
			// commit throws.
			if ( this.isInOnLeave )
				return;

			try
			{
				this.isInOnLeave = true;

				base.OnLeave( e );

				this.mouseWheelBuffer = 0;

				if ( this.IsCellInEditMode )
					this.ActiveNode.EndCellEdit( false );

				// The cell value is committed after the cell editor has closed, so the committed
				// value is the edited one.
				this.OnCommitCellValue( CellValueCommittedEventType.LostFocus );

				this.InternalLostFocus();
			}
			finally
			{
				this.isInOnLeave = false;
			}
		}

		#endregion // OnLeave

		#region OnMouseDown
		internal void RaiseMouseDown ( MouseEventArgs e )
		{
			this.OnMouseDown( e );
		}

		/// <summary>
		/// Called when the user presses the Mouse Button
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			try
			{
				// End cell edit mode when clicking anywhere except on the cell itself.
				if ( this.IsCellInEditMode )
				{
					UltraTreeNodeCellUIElement nodeCellElem = null;
					UIElement mouseDownElement = this.UIElement.ElementFromPoint(new Point(e.X, e.Y));

					// Clicks on a scrollbar do not end a cell edit. Any other click outside a cell
					// element does.
					if ( mouseDownElement != null && mouseDownElement.GetAncestor( typeof( ScrollBarUIElement ) ) == null )
					{
						for ( UIElement elem = mouseDownElement; null != elem; elem = elem.Parent )
						{
							nodeCellElem = elem as UltraTreeNodeCellUIElement;
							if ( null != nodeCellElem ) 
								break;
						}
						
						if ( null == nodeCellElem )
							this.ActiveNode.EndCellEdit( false );
					}
				}

				// If the mouse is down on a different node when a node is being 
				// edited then end the edit.
				UIElement clickedElement = this.UIElement.ElementFromPoint( new Point( e.X, e.Y ) );

				if( clickedElement != null )
				{
					bool isActiveNodeEditing = false;

					NodeSelectableAreaUIElement nodeSelectableAreaUIElement = clickedElement.GetAncestor(typeof(NodeSelectableAreaUIElement)) as NodeSelectableAreaUIElement;
					UltraTreeNode targetNode = null;
                    
					if ( nodeSelectableAreaUIElement != null )
						targetNode = nodeSelectableAreaUIElement.Node;
								
					// Make sure we are in the edit state 
					//
					if ( this.ActiveNode != null && this.ActiveNode.IsEditing )
					{
						// Only allow the edit to remain active if the user clicked on
						// the node that is being edited
						//
						if ( nodeSelectableAreaUIElement == null || targetNode != this.ActiveNode )
						{
							UltraTreeNode node;

							node = this.ActiveNode;

							if ( node.IsBound() && node.UseEditorResolved )
								node.EditorResolved.ExitEditMode( false, true );
							else
								this.EndEdit( node, false );

							// If we are still in edit mode, don't go any further.
							//
							if ( node != null && node.IsEditing )
								this.cancelNextActivation = true;
							
							isActiveNodeEditing = true;
						}
					}
					
					if ( nodeSelectableAreaUIElement != null )
					{
						if ( targetNode != this.ActiveNode || ! isActiveNodeEditing )
						{
							// If the mouse is down on the text of a selected node, allow the
							// timer to start on the first click when neither ctrl nor shift are down.
							//
							if ( clickedElement.GetAncestor( typeof( NodeTextUIElement ) ) != null ||
								clickedElement.GetAncestor( typeof( EmbeddableUIElementBase ) ) != null )
							{
								// A single unmodified click on the text of an already selected
								// node arms the node's timer. Other clicks on text stop the timer.
								if ( this.selectedNodes != null &&
									this.selectedNodes.Contains( targetNode ) &&
									e.Clicks == 1 && 
									( Control.ModifierKeys & Keys.Control ) != Keys.Control && 
									( Control.ModifierKeys & Keys.Shift ) != Keys.Shift )
								{
									targetNode.OKToStartTimer = true;
								}
								else
								{
									targetNode.StopMouseTimer();
								}
							}
						}
					}
				}
			}
			finally
			{
				base.OnMouseDown( e );
				this.cancelNextActivation = false;
			}
			
		}
		#endregion // OnMouseDown

		#region OnMouseMove

		/// <summary>
		/// Called when the user moves the Mouse.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			this.dragInProgress = false;

			// Only perform any of this code if auto horizontal 
			// scrolling is supported
			//
			if ( this.AutoScrollHorizontalResolved )
			{
				// When the mouse is over blank client area to the left of a node row, that node is
				// scrolled horizontally into view.
				UIElement element = this.UIElement.ElementFromPoint(new Point(e.X, e.Y));

				if ( element != null && 
					 !(element is TreeNodeUIElement) &&
					 element.GetAncestor(typeof(TreeNodeUIElement)) == null )
				{
					NodeClientAreaUIElement clientArea = 
						(element is NodeClientAreaUIElement) 
						? (NodeClientAreaUIElement)element
						: element.GetAncestor(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;

					if ( clientArea != null )
					{
						foreach( UIElement childElem in clientArea.ChildElements )
						{
							// If we find a tree node then put it into view
							// if the mouse is to the left of the node.
							TreeNodeUIElement nodeUIElement = childElem as TreeNodeUIElement;

							if ( nodeUIElement != null )
							{
								if ( e.X < nodeUIElement.Rect.X && e.Y >= nodeUIElement.Rect.Y
									&& e.Y <= nodeUIElement.Rect.Bottom )
								{
									nodeUIElement.Node.BringIntoViewHelper( false, true, false, false );
								}
							}
						}
					}
				}
			}

			base.OnMouseMove (e);
		}

		#endregion // OnMouseMove

		#region ExpandAll / CollapseAll / ExpandCollapseAllHelper

		/// <summary>
		/// Collapses all the nodes.
		/// </summary>
		public void CollapseAll()
		{
			this.ExpandCollapseAllHelper( false, ExpandAllType.Always );
		}

		/// <summary>
		/// Expands all nodes specified by the parameter.
		/// </summary>
		/// <param name="expand">Which nodes to expand.</param>
		public void ExpandAll( ExpandAllType expand )
		{
			this.ExpandCollapseAllHelper( true, expand );
		}
		
		/// <summary>
		/// Expands all nodes that have children.
		/// </summary>
		public void ExpandAll()
		{
			this.ExpandAll( ExpandAllType.OnlyNodesWithChildren );		
		}

		private void ExpandCollapseAllHelper( bool expand, ExpandAllType expandAllType )
		{
			TreeNodesCollection rootNodes = this.Nodes;

			// With no root nodes, nothing is repainted or notified.
			if ( rootNodes.Count == 0 )
				return;

			foreach( UltraTreeNode ultraTreeNode in rootNodes )
				ultraTreeNode.ExpandCollapseAllHelper( expand, expandAllType );

			// Invalidate the tree.
			this.UIElement.DirtyChildElements( true );

			// The root nodes are expanded or collapsed first, then painted. The scrollbar then
			// follows the top node's new visible index, and the visible-node list is marked dirty
			// so it is rebuilt after this work rather than during it.
			this.Update();

			if ( this.TopNode != null )
			{
				// Need to update the position of the scrollbars.
				//
				this.ScrollbarControl.VScrollPosition = this.TopNode.VisibleIndex;
			}
			
			// So that the update visible nodes gets called after this all work here is done.
			//
			this.VisibleNodesManager.IsDirty = true;

			this.ScrollbarControl.RecalcVScroll( );

			//set state as changed
			this.NotifyPropChange( PropertyIds.IsExpanded );
			// One state-change notification is sent for the whole operation rather than one per
			// node.
			this.AccessibilityNotifyClientsInternal( AccessibleEvents.StateChange, 0);
		}

		#endregion // ExpandAll / CollapseAll / ExpandCollapseAllHelper

		#region OnGotFocus

		/// <summary>
		/// Called when the control gets focus.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <remarks>
		/// <para class="body">Occurs when a UltraWinTree receives the input focus.</para>
		/// </remarks>
		protected override void OnGotFocus ( System.EventArgs e )
		{
			// Invalidate if focus is set back to
			// a tree that has a hidden selection
			//
			if ( this.hideSelection &&
				selectedNodes != null &&
				this.SelectedNodes.Count > 0 )
			{
				// A hidden selection is drawn only while the tree has focus, so gaining or losing
				// focus needs a repaint.
				this.Invalidate();
			}

			// Refresh the nodes if we need to show or hide the
			// expansion indicators on lost focus
			//
			if ( this.HideExpansionIndicatorsResolved == HideExpansionIndicators.OnLostFocus ||
				this.HideExpansionIndicatorsResolved == HideExpansionIndicators.OnLostFocusAndNotMouseOver )
			{
				this.RefreshExpansionIndicators();
			}

			if (this.ContainsFocus)
			{
				if ( this.activeNode != null )
				{
					int visIndex = this.activeNode.VisibleIndex;
					// An accessibility focus event is raised only for an active node that has a
					// visible index of zero or more.
					if ( visIndex >= 0 )
						AccessibilityNotifyClientsInternal( AccessibleEvents.Focus, visIndex );
				}
			}

			base.OnGotFocus( e );
		}

		#endregion // OnGotFocus

		#region OnLostFocus

		/// <summary>
		/// Called when focus leaves the control.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		/// <remarks>
		/// <para class="body">Occurs when a UltraWinTree loses the input focus.</para>
		/// </remarks>
		protected override void OnLostFocus(EventArgs e) 
		{
			base.OnLostFocus( e );

			// While a begin-edit is in progress, focus moves to the editor, and that must not end
			// the edit.
			if(inBeginEdit)
				return;

			bool flag = true;
			try
			{
				// Any failure while checking the active form is treated as related, so the edit is
				// not ended on an exception. Only focus moving to an unrelated form ends it here.
				flag = Utilities.IsActiveFormRelated(this, true);
			}
			catch {} 
			if ( ! flag )
				this.InternalLostFocus();

			this.Invalidate();
            
			// Refresh the nodes if we need to show or hide the
			// expansion indicators on lost focus
			//
            if (HideExpansionIndicatorsResolved == HideExpansionIndicators.OnLostFocus || HideExpansionIndicatorsResolved == HideExpansionIndicators.OnLostFocusAndNotMouseOver)
            {
                this.RefreshExpansionIndicators();
            }
		}


		internal void InternalLostFocus ()
		{
			// This skips EndEdit when an edit is already ending, to avoid ending it twice.
			if ( ! this.InEndEdit )
			{
				UltraTreeNode node = this.ActiveNode;
				if ( null != node && node.IsEditing )
					this.EndEdit( node, false );
			}

			if ( this.hideSelection &&
				selectedNodes != null &&
				this.SelectedNodes.Count > 0 )
			{
				this.Invalidate();
			}
		}
		#endregion // OnLostFocus
	}
}
