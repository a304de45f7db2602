/*
 * The positions a peek may prefer beside its owner's exclusion rectangle.
 */
namespace Infragistics.Win.Peek
{
    public enum PeekLocation
    {
        Default = 0,
        Above = 1,
        Below = 2,
        BelowItem = 3,
        Left = 4,
        Right = 5,
    }
}
