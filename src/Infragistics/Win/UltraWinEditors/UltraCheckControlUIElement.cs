using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The main element of an UltraCheckEditor.
	/// </summary>
	public class UltraCheckControlUIElement : UltraToggleControlUIElementBase
	{
		/// <summary>
		/// Creates the main element of the check editor.
		/// </summary>
		public UltraCheckControlUIElement(UltraCheckEditor checkEditor) : base(checkEditor)
		{
		}

		/// <summary>
		/// The check editor's role.
		/// </summary>
		public override UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.Role.UltraCheckEditor); }
		}
	}
}
