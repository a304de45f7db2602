using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The status bar's roles in its component role.
	/// </summary>
	internal sealed class StyleUtils
	{
		private StyleUtils() { }

		internal enum Role
		{
			SizeGrip,
		}

		/// <summary>
		/// Returns the role of the control's component role, or null without one.
		/// </summary>
		internal static UIRole GetRole(UltraControlBase ultraCtrl, Role role)
		{
			ComponentRole componentRole = ultraCtrl == null ? null : ultraCtrl.ComponentRole;

			return componentRole == null ? null : componentRole.GetRole((int)role);
		}
	}
}
