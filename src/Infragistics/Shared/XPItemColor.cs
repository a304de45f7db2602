/*
 * Supplies toolbar and menu colors derived from the current Windows system colors, with each
 * derived color cached in a static field. The static constructor subscribes to
 * SystemEvents.UserPreferenceChanged and then calls ResetColors, which recomputes every cached
 * color and the high-color flag; the event handler repeats that call whenever the user changes
 * preferences. Most public getters return the cached color only while the display reports more
 * than 8 bits per pixel, and otherwise fall back to a plain SystemColors value or black.
 * ColorFromHLS and ToRGBHelper turn hue, luminance and saturation into RGB for the colors
 * ResetColors derives that way.
 */
#region Using directives

using Infragistics.Shared;
using System;
using Microsoft.Win32;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

#endregion Using directives

namespace Infragistics.Shared
{
    #region XPItemColor Class

    [ComVisible(false)]
    public class XPItemColor
	{
		/// <summary>
		/// highColor starts true and is then overwritten by ResetColors. A failure in the
		/// permission assert or the event subscription is swallowed, so ResetColors still runs; the
		/// colors are then computed once but not refreshed on preference changes.
		/// </summary>
		static XPItemColor()
		{
			highColor = true;
			try
			{
                UIPermission perm = new UIPermission( UIPermissionWindow.AllWindows );
                perm.Assert();

                InitUserPreferenceChanged();
            }
			catch 
			{
			}
			ResetColors();
		}

		public XPItemColor()
		{
		}

		/// <summary>
		/// False when the screen reports 8 or fewer bits per pixel; the getters then ignore the
		/// cached fields and return fixed system colors.
		/// </summary>
		private static bool highColor;

		private static Color toolBar;
		private static Color highlightMouseOver;
		private static Color highlightMouseDown;
		private static Color menuDroppedBorder;
		private static Color menuIconAreaExpanded;
		private static Color menuDroppedBackColor;
		private static Color floaterBorder;
		private static Color disabledToolShadow;
		private static Color toolSeparator;
		private static Color highlightstateToolPressed;
		private static Color raisedPictureShadow;

		/// <summary>
		/// Recomputing here lets every getter reflect a new system color scheme as soon as the
		/// event fires.
		/// </summary>
		private static void UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
		{
			ResetColors();
		}
		public static bool HighColor
		{
			get{return highColor;}
		}
		public static Color ToolBar
		{
			get{
				// The same pattern holds for the other cached colors: the cached value is returned
				// only on a high-color display.
				return (highColor)? toolBar : SystemColors.Control;
			}
		}
		public static Color MenuBar
		{
			get{return SystemColors.Control;}
		}
		public static Color HighlightBorder
		{
			get{return SystemColors.Highlight;}
		}
		public static Color HighlightMouseOver
		{
			get{
				return (highColor)? highlightMouseOver : SystemColors.Window;
			}
		}
		public static Color HighlightMouseDown
		{
			get{
				return (highColor)? highlightMouseDown : SystemColors.Highlight;
			}
		}
		public static Color MenuDroppedBorder
		{
			get{
				return (highColor) ? menuDroppedBorder : Color.Black;
			}
		}
		public static Color MenuIconArea
		{
			get{return SystemColors.Control;}
		}
        public static Color MenuIconAreaExpanded
        {
            get
            {
                return (highColor) ? menuIconAreaExpanded : SystemColors.Control;
            }
        }
		public static Color MenuDroppedBackColor
		{
			get{
				return (highColor)? menuDroppedBackColor : SystemColors.Window;
			}
		}
		public static Color FloaterBorder
		{
			get{
				return (highColor)? floaterBorder : SystemColors.ControlDark;
			}
		}
		public static Color FloaterCaption
		{
			get{
				return (highColor)? SystemColors.ControlDark : SystemColors.ControlDark;
			}
		}
		public static Color DisabledToolShadow
		{
			get
			{
				return (highColor)? disabledToolShadow : SystemColors.ControlDark;
			}
		}
		public static Color ToolSeparator
		{
			get
			{
				return (highColor)? toolSeparator : SystemColors.ControlDark;
			}
		}
		public static Color HighlightStateToolPressed
		{
			get
			{
				return (highColor)? highlightstateToolPressed : SystemColors.Window;
			}
		}
		public static Color RaisedPictureShadow
		{
			get
			{
				return (highColor)? raisedPictureShadow : SystemColors.Highlight;
			}
		}

		
		private static void InitUserPreferenceChanged()
		{
			SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(UserPreferenceChanged);
		}

		
		/// <summary>
		/// Maps one hue angle to a channel value between rm1 and rm2, scaled by 255. The hue is
		/// wrapped by a single 360 step, so inputs from -360 to 720 land in 0..360. It ramps up
		/// from 0 to 60, holds rm2 from 60 to 180, ramps back down from 180 to 240, and keeps rm1
		/// from 240 on.
		/// </summary>
		private static float ToRGBHelper(float rm1, float rm2, float rh) 
		{
			if (rh > 360.0f)
				rh -= 360.0f;
			else if (rh < 0.0f)
				rh += 360.0f;
			if (rh < 60.0f)
				rm1 = rm1 + (rm2 - rm1) * rh / 60.0f;
			else if (rh < 180.0f)
				rm1 = rm2;
			else if (rh < 240.0f)
				rm1 = rm1 + (rm2 - rm1) * (240.0f - rh) / 60.0f;
			return (rm1 * 255.0f);
		}
		/// <summary>
		/// The red channel samples hue+120 and the blue channel hue-120. For example, hue 0,
		/// luminance 0.5 and saturation 1 give magic1 = 1 and magic2 = 0. Red samples 120 and gets
		/// 255, green samples 0 and gets 0, and blue samples 240 after wrapping and gets 0, which
		/// yields pure red.
		/// </summary>
		public static Color ColorFromHLS(float hue, float luminance, float saturation) 
		{
            int r, g, b;

            // A luminance above 1 makes x exceed 255 here, which the clamps below cut back to 255.
            if ( saturation == 0.0 ) 
            {
				// All colors are the same
				// 
                int x = (int) (luminance * 255.0);
                r = x;
                g = x;
                b = x;
            } 
            else 
            {
                float magic1;

                if (luminance <= 0.5f) 
                {
                    magic1 = luminance + luminance * saturation;
                } 
                else 
                {
                    magic1 = luminance + saturation - luminance * saturation;
                }
                float magic2 = 2.0f * luminance - magic1;
                // The helper already scales the components to 0..255.
				// 
                r = (int)ToRGBHelper(magic2, magic1, hue + 120f);
                g = (int)ToRGBHelper(magic2, magic1, hue);
                b = (int)ToRGBHelper(magic2, magic1, hue - 120f);
            }
			// Callers can pass a luminance outside 0..1, and that can push a component past the
			// byte range; clamping keeps Color.FromArgb from throwing.
			r = Math.Max( 0, Math.Min( 255, r ) );
			b = Math.Max( 0, Math.Min( 255, b ) );
			g = Math.Max( 0, Math.Min( 255, g ) );
            return Color.FromArgb(r,g,b);
        }	

		// sets up the optimal light and dark colors, based on the original colors.
		// how these are calculated is somewhat arbitrary and is meant to return colors
		// with aesthetically pleasing contrast, in some cases where the end user
		// has changed their color scheme to something garish.
		//
		// This is designed to be called whenever the original color value changes, and
		// sets up the optimal light and dark colors, based on the original. This function
		// should not be called frequently.
		//

		private static void ResetColors()
		{
			highColor = DisplaySupportsHighColor();

            float hue = SystemColors.Control.GetHue();
            // Division binds first, so only 0.02/0.51 (about 0.039) is added to the brightness.
            // The sum is passed as the luminance argument and may exceed 1, which ColorFromHLS
            // clamps.
            float saturation = SystemColors.Control.GetBrightness() + 0.02f / 0.51f;
            toolBar = ColorFromHLS( hue, saturation, SystemColors.Control.GetSaturation() );

            float hue2;
            hue = SystemColors.Menu.GetHue();
			hue2 = SystemColors.Menu.GetHue();
            // As above, only 0.11 is divided, so about 0.216 is subtracted from the menu
            // brightness.
            float sat = SystemColors.Menu.GetBrightness() - 0.11f / 0.51f;
			float sat2 = SystemColors.Menu.GetBrightness() - 0.11f / 0.51f;
            menuDroppedBorder = ColorFromHLS( hue, sat, SystemColors.Menu.GetSaturation() );
            disabledToolShadow = ColorFromHLS( hue2, sat2, SystemColors.Menu.GetSaturation() );

            hue = SystemColors.Menu.GetHue();
            sat = SystemColors.Menu.GetBrightness() - 0.06f / 0.51f;
            toolSeparator = ColorFromHLS( hue, sat, SystemColors.Menu.GetSaturation() );

			// for the ones that depend on tint, we add the first and divide by two, as
			// are assuming the second color is the darker of the two.
			// We check the values that combine for these ones, as they have to not go over
			// 255, or 255,255,255

			int menuToggleTintR = 0x3a;
			int menuToggleTintG = 0x3a;
			int menuToggleTintB = 0x3a;

			// Even with ControlText and ControlDark at 255 the sum stays at 58 + 51 + 127 = 236,
			// within what Color.FromArgb accepts.
			int borderR = (int)(SystemColors.ControlText.R * 0.2);
			int borderG = (int)(SystemColors.ControlText.G * 0.2);
			int borderB = (int)(SystemColors.ControlText.B * 0.2);

			int borderTintSaturationDarkR = (int)(SystemColors.ControlDark.R * 0.5);
			int borderTintSaturationDarkG = (int)(SystemColors.ControlDark.G * 0.5);
			int borderTintSaturationDarkB = (int)(SystemColors.ControlDark.B * 0.5);

			// ordinary bordercolor have to mix with toolbar background.
			menuDroppedBorder = Color.FromArgb(
				menuToggleTintR + borderR + borderTintSaturationDarkR,
				menuToggleTintG + borderG + borderTintSaturationDarkG,
				menuToggleTintB + borderB + borderTintSaturationDarkB);

			borderTintSaturationDarkR = (int)(SystemColors.ControlDark.R * 0.85);
			borderTintSaturationDarkG = (int)(SystemColors.ControlDark.G * 0.85);
			borderTintSaturationDarkB = (int)(SystemColors.ControlDark.B * 0.85);
			borderR = (int)(SystemColors.ControlText.R * 0.15);
			borderG = (int)(SystemColors.ControlText.G * 0.15);
			borderB = (int)(SystemColors.ControlText.B * 0.15);

			// The weights 0.85 and 0.15 add to 1, and truncation keeps the worst case at 216 + 38
			// = 254.
			floaterBorder = Color.FromArgb(
				borderTintSaturationDarkR + borderR,
				borderTintSaturationDarkG + borderG,
				borderTintSaturationDarkB + borderB);
					
			// we're taking more forward shades..
			int MenuTintDarkR = (int)(SystemColors.Control.R * 0.14);
			int MenuTintDarkG = (int)(SystemColors.Control.G * 0.14);
			int MenuTintDarkB = (int)(SystemColors.Control.B * 0.14);

			int BgToolR = (int)(SystemColors.Window.R * 0.86);
			int BgToolG = (int)(SystemColors.Window.G * 0.86);
			int BgToolB = (int)(SystemColors.Window.B * 0.86);

			// Blends 0.14 of Control with 0.86 of Window; with both at 255 the parts truncate to
			// 35 + 219 = 254.
			menuDroppedBackColor = Color.FromArgb( MenuTintDarkR + BgToolR, MenuTintDarkG + BgToolG, MenuTintDarkB + BgToolB);

			
			int highlightTintDarkR = (int)(SystemColors.Highlight.R * 0.3);
			int highlightTintDarkG = (int)(SystemColors.Highlight.G * 0.3);
			int highlightTintDarkB = (int)(SystemColors.Highlight.B * 0.3);

			int bgWindowR = (int)(SystemColors.Window.R * 0.7);
			int bgWindowG = (int)(SystemColors.Window.G * 0.7);
			int bgWindowB = (int)(SystemColors.Window.B * 0.7);

			// Blends 0.3 of Highlight with 0.7 of Window; at most 76 + 178 = 254.
			highlightMouseOver = Color.FromArgb( highlightTintDarkR + bgWindowR, highlightTintDarkG + bgWindowG, highlightTintDarkB + bgWindowB);

			
			highlightTintDarkR = (int)(SystemColors.Highlight.R * 0.5);
			highlightTintDarkG = (int)(SystemColors.Highlight.G * 0.5);
			highlightTintDarkB = (int)(SystemColors.Highlight.B * 0.5);

			bgWindowR = (int)(SystemColors.Window.R * 0.5);
			bgWindowG = (int)(SystemColors.Window.G * 0.5);
			bgWindowB = (int)(SystemColors.Window.B * 0.5);

			// Equal halves of Highlight and Window, at most 127 + 127 = 254.
			highlightMouseDown = Color.FromArgb( highlightTintDarkR + bgWindowR, highlightTintDarkG + bgWindowG, highlightTintDarkB + bgWindowB);

			// I could avoid all this, but it's quite interesting to look at
			// the results of the first part of the layering interaction.

			highlightTintDarkR = (int)(SystemColors.Highlight.R * 0.1);
			highlightTintDarkG = (int)(SystemColors.Highlight.G * 0.1);
			highlightTintDarkB = (int)(SystemColors.Highlight.B * 0.1);

			int bgHighlightR = (int)(SystemColors.Control.R * 0.4);
			int bgHighlightG = (int)(SystemColors.Control.G * 0.4);
			int bgHighlightB = (int)(SystemColors.Control.B * 0.4);

			bgWindowR = (int)(SystemColors.Window.R * 0.5);
			bgWindowG = (int)(SystemColors.Window.G * 0.5);
			bgWindowB = (int)(SystemColors.Window.B * 0.5);

			// The three weights 0.1, 0.4 and 0.5 add to 1, so the worst case is 25 + 102 + 127 =
			// 254.
			highlightstateToolPressed = Color.FromArgb( highlightTintDarkR + bgHighlightR + bgWindowR, 
				highlightTintDarkG + bgHighlightG + bgWindowG, 
				highlightTintDarkB + bgHighlightB + bgWindowB);

			// used for hightlighted icon gutter
			bgHighlightR = (int)(SystemColors.Control.R * 0.68);
			bgHighlightG = (int)(SystemColors.Control.G * 0.68);
			bgHighlightB = (int)(SystemColors.Control.B * 0.68);

			bgWindowR = (int)(SystemColors.Window.R * 0.16);
			bgWindowG = (int)(SystemColors.Window.G * 0.16);
			bgWindowB = (int)(SystemColors.Window.B * 0.16);

			// The weights 0.68 and 0.16 leave room for the fixed 39, so the worst case is 173 + 40
			// + 39 = 252.
			menuIconAreaExpanded = Color.FromArgb( bgHighlightR + bgWindowR + 39, bgHighlightG + bgWindowG + 39, bgHighlightB + bgWindowB + 39);

			
			borderR = 0x87;
			borderG = 0x87;
			borderB = 0x87;
			
			int highlightR = (int)(SystemColors.Highlight.R * 0.2);
			int highlightG = (int)(SystemColors.Highlight.G * 0.2);
			int highlightB = (int)(SystemColors.Highlight.B * 0.2);

			// A fixed grey of 135 plus 0.2 of Highlight gives at most 135 + 51 = 186.
			raisedPictureShadow = Color.FromArgb( borderR + highlightR, borderG + highlightG, borderB + highlightB);
		}

		/// <summary>
		/// Reads the screen's bits per pixel through a device context obtained from a Graphics for
		/// the zero window handle. Only a successful read of 8 or fewer returns false; a zero DC or
		/// any exception falls through to true.
		/// </summary>
		private static bool DisplaySupportsHighColor()
		{
			IntPtr screenDC = IntPtr.Zero;
			SecurityPermission securityPermission;
			Graphics screenGraphics;
			
			try{
				securityPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				securityPermission.Assert();
				screenGraphics = Graphics.FromHwnd(IntPtr.Zero);
				screenDC = screenGraphics.GetHdc();

				try
				{
					// 12 is the bits-per-pixel device capability.
					// 
					if (screenDC != IntPtr.Zero)
					{
						if ( NativeWindowMethods.GetDeviceCapsApi( screenDC, 12 ) <= 8 )
							return false;

						return true;
					}
				}
				finally
				{
					// Runs even on the early returns above, releasing the DC back to the Graphics
					// before that Graphics is disposed.
					if (screenDC != IntPtr.Zero)
						screenGraphics.ReleaseHdc(screenDC);
					if (screenGraphics != null)
						screenGraphics.Dispose();
				}
			}
			catch( Exception )
			{
			}

			return true;
		}
	}
	#endregion
}
