#region Using directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.Layout;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
using System.Collections.Generic;


using Infragistics.Shared.Serialization;

	#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Class for node client area UIElement.
	/// </summary>
	public class NodeClientAreaUIElement : UIElement
	{
		/// <summary>
		/// Overridden. Not intended to be called directly from your application.
		/// </summary>
		/// <returns>An automation provider.</returns>
		/// <seealso cref="IsUiaElement"/>
		protected override IRawElementProviderFragment CreateUIAutomationProvider( )
		{
			return new NodeClientAreaUIElementUiaProviderStub( this )
				.Provider;
		}

		/// <summary>
		/// Overridden. Always returns true.
		/// </summary>
		/// <returns>True</returns>
		/// <seealso cref="UIElement.CreateUIAutomationProvider"/>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}
	
		#region NodeClientAreaUIElementUiaProviderStub Class

		internal class NodeClientAreaUIElementUiaProviderStub : UIElement.UIElementUIAProviderStub
		{
			internal NodeClientAreaUIElementUiaProviderStub( NodeClientAreaUIElement nodeClientAreaUIElement )
				: base( nodeClientAreaUIElement )
			{
			}

			public NodeClientAreaUIElement NodeClientAreaUIElement
			{
				get
				{
					return this.Context as NodeClientAreaUIElement;
				}
			}

			#region Base Overrides

			protected override string GetAutomationId()
			{
				return "Node Client Area";
			}

			public override ControlType GetControlType()
			{
				return ControlType.Custom;
			}

			public override IRawElementProviderFragment GetFirstChild()
			{
				UltraTree tree = (UltraTree)(object)this.NodeClientAreaUIElement.Control;
				return tree.Nodes.GetUiaProviderStub( ).Provider;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				UltraTree tree = (UltraTree)(object)this.NodeClientAreaUIElement.Control;
				return tree.Nodes.GetUiaProviderStub( ).Provider;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			public override bool IsDelegatingProvider
			{
				get { return true; }
			}

			public override IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				return null;
			}

			#endregion // Base Overrides
		}

		#endregion // NodeClientAreaUIElementUiaProviderStub Class

		private System.Collections.Generic.Dictionary<UltraTreeNode, TreeNodeUIElement> nodeElements;
		

		
		private int lastStartIndex = -1;

		
		private int lastEndIndex = -1;

		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		public NodeClientAreaUIElement(UIElement parent )
			: base( parent )
		{
		}

		
		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Assumes the element is hosted by an UltraTree; a null here fails at the next use of
			// the tree.
			UltraTree tree = this.Control as UltraTree;

			// We need to reset diry child elements status because we deal with it
			// within this method.
			//
			UIElementsCollection oldElements = this.ChildElements;
			Rectangle bounds = this.RectInsideBorders;
			bool displayAsOutlookExpress = tree.IsViewStyleOutlookExpress;

			// Dropping the collection makes this.ChildElements start a new list, so every element
			// added below is placed fresh, while old ones stay in oldElements to be reused or
			// dropped.
			this.childElementsCollection = null;

			// Verify the nodes that are bound to us before processing
			tree.Nodes.VerifyBoundNodes();

			// With nothing visible no children are added, and the node map is emptied so
			// GetNodeElement cannot return elements from an earlier layout.
			if (tree.VisibleNodesArray.Count == 0)
			{
				if (this.nodeElements != null)
				{
					this.nodeElements.Clear();
				}
				return;
			}

			Size scrollSize = tree.VisibleNodesManager.ScrollSize;
			Rectangle childRect = bounds;
			int offsetX = 0;
			int heightNextItem = 0;
			int BC_Height = 0;
			ViewStyle viewStyle = tree.ViewStyleResolved;
			bool isStandardViewStyle = viewStyle == ViewStyle.Standard;
			UltraTreeNode lastNode = null;
			int offsetY = bounds.Top;
			int maxLevel = 0;
			int endIndex = tree.VisibleNodesArray.Count;

			// A negative visible index on the top node is clamped to 0 so the layout starts at the
			// first visible node.
			int startingIndex = (tree.TopNode.VisibleIndex < 0 ? 0 : tree.TopNode.VisibleIndex);

			Hashtable hash = new Hashtable( oldElements.Count / 2 );
			// Node elements whose visible index falls in the same span as the last layout are
			// moved from oldElements into the hash, so a scroll keeps the element already built
			// for each node.
			this.CacheNodeElements( hash, oldElements, startingIndex );
			ArrayList tmp = tree.VisibleNodesArray;
			// Don't use VisibleNodesArray.Count here.
			// It is a property that will recalculate the array.
			int numItemsToDraw = tmp.Count;
			// In Outlook Express style with no cell borders the header overlap below is never
			// applied, so BC_Height stays 0.
			bool ignoreColumns = viewStyle == ViewStyle.OutlookExpress && tree.ColumnSettings.RootColumnSet.SettingsResolved.BorderStyleCell == UIElementBorderStyle.None;

			// Keep a node to ui element map so that when we are painting
			// lines and encounter a node we can get the ui element without
			// having to iterate the child elements collection.
			//
			if ( null == this.nodeElements )
				this.nodeElements = new System.Collections.Generic.Dictionary<UltraTreeNode, TreeNodeUIElement>( 10 );
			else
				this.nodeElements.Clear( );
			
			// pull out node ui elements from the existing list
			//
			for ( int i = startingIndex; i < numItemsToDraw ; i++ )
			{
				if (i < tmp.Count)
				{
					lastNode = tmp[i] as UltraTreeNode;
				
					if ( tree.IsInFullRowSelectMode )	
						offsetX = childRect.Left;
					else
						offsetX = lastNode.HorizontalPosition;
				
					// Adjust the vertical position for node spacing
					heightNextItem = lastNode.NodeSpacingBeforeResolved;

					// Spacing before the node is added to offsetY before the header, so the header
					// sits below that spacing.
					offsetY += heightNextItem;
					if ( lastNode.DisplaysHeaderArea )
					{
						UltraTreeColumnSet columnSet = lastNode.DisplayColumnSetResolved;

						// re-use column header area uielements
						ColumnHeaderAreaUIElement picHolder = 
							UIElement.ExtractExistingElement( 
							(ArrayList)oldElements, 
							typeof( ColumnHeaderAreaUIElement ), 
							true ) as ColumnHeaderAreaUIElement;

						if ( null == picHolder )
							picHolder = new ColumnHeaderAreaUIElement( 
								this, columnSet, lastNode );
						else
							picHolder.Initialize( columnSet, lastNode );
					

						int headerOffset = offsetX;
						if ( false == displayAsOutlookExpress )
						{
							// Headers line up with the node text, so they move in by one indent
							// unless the node is at the root level and the root is not indented.
							if ( lastNode.Level > 0 ||
								tree.ShouldIndentRootLevel )
								headerOffset += tree.IndentResolved;
						}
						
						ColumnSetLayoutManager layoutManager = columnSet.LayoutManager;
						Size headerSize = layoutManager.HeaderAreaSize;

						
						picHolder.Rect = new Rectangle( 
								new System.Drawing.Point( headerOffset, offsetY + BC_Height ), headerSize);

					
						this.ChildElements.Add( picHolder );

						// Add an offset size
						offsetY += headerSize.Height + BC_Height;
					}
					TreeNodeUIElement nodeUI = this.GetNodeElement( hash, oldElements, lastNode );

					heightNextItem = lastNode.ItemHeightResolved;

					// Width comes from the node's own size; in full-row-select mode it is widened
					// to the whole client width, starting at the client left or further left if
					// the node starts there.
					Rectangle nodeRect = new Rectangle( offsetX, offsetY, nodeUI.Node.Size.Width, heightNextItem );
					if ( tree.IsInFullRowSelectMode )
						nodeRect = new Rectangle( System.Math.Min( childRect.Left, nodeRect.Left ), nodeRect.Top, childRect.Width, nodeRect.Height );

					nodeUI.Rect = nodeRect;

					this.ChildElements.Add( nodeUI );

					// Each node maps to one element; a repeat would mean the same node is twice in
					// the visible list.
					if ( ! this.nodeElements.ContainsKey( lastNode ) )
						this.nodeElements.Add( lastNode, nodeUI );
					else
						Debug.Assert( false, "Why has this key already been added in the cache ?" );

					// Adjust the vertical position for node spacing
					//
					int heightSpacingAfter = lastNode.NodeSpacingAfterResolved;

					heightNextItem += heightSpacingAfter;
					
					if ( ! ignoreColumns )
					{
						if ( ! isStandardViewStyle 
							&& lastNode.ShowColumnsResolved )
						{
							bool hasBorder = lastNode.BorderStyleNodeResolved != UIElementBorderStyle.None;
							// With no border and no spacing after, the next row moves up one
							// pixel, so adjacent column rows share a single edge line instead of
							// two.
							BC_Height = hasBorder || heightSpacingAfter != 0 ? 0 : 1;
						}
						else
						{
							BC_Height = 0;
						}
					}

					// For example, height 18, spacing after 2 and BC_Height 0 moves offsetY by 20;
					// height 18, no spacing and no border moves it by 17.
					offsetY += heightNextItem - BC_Height;

					maxLevel = System.Math.Max( maxLevel, lastNode.Level );

					// endIndex holds the last node actually placed; the lines pass below uses it
					// as its upper bound.
					endIndex = i;

					// Once a row reaches past the bottom of the client area no further rows are
					// laid out, so only visible rows get elements.
					if ( offsetY > bounds.Bottom )
						break;
				}
			}

			// Saved so the next layout's CacheNodeElements knows which span of elements it can
			// reuse.
			this.lastStartIndex	= startingIndex;
			this.lastEndIndex	= endIndex;


			if ( tree.ShowLinesResolved )
			{
				NodeConnectorUIElement connectorUI = null;
				TreeNodeUIElement connectTo = null;
				TreeNodeUIElement nodeUI = null;

				// Level 0 lines are only drawn when root lines are shown.
				int begingLevel = 0;
				// Skip the root level when root lines are not shown.
				//
				if (!tree.ShowRootLinesResolved)
					begingLevel = 1;

				bool anyNodes = false;
				UltraTreeNode topNode = tree.VisibleNodesArray[0] as UltraTreeNode;

				bool standard = tree.IsViewStyleStandard;
				// Outside the standard style lines start from the top node instead of the first
				// visible node.
				if ( ! standard )
					topNode = tree.TopNode;

				// We need to draw any vertical lines all the way to the
				// top level.
				// 
				for (int level = begingLevel; level <= maxLevel; level++)
				{
					offsetY = bounds.Top;
					int lastVerticalPostion = offsetY;
					heightNextItem = 0;
					anyNodes = false;
					bool firstFind = true;
					int startIndex	= (tree.TopNode.VisibleIndex < 0 ? 0 : tree.TopNode.VisibleIndex);
					int endIdx		= endIndex;

					for (int i = startIndex; i <= endIdx; i++)
					{
						if (i < tree.VisibleNodesArray.Count)
						{
							// Get the node at the current level that is visible
							//
							lastNode = tree.VisibleNodesArray[i] as UltraTreeNode;

							// A shallower row ends any line at this level above it, so the next
							// segment starts from its bottom.
							if ( lastNode.Level < level)
							{
								// If the current node is less deep than the level being
								// processed, continue the vertical line from its bottom.
								//
								nodeUI = 
									this.GetDescendant(typeof(TreeNodeUIElement), lastNode) as TreeNodeUIElement;
								if ( nodeUI != null )
									lastVerticalPostion = nodeUI.Rect.Bottom;
							}
							else if (lastNode.Level == level) 
							{
								anyNodes = true;
								offsetX = lastNode.HorizontalPosition;

								nodeUI = 
									this.GetDescendant(typeof(TreeNodeUIElement), lastNode) as TreeNodeUIElement;

								if( firstFind )
								{
									firstFind = false;

									// We need to set the offsetY for the first node
									// at this level.
									//
									int firstIndex;
									if ( standard )
										firstIndex = 0;
									else
										firstIndex = startIndex;

									// -1 marks that the first row at this level is the very first
									// row, so no line is drawn above it.
									if (lastNode.VisibleIndex == firstIndex)
										lastVerticalPostion = -1;
									
									// Check to see if this node will be directly below the 
									// clipped node. In that case the last vertical position
									// should ocme from the connector before.
									//
									else if ( lastNode.Parent!=null &&
										lastNode.Parent.VisibleIndex <= endIndex &&
										lastNode.Parent.VisibleIndex >= startIndex )
									{
										// When the parent is on screen the line starts below the
										// nearest earlier row one level up.
										connectTo = this.GetNextNodeUIElement( lastNode.Level-1, 
											lastNode.VisibleIndex, true );
										lastVerticalPostion = connectTo.Rect.Bottom;
									}
									else
										lastVerticalPostion = bounds.Top;
								}

								bool hasExpansionIndicator = lastNode.HasExpansionIndicator;
								bool isLastVisibleSibling = lastNode.IsLastVisibleSibling;

								// Draw the connector and retrieve the start of the next vertical line
								if ( hasExpansionIndicator || isLastVisibleSibling )
								{
									// A line above the node is drawn only when a start position is
									// known; its height stops 1 pixel short of the node's
									// connector top.
									if ( lastVerticalPostion >= 0 )
									{
										connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
											(ArrayList)oldElements, 
											typeof( NodeConnectorUIElement ), 
											true );
					
										if ( connectorUI == null )
											connectorUI = new NodeConnectorUIElement( this );

										// Indent by half the indentResolved
										//
										connectorUI.Rect = new Rectangle( offsetX + tree.IndentResolved / 2,
											lastVerticalPostion, 
											1, GetVConnectorTop( nodeUI ) - lastVerticalPostion - 1);

										this.ChildElements.Add( connectorUI );
									}
									else if( ! firstFind )
									{
										connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
											(ArrayList)oldElements, 
											typeof( NodeConnectorUIElement ), 
											true );
				
										if ( connectorUI == null )
											connectorUI = new NodeConnectorUIElement( this );

										// For nested nodes the line runs down from the first
										// visible node, not the top node.
										if ( lastNode.Level != 0 )
											topNode = tree.VisibleNodesArray[0] as UltraTreeNode;

										connectTo = 
											this.GetDescendant(typeof(TreeNodeUIElement), topNode) as TreeNodeUIElement;

										if ( connectTo != null && topNode != null )
											lastVerticalPostion = GetVConnectorBottom( connectTo );
										else
											lastVerticalPostion = bounds.Top;

										// Indent by half the indentResolved
										//
										connectorUI.Rect = new Rectangle( offsetX + tree.IndentResolved / 2, 
											lastVerticalPostion, 1,
											GetVConnectorTop( nodeUI ) - lastVerticalPostion - 1);

										this.ChildElements.Add( connectorUI );
									}

									// If the node is the last visible sibling, from here we need to draw 
									// connectors until the end or when the level changes
									if ( isLastVisibleSibling )
									{
										// A last sibling ends this level's line unless a later
										// expanded row at the parent level restarts it, in which
										// case the scan jumps to that row.
										connectTo = this.GetNextExpandedNodeUIElement(level-1, i);

										if ( connectTo == null )
										{
											// With no such row the line runs to the bottom only if
											// more siblings lie below the client area.
											if ( false == this.ShouldDrawVerticalConnectorToBottom( nodeUI ) )
												break;
										
											connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
												(ArrayList)oldElements, 
												typeof( NodeConnectorUIElement ), 
												true );
					
											if ( connectorUI == null )
												connectorUI = new NodeConnectorUIElement( this );

											if ( hasExpansionIndicator )
												lastVerticalPostion = GetVConnectorBottom( nodeUI );

											// Indent by half the indentResolved
											//
											connectorUI.Rect = new Rectangle( offsetX + tree.IndentResolved / 2,
												lastVerticalPostion, 1, bounds.Bottom - lastVerticalPostion );

											this.ChildElements.Add( connectorUI );
											break;
										}
										else
										{
											lastVerticalPostion = connectTo.Rect.Bottom;
											i = connectTo.Node.VisibleIndex;
											continue;
										}
									}
									else
									{
										lastVerticalPostion = GetVConnectorBottom( nodeUI );
									}
								}

								// When further siblings are off screen, the line must continue
								// past the visible rows to the bottom edge.
								if ( ShouldDrawVerticalConnectorToBottom( nodeUI ) )
								{
									// Determine if there's another node that has this same level
									TreeNodeUIElement nextNode = GetNextNodeUIElement( lastNode.Level,
										lastNode.VisibleIndex, false );

									if ( null == nextNode )
									{
										connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
											(ArrayList)oldElements, 
											typeof( NodeConnectorUIElement ), 
											true );
					
										if ( connectorUI == null )
											connectorUI = new NodeConnectorUIElement( this );

										if ( lastVerticalPostion == -1 )
										{
											if ( lastNode.Level != 0 )
												topNode = tree.VisibleNodesArray[0] as UltraTreeNode;

											connectTo = 
												this.GetDescendant(typeof(TreeNodeUIElement), topNode) as TreeNodeUIElement;

											if ( connectTo != null && topNode != null )
												lastVerticalPostion = GetVConnectorTop( connectTo );
											else
												lastVerticalPostion = bounds.Top;
										}

										// Indent by half the indentResolved
										//
										connectorUI.Rect = new Rectangle( offsetX + tree.IndentResolved / 2, lastVerticalPostion, 1, bounds.Bottom - lastVerticalPostion );

										this.ChildElements.Add( connectorUI );									
										break;
									}

									if ( lastVerticalPostion != -1 )
									{
										connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
											(ArrayList)oldElements, 
											typeof( NodeConnectorUIElement ), 
											true );
					
										if ( connectorUI == null )
											connectorUI = new NodeConnectorUIElement( this );

										// Indent by half the indentResolved
										//
										connectorUI.Rect = new Rectangle( offsetX + tree.IndentResolved / 2, 
											lastVerticalPostion, 
											1, GetVConnectorTop( nodeUI ) - lastVerticalPostion -1 );

										this.ChildElements.Add( connectorUI );
									}

									if ( lastVerticalPostion > -1 )
										lastVerticalPostion = GetVConnectorBottom( nodeUI );
								}
							}
						}				
					}

					// No row at this level is on screen, but a line may still pass through; one
					// full-height connector is drawn if an earlier node at this level has more
					// siblings below.
					if ( ! anyNodes )
					{
						// If the end of the nodes is the last sibling and the last
						// sibling of the parent is the last visible sibling, we 
						// need to draw the connector all the way to the bottom
						//
						lastNode = this.GetClosestNode( 
							level, 
							startIndex, 
							true ); 

						if ( lastNode != null &&  lastNode.IsLastViewableSibling == false )
						{
							connectorUI = (NodeConnectorUIElement)UIElement.ExtractExistingElement( 
								(ArrayList)oldElements, 
								typeof( NodeConnectorUIElement ), 
								true );
					
							if ( connectorUI == null )
								connectorUI = new NodeConnectorUIElement( this );
							
							// Add connectors that only show the vertical lines
							//
							if ( tree.ShowRootLinesResolved )
								offsetX = bounds.Left + ( level * tree.IndentResolved );
							else
								offsetX = bounds.Left + ( ( level - 1 ) * tree.IndentResolved );

							// Adjust the bounds of this connector by the scroll position.
							// 
							offsetX -= tree.ScrollbarControl.HScrollPosition;

							connectorUI.Rect = new Rectangle( offsetX, 
								bounds.Top, tree.IndentResolved, bounds.Height  );
								
							this.ChildElements.Add( connectorUI );
						}		
					}
				}
			}
		}

		// Extracts a node element from the old elements, preferring the one
		// associated with the node.
		//
		private UIElement ExtractExistingNodeElement( 
			UIElementsCollection oldElements, UltraTreeNode node )
		{
			UIElement element = null;

			if ( null != oldElements )
			{
				element  = UIElement.ExtractExistingElement( 
					(ArrayList)oldElements, 
					typeof( TreeNodeUIElement ), 
					true, node ) as UIElement;
				if ( element != null )
					return element;

				// The element under the mouse is kept out of reuse so the element being hovered is
				// not handed to another node.
				UIElement matchingElement = node.Control != null ? ((IUltraControlElement)node.Control).MainUIElement.LastElementEntered : null;
				TreeNodeUIElement matchingNode = matchingElement != null ? matchingElement.GetAncestor( typeof( TreeNodeUIElement ) ) as TreeNodeUIElement : null;
				if ( null == element )
				{
					// Any other node element is taken from the end and its slot set to null so it
					// cannot be reused twice.
					for ( int i = oldElements.Count - 1; i >= 0; i-- )
					{
						element = oldElements[ i ];
						if ( element != matchingNode && element is TreeNodeUIElement )
						{
							oldElements[ i ] = null;
							return element;
						}
					}
				}
			}

			return null;
		}

		
		/// <summary>
		/// Scans the visible list before or after visibleIndex for the nearest node at the given
		/// level; returns null at either end or when none exists.
		/// </summary>
		private UltraTreeNode GetClosestNode( int level, int visibleIndex, bool previous )
		{
			if ( previous && visibleIndex == 0 )
				return null;

			UltraTree control = this.Control as UltraTree;

			if ( previous == false && visibleIndex == control.VisibleNodesManager.VisibleNodes.Count - 1 )
				return null;

			UltraTreeNode node = null;

			if ( previous )
			{
				for ( int i = visibleIndex - 1; i >= 0; i-- )
				{
					node = control.VisibleNodesManager.VisibleNodes[i] as UltraTreeNode;
				
					if ( node.Level == level )
						return node;
				}
			}
			else
			{
				for ( int j = visibleIndex + 1; j < control.VisibleNodesManager.VisibleNodes.Count; j++ )
				{
					node = control.VisibleNodesManager.VisibleNodes[j] as UltraTreeNode;
				
					if ( node.Level == level )
						return node;
				}
			}

			return null;
		}


		/// <summary>
		/// Scans placed node elements for the given level; the last match in child order wins, so
		/// with forward order it is the last element after the index, or the nearest element before
		/// it.
		/// </summary>
		private TreeNodeUIElement GetNextNodeUIElement( int level, int visibleIndex, bool previous )
		{
			if ( level < 0 )
				return null;

			TreeNodeUIElement element = null;
			TreeNodeUIElement savedElement = null;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				element = this.ChildElements[i] as TreeNodeUIElement;
				
				if ( element != null )
				{
					if ( element.Node.Level == level && previous == false && 
						element.Node.VisibleIndex > visibleIndex )
						savedElement = element;
					
					if ( element.Node.Level == level && previous == true && 
						element.Node.VisibleIndex < visibleIndex )
						savedElement = element;
				}
			}

			return savedElement;
		}


		/// <summary>
		/// Returns the first expanded element at the level after the index; when none matches
		/// null is returned.
		/// </summary>
		private TreeNodeUIElement GetNextExpandedNodeUIElement( int level, int visibleIndex )
		{
			if ( level < 0 )
				return null;

			TreeNodeUIElement element = null;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				element = this.ChildElements[i] as TreeNodeUIElement;
			
				if ( element != null && element.Node.Level == level && element.Node.VisibleIndex > visibleIndex
					&& element.Node.Expanded )
					return element;
			}

			return null;
		}


		// The connector code takes into account expansion indicator
		// lengths, and the midpoint of the TreeNodeUIElemnet's RECT.
		//
	
		private static int GetVConnectorTop( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return 0;

			int topOffset = 0;

			if ( nodeUI.Node.HasExpansionIndicator )
			{
				UltraTree tree = nodeUI.Control as UltraTree;
				topOffset = tree == null ? 4 :
					tree.ExpansionIndicatorSizeResolved.Height / 2;
			}

			// Line stops above the expansion indicator; for example, top 20, height 18 and
			// indicator height 9 give 20 + 9 - 4 = 25.
			return nodeUI.Rect.Top + nodeUI.Rect.Height / 2 - topOffset;
		}

		private static int GetVConnectorBottom( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return 0;

			Rectangle rect = nodeUI.Rect;
			UltraTreeNode node = nodeUI.Node;
			UltraTree tree = node == null ? null : node.Control;
			
			// With no tree an indicator height of 9 is assumed.
			int expandIndSize = tree == null ? 9 : tree.ExpansionIndicatorSizeResolved.Height;

			// If it has an expansion indicator, then
			// we need to starts its bottom one pixel after the halfway
			// point for sharpness that matches the ones above:
			//
			int offset = node != null && node.HasExpansionIndicator
				? (int)Math.Floor( (double)expandIndSize / 2 )
				: 0;

			// For example, top 20, height 18, indicator 9 gives 20 + 9 + 4 = 33, just below the
			// indicator.
			return rect.Top + rect.Height / 2 + offset;
		}


		private bool ShouldDrawVerticalConnectorToBottom( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return false;

			UltraTree ultraTree = nodeUI.Control as UltraTree;

			UltraTreeNode node = null;

			Rectangle rect = nodeUI.Rect;
			int calcBottom = rect.Bottom;
			Rectangle controlRect = this.RectInsideBorders;

			// Adds up row and header heights after the node until the client bottom is passed;
			// true only if that happens before another visible sibling at the same level and the
			// node has more siblings.
			for ( int i = nodeUI.Node.VisibleIndex + 1; i < ultraTree.VisibleNodesArray.Count; i++ )
			{
				node = ultraTree.VisibleNodesArray[i] as UltraTreeNode;
				
				calcBottom += node.ItemHeightResolvedWithSpacing;

				if ( node.DisplaysHeaderArea )
				{
					calcBottom += node.DisplayColumnSetResolved.LayoutManager.HeaderAreaSize.Height;
				}

				// If we're beyond the control, we can assume we need to draw
				// downward
				//
				if ( calcBottom >= controlRect.Bottom &&
					nodeUI.Node.IsLastViewableSibling == false )
					return true;

				
				if ( node.Level == nodeUI.Node.Level &&
					node.VerticalPosition < controlRect.Bottom )
					return false;
			}

			return false;
		}


		/// <summary>
		/// Dras the foreground of this element.
		/// </summary>
		/// <param name="drawParams">Reference to a draw params structure.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		
		/// <summary>
		/// Initializes an appearance for this element
		/// </summary>
		/// <param name="appearance">Appearance object to be initialized</param>
		/// <param name="requestedProps">flags indicating what actual properties should be resolved by the override</param>
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
			// Get a reference to the control for easy access
			//
			UltraTree tree = this.Control as UltraTree;

			if ( tree != null )
				tree.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
		}


		/// <summary>
		/// Returns the border style of this element. Returns None.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{ 
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Returns the border sides of this element. Return zero since our border style is none.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{ 
				return 0;
			}
		}

		
		/// <summary>
		/// Should we clip the children?
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{ 
				return true;
			}
		}

		#region UIRole

		/// <summary>
		/// Returns the resolved ui role that may have been set through the UIRole property or 
		/// UIRoleResolving events or if no roles were set by the user then returns the default ui role.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Note: If the UIRole property of the UIElement is explicitly set to null, the ResolvedUIRole property will 
		/// return a ui role as if the UIRole property was not set. To prevent the returning of a default ui 
		/// role, set the UIRole of the UIElement to an instance of a <see cref="GenericUIRole"/> and don't assign a
		/// value to it. 
		/// </para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraTreeRole role = this.Control is UltraTree ? ((UltraTree)this.Control).ComponentRole as UltraTreeRole : null;

				if ( null == role )
					return null;


				return role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeControlArea));

			}
		}
		#endregion //UIRole

		/// <summary>
		/// Called from positioning to cache node-ui elements in a hash in case they should be reused.
		/// </summary>
		/// <param name="table">The hash that receives the node-ui elements keyed by node.</param>
		/// <param name="oldElements">The existing child elements.</param>
		/// <param name="startIndex">The visible index of the first node to be positioned.</param>
		private void CacheNodeElements( Hashtable table, UIElementsCollection oldElements, int startIndex )
		{
			if ( table == null )
				return;

			// No reuse on the first layout, before any span has been recorded.
			if ( this.lastStartIndex < 0 || this.lastEndIndex < 0 )
				return;

			int span = this.lastEndIndex - this.lastStartIndex;
			int beginIndex = startIndex;
			// The span from the last layout is moved to the new start, so a scroll keeps elements
			// for the same number of rows.
			int endIndex = beginIndex + span;

			int elementsCount = oldElements.Count;
			// Elements before this position are skipped when the view has scrolled down.
			int loopBegin = startIndex <= this.lastStartIndex ? 0 : startIndex - this.lastStartIndex;
			for ( int i = elementsCount - 1; i >= loopBegin; i-- )
			{
				TreeNodeUIElement nodeUI = oldElements[i] as TreeNodeUIElement;

				if ( null != nodeUI )
				{
					UltraTreeNode node = nodeUI.Node;
					int visibleIndex = node.VisibleIndex;

					if ( visibleIndex >= beginIndex && visibleIndex <= endIndex )
					{
						table[node] = nodeUI;
						// Removing here stops ExtractExistingNodeElement from handing the same
						// element to another node.
						oldElements.Remove( nodeUI );
					}
				}
			}
		}

		private TreeNodeUIElement GetNodeElement( Hashtable table, UIElementsCollection oldElements, UltraTreeNode node )
		{
			TreeNodeUIElement nodeUI = null;
			if ( null != table )
				nodeUI = table[node] as TreeNodeUIElement;

			if ( null == nodeUI )
			{
				nodeUI = this.ExtractExistingNodeElement( oldElements, node ) as TreeNodeUIElement;

				// create a new ui elemenent and set its associated node
				//
				if ( null == nodeUI )
					nodeUI = new TreeNodeUIElement(this);
				else 
					nodeUI.DirtyChildElements(false);

				nodeUI.InitializeNode(node);
			}

			return nodeUI;
		}

		internal TreeNodeUIElement GetNodeElement( UltraTreeNode node )
		{
			if ( null == node )
				return null;

			// First search the small local collection
			//
			if ( null != this.nodeElements )
			{
				TreeNodeUIElement nodeUI = null;
				if ( this.nodeElements.TryGetValue( node, out nodeUI ) )
					return nodeUI;
			}

			// If need be search the whole collection.
			//
			return this.GetDescendant( typeof( TreeNodeUIElement ), node ) as TreeNodeUIElement;
		}

		
	}
}
