/*
 * Mutable record of one inclusive run of rows or columns that share an extent, a hidden flag and a
 * custom-extent flag. The resize context's builders widen LastIndex in place when merging
 * neighbouring runs, and a negative Extent is read as the default size.
 */
namespace Infragistics.Documents.Excel
{
    internal class WorksheetElementResizeState
    {
        #region Member Variables

        internal int FirstIndex;
        internal int LastIndex;
        internal int Extent;
        internal bool IsHidden;
        internal bool IsCustomExtent;

        #endregion //Member Variables

        #region Constructor

        internal WorksheetElementResizeState(int firstIndex, int lastIndex, int extent, bool isHidden, bool isCustomExtent)
        {
            this.FirstIndex = firstIndex;
            this.LastIndex = lastIndex;
            this.Extent = extent;
            this.IsHidden = isHidden;
            this.IsCustomExtent = isCustomExtent;
        }

        #endregion //Constructor
    }
}
