using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree.Printing
{
	/// <summary>
	/// UI class for UltraTreePrintControl
	/// </summary>
    public class TreePrintControlUIElement : ControlUIElementBase
    {
		/// <summary>
		/// Not used by the code shown here.
		/// </summary>
		private const int projectInfoHeightPercent = 10;

        internal TreePrintControlUIElement( UltraTreePrintControl control ) : 
            base( control, control ) 
        {
        }

        private UltraTreePrintControl PrintControl
        {
            get{ return this.Control as UltraTreePrintControl; }
        }

        private UltraTreePrintDocument PrintDocument
        {
            get { return this.PrintControl.PrintDocument; }
        }


        /// <summary>
        /// Overridden. Provides access to the borderstyle of the control.
        /// </summary>
        public override Infragistics.Win.UIElementBorderStyle BorderStyle 
        { 
            get { return Infragistics.Win.UIElementBorderStyle.Solid; } 
            set { base.BorderStyle = value; }
        }



        /// <summary>
        /// True if the UI element is being printed. 
        /// </summary>
        public override bool IsPrint
        {
            get{ return true; }
        }

		/// <summary>
		/// Specifies if the element should be printed in color or not.  It reads the
		/// value of the PrintDocument.PrintColorStyle.
		/// </summary>
		public override ColorRenderMode PrintColorMode
		{
			get{ return this.PrintDocument.PrintColorStyle; }	
		}

        /// <summary>
        /// Positions the child elements.  The only element in this control is 
        /// the TreeControlPlaceHolderUIElement.  It is responsible for sizing the
        /// tree instance that we're using to calc the page layout.
        /// </summary>
        protected override void PositionChildElements()
        {
            Rectangle rect = this.Rect;
            // A TreeHeight of 0 means the placeholder takes the element's full height.
            int treeHeight = this.PrintControl.TreeHeight == 0 ? rect.Height : this.PrintControl.TreeHeight;
            Rectangle rectTemp = new Rectangle( rect.X,
                rect.Y,
                rect.Width,
                treeHeight);

            // extract the place holder element
            UIElementsCollection childElements = this.childElementsCollection;
            this.childElementsCollection = null;


            TreeControlPlaceHolderUIElement element = 
                UIElement.ExtractExistingElement(childElements, 
                typeof(TreeControlPlaceHolderUIElement),
                true) as TreeControlPlaceHolderUIElement;

            if ( null == element )
                element = new TreeControlPlaceHolderUIElement( this );

            // resize it
            element.Rect = rectTemp;

            this.ChildElements.Add( element );
            
        }
    }
}
