using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// UI element for the header area.
    /// </summary>
    public class HeaderAreaUIElement : MessageBoxAreaWithTextUIElementBase
    {
        /// <summary>
        /// Initializes a new instance of the HeaderArea class
        /// </summary>
        /// <param name="parent">Owner of the element</param>
        public HeaderAreaUIElement(UIElement parent) : base(parent)
        {
        }

        #region Base Class Overrides

        #region AreaType

        /// <summary>
        /// Tells the shared base class that this element is the header area.
        /// </summary>
        internal override MessageBoxElement AreaType
        {
            get { return MessageBoxElement.HeaderArea; }
        }

        #endregion AreaType

        #region InitAppearance

        /// <summary>
        /// Initializes appearance
        /// </summary>
        /// <param name="appearance">AppearanceData structure to be resolved.</param>
        /// <param name="requestedProps">Indicates which properties are being requested to be resolved.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The base InitAppearance is not called, so the header's look comes only from the
            // message box info.
            this.MessageBoxInfo.ResolveHeaderAppearance(ref appearance, ref requestedProps, true);
        }

        #endregion InitAppearance

        #region Role

        /// <summary>
        /// The role associated with the item to use for resolving appearance data.
        /// </summary>
        internal override string Role
        {
            // AppStyling role name used to look up the header's style in the stylesheet.
            get { return "MessageBoxHeader"; }
        }

        #endregion Role

        #endregion Base Class Overrides
    }
}
