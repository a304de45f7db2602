using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
#region UltraGridEmptyRow Class

    /// <summary>
    /// An UltraGridRow representing itself as an empty row.
    /// </summary>
    public class UltraGridEmptyRow
        : UltraGridSpecialRowBase
    {
        /// <summary>
        /// Records whether this instance draws with the alternate empty-row appearance. The row
        /// area can reassign it each time it lays out, so it is not fixed at construction.
        /// </summary>
        private bool isAlternateEmptyRow;

        /// <summary>
        /// Builds a non-alternate empty row. Same as passing false to the two-argument constructor.
        /// </summary>
        internal UltraGridEmptyRow(RowsCollection parentCollection)
            : this(parentCollection, false)
        {
        }

        /// <summary>
        /// parentCollection supplies the band and layout that the row's extents and settings are
        /// read from.
        /// </summary>
        internal UltraGridEmptyRow(RowsCollection parentCollection, bool isAlternate)
            : base(parentCollection)
        {
            this.isAlternateEmptyRow = isAlternate;
        }

        /// <summary>
        /// Each call reads the layout's current settings, so changing the style takes effect the
        /// next time the row is measured.
        /// </summary>
        internal EmptyRowSettings EmptyRowSettings => this.Layout.EmptyRowSettings;

        /// <summary>
        /// Uses the style configured on the layout. All the resolved-extent properties below go
        /// through this overload, so they always agree with that style.
        /// </summary>
        internal void GetExtents(
            out int preRowAreaExtent,
            out int rowSelectorExtent,
            out int groupByRowsHierarchyIndent,
            out int offsetCellsBy)
        {
            this.GetExtents( this.EmptyRowSettings.Style, out preRowAreaExtent, out rowSelectorExtent, out groupByRowsHierarchyIndent, out offsetCellsBy );
        }

        /// <summary>
        /// Splits the space to the left of the cells for the given style. Example: pre-row area 10,
        /// row selector 20, group-by indent -15. ExtendFirstCell and PrefixWithEmptyCell give an
        /// offset of 15 with both extents 0. ExtendRowSelector gives a row selector of 15 and a
        /// pre-row area of 0. HideRowSelector gives an offset of 20, a row selector of 0 and a
        /// pre-row area of 10.
        /// </summary>
        internal void GetExtents(
            EmptyRowStyle          emptyRowStyle,
            out int					preRowAreaExtent,
            out int					rowSelectorExtent,
            out int					groupByRowsHierarchyIndent,
            out int					offsetCellsBy )
        {
            // Starts from the base row's resolved extents. Each style below only moves space
            // between these values.
            preRowAreaExtent = base.PreRowAreaExtentResolved;
            rowSelectorExtent = base.RowSelectorExtentResolved;
            // Zero unless the row sits under group-by rows and the style absorbs the hierarchy
            // indent.
            groupByRowsHierarchyIndent = 0;
            offsetCellsBy = 0;

            // The indent is decided by the layout's configured style, not by the emptyRowStyle
            // argument.
            switch ( this.EmptyRowSettings.Style )
            {
                case EmptyRowStyle.ExtendFirstCell:
                case EmptyRowStyle.ExtendRowSelector:
                case EmptyRowStyle.PrefixWithEmptyCell:
                    if ( this.ParentCollection.IsGroupByRows )
                        groupByRowsHierarchyIndent = -BandInternal.CalcGroupByRowIndent( this.ParentCollection );

                    break;
            }

            switch ( emptyRowStyle )
            {
                case EmptyRowStyle.ExtendFirstCell:
                case EmptyRowStyle.PrefixWithEmptyCell:
                    // The cells start where the pre-row area and row selector would have ended, so
                    // the first cell or the prefix cell can cover that space.
                    offsetCellsBy = preRowAreaExtent + rowSelectorExtent + groupByRowsHierarchyIndent;
                    preRowAreaExtent = 0;
                    rowSelectorExtent = 0;
                    break;

                case EmptyRowStyle.ExtendRowSelector:
                    // The row selector widens over the pre-row area. It narrows by any group-by
                    // indentation.
                    rowSelectorExtent += preRowAreaExtent + groupByRowsHierarchyIndent;
                    preRowAreaExtent = 0;
                    break;

                case EmptyRowStyle.HideRowSelector:
                    // The cells shift left by the row selector's width, so the first cell fills
                    // the space the selector would have used.
                    offsetCellsBy = rowSelectorExtent;
                    rowSelectorExtent = 0;
                    break;
            }
        }

        /// <summary>
        /// Recomputed from the current settings on every read. Nothing is cached.
        /// </summary>
        internal int GroupByRowsHierarchyIndent
        {
            get
            {
                int preRowAreaExtent, rowSelectorExtent, groupByRowsHierarchyIndent, offsetCellsBy;
                this.GetExtents( out preRowAreaExtent, out rowSelectorExtent, out groupByRowsHierarchyIndent, out offsetCellsBy );
                return groupByRowsHierarchyIndent;
            }
        }

        /// <summary>
        /// Horizontal offset in pixels from the row's left edge to the first cell. It is 0 for
        /// styles that keep the row selector and pre-row area as they are.
        /// </summary>
        internal int BeginCellsAt
        {
            get
            {
                int preRowAreaExtent, rowSelectorExtent, groupByRowsHierarchyIndent, offsetCellsBy;
                this.GetExtents( out preRowAreaExtent, out rowSelectorExtent, out groupByRowsHierarchyIndent, out offsetCellsBy );
                return offsetCellsBy;
            }
        }

        /// <summary>
        /// Empty rows are always disabled, so they can never be activated or edited.
        /// </summary>
        internal override Activation ActivationResolvedInternal => Activation.Disabled;

        /// <summary>
        /// An existing element can be reused for this row only if it is an empty-row element.
        /// </summary>
        internal override bool IsUIElementCompatible( UIElement parent, UIElement elem )
        {
            return elem is Infragistics.Win.UltraWinGrid.EmptyRowUIElement;
        }


        /// <summary>
        /// An element keeps its context only if it was built for this exact row instance.
        /// </summary>
        internal override bool HasSameContext( UIElement parent, UIElement elem )
        {
            Infragistics.Win.UltraWinGrid.EmptyRowUIElement oldElem =
                elem as Infragistics.Win.UltraWinGrid.EmptyRowUIElement;

            if ( oldElem != null )
                return this == oldElem.Row;

            return false;
        }

        /// <summary>
        /// Evaluates to true if the row is able to display an expansion indicator since the row is capable of having children rows
        /// </summary>
		public override bool HasExpansionIndicator => false;

        /// <summary>
        /// Always creates an empty-row element, which matches the check in IsUIElementCompatible.
        /// </summary>
        internal override UIElement CreateRowUIElement( UIElement parent )
        {
            return new Infragistics.Win.UltraWinGrid.EmptyRowUIElement( parent );
        }

        /// <summary>
        /// The cast throws if the element is not an EmptyRowUIElement. Callers must pass one made
        /// by CreateRowUIElement or accepted by IsUIElementCompatible.
        /// </summary>
        internal override void InitializeUIElement( UIElement elem )
        {
            Infragistics.Win.UltraWinGrid.EmptyRowUIElement uiElem = (Infragistics.Win.UltraWinGrid.EmptyRowUIElement)elem;
            uiElem.InitializeRow( this );
        }

        /// <summary>
        /// Empty rows never show column headers.
        /// </summary>
        internal override DefaultableBoolean HasHeadersOverride => DefaultableBoolean.False;

        /// <summary>
        ///  Override for row separators verification.
        ///  Should return true, if the special rows can cause
        ///  a special separator.  For example, only the first
        ///  empty row in a band cat cause the special separator.
        /// </summary>
        internal override bool HasSpecialRowSeparatorBefore
        {
            get
            {
                // The band's separator setting must include EmptyRows. Otherwise no empty row
                // draws a separator.
                if ( ( BandInternal.GetSpecialRowSeparatorResolved( this ) & SpecialRowSeparator.EmptyRows ) == 0 )
                    return false;

                // Only the shared first empty row draws the separator, so it appears once above
                // the block of empty rows.
                return this == this.EmptyRowSettings.FirstEmptyRow;
            }
        }

        /// <summary>
        /// true if the row has a SpecialRowSeparator around it
        /// that is defined in terms of the SpecialRowsAfter.
        /// </summary>
        internal override bool HasSpecialRowSeparatorAfter => false;

        /// <summary>
        /// Adds no behaviour beyond the base.
        /// </summary>
        internal override void AfterElementAdded( UIElement addedRowElem, UIElementsCollection oldElems, ref System.Drawing.Rectangle actualRectOccupiedByRowRelatedElements )
        {
            base.AfterElementAdded( addedRowElem, oldElems, ref actualRectOccupiedByRowRelatedElements );
        }

        /// <summary>
        /// Empty rows have a fixed height, so they cannot be resized to fit content.
        /// </summary>
        internal override bool IsFixedHeight => true;

		public override bool IsEmptyRow => true;

        /// <summary>
        /// The indent is negative or zero. Example: an indent of -15 moves X right by 15 and
        /// reduces Width by 15, so the row element starts after the group-by indentation.
        /// </summary>
        internal override void AdjustUIElementRect( ref System.Drawing.Rectangle elemRect )
        {
            int groupByRowsHierarchyIndent = this.GroupByRowsHierarchyIndent;

            if ( groupByRowsHierarchyIndent != 0 )
            {
                elemRect.X -= groupByRowsHierarchyIndent;
                elemRect.Width += groupByRowsHierarchyIndent;
            }
        }

        /// <summary>
        /// Decides whether a column is the left-most item, so that only that cell is widened. Three
        /// cases apply. With groups displayed, the column must be first in its group and the group
        /// must be first. A column with no group counts only under a row layout. With a row layout,
        /// the column counts when its resolved X origin is 0.
        /// </summary>
        private static bool IsFirstItemHelper( UltraGridColumn column )
        {
            bool isFirstItem;

            if ( column.Band.GroupsDisplayed )
            {
                isFirstItem = column.FirstItem;

                if ( isFirstItem )
                {
                    UltraGridGroup group = column.GroupResolved;

                    if ( group == null )
                    {
                        if ( column.Band.RowLayoutStyle == RowLayoutStyle.None )
                            isFirstItem = false;
                    }
                    else
                        isFirstItem = group.FirstItem;
                }
            }
            else if ( column.Band.UseRowLayoutResolved )
            {
                isFirstItem = column.RowLayoutColumnInfo.OriginXResolved == 0;
            }
            else
                isFirstItem = column.FirstItem;

            return isFirstItem;
        }

        /// <summary>
        /// Changes only the first item's cell. All other cells keep the rectangle the base layout
        /// computed.
        /// </summary>
        internal override void AdjustCellUIElementRect( RowCellAreaUIElementBase rowCellAreaElem, UltraGridColumn column, ref System.Drawing.Rectangle cellElemRect )
        {
            EmptyRowStyle emptyRowStyle = this.EmptyRowSettings.Style;

            if ( emptyRowStyle == EmptyRowStyle.ExtendFirstCell || emptyRowStyle == EmptyRowStyle.HideRowSelector )
            {
                if ( !IsFirstItemHelper( column ) )
                    return;

                // Gap between the cell area's left edge and the first cell. Example: area X 100
                // and cell X 130 give a delta of 30, so the cell becomes X 100 with Width
                // increased by 30.
                int delta = cellElemRect.X - rowCellAreaElem.Rect.X;

                if ( delta > 0 )
                {
                    cellElemRect.X -= delta;
                    cellElemRect.Width += delta;
                }
            }
            else if ( emptyRowStyle == EmptyRowStyle.PrefixWithEmptyCell )
            {
                // Applies only without a row layout and with mergeable row borders.
                if ( IsFirstItemHelper( column ) && !this.Band.UseRowLayoutResolved
                    && this.Layout.CanMergeAdjacentBorders( this.BandInternal.BorderStyleRowResolved ) )
                {
                    // Widens by one pixel to the left, so the first cell shares its border with
                    // the prefix cell instead of drawing a double line.
                    const int delta = 1;
                    cellElemRect.X -= delta;
                    cellElemRect.Width += delta;
                }
            }
        }

        /// <summary>
        /// Returns the pre-row area after the style has moved space between extents. For example,
        /// it is 0 for ExtendFirstCell.
        /// </summary>
        internal override int PreRowAreaExtentResolved
        {
            get
            {
                int preRowAreaExtent, rowSelectorExtent, groupByRowsHierarchyIndent, offsetCellsBy;
                this.GetExtents( out preRowAreaExtent, out rowSelectorExtent, out groupByRowsHierarchyIndent, out offsetCellsBy );
                return preRowAreaExtent;
            }
        }

        /// <summary>
        /// Returns the row selector width after the style has adjusted it. For example, it is 0 for
        /// HideRowSelector.
        /// </summary>
        internal override int RowSelectorExtentResolved
        {
            get
            {
                int preRowAreaExtent, rowSelectorExtent, groupByRowsHierarchyIndent, offsetCellsBy;
                this.GetExtents( out preRowAreaExtent, out rowSelectorExtent, out groupByRowsHierarchyIndent, out offsetCellsBy );
                return rowSelectorExtent;
            }
        }

        /// <summary>
        /// Setting this changes only the appearance choice for this instance. It does not move the
        /// row within the area.
        /// </summary>
        internal override bool IsAlternateEmptyRow
        {
            get
            {
                return this.isAlternateEmptyRow;
            }
            set
            {
                this.isAlternateEmptyRow = value;
            }
        }

    }

    #endregion // UltraGridEmptyRow Class

}


namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// An element representing the UI area below the last row of the rows scrolling region that is filled with empty rows.
    /// </summary>
    public class EmptyRowsAreaUIElement : UIElement
    {
        /// <summary>
        /// A value of -1 never equals a real cache version, so the first layout always rebuilds the
        /// row child elements.
        /// </summary>
        private int verifiedRowChildElementsCacheVersion = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent element</param>
        public EmptyRowsAreaUIElement( UIElement parent ) : base( parent ) { }

        /// <summary>
        /// Initializes appearance settings for this element
        /// </summary>
        /// <param name="appData">Inherited current appearance value</param>
        /// <param name="flags">Unresolved appearance settings</param>
        protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
        {
            // If the context holds no grid layout, only the base appearance applies.
            UltraGridLayout layout = this.Layout;

            if ( layout != null )
            {
                // Empty-area appearance is resolved only when the layout already has empty row
                // settings.
                if ( layout.HasEmptyRowSettings )
                    layout.EmptyRowSettings.ResolveEmptyAreaAppearance( ref appData, ref flags );
            }

            base.InitAppearance( ref appData, ref flags );
        }

        /// <summary>
        /// Searches up the element chain for the layout. The cast throws if the context found is
        /// not an UltraGridLayout.
        /// </summary>
        internal UltraGridLayout Layout => (UltraGridLayout)this.GetContext( typeof( UltraGridLayout ), true );

        /// <summary>
        /// Gets whether or not child elements should be clipped
        /// </summary>
        protected override bool ClipChildren => true;

        /// <summary>
        /// The last argument lets the row helper reuse cached row children when the layout's cache
        /// version has not changed since the last full pass.
        /// </summary>
        private UIElement AddEmptyRowElemHelper( System.Drawing.Rectangle rect, UIElementsCollection oldElems, VisibleRow vr, RowColRegionIntersectionUIElement rcrElem )
        {
            return rcrElem.AddRowHelper( this, oldElems, ref rect, vr, vr.SkipDblTopBorderDisplay(), this.verifiedRowChildElementsCacheVersion == rcrElem.RowScrollRegion.Layout.RowChildElementsCacheVersion );
        }

        /// <summary>
        /// Initializes the position of all the child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Takes the old children out first, so new elements are built into a fresh collection
            // and old ones can be reused from oldElems.
            UIElementsCollection oldElems = this.childElementsCollection;
            this.childElementsCollection = null;

            try
            {
                RowColRegionIntersectionUIElement rcrElem = (RowColRegionIntersectionUIElement)this.Parent.GetAncestor( typeof( RowColRegionIntersectionUIElement ) );
                RowScrollRegion rsr = ( rcrElem != null ) ? rcrElem.RowScrollRegion : null;
                // Without both scroll regions and a layout, the area stays empty. Old elements are
                // still disposed.
                ColScrollRegion csr = ( rcrElem != null ) ? rcrElem.ColScrollRegion : null;

                if ( rsr != null && csr != null && rsr.Layout != null )
                {
                    UltraGridLayout layout = rsr.Layout;
                    System.Drawing.Rectangle rectInsideBorders = this.RectInsideBorders;

                    EmptyRowSettings ers = layout.EmptyRowSettings;
                    ViewStyleBase viewStyle = layout.ViewStyleImpl;

                    // Starts from the last scrollable real row, so the first empty row lines up
                    // directly under it. This is null when no real row is visible.
                    VisibleRow lastVisibleRow = rsr.VisibleRows.GetFirstLastScrollableRow( false, false );
                    // Remembers the real row so it is never disposed here.
                    VisibleRow firstVisibleRow = lastVisibleRow;

                    // Converts the area's top into the scroll region's coordinates by subtracting
                    // the scroll origin.
                    int top = rectInsideBorders.Y - rsr.Origin;

                    VisibleRowFetchRowContext fetchRowContext = new VisibleRowFetchRowContext( rsr );

                    bool isFirstEmptyRow = true;
                    // The first empty row takes the opposite shading to the last real row, so
                    // alternation continues past the data. With no real rows it starts
                    // non-alternate.
                    bool isAlternateEmptyRow = ( lastVisibleRow != null ) ? !lastVisibleRow.Row.IsAlternate : false;

                    // Keeps adding rows until the area's inner bottom is covered. The last row may
                    // be clipped, because ClipChildren is true.
                    while ( top < rectInsideBorders.Bottom )
                    {
                        VisibleRow vr = new VisibleRow( rsr );

                        UltraGridRow emptyRow;

                        if ( isFirstEmptyRow )
                        {
                            // The first row is the shared FirstEmptyRow instance, which is also
                            // the only one that draws the separator.
                            emptyRow = ers.FirstEmptyRow;
                            ers.FirstEmptyRow.IsAlternateEmptyRow = isAlternateEmptyRow;
                        }
                        else
                            emptyRow = isAlternateEmptyRow ? ers.AlternateEmptyRow : ers.EmptyRow;

                        // Flips the shading on every row, so rows alternate down the area.
                        isAlternateEmptyRow = !isAlternateEmptyRow;

                        vr.Initialize( null, emptyRow );
                        vr.SetTop( top );

                        if ( lastVisibleRow != null )
                        {
                            fetchRowContext.lastRowInserted = lastVisibleRow;
                            // Orients the new row after the previous one, so its indentation and
                            // positioning follow the real rows.
                            viewStyle.InternalOrientVisibleRowForward( ref fetchRowContext, vr );
                        }

                        System.Drawing.Rectangle rect = vr.GetDimensions( csr, VisibleRowDimensions.OutsideRow, DimOriginBase.OnScreen );

                        this.AddEmptyRowElemHelper( rect, oldElems, vr, rcrElem );

                        // Advances by the full row height. If that height were 0 the loop would
                        // not end.
                        top += vr.GetTotalHeight();

                        // Disposes each temporary VisibleRow once the next row has been oriented
                        // from it. The real last row belongs to the scroll region and is skipped.
                        if ( lastVisibleRow != null && lastVisibleRow != firstVisibleRow )
                            lastVisibleRow.Dispose();

                        lastVisibleRow = vr;
                        isFirstEmptyRow = false;
                    }

                    // Disposes the final temporary row. If the loop never ran, this is the real
                    // row, which belongs to the scroll region and is skipped.
                    if ( lastVisibleRow != null && lastVisibleRow != firstVisibleRow )
                        lastVisibleRow.Dispose();

                    // Recorded only after a full pass, so a failed layout forces a rebuild next
                    // time.
                    this.verifiedRowChildElementsCacheVersion = layout.RowChildElementsCacheVersion;
                }
            }
            finally
            {
                // Disposes whatever old elements remain, even after an exception.
                if ( oldElems != null )
                    oldElems.DisposeElements();
            }
        }

        /// <summary>
        /// Gets the role that governs the appearance for this element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return Infragistics.Win.UltraWinGrid.StyleUtils.GetRole( this.Layout, StyleUtils.Role.EmptyRowsArea );
            }
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UIElement that represents empty rows.
    /// </summary>
    public class EmptyRowUIElement : RowUIElementBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public EmptyRowUIElement( UIElement parent ) : base( parent ) { }

        /// <summary>
        /// Creates a row cell area element.
        /// </summary>
        /// <param name="oldElems">A copy of the current collection of child elements the parent is managing.</param>
        /// <returns>A new RowCellArea element.</returns>
        protected override RowCellAreaUIElementBase CreateRowCellAreaUIElement( UIElementsCollection oldElems )
        {
            // Reuses a matching cell-area element from the old children when one exists, to avoid
            // reallocating it.
            Infragistics.Win.UltraWinGrid.EmptyRowCellAreaUIElement newElem = (Infragistics.Win.UltraWinGrid.EmptyRowCellAreaUIElement)UIElement.ExtractExistingElement( oldElems, typeof( EmptyRowCellAreaUIElement ), true );

            if ( null == newElem )
                return new Infragistics.Win.UltraWinGrid.EmptyRowCellAreaUIElement( this );

            return newElem;
        }

        /// <summary>
        /// Creates a row selector element.
        /// </summary>
        /// <param name="oldElems">A copy of the current collection of child elements the parent is managing.</param>
        /// <returns>A new RowSelector element.</returns>
        protected override RowSelectorUIElementBase CreateRowSelectorUIElement( UIElementsCollection oldElems )
        {
            // Reuses an empty-row selector from the old children when one exists.
            Infragistics.Win.UltraWinGrid.EmptyRowSelectorUIElement newElem = (Infragistics.Win.UltraWinGrid.EmptyRowSelectorUIElement)UIElement.ExtractExistingElement( oldElems, typeof( EmptyRowSelectorUIElement ), true );

            if ( null == newElem )
                return new Infragistics.Win.UltraWinGrid.EmptyRowSelectorUIElement( this );

            return newElem;
        }

        /// <summary>
        /// Creates a pre-row area element.
        /// </summary>
        /// <param name="oldElems">A copy of the current collection of child elements the parent is managing.</param>
        /// <returns>A new PreRowArea element.</returns>
        protected override PreRowAreaUIElement CreatePreRowAreaUIElement( UIElementsCollection oldElems )
        {
            // Reuses the pre-row area element when one exists.
            Infragistics.Win.UltraWinGrid.PreRowAreaUIElement newElem = (Infragistics.Win.UltraWinGrid.PreRowAreaUIElement)UIElement.ExtractExistingElement( oldElems, typeof( PreRowAreaUIElement ), true );

            if ( null == newElem )
                return new Infragistics.Win.UltraWinGrid.PreRowAreaUIElement( this );

            return newElem;
        }

        /// <summary>
        /// Returns an Infragistics.Shared.ISelectableItem typed object to reference when selecting/activating the row.
        /// </summary>
        public override Infragistics.Shared.ISelectableItem SelectableItem => null;
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UIElement that represents the the cell area in a row.
    /// </summary>
    public class EmptyRowCellAreaUIElement : RowCellAreaUIElementBase
    {
        /// <summary>
        /// Constructor that accepts the parent element and row object.
        /// </summary>
        /// <param name="parent"></param>
        public EmptyRowCellAreaUIElement( UIElement parent ) : base( parent ) { }

        /// <summary>
        /// Creates a cell element.
        /// </summary>
        /// <param name="oldElems">A copy of the current collection of child elements the parent is managing.</param>
        /// <returns>A new Cell element.</returns>
        protected override CellUIElementBase CreateCellUIElement( UIElementsCollection oldElems )
        {
            // Reuses an existing empty cell element when one exists.
            Infragistics.Win.UltraWinGrid.EmptyRowCellUIElement newElem = (Infragistics.Win.UltraWinGrid.EmptyRowCellUIElement)UIElement.ExtractExistingElement( oldElems, typeof( EmptyRowCellUIElement ), true );

            if ( null == newElem )
                return new Infragistics.Win.UltraWinGrid.EmptyRowCellUIElement( this );

            return newElem;
        }

        /// <summary>
        /// This method is called during the positioning of the child elements this element manages.  Derived classes should override to manage thier specific child elements.  This method is called after PositionElement because the view style may determine the actual borders.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Stays null unless the PrefixWithEmptyCell style creates an extra cell.
            EmptyRowCellUIElement extraCellElem = null;

            if ( this.Row is Infragistics.Win.UltraWinGrid.UltraGridEmptyRow )
            {
                Infragistics.Win.UltraWinGrid.UltraGridEmptyRow row = (Infragistics.Win.UltraWinGrid.UltraGridEmptyRow)this.Row;
                UltraGridBand band = row.BandInternal;
                EmptyRowStyle emptyRowStyle = row.EmptyRowSettings.Style;

                // If style is EmptyRowStyle.PrefixWithEmptyCell then we need
                // to create an extra cell to paint in the area between
                // the right edge of the row-selectors and the first visible
                // cell
                if ( emptyRowStyle == EmptyRowStyle.PrefixWithEmptyCell )
                {
                    // With no non-chaptered column there is no column to initialize the prefix
                    // cell with, so no extra cell is added.
                    UltraGridColumn column = band.Columns.GetFirstNonChapteredColumn();

                    if ( column != null )
                    {
                        extraCellElem = (EmptyRowCellUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( EmptyRowCellUIElement ), true );

                        if ( extraCellElem == null )
                            extraCellElem = new EmptyRowCellUIElement( this );

                        // First, try to get the column of an existing element for
                        // reusability
                        CellUIElementBase oldCellElem = (CellUIElementBase)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( CellUIElementBase ), true );
                        if ( oldCellElem != null && null != oldCellElem.Column )
                            column = oldCellElem.Column;

                        extraCellElem.InitializeCell( column, row );

                        // With merged borders, the cell uses the whole rect so it can overlap its
                        // neighbour's border.
                        bool canMergeAdjacentBorders = band.Layout.CanMergeAdjacentBorders( row.BorderStyleCellResolved );

                        // The cell fills the space between the left edge of the row
                        // and the start of the first visible cell
                        System.Drawing.Rectangle rectInsideBorders = canMergeAdjacentBorders
                            ? this.Rect
                            : this.RectInsideBorders;

                        System.Drawing.Rectangle cellRect = rectInsideBorders;
                        // Example: BeginCellsAt 30 gives width 30. A merging row selector makes it
                        // 29. Merged cell borders add it back to 30. The result is then capped at
                        // the inner width.
                        cellRect.Width = row.BeginCellsAt;

                        // Is there a visible row-selector that is merging with the
                        // area we just put together?  If so, we want to shrink
                        // the area taking the border with the row-selectors into
                        // account
                        if ( !band.UseRowLayoutResolved &&
                            band.RowSelectorExtent > 0 &&
                            band.Layout.CanMergeAdjacentBorders( band.BorderStyleRowResolved ) )
                        {
                            cellRect.Width--;
                        }

                        if ( canMergeAdjacentBorders )
                        {
                            if ( !band.UseRowLayoutResolved || band.RowSelectorExtent == 0 )
                                cellRect.Width++;
                        }

                        // Keeps the prefix cell inside the row when the offset is wider than the
                        // row.
                        cellRect.Width = Math.Min( cellRect.Width, rectInsideBorders.Width );

                        extraCellElem.Rect = cellRect;
                    }
                }
            }

            // Runs after the prefix cell is taken out of the old children, so the base cannot
            // reuse or dispose it as an ordinary cell.
            base.PositionChildElements();

            // If we've created an extra cell then add it to the end of the
            // child element collection since we want it below all others
            if ( extraCellElem != null )
                this.ChildElements.Add( extraCellElem );
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Element that represents the row selector area of an empty row in the grid layout. Responsible for drawing the border, background and drag/drop.
    /// </summary>
    public class EmptyRowSelectorUIElement : RowSelectorUIElementBase
    {
        /// <summary>
        /// Constructor that accepts the parent element and row.
        /// </summary>
        /// <param name="parent"></param>
        public EmptyRowSelectorUIElement( UIElement parent ) : base( parent ) { }

    }
}
