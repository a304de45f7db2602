/*
 * Color helpers for the palette. They cover alpha blending over a background, circular selector
 * borders, CMYK conversion both ways, HLS-to-color and darkening. They also map a point on a track
 * to a clamped 0..1 fraction and parse color strings. GetColorFromString first looks up the
 * normalized text in a per-thread dictionary of HTML color names, which is built on first use.
 * Failing that, it treats the text as hex and hands it to ColorTranslator.FromHtml.
 * GetPercentageFromPoint, which clamps through NormalizePercentage, is what trackbar owners such
 * as the alpha owner scale into component values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraColorPalette
{
	internal static class ColorPickerUtils
	{
		// Cache the dictionary since it's somewhat expensive to create since they call ColorTranslator.FromHtml for each color
		//
		[ThreadStatic]
		private static Dictionary<string, Color> htmlColorsDictionary;

		/// <summary>
		/// Per-channel "over" blend: out = overlay * a + background * (1 - a), where a = overlay.A
		/// / 255. The result is always opaque and the background's own alpha is ignored. Overlay A
		/// = 0 returns the background RGB; A = 255 returns the overlay RGB.
		/// </summary>
		public static Color AlphaBlend(Color backgroundColor, Color overlayColor)
		{
			// From:  http://en.wikipedia.org/wiki/Alpha_blending
			//
			float alpha = overlayColor.A / 255.0f;
			float alphaInv = 1 - alpha;

			// The casts truncate rather than round, so a channel that works out to 127.9 becomes
			// 127.
			int outR = (int)(overlayColor.R * alpha + alphaInv * backgroundColor.R);
			int outG = (int)(overlayColor.G * alpha + alphaInv * backgroundColor.G);
			int outB = (int)(overlayColor.B * alpha + alphaInv * backgroundColor.B);

			return Color.FromArgb(outR, outG, outB);
		}

		#region DrawSelectorBorders

		/// <summary>
		/// Chooses the focused or unfocused outer and inner colors from UltraColorPalette's static
		/// selector colors, then draws with the overload below.
		/// </summary>
		internal static void DrawSelectorBorders(Graphics g, Rectangle rect, bool focused, bool circle)
		{
			Color outerBorderColor = focused ? UltraColorPalette.SelectorOuterBorderColorFocused : UltraColorPalette.SelectorOuterBorderColor;
			Color innerBorderColor = focused ? UltraColorPalette.SelectorInnerBorderColorFocused : UltraColorPalette.SelectorInnerBorderColor;

			DrawSelectorBorders(g, rect, outerBorderColor, innerBorderColor, circle);
		}

		internal static void DrawSelectorBorders(Graphics g, Rectangle rect, Color outerBorderColor, Color innerBorderColor, bool circle)
		{
			Pen penOuterBorder = null;
			Pen penInnerBorder = null;
			// The Graphics state is saved so that the finally block undoes the antialiasing change
			// and hands the caller's Graphics back unchanged. The pens are disposed there even if
			// drawing throws.
			GraphicsState state = g.Save();

			try
			{
                g.SmoothingMode = SmoothingMode.AntiAlias;

				Rectangle outerRect = rect;

				penOuterBorder = new Pen(outerBorderColor);
				penInnerBorder = new Pen(innerBorderColor);

				if (circle)
				{
                    int rectWidth = outerRect.Width;
                    // Width and height shrink by one because DrawEllipse strokes along the
                    // rectangle's edge, and the right and bottom pixels would otherwise fall
                    // outside a bitmap of that size. The inner ring is then inset one more pixel
                    // on every side. A 16x16 rect gives an outer ellipse of 15x15 at (0,0) and an
                    // inner one of 13x13 at (1,1).
                    outerRect.Width = rectWidth - 1;
                    int rectHeight = outerRect.Height;
                    outerRect.Height = rectHeight - 1;
					g.DrawEllipse(penOuterBorder, outerRect);

                    outerRect.Inflate(-1, -1);
					g.DrawEllipse(penInnerBorder, outerRect);
				}
			}
			finally
			{
				g.Restore(state);

				if (null != penOuterBorder)
					penOuterBorder.Dispose();

				if (null != penInnerBorder)
					penInnerBorder.Dispose();
			}


		}

		#endregion //DrawSelectorBorders

		#region GetCMYK

		/// <summary>
		/// k = 1 - max(r, g, b) and each of c, m, y = (1 - channel - k) / (1 - k), with channels
		/// scaled to 0..1. Pure red (255,0,0) gives k = 0, c = 0, m = 1, y = 1. For pure black 1 -
		/// k is zero, and unlike GetCMYKComponent this overload returns the resulting NaN values as
		/// they are.
		/// </summary>
		internal static void GetCMYK(Color color, out double c, out double m, out double y, out double k)
		{
			double red = color.R / 255.0;
			double green = color.G / 255.0;
			double blue = color.B / 255.0;

			k = 1.0 - Math.Max(Math.Max(red, green), blue);
			c = (1.0 - red - k) / (1.0 - k);
			m = (1.0 - green - k) / (1.0 - k);
			y = (1.0 - blue - k) / (1.0 - k);
		}

		#endregion //GetCMYK

		#region GetCMYKComponent

		internal static double GetCMYKComponent(Color color, ColorComponent colorComponent)
		{
			double red = color.R / 255.0;
			double green = color.G / 255.0;
			double blue = color.B / 255.0;

			double k = 1.0 - Math.Max(Math.Max(red, green), blue);
			double c = (1.0 - red - k) / (1.0 - k);
			double m = (1.0 - green - k) / (1.0 - k);
			double y = (1.0 - blue - k) / (1.0 - k);

			// Black makes 1 - k zero, so c, m and y come out as 0/0 = NaN. Replacing them with 0
			// makes black read as C = M = Y = 0, K = 1.
			if (double.IsNaN(c))
				c = 0;

			if (double.IsNaN(m))
				m = 0;

			if (double.IsNaN(y))
				y = 0;

			if (double.IsNaN(k))
				k = 0;

			// Only the four CMYK components are valid here. The RGB, HSL and alpha members throw
			// ArgumentOutOfRangeException, and any other value falls through to 0.
			switch (colorComponent)
			{
				case ColorComponent.Red:
				case ColorComponent.Green:
				case ColorComponent.Blue:
				case ColorComponent.Hue:
				case ColorComponent.Saturation:
				case ColorComponent.Luminance:
				case ColorComponent.Alpha:
					throw new ArgumentOutOfRangeException();
				case ColorComponent.Cyan:
					return c;
				case ColorComponent.Magenta:
					return m;
				case ColorComponent.Yellow:
					return y;
				case ColorComponent.Key:
					return k;
			}

			return 0;
		}

		#endregion //GetCMYKComponent

		#region GetColor(CMYK)

		/// <summary>
		/// Inverse of GetCMYK: each channel = 255 * (1 - component) * (1 - key), truncated to a
		/// byte, with full alpha. C = 0, M = 1, Y = 1, K = 0 gives (255,0,0). C = M = Y = 0 with K
		/// = 0.5 gives 127 on each channel, since 127.5 is truncated.
		/// </summary>
		internal static Color GetColor(double cyan, double magenta, double yellow, double key)
		{
			byte red = (byte)(255.0 * (1.0 - cyan) * (1.0 - key));
			byte green = (byte)(255.0 * (1.0 - magenta) * (1.0 - key));
			byte blue = (byte)(255.0 * (1.0 - yellow) * (1.0 - key));

			return Color.FromArgb(red, green, blue);
		}

		#endregion //GetColor(CMYK)

		#region GetColor(HLS)

		/// <summary>
		/// The arguments go to XPItemColor.ColorFromHLS in the same hue, luminance, saturation
		/// order.
		/// </summary>
		internal static Color GetColor(float hue, float luminance, float saturation)
		{
			return XPItemColor.ColorFromHLS(hue, luminance, saturation);
		}
		#endregion GetColor(HLS)

		#region GetColorFromString

		internal static Color? GetColorFromString(string colorString)
		{
			Color? retColor = null;
			// Surrounding whitespace and inner spaces are removed and the text is upper-cased, so
			// "Light Blue " matches the key "LIGHTBLUE". A null colorString throws on Trim.
			colorString = colorString.Trim().ToUpper();
			colorString = colorString.Replace(" ", String.Empty);

			Color color;
			// Named colors win over hex parsing. A string such as "BEIGE" is therefore returned as
			// the named color even though its letters are also valid hex digits.
			bool findcolor = HtmlColorsDictionary.TryGetValue(colorString, out color);

			if (findcolor)
				return color;

			// Try to construct a color from a hex representation of the color.
			string hexValue;
			// Hex fallback: IsHexadecimal strips any '#' and supplies a '#'-prefixed string, which
			// FromHtml parses. An exception from FromHtml leaves retColor null, so unparseable
			// input ends in the final return of null.
			bool isHex = IsHexadecimal(colorString, out hexValue);

			if (isHex)
			{
				try
				{
					retColor = ColorTranslator.FromHtml(hexValue);
				}
				catch {/*do nothing*/}

				if(retColor.HasValue)
					return retColor;
			}

			return null;
		}

		#endregion //GetColorFromString

		#region GetDarkerColor

		/// <summary>
		/// Hue and saturation are kept and only brightness is scaled by percentageBrightness before
		/// the color is rebuilt through ColorFromHLS. With the default 0.90, a brightness of 0.5
		/// becomes 0.45.
		/// </summary>
		public static Color GetDarkerColor(Color color, float percentageBrightness = 0.90f)
		{
			float hue = color.GetHue();

			// By default, make the value 10% darker
			//
			float luminance = color.GetBrightness() * percentageBrightness;
			float saturation = color.GetSaturation();

			return (XPItemColor.ColorFromHLS(hue, luminance, saturation));
		}

		#endregion //GetDarkerColor

		#region GetPercentageFromPoint
		/// <summary>
		/// The point's offset from the track's left edge (horizontal) or top edge (vertical) is
		/// divided by the track's width or height, then clamped to 0..1. With Left = 10, Width =
		/// 200 and X = 60 the result is 50/200 = 0.25; X = 300 clamps to 1 and X = 0 to 0. The ref
		/// arguments are read but never modified.
		/// </summary>
		internal static float GetPercentageFromPoint(ref PointF p, ref RectangleF rect, bool horizontal)
		{
			float offset = horizontal == false ?
				p.Y - rect.Top :
				p.X - rect.Left;

			float size = horizontal == false ?
				rect.Height :
				rect.Width;

			float percent = offset / size;
			percent = NormalizePercentage(percent);

			return percent;
		}

		#endregion //GetPercentageFromPoint

		#region HtmlColorsDictionary

		/// <summary>
		/// Built on first access. Because the backing field is ThreadStatic, each thread that calls
		/// this builds its own copy. Keys are upper-case names without spaces, matching the
		/// normalization in GetColorFromString, so each lookup is an exact match.
		/// </summary>
		private static Dictionary<string, Color> HtmlColorsDictionary
		{
			get 
			{
				if (htmlColorsDictionary == null)
				{
					htmlColorsDictionary = new Dictionary<string, Color>();
					htmlColorsDictionary.Add("RED", ColorTranslator.FromHtml("RED"));
					htmlColorsDictionary.Add("TAN", ColorTranslator.FromHtml("TAN"));
					htmlColorsDictionary.Add("AQUA", ColorTranslator.FromHtml("AQUA"));
					htmlColorsDictionary.Add("BLUE", ColorTranslator.FromHtml("BLUE"));
					htmlColorsDictionary.Add("CYAN", ColorTranslator.FromHtml("CYAN"));
					htmlColorsDictionary.Add("GOLD", ColorTranslator.FromHtml("GOLD"));
					htmlColorsDictionary.Add("GRAY", ColorTranslator.FromHtml("GRAY"));
					htmlColorsDictionary.Add("LIME", ColorTranslator.FromHtml("LIME"));
					htmlColorsDictionary.Add("NAVY", ColorTranslator.FromHtml("NAVY"));
					htmlColorsDictionary.Add("PERU", ColorTranslator.FromHtml("PERU"));
					htmlColorsDictionary.Add("PINK", ColorTranslator.FromHtml("PINK"));
					htmlColorsDictionary.Add("PLUM", ColorTranslator.FromHtml("PLUM"));
					htmlColorsDictionary.Add("SNOW", ColorTranslator.FromHtml("SNOW"));
					htmlColorsDictionary.Add("TEAL", ColorTranslator.FromHtml("TEAL"));
					htmlColorsDictionary.Add("AZURE", ColorTranslator.FromHtml("AZURE"));
					htmlColorsDictionary.Add("BEIGE", ColorTranslator.FromHtml("BEIGE"));
					htmlColorsDictionary.Add("BLACK", ColorTranslator.FromHtml("BLACK"));
					htmlColorsDictionary.Add("BROWN", ColorTranslator.FromHtml("BROWN"));
					htmlColorsDictionary.Add("CORAL", ColorTranslator.FromHtml("CORAL"));
					htmlColorsDictionary.Add("GREEN", ColorTranslator.FromHtml("GREEN"));
					htmlColorsDictionary.Add("IVORY", ColorTranslator.FromHtml("IVORY"));
					htmlColorsDictionary.Add("KHAKI", ColorTranslator.FromHtml("KHAKI"));
					htmlColorsDictionary.Add("LINEN", ColorTranslator.FromHtml("LINEN"));
					htmlColorsDictionary.Add("OLIVE", ColorTranslator.FromHtml("OLIVE"));
					htmlColorsDictionary.Add("WHEAT", ColorTranslator.FromHtml("WHEAT"));
					htmlColorsDictionary.Add("WHITE", ColorTranslator.FromHtml("WHITE"));
					htmlColorsDictionary.Add("MAROON", ColorTranslator.FromHtml("MAROON"));
					htmlColorsDictionary.Add("ORANGE", ColorTranslator.FromHtml("ORANGE"));
					htmlColorsDictionary.Add("ORCHID", ColorTranslator.FromHtml("ORCHID"));
					htmlColorsDictionary.Add("PURPLE", ColorTranslator.FromHtml("PURPLE"));
					htmlColorsDictionary.Add("SALMON", ColorTranslator.FromHtml("SALMON"));
					htmlColorsDictionary.Add("SIENNA", ColorTranslator.FromHtml("SIENNA"));
					htmlColorsDictionary.Add("SILVER", ColorTranslator.FromHtml("SILVER"));
					htmlColorsDictionary.Add("TOMATO", ColorTranslator.FromHtml("TOMATO"));
					htmlColorsDictionary.Add("VIOLET", ColorTranslator.FromHtml("VIOLET"));
					htmlColorsDictionary.Add("YELLOW", ColorTranslator.FromHtml("YELLOW"));
					htmlColorsDictionary.Add("INDIGO", ColorTranslator.FromHtml("INDIGO"));
					htmlColorsDictionary.Add("BISQUE", ColorTranslator.FromHtml("BISQUE"));
					htmlColorsDictionary.Add("CRIMSON", ColorTranslator.FromHtml("CRIMSON"));
					htmlColorsDictionary.Add("DARKRED", ColorTranslator.FromHtml("DARKRED"));
					htmlColorsDictionary.Add("DIMGRAY", ColorTranslator.FromHtml("DIMGRAY"));
					htmlColorsDictionary.Add("FUCHSIA", ColorTranslator.FromHtml("FUCHSIA"));
					htmlColorsDictionary.Add("HOTPINK", ColorTranslator.FromHtml("HOTPINK"));
					htmlColorsDictionary.Add("MAGENTA", ColorTranslator.FromHtml("MAGENTA"));
					htmlColorsDictionary.Add("THISTLE", ColorTranslator.FromHtml("THISTLE"));
					htmlColorsDictionary.Add("SKYBLUE", ColorTranslator.FromHtml("SKYBLUE"));
					htmlColorsDictionary.Add("OLDLACE", ColorTranslator.FromHtml("OLDLACE"));
					htmlColorsDictionary.Add("HONEYDEW", ColorTranslator.FromHtml("HONEYDEW"));
					htmlColorsDictionary.Add("DARKBLUE", ColorTranslator.FromHtml("DARKBLUE"));
					htmlColorsDictionary.Add("DARKCYAN", ColorTranslator.FromHtml("DARKCYAN"));
					htmlColorsDictionary.Add("DARKGRAY", ColorTranslator.FromHtml("DARKGRAY"));
					htmlColorsDictionary.Add("DEEPPINK", ColorTranslator.FromHtml("DEEPPINK"));
					htmlColorsDictionary.Add("CORNSILK", ColorTranslator.FromHtml("CORNSILK"));
					htmlColorsDictionary.Add("SEAGREEN", ColorTranslator.FromHtml("SEAGREEN"));
					htmlColorsDictionary.Add("SEASHELL", ColorTranslator.FromHtml("SEASHELL"));
					htmlColorsDictionary.Add("MOCCASIN", ColorTranslator.FromHtml("MOCCASIN"));
					htmlColorsDictionary.Add("LAVENDER", ColorTranslator.FromHtml("LAVENDER"));
					htmlColorsDictionary.Add("ALICEBLUE", ColorTranslator.FromHtml("ALICEBLUE"));
					htmlColorsDictionary.Add("BURLYWOOD", ColorTranslator.FromHtml("BURLYWOOD"));
					htmlColorsDictionary.Add("CADETBLUE", ColorTranslator.FromHtml("CADETBLUE"));
					htmlColorsDictionary.Add("CHOCOLATE", ColorTranslator.FromHtml("CHOCOLATE"));
					htmlColorsDictionary.Add("DARKGREEN", ColorTranslator.FromHtml("DARKGREEN"));
					htmlColorsDictionary.Add("DARKKHAKI", ColorTranslator.FromHtml("DARKKHAKI"));
					htmlColorsDictionary.Add("FIREBRICK", ColorTranslator.FromHtml("FIREBRICK"));
					htmlColorsDictionary.Add("GAINSBORO", ColorTranslator.FromHtml("GAINSBORO"));
					htmlColorsDictionary.Add("GOLDENROD", ColorTranslator.FromHtml("GOLDENROD"));
					htmlColorsDictionary.Add("INDIANRED", ColorTranslator.FromHtml("INDIANRED"));
					htmlColorsDictionary.Add("LAWNGREEN", ColorTranslator.FromHtml("LAWNGREEN"));
					htmlColorsDictionary.Add("LIGHTBLUE", ColorTranslator.FromHtml("LIGHTBLUE"));
					htmlColorsDictionary.Add("LIGHTCYAN", ColorTranslator.FromHtml("LIGHTCYAN"));
					htmlColorsDictionary.Add("LIGHTGRAY", ColorTranslator.FromHtml("LIGHTGRAY"));
					htmlColorsDictionary.Add("LIGHTGREY", ColorTranslator.FromHtml("LIGHTGREY"));
					htmlColorsDictionary.Add("LIGHTPINK", ColorTranslator.FromHtml("LIGHTPINK"));
					htmlColorsDictionary.Add("LIMEGREEN", ColorTranslator.FromHtml("LIMEGREEN"));
					htmlColorsDictionary.Add("MINTCREAM", ColorTranslator.FromHtml("MINTCREAM"));
					htmlColorsDictionary.Add("MISTYROSE", ColorTranslator.FromHtml("MISTYROSE"));
					htmlColorsDictionary.Add("OLIVEDRAB", ColorTranslator.FromHtml("OLIVEDRAB"));
					htmlColorsDictionary.Add("ORANGERED", ColorTranslator.FromHtml("ORANGERED"));
					htmlColorsDictionary.Add("PALEGREEN", ColorTranslator.FromHtml("PALEGREEN"));
					htmlColorsDictionary.Add("PEACHPUFF", ColorTranslator.FromHtml("PEACHPUFF"));
					htmlColorsDictionary.Add("ROSYBROWN", ColorTranslator.FromHtml("ROSYBROWN"));
					htmlColorsDictionary.Add("ROYALBLUE", ColorTranslator.FromHtml("ROYALBLUE"));
					htmlColorsDictionary.Add("SLATEBLUE", ColorTranslator.FromHtml("SLATEBLUE"));
					htmlColorsDictionary.Add("SLATEGRAY", ColorTranslator.FromHtml("SLATEGRAY"));
					htmlColorsDictionary.Add("STEELBLUE", ColorTranslator.FromHtml("STEELBLUE"));
					htmlColorsDictionary.Add("TURQUOISE", ColorTranslator.FromHtml("TURQUOISE"));
					htmlColorsDictionary.Add("AQUAMARINE", ColorTranslator.FromHtml("AQUAMARINE"));
					htmlColorsDictionary.Add("BLUEVIOLET", ColorTranslator.FromHtml("BLUEVIOLET"));
					htmlColorsDictionary.Add("CHARTREUSE", ColorTranslator.FromHtml("CHARTREUSE"));
					htmlColorsDictionary.Add("DARKORANGE", ColorTranslator.FromHtml("DARKORANGE"));
					htmlColorsDictionary.Add("DARKORCHID", ColorTranslator.FromHtml("DARKORCHID"));
					htmlColorsDictionary.Add("DARKSALMON", ColorTranslator.FromHtml("DARKSALMON"));
					htmlColorsDictionary.Add("DARKVIOLET", ColorTranslator.FromHtml("DARKVIOLET"));
					htmlColorsDictionary.Add("DODGERBLUE", ColorTranslator.FromHtml("DODGERBLUE"));
					htmlColorsDictionary.Add("GHOSTWHITE", ColorTranslator.FromHtml("GHOSTWHITE"));
					htmlColorsDictionary.Add("LIGHTCORAL", ColorTranslator.FromHtml("LIGHTCORAL"));
					htmlColorsDictionary.Add("LIGHTGREEN", ColorTranslator.FromHtml("LIGHTGREEN"));
					htmlColorsDictionary.Add("MEDIUMBLUE", ColorTranslator.FromHtml("MEDIUMBLUE"));
					htmlColorsDictionary.Add("PAPAYAWHIP", ColorTranslator.FromHtml("PAPAYAWHIP"));
					htmlColorsDictionary.Add("POWDERBLUE", ColorTranslator.FromHtml("POWDERBLUE"));
					htmlColorsDictionary.Add("WHITESMOKE", ColorTranslator.FromHtml("WHITESMOKE"));
					htmlColorsDictionary.Add("SANDYBROWN", ColorTranslator.FromHtml("SANDYBROWN"));
					htmlColorsDictionary.Add("DARKMAGENTA", ColorTranslator.FromHtml("DARKMAGENTA"));
					htmlColorsDictionary.Add("DEEPSKYBLUE", ColorTranslator.FromHtml("DEEPSKYBLUE"));
					htmlColorsDictionary.Add("FLORALWHITE", ColorTranslator.FromHtml("FLORALWHITE"));
					htmlColorsDictionary.Add("FORESTGREEN", ColorTranslator.FromHtml("FORESTGREEN"));
					htmlColorsDictionary.Add("GREENYELLOW", ColorTranslator.FromHtml("GREENYELLOW"));
					htmlColorsDictionary.Add("NAVAJOWHITE", ColorTranslator.FromHtml("NAVAJOWHITE"));
					htmlColorsDictionary.Add("LIGHTSALMON", ColorTranslator.FromHtml("LIGHTSALMON"));
					htmlColorsDictionary.Add("LIGHTYELLOW", ColorTranslator.FromHtml("LIGHTYELLOW"));
					htmlColorsDictionary.Add("YELLOWGREEN", ColorTranslator.FromHtml("YELLOWGREEN"));
					htmlColorsDictionary.Add("TRANSPARENT", ColorTranslator.FromHtml("TRANSPARENT"));
					htmlColorsDictionary.Add("SADDLEBROWN", ColorTranslator.FromHtml("SADDLEBROWN"));
					htmlColorsDictionary.Add("SPRINGGREEN", ColorTranslator.FromHtml("SPRINGGREEN"));
					htmlColorsDictionary.Add("DARKSEAGREEN", ColorTranslator.FromHtml("DARKSEAGREEN"));
					htmlColorsDictionary.Add("ANTIQUEWHITE", ColorTranslator.FromHtml("ANTIQUEWHITE"));
					htmlColorsDictionary.Add("MEDIUMORCHID", ColorTranslator.FromHtml("MEDIUMORCHID"));
					htmlColorsDictionary.Add("MEDIUMPURPLE", ColorTranslator.FromHtml("MEDIUMPURPLE"));
					htmlColorsDictionary.Add("MIDNIGHTBLUE", ColorTranslator.FromHtml("MIDNIGHTBLUE"));
					htmlColorsDictionary.Add("LIGHTSKYBLUE", ColorTranslator.FromHtml("LIGHTSKYBLUE"));
					htmlColorsDictionary.Add("LEMONCHIFFON", ColorTranslator.FromHtml("LEMONCHIFFON"));
					htmlColorsDictionary.Add("PALEGOLDENROD", ColorTranslator.FromHtml("PALEGOLDENROD"));
					htmlColorsDictionary.Add("PALETURQUOISE", ColorTranslator.FromHtml("PALETURQUOISE"));
					htmlColorsDictionary.Add("PALEVIOLETRED", ColorTranslator.FromHtml("PALEVIOLETRED"));
					htmlColorsDictionary.Add("LIGHTSEAGREEN", ColorTranslator.FromHtml("LIGHTSEAGREEN"));
					htmlColorsDictionary.Add("LAVENDERBLUSH", ColorTranslator.FromHtml("LAVENDERBLUSH"));
					htmlColorsDictionary.Add("DARKSLATEBLUE", ColorTranslator.FromHtml("DARKSLATEBLUE"));
					htmlColorsDictionary.Add("DARKSLATEGRAY", ColorTranslator.FromHtml("DARKSLATEGRAY"));
					htmlColorsDictionary.Add("DARKGOLDENROD", ColorTranslator.FromHtml("DARKGOLDENROD"));
					htmlColorsDictionary.Add("DARKTURQUOISE", ColorTranslator.FromHtml("DARKTURQUOISE"));
					htmlColorsDictionary.Add("BLANCHEDALMOND", ColorTranslator.FromHtml("BLANCHEDALMOND"));
					htmlColorsDictionary.Add("CORNFLOWERBLUE", ColorTranslator.FromHtml("CORNFLOWERBLUE"));
					htmlColorsDictionary.Add("DARKOLIVEGREEN", ColorTranslator.FromHtml("DARKOLIVEGREEN"));
					htmlColorsDictionary.Add("MEDIUMSEAGREEN", ColorTranslator.FromHtml("MEDIUMSEAGREEN"));
					htmlColorsDictionary.Add("LIGHTSLATEGRAY", ColorTranslator.FromHtml("LIGHTSLATEGRAY"));
					htmlColorsDictionary.Add("LIGHTSTEELBLUE", ColorTranslator.FromHtml("LIGHTSTEELBLUE"));
					htmlColorsDictionary.Add("MEDIUMSLATEBLUE", ColorTranslator.FromHtml("MEDIUMSLATEBLUE"));
					htmlColorsDictionary.Add("MEDIUMTURQUOISE", ColorTranslator.FromHtml("MEDIUMTURQUOISE"));
					htmlColorsDictionary.Add("MEDIUMVIOLETRED", ColorTranslator.FromHtml("MEDIUMVIOLETRED"));
					htmlColorsDictionary.Add("MEDIUMAQUAMARINE", ColorTranslator.FromHtml("MEDIUMAQUAMARINE"));
					htmlColorsDictionary.Add("MEDIUMSPRINGGREEN", ColorTranslator.FromHtml("MEDIUMSPRINGGREEN"));
					htmlColorsDictionary.Add("LIGHTGOLDENRODYELLOW", ColorTranslator.FromHtml("LIGHTGOLDENRODYELLOW"));
				}
				return htmlColorsDictionary;
			}
		}

		#endregion //HtmlColorsDictionary

		#region IsHexadecimal
		/// <summary>
		/// Strips one leading '#' and checks the rest with int.TryParse as invariant-culture hex.
		/// The output is '#' plus the stripped text whether or not the check passes. "FF8800" and
		/// "#FF8800" both give true with "#FF8800". More than eight hex digits overflow int and
		/// give false, as does an empty remainder.
		/// </summary>
		private static bool IsHexadecimal(string s, out string hexadecimalString)
		{
			if (s.StartsWith("#"))
				s = s.Substring(1);

			string val = s;

			int result;
			bool isHex = int.TryParse(val, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out result);

			hexadecimalString = string.Format("#{0}", s);

			return isHex;
		}

		#endregion //IsHexadecimal

		#region NormalizePercentage

		/// <summary>
		/// Clamps to the closed range 0..1: -0.2 becomes 0, 1.3 becomes 1, and 0.4 is returned
		/// unchanged.
		/// </summary>
		internal static float NormalizePercentage(float percent)
		{
			percent = Math.Min(Math.Max(percent, 0.0f), 1.0f);

			return percent;
		}

		#endregion //NormalizePercentage

	}
}
