/*
 * Holds a pending width change for a RowLayoutColumnInfo. The constructor captures the target, the
 * width and which size to change. ApplyNewWidth later writes that width into the chosen preferred
 * size.
 */
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Used when are setting the width of the cell
    /// </summary>
    internal struct RowLayoutColumnInfoWidthHelper
    {
        #region Declarations

        /// <summary>
        /// True targets PreferredCellSize; false targets PreferredLabelSize.
        /// </summary>
        public bool setPreferredCellSize;
        public RowLayoutColumnInfo rowLayoutColumnInfo;
        public int newWidth;

        #endregion Declarations

        #region Constructors

        internal RowLayoutColumnInfoWidthHelper(bool setPreferredCellSize, RowLayoutColumnInfo rowLayoutColumnInfo, int newWidth)
        {
            this.setPreferredCellSize = setPreferredCellSize;
            this.rowLayoutColumnInfo = rowLayoutColumnInfo;
            this.newWidth = newWidth;
        }

        #endregion Constructors

        #region Methods


        internal void ApplyNewWidth()
        {
            // Only the width changes, and the height is read when this runs: newWidth 120 on an
            // 80x20 size gives 120x20.
            if (this.setPreferredCellSize)
                this.rowLayoutColumnInfo.PreferredCellSize = new Size(this.newWidth, this.rowLayoutColumnInfo.PreferredCellSize.Height);
            else
                this.rowLayoutColumnInfo.PreferredLabelSize = new Size(this.newWidth, this.rowLayoutColumnInfo.PreferredLabelSize.Height);
        }

        #endregion Methods
    }
}
