using System;
using System.Drawing;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the Office 2007 display style (neutral system colours) and the colour scheme
	/// it resolves from <see cref="StyleManager.Office2007ColorScheme"/>.
	/// </summary>
	public class Office2007ColorTable : MicrosoftColorTable
	{
		private static readonly Office2007ColorTable colors = new Office2007ColorTable();
		private static Office2007ColorScheme colorSchemeResolved = Office2007ColorScheme.Blue;

		private Office2007ColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static Office2007ColorTable Colors
		{
			get { return colors; }
		}

		/// <summary>
		/// The colour scheme in use: the style manager's scheme, <c>Blue</c> for its default.
		/// </summary>
		public static Office2007ColorScheme ColorSchemeResolved
		{
			get { return colorSchemeResolved; }
		}

		/// <summary>
		/// Resolves the colour scheme again from the style manager. Returns true when it changed;
		/// with <paramref name="raiseEvent"/> the change is announced at once.
		/// </summary>
		internal static bool UpdateResolvedValues(bool raiseEvent, bool forceUpdate)
		{
			Office2007ColorScheme scheme = StyleManager.Office2007ColorScheme;

			if (scheme == Office2007ColorScheme.Default)
				scheme = Office2007ColorScheme.Blue;

			bool changed = forceUpdate || scheme != colorSchemeResolved;

			colorSchemeResolved = scheme;

			if (changed && raiseEvent)
				RaiseColorSchemeChanged();

			return changed;
		}

		/// <summary>
		/// Tells the listeners of <see cref="Office2007ColorSchemeChangedNotifier"/> that the scheme changed.
		/// </summary>
		internal static void RaiseColorSchemeChanged()
		{
			Office2007ColorSchemeChangedNotifier.OnColorSchemeChanged();
		}

		/// <summary>
		/// Blends one channel (0 to 255) of a scheme colour with the same channel of the custom blend
		/// colour: an overlay, darkening below the middle and lightening above it.
		/// </summary>
		internal static int AdjustColor(int startValue, int baseValue)
		{
			if (baseValue < 128)
				return (2 * startValue * baseValue) / 255;

			return 255 - (2 * (255 - startValue) * (255 - baseValue)) / 255;
		}
	}
}
