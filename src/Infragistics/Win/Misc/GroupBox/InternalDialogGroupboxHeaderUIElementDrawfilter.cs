using Infragistics.Win;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.Misc;

namespace Infragistics.Win.Misc.GroupBox
{
	/// <summary>
	/// InternalDialogGroupboxHeaderUIElementDrawfilter
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    
    public class InternalDialogGroupboxHeaderUIElementDrawfilter : IUIElementDrawFilter
	{
		#region IUIElementDrawFilter Implementation
		/// <summary>
		/// Draws only the top border of the group box content area when a border style is set.
		/// </summary>
		/// <param name="drawPhase">The Drawphase which is filtered</param>
		/// <param name="drawParams">Ref UI element draw-parameters</param>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{           
            // Only the content-area border element is handled here; every other element draws
            // normally.
            GroupBoxContentAreaBorderUIElement element = drawParams.Element as GroupBoxContentAreaBorderUIElement;
            // With no group box or no border style, false lets the default border drawing run.
            if(element != null && element.GroupBox != null && element.GroupBox.BorderStyleResolved != GroupBoxBorderStyle.None)
            {
                // Only the top edge is drawn, as a solid line.
                element.DrawSolidBordersHelper( ref drawParams, Border3DSide.Top );
                // Returning true skips the default drawing of the remaining border sides.
                return true;
            }

            return false;
		}
        
		/// <summary>
		/// Returns the draw phases which are filtered
		/// </summary>
		/// <param name="drawParams">Ref UI element draw-parameters</param>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
            // The filter is asked only for this element type, and only before its borders are
            // drawn.
            if (drawParams.Element is GroupBoxContentAreaBorderUIElement)
                return DrawPhase.BeforeDrawBorders;
            
            return DrawPhase.None;		
		}

		#endregion IUIElementDrawFilter Implementation	
	}
}
