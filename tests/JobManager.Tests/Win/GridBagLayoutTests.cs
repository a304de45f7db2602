using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win.Layout;
using Xunit;

namespace JobManager.Tests.Win
{
    // The grid bag layout the tree's node layouts (a node's cells and their column headers) are made with.
    public class GridBagLayoutTests
    {
        private sealed class Item : ILayoutItem
        {
            public Size MinimumSize { get; set; }
            public Size PreferredSize { get; set; }
            public bool IsVisible { get { return true; } }
        }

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
            Item name = new Item { MinimumSize = new Size(40, 20), PreferredSize = new Size(100, 20) };
            Item revision = new Item { MinimumSize = new Size(20, 20), PreferredSize = new Size(50, 20) };
            Item description = new Item { MinimumSize = new Size(60, 30), PreferredSize = new Size(120, 40) };

            GridBagLayoutManager manager = new GridBagLayoutManager();
            manager.LayoutItems.Add(name, new GridBagConstraint(0, 0, 1, 1, 1f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(revision, new GridBagConstraint(1, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(description, new GridBagConstraint(0, 1, 2, 1, 0f, 0f, AnchorType.Left, FillType.None, null));

            Container container = new Container { Bounds = new Rectangle(10, 5, 200, 100) };
            Assert.Equal(new Size(150, 60), manager.CalculatePreferredSize(container, null));

            manager.LayoutContainer(container, null);
            Assert.Equal(new Rectangle(10, 5, 150, 20), container.Positions[name]);
            Assert.Equal(new Rectangle(160, 5, 50, 20), container.Positions[revision]);
            Assert.Equal(new Rectangle(10, 25, 120, 40), container.Positions[description]);

            container.Bounds = new Rectangle(0, 0, 100, 60);
            GridBagLayoutItemDimensionsCollection dimensions = manager.GetLayoutItemDimensions(container, null);
            Assert.Equal(new[] { 0, 67, 100 }, dimensions.ColumnDims);
            Assert.Equal(2, dimensions[description].SpanX);
        }

        // The ribbon's groups lay their tools out with expand to fit: with no weights the extra space is shared evenly,
        // without it the space stays empty; ColumnWidths gives the columns' preferred widths.
        [Fact]
        public void ExpandToFitSharesTheExtraSpaceEvenlyWhenNoItemHasAWeight()
        {
            Item left = new Item { MinimumSize = new Size(10, 10), PreferredSize = new Size(30, 10) };
            Item right = new Item { MinimumSize = new Size(10, 10), PreferredSize = new Size(50, 20) };

            GridBagLayoutManager manager = new GridBagLayoutManager();
            manager.LayoutItems.Add(left, new GridBagConstraint(0, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            manager.LayoutItems.Add(right, new GridBagConstraint(1, 0, 1, 1, 0f, 0f, AnchorType.Center, FillType.Both, null));
            Assert.Equal(new[] { 30, 50 }, manager.ColumnWidths);

            Container container = new Container { Bounds = new Rectangle(0, 0, 101, 40) };
            manager.LayoutContainer(container, null);
            Assert.Equal(new Rectangle(0, 0, 30, 20), container.Positions[left]);
            Assert.Equal(new Rectangle(30, 0, 50, 20), container.Positions[right]);

            manager.ExpandToFitWidth = true;
            manager.ExpandToFitHeight = true;
            manager.LayoutContainer(container, null);
            Assert.Equal(new Rectangle(0, 0, 41, 40), container.Positions[left]);
            Assert.Equal(new Rectangle(41, 0, 60, 40), container.Positions[right]);
        }
    }
}
