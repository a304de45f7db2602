/*
 * Draw filter that, after any image element is drawn, paints a color box over it in the color
 * stored in the owning list view item's Tag.
 */
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling.Runtime
{
    #region ListViewDrawFilter Class

    internal class ListViewDrawFilter : IUIElementDrawFilter
    {
        DrawPhase IUIElementDrawFilter.GetPhasesToFilter( ref UIElementDrawParams drawParams )
        {
            if ( drawParams.Element is ImageUIElement )
                return DrawPhase.AfterDrawElement;
            return DrawPhase.None;
        }

        bool IUIElementDrawFilter.DrawElement( DrawPhase drawPhase, ref UIElementDrawParams drawParams )
        {	
            // Expects the element to sit inside an UltraListViewItem whose Tag holds a boxed
            // Color; the cast unboxes it directly.
            UltraListViewItem listItem = drawParams.Element.GetContext( typeof( UltraListViewItem ) ) as UltraListViewItem;
            System.Drawing.Color color = (System.Drawing.Color)listItem.Tag;
            
            Utils.DrawColorBox( drawParams, color );
            return true;
        }
    }
	#endregion // ListViewDrawFilter Class
}
