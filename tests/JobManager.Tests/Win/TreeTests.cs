using System;
using System.Windows.Forms;
using Infragistics.Win;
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
            // The root is in no tree control, so this checks the nodes on their own.
            UltraTreeNode root = new UltraTreeNode("CBLs", "Open CBLs");
            UltraTreeNode first = root.Nodes.Add("CBL1", "Check list 1");
            first.Nodes.Add("CBL1.Rules", "Rules");
            root.Nodes.Add("CBL2", "Check list 2");

            Assert.Equal(2, root.Nodes.Count);
            Assert.Same(first, root.Nodes["CBL1"]);
            Assert.Equal("Rules", root.Nodes["CBL1"].Nodes["CBL1.Rules"].Text);
            Assert.Same(root, first.Parent);
            // Level counts from 0 at the root, so a child of the root is at level 1.
            Assert.Equal(1, first.Level);

            first.Expanded = true;
            Assert.True(first.Expanded);
            first.Expanded = false;
            Assert.False(first.Expanded);

            // ThrowsAny also accepts a type derived from ArgumentException.
            Assert.ThrowsAny<ArgumentException>(() => root.Nodes["CBL3"]);
        }

        [Fact]
        public void ShiftDeleteCutsTheNodesWithoutDeletingThem()
        {
            TreeKeyActionMappings mappings = new TreeKeyActionMappings();

            // Delete with Shift in the AllowCut state maps to Cut alone, so the nodes are not
            // deleted.
            KeyActionMappingBase[] shiftDelete = mappings.GetActionMappings(Keys.Delete, (long)UltraTreeState.AllowCut, SpecialKeys.Shift);

            Assert.Equal(UltraTreeAction.Cut, (UltraTreeAction)Assert.Single(shiftDelete).ActionCode);
            // With no state and no special keys, Delete maps to DeleteNodes alone.
            Assert.Equal(UltraTreeAction.DeleteNodes, (UltraTreeAction)Assert.Single(mappings.GetActionMappings(Keys.Delete, 0, 0)).ActionCode);
        }

        [Fact]
        public void NodeMovedToTheFrontOfAnotherNodesChildrenOutsideATreeLandsThere()
        {
            UltraTreeNode from = new UltraTreeNode("From", "From");
            UltraTreeNode to = new UltraTreeNode("To", "To");
            UltraTreeNode moved = from.Nodes.Add("Moved", "Moved");
            to.Nodes.Add("Kept", "Kept");

            // Repositioning moves the node: it leaves its old parent's collection and goes into
            // the new one at index 0.
            moved.Reposition(to.Nodes, 0);

            Assert.Same(moved, to.Nodes[0]);
            Assert.Same(to, moved.Parent);
            Assert.Equal(0, from.Nodes.Count);
        }
    }
}
