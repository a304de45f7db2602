/*
 * Holds a grid placement as public mutable fields: a starting column and row, plus how many
 * columns and rows it spans.
 */
namespace Infragistics.Win.UltraWinTree
{
    internal class LayoutPositionInfo
    {
		public int OriginX;
		public int OriginY;
		public int SpanX;
		public int SpanY;

        internal LayoutPositionInfo(int originX, 
									int originY,
									int spanX, 
									int spanY)
        {
			OriginX = originX;
			OriginY = originY;
			SpanX = spanX;
			SpanY = spanY;
        }
    }
}
