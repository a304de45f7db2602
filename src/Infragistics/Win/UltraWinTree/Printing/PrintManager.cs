/*
 * Drives tree printing in phases that are called in order. BeginPrint lays out an off-screen print
 * control that holds a separate UltraTree and sizes it to the page body. It then splits that tree
 * into columns by horizontal scroll offset and into bands by top node, storing them in a
 * PrintInfo. For each page, PrintPage scrolls the tree to the current column and band, then
 * renders the print control and every placeholder control into the page graphics, and PrintPageEnd
 * advances the cursor and reports whether more pages follow. EndPrint or disposal frees the
 * PrintCache, which lazily owns the print control, the tree, a measurement Graphics and a base
 * font that is rebuilt when the document's font-related appearance changes.
 */
namespace Infragistics.Win.UltraWinTree.Printing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Defines a print manager class that is responsible the 'coordinating' printing 
    /// tasks between the UltraTreePrintDocument class and the UltraTree.
    /// </summary>
    /// <remarks>
    /// <para class="body">Since Printing is handled differently than painting to the Screen, the UltraTree maintains an 
    /// internal UltraTreePrintDocument object.</para>
    /// <para class="body">Since the UltraTreePrintDocument class provides the public functionality to control the printing 
    /// of the UltraTree, all UltraTreePrintManger services are exposed publicly through this class. This isolation 
    /// provides a clean separation between the UltraTree and printing services required to print the tree.</para>
    /// <para class="body">All the settings set in the UltraTreePrintDocument are resolved in the PrintManager before 
    /// the print is issued to the printer. Any additional settings set in the preview will be resolved and will 
    /// over ride the original settings.</para>
    /// </remarks>
    /// <seealso cref="UltraTreePrintDocument"/>
    internal class PrintManager : Infragistics.Shared.DisposableObject
    {
        /// <summary>
        /// The document this manager serves; PrintCache reads it for printer settings and
        /// appearance, and hooks its PropertyChanged event.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTreePrintDocument printDocument;

        #region Nested Types

        #region PrintCache Class
        /// <summary>
        /// Lazily creates and owns the disposable objects used while printing; one instance lives
        /// from first use until FreeState disposes it.
        /// </summary>
        internal class PrintCache : Infragistics.Shared.DisposableObject
        {
            private  UltraTreePrintControl printControl;
            private  UltraTreePrintDocument printDocument;
			private  System.Drawing.Graphics measurementGraphics;
			private  PrintManager printManager;
            /// <summary>
            /// Starts true so the first BaseFont read resolves the font; it is set again when the
            /// document changes a font-related setting.
            /// </summary>
            private  bool isBaseFontDirty;
			private System.Drawing.Font baseFont;

			private  UltraTree tree;

            internal PrintCache(PrintManager printManager)
            {			
                this.isBaseFontDirty = true;

                this.printManager = printManager;
				this.printDocument = printManager.printDocument;
				// OnDispose removes this handler; without that removal the document would keep the
				// cache reachable after it has been freed.
				this.printDocument.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.OnPrintDocumentChanged);

            }

            internal UltraTreePrintControl PrintControl
            {
                get
                {
                    this.VerifyNotDisposed();

                    // Created on first access and handed to PrintManager.OnControlCreated, which
                    // applies the base font, a white back color and the document's draw and
                    // creation filters.
                    if (this.printControl == null)
                    {
                        printControl = new UltraTreePrintControl(this.printDocument);
                        this.printManager.OnControlCreated(this.printControl);
                    }

                    return this.printControl;
                }
            }

            internal UltraTree Tree
            {
                get
                {
                    this.VerifyNotDisposed();

                    // A separate tree instance used only for printing; OnTreeControlCreatedHelper
                    // parents it to the print control, creating the print control first if needed.
                    if (this.tree == null)
                    {
                        this.tree = new UltraTree();

                        this.OnTreeControlCreatedHelper(this.tree);
                    }

                    return this.tree;
                }
            }

            internal bool WasPrintControlCreated { get { return this.printControl != null; } }

            internal System.Drawing.Graphics MeasurementGraphics
            {
                get
                {
                    this.VerifyNotDisposed();

                    if (this.measurementGraphics == null)
                    {
                        // Built once from the document's printer settings and reused until the
                        // cache is disposed.
                        measurementGraphics = this.printDocument.PrinterSettings.CreateMeasurementGraphics();
                    }

                    return this.measurementGraphics;
                }
            }

			private System.Drawing.Font DefaultFont { get { return Control.DefaultFont; } }

            internal System.Drawing.Font BaseFont
            {
                get
                {
                    // Rebuilds at most once per dirtying: the previous font is disposed, then the
                    // document is asked for the page body's font data only.
                    if (this.isBaseFontDirty)
                    {
                        this.isBaseFontDirty = false;
                    
                        this.DisposeFont(ref this.baseFont);  

                        AppearanceData appData = new AppearanceData();

						AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

				        this.printDocument.ResolvePageBodyAppearance(ref appData, ref requestedProps); 

						// When no font data resolves, baseFont stays null and the control default
						// font is returned instead; the cache neither owns nor disposes that
						// default font.
						if ( appData.HasFontData )
							this.baseFont = appData.CreateFont( this.DefaultFont );

                    }

                    return this.baseFont != null ? this.baseFont : this.DefaultFont;
                }
            }

            #region Events

            private void OnTreeControlCreatedHelper(Infragistics.Win.UltraWinTree.UltraTree control)
            {
                ((System.ComponentModel.ISupportInitialize)(control)).BeginInit();
                // Parents the tree to the print control between BeginInit and EndInit; reading
                // PrintControl here can create that control.
                this.PrintControl.Controls.Add(control);
                ((System.ComponentModel.ISupportInitialize)(control)).EndInit();
                // Passes the new tree to OnControlCreated, which in turn hands it to the document.
                this.printManager.OnControlCreated(control);
            }

            private void DisposeFont(ref System.Drawing.Font font)
            {
                // Clears the caller's reference through ref, so a later call cannot dispose the
                // same font twice.
                if (font != null)
                {
                    font.Dispose();
                    font = null;
                }
            }



            #endregion //Events

            #region UltraTreePrintDocument

            private void OnPrintDocumentChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
            {
                // Ignores every change that is not about font data, whether raised directly or
                // through an appearance trigger.
                if (!IsFontDataChange(e.ChangeInfo))
                    return;

                // PropertyIds values are cast but lead to no action; only document appearance,
                // page and page-body changes dirty the font.
                if (e.ChangeInfo.PropId is PropertyIds)
                {      
                    PropertyIds propertyId = (PropertyIds)e.ChangeInfo.PropId;
                }
                else if (e.ChangeInfo.PropId is Infragistics.Win.Printing.UltraPrintDocumentPropertyIds)
                {
                    Infragistics.Win.Printing.UltraPrintDocumentPropertyIds propertyId = (Infragistics.Win.Printing.UltraPrintDocumentPropertyIds)e.ChangeInfo.PropId;
                    switch (propertyId)
                    {
                        case Infragistics.Win.Printing.UltraPrintDocumentPropertyIds.Appearance:
                        case Infragistics.Win.Printing.UltraPrintDocumentPropertyIds.Page:
                        case Infragistics.Win.Printing.UltraPrintDocumentPropertyIds.PageBody:
                            this.DirtyBaseFont();
                            break;
                    }
                }
            }

            /// <summary>
            /// Decides recursively. FontData ids count as font changes, a change raised by an
            /// appearance is judged by its trigger, and otherwise only the FontData or whole
            /// Appearance id counts. A null change ends the recursion as false.
            /// </summary>
            private static bool IsFontDataChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
            {
                if (propChangeInfo == null)
                    return false;

                if (propChangeInfo.PropId is FontDataPropIds)
                    return true;

                if (propChangeInfo.Source is AppearanceBase && propChangeInfo.Trigger != null)
                    return IsFontDataChange(propChangeInfo.Trigger);

                if (!(propChangeInfo.PropId is AppearancePropIds))
                    return false;

                AppearancePropIds appearancePropId = (AppearancePropIds)propChangeInfo.PropId;

                return appearancePropId == AppearancePropIds.FontData ||
                    appearancePropId == AppearancePropIds.Appearance;
            }
		
            #endregion //UltraTreePrintDocument

            #region Version3Methods
			
            private void DirtyBaseFont()
            {
                this.isBaseFontDirty = true;
            }

            #endregion //Version3Methods

            protected override void OnDispose()
            {
                if (this.printDocument != null)
                {
                    // Detaches with a new delegate; delegate removal matches on target and method,
                    // so this removes the handler added in the constructor.
                    this.printDocument.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.OnPrintDocumentChanged);
                }

                // The tree is disposed before the print control that contains it.
                if (tree != null)
                {
                    tree.Dispose();
                    tree = null;
                }
        
                if (printControl != null)
                {
                    printControl.Dispose();
                    printControl = null;
                }

				if ( measurementGraphics != null )
				{
					measurementGraphics.Dispose();
					measurementGraphics = null;
				}
            
				// Only a font this cache created is disposed here; the default font is never
				// touched.
				this.DisposeFont( ref this.baseFont );
            }
        }
		#endregion //PrintCache Class

		#endregion // Nested Types

		#region Infrastructure
		internal PrintManager(Infragistics.Win.UltraWinTree.UltraTreePrintDocument printDocument)
		{
			this.printDocument = printDocument;
		}
		#endregion Infrastructure

        #region Internal Properties

            #region CurrentHorizontalPageNumber
            /// <summary>
            /// Null before BeginPrint and after FreeState; otherwise the one-based column number.
            /// </summary>
            internal int? CurrentHorizontalPageNumber
            {
                get
                {
                    if (this.printInfo == null)
                        return null;

                    return this.printInfo.CurrentHorizontalPageNumber;
                }
            }
            #endregion

            #region CurrentVerticalPageNumber
            internal int? CurrentVerticalPageNumber
            {
                get
                {
                    if (this.printInfo == null)
                        return null;

                    return this.printInfo.CurrentVerticalPageNumber;
                }
            }
            #endregion

            #region PrintControl
            internal UltraTreePrintControl PrintControl
            {
                get
                {
                    this.VerifyNotDisposed();

                    // Reading PrintCacheInstance creates the cache if needed, so this returns the
                    // cache's print control, creating that too.
                    if (this.PrintCacheInstance != null)
                    {
                        return this.printCache.PrintControl;
                    }

                    return null;
                }
            }
            #endregion

            #region Tree

            internal UltraTree Tree { 
                get
                {
                    this.VerifyNotDisposed();

                    if (this.PrintCacheInstance != null)
                    {
                        return this.printCache.Tree;
                    }

                    return null;
                }
            }
            #endregion

            #region HasTree
            /// <summary>
            /// Checks the document's own Tree, not the print tree that PrintCache creates.
            /// </summary>
            internal bool HasTree
            {
                get
                {
                    if (this.printDocument != null)
                        return this.printDocument.Tree != null;
                    return false;
                }
            }
            #endregion

            #region PrintCacheInstance
            internal PrintCache PrintCacheInstance 
            {
                get
                {				
                    this.VerifyNotDisposed();

                    if (this.printCache == null)
                        this.printCache = new PrintCache(this);

                    return this.printCache;
                }
            }
            #endregion

            #region PrintDocument
            internal UltraTreePrintDocument PrintDocument { get { return this.printDocument; } }
            #endregion
        
            #region TotalNumberOfPages
            /// <summary>
            /// Columns times bands once BeginPrint has run; null before that and after EndPrint.
            /// </summary>
            internal int? TotalNumberOfPages
            {
                get
                {
                    if (this.printInfo == null)
                        return null;

                    return this.printInfo.TotalNumberOfPages;
                }
            }
            #endregion

        #endregion Internal Properties

        #region Internal Methods

        /// <summary>
        /// Returns false with errorText set when the tree cannot be paged; each step below depends
        /// on the one before it.
        /// </summary>
        internal bool BeginPrint(out string errorText)
        {
            UltraTree tree = this.Tree;
            UltraTreePrintDocument document = this.PrintDocument;
            
            // Replaces any previous page state; the page lists are filled by the two Calculate
            // methods below.
            this.printInfo = new PrintInfo(document, tree);   

            // Force the handle to be created
            //
			if ( !this.PrintControl.Created )
			{
				this.PrintControl.CreateControl();
			}

            // This will force the control to create it's print elements
            this.PrintControl.Font = this.printCache.BaseFont;
            // The first dirtying rebuilds the elements with the new font. The print control is
            // then sized to the page body so its placeholder gets a real size, and the tree is
            // sized to that placeholder. The elements are dirtied again so they lay out at the
            // final sizes.
            this.DirtyPrintControlElements();
            this.CalculateAvailablePageBodySize();
            this.PrintControl.Size = this.availablePageBodySize;
            // VerifyControlSize reads the placeholder element's rect, so it must come after the
            // print control's size is set.
            this.VerifyControlSize();
            this.DirtyPrintControlElements();

            // Calulate the horizontal page info
            this.CalculateHorizontalPageInfos(out errorText);
            if (!String.IsNullOrEmpty(errorText))
                return false;

            // Calulate the vertical page info
            this.CalculateVerticalPageInfo(out errorText);
            if (!String.IsNullOrEmpty(errorText))
                return false;

            // cycle the logical page info so we know if there are any more
            // pages to print
            this.printInfo.LogicalPageInfoCalculated = true;

            // No current logical page here means one of the two lists is empty.
            if (!this.printInfo.HasMorePagesToPrint)
            {
                errorText = Shared.xRes.GetString("UltraTreePrintDocument_Error_NothingToPrint");
            }

            return this.printInfo.HasMorePagesToPrint;
        }

		#region CalculateAvailablePageBodySize
		/// <summary>
		/// Takes width and height from the paper size, swaps them for landscape, passes them
		/// through the document's CalculateAvailablePageSize, then removes the margins. For
		/// example, 850 by 1100 in landscape becomes 1100 by 850, and if the document returns that
		/// unchanged, margins of 100 on every side leave 900 by 650.
		/// </summary>
		private void CalculateAvailablePageBodySize()
		{
            System.Drawing.Printing.PaperSize paperSize = this.printDocument.DefaultPageSettings.PaperSize;
            this.availablePageBodySize = new Size(paperSize.Width, paperSize.Height );

            if (this.printDocument != null && this.printDocument.DefaultPageSettings != null)
                if (this.printDocument.DefaultPageSettings.Landscape)
                    this.availablePageBodySize = new Size(paperSize.Height, paperSize.Width);

            this.availablePageBodySize = this.printDocument.CalculateAvailablePageSize(this.availablePageBodySize);

            // The left and right margins come off the width, and the top and bottom margins come
            // off the height.
            this.availablePageBodySize.Width -= (printDocument.DefaultPageSettings.Margins.Right + printDocument.DefaultPageSettings.Margins.Left);
            this.availablePageBodySize.Height -= (printDocument.DefaultPageSettings.Margins.Bottom + printDocument.DefaultPageSettings.Margins.Top);
		}
		#endregion //CalculateAvailablePageBodySize
        
            #region PrintPageStart
            internal void PrintPageStart(Infragistics.Win.Printing.PagePrintingEventArgs e)
            {
            }
            #endregion             

            #region PrintPage
            
            /// <summary>
            /// Scrolls the print tree to the current page before rendering; the page is chosen by
            /// PrintInfo's cursor, not by the event.
            /// </summary>
            internal void PrintPage(System.Drawing.Printing.PrintPageEventArgs e)
            {
                this.InitializeForPrintPage( e.MarginBounds );
                this.Print(e);
            }
            #endregion

            #region PrintPageEnd
            internal void PrintPageEnd(Infragistics.Win.Printing.PagePrintedEventArgs e)
            {
                // A reprinted page leaves the cursor where it is, so the same column and band
                // print again.
                if (!e.ReprintPage)
                    this.printInfo.AdvanceToNextLogicalPage();

                // Only raises HasMorePages; after the last page the event's existing value is left
                // as it is.
                if (this.printInfo.HasMorePagesToPrint)
                    e.HasMorePages = true;
            }
            #endregion       
            
            #region EndPrint
            internal void EndPrint()
            {
                // Disposes the cache and drops the page state, so the next BeginPrint starts with
                // fresh objects.
                this.FreeState();
            }
            #endregion

            #region GetMeasurementGraphics
            /// <summary>
            /// Returns the measurment graphics used for measuring fonts, etc.
            /// </summary>
            /// <returns>A measurement graphics if one can be created. Returns null if a measurement graphics cannot be created.</returns>
            internal System.Drawing.Graphics GetMeasurementGraphics()
            {
                this.VerifyNotDisposed();
                // Creates the cache and the measurement graphics if they do not exist yet.
                return this.PrintCacheInstance.MeasurementGraphics;
            }
            #endregion
        #endregion Internal Methods

        #region Private Methods

            #region FreeState
            private void FreeState()
            {
                if (this.printCache != null)
                {
                    // Disposing the cache disposes the print tree, the print control, the
                    // measurement graphics and the base font together.
                    this.printCache.Dispose();
                    this.printCache = null;
                }
                if (this.printInfo != null)
                {
                    this.printInfo = null;
                }
            }

            private void VerifyControlSize()
            {
                // Sizes the print tree to the placeholder element laid out inside the print
                // control; if no placeholder is found the size is empty.
                Size phSize = this.GetPlaceHolderSize();
                System.Windows.Forms.Control control = this.Tree;

                if (control != null)
                    control.Size = phSize;
            }

            #endregion // end FreeState

		#region DirtyPrintControlElements

            private void DirtyPrintControlElements()
            {
                // Returns early when no print control exists, rather than creating one just to
                // dirty it.
                if ( !this.PrintCacheInstance.WasPrintControlCreated )
                    return;

                IUltraControlElement ie3 = this.PrintControl;

                Infragistics.Win.UIElement element = ie3.MainUIElement;

                if ( element != null )
                    element.DirtyChildElements( false );
            }

		#endregion DirtyPrintControlElements

            #region GetPlaceHolderSize
            private Size GetPlaceHolderSize()
            {
                Infragistics.Win.UIElement highLevelElement = ((IUltraControlElement)this.PrintControl).MainUIElement;

                if (highLevelElement != null)
                {

                    // Child elements are verified first so the placeholder rect reflects the
                    // current layout.
                    highLevelElement.VerifyChildElements(true);

                    Infragistics.Win.UIElement element = GetPlaceHolderElement(highLevelElement);

                    if (element != null)
                        return element.Rect.Size;
                }

                return Size.Empty;
            }

            /// <summary>
            /// Depth-first search that returns the first TreeControlPlaceHolderUIElement in child
            /// order, or null if there is none.
            /// </summary>
            private static Infragistics.Win.UIElement GetPlaceHolderElement(Infragistics.Win.UIElement element)
            {
                if (element.HasChildElements)
                {
                    foreach (Infragistics.Win.UIElement childElement in element.ChildElements)
                    {
                        if (childElement is TreeControlPlaceHolderUIElement)
                            return childElement;
                        if (childElement.HasChildElements)
                        {
                            Infragistics.Win.UIElement childElementTemp = GetPlaceHolderElement(childElement);
                            if (childElementTemp != null)
                                return childElementTemp;
                        }
                    }
                }

                return null;
            }
            #endregion //GetPlaceHolderSize

            #region OnControlCreated
            /// <summary>
            /// PrintCache calls this when it creates its controls. It reads printCache, which is
            /// already assigned because the cache only creates controls after PrintCacheInstance
            /// has stored it.
            /// </summary>
            private void OnControlCreated(UltraControlBase control)
            {
                if (control is UltraTreePrintControl)
                {
                    control.Font = this.printCache.BaseFont;
                    // The print control gets a white background and takes the document's draw and
                    // creation filters.
                    control.BackColor = Color.White;
                    control.DrawFilter = this.printDocument.DrawFilter;
                    // Set the control's creation filter on the print control
                    // as well
                    control.CreationFilter = this.printDocument.CreationFilter;
                }
                else if (control is UltraTree)
                {
                    this.printDocument.OnTreeControlCreated((UltraTree)control);
                }


            }
            #endregion OnControlCreated

		#region PrintManagerStates

            #region CalculateHorizontalPageInfos
            /// <summary>
            /// Splits the tree width into columns, one page-body width each, until the horizontal
            /// scroll maximum is covered. A width of 300 with a maximum of 700 gives offsets 0, 300
            /// and 600, so three columns. A maximum of 0 gives no columns, and BeginPrint then
            /// reports that there is nothing to print.
            /// </summary>
            private void CalculateHorizontalPageInfos(out string errorText)
            {
                errorText = null;

                UltraTree tree = this.Tree;
                Rectangle rectTree = tree.UIElement.RectInsideBorders;
                
                int pageBodyWidth = rectTree.Width;
                // This logic will not work if the tree indents the nodes off the
                // right side!!!!
                //
                List<HorizontalPrintPageInfo> horizontalPrintPageInfos = new List<HorizontalPrintPageInfo>();

                int horizontalEnd = ((IScrollableControl)tree).MaxSize(ScrollBarType.horizontal);

                // With a zero or negative width the loop below would never advance, so that case
                // is rejected up front whenever there is content.
                if (pageBodyWidth <= 0 && horizontalEnd > 0)
                {
                    errorText = Shared.xRes.GetString("UltraTreePrintDocument_Error_NothingToPrint");
                    return;
                }
                
                for (int hScrollPosition = 0; hScrollPosition < horizontalEnd; hScrollPosition += pageBodyWidth)
                {
                    HorizontalPrintPageInfo printPageInfo = new HorizontalPrintPageInfo(hScrollPosition);
                    horizontalPrintPageInfos.Add(printPageInfo);
                }

                // errorText is only set above before an early return, so this return cannot be taken as written.
                if (!string.IsNullOrEmpty(errorText))
                    return;

                // The list is assigned to PrintInfo only once it is complete.
                this.printInfo.HorizontalPrintPageInfos = horizontalPrintPageInfos;
            }
            #endregion CalculateHorizontalPageInfos

            #region CalculateVerticalPageInfo
            /// <summary>
            /// Pages the visible nodes into bands. For each band the tree is scrolled so the band's
            /// first node is on top, and the first node whose bottom reaches the client area's
            /// bottom starts the next band. For nodes A to E where D is the first to reach the
            /// bottom, the bands start at A and at D; if the band's top node itself reaches the
            /// bottom, it is too tall and an error is returned.
            /// </summary>
            private void CalculateVerticalPageInfo(out string errorText)
            {
                UltraTree tree = this.Tree;
                ArrayList visibleNodes = tree.VisibleNodesArray;

                int cIndex = 0;
                int cVisibleNodes = visibleNodes.Count;
                // An empty tree ends with the nothing-to-print message before any band is added.
                UltraTreeNode currNode = visibleNodes.Count > 0 ? visibleNodes[0] as UltraTreeNode : null;

                if (currNode == null)
                {
                    errorText = Shared.xRes.GetString("UltraTreePrintDocument_Error_NothingToPrint");
                    return;
                }

                NodeClientAreaUIElement clientAreaElem;
                bool bMorePagesNeeded = true;

                while (bMorePagesNeeded)
                {
                    // The band is recorded before its layout is checked; the loop ends when a pass
                    // finds every remaining node ending above the client area's bottom.
                    VerticalPrintPageInfo vPrintPageInfo = new VerticalPrintPageInfo(currNode);
                    this.printInfo.VerticalPrintPageInfos.Add(vPrintPageInfo);

                    // Scrolling and then verifying child elements lays out the nodes so their
                    // rects can be compared against the client area.
                    tree.TopNode = currNode;
                    tree.UIElement.VerifyChildElements();

                    // Get the client area and verify child elements so we have access to them
                    //
                    clientAreaElem = tree.UIElement.GetDescendant(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;
                    if (clientAreaElem == null)
                    {
                        errorText = null;
                        return; // Should never happen!!
                    }

                    bMorePagesNeeded = false;

                    // Starts at the band's first node, so each node is measured in the layout for
                    // its own band; a node ending exactly at the bottom edge moves to the next
                    // band.
                    for (int i = cIndex; i < cVisibleNodes; i++)
                    {
                        UltraTreeNode node = visibleNodes[i] as UltraTreeNode;
                        UIElement nodeElement = node.UIElement;

                        // Check to see if the node ends before the end of the client area
                        if (nodeElement.Rect.Bottom >= clientAreaElem.Rect.Bottom)
                        {
                            // if this is the top node throw the error that 
                            // the node is bigger than the area to draw in
                            //
                            if (i == cIndex)
                            {
                                // A band's own top node that does not fit cannot be helped by
                                // another band, so paging stops and the node's text goes into the
                                // message.
                                errorText = Shared.xRes.GetString("UltraTreePrintDocument_Error_NodeIsTooTall", new object[] { currNode.Text });
                                return;
                            }

                            // Since this node did not fit, set the current node to this one
                            currNode = node;
                            // The next band starts at the node that did not fit.
                            cIndex = i;

                            bMorePagesNeeded = true;
                            break;
                        }
                    }
                }

                errorText = null;
            }

            #endregion CalculateVerticalPageInfo

            #region InitializeForPrintPage

            
            /// <summary>
            /// Does nothing once paging has finished. Otherwise it scrolls the print tree to the
            /// current band's top node and the current column's offset, then dirties the print
            /// control so it lays out again.
            /// </summary>
            private void InitializeForPrintPage(System.Drawing.Rectangle pageBodyRect)
            {
                if (!this.printInfo.HasMorePagesToPrint)
                    return;

                UltraTree tree = this.Tree;

                LogicalPrintPageInfo logicalPrintPageInfo = this.printInfo.GetCurrentLogicalPrintPageInfo();
                // The logical page is not null here, because HasMorePagesToPrint is true only
                // while both cursors are in range.
                HorizontalPrintPageInfo hPrintPageInfo = logicalPrintPageInfo.HorizontalPrintPageInfo;
                UltraTreeNode topNode = logicalPrintPageInfo.VerticalPrintPageInfo.TopNode;


                // Set the tree scroll info
                //
                tree.TopNode = topNode;
                tree.ScrollbarControl.SetHScrollPosition(hPrintPageInfo.HScrollPosition);
                this.DirtyPrintControlElements();
            }
            #endregion InitializeForPrintPage
		
            #region Print

            private void Print(System.Drawing.Printing.PrintPageEventArgs e)
            {
                // The print control is drawn inside the margins first, then each placeholder is
                // drawn over with the document's placeholder control.
                this.PrintControlHelper(this.PrintControl, e.MarginBounds, e);
                this.PrintPlaceHolders(((IUltraControlElement)this.PrintControl).MainUIElement, e);
            }

		#region PrintControlHelper

            /// <summary>
            /// Sizes the control to the target rect at the origin, verifies its elements, and
            /// prints them with the graphics shifted to the rect's corner. The shift is undone
            /// afterwards, and the page scale is restored if printing changed it, so later drawing
            /// on the same page is unaffected.
            /// </summary>
            private void PrintControlHelper(UltraControlBase control, Rectangle rect, System.Drawing.Printing.PrintPageEventArgs e)
			{
				if ( !control.Created )
				{
					control.CreateControl();
				}

                Rectangle oldRect = rect;
				float oldScale = e.Graphics.PageScale;

				control.Size = oldRect.Size;
				control.Location = Point.Empty;

				Infragistics.Win.UIElement element = ((IUltraControlElement)control).MainUIElement;

                element.VerifyChildElements(true);

				e.Graphics.TranslateTransform(oldRect.X, oldRect.Y);
				// The document's ClipText setting is passed through to element printing.
				element.Print(e.Graphics, printDocument.ClipText);
				e.Graphics.TranslateTransform(-oldRect.X, -oldRect.Y);

				if (oldScale != e.Graphics.PageScale)
				{
					e.Graphics.PageScale = oldScale;
				}
			}
		#endregion //PrintControlHelper

		#region PrintPlaceHolders

            /// <summary>
            /// Walks the element tree: each placeholder found is printed in place without searching
            /// its children, and every other element is searched recursively.
            /// </summary>
            private void PrintPlaceHolders(UIElement element, System.Drawing.Printing.PrintPageEventArgs e)
            {
                if (element.HasChildElements)
                {
                    foreach (UIElement childElement in element.ChildElements)
                    {
                        if ( childElement is TreeControlPlaceHolderUIElement )
                        {
                            
                            System.Drawing.Rectangle rect = childElement.Rect;
                            // Placeholder rects are relative to the print control, which was drawn
                            // at the margin corner, so they are shifted by the same amount.
                            rect.Offset(e.MarginBounds.Left, e.MarginBounds.Top);

                            PrintControlHelper(this.printDocument.GetPlaceHolderControl(), rect, e );
                        }
                        else
                        {                        
                            this.PrintPlaceHolders(childElement, e);
                        }
                    }
                }
            }
		#endregion //PrintPlaceHolders

		#endregion //Print

		#endregion //PrintManagerStates

		#region OnDispose
        protected override void OnDispose()
		{
			// Disposal frees the same state as EndPrint.
			this.FreeState();
		}
		#endregion OnDispose

		#endregion Private Methods

        #region Private Members

        /// <summary>
        /// Created on demand by PrintCacheInstance and disposed by FreeState.
        /// </summary>
        private PrintManager.PrintCache printCache;
        /// <summary>
        /// Set by BeginPrint and cleared by FreeState; the page-number properties return null while
        /// it is null.
        /// </summary>
        private PrintInfo printInfo;
        /// <summary>
        /// Paper size minus margins, in the hundredths of an inch that PaperSize and Margins use;
        /// it is used only to size the print control.
        /// </summary>
        private System.Drawing.Size availablePageBodySize;
        
        #endregion Private Members
    }
}
