/*
 * Records where a section's character rectangles start in MaskInfo's list, and their count.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{ 
    class MeasureCharCache
    {
        internal int length;
        internal int indexInRects= -1;
        internal MeasureCharCache()
        {
            indexInRects = -1;
            length = 0;
        }
    }
}
