/*
 * Resolves a tree node's effective settings and answers layout, selection and tooltip questions
 * for it. Most resolved properties search in a fixed order: the node's own override, the override
 * of the collection holding it, the control's override for the node's level, and the control's
 * override or resolved value, with a hard-coded default when nothing was set. ShouldSerialize
 * calls serve as the test for "explicitly set" at each step. Layout queries read the owning
 * control's visible nodes array through VisibleIndex, which rebuilds that array when it is marked
 * dirty. Selection eligibility and measured text size are cached on the node and recomputed only
 * when a version counter changes or the cached size is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

// Infragistics.Win.UltraWinTree.UltraTreeNode
namespace Infragistics.Win.UltraWinTree
{
    public partial class UltraTreeNode : KeyedSubObjectBase,
        System.Runtime.Serialization.ISerializable,
        System.ICloneable,
        System.IComparable,
        ISelectableItem,
        System.Runtime.Serialization.IDeserializationCallback,
        Infragistics.Win.Notifications.INotificationBadgeProvider
    {

        /// <summary>
        /// Called when the object is deserialized.
        /// </summary>
        /// <param name="sender">Provides access to the Serialization architecture.</param>
        /// <remarks>This method is called when the object to which it applies has been completely
        /// deserialized via the Serialization architecture.</remarks>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
        {
            // Hook up event handlers to the collection and Override objects
            if (this.nodes != null)
            this.nodes.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // The nodes collection, this override and both image lists are each hooked to the same
            // SubObjectPropChangeHandler, so that property changes on them reach this node after
            // deserialization. Any of them that is null is skipped.
            if (this.overrideObj != null)
                this.overrideObj.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.leftImages != null)
                this.leftImages.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.rightImages != null)
                this.rightImages.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            // Setting the node one below the control's MetricsVersion means it can never match the
            // control's current value. For example, a control at version 7 leaves the node at 6.
            // With no owning control the node's version is 0.
            this.metricsVersion = this.owningControl == null ? 0 : this.owningControl.MetricsVersion - 1;

            // The virtual hook runs last, so derived classes see a node whose sub-objects are
            // already wired up.
            this.OnDeserialization();
        }

        /// <summary>
        /// Called after the the UltraTreeNode has been deserialized.
        /// </summary>
        protected virtual void OnDeserialization()
        {
        }

        /// <summary>
        /// A node can be activated only if the control has not marked it for deletion, it is
        /// enabled, and it resolves as visible. The checks run in that order, and the first failing
        /// check returns false.
        /// </summary>
        internal bool IsActivateable
        {
            get
            {
                if (this.owningControl != null && this.owningControl.IsMarkedForDeletion(this))
                    return false;

                if (!this.Enabled)
                    return false;

                return this.VisibleResolved;
            }
        }

        /// <summary>
        /// Steps repeatedly in the given direction from this node and returns the first sibling
        /// that passes IsActivateable. It returns null when the siblings run out. The starting node
        /// itself is never returned.
        /// </summary>
        internal UltraTreeNode GetActivateableSibling(NodePosition nodePosition)
        {
            UltraTreeNode node = null;

            node = this.GetSibling(nodePosition);

            while (node != null)
            {
                if (node.IsActivateable)
                    return node;

                node = node.GetSibling(nodePosition);
            }

            return null;
        }

        /// <summary>
        /// Treats the request as programmatic, so a node whose Visible flag is false can still
        /// qualify as long as it is enabled and its selection type is not None.
        /// </summary>
        internal bool CanBeSelected(bool clearExistingSelection)
        {
            return this.CanBeSelected(clearExistingSelection, true);
        }

        /// <summary>
        /// Returns false with no owning control. The part that depends only on the node (enabled,
        /// visible, resolved selection type) is cached in cachedCanBeSelected. The parts that
        /// depend on the current selection are evaluated on every call.
        /// </summary>
        internal bool CanBeSelected(bool clearExistingSelection, bool programmatic)
        {
            if (this.owningControl == null)
                return false;

            SelectedNodesCollection selectedNodes = this.owningControl.SelectedNodes;

            // When the new node is added to the existing selection and the control forbids mixing
            // collections, the node must share a parent collection with the first selected node.
            // This check runs before the cache because it depends on the selection, not on the
            // node.
            if (!clearExistingSelection &&
                !this.owningControl.CanSelectAcrossCollections &&
                selectedNodes.Count > 0 &&
                selectedNodes[0].ParentNodesCollection != this.ParentNodesCollection)
                return false;

            int currentVersion = this.owningControl.CanBeSelectedVersion;

            // The cached category is rebuilt only when the control's CanBeSelectedVersion differs
            // from the value this node last saw. Bumping that counter on the control invalidates
            // every node's cache at once.
            if (this.canBeSelectedVersion != currentVersion)
            {
                // A disabled node can never be selected. A node whose own Visible flag is false is
                // blocked only for user-driven selection; programmatic selection skips that test.
                if (!this.EnabledResolved ||
                    (!this.Visible && !programmatic))
                {
                    this.cachedCanBeSelected = CanBeSelectedType.None;
                }
                else
                {
                    // Collapses the resolved selection type into three categories. None maps to
                    // None, Extended and ExtendedAutoDrag both map to Extended, and every other
                    // value maps to Single.
                    SelectType selectType = this.SelectionTypeResolved;

                    if (selectType == SelectType.None)
                        this.cachedCanBeSelected = CanBeSelectedType.None;
                    else if (selectType == SelectType.Extended || selectType == SelectType.ExtendedAutoDrag)
                        this.cachedCanBeSelected = CanBeSelectedType.Extended;
                    else
                        this.cachedCanBeSelected = CanBeSelectedType.Single;
                }
            }

            switch (this.cachedCanBeSelected)
            {
                case CanBeSelectedType.None:
                return false;

                // Single selection is allowed when the existing selection is being cleared, when
                // nothing is selected, or when the first selected node is in the same collection.
                // For example, with one node selected under another parent and
                // clearExistingSelection false, the result is false.
                case CanBeSelectedType.Single:
                    return (clearExistingSelection ||
                        selectedNodes.Count == 0 ||
                        selectedNodes[0].ParentNodesCollection == this.ParentNodesCollection);

                case CanBeSelectedType.Extended:
                return true;
            }

            return true;
        }

        /// <summary>
        /// Looks up the selection type in this order: the parent collection's override, the
        /// override for this node's level, then the control's override, and finally Single. The
        /// node's own override is not part of this chain. The control's SelectionBehavior can
        /// override the per-collection values.
        /// </summary>
        internal SelectType SelectionTypeResolved
        {
            get
            {
                Override parentOverride = this.ParentNodesCollection != null && this.ParentNodesCollection.HasOverride ? this.ParentNodesCollection.Override : null;
                SelectType parentSelectType = parentOverride != null ? parentOverride.SelectionType : SelectType.Default;

                Override levelOverride = this.owningControl != null && this.owningControl.HasNodeLevelOverride(this.level) ? this.owningControl.NodeLevelOverrides[this.level] : null;
                SelectType levelSelectType = levelOverride != null ? levelOverride.SelectionType : SelectType.Default;

                SelectionBehavior behavior = this.owningControl != null ? this.owningControl.SelectionBehavior : SelectionBehavior.Default;
                if (behavior != SelectionBehavior.Default)
                {
                    // Whenever SelectionBehavior is not Default, an explicit None still wins. That
                    // applies to None set on the parent collection, and to None set on the level
                    // when the parent collection left the value at Default. For example, a level
                    // set to None under ExtendedAcrossCollections gives None, not Extended.
                    if (parentSelectType == SelectType.None || (parentSelectType == SelectType.Default && levelSelectType == SelectType.None))
                        return SelectType.None;
                }

                // The across-collections behaviors force Extended or ExtendedAutoDrag for every
                // node that was not turned off by the check above, regardless of the collection
                // and level settings.
                if (behavior == SelectionBehavior.ExtendedAcrossCollections)
                    return SelectType.Extended;

                if (behavior == SelectionBehavior.ExtendedAutoDragAcrossCollections)
                    return SelectType.ExtendedAutoDrag;

                if (parentSelectType != SelectType.Default)
                    return parentSelectType;

                if (levelSelectType != SelectType.Default)
                    return levelSelectType;

                Override controlOverride = this.owningControl != null && this.owningControl.HasOverride ? this.owningControl.Override : null;
                SelectType controlSelectType = controlOverride != null ? controlOverride.SelectionType : SelectType.Default;

                if (controlSelectType != SelectType.Default)
                    return controlSelectType;

                // Single is the fallback when no collection, level or control override sets a
                // selection type, including when there is no owning control.
                return SelectType.Single;
            }
        }

        #region Resolved properties

        /// <summary>
        /// Indicates if the background of the node's <see cref="Infragistics.Win.UltraWinTree.UltraTreeNode.LeftImages">LeftImages</see>
        /// and <see cref="Infragistics.Win.UltraWinTree.UltraTreeNode.RightImages">RightImages</see> is rendered using the
        /// background of the node (true), or with transparency (false). Calling this method will resolve what the
        /// <see cref="Infragistics.Win.UltraWinTree.UltraTreeNode">UltraTreeNode</see> actually is determined by resolving the hierarchy.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNodeTypeConverter_P_DrawImageBackgroundResolved")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean DrawImageBackgroundResolved
        {
            // Returns the first DrawImageBackground value that is explicitly set. The search runs
            // through the node override, then the nodes override, then the level override. After
            // that it uses the control's own resolved value. It returns False only when the node
            // has no owning control.
            get
            {
                if (this.HasOverride && this.overrideObj.ShouldSerializeDrawImageBackground())
                    return this.overrideObj.DrawImageBackground;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeDrawImageBackground())
                    return nodesOverride.DrawImageBackground;

                if (this.owningControl != null && this.owningControl.HasNodeLevelOverride(this.level) && this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeDrawImageBackground())
                    return this.owningControl.NodeLevelOverrides[this.level].DrawImageBackground;

                if (this.owningControl != null)
                    return this.owningControl.DrawImageBackgroundResolved;

                return DefaultableBoolean.False;
            }
        }

        #endregion Resolved properties

        #region Internal Properties

        /// <summary>
        /// Reading the index first rebuilds the control's visible nodes list if it is dirty, so the
        /// value returned matches the current expand and visibility state. A value of -1 marks a
        /// node that is not in that list.
        /// </summary>
        internal int VisibleIndex
        {
            get
            {
                if (this.owningControl != null &&
                    this.owningControl.VisibleNodesManager.IsDirty)
                {
                    this.owningControl.VisibleNodesManager.Reinitialize();
                }

                return this.visibleIndex;
            }
            set
            {
                // Any change of position resets cachedOverallTop to -1, so the node's stored
                // overall top is not reused once its visible index has changed.
                this.visibleIndex = value;
                this.cachedOverallTop = -1;
            }
        }

        /// <summary>
        /// If this node is contained by a <see cref="Infragistics.Win.UltraWinTree.UltraTree">UltraTree</see> control and
        /// has been rendered on the screen, this property will return the <see cref="Infragistics.Win.UltraWinTree.TreeNodeUIElement">TreeNodeUIElement</see>
        /// that represents this node on the display.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNodeUIElement UIElement
        {
            get
            {
                // Each link in this null-conditional chain can be missing: no owning control, no
                // main element, or no node client area. In any of those cases the property returns
                // null rather than throwing.
                NodeClientAreaUIElement nodeClientAreaUIElement = this.owningControl?.UIElement?.NodeClientAreaUIElement;
                if (nodeClientAreaUIElement == null)
                    return null;

                return nodeClientAreaUIElement.GetNodeElement(this);
            }
        }

        internal bool IsFirstViewableNode
        {
            get
            {
                // The first entry of the control's visible nodes array is the first viewable node.
                // A node outside a control is never first.
                return this.owningControl != null && this.VisibleIndex == 0;
            }
        }

        internal bool IsLastViewableNode
        {
            get
            {
                // Compares this node's position with the last slot of the control's visible nodes
                // array.
                return this.owningControl != null && this.VisibleIndex == this.owningControl.VisibleNodesArray.Count - 1;
            }
        }

        /// <summary>
        /// Decides whether this node is the last sibling that is visible within the control's
        /// viewable area. It works from vertical positions, so a sibling that is scrolled out below
        /// the bottom edge does not count.
        /// </summary>
        internal bool IsLastVisibleSibling
        {
            get
            {
                // if this is the last viewable node then return true
                if (this.IsLastViewableNode)
                    return true;

                if (this.VisibleIndex == -1)
                    return false;

                // A node whose top lies above or below the viewable area cannot be the last
                // visible sibling, so it returns false without examining siblings.
                if (this.owningControl != null)
                {
                    // If the top of this node is not within the viewable range then return false 
                    if (this.VerticalPosition < this.owningControl.ViewableArea.Top ||
                        this.VerticalPosition > this.owningControl.ViewableArea.Bottom)
                        return false;

                    UltraTreeNode tempNode             = null;
                    int           viewableAreaBottom   = this.owningControl.ViewableArea.Bottom;

                    // if this is a root node then just check for the next root node
                    if (this.level == 0)
                    {
                        // loop over the viewable nodes starting with the node just after this one
                        // looking for a root node
                        for (int i = this.VisibleIndex + 1; i < this.owningControl.VisibleNodesArray.Count; i++)
                        {
                            // Root nodes share no parent collection in this path, so the scan
                            // looks for any later visible node at level 0. If it finds one, this
                            // node is not the last root.
                            tempNode = this.owningControl.VisibleNodesArray[i] as UltraTreeNode;

                            if (tempNode.Level == this.level)
                                return false;
                        }

                        // if we got this far then it's the last one
                        return true;
                    }

                    // if this node is the last node in it's sibling collection then it is the last visible sibling
                    if (this.ParentNodesCollection.Count == 1)
                       return true;

                    // loop all the nodes in the parent's collection just after this one to see if
                    // the node immediately following this node is viewable
                    for (int i = Index + 1; i < this.ParentNodesCollection.Count; i++)
                    {
                        // Later siblings with a visible index of -1 are not in the visible list
                        // (for example, they are hidden), so they are skipped. The first sibling
                        // that is in the list decides the answer from its vertical position.
                        tempNode = this.ParentNodesCollection[i];

                        if (tempNode.VisibleIndex != -1)
                        {
                            // a sibling above the bottom of the viewable area means
                            // this is not the last visible sibling, one below it means
                            // it is; a sibling right at the bottom keeps us looking
                            //
                            if (tempNode.VerticalPosition < viewableAreaBottom)
                              return false;
                            else if (tempNode.VerticalPosition > viewableAreaBottom)
                              return true;
                        }
                    }

                    // if we still havent found any siblings this must be the last one
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the visible index of the control's top node as the start of the displayed range. It
        /// falls back to 0 when there is no control or no top node.
        /// </summary>
        internal bool IsFirstVisibleNodeInIsland
        {
            get
            {
                int topNodeVisibleIndex = this.owningControl == null || this.owningControl.TopNode == null ? 0 : this.owningControl.TopNode.VisibleIndex;

                return this.IsFirstVisibleNodeInIslandHelper(topNodeVisibleIndex);
            }
        }

        /// <summary>
        /// An island is a run of consecutive visible nodes at the same level. This node starts one
        /// if it is the top displayed node, or if the node just before it in the visible array is
        /// at a different level.
        /// </summary>
        internal bool IsFirstVisibleNodeInIslandHelper(int topNodeVisibleIndex)
        {
            if (this.owningControl == null ||
                this.owningControl.VisibleNodesArray.Count == 0)
                return false;

            int visibleIndex = this.VisibleIndex;

            // At visible index 0 there is no previous node, so only the top-node comparison below
            // can make the result true.
            UltraTreeNode previousNode = visibleIndex > 0 ?
                this.owningControl.VisibleNodesArray[visibleIndex - 1] as UltraTreeNode :
                null;

            bool skippedLevel = false;

            if (previousNode != null)
            {
                // A level change between the previous visible node and this one means this node
                // starts a new island. For example, a child at level 1 that directly follows its
                // parent at level 0 starts an island.
                if (previousNode.Level != this.Level)
                {
                    skippedLevel = true;
                }
                else
                {
                    for (int i = topNodeVisibleIndex; i < visibleIndex; i++)
                    {
                        UltraTreeNode node = this.owningControl.VisibleNodesArray[i] as UltraTreeNode;
                        if (node.Level == this.Level)
                        {
                            skippedLevel = false;
                            break;
                        }
                    }
                }
            }

            // return true if this is the first viewable node or there are 
            // nodes in between this one and the previous one
            if (visibleIndex == topNodeVisibleIndex || skippedLevel)
                return true;

            // In the free-form view style, a previous node that carries its own column set with
            // columns also ends its island. In that case the node after it starts a new island,
            // even at the same level.
            if (this.owningControl.IsViewStyleFreeForm &&
                previousNode != null && previousNode.HasOverride && previousNode.Override.HasColumnSet &&
                previousNode.Override.ColumnSet.HasColumns)
                return true;

            return false;
        }

        /// <summary>
        /// Mirrors IsFirstVisibleNodeInIsland from the other side. It reports whether the next
        /// visible node belongs to a different island, judged by level, resolved display column
        /// set, or individual column sets in the free-form view.
        /// </summary>
        internal bool IsLastVisibleNodeBeforeNewIsland
        {
            get
            {
                // Excluding the last viewable node also guarantees that visibleIndex + 1 below is
                // a valid slot in the visible nodes array.
                if (this.owningControl == null ||
                    this.owningControl.VisibleNodesArray.Count == 0 ||
                    this.IsLastViewableNode)
                    return false;

                if (!this.Visible)
                    return false;



                int visibleIndex = this.VisibleIndex;

                UltraTreeNode nextNode = this.owningControl.VisibleNodesArray[visibleIndex + 1] as UltraTreeNode;

                // A change of level, or a different resolved column set, between this node and the
                // next visible node closes the current island. For example, a node at level 2
                // followed by one at level 1 returns true.
                if (nextNode == null || nextNode.Level != this.Level || this.DisplayColumnSetResolved != nextNode.DisplayColumnSetResolved)
                    return true;

				// In the free-form view, two neighbours that each have their own column set are
				// split into separate islands, even when their levels and resolved column sets
				// match.
				if (this.owningControl.IsViewStyleFreeForm &&
					this.HasOverride && this.Override.HasColumnSet &&
					nextNode.HasOverride && nextNode.Override.HasColumnSet)
					return true;

                return false;
            }
        }

        /// <summary>
        /// Reports whether no later sibling is currently displayed. It does not look at scroll
        /// position. Returns false for a node that has no parent collection.
        /// </summary>
        internal bool IsLastViewableSibling
        {
            get
            {
                TreeNodesCollection siblings = this.ParentNodesCollection;

                if (null == siblings)
                    return false;

                int visibleIndex = this.VisibleIndex;

                // if the manager is initializing then use the visible flag of the
                // siblings after the current node
                if (null != this.owningControl && this.owningControl.VisibleNodesManager.IsInitializing)
                {
                    // While the visible nodes manager is still initializing, visible indexes
                    // cannot be relied on, so the raw visible flag of each later sibling is
                    // checked instead.
                    int count = siblings.Count;
                    int index = this.Index;

                    // if this the last node then just return true
                    if (index < count - 1)
                    {
                        // any visible sibling after this node means this one is not the last
                        for (int i = index + 1; i < count; i++)
                        {
                            UltraTreeNode node = siblings[i];

                            if (node.visible)
                                return false;
                        }
                    }

                    return true;
                }

                // otherwise, iterate the siblings after this one and compare their visible
                // indexes with the visible index of this node. if any are greater, then
                // this node is not the last visible sibling
                int totalCount = siblings.Count;
                // Reads each sibling's visibleIndex field directly, which does not trigger a
                // rebuild of the visible list. For example, if this node is at index 5, a later
                // sibling at 9 makes the result false, while a collapsed sibling at -1 is ignored.
                for (int i = this.Index + 1; i < totalCount; i++)
                {
                    // Siblings are fetched by position through GetNodeWithoutVerification rather
                    // than through the collection's indexer.
                    UltraTreeNode node = siblings.GetNodeWithoutVerification(i);

                    if (node.visibleIndex >= visibleIndex)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Being re-added to a collection runs the same setup as a first addition.
        /// </summary>
        internal void OnReAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase collection)
        {
            this.OnAddedToCollection(collection);
        }


        #region EditorResolved

        /// <summary>
        /// Resolved version of the Editor property. Will return null if UseEditorResolved is false
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EmbeddableEditorBase EditorResolved
        {
            // Returns null whenever UseEditorResolved is false. Otherwise the first non-null
            // editor wins, in this order: the node override, the nodes override, the level
            // override, then the control's EditorResolved. The control's DefaultEditor is the
            // final fallback, so any node with a control and editors enabled gets an editor.
            get
            {
                if (!this.UseEditorResolved)
                    return null;

                EmbeddableEditorBase editor;

                // check this node's override, if any.
                if (this.HasOverride)
                {
                    editor = this.overrideObj.EditorResolved;
                    if (editor != null)
                        return editor;
                }

                Override nodesOverride = this.GetNodesOverride();
                if (null != nodesOverride)
                {
                    editor = nodesOverride.EditorResolved;
                    if (null != editor)
                        return editor;
                }

                // Without an owning control there are no level overrides and no default editor, so
                // the search ends here with null.
                if (this.owningControl == null)
                    return null;

                if (this.owningControl.HasNodeLevelOverride(this.level))
                {
                    editor = this.owningControl.NodeLevelOverrides[this.level].EditorResolved;
                    if (editor != null)
                        return editor;
                }

                // check the control's Editor property
                editor = this.owningControl.EditorResolved;
                if (editor != null)
                    return editor;

                return this.owningControl.DefaultEditor;
            }
        }
        #endregion	//EditorResolved

        ///<summary>Resolved version of the NodeSpacingBefore property. If NodeSpacingBefore is not explicitly set for this node, it will be the value of NodeSpacingBefore for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NodeSpacingBeforeResolved
        {
            // Returns the first explicitly set value from the node override, the nodes override,
            // the level override, and the control override, in that order. If none of them sets a
            // value, it returns 0.
            get
            {
                if (this.HasOverride &&
                    this.overrideObj.ShouldSerializeNodeSpacingBefore())
                    return this.overrideObj.NodeSpacingBefore;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeNodeSpacingBefore())
                    return nodesOverride.NodeSpacingBefore;

                if (this.owningControl != null)
                {
                    if (this.owningControl.HasNodeLevelOverride(this.level) &&
                        this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeNodeSpacingBefore())
                        return this.owningControl.NodeLevelOverrides[this.level].NodeSpacingBefore;

                    if (this.owningControl.HasOverride &&
                        this.owningControl.Override.ShouldSerializeNodeSpacingBefore())
                        return this.owningControl.Override.NodeSpacingBefore;
                }

                return 0;
            }
        }

        ///<summary>Resolved version of the NodeSpacingAfter property. If NodeSpacingAfter is not explicitly set for this node, it will be the value of NodeSpacingAfter for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NodeSpacingAfterResolved
        {
            get
            {
                // The raw after-spacing is the unadjusted value. One extra pixel is added when
                // needed to make the total row height even.
                int spacing = this.NodeSpacingAfterResolvedRaw;

                int heightResolved = this.NodeSpacingBeforeResolved + this.ItemHeightResolved + spacing;
                // For example, 2 before + 17 item height + 0 after gives 19, which is odd, so the
                // spacing becomes 1 and the row height becomes 20. With 2 + 18 + 0 the total is
                // already even and the spacing stays 0.
                if (heightResolved % 2 > 0)
                    spacing += 1;

                return spacing;
            }
        }

        ///<summary>Resolved version of the MaxLabelHeight property. If MaxLabelHeight is not explicitly set for this node, it will be the value of MaxLabelHeight for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxLabelHeightResolved
        {
            // Searches the same four override levels as the spacing properties. It returns 0 when
            // no level sets a value.
            get
            {
                if (this.HasOverride &&
                    this.overrideObj.ShouldSerializeMaxLabelHeight())
                    return this.overrideObj.MaxLabelHeight;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeMaxLabelHeight())
                    return nodesOverride.MaxLabelHeight;

                if (this.owningControl != null)
                {
                    if (this.owningControl.HasNodeLevelOverride(this.level) &&
                        this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeMaxLabelHeight())
                        return this.owningControl.NodeLevelOverrides[this.level].MaxLabelHeight;

                    if (this.owningControl.HasOverride &&
                        this.owningControl.Override.ShouldSerializeMaxLabelHeight())
                        return this.owningControl.Override.MaxLabelHeight;
                }

                return 0;
            }
        }

        ///<summary>Resolved version of the MaxLabelWidth property. If MaxLabelWidth is not explicitly set for this node, it will be the value of MaxLabelWidth for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxLabelWidthResolved
        {
            // A result of 0 means no width limit. ShowTooltipIfNeeded relies on this: with 0 it
            // compares against the full unconstrained text width.
            get
            {
                if (this.HasOverride &&
                    this.overrideObj.ShouldSerializeMaxLabelWidth())
                    return this.overrideObj.MaxLabelWidth;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeMaxLabelWidth())
                    return nodesOverride.MaxLabelWidth;

                if (this.owningControl != null)
                {
                    if (this.owningControl.HasNodeLevelOverride(this.level) &&
                        this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeMaxLabelWidth())
                        return this.owningControl.NodeLevelOverrides[this.level].MaxLabelWidth;

                    if (this.owningControl.HasOverride &&
                        this.owningControl.Override.ShouldSerializeMaxLabelWidth())
                        return this.owningControl.Override.MaxLabelWidth;
                }

                return 0;
            }
        }

        ///<summary>Resolved version of the Multiline property. If Multiline is not explicitly set for this node, it will be the value of Multiline for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultilineResolved
        {
            // Only an explicit True at the first level that sets Multiline makes the result true.
            // An explicit False at a lower level stops the search and yields false. If no level
            // sets a value, the result is false.
            get
            {
                if (this.HasOverride &&
                    this.overrideObj.ShouldSerializeMultiline())
                    return this.overrideObj.Multiline == DefaultableBoolean.True;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeMultiline())
                    return nodesOverride.Multiline == DefaultableBoolean.True;

                if (this.owningControl != null)
                {
                    if (this.owningControl.HasNodeLevelOverride(this.level) &&
                        this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeMultiline())
                        return this.owningControl.NodeLevelOverrides[this.level].Multiline == DefaultableBoolean.True;

                    if (this.owningControl.HasOverride &&
                        this.owningControl.Override.ShouldSerializeMultiline())
                        return this.owningControl.Override.Multiline == DefaultableBoolean.True;
                }

                return false;
            }
        }

        /// <summary>
        /// Resolved version of the UseEditor property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseEditorResolved
        {
            // At each level, an explicitly set UseEditor ends the search. Levels that leave
            // UseEditor unset only record whether an editor is available there. If no level sets
            // UseEditor, that recorded availability decides the result, unless the control has an
            // ink provider.
            get
            {
                // Nodes shown inside the node property editor never use an embedded editor.
                if (this.owningControl != null &&
                    this.owningControl.IsOnNodePropertyEditor)
                    return false;

                bool hasEditor = false;

                // check this node's override, if any.
                if (this.HasOverride)
                {
                    if (this.overrideObj.ShouldSerializeUseEditor())
                        return this.overrideObj.UseEditor == DefaultableBoolean.True;

                    if (!hasEditor)
                        hasEditor = this.overrideObj.EditorResolved != null;
                }

                //Check if NodesOverride and if has Editor property set then use it
                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null)
                {
                    if (nodesOverride.ShouldSerializeUseEditor())
                        return nodesOverride.UseEditor == DefaultableBoolean.True;

                    if (!hasEditor)
                        hasEditor = nodesOverride.EditorResolved != null;
                }

                // A node that is not in a control never uses an editor, even if its own override
                // or collection override supplied one.
                if (this.owningControl == null)
                    return false;

                if (this.owningControl.HasNodeLevelOverride(this.level))
                {
                    if (this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeUseEditor())
                        return this.owningControl.NodeLevelOverrides[this.level].UseEditor == DefaultableBoolean.True;

                    if (!hasEditor)
                        hasEditor = this.owningControl.NodeLevelOverrides[this.level].EditorResolved != null;
                }

                // check for owning control
                if (this.owningControl.HasOverride)
                {
                    if (this.owningControl.Override.ShouldSerializeUseEditor())
                        return this.owningControl.Override.UseEditor == DefaultableBoolean.True;

                    if (!hasEditor)
                        hasEditor = this.owningControl.Override.EditorResolved != null;
                }

                // The presence of an ink provider on the control's element turns editor use on for
                // every node that did not set UseEditor explicitly.
                if (this.owningControl.UIElement.GetInkProvider() != null)
                    return true;

                return hasEditor;
            }
        }

        ///<summary>Resolved version of the ShowEditorButtons property. If ShowEditorButtons is not explicitly set for this node, it will be the value of ShowEditorButtons for the UltraTree control.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShowEditorButtons ShowEditorButtonsResolved
        {
            // Returns the first explicitly set ShowEditorButtons value from the node override, the
            // nodes override, the level override, and the control override. It falls back to
            // LabelEditOnly when none is set.
            get
            {
                // check this node's override, if any.
                if (this.HasOverride && this.overrideObj.ShouldSerializeShowEditorButtons())
                    return this.overrideObj.ShowEditorButtons;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeShowEditorButtons())
                    return nodesOverride.ShowEditorButtons;

                // check the control
                if (this.owningControl != null)
                {
                    if (this.owningControl.HasNodeLevelOverride(this.level) &&
                        this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeShowEditorButtons())
                        return this.owningControl.NodeLevelOverrides[this.level].ShowEditorButtons;

                    if (this.owningControl.HasOverride && this.owningControl.Override.ShouldSerializeShowEditorButtons())
                        return this.owningControl.Override.ShowEditorButtons;
                }

                return ShowEditorButtons.LabelEditOnly;
            }
        }

        internal bool ShowEditorButtonsNow
        {
            get
            {
                // Each matching state returns true at once. A case whose condition fails breaks
                // out, and so does any value without a case (such as LabelEditOnly), falling
                // through to the editing test. For example, Hover on a node that is not
                // hot-tracked but is being edited still shows the buttons.
                switch (this.ShowEditorButtonsResolved)
                {
                    case (ShowEditorButtons.Active):
                        if (this.IsActive)
                            return true;
                        break;

                    case (ShowEditorButtons.Hover):
                        if (this.IsHotTracking)
                            return true;
                        break;

                    case (ShowEditorButtons.ActiveOrHover):
                        if (this.IsActive || this.IsHotTracking)
                            return true;
                        break;

                    case (ShowEditorButtons.Always):
                return true;
                }

                return this.IsEditing;
            }
        }

        /// <summary>
        /// Read-only view of the multiline state cached on the node. TextToRender and
        /// ShowTooltipIfNeeded use this cached flag, not MultilineResolved.
        /// </summary>
        internal bool MultilineCached
        {
            get { return this.multilineCached; }
        }

        /// <summary>
        /// Multiline nodes render their whole text. Single-line nodes render only the first line,
        /// which is cached in singleLineText and reused until the cache is cleared.
        /// </summary>
        internal string TextToRender
        {
            get
            {
                string originalText = this.Text;

                // if we are rendering it as multi-line then don't
                // perform any further processing
                if (this.multilineCached)
                    return originalText;

                // When ShouldUseTextProperty is false, the cached first line is discarded and
                // recomputed from the current text on every call.
                if (!this.ShouldUseTextProperty)
                    this.singleLineText = null;

                // if we their isn't one in cache then find
                // the first \n and return the node text from
                // the start to that point
                if (this.singleLineText == null)
                {
                    string text = originalText;
                    // With no newline the whole text is cached. For example, "Ab\r\ncd" finds '\n'
                    // at 3, sees '\r' at 2, moves the cut to 2, and yields "Ab". The index > 0
                    // guard handles text that starts with '\n', which yields an empty string.
                    int index = text.IndexOf('\n');

                    if (index >= 0)
                    {
                        // if the text is \r\n then account for the extra \r
                        if (index > 0 && text[index - 1] == '\r')
                            --index;

                        this.singleLineText = text.Substring(0, index);
                    }
                    else
                        this.singleLineText = text;
                }

                return this.singleLineText;
            }
        }

        /// <summary>
        /// Returns true only when a tooltip was actually shown. Nodes that display cells, nodes
        /// without an element or text element, and any node while the active node is being edited
        /// get no tooltip.
        /// </summary>
        internal bool ShowTooltipIfNeeded()
        {
            if (this.owningControl == null)
                return false;

            // if the active node is in edit mode, do not show tooltip
            if (this.owningControl.ActiveNode != null && this.owningControl.ActiveNode.IsEditing)
                return false;

            if (this.DisplaysCells)
                return false;

            // base the text elmenet and see if the rect width is
            // less than the text width
            TreeNodeUIElement nodeElement = this.UIElement;

            if (nodeElement == null)
                return false;

            // The label is looked for first as a plain text element. Failing that, it is looked
            // for as an embedded editor element. The element type found decides which tooltip path
            // runs further down.
            UIElement textElement = nodeElement.GetDescendant(typeof(NodeTextUIElement));

			if (textElement == null)
            textElement = nodeElement.GetDescendant(typeof(EmbeddableUIElementBase));

			if (textElement == null)
                return false;

            // The rectangle keeps the element's location but takes its size from the measured
            // text, so the containment tests below compare both position and extent.
            System.Drawing.Rectangle textSize = textElement.Rect;

            int constrainToWidth = 0;
            System.Drawing.Size totalTextSize = this.UnconstrainedTextSize;

            // In multiline mode the size grows to at least the constrained measured size. When
            // there is no maximum label width, or the width is wide enough for the whole text, the
            // full unconstrained size is used. For example, MaxLabelWidth 0 or 300 with text 250
            // wide uses the full size.
            if (this.multilineCached)
            {
                constrainToWidth = this.MaxLabelWidthResolved;

                textSize.Height = Math.Max(this.constrainedTextSize.Height, textSize.Height);
                textSize.Width = Math.Max(this.constrainedTextSize.Width, textSize.Width);

                if (0 == constrainToWidth || constrainToWidth >= totalTextSize.Width)
                    textSize.Size = totalTextSize;
            }
            else
                textSize.Size = totalTextSize;

            // determine if we need a tooltip by seeing if
            // the textsize is larger than the space available
            // we are using - since we are comparing multiple
            // rectangle objects we need to make sure we are 
            // comparing location as well
			if ((null == this.singleLineText || 
                this.singleLineText.Equals(this.Text)) &&
                this.owningControl.ViewableArea.Contains(textSize) &&
                textElement.Rect.Contains(textSize))
                return false;

            // Reaching this point means a tooltip is needed: the text was cut to its first line,
            // or its measured rectangle spills outside the viewable area or the text element. The
            // tooltip is anchored at the text's top-left, converted to screen coordinates.
            Point location = textSize.Location;
            location = this.owningControl.PointToScreen(location);

            // Plain text elements, and every node in the WindowsVista display style, get a text
            // tooltip showing the full node text. The anchor is nudged two pixels left and one up,
            // and the style-specific helper is chosen from the display style.
            if (textElement is NodeTextUIElement ||
                this.owningControl.DisplayStyleResolved == UltraTreeDisplayStyle.WindowsVista)
            {
                location.Offset(-2, -1);

                this.owningControl.ToolTip.ToolTipText = this.Text;
                // Records which node owns the visible tooltip on the control. Both tooltip paths
                // set this before showing.
                this.owningControl.ShowingTipForNode = this;

                switch (this.owningControl.DisplayStyleResolved)
                {
                    case UltraTreeDisplayStyle.WindowsVista:
                        this.ShowToolTipWindowsVista(textSize, constrainToWidth, location);
                        break;

                    default:
                        this.ShowToolTipStandard(textSize, constrainToWidth, location);
                        break;
                }

                return true;
            }

            // Editor elements in other display styles show the tooltip through the resolved
            // editor. Without an editor, nothing is shown and the result is false.
            EmbeddableEditorBase editor = this.EditorResolved;

            // if there is no editor then don't do anything
            if (null == editor)
                return false;

            this.owningControl.ShowingTipForNode = this;
            // The anchor is passed as a rectangle of empty size at the screen location, together
            // with the editor, the control's editor owner and the width limit computed above.
            this.owningControl.ToolTip.Show(
                new Rectangle(location, Size.Empty), true, true, true, Rectangle.Empty, false,
                false, editor, this.owningControl.EditorOwner,
                this.owningControl.ToolTip, false, constrainToWidth);

            return true;
        }

        /// <summary>
        /// The full single-pass label size is measured once and cached. Because the cache test is
        /// IsEmpty, a text that measures 0 by 0 is measured again on every call.
        /// </summary>
        private System.Drawing.Size UnconstrainedTextSize
        {
            get
            {
                if (this.unconstrainedTextSize.IsEmpty)
                {
                    System.Drawing.Graphics graphics = TreeUtils.GetCachedGraphics(this.owningControl);

                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.FontData;

                    // While editing, the label-edit appearance supplies the font, so the
                    // measurement matches what the editor shows. Only font data is requested
                    // through the flags.
                    if (this.IsEditing)
                        this.ResolveLabelEditAppearance(ref appData, ref flags);
                    else
                        this.ResolveAppearance(ref appData, ref flags);

                    Font measurementFont = this.owningControl.Font;
                    Font fontToDispose = null;
                    // Calculate the font from the appearance so that bold
                    // fonts are measured correctly.
                    //
                    if (appData.HasFontData)
                    {
                        // A font built from the appearance is owned here and disposed after
                        // measuring. The control's own Font is borrowed and never disposed, which
                        // is why the two are tracked in separate variables.
                        fontToDispose = appData.CreateFont(this.owningControl.Font);
                        if (null != fontToDispose)
                            measurementFont = fontToDispose;
                    }

                    this.unconstrainedTextSize = this.CalculateLabelSize(graphics, measurementFont, this.Text, true, false, 0, 0, false);

                    if (null != fontToDispose)
                        fontToDispose.Dispose();

                    // The graphics object comes from the cached graphics helper and is handed back
                    // to it after use rather than disposed directly.
                    TreeUtils.ReleaseCachedGraphics(this.owningControl, graphics);
                }

                return this.unconstrainedTextSize;
            }
        }

        #endregion // Private Methods

        #region Public Methods, Properties

        /// <summary>
        /// Resolved version of the AllowCopy property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNodeTypeConverter_P_AllowCopyResolved")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowCopyResolved
        {
            // A node that is bound, or that has a bound descendant, can never be copied, whatever
            // any override says. Otherwise the first explicit AllowCopy from the node, collection
            // or level override decides, then the control's resolved value. Without a control the
            // result is false.
            get
            {
                if (this.IsBoundOrHasBoundDescendant)
                    return false;

                if (this.HasOverride && this.overrideObj.ShouldSerializeAllowCopy())
                    return this.overrideObj.AllowCopy == DefaultableBoolean.True;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeAllowCopy())
                    return nodesOverride.AllowCopy == DefaultableBoolean.True;

                if (this.owningControl != null && this.owningControl.HasNodeLevelOverride(this.level) &&
                    this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeAllowCopy())
                    return this.owningControl.NodeLevelOverrides[this.level].AllowCopy == DefaultableBoolean.True;

                if (this.owningControl != null)
                    return this.owningControl.AllowCopyResolved;

                return false;
            }
        }

        /// <summary>
        /// Resolved version of the AllowCut property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNodeTypeConverter_P_AllowCutResolved")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowCutResolved
        {
            // Uses the same rule as AllowCopyResolved for AllowCut. Bound nodes, and nodes with
            // bound descendants, always return false. Otherwise the node, collection and level
            // overrides are checked, then the control, with false when there is no control.
            get
            {
                if (this.IsBoundOrHasBoundDescendant)
                    return false;

                if (this.HasOverride && this.overrideObj.ShouldSerializeAllowCut())
                    return this.overrideObj.AllowCut == DefaultableBoolean.True;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeAllowCut())
                    return nodesOverride.AllowCut == DefaultableBoolean.True;

                if (this.owningControl != null && this.owningControl.HasNodeLevelOverride(this.level) &&
                    this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeAllowCut())
                    return this.owningControl.NodeLevelOverrides[this.level].AllowCut == DefaultableBoolean.True;

                if (this.owningControl != null)
                    return this.owningControl.AllowCutResolved;

                return false;
            }
        }

        /// <summary>
        /// Resolved version of the AllowPaste property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNodeTypeConverter_P_AllowPasteResolved")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowPasteResolved
        {
            // Uses the same rule as AllowCopyResolved for AllowPaste. Binding anywhere in the
            // subtree blocks pasting. Otherwise the first explicit override wins, then the
            // control's resolved value, then false.
            get
            {
                if (this.IsBoundOrHasBoundDescendant)
                    return false;

                if (this.HasOverride && this.overrideObj.ShouldSerializeAllowPaste())
                    return this.overrideObj.AllowPaste == DefaultableBoolean.True;

                Override nodesOverride = this.GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeAllowPaste())
                    return nodesOverride.AllowPaste == DefaultableBoolean.True;

                if (this.owningControl != null && this.owningControl.HasNodeLevelOverride(this.level) &&
                    this.owningControl.NodeLevelOverrides[this.level].ShouldSerializeAllowPaste())
                    return this.owningControl.NodeLevelOverrides[this.level].AllowPaste == DefaultableBoolean.True;

                if (this.owningControl != null)
                    return this.owningControl.AllowPasteResolved;

                return false;
            }
        }

        /// <summary>
        /// Holds whatever object is stored as this node's editor context. The node only keeps the
        /// value and does not interpret it.
        /// </summary>
        internal object EditorContext
        {
            get
            {
                return this.editorContext;
            }
            set
            {
                this.editorContext = value;
            }
        }

        /// <summary>
        /// Plain storage for the version number attached to this node's vertical position. Callers
        /// read and write it directly.
        /// </summary>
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

        /// <summary>
        /// Reads the nodes field rather than the Nodes property. A node whose child collection was
        /// never assigned reports false, and no bound-node verification runs.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNodes
        {
            get
            {
                return this.nodes != null && this.nodes.Count > 0;
            }
        }

        /// <summary>
        /// For bound nodes with chaptered columns, the child collection is verified first so the
        /// bound children exist before they are counted. After that, any child that resolves as
        /// visible makes this true.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasVisibleNodes
        {
            get
            {
                // Make sure the nodes are generated before we look at them.
                if (this.propertyDescriptorInfo != null && this.propertyDescriptorInfo.HasChapteredColumns)
                    this.Nodes.VerifyBoundNodes();

                if (false == this.HasNodes)
                    return false;

                foreach (UltraTreeNode child in this.nodes)
                {
                    if (child.VisibleResolved)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Unlike HasVisibleNodes, this checks each child's own Visible flag rather than
        /// VisibleResolved. It skips bound-node verification and stops at the first visible child
        /// it finds.
        /// </summary>
        internal bool HasVisibleChild
        {
            get
            {
                if (false == this.HasNodes)
                    return false;

                bool visible = false;

                TreeNodesCollection children = this.Nodes;
                int count = children.Count;

                for (int i = 0; i < count; i++)
                {
                    // Children are fetched by position through GetNodeWithoutVerification, as in
                    // IsLastViewableSibling, rather than enumerated with foreach.
                    UltraTreeNode child = children.GetNodeWithoutVerification(i);

                    if (child.Visible)
                    {
                        visible = true;
                        break;
                    }
                }

                return visible;
            }
        }

        #endregion Public Methods, Properties
    }
}
