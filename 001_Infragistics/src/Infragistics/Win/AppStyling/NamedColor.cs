using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A color a style library gives by a name that System.Drawing does not know (a custom named
	/// color). It keeps the name through a load and save; a name this process has no value for
	/// resolves to no color (<see cref="Color.Empty"/>), so the property counts as not set.
	/// </summary>
	internal sealed class NamedColor
	{
		private static readonly Dictionary<string, NamedColor> namedColors = new Dictionary<string, NamedColor>(StringComparer.Ordinal);
		private static readonly object SyncObject = new object();

		private Color original;

		private NamedColor(Color original)
		{
			this.original = original;
		}

		/// <summary>The color as named in the library.</summary>
		internal Color Original
		{
			get { return this.original; }
		}

		/// <summary>
		/// True for the name of a custom named color: a plain name (letters, digits, '_', '.', '[', ']')
		/// that is neither a known color nor a number form the color converter reads.
		/// </summary>
		internal static bool IsCustomColor(string name)
		{
			if (string.IsNullOrEmpty(name) || !char.IsLetter(name[0]))
				return false;

			for (int i = 0; i < name.Length; i++)
			{
				char ch = name[i];

				if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.' && ch != '[' && ch != ']')
					return false;
			}

			return !Color.FromName(name).IsKnownColor;
		}

		/// <summary>The named color of a custom color name (one instance per name).</summary>
		internal static object GetNamedColor(string name)
		{
			lock (SyncObject)
			{
				NamedColor namedColor;

				if (!namedColors.TryGetValue(name, out namedColor))
				{
					namedColor = new NamedColor(Color.FromName(name));
					namedColors.Add(name, namedColor);
				}

				return namedColor;
			}
		}

		/// <summary>
		/// The color to paint with: a known or argb color as it is; a custom named color has no
		/// value here and gives <see cref="Color.Empty"/>.
		/// </summary>
		internal static Color GetActualColor(Color color)
		{
			if (color.IsNamedColor && !color.IsKnownColor && IsCustomColor(color.Name))
				return Color.Empty;

			return color;
		}

		/// <summary>The color to paint with for a value read from a library (a Color or a NamedColor).</summary>
		internal static object GetActualColor(object value)
		{
			NamedColor namedColor = value as NamedColor;

			if (null != namedColor)
				return GetActualColor(namedColor.Original);

			return value;
		}

		public override string ToString()
		{
			return this.original.Name;
		}
	}
}
