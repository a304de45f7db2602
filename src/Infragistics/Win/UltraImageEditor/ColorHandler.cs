using System;
using System.Drawing;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// RGB and HSV colour values and the conversions between them. Every component runs 0-255 (the
	/// hue too: 256 steps around the colour circle), as the palette and the colour eraser use them.
	/// </summary>
	public class ColorHandler
	{
		/// <summary>A colour by its red, green and blue components (0-255).</summary>
		public struct RGB
		{
			/// <summary>Red.</summary>
			public int Red;
			/// <summary>Green.</summary>
			public int Green;
			/// <summary>Blue.</summary>
			public int Blue;

			/// <summary>Creates the value.</summary>
			public RGB(int r, int g, int b)
			{
				this.Red = r;
				this.Green = g;
				this.Blue = b;
			}
		}

		/// <summary>A colour by its hue, saturation and value (0-255 each).</summary>
		public struct HSV
		{
			/// <summary>Hue (0-255 around the colour circle).</summary>
			public int Hue;
			/// <summary>Saturation.</summary>
			public int Saturation;
			/// <summary>Value (brightness).</summary>
			public int value;

			/// <summary>Creates the value.</summary>
			public HSV(int h, int s, int v)
			{
				this.Hue = h;
				this.Saturation = s;
				this.value = v;
			}
		}

		/// <summary>The HSV value of an RGB colour.</summary>
		public static HSV RGBtoHSV(RGB rgb)
		{
			int max = Math.Max(rgb.Red, Math.Max(rgb.Green, rgb.Blue));
			int min = Math.Min(rgb.Red, Math.Min(rgb.Green, rgb.Blue));
			int delta = max - min;
			int v = max;
			int s = max == 0 ? 0 : (int)Math.Round(255.0 * delta / max);
			double h = 0;
			if (delta != 0)
			{
				if (rgb.Red == max)
					h = (double)(rgb.Green - rgb.Blue) / delta;
				else if (rgb.Green == max)
					h = 2 + (double)(rgb.Blue - rgb.Red) / delta;
				else
					h = 4 + (double)(rgb.Red - rgb.Green) / delta;
				h *= 60;
				if (h < 0)
					h += 360;
			}
			return new HSV((int)Math.Round(h * 256.0 / 360.0) % 256, s, v);
		}

		/// <summary>The RGB value of an HSV colour.</summary>
		public static RGB HSVtoRGB(HSV hsv)
		{
			double s = Clamp(hsv.Saturation) / 255.0;
			double v = Clamp(hsv.value) / 255.0;
			if (s == 0)
			{
				int grey = (int)Math.Round(v * 255);
				return new RGB(grey, grey, grey);
			}
			double sector = (Clamp(hsv.Hue) * 360.0 / 256.0) / 60.0;
			int i = (int)Math.Floor(sector) % 6;
			double f = sector - Math.Floor(sector);
			double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			double r, g, b;
			switch (i)
			{
				case 0: r = v; g = t; b = p; break;
				case 1: r = q; g = v; b = p; break;
				case 2: r = p; g = v; b = t; break;
				case 3: r = p; g = q; b = v; break;
				case 4: r = t; g = p; b = v; break;
				default: r = v; g = p; b = q; break;
			}
			return new RGB((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
		}

		/// <summary>The colour of an HSV value.</summary>
		public static Color HSVtoColor(HSV hsv)
		{
			RGB rgb = HSVtoRGB(hsv);
			return Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
		}

		/// <summary>The colour of hue, saturation and value (0-255 each).</summary>
		public static Color HSVtoColor(int h, int s, int v)
		{
			return HSVtoColor(new HSV(h, s, v));
		}

		private static int Clamp(int component)
		{
			return component < 0 ? 0 : component > 255 ? 255 : component;
		}
	}
}
