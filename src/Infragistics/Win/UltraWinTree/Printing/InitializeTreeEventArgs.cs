using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
    /// EventArgs for event InitializeTree
    /// </summary>
    public class InitializeTreeEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor; the handler configures this tree before printing.
        /// </summary>
        private UltraTree tree;

        /// <summary>
        /// Constructor - sets the tree that is being configured.
        /// </summary>
        /// <param name="tree"></param>
        public InitializeTreeEventArgs(UltraTree tree)
        {
            this.tree = tree;
        }

        /// <summary>
        /// Provides access to the placeholder tree that will be used for printing.
        /// </summary>
        public UltraTree Control
        {
            get { return this.tree; }
        }
    }
}
