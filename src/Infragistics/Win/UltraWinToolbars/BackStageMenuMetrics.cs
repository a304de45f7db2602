using System.Drawing;


namespace Infragistics.Win.UltraWinToolbars
{
    internal class BackStageMenuMetrics : PopupMenuMetrics
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="BackStageMenuMetrics"/>.
        /// </summary>
        /// <param name="toolbarsManager">The <see cref="UltraToolbarsManager"/> to read metrics.</param>
        internal BackStageMenuMetrics(UltraToolbarsManager toolbarsManager)
            : base(toolbarsManager)
        {
        }

        #endregion  // Constructors

        #region Base Class Overrides

        #region PopupMenuMetrics
        /// <summary>
        /// Gets the padding around the menuitem's content.
        /// </summary>
        internal override int PaddingAroundMenuitem
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the padding between the menuitems.
        /// </summary>
        internal override int PaddingBetweenMenuItems
        {
            get
            {
                // Three pixels between items, with no padding around each item.
                return 3;
            }
        }

        /// <summary>
        /// Gets Menu Item separator width
        /// </summary>
        internal override void AdjustSeparatorRect(ref Rectangle rect)
        {
            // Separators are inset 12 pixels on each side. For example, a 200 wide rectangle
            // becomes 176 wide starting 12 pixels in.
            int separatorPaddingLeft = 12;
            rect.X += separatorPaddingLeft;
            rect.Width -= (separatorPaddingLeft * 2);
        }
        #endregion  // PopupMenuMetrics

        #endregion  // Base Class Overrides
    }
}
