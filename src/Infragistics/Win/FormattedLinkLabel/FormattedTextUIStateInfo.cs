/*
 * Tracks the mouse state of one formatted-text element and turns element-level mouse events into
 * node-level hot tracking, pressed state and clicks. The owning FormattedTextUIElement forwards
 * its mouse move, leave, down, up, click and double-click here. Each handler maps the UI element
 * under the mouse to its NodeBase through the element's context, records the hovered and pressed
 * nodes, and invalidates the affected element subtrees so they redraw. When an edit info exists,
 * left presses start drag selection, and a click reaches its node only with Ctrl held or after a
 * mouse down flagged it. A StringFormat built for the current horizontal alignment is also cached
 * here and dropped by ClearCache after each draw.
 */
#region Using directives

using System;
using Infragistics.Win;

using Infragistics.Shared;

using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinSpellChecker;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
    internal class FormattedTextUIStateInfo
    {
        /// <summary>
        /// Last element passed to SyncElemUnderMouse; comparing against it first lets repeated
        /// moves over the same element return at once.
        /// </summary>
        private UIElement lastElemUnderMouse;
        /// <summary>
        /// Node whose ancestor chain IsNodeHotTracked reports as hot; null when nothing is hovered.
        /// </summary>
        private NodeBase  lastNodeUnderMouse;
        private FormattedTextUIElement formattedTextElem;
        /// <summary>
        /// Read once in the constructor from LinkLabelOwner, so it reflects the element's ancestors
        /// at the moment UIStateInfo was first requested.
        /// </summary>
        private IFormattedLinkLabelOwner owner;

        /// <summary>
        /// Node pressed by the last mouse down that took the node path; cleared on mouse up, or
        /// lazily by IsMouseDownOnNode when no button is down any more.
        /// </summary>
        private NodeBase mouseDownNode;

		/// <summary>
		/// Alignment the cached StringFormat was built for; the format is rebuilt whenever a draw
		/// asks for a different one.
		/// </summary>
		private HAlign cachedStringFormat_hAlign;
		private System.Drawing.StringFormat cachedStringFormat;

        /// <summary>
        /// Button of the last mouse down, reused by click and double-click handling because those
        /// notifications carry no button.
        /// </summary>
        private MouseButtons lastMouseDown_MouseButton;


        internal FormattedTextUIStateInfo(FormattedTextUIElement formattedTextElem)
        {
            if (formattedTextElem == null) {
                throw new ArgumentNullException();
            }
            this.formattedTextElem = formattedTextElem;
            this.owner = this.formattedTextElem.LinkLabelOwner;
        }

        /// <summary>
        /// Default is treated as Left, and the format is rebuilt only when the resolved alignment
        /// changes. Example: a draw with Center builds a Center format, the next Center draw reuses
        /// it, and a Right draw disposes it and builds a Far one. The returned object stays owned
        /// by this cache.
        /// </summary>
        internal StringFormat GetCachedStringFormat(ref UIElementDrawParams drawParams)
        {
            HAlign hAlign = drawParams.AppearanceData.TextHAlign;
            if (hAlign == HAlign.Default)
            {
                hAlign = HAlign.Left;
            }

            if (this.cachedStringFormat == null || this.cachedStringFormat_hAlign != hAlign)
            {
                if (this.cachedStringFormat != null)
                {
                    this.cachedStringFormat.Dispose();
                }

				this.cachedStringFormat = PositionElementsCache.CreateStringFormat(true);
                this.cachedStringFormat_hAlign = hAlign;

                // Left keeps whatever alignment CreateStringFormat gives; Right maps to Far,
                // Center to Center, and any other value falls back to Near.
                if (HAlign.Left != hAlign)
                {
                    StringAlignment strAlign = StringAlignment.Near;
                    if (HAlign.Right == hAlign)
                    {
                        strAlign = StringAlignment.Far;
                    }
                    else if (HAlign.Center == hAlign)
                    {
                        strAlign = StringAlignment.Center;
                    }

                    this.cachedStringFormat.Alignment = strAlign;
                }

            }

            return this.cachedStringFormat;
        }

        /// <summary>
        /// Takes back a format lent by <see cref="GetCachedStringFormat"/> after drawing. The
        /// cached format stays for the next draw; a format that is no longer the cached one
        /// (the alignment changed meanwhile) is disposed.
        /// </summary>
        internal void ReturnCachedStringFormat(StringFormat sf)
        {
            if (sf != null && sf != this.cachedStringFormat)
                sf.Dispose();
        }

        /// <summary>
        /// Forwards to the element's smoothing setter, which the element's DrawChildElements sets
        /// up for the duration of child drawing and resets afterwards.
        /// </summary>
        internal void InitializeTextSmoothingMode(NodeText n) {
            this.formattedTextElem.InitializeTextSmoothingMode(n);
        }

        /// <summary>
        /// The element calls this from OnAfterDraw, so every draw starts by rebuilding the format
        /// on first request.
        /// </summary>
        internal void ClearCache(Graphics g)
        {
            if (this.cachedStringFormat != null) 
            {
                this.cachedStringFormat.Dispose();
                this.cachedStringFormat = null;
            }
        }

		#region Properties

        internal IFormattedLinkLabelOwner Owner
        {
            get
            {
                return this.owner;
            }
        }


        /// <summary>
        /// False when nothing is hovered; otherwise hot tracking covers the hovered node's ancestor
        /// chain as IsAncestorOf defines it, so containers show hot while the mouse is inside them.
        /// </summary>
        internal bool IsNodeHotTracked(NodeBase node)
        {
            return this.lastNodeUnderMouse != null ? node.IsAncestorOf(this.lastNodeUnderMouse) : false; 
        }

        /// <summary>
        /// Reads the live Control.MouseButtons state rather than event arguments, which is what
        /// detects a release that happened outside the form.
        /// </summary>
        internal bool IsMouseDownOnNode(NodeBase node)
        {
            bool result = this.mouseDownNode != null ? node.IsAncestorOf(this.mouseDownNode) : false;

            // If the left mouse is down when we invalidate the mouse down node(s), we will clear the mouse down node.
            // However, we check the mouse button state to see if the mouse is down.  If the mouse is released out of
            // the form, we may never get the mouse up notification.  In that case, the mouse button state will 
            // indicate that the mouse is not down, and we just observed the mouse click with the flag for the mouse
            // held down still on.  Therefore, we should turn it off in this case, and we will need to redraw the nodes.
            if (result)
            {
                if (Control.MouseButtons == MouseButtons.None)
                {
                    result = false;

                    // Invalidate affected nodes
                    this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);
                    this.mouseDownNode = null;
                }
            }

            return result;
        }
        #endregion // Properties
        #region Static Methods
        /// <summary>
        /// Maps a UI element to the NodeBase stored in its context; a null element yields null.
        /// </summary>
        internal static NodeBase GetNode(UIElement elem)
        {
            return elem != null ? (NodeBase)elem.GetContext(typeof(NodeBase), true) : null;
        }

        #region GetAncestorNode
        /// <summary>
        /// Looks up the element's node, then walks to the nearest ancestor of the requested node
        /// type; null if either step finds nothing.
        /// </summary>
        internal static NodeBase GetAncestorNode(UIElement elem, Type nodeType)
        {
            NodeBase node = GetNode(elem);
            return node != null ? node.GetAncestor(nodeType) : null;
        }
        #endregion //GetAncestorNode
        #endregion // Static Methods

        #region Internal / Public

        #region SyncElemUnderMouse

        /// <summary>
        /// Two early exits: the same element again, or a different element belonging to the same
        /// node. Otherwise the old branch is left up to the common ancestor and the new branch
        /// entered from it. Example: moving from text A to text B inside paragraph P gives ceiling
        /// P, so only A is left and only B entered, while P keeps its hot state. A null element, as
        /// sent by OnMouseLeave, clears the hovered node.
        /// </summary>
        internal void SyncElemUnderMouse(UIElement newElemUnderMouse)
        {
            // If we didn't change last element under mouse, leave.
            // 
            if (this.lastElemUnderMouse == newElemUnderMouse)
            {
                return;
            }

            this.lastElemUnderMouse = newElemUnderMouse;
            NodeBase newNodeUnderMouse = GetNode(newElemUnderMouse);

            // If we didn't change last node under mouse, leave.
            // 
            if (this.lastNodeUnderMouse == newNodeUnderMouse)
            {
                return;
            }

            // Determine common ancestor.
            // 
            NodeBase commonAncestor = NodeBase.GetCommonAncestor(newNodeUnderMouse, this.lastNodeUnderMouse);

            // Leave + Invalidate the departed branch.
            // 
            this.OnNodeEnterLeaveHelper(commonAncestor, this.lastNodeUnderMouse, false);
            this.lastNodeUnderMouse = newNodeUnderMouse;

            // Enter + Invalidate the arrived branch.
            // 
            this.OnNodeEnterLeaveHelper(commonAncestor, newNodeUnderMouse, true);
            this.lastNodeUnderMouse = newNodeUnderMouse;
        }

        /// <summary>
        /// Walks from node up to, but not including, ceiling. Leaving runs the callback before
        /// recursing, so the deepest node goes first; entering runs it after, so the outermost node
        /// goes first. If ceiling is not on the chain the walk runs to the root.
        /// </summary>
        private void OnNodeEnterLeaveHelper(NodeBase ceiling, NodeBase node, bool enter)
        {
            // If been at ceiling, return.
            if (ceiling == node) {
                return;
            }

            // End iteration if "NULL" descendant.
            // 
            if (node != null)
            {

                if(!enter)
                    OnNodeEnterLeave(node, true);

                // Helper with ancestor
                // 
                this.OnNodeEnterLeaveHelper(ceiling, node.Parent, enter);

                if (enter)
                    OnNodeEnterLeave(node, false);
            }

        }

        /// <summary>
        /// Only nodes whose ShouldInvalidate accepts MouseEnterLeave are touched, and their
        /// elements get their child elements dirtied rather than just repainted.
        /// </summary>
        internal void OnNodeEnterLeave(NodeBase node, bool enter)
        {
            
            // Invalidate node subtree.
            if (node.ShouldInvalidate(this, UIElementInputType.MouseEnterLeave))
            { 
                this.InvalidateDescendants(node, true);
            }
        }

        #endregion //SyncElemUnderMouse

        internal void InvalidateDescendants( NodeBase node )
        {
            InvalidateDescendants(node, false);
        }
        #region InvalidateDescendants
        /// <summary>
        /// Starts the search at the formatted text element itself, so every element it shows is
        /// reachable.
        /// </summary>
        internal void InvalidateDescendants(NodeBase node, bool dirtyElem)
        { 
            InvalidateDescendants(node, this.formattedTextElem, dirtyElem);
        }

        /// <summary>
        /// Depth-first search of the element tree: the first element whose node lies under node is
        /// dirtied or invalidated and its children are not visited, since that already covers them;
        /// other branches keep being searched.
        /// </summary>
        internal void InvalidateDescendants(NodeBase node, UIElement elem, bool dirtyElem)
        {
            NodeBase descendant = GetNode(elem);
            if (descendant != null && descendant.IsDescendantOf(node))
            {
                if (dirtyElem)
                {
                    elem.DirtyChildElements();
                }
                else
                {
                    elem.Invalidate();
                }
                return;
            }

            if (elem.HasChildElements )
            {
                // Cache the enumerator to avoid any possible garbage.
                UIElementsCollection.UIElementEnumerator enumerator = elem.ChildElements.GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        UIElement childElem = enumerator.Current;
                        InvalidateDescendants(node, childElem, dirtyElem);
                    }
                }
                finally
                {
                    // The enumerator is disposed only if the cast yields a non-null disposable,
                    // mirroring what a foreach would do.
                    IDisposable disposable = enumerator;

                    if (null != disposable)
                        disposable.Dispose();
                }
            }
        }
		#endregion //InvalidateDescendants

        #region GetCurrMousePos
        /// <summary>
        /// Click and double-click arrive without coordinates, so the live screen position is
        /// converted to client coordinates of the hosting control; without a control the screen
        /// point is returned unchanged.
        /// </summary>
        internal Point GetCurrMousePos()
        {
            Control control = this.formattedTextElem.Control;
            Point mousePos = System.Windows.Forms.Control.MousePosition;
            return control != null ? control.PointToClient(mousePos) : mousePos;
        }
        #endregion //GetCurrMousePos

        #region OnElementClicked
        /// <summary>
        /// Called when an element is clicked.
        /// </summary>
        internal void OnElementClicked(UIElement elem, Point mousePos)
        {



            // Outside edit mode every click goes to the node; in edit mode only with Ctrl held or
            // when the mouse down set processNextLinkClick, which is consumed here.
            FormattedTextEditInfo editInfo = this.EditInfo; 
            if (editInfo != null)
            {
                if (!IsControlKeyDown) {
                    if (!editInfo.processNextLinkClick) {
                        return;
                    } else {
                        editInfo.processNextLinkClick = false;
                    }
                } 
            }

            NodeBase node = GetNode(elem);
            if (node != null)
            {
                // Uses the button recorded at mouse down, as the click itself carries none.
                node.OnClick(this, elem, mousePos, this.lastMouseDown_MouseButton);
            }
        }
        #endregion //OnElementClicked

        #region OnElementDoubleClicked
        /// <summary>
        /// Called when an element is double clicked.
        /// </summary>
        internal void OnElementDoubleClicked(UIElement elem, Point mousePos)
        {
            // Double clicks are only acted on in edit mode without Ctrl; otherwise nothing
            // happens.
            FormattedTextEditInfo editInfo = this.EditInfo;
            if (editInfo != null && IsControlKeyDown == false)
            {
                editInfo.OnDoubleClick(elem, mousePos, this.lastMouseDown_MouseButton);
            }
        }
        #endregion //OnElementDoubleClicked


        #region Helpers

        #region InvalidateAncestors

        /// <summary>
        /// Invalidates the drawing the specified nodes ancestors.
        /// </summary>
        private void InvalidateAncestors(NodeBase node, UIElementInputType inputType)
        {
            // Starts at node so that, when no ancestor asks to be redrawn, node itself is
            // invalidated. The loop keeps the topmost matching node, whose subtree covers all
            // lower ones. Example: text T inside anchor A inside root R, with only A accepting the
            // input type, invalidates A's subtree.
            NodeBase ancestorToBeInvalidated = node;
            for ( ; node != null; node = node.Parent)
            {
                // We want to make sure we are invalidating all matching ancestors, so we will only save the last
                // matching ancestor.
                if (node.ShouldInvalidate(this, inputType))
                {
                    ancestorToBeInvalidated = node;
                }
            }
            
            // Make sure there is something to invalidate.
            if (ancestorToBeInvalidated != null)
            {
                InvalidateDescendants(ancestorToBeInvalidated, false);
            }
        }
		#endregion //InvalidateAncestors
        #endregion //Helpers


        /// <summary>
        /// In edit mode a plain left press starts drag selection and returns before pressed-node
        /// state changes; captureMouse is set only if dragging actually began. Any other press
        /// cancels a drag and takes the node path.
        /// </summary>
        internal void OnElementMouseDown(UIElement elem, MouseEventArgs eventArgs, out bool captureMouse, bool dontStartDragOperation)
        {
            this.lastMouseDown_MouseButton = eventArgs.Button;
            captureMouse = false;

            Point mousePos = new Point(eventArgs.X, eventArgs.Y);

            FormattedTextEditInfo editInfo = EditInfo;
            if (editInfo != null)
            {
                if (!IsControlKeyDown && MouseButtons.Left == eventArgs.Button && dontStartDragOperation == false)
                {
                    editInfo.OnDragStart(mousePos);
                    captureMouse = editInfo.IsDragging;
                    return;
                }
                editInfo.OnDragCancel();
            }

            NodeBase node = GetNode(elem);

            // The old pressed node is redrawn before being replaced so it loses its pressed look;
            // the new one is redrawn after assignment so IsMouseDownOnNode already reports it.
            if (mouseDownNode != null)
            {
                this.InvalidateAncestors(mouseDownNode, UIElementInputType.MouseDownUp);
            }

            this.mouseDownNode = node;

            // Invalidate all ancestors with a "Pressed" state.
            // 
            if (mouseDownNode != null)
            {
                this.InvalidateAncestors(mouseDownNode, UIElementInputType.MouseDownUp);
                mouseDownNode.OnMouseDown(this, elem, eventArgs);
            }
        }
        /// <summary>
        /// Hover state is synced even while dragging, so hot tracking keeps following the mouse
        /// during a selection drag.
        /// </summary>
        internal void OnMouseMove(UIElement elemUnderMouse, MouseEventArgs e)
        {
            Point mousePos = new Point(e.X, e.Y);

            this.SyncElemUnderMouse(elemUnderMouse);




            FormattedTextEditInfo editInfo = this.EditInfo;
            if (editInfo != null && editInfo.IsDragging)
            {
                editInfo.OnDragMove(mousePos);
                return;
            }
        }
        /// <summary>
        /// Ending a drag takes priority and skips both the pressed-state clearing and the context
        /// menu.
        /// </summary>
        internal void OnElementMouseUp(UIElement elemUnderMouse, MouseEventArgs eventArgs)
        {
            Point mousePos = new Point(eventArgs.X, eventArgs.Y);

            FormattedTextEditInfo editInfo = this.EditInfo;
            if (editInfo != null && editInfo.IsDragging)
            {

                editInfo.OnDragEnd(mousePos);
                return;
            }

            if (mouseDownNode != null)
            {
                this.InvalidateAncestors(this.mouseDownNode, UIElementInputType.MouseDownUp);
            }

            this.mouseDownNode = null;

            // Right-button release opens the editor's context menu only in edit mode.
            if (editInfo != null && MouseButtons.Right == eventArgs.Button)
            {
                editInfo.ShowContextMenu(mousePos);
            }
        }

        /// <summary>
        /// Links are inactive when the owner lacks link support or is disabled. In edit mode they
        /// are active only if checkCtrlKey is true and Ctrl is held; with checkCtrlKey false, edit
        /// mode always deactivates them.
        /// </summary>
        internal bool AreLinksUIActive(bool checkCtrlKey)
        {
            if ( !this.owner.AreLinksSupported || !this.owner.IsEnabled)
            {
                return false;
            }

            if ( this.IsInEditMode ) 
            {
                if ( !checkCtrlKey || !IsControlKeyDown )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Resolved on every access through the ancestor chain; null whenever the element has no
        /// FormattedLinkEmbeddableUIElement ancestor, which also makes IsInEditMode false.
        /// </summary>
        internal FormattedTextEditInfo EditInfo {
            get {
                FormattedLinkEmbeddableUIElement embeddableElem = (FormattedLinkEmbeddableUIElement)this.formattedTextElem.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));
                return embeddableElem != null ? embeddableElem.EditInfo : null;
            }
        }

        internal bool IsInEditMode
        {
            get
            {
                return this.EditInfo != null;
            }
        }

        internal static bool IsControlKeyDown {
            get {
                // Masked test, so Ctrl combined with Shift or Alt still counts as Ctrl down.
                return (Keys.Control == (Keys.Control & Control.ModifierKeys));
            }
        }

        internal bool UseForeColorWhenDisabled
        {
            get
            {
                return this.formattedTextElem.UseForeColorWhenDisabled;
            }
        }

        #endregion //Internal
    }
}
