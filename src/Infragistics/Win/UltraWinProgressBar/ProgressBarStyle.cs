/*
 * Five fill styles for the bar; Default (0) is Style's default value.
 */
namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle
    {
        Default = 0,
        Continuous = 1,
        Office2007Continuous = 2,
        Segmented = 3,
        SegmentedPartial = 4,
    }
}
