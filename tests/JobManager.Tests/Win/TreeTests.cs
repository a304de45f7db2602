/*
 * Tests tree nodes and their collections built without a tree control, the tree's key mappings for
 * Delete, and node moves between collections. It also tests two drawing elements: a column header
 * placed by a node layout container, and a sort indicator drawn to a bitmap. The elements are
 * hosted under an UltraScrollBar's UIElement, which serves as their parent element. Internal types
 * and non-public members are reached by reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace JobManager.Tests.Win
{
    // The tree's nodes as the control holds them: nodes added by key and text with their children, found by key,
    // expanded and collapsed.
    public class TreeTests
    {
        [Fact]
        public void NodesAddedByKeyAndTextHoldTheirChildrenAndAreFoundByKey()
        {
            UltraTreeNode root = new UltraTreeNode("CBLs", "Open CBLs");
            // Nodes.Add returns the node it makes, so children can be added to that node in turn.
            UltraTreeNode first = root.Nodes.Add("CBL1", "Check list 1");
            first.Nodes.Add("CBL1.Rules", "Rules");
            root.Nodes.Add("CBL2", "Check list 2");

            Assert.Equal(2, root.Nodes.Count);
            Assert.Same(first, root.Nodes["CBL1"]);
            Assert.Equal("Rules", root.Nodes["CBL1"].Nodes["CBL1.Rules"].Text);
            Assert.Same(root, first.Parent);
            // The root node is at level 0, so its child is at level 1.
            Assert.Equal(1, first.Level);

            first.Expanded = true;
            Assert.True(first.Expanded);
            first.Expanded = false;
            Assert.False(first.Expanded);

            // ThrowsAny accepts ArgumentException or any type derived from it for the missing key.
            Assert.ThrowsAny<ArgumentException>(() => root.Nodes["CBL3"]);
        }

        [Fact]
        public void ShiftDeleteCutsTheNodesWithoutDeletingThem()
        {
            TreeKeyActionMappings mappings = new TreeKeyActionMappings();

            // The state passed is AllowCut with Shift held, and of the Delete mappings only the
            // Cut one must match them.
            KeyActionMappingBase[] shiftDelete = mappings.GetActionMappings(Keys.Delete, (long)UltraTreeState.AllowCut, SpecialKeys.Shift);

            Assert.Equal(UltraTreeAction.Cut, (UltraTreeAction)Assert.Single(shiftDelete).ActionCode);
            // With no state and no special keys, Delete must map to DeleteNodes alone.
            Assert.Equal(UltraTreeAction.DeleteNodes, (UltraTreeAction)Assert.Single(mappings.GetActionMappings(Keys.Delete, 0, 0)).ActionCode);
        }

        [Fact]
        public void NodeMovedToTheFrontOfAnotherNodesChildrenOutsideATreeLandsThere()
        {
            UltraTreeNode from = new UltraTreeNode("From", "From");
            UltraTreeNode to = new UltraTreeNode("To", "To");
            UltraTreeNode moved = from.Nodes.Add("Moved", "Moved");
            to.Nodes.Add("Kept", "Kept");

            // Reposition to index 0 of another node's children takes the node out of its old
            // collection and puts it before Kept.
            moved.Reposition(to.Nodes, 0);

            Assert.Same(moved, to.Nodes[0]);
            Assert.Same(to, moved.Parent);
            Assert.Equal(0, from.Nodes.Count);
        }

        [Fact]
        public void HeaderOfAColumnWithoutAColumnSetIsPlacedInItsNode()
        {
            using UltraScrollBar host = new UltraScrollBar();
            NodeSelectableAreaUIElement node = new NodeSelectableAreaUIElement(host.UIElement);
            Type containerType = typeof(UltraTree).Assembly.GetType("Infragistics.Win.UltraWinTree.NodeLayoutContainer");
            // NodeLayoutContainer is internal and is made by reflection around the node element,
            // with an empty rectangle and a null third argument.
            ILayoutContainer container = (ILayoutContainer)Activator.CreateInstance(containerType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { node, Rectangle.Empty, null }, null);
            // HeaderLayoutItem is a non-public property, read from a new column that belongs to no
            // column set.
            object header = typeof(UltraTreeNodeColumn).GetProperty("HeaderLayoutItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new UltraTreeNodeColumn(), null);

            container.PositionItem((ILayoutItem)header, new Rectangle(0, 0, 80, 20), null);

            // Placing the header item must add exactly one child element to the node, with the
            // rectangle given.
            Assert.Equal(new Rectangle(0, 0, 80, 20), Assert.Single(node.ChildElements).Rect);
        }

        [Fact]
        public void SortIndicatorIsDrawnInItsForeColor()
        {
            using UltraScrollBar host = new UltraScrollBar();
            UltraTreeNodeColumnHeaderUIElement header = new UltraTreeNodeColumnHeaderUIElement(new NodeSelectableAreaUIElement(host.UIElement), null);
            // The indicator is given the same 40 by 20 size as the bitmap it is drawn into.
            SortIndicatorUIElement indicator = new SortIndicatorUIElement(header, SortType.Ascending) { Rect = new Rectangle(0, 0, 40, 20) };
            AppearanceData appearance = new AppearanceData { ForeColor = Color.Red };
            bool red = false;

            using (Bitmap bitmap = new Bitmap(40, 20))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (DrawCache cache = new DrawCache(graphics, indicator, AlphaBlendMode.Standard, false, 1f))
                {
                    // DrawForeground is non-public, so it is invoked by reflection with draw
                    // params that carry the red fore colour.
                    UIElementDrawParams drawParams = new UIElementDrawParams(indicator, cache, indicator.Rect, ref appearance, false, false, false, 1f);
                    typeof(SortIndicatorUIElement).GetMethod("DrawForeground", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(indicator, new object[] { drawParams });
                }
                // Every pixel is scanned, and a single pixel that matches red exactly, alpha
                // included, is enough for the test to pass.
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 20; y++)
                        red |= bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
            }

            Assert.True(red);
        }

        [Fact]
        public void ResetCellClearsItsValueAndStaysOnItsNode()
        {
            UltraTreeNode node = new UltraTreeNode("Rule", "Rule");
            node.Override.ColumnSet = new UltraTreeColumnSet();
            UltraTreeNodeColumn column = node.Override.ColumnSet.Columns.Add("State");
            // The cell is read from the node's Cells by its column.
            UltraTreeNodeCell cell = node.Cells[column];
            cell.Value = "checked";

            // After Reset the cell must keep its node and column, and its Value must be null.
            cell.Reset();

            Assert.Same(node, cell.Node);
            Assert.Same(column, cell.Column);
            Assert.Null(cell.Value);
        }
    }
}
