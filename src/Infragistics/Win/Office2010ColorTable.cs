using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the Office 2010 display style (neutral system colours) and the colour scheme
	/// it resolves from <see cref="StyleManager.Office2010ColorScheme"/>.
	/// </summary>
	public class Office2010ColorTable : MicrosoftColorTable
	{
		private static readonly Office2010ColorTable colors = new Office2010ColorTable();
		private static Office2010ColorScheme colorSchemeResolved = Office2010ColorScheme.Blue;

		private Office2010ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static Office2010ColorTable Colors
		{
			get { return colors; }
		}

		/// <summary>
		/// The colour scheme in use: the style manager's scheme, <c>Blue</c> for its default.
		/// </summary>
		public static Office2010ColorScheme ColorSchemeResolved
		{
			get { return colorSchemeResolved; }
		}

		/// <summary>
		/// Resolves the colour scheme again from the style manager. Returns true when it changed;
		/// with <paramref name="raiseEvent"/> the change is announced at once.
		/// </summary>
		internal static bool UpdateResolvedValues(bool raiseEvent, bool forceUpdate)
		{
			Office2010ColorScheme scheme = StyleManager.Office2010ColorScheme;

			if (scheme == Office2010ColorScheme.Default)
				scheme = Office2010ColorScheme.Blue;

			bool changed = forceUpdate || scheme != colorSchemeResolved;

			colorSchemeResolved = scheme;

			if (changed && raiseEvent)
				RaiseColorSchemeChanged();

			return changed;
		}

		/// <summary>
		/// Tells the listeners of <see cref="Office2010ColorSchemeChangedNotifier"/> that the scheme changed.
		/// </summary>
		internal static void RaiseColorSchemeChanged()
		{
			Office2010ColorSchemeChangedNotifier.OnColorSchemeChanged();
		}
	}
}
