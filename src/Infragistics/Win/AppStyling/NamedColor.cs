using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A color a style library gives by a name that System.Drawing does not know (a custom named
	/// color). It keeps the name through a load and save; a name this process has no value for
	/// resolves to no color (<see cref="Color.Empty"/>), so the property counts as not set. The
	/// colors of the <see cref="NamedColorGroup"/>s have values: the colors of the matching color
	/// tables, named "&lt;group&gt;.&lt;property&gt;" (for example "Office2003.ToolbarBackColor").
	/// </summary>
	internal sealed class NamedColor
	{
		private static readonly Dictionary<string, NamedColor> namedColors = new Dictionary<string, NamedColor>(StringComparer.Ordinal);
		private static readonly object SyncObject = new object();
		private static Dictionary<string, Color> groupColors;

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
			{
				Color value;
				return GroupColors.TryGetValue(color.Name, out value) ? value : Color.Empty;
			}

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

		/// <summary>The named color of a group with the specified name; <see cref="Color.Empty"/> for any other name.</summary>
		internal static Color GetColor(string name)
		{
			return name != null && GroupColors.ContainsKey(name) ? Color.FromName(name) : Color.Empty;
		}

		/// <summary>The named colors of a group, in the order of their color table's properties.</summary>
		internal static Color[] GetColors(NamedColorGroup group)
		{
			string prefix = GetPrefix(group) + ".";
			List<Color> colors = new List<Color>();

			foreach (string name in GroupColors.Keys)
			{
				if (name.StartsWith(prefix, StringComparison.Ordinal))
					colors.Add(Color.FromName(name));
			}

			return colors.ToArray();
		}

		private static string GetPrefix(NamedColorGroup group)
		{
			switch (group)
			{
				case NamedColorGroup.OfficeXp:
					return "OfficeXp";
				case NamedColorGroup.VisualStudio2005:
					return "VS2005";
				case NamedColorGroup.Office2007:
					return "Office2007";
				default:
					return "Office2003";
			}
		}

		/// <summary>The values of the groups' named colors, read from their color tables on first use.</summary>
		private static Dictionary<string, Color> GroupColors
		{
			get
			{
				lock (SyncObject)
				{
					if (groupColors == null)
					{
						Dictionary<string, Color> colors = new Dictionary<string, Color>(StringComparer.Ordinal);
						AddColors(colors, NamedColorGroup.Office2003, Office2003ColorTable.Colors, BindingFlags.Instance);
						AddColors(colors, NamedColorGroup.OfficeXp, null, BindingFlags.Static);
						AddColors(colors, NamedColorGroup.VisualStudio2005, VisualStudio2005ColorTable.Colors, BindingFlags.Instance);
						AddColors(colors, NamedColorGroup.Office2007, Office2007ColorTable.Colors, BindingFlags.Instance);
						groupColors = colors;
					}

					return groupColors;
				}
			}
		}

		private static void AddColors(Dictionary<string, Color> colors, NamedColorGroup group, object table, BindingFlags flags)
		{
			Type type = table != null ? table.GetType() : typeof(Infragistics.Shared.XPItemColor);
			string prefix = GetPrefix(group) + ".";

			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | flags))
			{
				if (property.PropertyType == typeof(Color) && property.CanRead && property.GetIndexParameters().Length == 0)
					colors[prefix + property.Name] = (Color)property.GetValue(table, null);
			}
		}

		public override string ToString()
		{
			return this.original.Name;
		}
	}

	/// <summary>
	/// The groups of named colors the color selector offers, each the colors of one look's color table.
	/// </summary>
	internal enum NamedColorGroup
	{
		Office2003,
		OfficeXp,
		VisualStudio2005,
		Office2007
	}
}
