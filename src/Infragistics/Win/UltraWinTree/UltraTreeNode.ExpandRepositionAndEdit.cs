/*
 * Expands or collapses a node's subtree, moves a node between sibling collections, drives label
 * editing through the owning tree control and its mouse timer, and resolves per-node settings.
 * Most "Resolved" properties check the same layers in order: the node's own Override, the Override
 * of its sibling collection, the control's per-level override, then the control's own resolved
 * value, with a fixed default when the node has no control. The members share owningControl,
 * parent, level and the editing flag. A node with a null owningControl is detached: expansion and
 * editing calls then skip their control notifications or return early.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTree
{
    public partial class UltraTreeNode
    {
        /// <summary>
        /// True only when the node's resolved style is the three-state check box; NewCheckValue
        /// relies on this to choose a three-step cycle instead of a two-step toggle.
        /// </summary>
        internal bool IsTriStateCheckBox
        {
            get { return NodeStyleResolved == NodeStyle.CheckBoxTriState; }
        }

        internal bool IsSynchronizedCheckBox
        {
            get { return NodeStyleResolved == NodeStyle.SynchronizedCheckBox; }
        }

        internal bool IsStyleOptionButton
        {
            get { return NodeStyleResolved == NodeStyle.OptionButton; }
        }

        /// <summary>
        /// Uses OnlyNodesWithChildren, so any node without visible child nodes is left as it is,
        /// and so is its subtree.
        /// </summary>
        public void ExpandAll()
        {
            ExpandAll(ExpandAllType.OnlyNodesWithChildren);
        }

        /// <summary>
        /// The helper changes each node quietly. The visible-nodes refresh, the IsExpanded change
        /// notice and the accessibility event are raised once, for this node only, at the end. They
        /// sit in the finally block, so the control's visible-node list is refreshed even if
        /// expanding a descendant throws partway through.
        /// </summary>
        public void ExpandAll(ExpandAllType expand)
        {
            try
            {
                ExpandCollapseAllHelper(true, expand);
            }
            finally
            {
                if (owningControl != null)
                {
                    owningControl.VisibleNodesManager.ProcessExpandedStateChanged(this, true);
                    // One IsExpanded notice covers the whole subtree; descendants get none of
                    // their own here.
                    NotifyPropChange(PropertyIds.IsExpanded);
                    owningControl.AccessibilityNotifyClientsInternal(AccessibleEvents.StateChange, visibleIndex);
                }
            }
        }

        public void CollapseAll()
        {
            try
            {
                // Always is passed so every node in the subtree is collapsed, whether or not it
                // has visible children.
                ExpandCollapseAllHelper(false, ExpandAllType.Always);
            }
            finally
            {
                if (owningControl != null)
                {
                    owningControl.VisibleNodesManager.ProcessExpandedStateChanged(this, true);
                    NotifyPropChange(PropertyIds.IsExpanded);
                    owningControl.AccessibilityNotifyClientsInternal(AccessibleEvents.StateChange, visibleIndex);
                }
            }
        }

        /// <summary>
        /// Recurses depth-first: it sets this node's state through internalExpand and then calls
        /// itself on each child. When expandAllType is not Always and the node has no visible
        /// nodes, it returns before touching the node, so that node's entire subtree is skipped.
        /// Recursion depth equals the subtree depth.
        /// </summary>
        internal void ExpandCollapseAllHelper(bool expand, ExpandAllType expandAllType)
        {
            bool process = expandAllType == ExpandAllType.Always || HasVisibleNodes;
            if (!process)
                return;

            internalExpand(expand, false, false);
            if (nodes != null)
            {
                foreach (UltraTreeNode child in nodes)
                    child.ExpandCollapseAllHelper(expand, expandAllType);
            }
        }

        /// <summary>
        /// Turns a position relative to another node into a target collection and index, then hands
        /// them to Reposition(collection, index). That overload removes this node before inserting
        /// it. When both nodes share a parent, the index is therefore adjusted here for the
        /// one-slot shift that the removal causes. A move that would leave the node where it
        /// already is returns without doing anything.
        /// </summary>
        public void Reposition(UltraTreeNode relativeNode, NodePosition relativePosition)
        {
            VerifyCanReposition(ParentNodesCollection, relativeNode.ParentNodesCollection);
            if (relativeNode == null)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_14"));
            if (IsAncestorOf(relativeNode))
                throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

            bool sameParent = parent == relativeNode.Parent;
            // A top-level relative node has no parent, so its siblings are the control's root
            // Nodes collection.
            TreeNodesCollection targetNodes = relativeNode.Parent == null
                ? relativeNode.Control.Nodes
                : relativeNode.Parent.Nodes;
            int newIndex = targetNodes.IndexOf(relativeNode);

            if (Control != null)
                Control.UIElement.VerifyChildElements();

            // First and Last ignore the relative node's index: 0 puts the node at the front, and
            // Count appends it.
            if (relativePosition == NodePosition.First)
            {
                newIndex = 0;
            }
            else if (relativePosition == NodePosition.Last)
            {
                newIndex = targetNodes.Count;
            }
            else if (relativePosition == NodePosition.Next)
            {
                // Next, same parent: if this node is at index 2 and the relative node is at 0,
                // newIndex goes from 0 to 1. After this node is removed, the relative node stays
                // at 0, so inserting at 1 places this node right after it. If the relative node is
                // at 5, no increment is made: removal shifts it to 4, and inserting at 5 again
                // lands right after it.
                if (sameParent && relativeNode.Index == Index - 1)
                    return;
                if (!sameParent || this == relativeNode)
                    newIndex++;
                else if (relativeNode.Index < Index)
                    newIndex++;
            }
            else if (relativePosition == NodePosition.Previous && sameParent)
            {
                if (relativeNode.Index == Index + 1)
                    return;
                if (relativeNode.Index > Index || this == relativeNode)
                    newIndex--;
            }

            // An index below zero is clamped to the front only for Previous and First; for any
            // other position the call returns without moving the node.
            if (newIndex < 0)
            {
                if (relativePosition == NodePosition.Previous || relativePosition == NodePosition.First)
                    newIndex = 0;
                else
                    return;
            }

            // Count here still includes this node when the parent is shared. An index at or past
            // the end is clamped to Count only for Last and Next; for any other position the call
            // returns without moving the node.
            if (newIndex >= targetNodes.Count)
            {
                if (relativePosition == NodePosition.Last || relativePosition == NodePosition.Next)
                    newIndex = targetNodes.Count;
                else
                    return;
            }

            Reposition(targetNodes, newIndex);
        }

        /// <summary>
        /// Appends to the end of the given collection by passing its current Count as the index.
        /// </summary>
        public void Reposition(TreeNodesCollection newNodesCollection)
        {
            Reposition(newNodesCollection, newNodesCollection.Count);
        }

        /// <summary>
        /// Moves the node by removing it from its current collection and inserting it at index in
        /// newNodesCollection, which may belong to another parent or another control. The node is
        /// first checked and deselected, and it cannot be moved into itself or its own subtree.
        /// Afterward the node is attached to the owning control, and its size is marked for
        /// recalculation.
        /// </summary>
        public void Reposition(TreeNodesCollection newNodesCollection, int index)
        {
            // Nothing is done when the node already sits at that exact position.
            if (ParentNodesCollection == newNodesCollection && Index == index)
                return;

            VerifyCanReposition(ParentNodesCollection, newNodesCollection);
            if (newNodesCollection == null)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_16"));

            UltraTreeNode newParent = newNodesCollection.ParentNode;
            // Putting a node under itself or one of its descendants would create a cycle in the
            // tree, so both cases are rejected.
            if (IsAncestorOf(newParent) || newParent == this)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

            // Deselecting before removal keeps the selection collection from holding a node that
            // is in the middle of a move.
            if (Selected)
                Selected = false;

            bool sameCollection = ParentNodesCollection == newNodesCollection;
            InternalRemove();
            // Removal from the same collection shrinks it by one. With 5 nodes and this node at
            // index 1, an append request for index 5 sees Count 4 after the removal, since 5 > 3,
            // and is clamped to 4, the new end.
            if (sameCollection && index > newNodesCollection.Count - 1)
                index = newNodesCollection.Count;

            // With no parent node, the target is a root collection. Insertion here happens only
            // when that collection has a control.
            if (newParent == null)
            {
                if (newNodesCollection.Control != null)
                {
                    // The owning control and parent are set before Insert, so the node is attached
                    // to the control when it enters the collection.
                    InternalSetOwningControl(newNodesCollection.Control, newParent);
                    if (newNodesCollection.ParentNode == null)
                        newNodesCollection.Control.Nodes.Insert(index, this);
                    else
                        newNodesCollection.ParentNode.Nodes.Insert(index, this);
                }
            }
            else
            {
                // The node adopts the new parent's control, which may differ from its previous one
                // when it moves between trees.
                InternalSetOwningControl(newParent.Control, newParent);
                newParent.Nodes.Insert(index, this);
            }

            // A collection without a control has no top node. A node inserted
            // at the front of the root collection becomes the top node.
            if (index == 0 && newNodesCollection.Control != null && newNodesCollection == newNodesCollection.Control.Nodes)
                newNodesCollection.Control.TopNode = this;

            if (owningControl != null)
            {
                // Forces a size recalculation, since the node may now be at a different level with
                // different resolved settings, and dirties the control's child elements so they
                // are rebuilt.
                RecalcSize = true;
                owningControl.UIElement.DirtyChildElements(true);
            }
        }

        /// <summary>
        /// Carries a selected node's selection into another tree after a move. If the new tree's
        /// selection strategy for this node is single-select and something is already selected
        /// there, the node loses its selection. Otherwise it is added to the new tree's
        /// SelectedNodes. An unselected node is left alone. The selected field is written directly,
        /// not through the Selected property.
        /// </summary>
        internal void AdjustRepositionSelection(UltraTree newTreeControl)
        {
            if (!selected)
                return;

            ISelectionStrategy strategy = newTreeControl.GetSelectionManagerInternal().GetSelectionStrategy(this);
            if (strategy.IsSingleSelect && newTreeControl.SelectedNodes.Count > 0)
            {
                selected = false;
                return;
            }
            newTreeControl.SelectedNodes.InternalAdd(this);
        }

        /// <summary>
        /// Walks up from the candidate's parent, so a node is never its own ancestor, and null
        /// gives false. The cost grows with the candidate's depth.
        /// </summary>
        public bool IsAncestorOf(UltraTreeNode descendantNode)
        {
            if (descendantNode == null)
                return false;

            for (UltraTreeNode ancestor = descendantNode.Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor == this)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Public entry point: it passes true for ignoreLabelEdit. The mouse-timer path in
        /// Mouseup_Timer passes false.
        /// </summary>
        public void BeginEdit()
        {
            BeginEdit(true);
        }

        /// <summary>
        /// Returns without doing anything if an edit is already running or the node has no control.
        /// The node is made active first. If the control did not keep it as ActiveNode after the
        /// assignment, no edit starts. Control.Update then processes pending paints synchronously
        /// before the editor is shown. The editing flag takes the control's answer, so it stays
        /// false if the control declines to start editing.
        /// </summary>
        internal void BeginEdit(bool ignoreLabelEdit)
        {
            if (editing || owningControl == null)
                return;

            owningControl.ActiveNode = this;
            if (owningControl.ActiveNode != this)
                return;

            owningControl.Update();
            editing = owningControl.BeginEdit(this, ignoreLabelEdit);
        }

        /// <summary>
        /// Lets the control set or clear the flag directly, without any call back into the control.
        /// </summary>
        internal void InternalSetEditing(bool editing)
        {
            this.editing = editing;
        }

        /// <summary>
        /// The flag is cleared before the control is told. Any nested EndEdit reached while the
        /// control ends the edit then sees editing false and does nothing.
        /// </summary>
        public void EndEdit(bool cancel)
        {
            if (editing && owningControl != null)
            {
                editing = false;
                owningControl.EndEdit(this, cancel);
            }
        }

        internal Rectangle TextRectangle
        {
            get { return textRectangle; }
            set { textRectangle = value; }
        }

        /// <summary>
        /// Finds the border style, checking layers in this order: app-style role first if the
        /// resolution order asks for it, then the node override, the sibling-collection override,
        /// the level override, the control's first resolved value, the role again if the order asks
        /// for it afterward, and finally the control's resolved value given ShowColumnsResolved. A
        /// detached node falls back to None. The result is cached until the control's
        /// BorderStyleNodeVersion changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_BorderStyleNodeResolved")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementBorderStyle BorderStyleNodeResolved
        {
            get
            {
                UltraTree tree = owningControl;
                // Detached nodes compare against their own stored version, so their cache is never
                // invalidated by this check. When the control's version differs, the cache is
                // cleared and the value is resolved again.
                int currentVersion = tree != null ? tree.BorderStyleNodeVersion : borderStyleVersion;
                if (borderStyleVersion != currentVersion)
                {
                    borderStyleVersion = currentVersion;
                    cachedBorderStyle = UIElementBorderStyle.Default;
                }
                // Default serves as the "nothing cached" marker, so a resolved value of Default is
                // worked out again on every read.
                if (cachedBorderStyle != UIElementBorderStyle.Default)
                    return cachedBorderStyle;

                UltraTreeRole role = tree != null ? tree.ComponentRole as UltraTreeRole : null;
                ResolutionOrderInfo order = role != null
                    ? role.GetResolutionOrderInfo()
                    : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
                UIRole nodeRole = role != null
                    ? role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNode))
                    : null;
                // Without a tree-node role, styleBorder is Default, so the two style steps cannot
                // supply a value.
                UIElementBorderStyle styleBorder = nodeRole != null ? nodeRole.BorderStyle : UIElementBorderStyle.Default;

                UIElementBorderStyle result = UIElementBorderStyle.Default;
                if (order.UseStyleBefore)
                    result = styleBorder;

                if (order.UseControlInfo)
                {
                    // Each layer only counts when ShouldSerializeBorderStyleNode reports that it
                    // was set explicitly. Otherwise the search falls through to the next, broader
                    // layer.
                    if (result == UIElementBorderStyle.Default && HasOverride && overrideObj.ShouldSerializeBorderStyleNode())
                        result = overrideObj.BorderStyleNode;

                    if (result == UIElementBorderStyle.Default)
                    {
                        Override nodesOverride = GetNodesOverride();
                        if (nodesOverride != null && nodesOverride.ShouldSerializeBorderStyleNode())
                            result = nodesOverride.BorderStyleNode;
                    }

                    if (result == UIElementBorderStyle.Default && tree != null && tree.HasNodeLevelOverride(level)
                        && tree.NodeLevelOverrides[level].ShouldSerializeBorderStyleNode())
                        result = tree.NodeLevelOverrides[level].BorderStyleNode;

                    if (result == UIElementBorderStyle.Default && tree != null)
                        result = tree.GetResolvedBorderStyleNode(false, null);
                }

                if (result == UIElementBorderStyle.Default && order.UseStyleAfter)
                    result = styleBorder;

                if (result == UIElementBorderStyle.Default)
                {
                    result = tree != null
                        ? tree.GetResolvedBorderStyleNode(true, ShowColumnsResolved)
                        : UIElementBorderStyle.None;
                }

                cachedBorderStyle = result;
                return result;
            }
        }

        /// <summary>
        /// Bound nodes that do not use an editor can never be label-edited, and the node property
        /// editor always allows it. Otherwise the first layer that sets LabelEdit explicitly
        /// decides: node override, sibling override, level override, then the control. A detached
        /// node gets false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_LabelEditResolved")]
        [LocalizedCategory("LC_Data")]
        public bool LabelEditResolved
        {
            get
            {
                if (IsBound() && !UseEditorResolved)
                    return false;
                if (owningControl != null && owningControl.IsOnNodePropertyEditor)
                    return true;
                if (HasOverride && overrideObj.ShouldSerializeLabelEdit())
                    return overrideObj.LabelEdit == DefaultableBoolean.True;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeLabelEdit())
                    return nodesOverride.LabelEdit == DefaultableBoolean.True;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeLabelEdit())
                    return owningControl.NodeLevelOverrides[level].LabelEdit == DefaultableBoolean.True;

                if (owningControl != null)
                    return owningControl.LabelEditResolved;
                return false;
            }
        }

        /// <summary>
        /// Same as BringIntoView(false): only this node, not its child nodes, is considered.
        /// </summary>
        public void BringIntoView()
        {
            BringIntoViewHelper(false);
        }

        public void BringIntoView(bool includeChildNodes)
        {
            BringIntoViewHelper(includeChildNodes);
        }

        /// <summary>
        /// Starts the control's mouse timer only if this node holds the control's
        /// OkToStartTimerNode slot and label editing is allowed.
        /// </summary>
        internal void StartMouseTimer()
        {
            if (OKToStartTimer && owningControl != null)
                owningControl.StartMouseTimer(this);
        }

        /// <summary>
        /// Stops the timer and gives up this node's timer slot. This is called after every timer
        /// tick, so each armed timer fires at most once.
        /// </summary>
        internal void StopMouseTimer()
        {
            if (owningControl != null)
                owningControl.StopMouseTimer(this);
            OKToStartTimer = false;
        }

        /// <summary>
        /// Timer tick handler. If the node still holds the slot and editing is still allowed, label
        /// editing begins with ignoreLabelEdit false. The timer is stopped afterward in either
        /// case.
        /// </summary>
        internal void Mouseup_Timer(object sender, EventArgs e)
        {
            if (OKToStartTimer)
                BeginEdit(false);
            StopMouseTimer();
        }

        /// <summary>
        /// The control keeps a single OkToStartTimerNode, so setting true on one node takes the
        /// slot from any other node. Setting false clears the slot only if this node holds it, so
        /// one node cannot cancel another's pending timer. Reading it also requires
        /// LabelEditResolved, so a node whose edit setting changes while the timer runs cannot
        /// start an edit.
        /// </summary>
        internal bool OKToStartTimer
        {
            get
            {
                if (owningControl == null)
                    return false;
                if (!LabelEditResolved)
                    return false;
                return owningControl.OkToStartTimerNode == this;
            }
            set
            {
                if (owningControl == null)
                    return;
                if (value)
                {
                    owningControl.OkToStartTimerNode = this;
                    return;
                }
                if (owningControl.OkToStartTimerNode == this)
                    owningControl.OkToStartTimerNode = null;
            }
        }

        /// <summary>
        /// Any state other than Checked, including Indeterminate, becomes Checked, so this toggle
        /// never produces Indeterminate.
        /// </summary>
        internal void ToggleCheckState()
        {
            if (CheckedState == CheckState.Checked)
            {
                CheckedState = CheckState.Unchecked;
                return;
            }
            CheckedState = CheckState.Checked;
        }

        /// <summary>
        /// The assigned value is not read: any assignment sets metricsVersion to 0, which marks the
        /// node's metrics as needing recalculation. A second assignment while it is already 0
        /// returns early.
        /// </summary>
        internal bool RecalcSize
        {
            set
            {
                if (metricsVersion == 0)
                    return;

                metricsVersion = 0;
                // The control's scroll size is marked dirty only for a node that is currently in
                // the visible list (VisibleIndex >= 0) and only if it is not already dirty.
                if (owningControl != null && !owningControl.VisibleNodesManager.IsScrollSizeDirty && VisibleIndex >= 0)
                    owningControl.VisibleNodesManager.IsScrollSizeDirty = true;
            }
        }

        /// <summary>
        /// Follows parent links to the top; a top-level node returns itself.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_RootNode")]
        [LocalizedCategory("LC_Data")]
        public UltraTreeNode RootNode
        {
            get
            {
                UltraTreeNode root = this;
                while (root.parent != null)
                    root = root.parent;
                return root;
            }
        }

        /// <summary>
        /// The first layer that sets the value explicitly wins: node override, sibling override,
        /// level override, then the control. A detached node gets CheckOnDisplay.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_ShowExpansionIndicatorResolved")]
        [LocalizedCategory("LC_Data")]
        public ShowExpansionIndicator ShowExpansionIndicatorResolved
        {
            get
            {
                if (HasOverride && overrideObj.ShouldSerializeShowExpansionIndicator())
                    return overrideObj.ShowExpansionIndicator;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeShowExpansionIndicator())
                    return nodesOverride.ShowExpansionIndicator;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeShowExpansionIndicator())
                    return owningControl.NodeLevelOverrides[level].ShowExpansionIndicator;

                if (owningControl != null)
                    return owningControl.ShowExpansionIndicatorResolved;
                return ShowExpansionIndicator.CheckOnDisplay;
            }
        }

        /// <summary>
        /// The first layer that sets HotTracking explicitly decides, checked in the same order as
        /// the other resolved settings; a detached node gets false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_HotTrackingResolved")]
        [LocalizedCategory("LC_Data")]
        public bool HotTrackingResolved
        {
            get
            {
                if (HasOverride && overrideObj.ShouldSerializeHotTracking())
                    return overrideObj.HotTracking == DefaultableBoolean.True;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeHotTracking())
                    return nodesOverride.HotTracking == DefaultableBoolean.True;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeHotTracking())
                    return owningControl.NodeLevelOverrides[level].HotTracking == DefaultableBoolean.True;

                if (owningControl != null)
                    return owningControl.HotTrackingResolved;
                return false;
            }
        }

        /// <summary>
        /// Design mode and the node property editor always toggle expansion and ignore all
        /// settings. Otherwise the first explicit layer wins, and a detached node defaults to
        /// ToggleExpansion.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_NodeDoubleClickActionResolved")]
        [LocalizedCategory("LC_Data")]
        public NodeDoubleClickAction NodeDoubleClickActionResolved
        {
            get
            {
                if (owningControl != null && (owningControl.IsDesignMode || owningControl.IsOnNodePropertyEditor))
                    return NodeDoubleClickAction.ToggleExpansion;

                if (HasOverride && overrideObj.ShouldSerializeNodeDoubleClickAction())
                    return overrideObj.NodeDoubleClickAction;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeNodeDoubleClickAction())
                    return nodesOverride.NodeDoubleClickAction;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeNodeDoubleClickAction())
                    return owningControl.NodeLevelOverrides[level].NodeDoubleClickAction;

                if (owningControl != null)
                    return owningControl.NodeDoubleClickActionResolved;
                return NodeDoubleClickAction.ToggleExpansion;
            }
        }

        /// <summary>
        /// Bound nodes, and nodes with a bound descendant, can never be deleted, whatever the
        /// settings say. Otherwise the first explicit layer wins, and a detached node gets false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_AllowDeleteResolved")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowDeleteResolved
        {
            get
            {
                if (IsBoundOrHasBoundDescendant)
                    return false;

                if (HasOverride && overrideObj.ShouldSerializeAllowDelete())
                    return overrideObj.AllowDelete == DefaultableBoolean.True;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeAllowDelete())
                    return nodesOverride.AllowDelete == DefaultableBoolean.True;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeAllowDelete())
                    return owningControl.NodeLevelOverrides[level].AllowDelete == DefaultableBoolean.True;

                if (owningControl != null)
                    return owningControl.AllowDeleteResolved;
                return false;
            }
        }

        /// <summary>
        /// The node property editor always expands on drag hover. Otherwise the first explicit
        /// layer wins, and a detached node defaults to ExpandOnDragHover.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_AllowAutoDragExpandResolved")]
        [LocalizedCategory("LC_Behavior")]
        public AllowAutoDragExpand AllowAutoDragExpandResolved
        {
            get
            {
                if (owningControl != null && owningControl.IsOnNodePropertyEditor)
                    return AllowAutoDragExpand.ExpandOnDragHover;

                if (HasOverride && overrideObj.ShouldSerializeAllowAutoDragExpand())
                    return overrideObj.AllowAutoDragExpand;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeAllowAutoDragExpand())
                    return nodesOverride.AllowAutoDragExpand;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeAllowAutoDragExpand())
                    return owningControl.NodeLevelOverrides[level].AllowAutoDragExpand;

                if (owningControl != null)
                    return owningControl.AllowAutoDragExpandResolved;
                return AllowAutoDragExpand.ExpandOnDragHover;
            }
        }

        /// <summary>
        /// The first layer that sets TipStyleNode explicitly wins, checked in the usual order; a
        /// detached node gets Show.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraTreeNode_P_TipStyleNodeResolved")]
        [LocalizedCategory("LC_Data")]
        public TipStyleNode TipStyleNodeResolved
        {
            get
            {
                if (HasOverride && overrideObj.ShouldSerializeTipStyleNode())
                    return overrideObj.TipStyleNode;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.ShouldSerializeTipStyleNode())
                    return nodesOverride.TipStyleNode;

                if (owningControl != null && owningControl.HasNodeLevelOverride(level)
                    && owningControl.NodeLevelOverrides[level].ShouldSerializeTipStyleNode())
                    return owningControl.NodeLevelOverrides[level].TipStyleNode;

                if (owningControl != null)
                    return owningControl.TipStyleNodeResolved;
                return TipStyleNode.Show;
            }
        }

        /// <summary>
        /// Changing the key keeps the control's key lookup in step with it.
        /// </summary>
        [MergableProperty(false)]
        [LocalizedDescription("LD_UltraTreeNode_P_Key")]
        [LocalizedCategory("LC_Data")]
        public override string Key
        {
            get { return base.Key; }
            set
            {
                if (Key.Equals(value))
                    return;

                if (owningControl != null)
                {
                    // The new key is checked for uniqueness before the old registration is
                    // removed. A rejected key therefore leaves the node registered under its old
                    // key.
                    owningControl.ValidateKeyDoesNotExist(value);
                    owningControl.RemoveNodeKey(this, false);
                }
                base.Key = value;
                if (owningControl != null)
                    owningControl.AddNodeKey(this, false);
            }
        }

        /// <summary>
        /// Holds any object; every assignment raises a DataKey change notice, even when the value
        /// is unchanged.
        /// </summary>
        [Editor(typeof(PrimitiveTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(PrimitiveTypeConverter))]
        [LocalizedDescription("LD_UltraTreeNode_P_DataKey")]
        [LocalizedCategory("LC_Data")]
        public object DataKey
        {
            get { return dataKey; }
            set
            {
                dataKey = value;
                NotifyPropChange(PropertyIds.DataKey);
            }
        }

        /// <summary>
        /// Follows the designer ShouldSerialize convention: DataKey is written out only when it is
        /// not null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeDataKey()
        {
            return dataKey != null;
        }

        /// <summary>
        /// Paired with ShouldSerializeDataKey as the designer's reset action: it clears the value
        /// and raises the change notice.
        /// </summary>
        protected void ResetDataKey()
        {
            dataKey = null;
            NotifyPropChange(PropertyIds.DataKey);
        }

        internal bool ForceSuppresionOfExpansionIndicator
        {
            get { return forceSuppresionOfExpansionIndicator; }
            set { forceSuppresionOfExpansionIndicator = value; }
        }

        /// <summary>
        /// Clears the flag on this node and, through the child collection, across its descendants.
        /// </summary>
        internal void ResetForceSuppresionOfExpansionIndicator()
        {
            forceSuppresionOfExpansionIndicator = false;
            if (nodes != null && nodes.Count > 0)
                nodes.ResetForceSuppresionOfExpansionIndicator();
        }

        /// <summary>
        /// Clears the flag only on nodes at the given level. Nodes below that level return at once,
        /// and nodes above it pass the call to their children. For level 2, a root node (level 0)
        /// recurses to level-1 children, which recurse to level-2 nodes; those clear their flag and
        /// stop.
        /// </summary>
        internal void ResetForceSuppresionOfExpansionIndicator(int level)
        {
            if (this.level > level)
                return;

            if (this.level == level)
            {
                forceSuppresionOfExpansionIndicator = false;
                return;
            }

            if (nodes != null && nodes.Count > 0)
                nodes.ResetForceSuppresionOfExpansionIndicator(level);
        }

        /// <summary>
        /// ExpandOnDragHover needs a collapsed node with child nodes. The indicator-visible mode
        /// returns HasExpansionIndicator alone, without checking Expanded. Never and any other
        /// value give false.
        /// </summary>
        internal bool ShouldExpandOnHover()
        {
            switch (AllowAutoDragExpandResolved)
            {
                case AllowAutoDragExpand.ExpandOnDragHover:
                    return !Expanded && HasNodes;
                case AllowAutoDragExpand.Never:
                    return false;
                case AllowAutoDragExpand.ExpandOnDragHoverWhenExpansionIndicatorVisible:
                    return HasExpansionIndicator;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives the state that the next click produces. Three-state boxes cycle Unchecked →
        /// Checked → Indeterminate → Unchecked. Plain check boxes move from Unchecked to Checked
        /// and from any other state to Unchecked. Option buttons move from Checked to Unchecked and
        /// from any other state to Checked. Any other style gives Unchecked.
        /// </summary>
        internal CheckState NewCheckValue
        {
            get
            {
                if (IsTriStateCheckBox)
                {
                    if (CheckedState == CheckState.Unchecked)
                        return CheckState.Checked;
                    if (CheckedState == CheckState.Checked)
                        return CheckState.Indeterminate;
                    return CheckState.Unchecked;
                }

                if (IsStyleCheckBox)
                {
                    if (CheckedState == CheckState.Unchecked)
                        return CheckState.Checked;
                    return CheckState.Unchecked;
                }

                if (IsStyleOptionButton)
                {
                    if (CheckedState == CheckState.Checked)
                        return CheckState.Unchecked;
                    return CheckState.Checked;
                }

                return CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Returns the Override of the collection holding this node and its siblings: the control's
        /// root Nodes for level 0, otherwise the parent's Nodes. It returns null when the node is
        /// detached, when a non-root node has no parent, or when that collection has no override
        /// set.
        /// </summary>
        private Override GetNodesOverride()
        {
            if (owningControl == null)
                return null;

            TreeNodesCollection siblings;
            if (level == 0)
            {
                siblings = owningControl.Nodes;
            }
            else
            {
                if (parent == null)
                    return null;
                siblings = parent.Nodes;
            }

            return siblings.HasOverride ? siblings.Override : null;
        }

        /// <summary>
        /// True when any layer sets an active-node appearance: the app-style role (only when style
        /// info is in use), the node override, the sibling override, the control override, or the
        /// level override. Only the first two layers can apply when the node is detached.
        /// </summary>
        internal bool HasActiveNodeAppearance
        {
            get
            {
                UltraTreeRole role = owningControl != null ? owningControl.ComponentRole as UltraTreeRole : null;
                if (role != null && role.UseStyleInfo && role.IsAppearanceSet(UltraTreeApplicationStylingRole.TreeNode, RoleState.Active))
                    return true;
                if (HasOverride && this.Override.HasActiveNodeAppearance)
                    return true;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.HasActiveNodeAppearance)
                    return true;

                if (owningControl == null)
                    return false;
                if (owningControl.HasOverride && owningControl.Override.HasActiveNodeAppearance)
                    return true;
                return owningControl.HasNodeLevelOverride(level) && owningControl.NodeLevelOverrides[level].HasActiveNodeAppearance;
            }
        }

        /// <summary>
        /// Same layered check as HasActiveNodeAppearance, for the hot-tracked appearance.
        /// </summary>
        internal bool HasHotTrackingNodeAppearance
        {
            get
            {
                UltraTreeRole role = owningControl != null ? owningControl.ComponentRole as UltraTreeRole : null;
                if (role != null && role.UseStyleInfo && role.IsAppearanceSet(UltraTreeApplicationStylingRole.TreeNode, RoleState.HotTracked))
                    return true;
                if (HasOverride && this.Override.HasHotTrackingNodeAppearance)
                    return true;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.HasHotTrackingNodeAppearance)
                    return true;

                if (owningControl == null)
                    return false;
                if (owningControl.HasOverride && owningControl.Override.HasHotTrackingNodeAppearance)
                    return true;
                return owningControl.HasNodeLevelOverride(level) && owningControl.NodeLevelOverrides[level].HasHotTrackingNodeAppearance;
            }
        }

        /// <summary>
        /// Same layered check as HasActiveNodeAppearance, for the expanded-node appearance.
        /// </summary>
        internal bool HasExpandedNodeAppearance
        {
            get
            {
                UltraTreeRole role = owningControl != null ? owningControl.ComponentRole as UltraTreeRole : null;
                if (role != null && role.UseStyleInfo && role.IsAppearanceSet(UltraTreeApplicationStylingRole.TreeNode, RoleState.Expanded))
                    return true;
                if (HasOverride && this.Override.HasExpandedNodeAppearance)
                    return true;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.HasExpandedNodeAppearance)
                    return true;

                if (owningControl == null)
                    return false;
                if (owningControl.HasOverride && owningControl.Override.HasExpandedNodeAppearance)
                    return true;
                return owningControl.HasNodeLevelOverride(level) && owningControl.NodeLevelOverrides[level].HasExpandedNodeAppearance;
            }
        }

        /// <summary>
        /// Same layered check as HasActiveNodeAppearance, for the selected-node appearance.
        /// </summary>
        internal bool HasSelectedNodeAppearance
        {
            get
            {
                UltraTreeRole role = owningControl != null ? owningControl.ComponentRole as UltraTreeRole : null;
                if (role != null && role.UseStyleInfo && role.IsAppearanceSet(UltraTreeApplicationStylingRole.TreeNode, RoleState.Selected))
                    return true;
                if (HasOverride && this.Override.HasSelectedNodeAppearance)
                    return true;

                Override nodesOverride = GetNodesOverride();
                if (nodesOverride != null && nodesOverride.HasSelectedNodeAppearance)
                    return true;

                if (owningControl == null)
                    return false;
                if (owningControl.HasOverride && owningControl.Override.HasSelectedNodeAppearance)
                    return true;
                return owningControl.HasNodeLevelOverride(level) && owningControl.NodeLevelOverrides[level].HasSelectedNodeAppearance;
            }
        }

        /// <summary>
        /// Clears the flag without telling the control, unlike EndEdit, which also asks the control
        /// to end the edit.
        /// </summary>
        internal void ClearIsEditingFlag()
        {
            editing = false;
        }
    }
}
