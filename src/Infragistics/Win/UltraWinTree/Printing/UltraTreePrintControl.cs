namespace Infragistics.Win.UltraWinTree.Printing
{
	using System.ComponentModel;
    using Infragistics.Win;

    /// <summary>
    /// Defines a class that represents an <see cref="UltraTreePrintControl"/>. 
    /// This class ultimately derives from the <see cref="System.Windows.Forms.Control"/>
    /// and provides a UI element to measure the size of an UltraTree.
    /// </summary>
    /// <remarks>
    /// <para class="body">UltraTreePrintControl objects are created and used internally by the <see cref="UltraTreePrintDocument"/> to
    /// provide UIElement capabilities to the PrintPreview dialog.</para>     
    /// <para class="note"><b>Note:</b> Users should not create any UltraTreePrintControl instances on their own. The internal
    /// <see cref="PrintManager"/> create all the necessary instances that are required to preview the output.</para>
    /// </remarks>
    [ToolboxItem(false)]
    internal class UltraTreePrintControl : UltraControlBase
    {
        #region Constructor
        
        internal UltraTreePrintControl( UltraTreePrintDocument printDocument)
        {

            this.document = printDocument;
            // The control builds its own root element, which ControlUIElement returns to the base
            // control.
            this.controlElement = new TreePrintControlUIElement(this);
        }
        #endregion //Constructor

        #region Properties

            #region Public Properties

                #region Tree

                /// <summary>
                /// Returns a reference to the associated <see cref="UltraTree"/> for this instance.
                /// </summary>
                internal UltraTree Tree
                {
                    get
                    {
                        PrintManager printManager = this.PrintManager;

                        if (printManager == null)
                            return null;
                        else
                            return printManager.Tree;
                    }
                }
                #endregion //Tree

                #region TreeHeight
                /// <summary>
                /// The overall height of the tree.
                /// </summary>
                public int TreeHeight
                {
                    get
                    {
                        return this.treeHeight;
                    }

                    set
                    {
                        // Setting an equal value returns early and avoids a needless re-layout of
                        // child elements.
                        if (this.treeHeight == value)
                            return;

                        this.treeHeight = value;

                        this.UIElement.DirtyChildElements();
                    }
                }

            #endregion //TreeHeight

            #endregion Public Properties

            #region Internal Properties

                #region PrintDocument
                internal UltraTreePrintDocument PrintDocument { get { return this.document; } }
                #endregion //PrintDocument                

                #region PrintManager
                internal PrintManager PrintManager
                {
                    get
                    {
                        if (this.document == null)
                            return null;

                        return this.document.PrintManager;
                    }
                }
                #endregion //PrintManager

            #endregion Internal Properties

            #region Protected Properties

                #region UIElement
                /// <summary>
                /// Returns the <see cref="TreePrintControlUIElement"/>  for this <see cref="UltraTreePrintControl"/>.
                /// </summary>
                public new TreePrintControlUIElement UIElement 
                {
                    get
                    {
                        return (TreePrintControlUIElement)this.ControlUIElement;
                    }
                }
                #endregion UIElement

                #region ControlUIElement
                /// <summary>
                /// Returns the <see cref="TreePrintControlUIElement"/>  for this <see cref="UltraTreePrintControl"/>.
                /// </summary>
				protected override ControlUIElementBase ControlUIElement
                {
                    get
                    {
                        return this.controlElement;
                    }
                }
                #endregion ControlUIElement

            #endregion Protected Properties

        #endregion Properties

        #region Private Members
        private TreePrintControlUIElement controlElement;
        private UltraTreePrintDocument document;
        private int treeHeight;
        #endregion // Private Members
    }
}
