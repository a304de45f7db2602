using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// UI element for the footer area
    /// </summary>
    public class FooterAreaUIElement : MessageBoxAreaWithTextUIElementBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FooterAreaUIElement"/> class
        /// </summary>
        /// <param name="parent">Owner of the element</param>
        public FooterAreaUIElement(UIElement parent)
            : base(parent)
        {
        }

        #region Base class overrides

            #region AreaType

        /// <summary>
        /// Tells the shared base class that this element is the footer area.
        /// </summary>
        internal override MessageBoxElement AreaType
        {
            get { return MessageBoxElement.FooterArea; }
        }

            #endregion AreaType

            #region DrawBorders

        /// <summary>
        /// Draws the borders for the footer area
        /// </summary>
        /// <param name="drawParams">The structure containing the graphics information necessary to draw a UIElement.</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Only a raised top edge is drawn, which separates the footer from the area above it;
            // the other sides stay borderless.
            drawParams.DrawBorders(
                UIElementBorderStyle.Raised,
                System.Windows.Forms.Border3DSide.Top
                );
        }            

            #endregion DrawBorders

            #region InitAppearance

        /// <summary>
        /// Initializes appearance
        /// </summary>
        /// <param name="appearance">AppearanceData structure to be resolved.</param>
        /// <param name="requestedProps">Indicates which properties are being requested to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The base InitAppearance is not called, so the footer's look comes only from the
            // message box info.
            this.MessageBoxInfo.ResolveFooterAppearance(ref appearance, ref requestedProps, true);
        }

            #endregion InitAppearance

            #region Role

        /// <summary>
        /// The role associated with the item to use for resolving appearance data.
        /// </summary>
        internal override string Role
        {
            // AppStyling role name used to look up the footer's style in the stylesheet.
            get { return "MessageBoxFooter"; }
        }

            #endregion Role

        #endregion Base class overrides
    }
}
