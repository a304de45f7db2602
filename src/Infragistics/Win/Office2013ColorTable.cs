using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the Office 2013 display style (neutral system colours) and the colour scheme
	/// it resolves from <see cref="StyleManager.Office2013ColorScheme"/>.
	/// </summary>
	public class Office2013ColorTable : MicrosoftColorTable
	{
		private static readonly Office2013ColorTable colors = new Office2013ColorTable();
		private static Office2013ColorScheme colorSchemeResolved = Office2013ColorScheme.White;

		private Office2013ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static Office2013ColorTable Colors
		{
			get { return colors; }
		}

		/// <summary>
		/// The colour scheme in use: the style manager's scheme, <c>White</c> for its default.
		/// </summary>
		public static Office2013ColorScheme ColorSchemeResolved
		{
			get { return colorSchemeResolved; }
		}

		/// <summary>
		/// Resolves the colour scheme again from the style manager. Returns true when it changed;
		/// with <paramref name="raiseEvent"/> the change is announced at once.
		/// </summary>
		internal static bool UpdateResolvedValues(bool raiseEvent, bool forceUpdate)
		{
			Office2013ColorScheme scheme = StyleManager.Office2013ColorScheme;

			if (scheme == Office2013ColorScheme.Default)
				scheme = Office2013ColorScheme.White;

			bool changed = forceUpdate || scheme != colorSchemeResolved;

			colorSchemeResolved = scheme;

			if (changed && raiseEvent)
				RaiseColorSchemeChanged();

			return changed;
		}

		/// <summary>
		/// Tells the listeners of <see cref="Office2013ColorSchemeChangedNotifier"/> that the scheme changed.
		/// </summary>
		internal static void RaiseColorSchemeChanged()
		{
			Office2013ColorSchemeChangedNotifier.OnColorSchemeChanged();
		}
	}
}
