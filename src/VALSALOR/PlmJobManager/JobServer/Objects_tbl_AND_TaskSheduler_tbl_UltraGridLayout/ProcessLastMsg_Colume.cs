/*
 * Gives a grid column the shared LargeTextStyle through the UltragridColumn_Setup helper, and sets
 * no value-based colors.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout
{
    public class ProcessLastMsg_Colume
    {
        public static void SetUp(ref UltraGridColumn UltraGridColumn_p)
        {
            JF_Infragistics_UltraWinGrid_Tools_mod.UltragridColumn_Setup(ref UltraGridColumn_p, UltragridColumn_Styles_enum.LargeTextStyle);
        }
    }
}
