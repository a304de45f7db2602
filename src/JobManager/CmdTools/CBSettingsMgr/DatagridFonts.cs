/*
 * Declares an internal class in this namespace that has no members or behavior.
 */
using Infragistics.Win.UltraWinGrid;

namespace JobManager.CmdTools.CBSettingsMgr
{
    internal class DatagridFonts
    {
    }
}
