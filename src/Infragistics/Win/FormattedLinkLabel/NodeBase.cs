namespace Infragistics.Win.FormattedLinkLabel
{
	using System;
	using System.Text;
	using System.Drawing;
    using System.Windows.Forms;
	using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
	/// This is the base class for all NodeXXXX objects used by the FormattedText. 
	/// </summary>
    internal abstract class NodeBase        
    {                             
		#region Constants

		internal const char ZERO_WIDTH_SPACE_CHAR = '\u200B';
		internal const string ATTRIBUTE_TITLE = "title";
		internal const string ATTRIBUTE_STYLE = "style";

		#endregion //Constants

		#region TextMeasureCacheCategory enum

		/// <summary>
		/// Values are bit flags so categories can be combined; WidthsWordsAndSpaces is 1|2|4 = 7,
		/// and All sets every bit of the low 16.
		/// </summary>
		internal enum TextMeasureCacheCategory : int
		{
			Widths = 1,
			Words = 2,
			Spaces = 4,
			WidthsWordsAndSpaces = 7,
			LineItems = 8,
			All = 65535,
		}

		#endregion //TextMeasureCacheCategory enum

		#region LineItemCache class

		/// <summary>
		/// Internal type used by NodeBase to cache LineItems during layout positioning.
		/// </summary>
        internal class LineItemCache : List<LineItem>
		{
			/// <summary>
			/// Clears the cache to an uninitialized state.
			/// </summary>
			internal void Reset()
			{
				// int.MinValue acts as an "unset" marker that will not equal a real layout left,
				// width or top, so a reset cache never matches in PositionSelfFromCache.
				this.layoutAreaLeft = int.MinValue;
				this.layoutAreaWidth = int.MinValue;
				this.top = int.MinValue;
				this.Clear();
			}

            /// <summary>
            /// Sets the layout position that this cache represents.
            /// </summary>
            /// <param name="layoutAreaLeft">The left position of the layout area.</param>
            /// <param name="layoutAreaWidth">The width of the layout area.</param>
            /// <param name="top">The top position of the layout area.</param>
            /// <param name="wrapText">The wrap text mode for the layout area for which we are setting.</param>
            /// <param name="lineAlignment">The line alignment mode for the related area for which we are setting.</param>
            public void SetPosition(int layoutAreaLeft, int layoutAreaWidth, int top, bool wrapText, LineAlignment lineAlignment)
			{
				this.layoutAreaLeft = layoutAreaLeft;
				this.layoutAreaWidth = layoutAreaWidth;
				this.top = top;
				this.wrapText = wrapText;
				this.lineAlignment = lineAlignment;
			}

			/// <summary>
			/// Returns or sets the left position of the layout area that this cache represents.
			/// </summary>
            public int LayoutAreaLeft
			{
				get { return this.layoutAreaLeft; }
				set { this.layoutAreaLeft = value; }
			}

			/// <summary>
			/// Returns or sets the width of the layout area that this cache represents.
			/// </summary>
			public int LayoutAreaWidth
			{
				get { return this.layoutAreaWidth; }
				set { this.layoutAreaWidth = value; }
			}

			/// <summary>
			/// Returns or sets the line alignment mode for the layout area that this cache represents.
			/// </summary>
            public LineAlignment LineAlignment
			{
				get { return this.lineAlignment; }
				set { this.lineAlignment = value; }
			}

			/// <summary>
			/// Returns or sets the top of the layout area that this cache represents.
			/// </summary>
            public int Top
			{
				get { return this.top; }
				set { this.top = value; }
			}

			/// <summary>
			/// Returns or sets the wrap text mode for the layout area that this cache represents.
			/// </summary>
			public bool WrapText
			{
				get { return this.wrapText; }
				set { this.wrapText = value; }
			}

			bool wrapText;
			LineAlignment lineAlignment;

			/// <summary>
			/// Initial values match Reset so a new cache also never matches a layout position until
			/// SetPosition is called.
			/// </summary>
			int layoutAreaLeft = int.MinValue;
			int layoutAreaWidth = int.MinValue;
			int top = int.MinValue;
		}
		#endregion // LineItemCache class

		#region Private Vars

		private NodeBase parent;                // Parent NodeElement
		private NodeBase firstChildNode;        // First child NodeElement
		private NodeBase nextSiblingNode;       // Next sibling NodeElement
		private string title;
		private StyleInfo style;

		LineItemCache cachedLineItems;

        private NodeBase prevSiblingNode;

		private bool isPositioningFromCache;

		#endregion //Private Vars

        #region NodeEnumerable Class

        internal class NodeEnumerable : IEnumerable<NodeBase>
        {
            private NodeBase node;
            private bool traverseSiblings;

            internal NodeEnumerable(NodeBase node, bool traverseSiblings)
            {
                this.node = node;
                this.traverseSiblings = traverseSiblings;
            }

            #region DescendantNodesEnumerator Class

            private class DescendantNodesEnumerator : IEnumerator<NodeBase>
            {
                private NodeBase subTree;
                private NodeBase n;
                private DescendantNodesEnumerator child;

                internal DescendantNodesEnumerator(NodeBase subTree)
                {
                    this.subTree = subTree;
                    this.Reset();
                }

                public void Reset()
                {
                    this.n = null;
                    this.child = null;
                }

                /// <summary>
                /// Yields the subtree root first, then each child subtree in sibling order through
                /// a nested enumerator, giving a pre-order walk.
                /// </summary>
                public bool MoveNext()
                {
                    if (n == null)
                        n = subTree;
                    else if (child == null)
                    {
                        // Children are read from subTree, so the walk is limited to this node and
                        // its descendants and never moves on to subTree's siblings here.
                        NodeBase childNode = subTree.FirstChildNode;

                        if (childNode != null)
                            this.child = new DescendantNodesEnumerator(childNode);
                        else
                            return false;
                    }

                    while (child != null)
                    {
                        if (child.MoveNext())
                        {
                            n = child.Current;
                            break;
                        }

                        // When a child subtree is exhausted the walk moves to that child's next
                        // sibling; siblings of the top subTree itself are never visited.
                        NodeBase nextNode = child.subTree.NextSiblingNode;
                        if (nextNode != null)
                        {
                            child = new DescendantNodesEnumerator(nextNode);
                        }
                        else
                            return false;
                    }
                    return n != null;
                }

                public NodeBase Current
                {
                    get { return this.n; }
                }

                object IEnumerator.Current
                {
                    get { return this.n; }
                }

                void  IDisposable.Dispose()
                {
                    if (this.child != null)
                        ((IDisposable)this.child).Dispose();
                }
            }

            #endregion //DescendantNodesEnumerator Class

            #region ChildNodesEnumerator Class

            private class ChildNodesEnumerator : IEnumerator<NodeBase>
            {
                private NodeBase first;
                private NodeBase n;

                internal ChildNodesEnumerator(NodeBase first)
                {
                    this.first = first;
                    this.n = null;
                }

                public void Reset()
                {
                    this.n = null;
                }

                public bool MoveNext()
                {
                    // The first call yields the starting node; later calls follow nextSiblingNode
                    // until it runs out.
                    this.n = (this.n == null)
                                        ? this.first
                                        : this.n.NextSiblingNode;

                    return this.n != null;
                }

                public NodeBase Current
                {
                    get { return this.n; }
                }

                void IDisposable.Dispose()
                {
                    
                }

                object IEnumerator.Current
                {
                    get { return this.n; }
                }

            } 
            #endregion //ChildNodesEnumerator Class

            #region IEnumerable<NodeBase> Members

            public IEnumerator<NodeBase> GetEnumerator()
            {
                // With traverseSiblings the given node is treated as the first of a sibling chain;
                // otherwise it is the root of a pre-order descendant walk that includes it.
                if (this.traverseSiblings)
                    return new NodeBase.NodeEnumerable.ChildNodesEnumerator(this.node);
                else
                    return new NodeBase.NodeEnumerable.DescendantNodesEnumerator(this.node);
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            #endregion
        } 
        #endregion //NodeEnumerable Class

        #region Base Class Overrides

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public NodeBase()
        { }
        #endregion //Constructor
  
		#endregion //Base Class Overrides

        #region Internal Methods

        /// <summary>
        /// Initializes the parent node.
        /// </summary>
        /// <param name="parent">The node that should be initialized as parent</param>
        internal void InitParent(NodeBase parent)
        {
            this.parent = parent;
			// Cached measurements may depend on inherited style, so moving a node under a new
			// parent, or to none, discards them.
			this.ResetMeasurementCache(TextMeasureCacheCategory.All);		// cached measurements may not be valid under a different parent.
        }

		#region IsAncestorOf

		/// <summary>
		/// Returns true if this node is an ancestor of the specified node
		/// </summary>
		public bool IsAncestorOf(NodeBase node)
		{
			NodeBase n = node;

			// Walks up from the given node; returns true also when node is this node itself, and
			// false for a null node.
			while (n != null && n != this)
                n = n.Parent;

			return n != null;
		}
		#endregion //IsAncestorOf

        #region IsDescendantOf
        /// <summary>
        /// Returns true if the specified node is an ancestor of this one
        /// </summary>
        public bool IsDescendantOf(NodeBase node)
        {
            // Throws when node is null, because the call is made on it.
            return node.IsAncestorOf(this);
        }
        #endregion //IsDescendantOf
		
		#region GetAncestor

		/// <summary>
		/// Return the first ancestor that is of the specified type or null if none could be found.
		/// </summary>
		/// <param name="nodeType">The type of Node that you are interested in obtaining</param>
		/// <returns></returns>
		public NodeBase GetAncestor(Type nodeType)
		{
			// This node itself counts as a match, so a node of the requested type returns itself
			// rather than an ancestor.
			if ( UIElement.IsContextOfType(this, nodeType) )
				return this;

			// No ancestor node of the requested type was found
			if ( this.Parent == null )
				return null;

			return this.Parent.GetAncestor( nodeType );
		}
		#endregion //GetAncestor

		#region GetSibling

		/// <summary>
		/// Returns the sibling element in the requested direction 
		/// </summary>
		/// <param name="next"><b>true</b> to return the next sibling, <b>false</b> to return the prior sibling</param>
		/// <returns>The node that is the requested sibling node relative to this one.</returns>
		public NodeBase GetSibling(bool next)
		{
			return next ? this.NextSiblingNode : this.PrevSiblingNode;
		}
		#endregion //GetSibling

		#region GetMaximum
		/// <summary>
		/// Returns the maximum node that is a descendant of this one.
		/// If this node has no child nodes, this one is returned.
		/// </summary>
		public NodeBase GetMaximum()
		{
			return (!this.HasChildNodes)
				? this
				: this.LastChildNode.GetMaximum();
		}
		#endregion //GetMaximum

		#region GetMinimum
		/// <summary>
		/// Returns the minimum node that is a descendant of this one.
		/// If this node has no child nodes, this one is returned.
		/// </summary>
		public NodeBase GetMinimum()
		{
			return (!this.HasChildNodes)
				? this
				: this.FirstChildNode.GetMinimum();
		}
		#endregion //GetMinimum

        #region GetDepth
        private static int GetDepth(NodeBase n)
        {
            int depth = 0;
            // Depth counts the node itself, so a root has depth 1.
            while (n != null) { depth++; n = n.Parent; }
            return depth;
        }
        #endregion //GetDepth

        #region GetCommonAncestor
        /// <summary>
		/// Returns the common ancestor of the two nodes passed in or null if none could be found.
		/// </summary>
		/// <param name="xx">Node from which to find the common ancestor</param>
		/// <param name="yy">Node from which to find the common ancestor</param>
		public static NodeBase GetCommonAncestor(NodeBase xx, NodeBase yy)
		{ 
			// if either one is null, then we obviously can't continue.
			if ( xx == null || yy == null )
				return null;
				
			int depthxx = NodeBase.GetDepth( xx );
			int depthyy = NodeBase.GetDepth( yy );
                		
            // After the swap xx is always the shallower node, so only yy needs to climb to equal
            // depth.
            if (depthyy < depthxx)
            {
                NodeBase tmp = xx; xx = yy; yy = tmp;
                int d = depthxx; depthxx = depthyy; depthyy = d;            // variables shuffled to avoid copying depth function.
            }
            
			// Brings yy up to xx's depth; for example depths 2 and 5 lift yy three levels.
			while (yy != null && depthxx < depthyy)
            {
            	yy = yy.Parent;
            	--depthyy;
            }

			// At equal depth both climb in step until they meet or run past the root; nodes in
			// different trees end with null.
			while (xx != yy && xx != null && yy != null)
			{
				xx = xx.Parent;
                yy = yy.Parent;
			}

            if (xx != yy)
				return null;
			else
				return xx;
		}

		internal static NodeBase GetCommonAncestor(IEnumerable<NodeBase> nodes)
		{
			NodeBase commonAncestor = null;

			foreach ( NodeBase node in nodes )
				commonAncestor = commonAncestor == null ? node : NodeBase.GetCommonAncestor( commonAncestor, node );

			return commonAncestor;
		}
		#endregion //GetCommonAncestor

		#region GetAncestorBlockNode

		internal NodeBlock GetAncestorBlockNode( NodeBase ceilingExclusive )
		{
			// The walk includes this node and stops before ceilingExclusive, so a block at the
			// ceiling is never returned.
			for ( NodeBase ancestor = this; ancestor != null && ancestor != ceilingExclusive; ancestor = ancestor.parent )
			{
				if ( ancestor is NodeBlock )
					return ancestor as NodeBlock;
			}

			return null;
		}

		#endregion //GetAncestorBlockNode

		#region Methods for inserting nodes

		public void AddChildNode(NodeBase node)
		{ this.InsertChildNode(this.LastChildNode, node); }

		internal void InsertChildNode(NodeBase insertAfter, NodeBase insertNode)
		{
			// A null insertAfter means insertion at the front of the child list.
			if (insertAfter != null)
				insertAfter.InsertSiblingNode( insertNode );
			else
			{
				// The old first child is linked after the new node before the head is replaced so
				// the list is not lost.
				insertNode.SetNextSiblingNode( this.firstChildNode );
                this.SetFirstChildNode( insertNode );
			}

			insertNode.InitParent( this );
		}

		internal void InsertSiblingNode(NodeBase sibling)
		{
			// The new sibling takes over this node's next link before this node points to it, so
			// the chain stays intact.
			sibling.SetNextSiblingNode( this.nextSiblingNode );
			this.SetNextSiblingNode( sibling );
			sibling.InitParent( this.parent );
		}

		internal static void MoveChildren(NodeBase dest, NodeBase src)
		{
			if ( src.HasChildNodes )
			{
				// The source's list is detached first so src no longer owns those children once
				// they are spliced into dest.
				NodeBase firstSrcChild = src.firstChildNode;

                src.SetFirstChildNode(null);

				NodeBase destLastChild = dest.LastChildNode;
								
				// Appending after an existing child sets parents through InsertSiblingNode; in the
				// empty case parents have to be reset explicitly below.
				if ( destLastChild != null )
					destLastChild.InsertSiblingNodes( firstSrcChild );
				else
				{
                    dest.SetFirstChildNode(firstSrcChild);
					dest.ResetParentsOnChildNodes();
                }
			}
		}

		internal NodeBase InsertSiblingNodes( NodeBase siblingNodeList )
		{
			NodeBase nodeListFirstChild = siblingNodeList;
			NodeBase nodeListNextSibling;
			NodeBase insertAfter = this;

			while ( nodeListFirstChild != null )
			{
				// Get the ref to the next sibling before reassignment to a new parent!
				nodeListNextSibling = nodeListFirstChild.NextSiblingNode;
				insertAfter.InsertSiblingNode( nodeListFirstChild );
				insertAfter = nodeListFirstChild;
				nodeListFirstChild = nodeListNextSibling;
			}
			// Returns the last inserted node, or this node when the list was empty.
			return insertAfter;
		}

		#endregion //Methods for inserting nodes

		#region GetText

		/// <summary>
		/// Returns the string representation of this node instance.
		/// </summary>
		public string GetText( bool raw )
		{
			StringBuilder sb = new StringBuilder();
			this.GetTextHelper( sb, raw );
			return sb.ToString();
		}

		#endregion //GetText

		#region FormattingPostfix
		/// <summary>
		/// Returns a string that has to appear immediately after the closing element that represents this <see cref="NodeBase"/>.
		/// </summary>
		protected virtual string FormattingPostfix
		{
			get { return null; }
		}
		#endregion // FormattingPostfix

		#region FormattingPrefix
		/// <summary>
		/// Returns a string that has to appear immediately preceding the opening element that represents this <see cref="NodeBase"/>.
		/// </summary>
		protected virtual string FormattingPrefix
		{
			get { return null; }
		} 
		#endregion // FormattingPrefix

		#region GetTextHelper
		private void GetTextHelper( StringBuilder sb, bool raw )
		{
			string elementName = null;

			// In raw mode no tags are written, only the text of this node and its descendants.
			if ( !raw )
			{
				elementName = this.XmlElementName;
                if (elementName != null && elementName.Length > 0)
				{
					sb.Append( '<' ).Append( elementName );
					this.GetAttributes( sb );
					sb.Append( '>' );
				}
			}

			// The buffer length is recorded before the inner text is written so that an empty
			// element can be told apart from one with content.
			int textStartIndex = sb.Length;
			this.GetInnerTextHelper( sb, raw );

			if( !raw && elementName != null && elementName.Length > 0)
			{
				// Nothing was written after the start tag, so its closing '>' is the last
				// character; inserting '/' before it turns "<b>" into the self-closing "<b/>" and
				// no end tag is appended.
				if ( textStartIndex == sb.Length )
					sb.Insert( sb.Length - 1, '/' );
				else
					sb.Append( '<' ).Append( '/' ).Append( elementName ).Append( '>' );
			}
		}
		#endregion //GetTextHelper

		#region GetAttributes
		
		/// <summary>
		/// Returns the attributes that should appear on the element as its XML text is produced.
		/// </summary>
		/// <param name="appendStringBuilder">The <see cref="StringBuilder"/> that the attributes should be returned or appended to.</param>
		public virtual void GetAttributes(StringBuilder appendStringBuilder)
		{
			if (this.Title != null)
				Parser.AppendAttribute( appendStringBuilder, NodeBase.ATTRIBUTE_TITLE, Parser.EscapeText( this.Title, true ));

			// The field is read instead of Style so exporting does not allocate an empty style.
			if (null != this.style)
				this.style.GetAttributes(appendStringBuilder);
		}

		/// <summary>
		/// Appends the inner text properties of a node to the specified StringBuilder.
		/// </summary>
		/// <param name="appendStringBuilder">The <see cref="StringBuilder"/> into which the text is exported.</param>
		/// <param name="raw">returns or sets the raw output style flag.</param>
		private void GetInnerTextHelper(StringBuilder appendStringBuilder, bool raw)
		{
			// We should call this first since the child NodeXXXX will need it after returning
			this.GetNodeText(appendStringBuilder, raw);

			for (NodeBase nodeEnumerator = this.firstChildNode; nodeEnumerator != null; nodeEnumerator = nodeEnumerator.nextSiblingNode)
			{
				nodeEnumerator.GetTextHelper(appendStringBuilder, raw);
			}
		}

        /// <summary>
        /// Appends the inner text properties of a node to the specified StringBuilder.
        /// </summary>
        /// <param name="appendStringBuilder">The <see cref="StringBuilder"/> into which the text is exported.</param>
        /// <param name="raw">returns or sets the raw output style flag.</param>
        protected virtual void GetNodeText(StringBuilder appendStringBuilder, bool raw)
        {
        } 
		#endregion //GetAttributes

		#region ResolveAppearance (data, context and ui element)

		/// <summary>
		/// Resolves the appearance of a node and its preceding ancestors to update the appearance data and required
		/// appearance info flags.
		/// </summary>
		/// <param name="appData">The appearance data that is updated by the node as it resolves its appearance.</param>
		/// <param name="flags">The flags indicating what information is still required for the appearance data to be resolved.</param>
		/// <param name="sectionElem">The <see cref="SectionUIElement"/> to which the <see cref="FormattedTextUIElement"/> belongs.</param>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, SectionUIElement sectionElem)
		{
			this.ResolveAppearance( ref appData, ref flags, sectionElem, null );
		}

		/// <summary>
		/// Resolves the appearance of a node and its preceding ancestors to update the appearance data and required
		/// appearance info flags.
		/// </summary>
		/// <param name="appData">The appearance data that is updated by the node as it resolves its appearance.</param>
		/// <param name="flags">The flags indicating what information is still required for the appearance data to be resolved.</param>
		/// <param name="sectionElem">The <see cref="SectionUIElement"/> to which the <see cref="FormattedTextUIElement"/> belongs.</param>
		/// <param name="ceilingExclusive">The <see cref="NodeBase"/> that represents the limit at which appearance data should be resolved.</param>
		public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, SectionUIElement sectionElem, NodeBase ceilingExclusive)
		{
			FormattedTextUIElement formattedTextElem = sectionElem.FormattedTextElem;

			// Without a formatted-text element nothing is resolved and flags are left unchanged.
			if ( formattedTextElem != null )
			{
				ResolveAppearanceContext context = new ResolveAppearanceContext( formattedTextElem );
				context.flags = flags;

				this.ResolveAppearance( ref appData, ref context, ceilingExclusive );
				// The context is a struct passed by ref, so the updated flags are copied back out
				// to the caller.
				flags = context.flags;
			}
		}

		/// <summary>
		/// Resolves the appearance of a node and its preceding ancestors to update the appearance data and required
		/// appearance info flags.
		/// </summary>
		/// <param name="appData">The appearance data that is updated by the node as it resolves its appearance.</param>
		/// <param name="info">The context class containing all of the information that is being passed up the hierarchy for resolving.</param>
		public void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
		{
			this.ResolveAppearance( ref appData, ref info, null );
		}

		/// <summary>
		/// Resolves the appearance of a node and its preceding ancestors to update the appearance data and required
		/// appearance info flags.
		/// </summary>
		/// <param name="appData">The appearance data that is updated by the node as it resolves its appearance.</param>
		/// <param name="info">The context class containing all of the information that is being passed up the hierarchy for resolving.</param>
		/// <param name="ceilingExclusive">The <see cref="NodeBase"/> that represents the limit at which appearance data should be resolved.</param>
		public void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info, NodeBase ceilingExclusive)
		{
			// Resolution climbs from this node to the root, each node applying its own style, and
			// stops before ceilingExclusive; a null ceiling goes all the way up.
			if ( this != ceilingExclusive )
			{
				this.ResolveSelfAppearance( ref appData, ref info );

				if ( this.parent != null )
					this.parent.ResolveAppearance( ref appData, ref info, ceilingExclusive );
			}
		}

		/// <summary>
		/// Called by derived classes to resolve the appearance of this element.
		/// </summary>
		/// <param name="appData">The appearance data that is updated by the node as it resolves its appearance.</param>
		/// <param name="info">The context class containing all of the information that is being passed up the hierarchy for resolving.</param>
		protected virtual void ResolveSelfAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
		{
			if ( style != null )
				style.ResolveAppearance( ref appData, ref info );
		}
		#endregion //ResolveAppearance (data, context, and ui element)

		#region CalcSize

		/// <summary>
		/// Calculates the size required to position this node on a formatted text UI element.
		/// </summary>
		/// <param name="owner">The control which is displaying the formatted text UI element.</param>
		/// <param name="graphics">The <see cref="Graphics"/> used for measuring text.</param>
		/// <param name="maxWidth">The maximum width before text is wrapped. Can be int.MaxValue if wrapping is disabled.</param>
		/// <returns>The calculated size</returns>
		public Size CalcSize(IFormattedLinkLabelOwner owner, Graphics graphics, int maxWidth)
		{
			PositionElementsCache cache = new PositionElementsCache( owner, graphics );
			PositionElementsInfo info = new PositionElementsInfo(cache, null);

			try
			{
				info.CalcSizeOnly = true;

				// A zero or negative maxWidth leaves the layout width at its default.
				if ( maxWidth > 0 )
					info.layoutRect.Width = maxWidth;

                info.InitializeFirstLine();
				this.Position( ref info );
  
                // Pixels were being clipped off when measuring with GDI+. Adding the extra pixel
                // only applies to the root node, and even then only if we are not using gdi measuring,
                // so it shouldn't have an adverse effect on other scenarios.
                if (this is NodeRoot)
                {
                    bool useGdi = info.Cache.GetMeasureTextUseGdi();
                    if (!useGdi)
                        info.calcSizeRect.Width++;
                }

				return info.calcSizeRect.Size;
			}
			finally
			{
				cache.Dispose();
				info.Dispose();
			}
		}
		#endregion //CalcSize

		#region PositionElements

		/// <summary>
		/// Positions a node's UIElements.
		/// </summary>
		/// <param name="owner">The control which is displaying the formatted text UI element.</param>
		/// <param name="containerElem">The proportGrid cell ui element containing the value ui element.</param>
		/// <param name="containerRect">The bounding rectangle of the containerElem relative to the control.</param>
		/// <param name="calcIdealLayoutSize">Specifies if the container should be treated as having enough vertical space to fit all of the content.</param>
		/// <param name="layoutSize">If calcIdealLayoutSize is true, this will specify the ideal size required to position all of the content.</param>
		/// <returns>false if the ValueText doesnt fit in the element bounds, true otherwise.</returns>
		public bool PositionElements(IFormattedLinkLabelOwner owner, UIElement containerElem, Rectangle containerRect, bool calcIdealLayoutSize, out Size layoutSize)
		{
			PositionElementsCache cache = new PositionElementsCache( owner, containerElem );
			PositionElementsInfo info = new PositionElementsInfo(cache, containerElem);

			try
			{
				info.percentageSize = containerRect.Size;
				info.layoutRect = containerRect;
                // A zero layout height lets content be positioned without being limited by the
                // container's height, so calcSizeRect reports the ideal size.
                if (calcIdealLayoutSize)
                    info.layoutRect.Height = 0;

                info.calcSizeRect = new Rectangle(containerRect.X, containerRect.Y, 0, 0);

                info.InitializeFirstLine();
				this.Position( ref info );

				// Free space left below the content; it is shared out only when it is positive.
				int excessVerticalSpace = containerRect.Bottom - info.calcSizeRect.Bottom;

				if ( excessVerticalSpace > 0)
                {
                    bool areElementsDistributed = false;
                    FormattedTextUIElement formattedTextElem = containerElem as FormattedTextUIElement;
                    if (formattedTextElem != null)
                    {
                        VerticalDistribution? verticalDist = formattedTextElem.VerticalDistribution;
                        // Distribution only happens when the line counter has passed 2, so the
                        // divisor below is at least 1.
                        if (verticalDist.HasValue && info.currLineInfo.LineNumber > 2 )
                        {
                            verticalDist = formattedTextElem.VerticalDistribution;
                            VerticalDistribution verticalDistribution = verticalDist.Value;
                            if (verticalDistribution == VerticalDistribution.Justify || verticalDistribution == VerticalDistribution.Distributed)
                            {
                                areElementsDistributed = true;

                                //justify the elements managing the excess space including offesttting them
                                //  note this spacing only applies to block level elements not inline ones like images
                                int totalLinesToSpaceOut = info.currLineInfo.LineNumber - 1;
                                // Each line gap gets an equal whole-pixel share; for example 30
                                // spare pixels over 4 lines gives 3 gaps of 10 pixels, and the
                                // remainder is dropped.
                                int spaceOutEachLine = excessVerticalSpace / (totalLinesToSpaceOut - 1);
                                int cumulativeVerticalSpace = 0;

                                for (int i = 0; i < containerElem.ChildElements.Count; i++)
                                {
                                    UIElement element = containerElem.ChildElements[i];
                                    BlockUIElement blockElem = element as BlockUIElement;
                                    if (blockElem != null)
                                    {
                                        int numLinesToSpreadOutElement;
                                        if (i < containerElem.ChildElements.Count - 1)
                                        {
                                            BlockUIElement nextBlockElem = containerElem.ChildElements[i + 1] as BlockUIElement;
                                            if (nextBlockElem != null)
                                            {
                                                numLinesToSpreadOutElement = nextBlockElem.LineNumber - blockElem.LineNumber;
                                            }
                                            else
                                            {
                                                numLinesToSpreadOutElement = 1;
                                            }
                                        }
                                        else
                                        {
                                            // The last block spreads over the lines left until the
                                            // end of the layout.
                                            numLinesToSpreadOutElement = totalLinesToSpaceOut - blockElem.LineNumber;
                                        }


                                        // Each block is first moved down by the space handed to
                                        // the blocks above it, then grown by its own share.
                                        blockElem.Offset(0, cumulativeVerticalSpace, true);
                                        int offsetY = numLinesToSpreadOutElement * spaceOutEachLine;
                                        blockElem.Rect = new Rectangle(blockElem.Rect.X, blockElem.Rect.Y, blockElem.Rect.Width, blockElem.Rect.Height + offsetY);
                                        cumulativeVerticalSpace += offsetY;

                                        foreach (UIElement childElem in blockElem.ChildElements)
                                        {
                                            SectionUIElement sectionElem = childElem as SectionUIElement;
                                            if (sectionElem != null)
                                            {
                                                // Sections are pushed down by one share per line
                                                // before them within their block, so line 1 does not
                                                // move.
                                                int sectionLine = sectionElem.LineNumber - 1;
                                                int offsetYOfSection = sectionLine * spaceOutEachLine;
                                                sectionElem.Offset(0, offsetYOfSection);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Without justify or distributed spacing the spare space is used to align the
                    // content vertically as a whole.
                    if (!areElementsDistributed)
                    {
                        //vert align
                        int topOffsetY = 0;
                        VAlign verticalAlignment = info.Cache.DefaultAppearanceData.TextVAlign;
                        if (VAlign.Middle == verticalAlignment)
                            topOffsetY = (excessVerticalSpace / 2);
                        else if (VAlign.Bottom == verticalAlignment)
                            topOffsetY = excessVerticalSpace;

                        if (topOffsetY > 0)
                        {
                            foreach (UIElement childElem in containerElem.ChildElements)
                                childElem.Offset(0, topOffsetY, true);
                        }
                    }
                }

                layoutSize = info.calcSizeRect.Size;

                // True only when the laid-out content fits inside the container on both the right
                // and the bottom edges.
                return info.calcSizeRect.Right <= containerRect.Right && info.calcSizeRect.Bottom <= containerRect.Bottom;
			}
			finally
			{
				cache.Dispose();
				info.Dispose();
			}
		}

		#endregion //PositionElements

		#region Position

		/// <summary>
		/// Positions this node and its siblings inside the layout area specified in <paramref name="info"/>.
		/// </summary>
		/// <param name="info">The provides state for the position operation.</param>
		protected void Position(ref PositionElementsInfo info)
		{
			FloatType floatType = (this.style == null) ? FloatType.None : this.style.FloatType;

			// Left or right floating nodes are laid out on their own and queued as floating items
			// instead of flowing into the current line.
			if ( floatType == FloatType.Left || floatType == FloatType.Right )
			{
                BlockItem floatingBlockItem = this.CreateBlockItem(ref info);

                if (floatingBlockItem != null)
                    info.AddFloatingItem(floatingBlockItem);
				return;
			}
            else
            {
                this.PositionHelper(ref info);
            }
		}

        private void PositionHelper(ref PositionElementsInfo info)
        {
            this.PrePosition(ref info);
            // CurrNode is set after PrePosition and before PositionSelf, so PrePosition still sees
            // the previous node.
            info.CurrNode = this;
            this.PositionSelf(ref info);
            this.PositionChildNodes(ref info);
        }

        private BlockItem CreateBlockItem(ref PositionElementsInfo info)
        {
            // A separate info with its own origin is used so the floating node is measured apart
            // from the surrounding flow.
            PositionElementsInfo nodeInfo = new PositionElementsInfo(info.Cache, null);
            try
            {
                nodeInfo.ContainerElemInfo = info.ContainerElemInfo;
                nodeInfo.layoutRect = new System.Drawing.Rectangle(0, 0, info.layoutRect.Width, info.layoutRect.Height);


                // Both flags are always false, so the block takes the full layout rectangle rather
                // than the measured size.
                bool adjustWidth = false;
                bool adjustHeight = false;

                // The container's child count is recorded so the elements created by the nested
                // layout can be found afterwards.
                int childElemCountOfContainer = 0;

                if (nodeInfo.ContainerElemInfo != null)
                {
                    childElemCountOfContainer = nodeInfo.ContainerElemInfo.ContainerElem.ChildElements.Count;
                }

                nodeInfo.InitializeFirstLine();
                this.PositionHelper(ref nodeInfo);
                nodeInfo.FinishCurrentLine();

                Rectangle rect = Rectangle.FromLTRB(
                    nodeInfo.layoutRect.Left,
                    nodeInfo.layoutRect.Top,
                    adjustWidth ? nodeInfo.calcSizeRect.Right : nodeInfo.layoutRect.Right,
                    adjustHeight ? nodeInfo.calcSizeRect.Bottom : nodeInfo.layoutRect.Bottom);

                UIElement nodeElem = null;

                if (nodeInfo.ContainerElemInfo != null)
                {
                    UIElementsCollection containerUIElementChildren = nodeInfo.ContainerElemInfo.ContainerElem.ChildElements;
                    int newCount = containerUIElementChildren.Count;
                    if (newCount > childElemCountOfContainer)
                    {
                        int pullFrom = childElemCountOfContainer;

                        // A single new element is taken over directly; several are wrapped in a
                        // new block element so the float moves as one unit.
                        if (newCount - childElemCountOfContainer == 1)
                        {
                            nodeElem = containerUIElementChildren[pullFrom];
                            containerUIElementChildren.RemoveAt(pullFrom);
                        }
                        else
                        {
                            nodeElem = nodeInfo.ContainerElemInfo.CreateBlockElement(this);
                            nodeElem.Rect = rect;
                            // Elements are always removed at the same index because each removal
                            // shifts the rest down.
                            while (pullFrom < containerUIElementChildren.Count)
                            {
                                nodeElem.ChildElements.Add(containerUIElementChildren[pullFrom]);
                                containerUIElementChildren.RemoveAt(pullFrom);
                            }
                        }
                    }
                }

                BlockItem newBlockItem = new BlockItem(this, rect.Size, null);
                newBlockItem.Elem = nodeElem;

                // A section pulled out for a float gets its line number reset because it no longer
                // belongs to a line of the main flow.
                if (nodeElem is SectionUIElement)
                    ((SectionUIElement)nodeElem).ResetLineNumber();

                return newBlockItem;
            }
            finally
            {
                nodeInfo.Dispose();
            }
        }

		/// <summary>
		/// Called by Position to perform any node-specific logic before calling PositionSelf.
		/// </summary>
		/// <param name="info">The provides state for the position operation.</param>
		protected virtual void PrePosition(ref PositionElementsInfo info)
		{
			// do nothing
		}

		/// <summary>
		/// Called by Position to position itself.
		/// </summary>
		/// <param name="info">The provides state for the position operation.</param>
		protected virtual void PositionSelf(ref PositionElementsInfo info)
		{
			// do nothing
		}

		#region CreateUIElement

		public virtual void CreateUIElement( ref PositionElementsInfo info, ItemBase item )
		{
			// do nothing
		}

        #endregion //CreateUIElement

        #region TrimTrailingSpaces

        public virtual LineItem TrimTrailingSpaces( ref PositionElementsInfo info, LineItem item )
        {
            return item;
        }

        #endregion //TrimTrailingSpaces

        #region SplitFromLastBreakPoint

        public virtual void SplitFromLastBreakPoint( ref PositionElementsInfo info, LineItem item, out LineItem item1, out LineItem item2 )
        {
            item1 = null;
            item2 = null;
        }
		#endregion //SplitFromLastBreakPoint

		#region CleanUpLineItem

        public virtual void CleanUpLineItem( LineItem item )
        {
            // do nothing
        }
        #endregion //CleanUpLineItem

		#region PositionChildNodes

		/// <summary>
		/// Positions each of the child nodes.
		/// </summary>
		/// <param name="info">The provides state for the position operation.</param>
		protected virtual void PositionChildNodes(ref PositionElementsInfo info)
		{
			// Each child goes through Position, so floating children are pulled out of the flow at
			// this level as well.
			for ( NodeBase childNode = this.firstChildNode; childNode != null; childNode = childNode.nextSiblingNode )
				childNode.Position(ref info);
		}
		#endregion //PositionChildNodes

		#endregion //Position

		#region ReadAttributes
		/// <summary>
		/// Sets properties on this instance based on the attributes of an XmlReader currently positioned over this node.
		/// </summary>
		public void ReadAttributes(System.Xml.XmlReader reader)
		{
			if (reader.HasAttributes)
			{
				// We should be on an attribute node, so read the first 
				while (reader.MoveToNextAttribute())
				{
					string name = System.Xml.XmlConvert.DecodeName(reader.Name);
					string val = System.Xml.XmlConvert.DecodeName(reader.Value);
        
					// Attributes with empty names are skipped.
					if (name != null && name.Length > 0)
					{
						AttributeNameValue nv = new AttributeNameValue(name, val);

						try
						{
							this.ReadAttribute(ref nv);
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Used inside ReadAttributes to read a single attribute name and value.
		/// </summary>
		/// <param name="nv">Reference to a struct containing the name and value of the attribute.</param>
		public virtual bool ReadAttribute( ref AttributeNameValue nv)
		{
			string attributeName = nv.NameLower;

			if (attributeName == NodeBase.ATTRIBUTE_TITLE)
			{
				this.Title = Parser.UnescapeText(nv.Value, true);
				return true;
			}
			else if (attributeName == NodeBase.ATTRIBUTE_STYLE)
			{
				// The existing style is passed in, so a second style attribute is parsed onto it
				// rather than replacing it.
				this.style = StyleInfo.Parse(nv.Value, style);
				return true;
			}

			return false;
		}
		#endregion //ReadAttributes

		#region ShouldInvalidate
		/// <summary>
		/// Returns true if this element or any of its ancestors should be invalidated to reflect
		/// a change in the specified UIElement's UIState.
		/// </summary>
		/// <param name="info">Information about the context for which to evaluate the action.</param>
		/// <param name="inputType">The type of input event.</param>
		/// <returns>True if this element or any of its ancestors should be invalidated to reflect
		/// a change in the specified UIElement's UIState; otherwise false.</returns>
		public virtual bool ShouldInvalidate(FormattedTextUIStateInfo info, UIElementInputType inputType)
		{
			// Handling is passed to the parent; the root answers false unless a subclass overrides
			// it.
			if ( this.Parent != null )
				return this.Parent.ShouldInvalidate( info, inputType );

			return false;
		}
        #endregion //ShouldInvalidate

        #region OnClick
		/// <summary>
		/// Called when the element is actived by the control.
		/// </summary>
		public virtual void OnClick(FormattedTextUIStateInfo info, UIElement elem, Point mousePos, MouseButtons mouseButton)
		{
			if ( this.Parent != null )
				this.Parent.OnClick( info, elem, mousePos, mouseButton );
		} 
        #endregion //OnClick

		#region HasMouseActionAt

		/// <summary>
		/// Returns whether an action should occur in response to the given mouse event arguments.
		/// </summary>
		/// <param name="info">Information about the current UI state.</param>
		/// <param name="elem">The UI element generating the call.</param>
		/// <param name="eventArgs">Arguments describing the mouse event.</param>
		/// <returns>Whether an action should occur in response to the mouse event.</returns>
		public virtual bool HasMouseActionAt(FormattedTextUIStateInfo info, UIElement elem, MouseEventArgs eventArgs)
		{
			if ( this.Parent != null )
				return this.Parent.HasMouseActionAt(info, elem, eventArgs);

			return false;
		}
		#endregion HasMouseActionAt

		#region OnMouseDown
		/// <summary>
		/// Called when the element receive a mouse down event.
		/// </summary>
		public virtual void OnMouseDown(FormattedTextUIStateInfo info, UIElement elem, MouseEventArgs eventArgs)
		{
			if ( this.Parent != null )
				this.Parent.OnMouseDown( info, elem, eventArgs );
		}
		#endregion //OnMouseDown

		#region ClearChildNodes
		internal void ClearChildNodes()
		{
            this.SetFirstChildNode(null);
		}
		#endregion //ClearChildNodes

		#region RemoveChildNodesNotInRange
		internal void RemoveChildNodesNotInRange(NodeBase startRange, NodeBase endRange)
		{
			// The range is kept only when both ends are children of this node; nodes outside it
			// are unlinked, but their parent links are left as they are.
			if(this.IsNodeChild(startRange) && this.IsNodeChild(endRange))
			{
				this.SetFirstChildNode(startRange);
				endRange.SetNextSiblingNode(null);
			}
		}
		#endregion //RemoveChildNodesNotInRange
        
		#region IsNodeChild
		internal bool IsNodeChild(NodeBase childNodeToCheck)
		{
			NodeBase childNode = this.firstChildNode;
			while(childNode != null && childNode != childNodeToCheck)
				childNode = childNode.nextSiblingNode;

			// The end check is written out, although reaching a non-null childNode already means
			// it matched.
			return childNode != null && childNode == childNodeToCheck;
        }
        #endregion //IsNodeChild

        #region RemovePrefixCaretPositions
        internal virtual void RemovePrefixCaretPositions(FormattedTextEditInfo.Range range)
        {
        }
        #endregion //RemovePrefixCaretPositions

        #region RemovePostfixCaretPositions
        internal virtual void RemovePostfixCaretPositions(FormattedTextEditInfo.Range range)
        {
        }
        #endregion //RemovePostfixCaretPositions

        #region Remove

        internal void Remove()
        {
            if (this.parent != null)
                this.parent.RemoveChildNode(this);
        }

        #endregion // Remove

        #region RemoveChildNode

        private void RemoveChildNode(NodeBase childNode)
        {
            // Make sure my subtrees have contiguous nodes
            NodeBase prevNode = childNode.GetSibling(false);
            // With no previous sibling the node can only be the first child; a node that is
            // neither first nor linked from its predecessor is just detached.
            if (prevNode == null)
            {
                if (childNode == this.firstChildNode)
                    this.SetFirstChildNode(this.firstChildNode.nextSiblingNode);
            }
            else
            {
                if (childNode == prevNode.nextSiblingNode)
                    prevNode.SetNextSiblingNode(prevNode.nextSiblingNode.nextSiblingNode);
            }

            // The removed node loses its next link and parent, but its prevSiblingNode and the
            // next node's back-pointer are not cleared here.
            childNode.SetNextSiblingNode(null);
            childNode.InitParent(null);
        }

        #endregion //RemoveChildNode

        #region RemoveSelf

        internal void RemoveSelf()
        {
            // A root node cannot remove itself; the call does nothing.
            if (this.parent != null)
            {
                NodeBase firstChildNode = this.firstChildNode;

                if (firstChildNode != null)
                {
                    // The children are detached and moved up after this node before it is removed,
                    // so they take its place in the parent.
                    this.SetFirstChildNode(null);
                    this.InsertSiblingNodes(firstChildNode);
                }

                this.Remove();
            }
        }

        #endregion // RemoveSelf

        #region InsertParentLevelNode

        internal void InsertParentLevelNode(NodeBase newParent)
        {
            // The new parent is placed after this node before this node is removed, so it takes
            // this node's position.
            this.InsertSiblingNode(newParent);
            this.Remove();

            newParent.AddChildNode(this);
        }

        #endregion // InsertParentLevelNode

        #region Split

        internal NodeBase Split(NodeBase childNode)
        {
            // Splitting only happens when childNode has later siblings; otherwise there is nothing
            // to move and null is returned.
            if (this.IsNodeChild(childNode) && childNode.nextSiblingNode != null)
            {
                // The clone keeps this node's style and title and receives the children after
                // childNode, and is then inserted as this node's next sibling.
                NodeBase cloneOfSelf = this.CloneSelf();

                cloneOfSelf.SetFirstChildNode(childNode.nextSiblingNode);
                childNode.SetNextSiblingNode(null);

                cloneOfSelf.ResetParentsOnChildNodes();
                this.InsertSiblingNode(cloneOfSelf);
                return cloneOfSelf;
            }

            return null;
        }

        #endregion // Split

        #region ResetParentsOnChildNodes

        private void ResetParentsOnChildNodes()
        {
            for (NodeBase child = this.firstChildNode; child != null; child = child.nextSiblingNode)
                child.InitParent(this);
        }

        #endregion // ResetParentsOnChildNodes

        #region CloneSelf

		/// <summary>
		/// Creates a shallow clone of the node. The cloned node will have no siblings nor children.
		/// </summary>		
		internal virtual NodeBase CloneSelf()
		{ 
            // MemberwiseClone copies every field, so all links and caches are cleared afterwards;
            // the style is copied so edits to one node don't change the other.
            NodeBase clone = (NodeBase)this.MemberwiseClone();
			
			clone.nextSiblingNode = null;
            clone.prevSiblingNode = null;
			// This also leaves the original's children untouched, because only the clone's
			// first-child field is cleared.
			clone.ClearChildNodes();
            clone.cachedLineItems = null;

			if ( this.style != null )
				clone.style = this.style.Clone();

			return clone;
        }
		#endregion //CloneSelf

		#region CloneSubtree

		internal NodeBase CloneSubtree()
		{
			return this.CloneSubtree( null );
		}

		internal NodeBase CloneSubtree( Dictionary<NodeBase, NodeBase> originalToClonedNodesMap )
		{
			NodeBase cloneOfNode = this.CloneSelf();

			// Only nodes already present as keys in the map are recorded; the map is never
			// extended with new keys.
			if ( originalToClonedNodesMap != null && originalToClonedNodesMap.ContainsKey( this ) )
				originalToClonedNodesMap[this] = cloneOfNode;

			NodeBase prevSibling = null;

			for ( NodeBase descendant = this.firstChildNode; descendant != null; descendant = descendant.nextSiblingNode )
			{
				NodeBase cloneOfNodeSubtree = descendant.CloneSubtree( originalToClonedNodesMap );

				if ( originalToClonedNodesMap != null && originalToClonedNodesMap.ContainsKey( descendant ) )
					originalToClonedNodesMap[descendant] = cloneOfNodeSubtree;

				// Links are built with cache resetting off because the new subtree has never been
				// measured.
				cloneOfNodeSubtree.parent = cloneOfNode;

				if ( prevSibling == null )
					cloneOfNode.SetFirstChildNode( cloneOfNodeSubtree, false );
				else
					prevSibling.SetNextSiblingNode( cloneOfNodeSubtree, false );

				prevSibling = cloneOfNodeSubtree;
			}

			return cloneOfNode;
		} 
		#endregion //CloneSubtree

		#region ReplaceSelfWith

		internal void ReplaceSelfWith( NodeBase node )
		{
			// Children are moved before the swap so the replacement node takes over this node's
			// subtree.
			NodeBase.MoveChildren( node, this );

			if ( this.parent != null )
				this.parent.ReplaceChild( this, node );
		}

		private void ReplaceChild( NodeBase child, NodeBase replacementNode )
		{
			// The replacement is inserted right after the child before the child is unlinked,
			// keeping its place in the sibling order.
			this.InsertChildNode( child, replacementNode );
			this.RemoveChildNode( child );
		} 
		#endregion //ReplaceSelfWith

		#region InitializeParentOnChildNodes

		internal void InitializeParentOnChildNodes()
		{
			for ( NodeBase descendant = this.firstChildNode; descendant != null; descendant = descendant.nextSiblingNode )
                descendant.InitParent(this);
        }
		#endregion //InitializeParentOnChildNodes

		#region InsertChildLevel

		internal void InsertChildLevel( NodeBase node )
		{
            // The new node takes over all existing children and becomes the only child of this
            // node.
            node.SetFirstChildNode(this.firstChildNode);
            this.SetFirstChildNode(node);
            node.InitParent(this);
			node.InitializeParentOnChildNodes();
		}
		#endregion //InsertChildLevel

		#region InsertParentLevelToNodesInRange

		internal void InsertParentLevelToNodesInRange(NodeBase newParent, NodeBase startChildNode, NodeBase endChildNode)
		{
			if ( this.IsNodeChild( startChildNode ) && this.IsNodeChild( endChildNode ) )
			{
				// Need to add new parent
				NodeBase prevSibling = startChildNode.PrevSiblingNode;

				// The new parent is linked into the range's old place before the range nodes are
				// moved under it.
				if ( prevSibling != null )
					prevSibling.SetNextSiblingNode( newParent );
				else
					this.SetFirstChildNode( newParent );

				newParent.SetNextSiblingNode( endChildNode.nextSiblingNode );

				// Move the nodes
				NodeBase nextNode;
				for ( NodeBase node = startChildNode; node != null; node = nextNode )
				{
					// The next link must be read before AddChildNode, which rewrites it.
					nextNode = node.nextSiblingNode;
                    newParent.AddChildNode(node);

					// Stops at endChildNode, so only the nodes from start to end inclusive are
					// moved.
					if ( node == endChildNode )
						break;
				}

                newParent.InitParent(this);
				newParent.InitializeParentOnChildNodes();
			}
		}
		#endregion //InsertParentLevelToNodesInRange

		#region AdjustForBorders (Size and Rect)

		internal void AdjustForBorders( ref Size size, bool inflate )
		{
			// we pass in rect.y,x because we need to pass in a valid rect whose location doesnt affect its size.
			Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
			this.AdjustForBorders( ref rect, inflate );

			size = rect.Size;
		}

		internal int AdjustWidthForBorders( int width, bool inflate )
		{
			Size size = new Size( width, 0 );
			this.AdjustForBorders( ref size, inflate );

			return size.Width;
		}

		internal int AdjustHeightForBorders( int height, bool inflate )
		{
			Size size = new Size( 0, height );
			this.AdjustForBorders( ref size, inflate );

			return size.Height;
		}

		internal void AdjustForBorders( ref Rectangle rect, bool inflate )
		{
			UIElementBorderStyle borderStyle = this.BorderStyleResolved;

			// None and Default styles mean no border, so the rectangle is left unchanged.
			if ( borderStyle != UIElementBorderStyle.None && borderStyle != UIElementBorderStyle.Default )
			{
				BorderSides borderSides = this.BorderSidesResolved;

				if ( borderSides != BorderSides.None )
				{
					Border3DSide border3DSide = StyleInfo.ToBorder3DSide( borderSides );

					UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( borderStyle, border3DSide );

					// Inflating grows the rectangle outward by the border widths; otherwise it
					// shrinks inward, for example a 2-pixel border on every side turns 100 by 50
					// into 96 by 46.
					if ( inflate )
					{
						rect.X -= borderWidths.Left;
						rect.Y -= borderWidths.Top;
						rect.Width += borderWidths.Left + borderWidths.Right;
						rect.Height += borderWidths.Top + borderWidths.Bottom;
					}
					else
					{
						rect.X += borderWidths.Left;
						rect.Y += borderWidths.Top;
						rect.Width -= borderWidths.Left + borderWidths.Right;
						rect.Height -= borderWidths.Top + borderWidths.Bottom;
					}
				}
			}
		}
		#endregion //AdjustForBorders (Size and Rect)

		#region GetSpanEquivalent

		/// <summary>
		/// Gets a clone of this <see cref="NodeBase"/> as a <see cref="NodeSpan"/> element, merging this element's style with 
		/// that of the span and returns the cloned span. If this node cannot be represented as a span then null is returned.
		/// </summary>
		/// <returns>A clone of this element as a span element.</returns>
		public StyleInfo GetSpanEquivalent()
		{
			StyleInfo styleInfo = this.GetNodeSpanEquivalent();

			if ( styleInfo != null )
			{
				if ( this.style != null )
					StyleInfo.MergeStyles( styleInfo, this.style );

				return styleInfo;
			}

			return null;
		}

		/// <summary>
		/// Gets a clone of this <see cref="NodeBase"/> as a <see cref="NodeSpan"/> element, ignoring this element's style. 
		/// If this node cannot be represented as a span then null is returned.
		/// </summary>
		/// <returns>A clone of this element as a span element, ignoring this element's style.</returns>
		protected virtual StyleInfo GetNodeSpanEquivalent()
		{
			return null;
		} 
		#endregion //GetSpanEquivalent

		#region GetEquivalentNodeAfterClearingAttributes

		/// <summary>
		/// Returns a clone of this node with all of the specified attributes cleared.
		/// </summary>
		/// <param name="attributesToClear">The attributes that should be cleared from this node.</param>
		public virtual NodeBase GetEquivalentNodeAfterClearingAttributes(string[] attributesToClear)
		{
			// This removes the attributes from this node's own style, not from a copy.
			if ( this.style != null )
				this.style.RemoveAttributes( attributesToClear );

			if ( this.IsFormattingNode )
			{
				StyleInfo styleInfo = this.GetNodeSpanEquivalent();

				if (styleInfo != null)
				{
					styleInfo.RemoveAttributes( attributesToClear );

					if ( !styleInfo.IsEmpty ||
						 ( this.style != null && !this.style.IsEmpty ) )
					{
						if ( this.style != null )
							StyleInfo.MergeStyles( styleInfo, this.style );

						// A formatting node is replaced with an equivalent span when any style
						// remains, and with null when none does.
						return new NodeSpan(styleInfo);
					}
					else
						return null;
				}
			}

			return this;
		}
		#endregion //GetEquivalentNodeAfterClearingAttributes

		#endregion //Internal Methods	

		#region Internal Properties

		#region GdiPlusDrawStringTerminator

		/// <summary>
		/// Used to determine if the text that this node represents should have a terminating space appended onto it
		/// when it is being measured via GDI+ or drawn via GDI+.
		/// </summary>
		/// <remarks>
		/// <p class="body">In order to maintain the spacing between an element and specific punctuation, this property
		/// may be overridden in the derived element in order to ensure that the punctuation is never wrapped to the
		/// next line independent of the node it is associated with.</p>
		/// </remarks>
		/// <seealso cref="PositionElementsCache.GetMeasureTextUseGdi"/>
		/// <example> 
		/// <p class="body">In the following example "Link 2" element is to have a comma suffixed. However, if there
		/// is not enough space then it wants to go to the next line before the comma. Setting the terminator to be a
		/// non-empty string for the "Link 2" element will ensure that the comma is wrapped with the link element and
		/// not just be placed on the same line as "Link 2".</p>
		/// <p class="body"><code>&lt;div>Link 1, &lt;a href="1">Link 2&lt;/a>, this is a longer test message with <br/>
		/// &lt;a href="1">Link 1&lt;/a>, &lt;a href="1">Link 2&lt;/a>, and &lt;a href="1">Link 3&lt;/a>.&lt;/div></code>
		/// </p>
		/// <p class="body">In the example we specified that the comma should appear on the same line as the "Link 1"
		/// text is to be displayed. Note that in a browser the comma is not appended onto the same line as "Link 1".
		/// Also we want to ensure that the comma appears directly after "Link 1", not after the word-break opportunity
		/// one space after it as will be the case if you return a terminator that starts with a space. Therefore we 
		/// start our terminator with a zero-width space character (0x200B) to get the desired effect.</p>
		/// </example>
		protected internal virtual char GdiPlusDrawStringTerminator
		{
			get { return '\0'; }
		} 

		#endregion //GdiPlusDrawStringTerminator

		#region Parent

		/// <summary>
		/// Returns the parent node of this instance. May be null if this is the root node or 
		/// this node has just been removed from the hierarchy to which it belonged.
		/// </summary>
		public NodeBase Parent
		{
			get { return this.parent; }
		}
		#endregion //Parent

		#region Root
		/// <summary>
		/// Returns the root node of the hierarchy.
		/// </summary>
		internal NodeBase Root
		{
			get 
			{ 
				// Resolution is recursive up the parent chain, so its cost grows with depth.
				return ( this.Parent == null ) 
					? this
					: this.Parent.Root;
			}
		}
		#endregion //Root

		#region Block Node
		/// <summary>
		/// Returns the closest ancestor node that is a block level node.
		/// </summary>
		public NodeBlock BlockNode
		{
			get 
			{
				return this.GetAncestorBlockNode( null );
			}
		}
		#endregion //Block Node

		#region NextSiblingNode
		
		/// <summary>
		/// Returns the next sibling node of this instance. May be null if no sibling node exists.
		/// </summary>
		public NodeBase NextSiblingNode
		{ get { return this.nextSiblingNode; } }
		#endregion //NextSiblingNode

		#region PrevSiblingNode
		/// <summary>
		/// Returns the previous sibling node of this instance. May be null if no sibling node exists.
		/// </summary>
		public NodeBase PrevSiblingNode
		{
			get { return this.prevSiblingNode; }
		}
		#endregion //PrevSiblingNode

		#region FirstChildNode
		
		/// <summary>
		/// Returns the first child node of this instance. May be null if no child node exists.
		/// </summary>
		public NodeBase FirstChildNode
		{ get { return this.firstChildNode; } }
		#endregion //FirstChildNode

		#region LastChildNode
		/// <summary>
		/// Returns the last child node of this instance. May be null if no child node exists.
		/// </summary>
		public NodeBase LastChildNode
		{ 
			get
			{
				NodeBase lastChildNode = this.firstChildNode;
                // Walks the whole sibling chain, so getting the last child is linear in the number
                // of children.
                while (lastChildNode != null && lastChildNode.nextSiblingNode != null)
				    lastChildNode = lastChildNode.nextSiblingNode;

				return lastChildNode;
			}
		}
		#endregion //LastChildNode

        #region ChildNodes
        /// <summary>
        /// Enumerates the node's child nodes.
        /// </summary>
        public IEnumerable<NodeBase> ChildNodes
        {
            get { return new NodeEnumerable(this.firstChildNode, true); }
        } 
        #endregion //ChildNodes

        #region TrivialDescendantNodes
        /// <summary>
        /// Enumerates the node and all of its children.
        /// </summary>
        public IEnumerable<NodeBase> TrivialDescendantNodes
        {
            get { return new NodeEnumerable(this, false); }
        }
        #endregion //TrivialDescendantNodes

        #region HasChildNodes

        /// <summary>
        /// Returns true if the NodeBase has any children (aka, it has a non-null first child pointer).
        /// </summary>
        public bool HasChildNodes
        {
            get { return this.firstChildNode != null; }
        }

        #endregion //HasChildNodes

		#region HasSingleChild

		internal bool HasSingleChild
		{
			get
			{
				return this.firstChildNode != null &&
					this.firstChildNode.nextSiblingNode == null;
			}
		}

		#endregion // HasSingleChild

		#region GetPredecessor

		internal NodeBase GetPredecessor()
		{
			// If the prev sibling exists and has child nodes, return the last child(s)
			// Else return the parent (if there is one)

			NodeBase prevSibling = this.PrevSiblingNode;

			// Returns the deepest last descendant of the previous sibling, which is the node just
			// before this one in document order.
			if ( prevSibling != null )
				return prevSibling.GetMaximum();
			
			return this.Parent;
        }

		#endregion //GetPredecessor

		#region Title
		/// <summary>
		/// Returns or sets the node's advisory information.
		/// </summary>
		public string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}
		#endregion //Title

		#region Style

		/// <summary>
		/// Provides access to style information for this instance.
		/// </summary>
		public StyleInfo Style
		{
			// Reading Style allocates an empty style on first use; code that must not allocate
			// uses HasStyle or StyleIfAllocated.
			get { return this.style ?? ( this.style = new StyleInfo() ); }
			set
			{
				this.style = value;
				// Measurement caches are reset because style changes the size of elements.
				this.ResetMeasurementCache( TextMeasureCacheCategory.All );		// style affects the size of elements.
			}
		}

		/// <summary>
		/// Removes all style information from this instance.
		/// </summary>
		public void ClearStyle()
		{
			this.Style = null;
		}
		#endregion //Style

		#region HasStyle

		/// <summary>
		/// Returns true if the node has any style information.
		/// </summary>
		internal bool HasStyle
		{
			get { return this.style != null; }
		}
		#endregion //HasStyle
		
		#region StyleIfAllocated
		internal StyleInfo StyleIfAllocated
		{
			get { return this.style; }
		}
		#endregion //StyleIfAllocated

		#region IsFormattingNode

		public virtual bool IsFormattingNode
		{
			get { return false; }
		}
		#endregion //IsFormattingNode

		#region XmlElementName

		/// <summary>
		/// Returns the XML element name of this node. This is used when producing the XML 
		/// representation of this node and its descendants.
		/// </summary>
		public virtual string XmlElementName
		{
			get { return null; }
		}
		#endregion //XmlElementName

		#region WrapTextResolved

		/// <summary>
		/// Gets a resolved WrapText property from this node and its ancestors.
		/// </summary>
		public virtual DefaultableBoolean WrapTextResolved
		{
			get { return this.parent == null ? DefaultableBoolean.Default : this.parent.WrapTextResolved; }
		} 
		#endregion // WrapTextResolved

		#region LineAlignmentResolved

		/// <summary>
		/// Returns the line alignment for the node by looking at the style and resolving up the hierarchy if the style specifies default.
		/// </summary>
		public virtual LineAlignment LineAlignmentResolved
		{
			get { return this.parent == null ? LineAlignment.Default : this.parent.LineAlignmentResolved; }
		}
		#endregion //LineAlignmentResolved

		#region TitleResolved

		public string TitleResolved
		{
			get 
			{
                // An empty title counts as unset, so the search continues upward.
                if (this.Title != null && this.Title.Length > 0)
					return this.Title;
				else
					return this.Parent == null ? null : this.Parent.TitleResolved;
			}
		}
		#endregion //TitleResolved

		#region PrefixCaretPositionCount

		internal virtual int PrefixCaretPositionCount
		{
			get { return 0; }
		}
		#endregion //PrefixCaretPositionCount

		#region PostfixCaretPositionCount

		internal virtual int PostfixCaretPositionCount
		{
			get { return 0; }
		}
		#endregion //PostfixCaretPositionCount

		#region BorderStyleResolved

		public UIElementBorderStyle BorderStyleResolved
		{
			get 
			{
				if ( this.style != null )
				{ 
					UIElementBorderStyle borderStyle = this.style.BorderStyle;

					if ( borderStyle != UIElementBorderStyle.Default )
						return borderStyle;
				}

				return this.DefaultBorderStyle;
			}
		}

		/// <summary>
		/// Returns the default border style to use.
		/// </summary>
		protected virtual UIElementBorderStyle DefaultBorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}
		#endregion //BorderStyleResolved

		#region BorderSidesResolved

		public BorderSides BorderSidesResolved
		{
			get 
			{
				if ( this.style != null )
				{
					BorderSides borderSides = this.style.BorderSides;

					if ( borderSides != BorderSides.Default )
						return borderSides;
				}
				
				return this.DefaultBorderSides;
			}
		}

		/// <summary>
		/// Returns the default border sides to use.
		/// </summary>
		protected virtual BorderSides DefaultBorderSides
		{
			get { return BorderSides.All; }
		}
		#endregion //BorderSidesResolved

		#region DefaultLineItemOffsetType

		/// <summary>
		/// Returns a LineItemOffsetType indicating how this node should be positioned relative to the bottom of the line.
		/// </summary>
		public virtual LineItem.LineItemOffsetType DefaultLineItemOffsetType
		{
			get { return LineItem.LineItemOffsetType.BottomBaseLine; }
		}

		#endregion //DefaultLineItemOffsetType
        
		#region PaddingResolved

		internal StyleInfo.MarginsInfo PaddingResolved
		{
			get 
			{
				StyleInfo.MarginsInfo marginsInfo = this.style != null
					? this.style.PaddingNonAlloc
					: null;

				if ( marginsInfo == null )
				{
					// Only block nodes fall back to a default padding; other nodes with no padding
					// of their own return null.
					if (this is NodeBlock)
						marginsInfo = ((NodeBlock)this).DefaultPadding;
				}

				return marginsInfo;
			}
		}
		#endregion //PaddingResolved

		#region HasLineItemCache

		internal bool HasLineItemCache
		{
			get { return this.cachedLineItems != null; }
		}

		#endregion //HasLineItemCache

		#region HasMeasurementCache

		internal virtual bool HasMeasurementCache
		{
			get { return false; }
		}
		#endregion //HasMeasurementCache

		#region IsPositioningFromCache

		internal bool IsPositioningFromCache
		{
			get { return this.isPositioningFromCache; }
		}

		#endregion //IsPositioningFromCache
        
		#region CachedLineItems

		internal LineItemCache CachedLineItems
		{
			get 
			{ 
				// lazy alloc the collection.
				if ( this.cachedLineItems == null )
					this.cachedLineItems = new LineItemCache();

				return this.cachedLineItems;
			}
		}
		#endregion //CachedLineItems

		#endregion //Internal Properties

		#region Private Methods

		#region GetSuccessor

		internal NodeBase GetSuccessor()
		{
			NodeBase successor = null;

			NodeBase.GetSuccessor( this, ref successor, false );

			return successor;
		}

		private static bool GetSuccessor( NodeBase n, ref NodeBase successor, bool trivial )
		{
			// A pre-order successor: the first child, otherwise the next sibling, otherwise the
			// nearest ancestor's next sibling; the trivial parameter is not used.
			if ( n != null )
			{
				// If I have a child, return the first child...
				successor = n.FirstChildNode;

				if ( successor != null )
					return true;

				// ...otherwise return the next sibling...
				successor = n.NextSiblingNode;

				if ( successor != null )
					return true;
				
				// ...otherwise backtrace up the hierarchy looking for a sibling to
				// our grand-parent (or great-grand-parent)...
				NodeBase parent = n.Parent;

				while ( parent != null )
				{
					successor = parent.NextSiblingNode;

					if ( successor != null )
						return true;

					parent = parent.Parent;
				}
			}

			return false;
		}

		#endregion //GetSuccessor

        #region PositionSelfFromCache

		internal bool PositionSelfFromCache( ref PositionElementsInfo info )
        {
            bool itemsAdded = false;

			// is there a cache yet?
            int top = info.currLineInfo.Top;
			bool wrapText = info.WrapTextEnabled;
			LineAlignment lineAlignment = info.LineAlignment;

			// The cache is reused only when left, width, wrap mode and line alignment all match; a
			// change in top alone does not invalidate it, the items are shifted vertically
			// instead.
			if ( this.HasLineItemCache &&
				 info.currLineInfo.LayoutAreaLeft == this.cachedLineItems.LayoutAreaLeft &&
				 info.currLineInfo.LayoutAreaWidth == this.cachedLineItems.LayoutAreaWidth &&
				 wrapText == this.cachedLineItems.WrapText &&
				 lineAlignment == this.cachedLineItems.LineAlignment )
			{
				// Vertical shift between the cached layout and now; for example cached top 40 and
				// current top 100 moves every cached element down by 60 pixels.
				int offsetY = top - this.cachedLineItems.Top;

				// Since the NodeLineBreak uses WrapLine in its PositionSelf this Method could end up calling info.AddLineItem and iterate through
				// this text node's cached Line items we should set this flag so that AddLineItem does not clear this node's cache when adding Cached line items
				bool oldPosFromCache = this.isPositioningFromCache;
				// The previous value is saved and restored in finally because replay can re-enter
				// this node through AddLineItem.
				this.isPositioningFromCache = true;

                try
                {
                    foreach (LineItem lineItem in this.cachedLineItems)
                    {
                        // A null entry in the cache marks a line wrap recorded during the original
                        // layout, so it is replayed as a wrap rather than an item.
                        if (lineItem == null)
                        {
                            bool wasMultiLine = info.WrapLine(wrapText);
                        }
                        else
                        {
                            UIElement lineItemElem = lineItem.Elem;
                            if (lineItemElem != null)
                            {
                                Point origLocation = lineItem.OriginalElemLocation;
                                origLocation.Offset(0, offsetY);
                                // The stored original location is updated as well so the next
                                // replay offsets from this position, not from the first one.
                                lineItem.OriginalElemLocation = origLocation;
                                lineItemElem.Rect = new Rectangle(origLocation, lineItemElem.Rect.Size);
                            }

                            info.AddLineItem(lineItem, false);
                            itemsAdded = true;
                        }
                    }
                }
                finally
                {
                    this.isPositioningFromCache = oldPosFromCache;
                }
			}

			// The cache is always re-stamped with the current position, so the next call compares
			// against this layout even when nothing was replayed.
			this.CachedLineItems.SetPosition( info.currLineInfo.LayoutAreaLeft, info.currLineInfo.LayoutAreaWidth, top, wrapText, lineAlignment ); 

            // When nothing was replayed the stale items are dropped so PositionSelf can refill the
            // cache for the new position.
            if (!itemsAdded)
                this.CachedLineItems.Clear();

            return itemsAdded;
        }
        #endregion //PositionSelfFromCache

        #region ResetMeasurementCacheHelper
        internal virtual void ResetMeasurementCacheHelper(TextMeasureCacheCategory textMeasureCacheCategories)
		{
			// Only the LineItems bit is checked here; for example All (65535) and LineItems (8)
			// both drop the cached line items, while WidthsWordsAndSpaces (7) leaves them in
			// place.
			if ( this.HasLineItemCache && ( TextMeasureCacheCategory.LineItems & textMeasureCacheCategories ) == TextMeasureCacheCategory.LineItems )
                this.cachedLineItems = null;
		}
		#endregion //ResetMeasurementCacheHelper

		#region ResetMeasurementCache

		/// <summary>
		/// Clears any <see cref="NodeBase"/> side caches that contains information to help optimize measurements.
		/// </summary>
		/// <param name="textMeasureCacheCategories">The caches that are to be reset.</param>
		internal void ResetMeasurementCache( TextMeasureCacheCategory textMeasureCacheCategories )
		{
			NodeBase predecessor = this.GetPredecessor();

			// Walks backwards through adjacent text and inline nodes, stopping at a line break or
			// any other node type, because those runs are measured together and a change to one
			// can change how its neighbours wrap.
			while ( predecessor is NodeBreakLine == false &&
					( predecessor is NodeText || predecessor is NodeInline ) )
			{
				predecessor.ResetMeasurementCacheHelper( textMeasureCacheCategories );
                predecessor = predecessor.GetPredecessor();
			}

			if ( this is NodeBreakLine == false &&
				( this is NodeText || this is NodeInline ) )
			{
				NodeBase successor = this.GetSuccessor();

				// Note that GetSuccessor will walk up the hiearchy and out of a <b> element, so in that
				// case we do not want to continue. We only want to continue until the end of the <b>
				// element which would be when we find a node of NodeText.
				while ( successor is NodeText || successor is NodeInline )
				{
					successor.ResetMeasurementCacheHelper( textMeasureCacheCategories );

					if ( successor is NodeBreakLine )
						break;

					successor = successor.GetSuccessor();
				}
			}

			// This node's own cache is always reset last, whatever its type.
			this.ResetMeasurementCacheHelper( textMeasureCacheCategories );
		}
		#endregion //ResetMeasurementCache

		#region SetFirstChildNode

		internal void SetFirstChildNode( NodeBase firstChildNode )
		{
			this.SetFirstChildNode( firstChildNode, true );
		}

		internal void SetFirstChildNode( NodeBase firstChildNode, bool shouldResetMeasurementCache )
		{
			if ( this.firstChildNode != firstChildNode )
			{
				this.firstChildNode = firstChildNode;

				if ( this.firstChildNode != null )
				{
					// The new first child gets its back-pointer cleared, so PrevSiblingNode on a
					// first child is always null after this call.
					this.firstChildNode.prevSiblingNode = null;

					if ( shouldResetMeasurementCache )
						this.firstChildNode.ResetMeasurementCache( TextMeasureCacheCategory.All );
				}
			}
		}
		#endregion //SetFirstChildNode

		#region SetNextSiblingNode

		internal void SetNextSiblingNode( NodeBase node )		
		{
			this.SetNextSiblingNode( node, true );
		}

		internal void SetNextSiblingNode( NodeBase node, bool shouldResetMeasurementCache )
		{
			// The link is rewritten when the target differs, or when the target's back-pointer
			// does not point here; that repairs a one-sided link left by code that set only one
			// direction.
			if ( this.nextSiblingNode != node || ( node != null && node.prevSiblingNode != this ) )
			{
                if (node != null)   
                {                         
                    // The back-pointer is set on the new sibling only; the old next sibling keeps
                    // its stale prevSiblingNode, so callers that unlink nodes also clear or
                    // overwrite that side.
                    node.prevSiblingNode = this;
					
					if ( shouldResetMeasurementCache )
						node.ResetMeasurementCache( TextMeasureCacheCategory.All );
                }

				this.nextSiblingNode = node;
			}
		} 
		#endregion // SetNextSiblingNode

		#region VerticalAlignmentResolved

		public virtual VerticalAlignment VerticalAlignmentResolved
		{
			get
			{
				// Style is read only after HasStyle, so resolving does not allocate an empty
				// style.
				if ( this.HasStyle && this.Style.VerticalAlignment != VerticalAlignment.Default )
					return this.Style.VerticalAlignment;

				return this.Parent != null ? this.Parent.VerticalAlignmentResolved : VerticalAlignment.Default;
			}
		}
		#endregion //VerticalAlignmentResolved

		#region IsSubOrSuperscriptResolved

		internal bool IsSubOrSuperscriptResolved
		{ 
			get
			{
				VerticalAlignment verticalAlignment = this.VerticalAlignmentResolved;

				switch ( verticalAlignment )
				{
					case VerticalAlignment.Default:
					case VerticalAlignment.BaseLine:
					case VerticalAlignment.Top:
					case VerticalAlignment.Bottom:
					case VerticalAlignment.Middle:
						return false;

					case VerticalAlignment.Sub:
					case VerticalAlignment.Super:
						return true;
				}

				// Any value not listed above counts as not sub- or superscript.
				return false;
			}
		}
		#endregion //IsSubOrSuperscriptResolved

		#region Spreadsheet_ColorData_Resolved

		internal virtual string Spreadsheet_ColorData_Resolved
		{
			get
			{
				if ( this.HasStyle && this.Style.IsAttributeSet( "color" ) )
				{
					// The value is taken only from the nearest node that sets color; when that
					// node sets no color data, the result is an empty string and ancestors are not
					// checked.
					return this.Style.IsAttributeSet( "spreadsheet-color-data" ) ? this.Style.Spreadsheet_ColorData : ""; 
				}
				else if ( this.parent != null )
				{
					return this.parent.Spreadsheet_ColorData_Resolved;
				}
				else
				{
					return "";
				}
			}
		}
		#endregion //Spreadsheet_ColorData

		#region Resolve Text Decoration

		internal void ResolveTextDecoration( out UnderlineStyle underlineStyle, out DefaultableBoolean strikeout )
		{
			StyleInfo style = this.HasStyle ? this.Style : null;
			underlineStyle = UnderlineStyle.Default;
			strikeout = DefaultableBoolean.Default;

			StyleInfo.ResolveTextDecoration(style, out underlineStyle, out strikeout);

			// The ancestors are searched only for whichever of the two values this node left at
			// Default.
			if (underlineStyle == UnderlineStyle.Default || strikeout == DefaultableBoolean.Default)
			{
				//since we haven't resolved both underline and strikeout, we will attempt to resolve
				//the ancestors.
				ResolveTextDecorationForAncestors(this, ref underlineStyle, ref strikeout);
			}
		}

		private static void ResolveTextDecorationForAncestors(NodeBase node, ref UnderlineStyle underlineStyle, ref DefaultableBoolean strikeout)
		{
			//look at each ancestor for underline or strikeout values if we haven't already resolved
			//the value.
			for (NodeBase parent = node.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.HasStyle)
				{
					if (underlineStyle == UnderlineStyle.Default && parent.Style.UnderlineStyle != UnderlineStyle.Default)
						underlineStyle = parent.Style.UnderlineStyle;

					if (strikeout == DefaultableBoolean.Default &&
						parent.Style.HasAppearance &&
						parent.Style.Appearance.HasFontData &&
						parent.Style.Appearance.FontData.Strikeout != DefaultableBoolean.Default)
					{
						strikeout = parent.Style.Appearance.FontData.Strikeout;
					}

					// The upward search stops once both values are resolved; the nearest ancestor
					// that sets a value wins.
					if (underlineStyle != UnderlineStyle.Default && strikeout != DefaultableBoolean.Default)
						break;
				}
			}
		}

		/// <summary>
		/// Gets the UnderlineStyle value that has been resolved by looking at this element as 
		/// well as all containing elements until an UnderlineStyle has been resolved.
		/// </summary>
		internal UnderlineStyle UnderlineStyleResolved
		{
			get
			{
				UnderlineStyle underlineStyle = UnderlineStyle.Default;
				DefaultableBoolean strikeout = DefaultableBoolean.Default;
				this.ResolveTextDecoration(out underlineStyle, out strikeout);
				return underlineStyle;
			}
		}

		#endregion //Resolve Text Decoration

		#endregion //Private Methods
	}
}
