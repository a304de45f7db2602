/*
 * Splits a printed tree into a grid of pages. A horizontal page records the scroll offset where
 * its column starts, a vertical page records the node scrolled to the top of its band, and a
 * logical page pairs one of each. PrintInfo holds both lists and a zero-based cursor over them,
 * and pages run across first, so every column of one band prints before the next band starts. The
 * lists are filled first; setting LogicalPageInfoCalculated to true then decides whether anything
 * can be printed, and AdvanceToNextLogicalPage moves the cursor after each printed page.
 */
namespace Infragistics.Win.UltraWinTree.Printing
{
    using System;
    using System.Collections.Generic;

    #region HorizontalPrintPageInfo
    /// <summary>
    /// Describes one column of pages by the horizontal scroll offset at which that column starts.
    /// </summary>
    internal class HorizontalPrintPageInfo
    {
        private int hScrollPosition;

        internal HorizontalPrintPageInfo(int hScrollPosition)
        {
            this.hScrollPosition = hScrollPosition;
        }

        public int HScrollPosition { get { return this.hScrollPosition; } }
    }
    #endregion //HorizontalPrintPageInfo

    #region VerticalPrintPageInfo
    /// <summary>
    /// Describes one band of pages by the node that is scrolled to the top of the tree for that
    /// band.
    /// </summary>
    internal class VerticalPrintPageInfo
    {
        private UltraTreeNode topNode;

        internal VerticalPrintPageInfo(UltraTreeNode topNode)
        {
            this.topNode = topNode;
        }

        public UltraTreeNode TopNode { get { return this.topNode; } }
    }
    #endregion //VerticalPrintPageInfo

    #region LogicalPrintPageInfo
    /// <summary>
    /// Pairs one column with one band; GetCurrentLogicalPrintPageInfo builds a new instance on each
    /// call rather than storing it.
    /// </summary>
    internal class LogicalPrintPageInfo
    {
        private HorizontalPrintPageInfo horizontalPrintPageInfo;
        private VerticalPrintPageInfo verticalPrintPageInfo;

        internal LogicalPrintPageInfo(HorizontalPrintPageInfo horizontalPrintPageInfo, VerticalPrintPageInfo verticalPrintPageInfo)
        {
            this.horizontalPrintPageInfo = horizontalPrintPageInfo;
            this.verticalPrintPageInfo = verticalPrintPageInfo;
        }

        public HorizontalPrintPageInfo HorizontalPrintPageInfo { get { return this.horizontalPrintPageInfo; } }

        public VerticalPrintPageInfo VerticalPrintPageInfo { get { return this.verticalPrintPageInfo; } }
    }
    #endregion //LogicalPrintPageInfo

    #region PrintInfo
    internal class PrintInfo
    {
        #region Private Members
        private List<HorizontalPrintPageInfo> horizontalPrintPageInfos;
        private List<VerticalPrintPageInfo> verticalPrintPageInfos;
        private bool logicalPageInfoCalculated;
        private bool hasMorePagesToPrint;
        /// <summary>
        /// Zero-based cursors that start at 0, so the first logical page is column 0 of band 0.
        /// </summary>
        private int currentHorizontalPageNumber;
        private int currentVerticalPageNumber;
        #endregion //Private Members

        #region Constructor
        internal PrintInfo(UltraTreePrintDocument ultraTreePrintDocument, UltraTree tree)
        {
        }
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Converts to one-based numbers for display, so cursor 0 reads as page 1.
        /// </summary>
        internal int CurrentHorizontalPageNumber { get { return this.currentHorizontalPageNumber + 1; } }

        internal int CurrentVerticalPageNumber { get { return this.currentVerticalPageNumber + 1; } }

        public bool HasMorePagesToPrint { get { return this.hasMorePagesToPrint; } }

        private int HorizontalPageCount { get { return this.HorizontalPrintPageInfos.Count; } }

        /// <summary>
        /// The list is created empty on first read, so counts are 0 rather than failing before the
        /// lists are filled; the setter replaces the whole list.
        /// </summary>
        public List<HorizontalPrintPageInfo> HorizontalPrintPageInfos
        {
            get
            {
                if (this.horizontalPrintPageInfos == null)
                    this.horizontalPrintPageInfos = new List<HorizontalPrintPageInfo>();

                return this.horizontalPrintPageInfos;
            }
            set
            {
                this.horizontalPrintPageInfos = value;
            }
        }

        public bool LogicalPageInfoCalculated
        {
            get
            {
                return this.logicalPageInfoCalculated;
            }
            set
            {
                this.logicalPageInfoCalculated = value;

                // Setting true checks the cursor against the filled lists: if either list is empty
                // there is no current logical page and HasMorePagesToPrint becomes false. Setting
                // false leaves that flag unchanged.
                if (this.logicalPageInfoCalculated)
                {
                    LogicalPrintPageInfo logicalPrintPageInfo = this.GetCurrentLogicalPrintPageInfo();
                    this.hasMorePagesToPrint = logicalPrintPageInfo != null;
                }
            }
        }

        /// <summary>
        /// Each band is printed once per column, so 3 columns and 4 bands give 12 pages.
        /// </summary>
        internal int TotalNumberOfPages
        {
            get
            {
                int horizontalPageCount = this.HorizontalPageCount;
                int verticalPageCount = this.VerticalPageCount;
                return verticalPageCount * horizontalPageCount;
            }
        }

        private int VerticalPageCount { get { return this.VerticalPrintPageInfos.Count; } }

        public List<VerticalPrintPageInfo> VerticalPrintPageInfos
        {
            get
            {
                if (this.verticalPrintPageInfos == null)
                    this.verticalPrintPageInfos = new List<VerticalPrintPageInfo>();

                return this.verticalPrintPageInfos;
            }
        }

        #endregion //Properties

        #region Methods

        internal void AdvanceToNextLogicalPage()
        {
            this.AdvanceToNextHorizontalPage();
        }

        /// <summary>
        /// Moves right one column and, after the last column, falls through to the next band. With
        /// 2 columns and 2 bands the order is (0,0), (1,0), (0,1), (1,1), after which the flag
        /// turns false.
        /// </summary>
        private void AdvanceToNextHorizontalPage()
        {
            this.currentHorizontalPageNumber++;

            // Uses the backing fields rather than the lazy properties, so both lists are expected
            // to exist by the time paging starts.
            if (this.currentHorizontalPageNumber < this.horizontalPrintPageInfos.Count)
            {
                this.hasMorePagesToPrint = true;
                return;
            }

            this.AdvanceToNextVerticalPage();
        }

        private void AdvanceToNextVerticalPage()
        {
            this.currentVerticalPageNumber++;

            if (this.currentVerticalPageNumber < this.verticalPrintPageInfos.Count)
            {
                // The column resets only when another band exists; past the last band the cursors
                // stay out of range, so GetCurrentLogicalPrintPageInfo then returns null.
                this.currentHorizontalPageNumber = 0;
                this.hasMorePagesToPrint = true;
                return;
            }

            this.hasMorePagesToPrint = false;
        }

        private HorizontalPrintPageInfo GetCurrentHorizontalPageInfo()
        {
            // A cursor out of range yields null instead of an index exception, and callers treat
            // null as no page.
            if (this.currentHorizontalPageNumber < 0 || this.currentHorizontalPageNumber >= this.HorizontalPrintPageInfos.Count)
                return null;

            return this.HorizontalPrintPageInfos[this.currentHorizontalPageNumber];
        }

        private VerticalPrintPageInfo GetCurrentVerticalPageInfo()
        {
            if (this.currentVerticalPageNumber < 0 || this.currentVerticalPageNumber >= this.VerticalPrintPageInfos.Count)
                return null;

            return this.VerticalPrintPageInfos[this.currentVerticalPageNumber];
        }

        /// <summary>
        /// Returns null when either cursor is out of range, for example after the last page or when
        /// a list is empty.
        /// </summary>
        public LogicalPrintPageInfo GetCurrentLogicalPrintPageInfo()
        {
            HorizontalPrintPageInfo hPrintPageInfo = this.GetCurrentHorizontalPageInfo();
            if (hPrintPageInfo == null)
                return null;

            VerticalPrintPageInfo vPrintPageInfo = this.GetCurrentVerticalPageInfo();
            if (vPrintPageInfo == null)
                return null;

            return new LogicalPrintPageInfo(hPrintPageInfo, vPrintPageInfo);
        }

        #endregion //Methods
    }
    #endregion //PrintInfo
}
