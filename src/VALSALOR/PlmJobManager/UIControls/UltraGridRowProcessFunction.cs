/*
 * A delegate that maps one Infragistics grid row to a string.
 */
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.UIControls
{
    public delegate string UltraGridRowProcessFunction(UltraGridRow row);
}
