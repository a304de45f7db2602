/*
 * Draw filter for preview labels. Before each element draws, it resolves the appearance through
 * Utils.GetActualAppearance. For an UltraLabel whose own Appearance never had BorderColor set, it
 * makes the border transparent.
 */
using System.Drawing;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
    internal class PreviewLabelDrawFilter : IUIElementDrawFilter
    {
        #region Private Vars

        private AppearanceSegmentPreview appearanceSegmentPreview;

        #endregion // Private Vars

        #region Constructor

        internal PreviewLabelDrawFilter( AppearanceSegmentPreview appearanceSegmentPreview )
        {
            this.appearanceSegmentPreview = appearanceSegmentPreview;
        }

        #endregion // Constructor

        #region GetActualColor

        private Color GetActualColor( Color color )
        {
            // Empty colors are returned unchanged instead of being resolved.
            if ( color.IsEmpty )
                return color;

            return Utils.GetActualColor( color );
        }

        #endregion // GetActualColor

        #region IUIElementDrawFilter Members

        DrawPhase IUIElementDrawFilter.GetPhasesToFilter( ref UIElementDrawParams drawParams )
        {
            // Only this phase is requested, so DrawElement is called only with BeforeDrawElement.
            return DrawPhase.BeforeDrawElement;
        }

        bool IUIElementDrawFilter.DrawElement( DrawPhase drawPhase, ref UIElementDrawParams drawParams )
        {
            Utils.GetActualAppearance( ref drawParams.AppearanceData );

            UltraLabel lbl = drawParams.ControlElement.Control as UltraLabel;
            if ( null != lbl && !lbl.Appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
            {
                drawParams.AppearanceData.BorderColor = Color.Transparent;
            }

            // Returning false keeps the default drawing, which now uses the adjusted appearance
            // data.
            return false;
        }

        #endregion // IUIElementDrawFilter Members
    }
}
