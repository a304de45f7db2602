using Infragistics.Win.Misc;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A child <see cref="UIElement"/> for <see cref="UltraFormattedLinkLabel"/> containing the other elements associated with <b>UltraLinkLabel</b> control.
	/// </summary>
	public class FormattedLinkLabelControlUIElement : FormattedTextEditorControlUIElementBase
	{
		#region Infragistics Source Cleanup (Region)










		
#region FormattedLinkLabelControlUIElement

		/// <summary>
		/// The link label is passed as the element's control. The LinkLabel cast below relies on
		/// that.
		/// </summary>
		internal FormattedLinkLabelControlUIElement(UltraFormattedLinkLabel linkLabel) : base(linkLabel)
		{
		}

#endregion // FormattedLinkLabelControlUIElement

#region LinkLabel

		internal UltraFormattedLinkLabel LinkLabel
		{
			get 
			{
				// This cast is valid only because the constructor accepts only
				// UltraFormattedLinkLabel.
				return (UltraFormattedLinkLabel)this.Control;
			}
		}

#endregion // LinkLabel

		#endregion // Infragistics Source Cleanup (Region)
	}
}
