/*
 * Maps keyboard actions to tree behaviour and provides the label-editing entry points.
 * CurrentState packs facts about the active node, selection, cells and focus into a bit mask.
 * IsInputKey passes that mask to KeyActionMappings to decide which keys the control claims.
 * GetSelectableItem turns a navigation action into the node to select, moving TopNode or scrolling
 * as it goes. FindNodeFromActiveNode does a wrapping prefix search. BeginEdit starts editing
 * through either an embeddable editor or LabelEditNode, and keeps the inBeginEdit flag set while
 * it runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Win.UltraWinTree
{
    public partial class UltraTree
    {
        /// <summary>
        /// GetSelectableItem compares the integer value of an UltraTreeAction against these
        /// constants. Codes at or below LastLowSelectionAction go to the first group of switches.
        /// SelectPageUpAction equals that limit, so it also belongs to the low group.
        /// </summary>
        private const int LastLowSelectionAction = 12;
        private const int SelectLastVisibleNodeAction = 8;
        private const int SelectPageDownAction = 11;
        private const int SelectPageUpAction = 12;

        /// <summary>
        /// Each flag is a distinct power of two. CurrentState ORs them into an int and casts the
        /// result to UltraTreeState, and IsInputKey hands that mask to
        /// KeyActionMappings.IsKeyMapped.
        /// </summary>
        private const int StateIsEditing = 1;
        private const int StateCheckBoxNode = 2;
        private const int StateFirstNode = 4;
        private const int StateHasParent = 16;
        private const int StateCollapsed = 32;
        private const int StateExpanded = 64;
        private const int StateExpandedOrLeaf = 128;
        private const int StateHasChildren = 256;
        private const int StateOptionButtonNode = 512;
        private const int StateCanCut = 1024;
        private const int StateCanCopy = 2048;
        private const int StateCanPaste = 4096;
        private const int StateHasActiveCell = 8192;
        private const int StateCellInEditMode = 16384;
        private const int StateFirstCellInNode = 32768;
        private const int StateLastCellInNode = 65536;
        private const int StateHasCellChanges = 131072;
        private const int StatePrevNodeDisplaysCells = 262144;
        private const int StateNextNodeDisplaysCells = 524288;
        private const int StateOnLastLogicalRow = 1048576;
        private const int StateOnFirstLogicalRow = 2097152;
        private const int StateInFirstLogicalColumn = 4194304;
        private const int StateInLastLogicalColumn = 8388608;
        private const int StateFirstActivateableNodeActive = 16777216;
        private const int StateLastActivateableNodeActive = 33554432;
        private const int StateTabToNextCell = 67108864;
        private const int StateTabToNextControl = 134217728;
        private const int StateNodeDisplaysCells = 268435456;
        private const int StateNoFocusRect = 536870912;

        /// <summary>
        /// A level is selectable when nothing is selected, when selection may span collections, or
        /// when it matches the level of the first selected node. For example, with a level-1 node
        /// selected and cross-collection selection off, level 2 gives false.
        /// </summary>
        internal bool NodeLevelIsCurrentlySelectable(int level)
        {
            if (SelectedNodes.Count == 0)
            {
                return true;
            }
            if (CanSelectAcrossCollections)
            {
                return true;
            }
            if (SelectedNodes[0].Level == level)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the node the action should select, or null when no node applies or the action
        /// was fully handled here. Most branches dereference ActiveNode, so callers need an active
        /// node. Some branches also scroll or move TopNode as a side effect.
        /// </summary>
        internal UltraTreeNode GetSelectableItem(UltraTreeAction actionCode, ref bool shiftKeyDown, bool ctlKeyDown)
        {
            // Low action codes are matched twice: the enum switch handles NextNode and PrevNode,
            // and the integer switch handles the numeric constants.
            if ((int)actionCode <= LastLowSelectionAction)
            {
                switch (actionCode)
                {
                    case UltraTreeAction.NextNode:
                        {
                            UltraTreeNode next = ActiveNode.GetNextVisibleNode(false);
                            // With no next visible node the active node is returned, so the
                            // selection stays where it is.
                            if (next == null)
                            {
                                return ActiveNode;
                            }
                            // When the active node is the bottom visible row and more rows exist,
                            // the view scrolls by one row. For example, TopNode at VisibleIndex 5
                            // becomes the node at index 6, bringing the next node into view.
                            if (ActiveNode == BottomVisibleNode && !ActiveNode.IsLastViewableNode)
                            {
                                TopNode = VisibleNodesArray[TopNode.VisibleIndex + 1] as UltraTreeNode;
                            }
                            return next;
                        }
                    case UltraTreeAction.PrevNode:
                        {
                            UltraTreeNode prev = ActiveNode.GetPrevVisibleNode(false);
                            if (prev == null)
                            {
                                return ActiveNode;
                            }
                            // A previous node above the current top becomes the new TopNode so it
                            // is shown. The first viewable node skips this.
                            if (!ActiveNode.IsFirstViewableNode && prev.VisibleIndex < TopNode.VisibleIndex)
                            {
                                TopNode = prev;
                            }
                            return prev;
                        }
                }

                switch ((int)actionCode)
                {
                    case SelectLastVisibleNodeAction:
                        {
                            // If the last visible node is disabled, only one step back is taken.
                            // ScrollNodeIntoView then makes the result visible.
                            UltraTreeNode last = LastVisibleNode;
                            if (!last.EnabledResolved)
                            {
                                last = last.GetPrevVisibleNode(false);
                            }
                            ScrollNodeIntoView(last, false);
                            return last;
                        }
                    case SelectPageDownAction:
                        {
                            // The first press selects the bottom row of the view. When the active
                            // node is already there and not every node fits, the view scrolls down
                            // a page and the new bottom row is returned.
                            UltraTreeNode bottom = BottomVisibleNode;
                            if (!bottom.EnabledResolved)
                            {
                                bottom = bottom.GetPrevVisibleNode(false);
                            }
                            if (ActiveNode == bottom && !AllVisibleNodesAreInView)
                            {
                                ScrollLargeChange(System.Windows.Forms.ScrollEventType.LargeIncrement);
                            }
                            // BottomVisibleNode is read again because the scroll above may have
                            // changed it.
                            bottom = BottomVisibleNode;
                            if (!bottom.EnabledResolved)
                            {
                                return bottom.GetPrevVisibleNode(false);
                            }
                            return bottom;
                        }
                    case SelectPageUpAction:
                        {
                            // Mirrors page down: the first press selects the top enabled row, and
                            // a press while already on it scrolls up a page. TopNode is then read
                            // again after the scroll.
                            UltraTreeNode top;
                            if (!TopNode.EnabledResolved)
                            {
                                top = TopNode.GetNextVisibleNode(false);
                            }
                            else
                            {
                                top = TopNode;
                            }
                            if (ActiveNode == top)
                            {
                                ScrollLargeChange(System.Windows.Forms.ScrollEventType.LargeDecrement);
                            }
                            if (!TopNode.EnabledResolved)
                            {
                                return TopNode.GetNextVisibleNode(false);
                            }
                            return TopNode;
                        }
                }
                // A low code that neither switch matches selects nothing.
                return null;
            }

            switch (actionCode)
            {
                case UltraTreeAction.FirstNode:
                    // Scrolls so the first visible node is at the top. If that node is disabled,
                    // the following visible node is returned; an empty tree returns null.
                    if (VisibleNodesArray != null && VisibleNodesArray.Count > 0)
                    {
                        TopNode = (UltraTreeNode)VisibleNodesArray[0];
                        if (!TopNode.EnabledResolved)
                        {
                            return TopNode.GetNextVisibleNode(false);
                        }
                        return TopNode;
                    }
                    return null;
                case UltraTreeAction.ToggleSelection:
                    {
                        // An unselected active node is returned so the caller selects it. A
                        // selected one is handled here instead, and the method returns null.
                        if (!ActiveNode.Selected)
                        {
                            return ActiveNode;
                        }
                        ISelectionStrategy strategy = GetSelectionManager().GetSelectionStrategy(ActiveNode);
                        // Only multi-select strategies change the selection here. Under either
                        // single strategy a selected active node stays as it is.
                        if (strategy != null && strategy.GetType() != typeof(SelectionStrategySingle) && strategy.GetType() != typeof(SelectionStrategySingleAutoDrag))
                        {
                            // Reads the live modifier state from Control.ModifierKeys.
                            // InternalSelectItem is passed true when Control is not held and false
                            // when it is.
                            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != System.Windows.Forms.Keys.Control)
                            {
                                InternalSelectItem(ActiveNode, true, false);
                            }
                            else
                            {
                                InternalSelectItem(ActiveNode, false, false);
                            }
                        }
                        return null;
                    }
                case UltraTreeAction.ParentNode:
                    {
                        // Returns the parent, first scrolling it into view unless its element
                        // already lies fully within the viewable area.
                        UltraTreeNode parent = ActiveNode.Parent;
                        if (!IsNodeInFullView(parent))
                        {
                            ScrollNodeIntoView(parent, false);
                        }
                        return parent;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Searches forward from the node after ActiveNode to the end of the visible nodes, wraps
        /// once to FirstVisibleNode, and stops on reaching ActiveNode again. ActiveNode is
        /// therefore tested last, so repeated searches cycle through the matches. Matching compares
        /// the first findString.Length characters case-insensitively: "ab" matches "Abc" but not
        /// "A". An empty findString never matches, because the prefix is then empty.
        /// </summary>
        internal UltraTreeNode FindNodeFromActiveNode(string findString)
        {
            bool wrapped = false;
            UltraTreeNode node = ActiveNode.NextVisibleNode;
            while (true)
            {
                if (node == null)
                {
                    // A second end of list after wrapping means every node has been scanned.
                    if (wrapped)
                    {
                        return null;
                    }
                    wrapped = true;
                    node = FirstVisibleNode;
                    continue;
                }

                // Nodes shorter than findString keep an empty prefix and are skipped.
                string prefix = "";
                if (node.Text.Length >= findString.Length)
                {
                    prefix = node.Text.Substring(0, findString.Length);
                }
                if (prefix.Length > 0 && CompareStrings(prefix, findString, false))
                {
                    return node;
                }
                // This runs after the match test, so ActiveNode itself gets one chance to match
                // before the search gives up.
                if (wrapped && node == ActiveNode)
                {
                    return null;
                }
                node = node.NextVisibleNode;
            }
        }

        /// <summary>
        /// Returns true only when the comparison result is zero. The case-sensitive path compares
        /// under the current culture; the other path uses a CaseInsensitiveComparer built with its
        /// default constructor, which follows the current thread culture.
        /// </summary>
        internal static bool CompareStrings(string string1, string string2, bool caseSensitive)
        {
            if (caseSensitive)
            {
                return string.Compare(string1, string2, false, CultureInfo.CurrentCulture) == 0;
            }
            CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();
            return comparer.Compare(string1, string2) == 0;
        }

        /// <summary>
        /// True only when the node has a TreeNodeUIElement in the control's element tree whose top
        /// and bottom both lie inside ViewableArea. A partly visible node gives false: with a
        /// viewable range of 0 to 200, a node spanning 190 to 210 fails. The horizontal extent is
        /// not checked.
        /// </summary>
        internal bool IsNodeInFullView(UltraTreeNode node)
        {
            if (node == null)
            {
                return false;
            }
            if (this.UIElement == null)
            {
                return false;
            }
            TreeNodeUIElement nodeElement = this.UIElement.GetDescendant(typeof(TreeNodeUIElement), node) as TreeNodeUIElement;
            if (nodeElement == null)
            {
                return false;
            }
            Rectangle viewable = ViewableArea;
            return nodeElement.Rect.Top >= viewable.Top && nodeElement.Rect.Bottom <= viewable.Bottom;
        }

        /// <summary>
        /// The checks run in order. Without focus, no key is claimed. Tab is released in
        /// non-standard views when tab navigation goes to the next control, so focus can leave.
        /// Keys an in-place editor asks for are claimed next, then any key mapped for the current
        /// state; anything else goes to the base class.
        /// </summary>
        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            if (!ContainsFocus)
            {
                return false;
            }
            if (ViewStyleResolved != Infragistics.Win.UltraWinTree.ViewStyle.Standard && (keyData & System.Windows.Forms.Keys.KeyCode) == System.Windows.Forms.Keys.Tab && ColumnSettings.TabNavigationResolved == TabNavigation.NextControl)
            {
                return false;
            }
            if (IsCellInEditMode)
            {
                // When a cell is in edit mode, this path assumes ActiveNode is not null.
                EmbeddableUIElementBase cellElement = ActiveNode.GetCellEmbeddableElement(ActiveCellColumn);
                EmbeddableEditorBase cellEditor = cellElement == null ? null : cellElement.Editor;
                // Only an editor that cannot take focus and is not focused is asked whether it
                // wants the key.
                if (cellEditor != null && !cellEditor.CanFocus && !cellEditor.Focused && cellEditor.IsInputKey(keyData))
                {
                    return true;
                }
            }
            UltraTreeNode activeNode = ActiveNode;
            if (activeNode != null && activeNode.IsEditing)
            {
                EmbeddableEditorBase editor = activeNode.EditorResolved;
                if (editor != null && editor.IsInEditMode && !editor.CanFocus && !editor.Focused && editor.IsInputKey(keyData))
                {
                    return true;
                }
            }
            // Evaluating CurrentState rebuilds the whole state mask on every call.
            if (KeyActionMappings.IsKeyMapped(keyData, (int)CurrentState))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeKeyActionMappings KeyActionMappings
        {
            get
            {
                // Created on first access. The attributes keep it out of designer serialization
                // and the property grid.
                if (keyActionMappings == null)
                {
                    keyActionMappings = new TreeKeyActionMappings();
                }
                return keyActionMappings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraTreeState CurrentState
        {
            // Builds the mask from the active node's expansion, style, position and edit state,
            // from the clipboard permissions of the selection, and from the active cell's
            // position. The result is the state KeyActionMappings matches actions against.
            get
            {
                int state = 0;
                // With no active node only the paste flag can be set. An explicit AllowPaste
                // override on the root collection decides first, setting the flag only for True;
                // otherwise the control-level AllowPasteResolved decides.
                if (ActiveNode == null)
                {
                    if (nodes != null)
                    {
                        if (nodes.HasOverride && nodes.Override.ShouldSerializeAllowPaste())
                        {
                            if (nodes.Override.AllowPaste == DefaultableBoolean.True)
                            {
                                state |= StateCanPaste;
                            }
                        }
                        else if (AllowPasteResolved)
                        {
                            state |= StateCanPaste;
                        }
                    }
                    return (UltraTreeState)state;
                }

                if (ActiveNode.IsEditing)
                {
                    state |= StateIsEditing;
                }
                bool hasNodes = ActiveNode.HasNodes;
                // Expanded is set either when the node has children or when its expansion
                // indicator is shown. An expanded childless node with a visible indicator
                // therefore still counts as expanded; the collapsed checks below follow the same
                // pattern.
                if (ActiveNode.Expanded && hasNodes)
                {
                    state |= StateExpanded;
                }
                if (ActiveNode.Expanded && ActiveNode.ShowExpansionIndicatorResolved != ShowExpansionIndicator.Never)
                {
                    state |= StateExpanded;
                }
                if (ActiveNode.Parent != null)
                {
                    state |= StateHasParent;
                }
                // VisibleIndex 0 is the first row among the visible nodes.
                if (ActiveNode.VisibleIndex == 0)
                {
                    state |= StateFirstNode;
                }
                if (hasNodes && !ActiveNode.Expanded)
                {
                    state |= StateCollapsed;
                }
                if (!ActiveNode.Expanded && ActiveNode.ShowExpansionIndicatorResolved != ShowExpansionIndicator.Never)
                {
                    state |= StateCollapsed;
                }
                // Set for a node with no children, or for one that is expanded.
                if (!hasNodes || ActiveNode.Expanded)
                {
                    state |= StateExpandedOrLeaf;
                }
                if (hasNodes)
                {
                    state |= StateHasChildren;
                }
                if (ActiveNode.IsStyleCheckBox)
                {
                    state |= StateCheckBoxNode;
                }
                if (ActiveNode.IsStyleOptionButton)
                {
                    state |= StateOptionButtonNode;
                }
                if (ActiveNode.AllowPasteResolved)
                {
                    state |= StateCanPaste;
                }

                // One selected node that allows copy is enough for StateCanCopy, and likewise for
                // cut. Each loop stops at its first hit.
                if (selectedNodes != null)
                {
                    int count = selectedNodes.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (selectedNodes[i].AllowCopyResolved)
                        {
                            state |= StateCanCopy;
                            break;
                        }
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (selectedNodes[i].AllowCutResolved)
                        {
                            state |= StateCanCut;
                            break;
                        }
                    }
                }

                // Cell flags are only set while there is an active cell. A CellNavigator built on
                // the active node reports the first and last cell and the logical row and column,
                // which are tested as CellPosition bits.
                if (HasActiveCell)
                {
                    state |= StateHasActiveCell;
                    if (IsCellInEditMode)
                    {
                        state |= StateCellInEditMode;
                    }
                    CellNavigator navigator = new CellNavigator(ActiveNode);
                    if (navigator.IsFirstCellInNodeActive)
                    {
                        state |= StateFirstCellInNode;
                    }
                    if (navigator.IsLastCellInNodeActive)
                    {
                        state |= StateLastCellInNode;
                    }
                    CellPosition position = navigator.ActiveCellPosition;
                    if ((position & CellPosition.InFirstLogicalColumn) == CellPosition.InFirstLogicalColumn)
                    {
                        state |= StateInFirstLogicalColumn;
                    }
                    if ((position & CellPosition.InLastLogicalColumn) == CellPosition.InLastLogicalColumn)
                    {
                        state |= StateInLastLogicalColumn;
                    }
                    if ((position & CellPosition.OnFirstLogicalRow) == CellPosition.OnFirstLogicalRow)
                    {
                        state |= StateOnFirstLogicalRow;
                    }
                    if ((position & CellPosition.OnLastLogicalRow) == CellPosition.OnLastLogicalRow)
                    {
                        state |= StateOnLastLogicalRow;
                    }
                    // A tab navigation value other than NextControl or NextCell sets neither tab
                    // flag.
                    TabNavigation tabNavigation = ColumnSettings.SettingsResolved.TabNavigation;
                    if (tabNavigation == TabNavigation.NextControl)
                    {
                        state |= StateTabToNextControl;
                    }
                    else if (tabNavigation == TabNavigation.NextCell)
                    {
                        state |= StateTabToNextCell;
                    }
                }

                // ActiveNode cannot be null here because of the early return above. Both
                // activateable flags can be set at once when the tree has a single activateable
                // node.
                UltraTreeNode activeNode = ActiveNode;
                if (activeNode != null)
                {
                    UltraTreeNode firstNode = GetFirstActivateableNodeInTree(false);
                    UltraTreeNode lastNode = GetLastActivateableNodeInTree(false);
                    if (firstNode != null && firstNode.IsActive)
                    {
                        state |= StateFirstActivateableNodeActive;
                    }
                    if (lastNode != null && lastNode.IsActive)
                    {
                        state |= StateLastActivateableNodeActive;
                    }
                    if (activeNode.DisplaysCells)
                    {
                        state |= StateNodeDisplaysCells;
                    }
                    // A missing neighbour also sets the flag. On the first row, for example,
                    // StatePrevNodeDisplaysCells is set even though no previous node exists.
                    UltraTreeNode prevNode = activeNode.GetPrevVisibleNode(false);
                    if (prevNode == null || prevNode.DisplaysCells)
                    {
                        state |= StatePrevNodeDisplaysCells;
                    }
                    UltraTreeNode nextNode = activeNode.GetNextVisibleNode(false);
                    if (nextNode == null || nextNode.DisplaysCells)
                    {
                        state |= StateNextNodeDisplaysCells;
                    }
                    if (activeNode.HasCellChanges)
                    {
                        state |= StateHasCellChanges;
                    }
                }
                if (!DrawsFocusRectResolved)
                {
                    state |= StateNoFocusRect;
                }
                return (UltraTreeState)state;
            }
        }

        public UltraTreeNode GetNodeFromPoint(int X, int Y)
        {
            // Wraps the coordinates in a Point and defers to the Point overload.
            return GetNodeFromPoint(new Point(X, Y));
        }

        public UltraTreeNode GetNodeFromPoint(Point pt)
        {
            // Hit-tests the control's element tree. Returns null when no element is at the point;
            // otherwise returns the UltraTreeNode from that element's context.
            Infragistics.Win.UIElement element = this.UIElement.ElementFromPoint(pt);
            if (element != null)
            {
                return (UltraTreeNode)element.GetContext(typeof(UltraTreeNode), true);
            }
            return null;
        }

        public int GetNodeCount(bool includeSubTrees)
        {
            // Without subtrees this is the top-level count. With subtrees, each root node's own
            // GetNodeCount(true) is added to it.
            int count = Nodes.Count;
            if (!includeSubTrees)
            {
                return count;
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                count += nodes[i].GetNodeCount(true);
            }
            return count;
        }

        internal bool BeginEdit(UltraTreeNode node)
        {
            // Defaults to respecting the node's LabelEdit setting.
            return BeginEdit(node, false);
        }

        internal bool BeginEdit(UltraTreeNode node, bool ignoreLabelEdit)
        {
            // Defaults to entering edit mode immediately.
            return BeginEdit(node, ignoreLabelEdit, true);
        }

        /// <summary>
        /// Returns true once editing has started. It also returns true, without doing anything,
        /// when a BeforeLabelEdit or AfterLabelEdit event is already in progress, which makes
        /// re-entrant calls harmless. Every other refusal returns false, except a data-bound node
        /// without an editor, which throws.
        /// </summary>
        internal bool BeginEdit(UltraTreeNode node, bool ignoreLabelEdit, bool callEnterEditMode)
        {
            if (node == null)
            {
                return false;
            }
            // Nodes that show columns, and band nodes, are never label-edited here.
            if (node.ShowColumnsResolved || node.IsBandNode)
            {
                return false;
            }
            if (!ignoreLabelEdit && !node.LabelEditResolved)
            {
                // When label editing is not allowed, LabelEditNode is deactivated before refusing.
                this.LabelEditNode.Active = false;
                return false;
            }
            bool isBound = node.IsBound();
            if (isBound && !node.UseEditorResolved)
            {
                throw new Exception(Infragistics.Shared.ResourceStrings.GetString("Exception_CannotEditDataBoundNode"));
            }
            if (EventManager.InProgress(TreeEventIds.BeforeLabelEdit))
            {
                return true;
            }
            if (EventManager.InProgress(TreeEventIds.AfterLabelEdit))
            {
                return true;
            }
            // The assignment to ActiveNode may not take effect, so the node is checked again
            // before continuing.
            if (node != ActiveNode)
            {
                ActiveNode = node;
                if (node != ActiveNode)
                {
                    return false;
                }
            }
            EmbeddableEditorBase editor = node.EditorResolved;
            // The editor must be able to edit strings, because the label is node.Text.
            if (editor != null && !editor.CanEditType(typeof(string)))
            {
                return false;
            }

            // The text from before editing is kept in oldLabelEditText and cleared when
            // BeforeLabelEdit is cancelled. The inBeginEdit flag, exposed by InBeginEdit, is reset
            // in the finally block on every exit, exceptions included.
            oldLabelEditText = node.Text;
            inBeginEdit = true;
            try
            {
                CancelableNodeEventArgs eventArgs = new CancelableNodeEventArgs(ActiveNode);
                FireEvent(TreeEventIds.BeforeLabelEdit, eventArgs);
                if (eventArgs.Cancel)
                {
                    oldLabelEditText = null;
                    return false;
                }
                if (!Utilities.IsControlOnActiveForm(this, true))
                {
                    return false;
                }
                // Narrows the selection when several nodes are selected or a different single node
                // is. The new selection holds only the edited node if it was already selected, and
                // is empty otherwise.
                if (SelectedNodes.Count > 1 || SelectedNodes.Count == 1 && SelectedNodes[0] != node)
                {
                    SelectedNodesCollection newSelection = new SelectedNodesCollection(true);
                    if (SelectedNodes.Contains(node))
                    {
                        newSelection.InternalAdd(node);
                    }
                    SelectNewSelection(newSelection);
                }
                // The node is brought into view and the elements rebuilt before it is marked as
                // editing, so that it has a UIElement. Without one, the editing flag is cleared
                // and the edit is refused.
                ActiveNode.BringIntoView();
                this.UIElement.VerifyChildElements(true);
                ActiveNode.InternalSetEditing(true);
                Infragistics.Win.UIElement nodeElement = ActiveNode.UIElement;
                if (nodeElement == null)
                {
                    ActiveNode.InternalSetEditing(false);
                    return false;
                }
                // Forces the node to be measured and laid out again in its editing state by
                // resetting its size and text rectangle and rebuilding the sibling elements.
                ActiveNode.RecalcSize = true;
                ActiveNode.TextRectangle = Rectangle.Empty;
                nodeElement.Parent.DirtyChildElements(true);
                nodeElement.Parent.VerifyChildElements(true);
                if (editor != null)
                {
                    // The editor needs an embeddable element inside the node element. Editor
                    // events are hooked before EnterEditMode, and unhooked again if the editor
                    // does not reach edit mode. When callEnterEditMode is false, the events stay
                    // hooked and the node stays editing, but edit mode is not entered here.
                    EmbeddableUIElementBase embeddableElement = nodeElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                    if (embeddableElement == null)
                    {
                        ActiveNode.InternalSetEditing(false);
                        return false;
                    }
                    HookIntoEditorEvents(editor);
                    if (callEnterEditMode)
                    {
                        editor.EnterEditMode(embeddableElement);
                        if (!editor.IsInEditMode)
                        {
                            UnHookFromEditorEvents(editor);
                            ActiveNode.InternalSetEditing(false);
                            return false;
                        }
                        ActiveNode.RecalcSize = true;
                        nodeElement.Parent.DirtyChildElements(true);
                        nodeElement.Parent.VerifyChildElements(true);
                        // Layout is recalculated once more after entering edit mode, and
                        // accessibility clients are notified that the elements were reordered.
                        AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.Reorder, -1);
                    }
                }
                else
                {
                    // Without an editor, the LabelEditNode is set up for the node and shown
                    // instead.
                    this.LabelEditNode.SetupEdit(node);
                    this.LabelEditNode.Show(true);
                    AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.Reorder, -1);
                }
                return true;
            }
            finally
            {
                inBeginEdit = false;
            }
        }

        internal bool InBeginEdit
        {
            // True only while BeginEdit is inside its try block.
            get
            {
                return inBeginEdit;
            }
        }

        internal bool InEndEdit
        {
            get
            {
                return inEndEdit;
            }
        }

        /// <summary>
        /// Passes true as the third argument to the three-argument EndEdit overload.
        /// </summary>
        internal void EndEdit(UltraTreeNode node, bool cancel)
        {
            EndEdit(node, cancel, true);
        }
    }
}
