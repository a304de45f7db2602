/*
 * Each static property returns the matching SystemColors member and calls it again on every get,
 * so nothing is cached. The colour keeps its known-colour identity instead of becoming a plain
 * ARGB value, and the class holds no state and needs no order of calls.
 */
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The system colours a file names by index or name, as the colours of System.Drawing that stay marked as system
	// colours (Color.IsSystemColor), so that a writer can tell them from ARGB values and write them as palette indexes
	// again.
	internal static class SystemColorsInternal
	{
		/// <summary>
		/// A result is not equal to Color.FromArgb of the same channels, because Color equality
		/// also weighs the known-colour state; test IsSystemColor or compare with these properties.
		/// </summary>
		public static Color ActiveBorderColor
		{
			get { return SystemColors.ActiveBorder; }
		}

		public static Color ActiveCaptionColor
		{
			get { return SystemColors.ActiveCaption; }
		}

		public static Color ActiveCaptionTextColor
		{
			get { return SystemColors.ActiveCaptionText; }
		}

		public static Color AppWorkspaceColor
		{
			get { return SystemColors.AppWorkspace; }
		}

		public static Color ButtonFaceColor
		{
			get { return SystemColors.ButtonFace; }
		}

		public static Color ButtonHighlightColor
		{
			get { return SystemColors.ButtonHighlight; }
		}

		public static Color ButtonShadowColor
		{
			get { return SystemColors.ButtonShadow; }
		}

		/// <summary>
		/// ControlDark and ControlLight are known colours of their own, unequal to ButtonShadow and
		/// ButtonHighlight even when the display gives them the same RGB.
		/// </summary>
		public static Color ControlDarkColor
		{
			get { return SystemColors.ControlDark; }
		}

		public static Color ControlLightColor
		{
			get { return SystemColors.ControlLight; }
		}

		public static Color ControlTextColor
		{
			get { return SystemColors.ControlText; }
		}

		public static Color DesktopColor
		{
			get { return SystemColors.Desktop; }
		}

		public static Color GradientActiveCaptionColor
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		public static Color GradientInactiveCaptionColor
		{
			get { return SystemColors.GradientInactiveCaption; }
		}

		public static Color GrayTextColor
		{
			get { return SystemColors.GrayText; }
		}

		/// <summary>
		/// Highlight and HighlightText are the selection background and selection text colours.
		/// </summary>
		public static Color HighlightColor
		{
			get { return SystemColors.Highlight; }
		}

		public static Color HighlightTextColor
		{
			get { return SystemColors.HighlightText; }
		}

		public static Color HotTrackColor
		{
			get { return SystemColors.HotTrack; }
		}

		public static Color InactiveBorderColor
		{
			get { return SystemColors.InactiveBorder; }
		}

		public static Color InactiveCaptionColor
		{
			get { return SystemColors.InactiveCaption; }
		}

		public static Color InactiveCaptionTextColor
		{
			get { return SystemColors.InactiveCaptionText; }
		}

		/// <summary>
		/// Info and InfoText are the tooltip background and tooltip text colours.
		/// </summary>
		public static Color InfoColor
		{
			get { return SystemColors.Info; }
		}

		public static Color InfoTextColor
		{
			get { return SystemColors.InfoText; }
		}

		public static Color MenuColor
		{
			get { return SystemColors.Menu; }
		}

		public static Color MenuBarColor
		{
			get { return SystemColors.MenuBar; }
		}

		public static Color MenuHighlightColor
		{
			get { return SystemColors.MenuHighlight; }
		}

		public static Color MenuTextColor
		{
			get { return SystemColors.MenuText; }
		}

		public static Color ScrollBarColor
		{
			get { return SystemColors.ScrollBar; }
		}

		public static Color WindowColor
		{
			get { return SystemColors.Window; }
		}

		public static Color WindowFrameColor
		{
			get { return SystemColors.WindowFrame; }
		}

		/// <summary>
		/// WindowText pairs with Window as the default text and background colours.
		/// </summary>
		public static Color WindowTextColor
		{
			get { return SystemColors.WindowText; }
		}
	}
}
