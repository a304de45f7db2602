/*
 * Lays out the visible part of an UltraTree: one element per on-screen node, column header areas
 * above nodes that show them, and vertical connector line segments between related nodes.
 * PositionChildElements walks the visible-nodes list from the top node down until the work area is
 * filled, reusing elements from the previous pass. It first uses those whose nodes stay in range
 * (CacheNodeElements), then any spare node element (ExtractExistingNodeElement), and creates new
 * ones only after that. The visible index range and a node-to-element map are kept between passes,
 * so the next layout and GetNodeElement lookups depend on the last call. A second pass reads the
 * laid-out node rectangles to size connectors level by level.
 */
#region Using directives


using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using Infragistics.Win.UltraWinTree;
using System.Collections.Generic;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation.Provider;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Specialized UIElement that displays the <see cref="Infragistics.Win.UltraWinTree.UltraTree"/> control's nodes.
	/// </summary>
	public class NodeClientAreaUIElement : UIElement
	{
		#region Private Members

        /// <summary>
        /// Maps each node laid out in the most recent pass to its element; cleared and refilled by
        /// every PositionChildElements call, so it holds only the current on-screen nodes.
        /// </summary>
        private Dictionary<UltraTreeNode, TreeNodeUIElement> nodeElements;
		/// <summary>
		/// Visible index range laid out in the previous pass; both stay -1 until a pass with
		/// visible nodes has run, and CacheNodeElements does nothing while either is negative.
		/// </summary>
		private int lastStartIndex = -1;
		private int lastEndIndex = -1;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="NodeClientAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent element for this element.</param>
		public NodeClientAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region PositionChildElements

		/// <summary>
		/// Creates and positions the node, column header and connector elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			UltraTree tree = this.Control as UltraTree;
			UIElementsCollection oldElements = this.ChildElements;
			Rectangle workRect = this.RectInsideBorders;
			bool isOutlookExpress = tree.IsViewStyleOutlookExpress;

			// Detaches the previous children from this element; they stay reachable through
			// oldElements, so elements can be pulled out of it and reused as the new collection is
			// filled below.
			this.childElementsCollection = null;

			tree.Nodes.VerifyBoundNodes();

			// With nothing visible the method returns before adding any child, so the area is left
			// empty and the node map is emptied to match.
			if ( tree.VisibleNodesArray.Count == 0 )
			{
				if ( this.nodeElements != null )
					this.nodeElements.Clear();

				return;
			}

			Size scrollSize = tree.VisibleNodesManager.ScrollSize;

			int left = 0;
			int itemHeight = 0;
			int overlap = 0;
			ViewStyle viewStyle = tree.ViewStyleResolved;
			bool isStandard = viewStyle == ViewStyle.Standard;
			UltraTreeNode node = null;
			int top = workRect.Top;
			int maxLevel = 0;
			int lastIndex = tree.VisibleNodesArray.Count;
			// Layout starts at the tree's top node; the Max guards against a negative visible
			// index, so the first visible node is used instead.
			int startIndex = Math.Max( 0, tree.TopNode.VisibleIndex );

			Hashtable cachedElements = new Hashtable( oldElements.Count / 2 );
			// Must run before the loop: it moves still-in-range node elements out of oldElements,
			// so the spare-element search in GetNodeElement cannot hand them to a different node.
			this.CacheNodeElements( cachedElements, oldElements, startIndex );

			ArrayList visibleNodes = tree.VisibleNodesArray;
			int count = visibleNodes.Count;

			// When OutlookExpress cells have no border, the overlap computed below is never
			// updated and keeps its starting value of 0.
			bool noCellBorders = viewStyle == ViewStyle.OutlookExpress &&
				tree.ColumnSettings.RootColumnSet.SettingsResolved.BorderStyleCell == UIElementBorderStyle.None;

			if ( this.nodeElements == null )
				this.nodeElements = new Dictionary<UltraTreeNode, TreeNodeUIElement>( 10 );
			else
				this.nodeElements.Clear();

			for ( int i = startIndex; i < count; i++ )
			{
				if ( i >= visibleNodes.Count )
					continue;

				node = visibleNodes[i] as UltraTreeNode;

				// In full-row-select mode every row starts at the work area's left edge; otherwise
				// it is indented to the node's own horizontal position.
				if ( tree.IsInFullRowSelectMode )
					left = workRect.Left;
				else
					left = node.HorizontalPosition;

				// Tracks the running y position: spacing before, an optional header, the row
				// itself and spacing after are added in that order for each node.
				top += node.NodeSpacingBeforeResolved;

				if ( node.DisplaysHeaderArea )
				{
					UltraTreeColumnSet columnSet = node.DisplayColumnSetResolved;
					ColumnHeaderAreaUIElement headerArea = UIElement.ExtractExistingElement( oldElements, typeof( ColumnHeaderAreaUIElement ), true ) as ColumnHeaderAreaUIElement;

					if ( headerArea == null )
						headerArea = new ColumnHeaderAreaUIElement( this, columnSet, node );
					else
						headerArea.Initialize( columnSet, node );

					int headerLeft = left;
					// Outside OutlookExpress the header is shifted right by one indent, except
					// above root nodes when the root level is not indented.
					if ( !isOutlookExpress && ( node.Level > 0 || tree.ShouldIndentRootLevel ) )
						headerLeft += tree.IndentResolved;

					Size headerSize = columnSet.LayoutManager.HeaderAreaSize;
					// The header is drawn one overlap lower and the row below it moves down by the
					// same amount, so a one-pixel overlap from the previous row is taken back
					// here.
					headerArea.Rect = new Rectangle( new Point( headerLeft, top + overlap ), headerSize );
					this.ChildElements.Add( headerArea );

					top += headerSize.Height + overlap;
				}

				TreeNodeUIElement nodeElement = this.GetNodeElement( cachedElements, oldElements, node );
				itemHeight = node.ItemHeightResolved;

				Rectangle nodeRect = new Rectangle( left, top, nodeElement.Node.Size.Width, itemHeight );
				if ( tree.IsInFullRowSelectMode )
					nodeRect = new Rectangle( Math.Min( workRect.Left, nodeRect.Left ), nodeRect.Top, workRect.Width, nodeRect.Height );

				nodeElement.Rect = nodeRect;
				this.ChildElements.Add( nodeElement );

				// A node occurs at most once in the visible list, so the ContainsKey check only
				// guards against adding the same key twice.
				if ( !this.nodeElements.ContainsKey( node ) )
					this.nodeElements.Add( node, nodeElement );

				int spacingAfter = node.NodeSpacingAfterResolved;
				itemHeight += spacingAfter;

				if ( !noCellBorders )
				{
					bool hasBorder = node.BorderStyleNodeResolved != UIElementBorderStyle.None;

					// Rows share a one-pixel line only when columns are shown outside the Standard
					// style and the node has neither a border nor spacing after; e.g. a 20 px row
					// with no spacing after advances top by 19, so the next row's top line is
					// drawn over this row's bottom line.
					if ( isStandard || !node.ShowColumnsResolved )
						overlap = 0;
					else
						overlap = ( hasBorder || spacingAfter != 0 ) ? 0 : 1;
				}

				top += itemHeight - overlap;
				maxLevel = Math.Max( maxLevel, node.Level );
				lastIndex = i;

				// The node that crosses the bottom edge is still laid out, so a partly visible
				// last row is drawn; lastIndex then records that node's index.
				if ( top > workRect.Bottom )
					break;
			}

			this.lastStartIndex = startIndex;
			this.lastEndIndex = lastIndex;

			if ( tree.ShowLinesResolved )
			{
				NodeConnectorUIElement connector = null;
				TreeNodeUIElement otherElement = null;
				TreeNodeUIElement nodeElement = null;
				int connectorTop = 0;
				// Connectors are built one indent level at a time; level 0 is skipped when root
				// lines are hidden.
				int firstLevel = tree.ShowRootLinesResolved ? 0 : 1;
				bool levelHasNodes = false;
				UltraTreeNode rootNode = tree.VisibleNodesArray[0] as UltraTreeNode;
				bool isViewStyleStandard = tree.IsViewStyleStandard;

				// Outside the Standard style the anchor for lines with no start point is the top
				// node instead of the first visible node.
				if ( !isViewStyleStandard )
					rootNode = tree.TopNode;

				for ( int level = firstLevel; level <= maxLevel; level++ )
				{
					// Inside a level, connectorTop holds where the next line segment starts; -1
					// means the first node at this level is the top of the tree, so no line leads
					// into it from above.
					connectorTop = workRect.Top;
					levelHasNodes = false;
					bool isFirst = true;
					int topIndex = Math.Max( 0, tree.TopNode.VisibleIndex );
					int endIndex = lastIndex;

					for ( int index = topIndex; index <= endIndex; index++ )
					{
						if ( index >= tree.VisibleNodesArray.Count )
							continue;

						node = tree.VisibleNodesArray[index] as UltraTreeNode;

						// A shallower node ends the current run of siblings: the next segment at
						// this level starts at the bottom of that node's row; deeper nodes are
						// skipped.
						if ( node.Level != level )
						{
							if ( node.Level < level )
							{
								nodeElement = this.GetDescendant( typeof( TreeNodeUIElement ), node ) as TreeNodeUIElement;
								if ( nodeElement != null )
									connectorTop = nodeElement.Rect.Bottom;
							}

							continue;
						}

						levelHasNodes = true;
						left = node.HorizontalPosition;
						nodeElement = this.GetDescendant( typeof( TreeNodeUIElement ), node ) as TreeNodeUIElement;

						// The start of the first segment at this level depends on where the run
						// begins: at the tree's first node there is nothing above, with an
						// on-screen parent the line starts below the nearest earlier row one level
						// up, otherwise it enters from the top edge.
						if ( isFirst )
						{
							isFirst = false;
							int firstIndex = isViewStyleStandard ? 0 : topIndex;

							if ( node.VisibleIndex == firstIndex )
							{
								connectorTop = -1;
							}
							else if ( node.Parent != null && node.Parent.VisibleIndex <= endIndex && node.Parent.VisibleIndex >= topIndex )
							{
								otherElement = this.GetNextNodeUIElement( node.Level - 1, node.VisibleIndex, true );
								connectorTop = otherElement.Rect.Bottom;
							}
							else
							{
								connectorTop = workRect.Top;
							}
						}

						bool hasExpansionIndicator = node.HasExpansionIndicator;
						bool isLastSibling = node.IsLastVisibleSibling;

						// Nodes with an expansion indicator or that end a sibling run get a line
						// coming down to them, from connectorTop to one pixel above their
						// indicator, or above the row's middle when there is none.
						if ( hasExpansionIndicator || isLastSibling )
						{
							if ( connectorTop >= 0 )
							{
								connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
								if ( connector == null )
									connector = new NodeConnectorUIElement( this );

								// Lines are one pixel wide and centered in the node's indent, at
								// HorizontalPosition plus half the indent.
								connector.Rect = new Rectangle( left + tree.IndentResolved / 2, connectorTop, 1, GetVConnectorTop( nodeElement ) - connectorTop - 1 );
								this.ChildElements.Add( connector );
							}
							else if ( !isFirst )
							{
								connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
								if ( connector == null )
									connector = new NodeConnectorUIElement( this );

								// For a node below the root level the anchor is reset to the first
								// visible node, and the line then starts under that node's
								// indicator.
								if ( node.Level != 0 )
									rootNode = tree.VisibleNodesArray[0] as UltraTreeNode;

								TreeNodeUIElement rootElement = this.GetDescendant( typeof( TreeNodeUIElement ), rootNode ) as TreeNodeUIElement;
								if ( rootElement != null && rootNode != null )
									connectorTop = GetVConnectorBottom( rootElement );
								else
									connectorTop = workRect.Top;

								connector.Rect = new Rectangle( left + tree.IndentResolved / 2, connectorTop, 1, GetVConnectorTop( nodeElement ) - connectorTop - 1 );
								this.ChildElements.Add( connector );
							}

							if ( isLastSibling )
							{
								// After the last sibling, the scan jumps to the next expanded row
								// one level up, whose children form a new run starting below it;
								// if none exists the line is run to the bottom edge only when more
								// siblings lie past the visible area, and the level is finished.
								otherElement = this.GetNextExpandedNodeUIElement( level - 1, index );

								if ( otherElement == null )
								{
									if ( !this.ShouldDrawVerticalConnectorToBottom( nodeElement ) )
										break;

									connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
									if ( connector == null )
										connector = new NodeConnectorUIElement( this );

									if ( hasExpansionIndicator )
										connectorTop = GetVConnectorBottom( nodeElement );

									connector.Rect = new Rectangle( left + tree.IndentResolved / 2, connectorTop, 1, workRect.Bottom - connectorTop );
									this.ChildElements.Add( connector );
									break;
								}

								connectorTop = otherElement.Rect.Bottom;
								// Setting index to the expanded row's visible index makes the loop
								// resume just after it.
								index = otherElement.Node.VisibleIndex;
								continue;
							}

							// The next segment starts below this node's indicator, so lines do not
							// cross the indicator glyph.
							connectorTop = GetVConnectorBottom( nodeElement );
						}

						// When the next sibling at this level lies beyond the bottom edge, the
						// line must leave through the bottom instead of ending at a node.
						if ( this.ShouldDrawVerticalConnectorToBottom( nodeElement ) )
						{
							// A null result means no later row at this level was laid out, so the
							// line is drawn down to the work area's bottom and this level is done.
							TreeNodeUIElement nextElement = this.GetNextNodeUIElement( node.Level, node.VisibleIndex, false );

							if ( nextElement == null )
							{
								connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
								if ( connector == null )
									connector = new NodeConnectorUIElement( this );

								if ( connectorTop == -1 )
								{
									if ( node.Level != 0 )
										rootNode = tree.VisibleNodesArray[0] as UltraTreeNode;

									TreeNodeUIElement rootElement = this.GetDescendant( typeof( TreeNodeUIElement ), rootNode ) as TreeNodeUIElement;
									if ( rootElement != null && rootNode != null )
										connectorTop = GetVConnectorTop( rootElement );
									else
										connectorTop = workRect.Top;
								}

								connector.Rect = new Rectangle( left + tree.IndentResolved / 2, connectorTop, 1, workRect.Bottom - connectorTop );
								this.ChildElements.Add( connector );
								break;
							}

							if ( connectorTop != -1 )
							{
								connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
								if ( connector == null )
									connector = new NodeConnectorUIElement( this );

								connector.Rect = new Rectangle( left + tree.IndentResolved / 2, connectorTop, 1, GetVConnectorTop( nodeElement ) - connectorTop - 1 );
								this.ChildElements.Add( connector );
							}

							if ( connectorTop > -1 )
								connectorTop = GetVConnectorBottom( nodeElement );
						}
					}

					// A level with no rows on screen can still need a line, when an earlier node
					// at that level above the view has later siblings; the connector then covers
					// the full visible height.
					if ( !levelHasNodes )
					{
						node = this.GetClosestNode( level, topIndex, true );

						if ( node != null && !node.IsLastViewableSibling )
						{
							connector = (NodeConnectorUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeConnectorUIElement ), true );
							if ( connector == null )
								connector = new NodeConnectorUIElement( this );

							if ( tree.ShowRootLinesResolved )
								left = workRect.Left + level * tree.IndentResolved;
							else
								left = workRect.Left + ( level - 1 ) * tree.IndentResolved;

							// This connector's x comes from the level and indent, not from a node,
							// so the horizontal scroll offset has to be subtracted by hand.
							left -= tree.ScrollbarControl.HScrollPosition;

							connector.Rect = new Rectangle( left, workRect.Top, tree.IndentResolved, workRect.Height );
							this.ChildElements.Add( connector );
						}
					}
				}
			}
		}

		#endregion // PositionChildElements

		#region ExtractExistingNodeElement

		/// <summary>
		/// Returns an old element already bound to this node if one exists; otherwise repurposes
		/// any other old node element, scanning from the end. Null is returned when oldElements is
		/// null or no node element is left.
		/// </summary>
		private UIElement ExtractExistingNodeElement( UIElementsCollection oldElements, UltraTreeNode node )
		{
			if ( oldElements == null )
				return null;

			UIElement element = UIElement.ExtractExistingElement( oldElements, typeof( TreeNodeUIElement ), true, node );
			if ( element != null )
				return element;

			// The row holding the element the mouse last entered is never repurposed, so it keeps
			// its node.
			UIElement lastEntered = node.Control != null
				? ( (IUltraControlElement)node.Control ).MainUIElement.LastElementEntered
				: null;

			UIElement lastEnteredNodeElement = lastEntered != null
				? lastEntered.GetAncestor( typeof( TreeNodeUIElement ) )
				: null;

			for ( int i = oldElements.Count - 1; i >= 0; i-- )
			{
				element = oldElements[i];

				if ( element != lastEnteredNodeElement && element is TreeNodeUIElement )
				{
					// Clearing the slot marks the element as taken so a later search cannot return
					// it again.
					oldElements[i] = null;
					return element;
				}
			}

			return null;
		}

		#endregion // ExtractExistingNodeElement

		#region GetClosestNode

		/// <summary>
		/// Finds the nearest visible node at the given level before or after visibleIndex,
		/// excluding that index; returns null at the list's start or end or when no node at that
		/// level exists in that direction.
		/// </summary>
		private UltraTreeNode GetClosestNode( int level, int visibleIndex, bool previous )
		{
			if ( previous && visibleIndex == 0 )
				return null;

			UltraTree tree = this.Control as UltraTree;

			if ( !previous && visibleIndex == tree.VisibleNodesManager.VisibleNodes.Count - 1 )
				return null;

			UltraTreeNode node = null;

			if ( previous )
			{
				for ( int i = visibleIndex - 1; i >= 0; i-- )
				{
					node = tree.VisibleNodesManager.VisibleNodes[i] as UltraTreeNode;
					if ( node.Level == level )
						return node;
				}
			}
			else
			{
				for ( int i = visibleIndex + 1; i < tree.VisibleNodesManager.VisibleNodes.Count; i++ )
				{
					node = tree.VisibleNodesManager.VisibleNodes[i] as UltraTreeNode;
					if ( node.Level == level )
						return node;
				}
			}

			return null;
		}

		#endregion // GetClosestNode

		#region GetNextNodeUIElement

		/// <summary>
		/// Scans the laid-out children, which were added in ascending visible index order, keeping
		/// the last match. With previous true this is the nearest earlier element at the level;
		/// with previous false it is the farthest later one, which callers only test for null. A
		/// negative level, the parent level of a root node, gives null.
		/// </summary>
		private TreeNodeUIElement GetNextNodeUIElement( int level, int visibleIndex, bool previous )
		{
			if ( level < 0 )
				return null;

			TreeNodeUIElement result = null;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				TreeNodeUIElement element = this.ChildElements[i] as TreeNodeUIElement;
				if ( element == null )
					continue;

				if ( element.Node.Level == level && !previous && element.Node.VisibleIndex > visibleIndex )
					result = element;

				if ( element.Node.Level == level && previous && element.Node.VisibleIndex < visibleIndex )
					result = element;
			}

			return result;
		}

		#endregion // GetNextNodeUIElement

		#region GetNextExpandedNodeUIElement

		/// <summary>
		/// Returns the first laid-out element after visibleIndex at the given level whose node is
		/// expanded, or null; a negative level gives null.
		/// </summary>
		private TreeNodeUIElement GetNextExpandedNodeUIElement( int level, int visibleIndex )
		{
			if ( level < 0 )
				return null;

			TreeNodeUIElement element = null;

			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				element = this.ChildElements[i] as TreeNodeUIElement;

				if ( element != null &&
					element.Node.Level == level &&
					element.Node.VisibleIndex > visibleIndex &&
					element.Node.Expanded )
				{
					return element;
				}
			}

			return null;
		}

		#endregion // GetNextExpandedNodeUIElement

		#region GetVConnectorTop

		/// <summary>
		/// Gives the y where a line coming down to a node stops: the row's middle, raised by half
		/// the indicator height when the node shows one. E.g. top 100, height 20, indicator 9 tall:
		/// 100 + 10 - 4 = 106. A null element gives 0.
		/// </summary>
		private static int GetVConnectorTop( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return 0;

			int offset = 0;

			if ( nodeUI.Node.HasExpansionIndicator )
			{
				UltraTree tree = nodeUI.Control as UltraTree;
				// When the element has no tree, 4 is used as half the indicator height.
				offset = tree == null ? 4 : tree.ExpansionIndicatorSizeResolved.Height / 2;
			}

			return nodeUI.Rect.Top + nodeUI.Rect.Height / 2 - offset;
		}

		#endregion // GetVConnectorTop

		#region GetVConnectorBottom

		/// <summary>
		/// Gives the y where a line leaving a node starts: the row's middle, lowered by half the
		/// indicator height rounded down. E.g. top 100, height 20, indicator 9 tall: 100 + 10 + 4 =
		/// 114, so the line skips the 106 to 114 span covered by the glyph.
		/// </summary>
		private static int GetVConnectorBottom( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return 0;

			Rectangle rect = nodeUI.Rect;
			UltraTreeNode node = nodeUI.Node;
			UltraTree tree = node == null ? null : node.Control;

			int indicatorHeight = tree == null ? 9 : tree.ExpansionIndicatorSizeResolved.Height;

			int offset = node != null && node.HasExpansionIndicator
				? (int)Math.Floor( indicatorHeight / 2d )
				: 0;

			return rect.Top + rect.Height / 2 + offset;
		}

		#endregion // GetVConnectorBottom

		#region ShouldDrawVerticalConnectorToBottom

		/// <summary>
		/// Adds up the heights, headers included, of the visible nodes after this one, starting at
		/// its row bottom. It returns true once the running bottom reaches the work area's bottom
		/// while the node still has later viewable siblings. It returns false when a node at the
		/// same level is reached that starts above the bottom edge, or when the list ends.
		/// </summary>
		private bool ShouldDrawVerticalConnectorToBottom( TreeNodeUIElement nodeUI )
		{
			if ( nodeUI == null )
				return false;

			UltraTree tree = nodeUI.Control as UltraTree;
			int bottom = nodeUI.Rect.Bottom;
			Rectangle workRect = this.RectInsideBorders;

			for ( int i = nodeUI.Node.VisibleIndex + 1; i < tree.VisibleNodesArray.Count; i++ )
			{
				UltraTreeNode node = tree.VisibleNodesArray[i] as UltraTreeNode;
				bottom += node.ItemHeightResolvedWithSpacing;

				if ( node.DisplaysHeaderArea )
					bottom += node.DisplayColumnSetResolved.LayoutManager.HeaderAreaSize.Height;

				// The bottom check comes before the sibling check, so a sibling that itself
				// crosses the bottom edge still counts as off screen.
				if ( bottom >= workRect.Bottom && !nodeUI.Node.IsLastViewableSibling )
					return true;

				if ( node.Level == nodeUI.Node.Level && node.VerticalPosition < workRect.Bottom )
					return false;
			}

			return false;
		}

		#endregion // ShouldDrawVerticalConnectorToBottom

		#region DrawForeground

		/// <summary>
		/// Draws nothing in the foreground.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawForeground

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the client area.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraTree tree = this.Control as UltraTree;

			if ( tree != null )
				tree.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region BorderStyle

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			// The client area draws no border of its own, and the empty side set below matches
			// that.
			get { return UIElementBorderStyle.None; }
		}

		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns the sides of the element that draw a border.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get { return default( Border3DSide ); }
		}

		#endregion // BorderSides

		#region ClipChildren

		/// <summary>
		/// Indicates whether child elements are clipped to this element.
		/// </summary>
		protected override bool ClipChildren
		{
			// Keeps node rows and connectors from painting outside the client area, e.g. the
			// partly visible last row.
			get { return true; }
		}

		#endregion // ClipChildren

		#region UIRole

		/// <summary>
		/// Returns the application styling role of the element.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				UltraTree tree = this.Control as UltraTree;
				UltraTreeRole role = tree == null ? null : tree.ComponentRole as UltraTreeRole;

				if ( role == null )
					return null;

				// Without an UltraTree that has a tree role the element has no styling role.
				return role.GetRole( UltraTreeRoleInfo.ToInteger( UltraTreeApplicationStylingRole.TreeControlArea ) );
			}
		}

		#endregion // UIRole

		#region CacheNodeElements

		/// <summary>
		/// Predicts the new visible range as the old range moved to startIndex. E.g. last pass
		/// 10..30, now starting at 13: range 20, endIndex 33, and the first 3 old children are
		/// skipped as scrolled out. Node elements whose nodes fall in 13..33 go into the table and
		/// are removed from oldElements.
		/// </summary>
		private void CacheNodeElements( Hashtable table, UIElementsCollection oldElements, int startIndex )
		{
			if ( table == null )
				return;

			if ( this.lastStartIndex < 0 || this.lastEndIndex < 0 )
				return;

			int range = this.lastEndIndex - this.lastStartIndex;
			int endIndex = startIndex + range;
			int firstElement = startIndex <= this.lastStartIndex ? 0 : startIndex - this.lastStartIndex;

			// Walks backwards because Remove shifts the items after the removed one.
			for ( int i = oldElements.Count - 1; i >= firstElement; i-- )
			{
				TreeNodeUIElement element = oldElements[i] as TreeNodeUIElement;
				if ( element == null )
					continue;

				UltraTreeNode node = element.Node;
				int visibleIndex = node.VisibleIndex;

				if ( visibleIndex >= startIndex && visibleIndex <= endIndex )
				{
					table[node] = element;
					oldElements.Remove( element );
				}
			}
		}

		#endregion // CacheNodeElements

		#region GetNodeElement

		/// <summary>
		/// An element found in the cache already shows this node and is reused unchanged. A spare
		/// or new element is bound to the node with InitializeNode, and a reused one first has its
		/// children marked for rebuilding.
		/// </summary>
		private TreeNodeUIElement GetNodeElement( Hashtable table, UIElementsCollection oldElements, UltraTreeNode node )
		{
			TreeNodeUIElement element = null;

			if ( table != null )
				element = table[node] as TreeNodeUIElement;

			if ( element == null )
			{
				element = this.ExtractExistingNodeElement( oldElements, node ) as TreeNodeUIElement;

				if ( element == null )
					element = new TreeNodeUIElement( this );
				else
					element.DirtyChildElements( false );

				element.InitializeNode( node );
			}

			return element;
		}

		/// <summary>
		/// Finds the element showing a node. It uses the map from the last layout and falls back to
		/// a search of the descendants; null means the node is not on screen or is null.
		/// </summary>
		internal TreeNodeUIElement GetNodeElement( UltraTreeNode node )
		{
			if ( node == null )
				return null;

			if ( this.nodeElements != null )
			{
				TreeNodeUIElement element;
				if ( this.nodeElements.TryGetValue( node, out element ) )
					return element;
			}

			return this.GetDescendant( typeof( TreeNodeUIElement ), node ) as TreeNodeUIElement;
		}

		#endregion // GetNodeElement

        #region UIAutomation Members

        /// <summary>
        /// Indicates whether a UIElement participates in UIAutomation.
        /// </summary>
        /// <remarks>
        /// <p><b>Note:</b> UIElements that use a provider stub should return true; otherwise the helper method <see cref="UIElement.GetUIAutomationProvider"/> will return null.</p>
        /// </remarks>
        public override bool IsUiaElement
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Gets the UIAutomation provider fragment for this element.
        /// </summary>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // The stub below supplies the automation provider; the element itself returns only the
            // stub's provider.
            return (new NodeClientAreaUIElementUiaProviderStub(this)).Provider;
        }

        #region NodeClientAreaUIElementUiaProviderStub Class

        internal class NodeClientAreaUIElementUiaProviderStub : Infragistics.Win.UIElement.UIElementUIAProviderStub
		{
			internal NodeClientAreaUIElementUiaProviderStub(NodeClientAreaUIElement nodeClientAreaUIElement)
				: base(nodeClientAreaUIElement)
			{
			}

            public NodeClientAreaUIElement NodeClientAreaUIElement
			{
				get
				{
                    return this.Context as NodeClientAreaUIElement;
				}
			}

            protected override string GetAutomationId()
            {
                // Every node client area reports this same fixed automation id.
                return "Node Client Area";
            }

            public override ControlType GetControlType()
            {
                return ControlType.Custom;
            }

			public override IRawElementProviderFragment GetFirstChild()
			{
				UltraTree tree = (UltraTree)this.NodeClientAreaUIElement.Control;

                // The first and last child are both the provider of the tree's root Nodes
                // collection, so automation sees that collection as the area's only child.
                return tree.Nodes.GetUiaProviderStub().Provider;
			}

			public override IRawElementProviderFragment GetLastChild()
			{
				UltraTree tree = (UltraTree)this.NodeClientAreaUIElement.Control;

                return tree.Nodes.GetUiaProviderStub().Provider;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }

			public override bool IsDelegatingProvider
			{
				get { return true; }
			}

			public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
			{
				// No sibling navigation is offered between children, which matches the single
				// child reported above.
				return null;
			}
        }
        #endregion //NodeClientAreaUIElementUiaProviderStub Class

        #endregion // UIAutomation Members
    }
}
