namespace Infragistics.Win.UltraWinTree
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel.Design;

    using System.Text;
    using System.Security.Permissions;
    using System.Runtime.Serialization;

    using Infragistics.Shared.Serialization;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Infragistics.Win;
    using Infragistics.Shared;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Definitions;
    using Infragistics.Win.Notifications;
    #endregion Using directives

    /// <summary>
	/// An UltraTreeNode object represents a node in the UltraTree control.
	/// </summary>
	/// <seealso cref="UltraTree"/>
    /// <seealso cref="TreeNodesCollection"/>
    /// <seealso cref="TreeNodeCellsCollection"/>
    /// <seealso cref="UltraTreeNodeColumn"/>
    /// <seealso cref="UltraTreeColumnSet"/>
    public partial class UltraTreeNode : KeyedSubObjectBase, ISerializable, ICloneable, IComparable, ISelectableItem, IDeserializationCallback
        , INotificationBadgeProvider
    {
        #region MINIMUM_SIZE

        internal static readonly Size MINIMUM_SIZE = new Size( 4, 16 );

        #endregion // MINIMUM_SIZE

        #region VerifyCachedCellValues

        /// <summary>
        /// Rebuilds the per-column caches when the resolved column set differs from the one the
        /// cached keys belong to, or when its columns collection version has moved on. Afterwards
        /// each existing hashtable holds exactly one entry per current column: stale columns are
        /// removed and new ones added with a null value (or false in the changed-bound-cells hash).
        /// </summary>
        private void VerifyCachedCellValues()
        {
            UltraTreeColumnSet dataColumnSetResolved = this.DataColumnSetResolved;

            bool cellValuesReset = false;

            // Remove all the columns from the cell vals hashes that have gotten removed from the collection.
            //
            if ( null != dataColumnSetResolved && null != this.cellValues )
            {
                // Only the first UltraTreeNodeColumn key is checked, because every key is expected
                // to come from the same column set. If there is no such key, the column set
                // compares as null and the caches are dropped.
                UltraTreeNodeColumn firstKey = null;
                foreach ( object key in this.cellValues.Keys )
                {
                    firstKey = key as UltraTreeNodeColumn;
                    if ( null != firstKey )
                        break;
                }

                UltraTreeColumnSet cellValueColumnSet
                    = null != firstKey ? firstKey.ColumnSet : null;

                // A different column set means none of the cached keys can still be valid. Both
                // caches are discarded instead of being pruned key by key.
                if ( cellValueColumnSet != dataColumnSetResolved )
                {
                    cellValuesReset = true;
                    this.cellValues = null;
                    this.pendingCellValues = null;
                }
            }

            // If the resolved column set or its columns collection has changed, then make sure
            // the columns of the column set are up-to-date in the hashtables.
            //
            if (null != dataColumnSetResolved
                && (cellValuesReset || columnsCollectionVersion != dataColumnSetResolved.ColumnsCollectionVersion))
            {
                // The version is recorded before the early return below, so a node with no caches
                // does not repeat this work until the columns change again.
                columnsCollectionVersion = dataColumnSetResolved.ColumnsCollectionVersion;

                TreeColumnsCollection columns = dataColumnSetResolved.Columns;

                // After a reset, the CellValues and PendingCellValues properties are read instead
                // of the fields. In that case the tables should come back non-null and be filled
                // with every column of the new set, so the early return below does not skip the
                // repopulation.
                Hashtable cellValuesTmp = !cellValuesReset ? this.cellValues : this.CellValues;
                Hashtable pendingCellValuesTmp = !cellValuesReset ? this.pendingCellValues : this.PendingCellValues;

                if ( null == cellValuesTmp && null == pendingCellValuesTmp )
                    return;

                // Keys are collected first and removed afterwards, because removing entries from a
                // Hashtable while enumerating it throws InvalidOperationException.
                ArrayList keysToRemove = new ArrayList();

                if ( null != cellValuesTmp )
                {
                    foreach ( DictionaryEntry de in cellValuesTmp )
                    {
                        UltraTreeNodeColumn key = de.Key as UltraTreeNodeColumn;
                        if ( null != key && !columns.Contains( key ) )
                            keysToRemove.Add( key );
                    }

                    foreach ( object key in keysToRemove )
                        cellValuesTmp.Remove( key as UltraTreeNodeColumn );
                }

                if ( null != pendingCellValuesTmp )
                {
                    keysToRemove.Clear( );

                    foreach ( DictionaryEntry de in pendingCellValuesTmp )
                    {
                        UltraTreeNodeColumn key = de.Key as UltraTreeNodeColumn;
                        if ( null != key && !columns.Contains( key ) )
                            keysToRemove.Add( key );
                    }

                    foreach ( object key in keysToRemove )
                        pendingCellValuesTmp.Remove( key as UltraTreeNodeColumn );
                }

                // The changed-bound-cells hash is pruned and filled in the same way as the value
                // caches. Its missing columns default to false instead of null.
                Hashtable changedBoundCellsHashTemp = this.changedBoundCellsHash;
                if (changedBoundCellsHashTemp != null)
                {
                    keysToRemove.Clear();

                    foreach (DictionaryEntry de in changedBoundCellsHashTemp)
                    {
                        UltraTreeNodeColumn key = de.Key as UltraTreeNodeColumn;
                        if (null != key && !columns.Contains(key))
                            keysToRemove.Add(key);
                    }

                    foreach (object key in keysToRemove)
                        changedBoundCellsHashTemp.Remove(key as UltraTreeNodeColumn);
                }

                for (int i = 0; i < columns.Count; i++ )
                {
					UltraTreeNodeColumn column = columns[i];
                    if ( null != cellValuesTmp && !cellValuesTmp.Contains( column ) )
                        cellValuesTmp.Add( column, null );

                    if ( null != pendingCellValuesTmp && !pendingCellValuesTmp.Contains( column ) )
                        pendingCellValuesTmp.Add( column, null );

                    if (changedBoundCellsHashTemp != null)
                    {
                        if (!changedBoundCellsHashTemp.Contains(column))
                            changedBoundCellsHashTemp.Add(column, false);
                    }

                }

            }
        }

        #endregion // VerifyCachedCellValues
            
        #region GetDefaultText
        
		/// <summary>
		/// Returns the default value for the Text property. The UltraTreeNode constructor with no parameters
		/// will create a node whose text is set to the this value.
		/// </summary>
		private static string GetDefaultText( UltraTree owningControl ) 
		{
			// GetNextNodeIndexAndIncrement advances the control's counter, so each call with a
			// control uses up one index. Without a control, the index is -1 and an empty string is
			// formatted into the default text.
			int index = ( null != owningControl ) ? owningControl.GetNextNodeIndexAndIncrement( ) : -1;
            string indexString = index < 0 ? string.Empty : index.ToString( );
            return Shared.SR.GetString( "UltraTreeNode_DefaultText", indexString );
		}

		#endregion // GetDefaultText

        #region ShouldDrawSelected

        internal bool ShouldDrawSelected
        {
            get
            {
                // With HideSelection set, a selected node is drawn as selected only while the
                // control or one of its children has focus.
                if (null == this.owningControl || !this.Selected)
                    return false;

                if (this.owningControl.HideSelection)
                    return this.owningControl.ContainsFocus;

                return true;
            }
        }

        #endregion // ShouldDrawSelected

        #region ShouldSerializeCellValue

        internal bool ShouldSerializeCellValue( UltraTreeNodeColumn column )
        {
            if ( null == this.cellValues )
                return false;

            object val = this.GetCellValue( column );
            return null != val;
        }

        #endregion // ShouldSerializeCellValue

        #region ShouldSerializeCellValues

        private bool ShouldSerializeCellValues( )
        {
            // Cell values are serialized only for unbound nodes. One entry whose key is not a
            // column, or whose value is not safely serializable, blocks serialization of the whole
            // table.
            if ( null == this.cellValues || this.IsBound( ) )
                return false;

            Hashtable tmp = this.cellValues;
            foreach ( DictionaryEntry de in tmp )
            {
                UltraTreeNodeColumn column = de.Key as UltraTreeNodeColumn;
                if ( null == column )
                    return false;

                object val = de.Value;
                if ( null != val && !Infragistics.Shared.Serialization.Utils.IsSafelySerializable( val ) )
                    return false;
            }

            return true;
        }

        #endregion // ShouldSerializeCellValues

        #region CanBeSelectedInAddRange

        /// <summary>
        /// CanBeSelected(false) is called only for its side effect of refreshing
        /// cachedCanBeSelected. The order matters, because the cache is read right after the call.
        /// </summary>
        internal bool CanBeSelectedInAddRange
        {
            get
            {
                // The cache is being set in the CanBeSelected.
                // 
                this.CanBeSelected( false );
                return CanBeSelectedType.Extended == this.cachedCanBeSelected;
            }
        }

        #endregion // CanBeSelectedInAddRange

        #region GlyphPaddingResolved

        /// <summary>
        /// Returns the resolved GlyphPadding setting. The GlyphPadding setting spcifies
        /// number of pixels to pad the glyph areas with.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public int GlyphPaddingResolved
        {
            // Resolution order is: node override, then the nodes collection override, then the
            // control's override for this level, then the control-wide override. Only settings
            // that have been explicitly set (ShouldSerialize) count, and 0 is returned when none
            // is set.
            get
            {
                if ( this.HasOverride && this.overrideObj.ShouldSerializeGlyphPadding( ) )
                    return this.overrideObj.GlyphPadding;

                Override nodesOverride = this.GetNodesOverride( );
                if ( null != nodesOverride && nodesOverride.ShouldSerializeGlyphPadding( ) )
                    return nodesOverride.GlyphPadding;

                if ( null != this.owningControl )
                {
                    if ( this.owningControl.HasNodeLevelOverride( this.level ) 
                        && this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeGlyphPadding( ) )
                        return this.owningControl.NodeLevelOverrides[this.level].GlyphPadding;

                    if ( this.owningControl.HasOverride && this.owningControl.Override.ShouldSerializeGlyphPadding( ) )
                        return this.owningControl.Override.GlyphPadding;
                }

                return 0;
            }
        }

        #endregion // GlyphPaddingResolved

        #region CalcTargetHorizontalScrollPosition

        private int CalcTargetHorizontalScrollPosition(bool leftOnly, bool includeChildNodes)
        {
            Rectangle viewableArea = this.owningControl.ViewableArea;

            // If it's the left only then we don't care about the right and because
            // of that we don't need to consider the child nodes because the positioning
            // will be based against the left side since we're only concerned about node's 
            // left side being the left side.
            //
            UltraTreeNode lastVisibleChildNode = null;

            // With includeChildNodes false, there is no last visible child, so rightMost below
            // falls back to the node's own right edge.
            if (includeChildNodes && this.HasNodes)
                lastVisibleChildNode = this.nodes.LastVisibleNode;

            // Calculate the right most extent.
            //
            int rightExtent = 0;
            // When a visible child exists, rightExtent is filled in by CalcAllDescendantsHeight,
            // and that value becomes the right-most extent in the overload below.
            if (null != lastVisibleChildNode)
                this.CalcAllDescendantsHeight(ref rightExtent);

            Rectangle myBounds = this.Bounds;
            return this.CalcTargetHorizontalScrollPosition(leftOnly, ref viewableArea, lastVisibleChildNode, rightExtent, ref myBounds);
        }

        private int CalcTargetHorizontalScrollPosition(bool leftOnly, ref Rectangle viewableArea, UltraTreeNode lastVisibleChildNode, int rightExtent, ref Rectangle myBounds)
        {
            int delta = 0;
            // The right edge used is the node's own Right when there is no last visible child, and
            // otherwise the passed-in extent.
            int rightMost = null == lastVisibleChildNode 
                ? myBounds.Right : rightExtent;

            int hScrollPosition = this.owningControl.ScrollbarControl.HScrollPosition;

            if (myBounds.Left < viewableArea.Left)
                delta = myBounds.Left - viewableArea.Left;
            else if (rightMost > viewableArea.Right && !leftOnly)
            {
                delta = rightMost - viewableArea.Right;

                // Make sure that the part of the node that goes beyond the left edge
                // stays in. If the node is too wide, then the left portion of the
                // node should still be preserved because it contains the toggle
                // button which is what user should be aware of visually. So check
                // and reduce the delta in such a situation.
                //
                int deltaToLeft = myBounds.Left - viewableArea.Left;
                // The shift to the right is capped at the distance between the node's left edge
                // and the viewable left edge, so the toggle button stays in view. For example, if
                // the node extends 120 pixels past the right edge but its left edge is only 30
                // pixels inside, the delta is 30.
                delta = Math.Min( deltaToLeft, delta );
            }

            int newTarget;
            // Root-level nodes scroll fully back to 0 whenever any adjustment is needed. Deeper
            // nodes move by the delta, clamped to the scrollbar's Minimum and Maximum.
            if (0 == this.Level)
                newTarget = 0 != delta ? 0 : hScrollPosition;
            else if (delta > 0)
                newTarget = Math.Min(this.owningControl.ScrollbarControl.HorizontalScroll.Maximum,
                    hScrollPosition + delta);
            else if (delta < 0)
                newTarget = Math.Max(this.owningControl.ScrollbarControl.HorizontalScroll.Minimum,
                    hScrollPosition + delta);
            else
                newTarget = hScrollPosition;

            return newTarget;
        }

        #endregion // CalcTargetHorizontalScrollPosition

        #region ShouldDrawRoundedBorders

        internal bool ShouldDrawRoundedBorders()
        {
            return this.ShouldDrawRoundedBorders( this.IsHotTracking );
        }

        internal bool ShouldDrawRoundedBorders(bool isHotTracking)
        {
            UltraTree owningControl = this.Control;
            if (null == owningControl)
                return false;

            // Nodes that show columns never get rounded borders, whatever the display style.
            if ( this.ShowColumnsResolved )
                return false;

            // Only the WindowsVista style draws rounded borders, and only for a node that is
            // hot-tracked or drawn as selected.
            switch (owningControl.DisplayStyleResolved)
            {
                case UltraTreeDisplayStyle.Default:
                case UltraTreeDisplayStyle.Standard:
                    return false;
                case UltraTreeDisplayStyle.WindowsVista:
                    if (isHotTracking || this.ShouldDrawSelected)
                    	return true;
                    break;
            }
            return false;
        }

        #endregion // ShouldDrawRoundedBorders

        #region ShowToolTipStandard
        private void ShowToolTipStandard(System.Drawing.Rectangle requiredRect, int maxWidth, System.Drawing.Point point)
        {
            // Set the properties on the tooltip that change the way it's displayed.
            // 
            Infragistics.Win.ToolTip tip = this.owningControl.toolTip;
            // These properties are reset on every call because the Vista tooltip path sets the
            // shared tooltip to a borderless, image-only tooltip without app styling.
            tip.BorderStyle = UIElementBorderStyle.Default;
            tip.ToolTipImage = ToolTipImage.None;
            tip.CustomToolTipImage = null;
            tip.UseAppStyling = true;
            
            // If maxwidth is zero then show the tooltip without word wrapping
            // at the current mouse location.
            //
            if (0 == maxWidth)
            {
                owningControl.ToolTip.Show(point);
                return;
            }
            
            // The tooltip rectangle combines the required rectangle's location with the
            // constrained text size, in screen coordinates, so the wrapped text lines up with the
            // node's text.
            Rectangle screenRect = owningControl.RectangleToScreen(new Rectangle(requiredRect.Location, this.constrainedTextSize));

            tip.Show( screenRect, maxWidth, true, true, true, Rectangle.Empty, false, false );
        }
        #endregion //ShowToolTipStandard

        #region ShowToolTipWindowsVista

		/// <summary>
		/// The following implementation of the tooltip for highlighted nodes using the WindowsVista display style requires some explanation.
		/// Below is a brief list of the reasons that the implementation is necessary and the solution. The notes are listed in the order 
		/// that they should be reviewed to get a high level understanding the problem and its solution.
		/// 
		/// 1) Vista-styled nodes contain an element that is returned from TreeNodeUIElement.GetSelectableArea. This is so the popup 
		/// effect is visible, which extends beyond the bounds of the actual cell or node and wouldn't be part of the popup elements.
		/// 
		/// 2) A column's tooltip may overlap onto an adjacent column and would normally be suppressed by the tooltip of the node.
		/// 
		/// 3) In the case of a single column that is cell-clipped, the text would be invisible 
		/// (because the column would be too small to render any part of the text).
		/// 
		/// A rendered image of the node is provided to the tooltip because it removes the dependency of the layout manager of the tree.
		/// It has no knowledge of the columns of the node that is being rendered, which is essential if the tooltip is going to be shown
		/// over the rendered text for a node with columns. As well, it locks the tooltop from responding to changes in the node while 
		/// the tooltip is visible.
		/// </summary>
		private void ShowToolTipWindowsVista(System.Drawing.Rectangle rect, int maxWidth, System.Drawing.Point point)
		{
			// Without a node element, or without its selectable-area descendant, there is nothing
			// to render into an image, so the standard text tooltip is used.
			TreeNodeUIElement nodeElem = this.UIElement;
			if (nodeElem == null)
			{
				this.ShowToolTipStandard(rect, maxWidth, point);
				return;
			}

			NodeSelectableAreaUIElement cloneElem = nodeElem.GetDescendant(typeof(NodeSelectableAreaUIElement)) as NodeSelectableAreaUIElement;
			if (cloneElem == null)
			{
				this.ShowToolTipStandard(rect, maxWidth, point);
				return;
			}
            // Drawing the template element below can change this node's TextRectangle, so the
            // value is saved here and restored in the finally block.
            Rectangle oldTextRectangle = this.TextRectangle;

			// The Graphics and the transform matrix are released once the node has been drawn.
			Bitmap bmp = null;
			Graphics gBmp = null;
			System.Drawing.Drawing2D.Matrix matrixShift = null;

			try
			{
				// The image covers the selectable area, which can extend beyond the node's cell
				// bounds, rather than the rectangle that was passed in.
				rect = cloneElem.Rect;
				
				// The copy of this node needs to be rendered by a NodeSelectableAreaUIElement, so that its child elements are all painted.
				UIElement parentUIElement = nodeElem.ControlElement;
				NodeSelectableAreaUIElement elemTooltipTemplate;
				elemTooltipTemplate = new NodeSelectableAreaUIElement(parentUIElement);
				elemTooltipTemplate.IsToolTipElement = true;
				elemTooltipTemplate.InitializeNode(this);

				elemTooltipTemplate.Rect = rect;

				// Child elements need to be initialized, so that they will cover the node completely when the node is drawn.
				elemTooltipTemplate.VerifyChildElements();

				// Create the graphics object and shift the graphics object so the bitmap is drawn offscreen.
				bmp = new Bitmap(rect.Width, rect.Height);
				gBmp = System.Drawing.Graphics.FromImage(bmp);
				// The translation by (-X, -Y) maps the element's control coordinates onto the
				// bitmap's origin, so a rectangle at (40, 100) is drawn at (0, 0) of the bitmap.
				matrixShift = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, -rect.X, -rect.Y);

				gBmp.RenderingOrigin = new Point(rect.X, rect.Y);
				gBmp.Transform = matrixShift;
				elemTooltipTemplate.Draw(gBmp, rect, true, AlphaBlendMode.Optimized);
			}
			finally
			{
				// The bitmap is not disposed here, because the tooltip holds onto it as its custom
				// image after this method returns.
				if (gBmp != null)
					gBmp.Dispose();
				if (matrixShift != null)
					matrixShift.Dispose();
                this.TextRectangle = oldTextRectangle;
			}

			// Show the Tooltip at the selectable area for this node
			Rectangle screenRect = this.owningControl.RectangleToScreen(cloneElem.DrawingRect);
			Infragistics.Win.ToolTip tip = this.owningControl.toolTip;
			tip.BorderStyle = UIElementBorderStyle.None;
			// The text is cleared and the margins are set to zero so that only the rendered image
			// fills the tooltip at the node's exact bounds.
			tip.ToolTipText = string.Empty;
			tip.SetMargin(0, 0, 0, 0);
			tip.ToolTipImage = ToolTipImage.Custom;
			tip.CustomToolTipImage = bmp;
			tip.UseAppStyling = false;
			tip.Show(screenRect, false);
		}

        #endregion //ShowToolTipWindowsVista
        
        #region VerifyChildNodeCheckBoxSynchronization

        private void VerifyChildNodeCheckBoxSynchronization( HashSet<UltraTreeNode> affectedNodes )
        {
            if ( !this.IsSynchronizedCheckBox )
				return;

            CheckState checkedState = this.CheckedState;

            // An Indeterminate parent does not push a state down to its children. Only Checked or
            // Unchecked is copied to child nodes that resolve to SynchronizedCheckBox.
            if ( CheckState.Indeterminate != checkedState )
            {
				foreach ( UltraTreeNode node in this.Nodes )
                {
					if ( node.GetNodeStyleResolved( false ) == NodeStyle.SynchronizedCheckBox )
					{
						// A child is recorded in affectedNodes only when its state actually
						// changes. SetCheckState is still called for every synchronized child, so
						// the change can continue down the tree.
						if ( node.CheckedState != checkedState )
							affectedNodes.Add( node );

						node.SetCheckState( checkedState, affectedNodes, true, false );
					}
                }
            }
        }

        #endregion // VerifyChildNodeCheckBoxSynchronization

        #region VerifyParentNodeCheckBoxSynchronization

        internal void VerifyParentNodeCheckBoxSynchronization( HashSet<UltraTreeNode> affectedNodes )
        {
            if ( !this.IsSynchronizedCheckBox )
                return;

            UltraTreeNode parent = this.Parent;

			// The parent recomputes its state from its children only if it is synchronized itself.
			// A non-synchronized parent stops the upward propagation.
			if ( ( null != parent ) &&  parent.IsSynchronizedCheckBox )
				parent.VerifyCheckBoxSynchronization( affectedNodes );
        }

        #endregion // VerifyParentNodeCheckBoxSynchronization

        #region VerifyCheckBoxSynchronization

        internal void VerifyCheckBoxSynchronization( HashSet<UltraTreeNode> affectedNodes )
        {
            if ( !this.IsSynchronizedCheckBox )
				return;

            // A null resolved state means the child nodes give no state to apply, and the node is
            // left unchanged.
            CheckState? resolvedCheckState = this.Nodes.GetResolvedSynchronizedCheckState( );

            if ( resolvedCheckState != null )
                this.SetCheckState( resolvedCheckState.Value, affectedNodes, false, true );
        }

        private void VerifyCheckBoxSynchronization( CheckState originalCheckedState, bool synchChildren, bool synchParent, HashSet<UltraTreeNode> affectedNodes )
        {
			// If this node is a synchronized node then
			// sync the children and the parent
			//
			if ( this.IsSynchronizedCheckBox )
			{
				// if told to synch and child nodes the sync them
				//
				if ( synchChildren )
					this.VerifyChildNodeCheckBoxSynchronization( affectedNodes );

				// update parent nodes resolved check state
				//
                TreeNodesCollection parentCollection = this.ParentNodesCollection;
				// The parent collection's cached synchronized state is updated before the parent
				// is asked to resolve its state. The upward pass reads that cached state, so the
				// order matters.
				if ( parentCollection != null )
                    parentCollection.UpdateSynchronizedNodeCheckState( this, originalCheckedState );

				// if told to synch and parent nodes the sync them
				//
				if ( synchParent )
					this.VerifyParentNodeCheckBoxSynchronization( affectedNodes );
			}
        }

        #endregion // VerifyCheckBoxSynchronization
            
        #region CalculateNodeStyleResolved

        private NodeStyle CalculateNodeStyleResolved( )
        {
            NodeStyle resolvedStyle;

            // A node that shows columns always resolves to Standard, ahead of any override.
            // Otherwise the order is: node, nodes collection, level, and then the control.
            if ( this.ShowColumnsResolved )
                resolvedStyle = NodeStyle.Standard;
            else if ( this.HasOverride && this.overrideObj.ShouldSerializeNodeStyle( ) )
                resolvedStyle = this.overrideObj.NodeStyle;
            else
            {
                Override nodesOverride = this.GetNodesOverride( );
                if ( null != nodesOverride && nodesOverride.ShouldSerializeNodeStyle( ) )
                    resolvedStyle = nodesOverride.NodeStyle;
                else if ( null != this.owningControl
                    && this.owningControl.HasNodeLevelOverride( this.level ) 
                    && this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeNodeStyle( ) )
                    resolvedStyle = this.owningControl.NodeLevelOverrides[this.level].NodeStyle;
                else if ( null != this.owningControl )
                    resolvedStyle = this.owningControl.NodeStyleResolved;
                else
                    resolvedStyle = NodeStyle.Standard;
            }

            return resolvedStyle;
        }

        internal void InitializeLastNodeStyleResolved( bool recursive = false )
        {
            // The resolved style is cached here. With recursive set, the whole subtree is
            // refreshed depth-first.
            this.lastNodeStyleResolved = this.CalculateNodeStyleResolved( );

            if ( recursive )
            {
				foreach ( UltraTreeNode node in this.Nodes )
				{
					node.InitializeLastNodeStyleResolved( true );
				}
            }
        }
        #endregion // CalculateNodeStyleResolved

        #region FireAfterCheckSynchronization
        /// <summary>
		/// Fires the AfterCheckSynchronization if the Tree object is available to the node.
		/// </summary>
        private void FireAfterCheckSynchronization(HashSet<UltraTreeNode> affectedNodes)
		{
			UltraTree ultraTree = this.Control;

			if ( null != ultraTree )
				ultraTree.FireAfterCheckSynchronization( affectedNodes );
		}
		#endregion //FireAfterCheckSynchronization
		
		#region NotificationBadgeText

        /// <summary>
        /// Gets or sets the text displayed in the notification badge of the node.
        /// </summary>
        [Localizable(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTreeNode_P_NotificationBadgeText")]
        public string NotificationBadgeText
        {
            get
            {
                return this.notificationBadgeText;
            }
            set
            {
                // The comparison uses an ordinal string comparison, so setting the same text again
                // does not raise a property change notification.
                if (this.NotificationBadgeText != value)
                {
                    this.notificationBadgeText = value;

                    this.NotifyPropChange(PropertyIds.NotificationBadgeText);
                }
            }
        }

        #region ShouldSerializeNotificationBadgeText

        /// <summary>
        /// Returns true if the <see cref="NotificationBadgeText"/> has changed. Used internally by the Microsoft Visual Studio designer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeNotificationBadgeText()
        {
            // Both null and an empty string count as the default, so neither is serialized.
            return !string.IsNullOrEmpty(this.notificationBadgeText);
        }

        #endregion // ShouldSerializeNotificationBadgeText

        #region ResetNotificationBadgeText

        /// <summary>
        /// Resets <see cref="NotificationBadgeText"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNotificationBadgeText()
        {
            this.NotificationBadgeText = null;
        }

        #endregion 

        #endregion // NotificationBadgeText

        #region GetNotificationBadgeBounds

        /// <summary>
        /// Called to get the badge element's bounds. If this method returns an empty rectangle then the badge won't be displayed.
        /// </summary>
        protected virtual Rectangle GetNotificationBadgeBounds()
        {
            UIElement nodeUiElem = this.UIElement;
            if (null == nodeUiElem)
                return Rectangle.Empty;

            nodeUiElem = nodeUiElem.GetDescendant(typeof(NodeSelectableAreaUIElement));
            if (null == nodeUiElem)
                return Rectangle.Empty;

            Rectangle bounds = nodeUiElem.Rect;

            // The child elements are verified before the image and text descendants are looked up,
            // so their rectangles are current.
            nodeUiElem.VerifyChildElements();

            DisplayArea displayArea = ((INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea;
            switch (displayArea)
            {
                // Default and IconArea try the image first, then the text area. If neither is
                // found, the badge uses the whole selectable area. Any other display area also
                // falls back to the selectable area.
                case DisplayArea.Default:
                case DisplayArea.IconArea:
                {
					// First try to get the bounds of the image element. If image element isn't visible then
					// get the bounds of the text area element. If text area element isn't shown then, we'll
					// simply default to the area of the selectable area element.
					//
                    Rectangle r = this.GetImageArea();
                    if (r != Rectangle.Empty)
                        bounds = r;
                    else
                    {
                        r = this.GetTextArea();
                        if (r != Rectangle.Empty)
                            bounds = r;
                    }

                    break;
                }
                case DisplayArea.TextArea:
                {
                    Rectangle r = this.GetTextArea();
                    if (r != Rectangle.Empty)
                        bounds = r;
                    break;
                }
            }

            return bounds;
        }

        Rectangle INotificationBadgeProvider.GetNotificationBadgeBounds()
        {
            return this.GetNotificationBadgeBounds();
        }

		#region GetImageArea

		private Rectangle GetImageArea()
		{
			TreeNodeUIElement nodeElement = this.UIElement;
			if (nodeElement == null)
				return Rectangle.Empty;

			UIElement imageElem = nodeElement.GetDescendant(typeof(ImageUIElement));
			if (imageElem != null)
				return imageElem.Rect;

			return Rectangle.Empty;
		}

		#endregion //GetImageArea

		#region GetTextArea

		private Rectangle GetTextArea()
		{
			TreeNodeUIElement nodeElement = this.UIElement;
			if (nodeElement == null)
				return Rectangle.Empty;

			UIElement textElem = nodeElement.GetDescendant(typeof(TextUIElement));
			if (textElem != null)
				return textElem.Rect;

			return Rectangle.Empty;
		}

		#endregion //GetTextArea

        #endregion // GetNotificationBadgeBounds

        #region INotificationBadgeProvider Implementation

        Infragistics.Win.AppStyling.ComponentRole INotificationBadgeProvider.ComponentRole
        {
            get
            {
                UltraTree tree = this.Control;
                return null != tree ? tree.ComponentRole : null;
            }
        }

        INotificationBadgeSettingsOwner INotificationBadgeProvider.NotificationBadgeOwner
        {
            get { return null; }
        }

        string INotificationBadgeProvider.NotificationBadgeText
        {
            get { return this.NotificationBadgeText; }
        }

        NotificationBadgeSettingsResolved INotificationBadgeProvider.NotificationBadgeSettingsResolved
        {
            get 
            {
                // The resolved settings object is created lazily on first access and then reused
                // for the life of the node.
                if (null == this.notificationBadgeSettingsResolved)
                {
                    this.notificationBadgeSettingsResolved = new NodeNotificationBadgeSettingsResolved(this)
                    {
                        DefaultUIRoleName = UltraTreeApplicationStylingRole.TreeNodeNotificationBadge.ToString()
                    };
                }

                return this.notificationBadgeSettingsResolved;
            }
        }

        #endregion // INotificationBadgeProvider Implementation

        #region NodeUiaProviderStub

        /// <summary>
        /// Represents the UIA provider for the node.
        /// </summary>
        internal partial class NodeUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider
            , System.Windows.Automation.Provider.IExpandCollapseProvider
            , System.Windows.Automation.Provider.IToggleProvider
        {
            internal NodeUiaProviderStub( UltraTreeNode node ) : base( node )
            {
            }

            private TreeNodeUIElement TreeNodeUIElement
            {
                get 
                {
                    return this.Node.UIElement;
                }
            }

            /// <summary>
            /// Node for which this provider has been created.
            /// </summary>
            public UltraTreeNode Node
            {
                get 
                {
                    return this.Context as UltraTreeNode;
                }
            }

            private TreeNodeCellsCollection.TreeNodeCellsCollectionUiaProviderStub GetCellsCollectionUiaProviderStub()
            {
                if (!this.Node.ShowColumnsResolved)
                    return null;

                return this.Node.Cells.GetUiaProviderStub();
            }

            private UltraTreeNode.ColumnHeaderAreaUiaProviderStub GetColumnHeaderAreaUiaProviderStub()
            {
                return this.Node.GetColumnHeaderAreaUiaProviderStub( );
            }

            private ColumnHeaderAreaUIElement GetColumnHeaderAreaUIElement()
            {
                return this.Node.GetColumnHeaderAreaUIElement( );
            }

            private TreeNodesCollection.NodesCollectionUiaProviderStub GetNodesCollectionUiaProviderStub()
            {
                // The child collection is exposed to automation only when it has nodes and this
                // node is expanded. Collapsed children do not appear in the automation tree.
                if (this.Node.Nodes.Count == 0)
                    return null;

                if (!this.Node.Expanded)
                    return null;

                return this.Node.Nodes.GetUiaProviderStub();
            }

            private void SetNodeExpanded(bool expanded)
            {
                this.Node.Expanded = expanded;
            }

            internal string GetAutomationIDInternal()
            {
                return this.GetAutomationId( );
            }

            /// <summary>
            /// The ID chains the index of each ancestor from the root down, for example "[Node] 0,
            /// [Node] 2" for the third child of the first root. Indices are relative to siblings,
            /// so the ID changes when a node moves.
            /// </summary>
            internal static string BuildAutomationId( UltraTreeNode node )
            {
                string fmt = "[Node] {0}";
                string s = string.Format(fmt, node.Index.ToString());

                UltraTreeNode parent = node.parent;
                if (null != parent)
                {
                    s = BuildAutomationId(parent) + ", " + s;
                }

                return s;
            }

            /// <summary>
            /// Creates automation id.
            /// </summary>
            /// <returns>Automation id for the node.</returns>
            protected override string CreateAutomationId()
            {
                return BuildAutomationId( this.Node );
            }

            /// <summary>
            /// Returns the bounding rectangle for the node.
            /// </summary>
            /// <returns>Bounding rectangle for the node.</returns>
            public override Rectangle GetBoundingRectangle()
            {
                UltraTreeNode node = this.Node;

                UIElement uiElem = this.TreeNodeUIElement;
                if ( null != uiElem )
                {
                    Control control = uiElem.Control;
                    // An empty rectangle is returned when the element or its control is missing or
                    // being disposed, because RectangleToScreen needs a live handle.
                    if ( null != control && ! control.Disposing && ! control.IsDisposed )
                    {
                        Rectangle rect = uiElem.DrawingRect;

                        // When a column header area is shown for this node, it is included in the
                        // bounds, because it is exposed as one of the node's automation children.
                        ColumnHeaderAreaUIElement colHeaderAreaElem = this.GetColumnHeaderAreaUIElement( );
                        if ( null != colHeaderAreaElem )
                            rect = Rectangle.Union( rect, colHeaderAreaElem.DrawingRect );

                        return control.RectangleToScreen( rect );
                    }
                }
                
                return Rectangle.Empty;
            }

            /// <summary>
            /// Returns data item (<see cref="System.Windows.Automation.ControlType.DataItem"/>) control type.
            /// </summary>
            /// <returns>data item control type.</returns>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.DataItem;
            }
            
            /// <summary>
            /// Returns node's text.
            /// </summary>
            /// <returns>Node's text.</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName( this.Node );
            }

            internal static string GetDefaultName( UltraTreeNode node )
            {
                return node.Text;
            }

            /// <summary>
            /// Gets the first child.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // The children are ordered as column header area, then cells, then child nodes.
                // GetLastChild and NavigateChildren must walk the same order in reverse and
                // forward directions.
                ColumnHeaderAreaUiaProviderStub cahStub = this.GetColumnHeaderAreaUiaProviderStub();
                if (null != cahStub)
                    return cahStub.Provider;

                var cellsStub = this.GetCellsCollectionUiaProviderStub();
                if (null != cellsStub)
                    return cellsStub.Provider;

                var nodesStub = this.GetNodesCollectionUiaProviderStub();
                if (null != nodesStub)
                    return nodesStub.Provider;

                return null;
            }

            /// <summary>
            /// Gets the last child.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                var nodesStub = this.GetNodesCollectionUiaProviderStub();
                if (null != nodesStub)
                    return nodesStub.Provider;

                var cellsStub = this.GetCellsCollectionUiaProviderStub();
                if (null != cellsStub)
                    return cellsStub.Provider;

                ColumnHeaderAreaUiaProviderStub cahStub = this.GetColumnHeaderAreaUiaProviderStub();
                if (null != cahStub)
                    return cahStub.Provider;

                return null;
            }

            /// <summary>
            /// Returns the fragment root.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraTree ultraTree = this.Node.Control;
                if (null == ultraTree)
                    return null;

                return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(ultraTree.UIElement);
            }

            /// <summary>
            /// Returns true if the node is enabled.
            /// </summary>
            /// <returns>true if the node is enabled.</returns>
            protected override bool GetIsEnabled()
            {
                return this.Node.EnabledResolved;
            }
            
            /// <summary>
            /// Returns true as tree nodes are keyboard focusable.
            /// </summary>
            /// <returns>true, as tree nodes are keyboard focusable.</returns>
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }

            /// <summary>
            /// Returns tree control.
            /// </summary>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return this.Node.Control;
            }

            /// <summary>
            /// Gets the provider of the nodes collection that contains the node.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                // This assumes the node belongs to a collection. ParentNodesCollection is
                // dereferenced without a null check.
                return this.Node.ParentNodesCollection.GetUiaProviderStub().Provider;
            }

            /// <summary>
            /// Overridden. Returns certain patterns.
            /// </summary>
            public override object GetPatternProvider(AutomationPatternIds patternId)
            {
				// The Toggle pattern is offered only for node styles that show a check box or
				// option button. For other styles, null is returned rather than the base class's
				// result.
				if (patternId == AutomationPatternIds.TogglePatternId)
				{
					switch (this.Node.NodeStyleResolved)
					{
						case NodeStyle.CheckBox:
						case NodeStyle.OptionButton:
						case NodeStyle.CheckBoxTriState:
						case NodeStyle.SynchronizedCheckBox:
							return this;
					}
					return null;
				}
				return base.GetPatternProvider(patternId);
            }

            /// <summary>
            /// Returns the sibling child.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub childStub, bool forward)
            {
                UltraTreeNode node = this.Node;

                if (childStub is UltraTreeNode.ColumnHeaderAreaUiaProviderStub)
                {
                    if (!forward)
                        return null;

                    var cellsStub = this.GetCellsCollectionUiaProviderStub();
                    if (null != cellsStub)
                        return cellsStub.Provider;

                    var nodesStub = this.GetNodesCollectionUiaProviderStub();
                    if (null != nodesStub)
                        return nodesStub.Provider;

                    return null;
                }

                if (childStub is TreeNodeCellsCollection.TreeNodeCellsCollectionUiaProviderStub)
                {
                    if (forward)
                    {
                        TreeNodesCollection.NodesCollectionUiaProviderStub nodesStub = this.GetNodesCollectionUiaProviderStub();
                        if (null != nodesStub)
                            return nodesStub.Provider;
                    }
                    else
                    {
                        var cahStub = this.GetColumnHeaderAreaUiaProviderStub();
                        if (null != cahStub)
                            return cahStub.Provider;
                    }

                    return null;
                }

                if (childStub is TreeNodesCollection.NodesCollectionUiaProviderStub)
                {
                    if (forward)
                        return null;

                    var cellsStub = this.GetCellsCollectionUiaProviderStub();
                    if (null != cellsStub)
                        return cellsStub.Provider;

                    var cahStub = this.GetColumnHeaderAreaUiaProviderStub();
                    if (null != cahStub)
                        return cahStub.Provider;

                    return null;
                }

                return null;
            }

            #region IScrollItemProvider Members

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                UltraTree ultraTree = this.Node.Control;
                // This requires the node to belong to a tree. The control is used without a null
                // check.
                ultraTree.ScrollNodeIntoView(this.Node, true);
            }

            #endregion // IScrollItemProvider Members

            #region IExpandCollapseProvider Members

            void System.Windows.Automation.Provider.IExpandCollapseProvider.Collapse()
            {
                this.SetNodeExpanded(false);
            }

            void System.Windows.Automation.Provider.IExpandCollapseProvider.Expand()
            {
                this.SetNodeExpanded(true);
            }

            System.Windows.Automation.ExpandCollapseState System.Windows.Automation.Provider.IExpandCollapseProvider.ExpandCollapseState
            {
                get 
                {
                    return  (this.Node.Expanded ? 
                        System.Windows.Automation.ExpandCollapseState.Expanded 
                        : System.Windows.Automation.ExpandCollapseState.Collapsed);
                }
            }

#endregion // IExpandCollapseProvider Members

        }

        #endregion // NodeUiaProviderStub
    }
}
