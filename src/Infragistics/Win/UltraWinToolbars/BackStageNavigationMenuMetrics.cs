/*
 * Narrows the backstage menu metrics for the navigation menu. Images get 18 pixels of left padding
 * and none on the right, text gets 2 pixels on the left, and there is no gap between items.
 * Padding around items and the separator adjustment are inherited from BackStageMenuMetrics.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    internal class BackStageNavigationMenuMetrics : BackStageMenuMetrics
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="BackStageMenuMetrics"/>.
        /// </summary>
        /// <param name="toolbarsManager">The <see cref="UltraToolbarsManager"/> to read metrics.</param>
        internal BackStageNavigationMenuMetrics(UltraToolbarsManager toolbarsManager)
            : base(toolbarsManager)
        {
        }

        #endregion  // Constructors

        #region Base Class Overrides

        #region MenuitemImagePaddingLeft
        internal override int MenuitemImagePaddingLeft
        {
            get
            {
                return 18;
            }
        }
        #endregion
        #region MenuitemImagePaddingRight
        internal override int MenuitemImagePaddingRight
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #region MenuitemTextPaddingLeft
        internal override int MenuitemTextPaddingLeft
        {
            get
            {
                return 2;
            }
        }
        #endregion
        #region PaddingBetweenMenuItems (Override)
        /// <summary>
        /// Overrides the 3-pixel gap of BackStageMenuMetrics with 0, so navigation items sit
        /// directly against each other.
        /// </summary>
        internal override int PaddingBetweenMenuItems
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #endregion  // Base Class Overrides
    }
}
