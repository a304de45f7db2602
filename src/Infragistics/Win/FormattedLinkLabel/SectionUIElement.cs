/*
 * Draws one visual piece of a formatted-text node and maps points to caret positions and
 * selections within it. Initialize binds the node and makes it the primary context; appearance,
 * borders, UI role and the background test are all resolved from that node. InitializeEditInfo
 * turns the editor's selection into a selectedPortion rectangle relative to this element, and
 * DrawBackColor paints it as a highlight. CaretRange holds the caret positions this element
 * covers, relative to its node's start. Virtual members let derived sections supply finer caret
 * and selection geometry and positions where the caret may not rest.
 */
using System;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// UIElement that is associated with visual parts of NodeBase.  For each SectionUIElement a corresponding Node must be associated.
    /// </summary>
    public class SectionUIElement : UIElement
    {

        #region Private Vars

        /// <summary>
        /// Null until Initialize. BorderSides and BorderStyle read Node without a null check, so
        /// Initialize must run before they are used.
        /// </summary>
        private NodeBase node;
        /// <summary>
        /// A cached answer for ShouldDrawBackColor; Default means not yet computed. Initialize
        /// resets it to Default, and InternalSetShouldDrawBackColor can override it.
        /// </summary>
        private DefaultableBoolean shouldDrawBackColor;
        private int lineNumber;
        /// <summary>
        /// Relative to this element's top-left corner and Empty when no selection falls here;
        /// GetSelectedRectHelper converts it to element coordinates.
        /// </summary>
        private Rectangle selectedPortion = Rectangle.Empty;
        /// <summary>
        /// Relative to the node's caret start: InitializeEditInfo shifts the selection by the
        /// node's start before intersecting it with this range.
        /// </summary>
        private FormattedTextEditInfo.Range caretRange = FormattedTextEditInfo.Range.Empty;

        #endregion Private Vars

        #region Constructor
		
		/// <summary>
		/// Constructor for SectionUIElement
		/// </summary>
		/// <param name="parent">Parent UIElement of SectionUIElement.</param>
        public SectionUIElement(UIElement parent) : base (parent)
        {
        }

        #endregion Constructor

        #region Properties

        #region Node

        internal NodeBase Node
        {
            get { return this.node; }
        }

        #endregion Node

        #region FormattedTextElem

        /// <summary>
        /// The walk starts at this element itself, so it returns this when it is a
        /// FormattedTextUIElement; it returns null when no ancestor matches.
        /// </summary>
        internal FormattedTextUIElement FormattedTextElem
        {
            get
            {
                UIElement elem = this;

                while (elem != null && !(elem is FormattedTextUIElement))
                    elem = elem.Parent;

                return elem as FormattedTextUIElement;
            }
        }

        #endregion FormattedTextElem

        #region ParentSectionElem

        /// <summary>
        /// Starts at the parent, so this element is never its own parent section.
        /// </summary>
        internal SectionUIElement ParentSectionElem
        {
            get
            {
                UIElement elem = this.parentElement;

                while (elem != null && !(elem is SectionUIElement))
                    elem = elem.Parent;

                return elem as SectionUIElement;
            }
        }

        #endregion ParentSectionElem

        #region UIStateInfo

        internal virtual FormattedTextUIStateInfo UIStateInfo
        {
            get
            {
                FormattedTextUIElement textElem = this.FormattedTextElem;
                return textElem == null ? null : textElem.UIStateInfo;
            }
        }

        #endregion UIStateInfo

        #region CaretRange

        internal FormattedTextEditInfo.Range CaretRange
        {
            get { return this.caretRange; }
            set { this.caretRange = value; }
        }

        #endregion CaretRange

        #region DisallowCaretPositions

        /// <summary>
        /// Empty in the base, so every position in CaretRange is allowed; derived sections can
        /// exclude some.
        /// </summary>
        internal virtual FormattedTextEditInfo.Range DisallowCaretPositions
        {
            get { return FormattedTextEditInfo.Range.Empty; }
        }

        #endregion DisallowCaretPositions

        #region ShouldDrawSelectedBackColor

        internal virtual bool ShouldDrawSelectedBackColor
        {
            get { return true; }
        }

        #endregion ShouldDrawSelectedBackColor

        #region LineNumber

        internal int LineNumber
        {
            get { return this.lineNumber; }
            set { this.lineNumber = value; }
        }

        #endregion LineNumber

        #region ShouldDrawBackColor

        /// <summary>
        /// Asks the node to resolve only the background-related properties. If resolving changed
        /// the flags, some background value was supplied, and the result is cached as True;
        /// otherwise it is cached as False until the next Initialize.
        /// </summary>
        internal bool ShouldDrawBackColor
        {
            get
            {
                if (this.shouldDrawBackColor == DefaultableBoolean.Default)
                {
                    AppearancePropFlags requestedFlags = AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle;
                    AppearancePropFlags flags = requestedFlags;

                    SectionUIElement parentSectionElem = this.ParentSectionElem;
                    NodeBase parentNode = parentSectionElem == null ? null : parentSectionElem.Node;

                    AppearanceData appData = new AppearanceData();
                    this.Node.ResolveAppearance(ref appData, ref flags, this, parentNode);

                    this.shouldDrawBackColor = requestedFlags != flags ? DefaultableBoolean.True : DefaultableBoolean.False;
                }

                return this.shouldDrawBackColor == DefaultableBoolean.True;
            }
        }

        #endregion ShouldDrawBackColor

        #endregion Properties

        #region Methods

        #region Initialize

        internal void Initialize(NodeBase node)
        {
            this.node = node;
            // The node becomes the primary context before edit state is cleared, and the
            // background cache is reset so it is recomputed for the new node.
            this.PrimaryContext = this.node;
            this.ResetEditInfo();
            this.shouldDrawBackColor = DefaultableBoolean.Default;
        }

        #endregion Initialize

        #region ResetEditInfo

        internal void ResetEditInfo()
        {
            this.selectedPortion = Rectangle.Empty;
            this.ResetLineNumber();
        }

        #endregion ResetEditInfo

        #region ResetSelectedPortion

        internal void ResetSelectedPortion()
        {
            this.selectedPortion = Rectangle.Empty;
        }

        #endregion ResetSelectedPortion

        #region InitializeEditInfo

        /// <summary>
        /// Works only when there is both a node and an edit info. When the editor's selection
        /// overlaps this node and is not hidden, the selection is shifted into node-relative
        /// positions, clipped to this element's CaretRange and turned into a rectangle. For
        /// example, a selection starting at 10 in a node starting at 8 starts at 2.
        /// </summary>
        internal virtual void InitializeEditInfo(PositionElementsCache cache)
        {
            FormattedTextEditInfo editInfo = cache.EditInfo;
            NodeBase node = this.Node;

            if (node != null && editInfo != null)
            {
                this.selectedPortion = Rectangle.Empty;

                FormattedTextEditInfo.Range selection = editInfo.CurrentSelection;
                FormattedTextEditInfo.Range nodeRange = editInfo.CaretInfoCache.GetCaretRange(node);

                if (selection.IntersectsWith(nodeRange) && !editInfo.HideSelection)
                {
                    selection.Offset(-nodeRange.Start);
                    selection.Intersect(this.CaretRange);
                    this.selectedPortion = this.GetSelectionRect(cache, selection);
                }
            }
        }

        #endregion InitializeEditInfo

        #region GetSelectedRectHelper

        /// <summary>
        /// Adds the element's location to the stored relative rectangle. An empty rectangle is
        /// returned unchanged, so callers can test IsEmpty.
        /// </summary>
        internal Rectangle GetSelectedRectHelper()
        {
            Rectangle selectedRect = this.selectedPortion;

            if (!selectedRect.IsEmpty)
                selectedRect.Offset(this.Rect.Location);

            return selectedRect;
        }

        #endregion GetSelectedRectHelper

        #region GetCaretPositionFromPoint

        /// <summary>
        /// Children are tried in order: nearest to the left, then right, then above, then below. A
        /// non-negative answer from the chosen child wins. Otherwise this element picks its own
        /// start or end, and it returns -1 when it has no range or no node.
        /// </summary>
        internal virtual int GetCaretPositionFromPoint(PositionElementsCache cache, Point location)
        {
            if (this.HasChildElements)
            {
                SectionUIElement closestElem = FormattedTextEditInfo.GetClosestSectionElemToLeft(this.ChildElements, location);

                if (closestElem == null)
                    closestElem = FormattedTextEditInfo.GetClosestSectionElemToRight(this.ChildElements, location);

                if (closestElem == null)
                    closestElem = FormattedTextEditInfo.GetClosestSectionElemAbove(this.ChildElements, location);

                if (closestElem == null)
                    closestElem = FormattedTextEditInfo.GetClosestSectionElemBelow(this.ChildElements, location);

                if (closestElem != null)
                {
                    int childPosition = closestElem.GetCaretPositionFromPoint(cache, location);

                    if (childPosition >= 0)
                        return childPosition;
                }
            }

            FormattedTextEditInfo.Range range = this.CaretRange;

            if (!range.IsEmpty)
            {
                NodeBase node = this.Node;

                if (node != null)
                {
                    int position = 0;
                    Rectangle rect = this.Rect;

                    // A click in the right half selects the end; with Rect X 10 and width 20, X 21
                    // is past 20, so the position becomes 1.
                    if (location.X > rect.X + rect.Width / 2)
                        position++;

                    position = AdjustForDisallowedPositions(position, this.DisallowCaretPositions, this.CaretRange);

                    // Converts the local 0 or 1 into an absolute editor position by adding the
                    // range start and the node's caret start.
                    if (position >= 0)
                        position += this.CaretRange.Start + cache.EditInfo.GetNodeCaretStartPosition(node);

                    return position;
                }
            }

            return -1;
        }

        #endregion GetCaretPositionFromPoint

        #region AdjustForDisallowedPositions

        /// <summary>
        /// A disallowed position moves to just before the disallowed range, for example 2 when the
        /// range starts at 3. If that falls outside the valid range, it moves to the range's End,
        /// and it becomes -1 when neither fits.
        /// </summary>
        internal static int AdjustForDisallowedPositions(int pos, FormattedTextEditInfo.Range disallowedPositions, FormattedTextEditInfo.Range validRange)
        {
            if (disallowedPositions.Contains(pos))
            {
                pos = disallowedPositions.Start - 1;

                if (!validRange.Contains(pos))
                    pos = disallowedPositions.End;

                if (!validRange.Contains(pos))
                    pos = -1;
            }

            return pos;
        }

        #endregion AdjustForDisallowedPositions

        #region GetCaretRect

        internal Rectangle GetCaretRect(PositionElementsCache cache, int caretPosition)
        {
            Rectangle selectionRect, caretRect;
            this.GetCaretAndSelectionRects(cache, FormattedTextEditInfo.Range.Empty, caretPosition, out selectionRect, out caretRect);
            return caretRect;
        }

        #endregion GetCaretRect

        #region GetSelectionRect

        internal Rectangle GetSelectionRect(PositionElementsCache cache, FormattedTextEditInfo.Range selectionRange)
        {
            Rectangle selectionRect, caretRect;
            this.GetCaretAndSelectionRects(cache, selectionRange, -1, out selectionRect, out caretRect);
            return selectionRect;
        }

        #endregion GetSelectionRect

        #region GetCaretAndSelectionRects

        /// <summary>
        /// The base version treats the element as one indivisible unit, with rectangles relative to
        /// its own origin. The selection covers the whole element only when the selection equals
        /// its caret range exactly. The caret is a 1-pixel line at the left edge for Start and at
        /// the right edge for positions up to End.
        /// </summary>
        internal virtual void GetCaretAndSelectionRects(PositionElementsCache cache, FormattedTextEditInfo.Range selectionRange, int caretPosition, out Rectangle selectionRect, out Rectangle caretRect)
        {
            selectionRect = Rectangle.Empty;
            caretRect = Rectangle.Empty;

            FormattedTextEditInfo editInfo = cache.EditInfo;
            Rectangle rect = this.Rect;
            FormattedTextEditInfo.Range range = this.CaretRange;

            if (editInfo == null || range.IsEmpty)
                return;

            if (range.Equals(selectionRange))
                selectionRect = new Rectangle(0, 0, rect.Width, rect.Height);

            // A negative caretPosition, as passed by GetSelectionRect, asks for the selection
            // only.
            if (caretPosition < 0 || this.DisallowCaretPositions.Contains(caretPosition))
                return;

            if (caretPosition == range.Start)
            {
                caretRect = new Rectangle(0, 0, 1, rect.Height);
                return;
            }

            if (caretPosition <= range.End)
                caretRect = new Rectangle(rect.Width, 0, 1, rect.Height);
        }

        #endregion GetCaretAndSelectionRects

        #region DrawSelectedRectHelper

        /// <summary>
        /// Fills the absolute selected rectangle with the system highlight color, at alpha level
        /// 150 when semiTransparent is set.
        /// </summary>
        internal void DrawSelectedRectHelper(ref UIElementDrawParams drawParams, bool semiTransparent)
        {
            Rectangle selectedRect = this.GetSelectedRectHelper();

            if (!selectedRect.IsEmpty)
            {
                drawParams.AppearanceData.BackColor = SystemColors.Highlight;

                if (semiTransparent)
                {
                    drawParams.AppearanceData.BackColorAlpha = Alpha.UseAlphaLevel;
                    drawParams.AppearanceData.AlphaLevel = 150;
                }

                drawParams.DrawBackColor(selectedRect);
            }
        }

        #endregion DrawSelectedRectHelper

        #region ResetLineNumber

        internal void ResetLineNumber()
        {
            this.lineNumber = 0;
        }

        #endregion ResetLineNumber

        #region InternalSetShouldDrawBackColor

        internal void InternalSetShouldDrawBackColor(DefaultableBoolean val)
        {
            this.shouldDrawBackColor = val;
        }

        #endregion InternalSetShouldDrawBackColor

        #region GetLineNumber

        /// <summary>
        /// Returns the line number of this element.
        /// </summary>
        public int GetLineNumber()
        {
            return this.LineNumber;
        }

        #endregion GetLineNumber

        #endregion Methods

        #region Base Overrides

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            // Without a node, no appearance is resolved and the flags stay as passed in.
            if (this.Node != null)
                this.Node.ResolveAppearance(ref appData, ref flags, this);
        }

        #endregion InitAppearance

        #region BorderSides

        public override Border3DSide BorderSides
        {
            get
            {
                return StyleInfo.ToBorder3DSide(this.Node.BorderSidesResolved);
            }
            set
            {
                base.BorderSides = value;
            }
        }
        
        #endregion BorderSides

        #region BorderStyle

        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return this.Node.BorderStyleResolved;
            }

            set
            {
                base.BorderStyle = value;
            }
        }

        #endregion BorderStyle

        #region DrawBackColor

        /// <summary>
        /// The node's background is painted only when the node supplies one. The opaque selection
        /// highlight is drawn on top when this section allows it.
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (this.ShouldDrawBackColor)
                base.DrawBackColor(ref drawParams);

            if (this.ShouldDrawSelectedBackColor)
                this.DrawSelectedRectHelper(ref drawParams, false);
        }

        #endregion DrawBackColor

        #region DrawImageBackground

        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // don't background draw
        }

        #endregion DrawImageBackground

        #region PositionChildElements

        /// <summary>
        /// Sets up the node's tooltip item; this base section lays out no child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            NodeToolTipItem.SetToolTipItem(this);
        }

        #endregion PositionChildElements

        #region UIRole

        /// <summary>
        /// Returns the UI role that should be used to style this UI element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                NodeBase node = this.Node;

                // Sections whose node sits inside an anchor node are styled with the "Link" role;
                // all others use the base role.
                if (node != null && node.GetAncestor(typeof(NodeAnchor)) != null)
                    return this.GetUIRole("Link");

                return base.UIRole;
            }
        }

        #endregion UIRole

        #endregion Infragistics Added Base Overrides
    }
}
