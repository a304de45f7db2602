using Infragistics.Win.Misc;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// A child <see cref="UIElement"/> for <see cref="UltraFormattedTextEditor"/> containing the other elements associated with the control.
	/// </summary>
	public class FormattedTextEditorControlUIElement : FormattedTextEditorControlUIElementBase
	{
		#region Infragistics Source Cleanup (Region)









		
#region TextEditor

		/// <summary>
		/// The editor is passed as the element's control. The FormattedTextEditor cast below relies
		/// on that.
		/// </summary>
		internal FormattedTextEditorControlUIElement(UltraFormattedTextEditor formattedTextEditor) : base(formattedTextEditor)
		{
		}
#endregion //TextEditor

#region FormattedTextEditor

		internal UltraFormattedTextEditor FormattedTextEditor
		{
			get { return (UltraFormattedTextEditor)this.Control; }
		}
#endregion // FormattedTextEditor

		#endregion // Infragistics Source Cleanup (Region)
	}
}
