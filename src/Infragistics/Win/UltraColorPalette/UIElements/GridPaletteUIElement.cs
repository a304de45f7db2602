/*
 * Lays out the standard grid palette row by row from the palette metrics: a label or separator
 * above each row, then either one color well per column or a single row button. Old child elements
 * are reused by type and context. During the pass it records the well at SelectedWell and the
 * first well whose color matches the palette's current color. Afterward, if the recorded well does
 * not hold the current color, the selection moves to the matching well or is cleared to nullPoint,
 * and an overlay element is added around whichever well ends up selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// Represents the UIElement for the grid palette in the standard palette.
    /// </summary>
    public class GridPaletteUIElement : GridPaletteUIElementBase
    {
        #region Constructor

        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        public GridPaletteUIElement(UIElement parent) : base (parent)
        {

        }
        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Builds one color well per column of a color-well row, reusing old wells matched by their
        /// coordinates, and reports through the ref parameters the selected well and the first well
        /// matching the current color.
        /// </summary>
        private void PositionColorWellUIElementsForRow(UIElementsCollection oldElements, 
            ref ColorWellUIElement selectedColorWellUIElement, 
            UltraPaletteInfo paletteInfo,
            GridPaletteMetrics metrics,
            int columnCount, 
            Color currentColor, 
            ref ColorWellUIElement matchingColorWellUIElement, 
            int rowIndex, 
            GridPaletteRow row, 
            int rowHeight)
        {
            for (int i = 0; i < columnCount; i++)
            {
                GridPaletteColumn column = paletteInfo.Columns[i];

                int colWidth = metrics.ResolvedColumnWidths[i];

                Color color = row[i];

                Point coords = new Point(i, rowIndex);

                // Wells are matched by coordinates because Initialize stores the coordinates as
                // the element's PrimaryContext.
                ColorWellUIElement element = UIElement.ExtractExistingElement(oldElements, typeof(ColorWellUIElement), true, coords) as ColorWellUIElement;

                if (null == element)
                    element = new ColorWellUIElement(this, color, coords);
                else
                    element.Initialize(color, coords);

                // Row-major sequence number: column 3 of row 2 in a 10 column grid gets index 23.
                element.Index = i + rowIndex * columnCount;

                // Only the first match is kept, so when several wells share the current color the
                // earliest one laid out wins.
                if (null == matchingColorWellUIElement && Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor(color, currentColor))
                    matchingColorWellUIElement = element;

                // Column and row origins from the metrics are offsets from the top-left corner
                // inside the borders.
                element.Rect = new Rectangle(RectInsideBorders.X + metrics.ResolvedColumnOrigins[i], RectInsideBorders.Y + metrics.ResolvedRowOrigins[rowIndex], colWidth, rowHeight);

                this.ChildElements.Add(element);

                if (this.SelectedWell == coords) 
                    selectedColorWellUIElement = element;
            }
        }

        /// <summary>
        /// Adds a separator or a label in the strip just above a row; a row whose label height is
        /// zero gets neither.
        /// </summary>
        private void PositionRowLabelUIElementForRow(UIElementsCollection oldElements, GridPaletteMetrics metrics, int rowIndex, GridPaletteRow row)
        {
            int rowLabelHeight = metrics.ResolvedRowLabelHeights[rowIndex];

            if (rowLabelHeight > 0)
            {
                Rectangle insideBorders = RectInsideBorders;
    
                // The strip ends where the row begins: with a row origin of 40 and a label height
                // of 16, the strip starts 24 pixels below the inside top.
                int top = insideBorders.Y + metrics.ResolvedRowOrigins[rowIndex] - rowLabelHeight;

                if (row.HasSeparator)
                {
                    GridPaletteRowSeparatorUIElement rowSeparatorUIElement = UIElement.ExtractExistingElement(oldElements, typeof(GridPaletteRowSeparatorUIElement), true, row) as GridPaletteRowSeparatorUIElement;

                    if (null == rowSeparatorUIElement)
                        rowSeparatorUIElement = new GridPaletteRowSeparatorUIElement(this, row);

                    // A separator spans the full inside width less one pixel, while a label below
                    // is inset 2 pixels on each side and made 4 pixels shorter.
                    rowSeparatorUIElement.Rect = new Rectangle(insideBorders.X, top, insideBorders.Width - 1, rowLabelHeight);

                    ChildElements.Add(rowSeparatorUIElement);
                }
                else
                {
                    GridPaletteRowLabelUIElement rowLabelElement = UIElement.ExtractExistingElement(oldElements, typeof(GridPaletteRowLabelUIElement), true, row) as GridPaletteRowLabelUIElement;

                    if (null == rowLabelElement)
                        rowLabelElement = new GridPaletteRowLabelUIElement(this, row);

                    rowLabelElement.Rect = new Rectangle(insideBorders.X + 2, top, insideBorders.Width - 4, rowLabelHeight - 4);

                    ChildElements.Add(rowLabelElement);
                }
            }
        }

        /// <summary>
        /// Lays out a row shown as one button across the full inside width; the button's own color
        /// well takes part in matching and selection.
        /// </summary>
        private void PositionSingleRowButtonUIElementForRow(UIElementsCollection oldElements, ref ColorWellUIElement selectedColorWellUIElement, UltraPaletteInfo paletteInfo, GridPaletteMetrics metrics, int columnCount, Color currentColor, ref ColorWellUIElement matchingColorWellUIElement, int rowIndex, GridPaletteRow row, int rowHeight)
        {
            Color singleButtonColor = row.SingleRowButtonColor;

            GridPaletteRowSingleButtonUIElement rowButtonElement = UIElement.ExtractExistingElement(oldElements, typeof(GridPaletteRowSingleButtonUIElement), true, row) as GridPaletteRowSingleButtonUIElement;

            if (null == rowButtonElement)
                rowButtonElement = new GridPaletteRowSingleButtonUIElement(this, row);

            if (null == matchingColorWellUIElement && Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor(singleButtonColor, currentColor))
                matchingColorWellUIElement = rowButtonElement.ColorWellUIElement;

            rowButtonElement.Rect = new Rectangle(RectInsideBorders.X, RectInsideBorders.Y + metrics.ResolvedRowOrigins[rowIndex], RectInsideBorders.Width, rowHeight);

            this.ChildElements.Add(rowButtonElement);

            Point coords = SelectedWell;
            
            // Selection here compares only the row, against the row's Index property rather than
            // the loop position.
            if (coords.Y == row.Index)
                selectedColorWellUIElement = rowButtonElement.ColorWellUIElement;
        }
        #endregion //Private Methods

        #region Base Class Overrides
        #region PositionChildElements
        protected override void PositionChildElements()
        {
            // The old collection is kept so that the helpers can extract reusable elements from it
            // while this pass adds children anew.
            UIElementsCollection oldElementsCollection = this.childElementsCollection;
            this.childElementsCollection = null;

            ColorWellUIElement selectedColorWellUIElement = null;

            UltraColorPalette colorPalette = this.ColorPalette;

            UltraPaletteInfo paletteInfo = colorPalette.PaletteInfo;

            GridPaletteMetrics metrics = colorPalette.Metrics.GridPaletteMetrics;

            int rowCount = metrics.RowCount;

            int columnCount = metrics.ColumnCount;

            Color currentColor = colorPalette.Color;
            ColorWellUIElement matchingColorWellUIElement = null;

            for (int i = 0; i < rowCount; i++)
            {
                GridPaletteRow row = paletteInfo.Rows[i];

                int rowHeight = metrics.ResolvedRowHeights[i];

                // First position the row label element.
                this.PositionRowLabelUIElementForRow(oldElementsCollection, metrics, i, row);

                // Rows of any other style get nothing beyond their label or separator.
                switch (row.Style)
                {
                    case GridPaletteRowStyle.ColorWells:
                        this.PositionColorWellUIElementsForRow(oldElementsCollection, ref selectedColorWellUIElement, paletteInfo, metrics, columnCount, currentColor, ref matchingColorWellUIElement, i, row, rowHeight);
                        break;
                    case GridPaletteRowStyle.SingleColorButton:
                        this.PositionSingleRowButtonUIElementForRow(oldElementsCollection, ref selectedColorWellUIElement, paletteInfo, metrics, columnCount, currentColor, ref matchingColorWellUIElement, i, row, rowHeight);
                        break;
                }
            }

            // If there is no selection and if we found a matching color that is not null
            // then select it.
            // 
            if (null == selectedColorWellUIElement || ! Infragistics.Win.UltraImageEditor.ColorSelector.IsSameColor(selectedColorWellUIElement.Color, currentColor))
            {
                // It is possible that no color well is selected at this point if the color
                // was set programmatically (like set to Blue). Check if there is a matching
                // color well and if so select it.
                // 
                selectedColorWellUIElement = matchingColorWellUIElement;

                // nullPoint is used when no well holds the current color.
                this.SelectedWell = null != selectedColorWellUIElement ? selectedColorWellUIElement.Coords : nullPoint;
            }

            if (null != selectedColorWellUIElement)
            {
                ColorWellOverlayUIElement colorWellOverlayUIElement = this.ColorWellOverlayUIElement;

                colorWellOverlayUIElement.Initialize(selectedColorWellUIElement);

                // The single-row button's children are verified before the well's Rect is read
                // below.
                if (selectedColorWellUIElement.Parent is GridPaletteRowSingleButtonUIElement)
                    selectedColorWellUIElement.Parent.VerifyChildElements(true);

                Rectangle rect = selectedColorWellUIElement.Rect;

                // The overlay extends one pixel past the well on every side: a 20 by 20 well at
                // (10, 10) gets a 22 by 22 overlay at (9, 9).
                rect.Inflate(1, 1);
                colorWellOverlayUIElement.Rect = rect;

                ChildElements.Add(colorWellOverlayUIElement);
            }
        }
        #endregion //PositionChildElements
        #endregion //Base Class Overrides
    }
}
