using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Announces changes of the resolved Office 2007 colour scheme to the controls.
	/// </summary>
	public static class Office2007ColorSchemeChangedNotifier
	{
		/// <summary>
		/// Raised after the resolved colour scheme changed.
		/// </summary>
		public static event EventHandler ColorSchemeChanged;

		internal static void OnColorSchemeChanged()
		{
			EventHandler handler = ColorSchemeChanged;

			if (null != handler)
				handler(null, EventArgs.Empty);
		}
	}
}
