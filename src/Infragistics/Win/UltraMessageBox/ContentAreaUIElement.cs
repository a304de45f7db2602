using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraMessageBox
{
	/// <summary>
	/// UI element for the content area
	/// </summary>
    public class ContentAreaUIElement : MessageBoxAreaWithTextUIElementBase
	{
		/// <summary>
		/// Initializes a new instance of the ContentArea class
		/// </summary>
		/// <param name="parent">Owner of the element</param>
		public ContentAreaUIElement(UIElement parent) : base(parent)
		{
		}

		#region Base class overrides

		
			#region AreaType
		
		/// <summary>
		/// Tells the shared base class that this element is the content area of the message box.
		/// </summary>
		internal override MessageBoxElement AreaType
		{
			get { return	MessageBoxElement.ContentArea; }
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
            // The base InitAppearance is not called, so the content area's look comes only from
            // the message box info.
            this.MessageBoxInfo.ResolveContentAreaAppearance(ref appearance, ref requestedProps, true);
		}
		
			#endregion InitAppearance

			#region Role

        /// <summary>
        /// The role associated with the item to use for resolving appearance data.
        /// </summary>
        internal override string Role
        {
            // AppStyling role name used to look up this area's style in the stylesheet.
            get { return "MessageBoxContentArea"; }
        }

			#endregion Role

		#endregion Base class overrides
	}
}
