namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UI element that renders the designer prompt area.
    /// </summary>
    public class DesignerPromptAreaUIElement : UIElement
    {
        internal DesignerPromptAreaUIElement(UIElement parent)
            :
            base(parent)
        {
        }

        /// <summary>
        /// Called to initialize the UIElement's appearance - this is always called so at least some basis appearance data should always be supplied
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            appearance.BackColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientLight;
            // Each property set here is cleared from requestedProps, so the base call does not
            // overwrite it. Only the remaining flags fall through to base resolution.
            requestedProps = requestedProps & ~AppearancePropFlags.BackColor;

            appearance.BackColor2 = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientDark;
            requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;

            appearance.BackGradientStyle = GradientStyle.Vertical;
            requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;

            appearance.ForeColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;

            // The font is fixed at Tahoma 10pt and does not follow the control font.
            appearance.FontData.Name = "Tahoma";
            requestedProps = requestedProps & ~AppearancePropFlags.FontName;

            appearance.FontData.SizeInPoints = 10F;
            requestedProps = requestedProps & ~AppearancePropFlags.FontSize;

            base.InitAppearance(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Empty on purpose: this element has no child elements to lay out.
        /// </summary>
        protected override void PositionChildElements() { }
    }
}
