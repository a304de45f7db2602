using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
    /// A UI element that holds the tree for printing.
    /// </summary>
    public class TreeControlPlaceHolderUIElement : UIElement
    {
        internal TreeControlPlaceHolderUIElement( UIElement parent ) : base( parent )
        {
        }

        private UltraTreePrintControl PrintControl
        {
            get{ return this.Control as UltraTreePrintControl; }
        }

        private UltraTreePrintDocument PrintDocument
        {
            // This assumes the owning control is an UltraTreePrintControl; otherwise PrintControl
            // is null and this throws.
            get { return this.PrintControl.PrintDocument; }
        }

        /// <summary>
        /// Returns the placeholder tree.  This tree is used
        /// to calculate how much of the list will fit on a page.
        /// </summary>
        public UltraTree Tree
        {
            get{ return this.PrintDocument.GetPlaceHolderControl(); }
        }

		/// <summary>
		/// Returns false indicating that this element is never draw and should not be checked by the container element when figurring out 
		/// how much space it requires to draw all of its children.
		/// </summary>
		public override bool IsElementDrawn
		{
			get { return false; }
		}
	}
}
