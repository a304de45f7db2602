/*
 * Derives a fixed palette for the navigation bar from one accent colour. The constructor reads the
 * colorization's colour once, or a fixed colour when the colorization is null, and hands it to
 * four nested palettes. Each palette computes its tints into readonly fields, so the scheme does
 * not follow later changes to the colorization. Tints mix the accent with white at set weights,
 * and pressed states use stronger weights than hot tracked ones. Static helpers instead derive
 * border, separator and monochrome colours from a colour the caller passes, and
 * _LocationsDropDownList takes no accent at all.
 */
using System.Drawing;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The default colours of a navigation bar: its control area, location buttons, the items of
	/// the locations list and its drop down, and the previous locations button. Hot tracked and
	/// pressed parts are tinted with the colorization's accent colour (a light blue without one).
	/// </summary>
	internal sealed class VistaColorScheme
	{
		/// <summary>
		/// Each palette is built once in the constructor and returned by the properties below, so
		/// callers get the same instance on every read.
		/// </summary>
		private readonly _Control control;
		private readonly _LocationButton locationButton;
		private readonly _LocationListItem locationListItem;
		private readonly _PreviousLocations previousLocations;

		internal VistaColorScheme( VistaColorization colorization )
		{
			Color accent = colorization != null ? colorization.Color : Color.FromArgb( 60, 127, 177 );

			this.control = new _Control( accent );
			this.locationButton = new _LocationButton( accent );
			this.locationListItem = new _LocationListItem( accent );
			this.previousLocations = new _PreviousLocations( accent );
		}

		internal _Control Control { get { return this.control; } }
		internal _LocationButton LocationButton { get { return this.locationButton; } }
		internal _LocationListItem LocationListItem { get { return this.locationListItem; } }
		internal _PreviousLocations PreviousLocations { get { return this.previousLocations; } }

		/// <summary>
		/// Weights the accent by amount and white by 1 − amount, so the two weights always sum to
		/// 1; for example, Tint(accent, 0.08) gives white a weight of 0.92.
		/// </summary>
		private static Color Tint( Color accent, decimal amount )
		{
			return DrawUtility.CombineRgbColors( accent, amount, Color.White, 1m - amount );
		}

		internal sealed class _Control
		{
			/// <summary>
			/// Follows the system window colour rather than the accent.
			/// </summary>
			internal readonly Color BackColor = SystemColors.Window;
			internal readonly Color HotTrackBackColor;

			internal _Control( Color accent )
			{
				this.HotTrackBackColor = Tint( accent, 0.08m );
			}

			internal static Color GetMiddleBorderColorDark( Color borderColor )
			{
				return DrawUtility.Dark( borderColor );
			}
		}

		internal sealed class _LocationButton
		{
			internal readonly Color HotTrackBackGradientLight;
			internal readonly Color HotTrackBackGradientDark;
			internal readonly Color HotTrackBorderColorOuter;
			internal readonly Color PressedBackGradientLight;
			internal readonly Color PressedBackGradientDark;
			internal readonly Color PressedBorderColorOuter;

			internal _LocationButton( Color accent )
			{
				// The pressed weights (0.25, 0.45) exceed the hot tracked ones (0.1, 0.3), so a
				// pressed button shows more accent, and its outer border is the darkened accent.
				this.HotTrackBackGradientLight = Tint( accent, 0.1m );
				this.HotTrackBackGradientDark = Tint( accent, 0.3m );
				this.HotTrackBorderColorOuter = accent;
				this.PressedBackGradientLight = Tint( accent, 0.25m );
				this.PressedBackGradientDark = Tint( accent, 0.45m );
				this.PressedBorderColorOuter = DrawUtility.Dark( accent );
			}

			internal static Color GetHotTrackBorderColorInner( Color borderColor )
			{
				return DrawUtility.CombineRgbColors( borderColor, 0.3m, Color.White, 0.7m );
			}

			/// <summary>
			/// The middle colour takes 0.6 of the border and the inner colour 0.2, so the pressed
			/// border fades toward white going inward.
			/// </summary>
			internal static Color GetPressedBorderColorMiddle( Color borderColor )
			{
				return DrawUtility.CombineRgbColors( borderColor, 0.6m, Color.White, 0.4m );
			}

			internal static Color GetPressedBorderColorInner( Color borderColor )
			{
				return DrawUtility.CombineRgbColors( borderColor, 0.2m, Color.White, 0.8m );
			}

			/// <summary>
			/// Both monochrome colours start from the grayscale of the same colour; the background
			/// is then lightened, and the border is not.
			/// </summary>
			internal static Color GetMonochromeHotTrackBackgroundColor( Color color )
			{
				return DrawUtility.Light( DrawUtility.ConvertToGrayScale( color ) );
			}

			internal static Color GetMonochromeHotTrackBorderColor( Color color )
			{
				return DrawUtility.ConvertToGrayScale( color );
			}
		}

		internal sealed class _LocationListItem
		{
			internal readonly Color HotTrackBackGradientLight;
			internal readonly Color HotTrackBackGradientDark;
			internal readonly Color HotTrackBorderColorOuter;

			internal _LocationListItem( Color accent )
			{
				// These weights are lighter than the location button's, and even the outer border
				// is a 0.6 tint rather than the accent itself.
				this.HotTrackBackGradientLight = Tint( accent, 0.05m );
				this.HotTrackBackGradientDark = Tint( accent, 0.2m );
				this.HotTrackBorderColorOuter = Tint( accent, 0.6m );
			}

			internal static Color GetHotTrackBorderColorInner( Color borderColor )
			{
				return DrawUtility.CombineRgbColors( borderColor, 0.2m, Color.White, 0.8m );
			}
		}

		internal sealed class _PreviousLocations
		{
			internal readonly Color DropDownButtonHotTrackBackColorLight;
			internal readonly Color DropDownButtonHotTrackBackColorDark;
			internal readonly Color DropDownButtonPressedBackColorLight;
			internal readonly Color DropDownButtonPressedBackColorDark;
			internal readonly Color DropDownButtonBorderColorOuterHotTracked;
			internal readonly Color DropDownButtonBorderColorOuterPressed;
			internal readonly Color DropDownButtonForeColor = SystemColors.ControlText;

			internal _PreviousLocations( Color accent )
			{
				// Uses the same weights and borders as _LocationButton, so the previous locations
				// button matches a location button in each state.
				this.DropDownButtonHotTrackBackColorLight = Tint( accent, 0.1m );
				this.DropDownButtonHotTrackBackColorDark = Tint( accent, 0.3m );
				this.DropDownButtonPressedBackColorLight = Tint( accent, 0.25m );
				this.DropDownButtonPressedBackColorDark = Tint( accent, 0.45m );
				this.DropDownButtonBorderColorOuterHotTracked = accent;
				this.DropDownButtonBorderColorOuterPressed = DrawUtility.Dark( accent );
			}
		}

		/// <summary>
		/// Static and free of the accent: every colour comes from the list's back colour, which the
		/// caller passes.
		/// </summary>
		internal static class _LocationsDropDownList
		{
			internal static readonly Color LocationsListDropDownBackColor = SystemColors.Window;

			internal static Color GetBorderColor( Color backColor )
			{
				return DrawUtility.Dark( backColor );
			}

			/// <summary>
			/// The separator is a dark line beside a light one.
			/// </summary>
			internal static void GetSeparatorColors( Color backColor, out Color darkColor, out Color lightColor )
			{
				// The dark colour is 85% back colour and 15% black.
				darkColor = DrawUtility.CombineRgbColors( backColor, 0.85m, Color.Black, 0.15m );
				lightColor = DrawUtility.LightLight( backColor );
			}
		}
	}
}
