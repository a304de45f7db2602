/*
 * Four progress bar properties identified by fixed numbers from 0 to 3.
 */
namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarPropertyIds
    {
        Appearance = 0,
        FillAppearance = 1,
        Percent = 2,
        PercentSetting = 3,
    }
}
