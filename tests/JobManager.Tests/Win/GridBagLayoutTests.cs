using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinStatusBar;
using Xunit;

namespace JobManager.Tests.Win
{
    // The grid bag layout the tree's node layouts (a node's cells and their column headers) are made with.
    public class GridBagLayoutTests
    {
        /// <summary>
        /// Layout item whose sizes are set per test. It always reports itself visible, so the
        /// layout never skips it.
        /// </summary>
        private sealed class Item : ILayoutItem
        {
            public Size MinimumSize { get; set; }
            public Size PreferredSize { get; set; }
            public bool IsVisible { get { return true; } }
        }

        /// <summary>
        /// Container whose bounds the test sets and may change between calls. PositionItem
        /// overwrites any earlier rectangle for the same item, so Positions reflects only the
        /// latest layout.
        /// </summary>
        private sealed class Container : ILayoutContainer
        {
            public readonly Dictionary<ILayoutItem, Rectangle> Positions = new Dictionary<ILayoutItem, Rectangle>();
            public Rectangle Bounds;
            public void PositionItem(ILayoutItem item, Rectangle rect, object containerContext) { this.Positions[item] = rect; }
            public Rectangle GetBounds(object containerContext) { return this.Bounds; }
        }

        [Fact]
        public void CellsAreSizedByTheirItemsAndTheWeightedColumnTakesTheExtraWidth()
        {
            // Name and revision sit side by side in row 0. Description spans both columns of row 1
            // with no fill and a left anchor, so it keeps its preferred 120x40.
            Item name = new Item { MinimumSize = new Size(40, 20), PreferredSize = new Size(100, 20) };
            Item revision = new Item { MinimumSize = new Size(20, 20), PreferredSize = new Size(50, 20) };
            Item description = new Item { MinimumSize = new Size(60, 30), PreferredSize = new Size(120, 40) };

            GridBagLayoutManager manager = new GridBagLayoutManager();
            // Only name has a horizontal weight (1), so it alone takes any width beyond the
            // columns' preferred widths.
            manager.LayoutItems.Add(name, new GridBagConstraint(0, 0, 1, 1, 1f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(revision, new GridBagConstraint(1, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(description, new GridBagConstraint(0, 1, 2, 1, 0f, 0f, AnchorType.Left, FillType.None, null));

            Container container = new Container { Bounds = new Rectangle(10, 5, 200, 100) };
            // Preferred width is 100 + 50 = 150, which already covers description's 120 across
            // both columns. Preferred height is row 0's 20 plus row 1's 40, giving 60.
            Assert.Equal(new Size(150, 60), manager.CalculatePreferredSize(container, null));

            manager.LayoutContainer(container, null);
            // The container is 200 wide, 50 more than the preferred 150. All 50 goes to the
            // weighted column, so name is 150 wide at x 10 and revision 50 wide at x 160.
            // Description keeps 120x40 at y 5 + 20 = 25. No row has a vertical weight, so the
            // container's spare 40 of height is left unused.
            Assert.Equal(new Rectangle(10, 5, 150, 20), container.Positions[name]);
            Assert.Equal(new Rectangle(160, 5, 50, 20), container.Positions[revision]);
            Assert.Equal(new Rectangle(10, 25, 120, 40), container.Positions[description]);

            container.Bounds = new Rectangle(0, 0, 100, 60);
            // At width 100, below the preferred 150, the column edges come out as 0, 67 and 100.
            // This matches the 100:50 ratio of preferred widths applied to 100, which gives 66.7
            // for the first column.
            GridBagLayoutItemDimensionsCollection dimensions = manager.GetLayoutItemDimensions(container, null);
            Assert.Equal(new[] { 0, 67, 100 }, dimensions.ColumnDims);
            // Each item's dimensions keep its spans, so description still spans two columns.
            Assert.Equal(2, dimensions[description].SpanX);
        }

        // The ribbon's groups lay their tools out with expand to fit: with no weights the extra space is shared evenly,
        // without it the space stays empty; ColumnWidths gives the columns' preferred widths.
        [Fact]
        public void ExpandToFitSharesTheExtraSpaceEvenlyWhenNoItemHasAWeight()
        {
            // Neither item has a weight. Left prefers 30x10 and right 50x20, so ColumnWidths
            // reports 30 and 50.
            Item left = new Item { MinimumSize = new Size(10, 10), PreferredSize = new Size(30, 10) };
            Item right = new Item { MinimumSize = new Size(10, 10), PreferredSize = new Size(50, 20) };

            GridBagLayoutManager manager = new GridBagLayoutManager();
            manager.LayoutItems.Add(left, new GridBagConstraint(0, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(right, new GridBagConstraint(1, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            Assert.Equal(new[] { 30, 50 }, manager.ColumnWidths);

            // Width 101 leaves 21 beyond the 80 the columns prefer, and height 40 leaves 20 beyond
            // the row's 20.
            Container container = new Container { Bounds = new Rectangle(0, 0, 101, 40) };
            manager.LayoutContainer(container, null);
            // With expand to fit off, the spare space stays empty. Widths stay 30 and 50, and both
            // items take the row height of 20 because they fill.
            Assert.Equal(new Rectangle(0, 0, 30, 20), container.Positions[left]);
            Assert.Equal(new Rectangle(30, 0, 50, 20), container.Positions[right]);

            manager.ExpandToFitWidth = true;
            manager.ExpandToFitHeight = true;
            manager.LayoutContainer(container, null);
            // With expand to fit on, the 21 spare pixels are split 11 and 10, giving widths 41 and
            // 60, and the single row grows to the full 40.
            Assert.Equal(new Rectangle(0, 0, 41, 40), container.Positions[left]);
            Assert.Equal(new Rectangle(41, 0, 60, 40), container.Positions[right]);
        }

        // What the grid's and the tree's drag managers tell the strategy, here of a status bar's panels laid out in one row.
        private sealed class PanelDragManager : IGridBagLayoutDragManager
        {
            /// <summary>
            /// Maps each panel element to the item standing for it. Both GetLayoutItemFromElement
            /// and GetLayoutItemElementsFromPoint read from this map.
            /// </summary>
            public readonly Dictionary<UIElement, ILayoutItem> Items = new Dictionary<UIElement, ILayoutItem>();
            /// <summary>
            /// Item-to-constraint table that GetResolvedGCs hands to the strategy. SetResolvedGCs
            /// discards what it is given, so the span taken at drag end is visible only through
            /// entries written into this same table.
            /// </summary>
            public readonly Hashtable Constraints = new Hashtable();
            public Control Control { get; set; }
            public ILayoutItem ItemBeingDragged { get; set; }
            public GridBagLayoutAllowMoving GetAllowMovingResolved(ILayoutItem layoutItem) { return GridBagLayoutAllowMoving.AllowAll; }
            public GridBagLayoutAllowSpanSizing GetAllowSpanSizingResolved(ILayoutItem layoutItem) { return GridBagLayoutAllowSpanSizing.AllowAll; }
            public Hashtable GetResolvedGCs() { return this.Constraints; }
            public void SetResolvedGCs(Hashtable hash, ILayoutGroup newGroup) { }
            public ILayoutGroup GetGroupFromPoint(Point point) { return null; }
            public ILayoutItem GetLayoutItemFromElement(UIElement element) { return this.Items[element]; }
            /// <summary>
            /// Returns null rather than an empty array when no element contains the point, which is
            /// what a point past the last panel gets.
            /// </summary>
            public UIElement[] GetLayoutItemElementsFromPoint(Point point) { UIElement[] hit = this.Items.Keys.Where(e => e.Rect.Contains(point)).ToArray(); return hit.Length == 0 ? null : hit; }
            /// <summary>
            /// The visible items are exactly those that have a constraint in the table.
            /// </summary>
            public ILayoutItem[] GetVisibleLayoutItems() { return this.Constraints.Keys.Cast<ILayoutItem>().ToArray(); }
            public GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(ILayoutContainer layoutContainer, object containerContext) { return null; }
            public Rectangle GetLayoutContainerRect(UIElement layoutContainerElement) { return layoutContainerElement.Rect; }
            public Size GetPreferredSize(ILayoutItem layoutItem) { return layoutItem.PreferredSize; }
            public System.Type GetContainerElementType() { return typeof(UIElement); }
            public object GetContainerElementContext() { return null; }
            public bool IsDropAreaValid(Point point) { return true; }
            public bool SetSpanGC(ILayoutItem itemBeingDragged, int spanX, int spanY, int labelSpanX, int labelSpanY, int preferredLabelWidth, int preferredLabelHeight, int preferredCellWidth, int preferredCellHeight) { return false; }
            public bool ShouldAllowParentGroupChange(ILayoutChildItem item) { return true; }
            public void GetDragItemSpans(out int spanX, out int spanY) { spanX = spanY = 1; }
            public void SetConstraintsOfDragItem(GridBagConstraint newConstraint) { }
        }

        // A span drag frames, while the mouse moves, the cells the item would span were it dropped there (from its own near
        // edge to the far edge of the item under the mouse), hides the frame over no item, and takes that span on its end.
        [Fact]
        public void ASpanDragFramesTheCellsTheItemWouldSpanAndTakesThemOnItsEnd()
        {
            // A shown form holding a status bar with three 80-wide panels and no size grip gives
            // the panel elements real rectangles to hit-test against.
            using (Form form = new Form())
            using (UltraStatusBar bar = new UltraStatusBar { SizeGripVisible = DefaultableBoolean.False })
            {
                form.ClientSize = new Size(400, 100);
                foreach (string text in new[] { "Part", "Rev", "Qty" })
                    bar.Panels.Add(new UltraStatusPanel { Text = text, Width = 80 });
                form.Controls.Add(bar);
                form.Show();
                bar.Refresh();
                PanelDragManager manager = new PanelDragManager { Control = bar };
                // The first three child elements of the bar are taken as the panels, in order.
                UIElement[] panels = bar.UIElement.ChildElements.Cast<UIElement>().Take(3).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    Item item = new Item();
                    manager.Items[panels[i]] = item;
                    // Panel i gets a one-cell constraint at column i of row 0.
                    manager.Constraints[item] = new GridBagConstraint(i, 0, 1, 1);
                }
                // The Part panel's item is both the manager's dragged item and the item passed to
                // each span call.
                ILayoutItem part = manager.ItemBeingDragged = manager.Items[panels[0]];
                GridBagLayoutDragStrategy strategy = new GridBagLayoutDragStrategy(manager);
                Assert.True(strategy.DragSpanStart(true, false, true, false, false));

                Point overQty = new Point(panels[2].Rect.Left + 5, panels[2].Rect.Top + 5);
                // Moving over Qty frames everything from Part's left edge to Qty's right edge,
                // covering all three panels. The frame is a drop indicator that becomes the bar's
                // only child control.
                strategy.DragSpanMove(overQty, panels[0], part, null);
                DropIndicatorControl frame = Assert.IsType<DropIndicatorControl>(bar.Controls.Cast<Control>().Single());
                Assert.True(frame.Visible);
                Assert.Equal(Rectangle.FromLTRB(panels[0].Rect.Left, panels[0].Rect.Top, panels[2].Rect.Right, panels[0].Rect.Bottom), frame.Bounds);

                // At x 390 the point lies past the three 80-wide panels, so no element is found
                // and the frame is hidden.
                strategy.DragSpanMove(new Point(390, 5), panels[0], part, null);
                Assert.False(frame.Visible);

                // Ending the drag over Qty gives Part a SpanX of 3, from its own column 0 through
                // Qty's column 2.
                strategy.DragSpanEnd(overQty, panels[0], part, null);
                Assert.Equal(3, ((GridBagConstraint)manager.Constraints[part]).SpanX);
                // Disposing the strategy removes the indicator it added, leaving the bar with no
                // child controls.
                strategy.Dispose();
                Assert.Empty(bar.Controls);
            }
        }

        [Fact]
        public void TheDragIndicatorTakesTheImageAndShapeOfTheElementsDragged()
        {
            using (Form form = new Form())
            using (UltraStatusBar bar = new UltraStatusBar { SizeGripVisible = DefaultableBoolean.False })
            using (DragIndicatorControl indicator = new DragIndicatorControl())
            {
                // Two panels, 80 and 60 wide, are placed in a shown form, and the bar is drawn to
                // a bitmap once before their rectangles are read.
                form.ClientSize = new Size(400, 100);
                bar.Panels.Add(new UltraStatusPanel { Text = "Part", Width = 80 });
                bar.Panels.Add(new UltraStatusPanel { Text = "Qty", Width = 60 });
                form.Controls.Add(bar);
                form.Show();
                using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));
                UIElement[] dragged = { bar.UIElement.ChildElements[0], bar.UIElement.ChildElements[1] };

                // Initialize is expected to size the indicator to the union of the dragged
                // elements' rectangles and to give it a region.
                indicator.Initialize(dragged);

                Rectangle bounds = Rectangle.Union(dragged[0].Rect, dragged[1].Rect);
                // GetBoundingRect with false must give the same union that Rectangle.Union
                // computes from the two panels.
                Assert.Equal(bounds, GridBagLayoutDragStrategy.GetBoundingRect(dragged, false));
                Assert.Equal(bounds.Size, indicator.Size);
                Assert.NotNull(indicator.Region);
            }
        }
    }
}
