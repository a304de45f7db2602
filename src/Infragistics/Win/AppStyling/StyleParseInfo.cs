using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The state of one read of a style library stream: the load option (whether a bad value
	/// throws or is dropped), the library the values are interned in, the categories to read and
	/// the name of the resource element read last.
	/// </summary>
	internal class StyleParseInfo
	{
		private StyleLoadOption loadOption;
		private StyleLibraryInfo library;
		private StyleLibraryCategories categories;
		private string resourceName;

		internal StyleParseInfo(StyleLoadOption loadOption, StyleLibraryInfo library)
			: this(loadOption, library, StyleLibraryCategories.All)
		{
		}

		internal StyleParseInfo(StyleLoadOption loadOption, StyleLibraryInfo library, StyleLibraryCategories categories)
		{
			this.loadOption = loadOption;
			this.library = library;
			this.categories = categories;
		}

		/// <summary>
		/// True when the stream is validated: a value or name that is not valid throws. Without
		/// validation (<see cref="StyleLoadOption.None"/>) it is dropped and the read goes on.
		/// </summary>
		internal bool CanThrowExceptions
		{
			get { return this.loadOption != StyleLoadOption.None; }
		}

		internal StyleLoadOption LoadOption
		{
			get { return this.loadOption; }
		}

		internal StyleLibraryInfo Library
		{
			get { return this.library; }
		}

		internal StyleLibraryCategories Categories
		{
			get { return this.categories; }
		}

		/// <summary>The name of the resource element read last (set by <see cref="ResourceInfo.Create"/>).</summary>
		internal string ResourceName
		{
			get { return this.resourceName; }
			set { this.resourceName = value; }
		}

		/// <summary>
		/// Parses the name of a member of the enum of <paramref name="defaultValue"/>. Returns null
		/// for an empty or unknown name when not validating.
		/// </summary>
		internal object ParseEnum(Enum defaultValue, string value)
		{
			return this.Parse(delegate { return StyleUtilities.ParseEnum(defaultValue.GetType(), value); }, value);
		}

		/// <summary>Parses a color (a color name, a custom named color or the color converter's form).</summary>
		internal object ParseColor(string value)
		{
			return this.Parse(delegate { return StyleUtilities.ParseColor(value); }, value);
		}

		/// <summary>Parses the text of a boolean.</summary>
		internal object ParseBool(string value)
		{
			return this.Parse(delegate { return StyleUtilities.ParseBool(value); }, value);
		}

		/// <summary>Parses the glyph info a component style names.</summary>
		internal object ParseGlyphInfo(string value)
		{
			return this.Parse(delegate { return StyleUtilities.ParseGlyphInfo(value); }, value);
		}

		/// <summary>
		/// Parses the value of an appearance property from its xml text into the type the
		/// <see cref="AppearanceData"/> property of the flag takes.
		/// </summary>
		internal object ParseAppearanceValue(AppearancePropFlags property, string value)
		{
			return this.Parse(delegate { return ParseAppearanceValueImpl(property, value); }, value);
		}

		/// <summary>
		/// Interns the value in the library so that equal values read from the stream share one
		/// instance.
		/// </summary>
		internal object StoreValue(object value)
		{
			if (null != this.library)
				return this.library.StoreValue(value);

			return value;
		}

		private delegate object ParseCallback();

		private object Parse(ParseCallback callback, string value)
		{
			if (string.IsNullOrEmpty(value))
				return null;

			try
			{
				return this.StoreValue(callback());
			}
			catch (Exception)
			{
				if (this.CanThrowExceptions)
					throw;

				return null;
			}
		}

		private static object ParseAppearanceValueImpl(AppearancePropFlags property, string value)
		{
			switch (property)
			{
				case AppearancePropFlags.BackColor:
				case AppearancePropFlags.BackColor2:
				case AppearancePropFlags.BackColorDisabled:
				case AppearancePropFlags.BackColorDisabled2:
				case AppearancePropFlags.ForeColor:
				case AppearancePropFlags.ForeColorDisabled:
				case AppearancePropFlags.BorderColor:
				case AppearancePropFlags.BorderColor2:
				case AppearancePropFlags.BorderColor3DBase:
					return StyleUtilities.ParseColor(value);

				case AppearancePropFlags.BackColorAlpha:
				case AppearancePropFlags.ForegroundAlpha:
				case AppearancePropFlags.BorderAlpha:
				case AppearancePropFlags.ImageAlpha:
				case AppearancePropFlags.ImageBackgroundAlpha:
				case AppearancePropFlags.ThemedElementAlpha:
					return StyleUtilities.ParseEnum(typeof(Alpha), value);

				case AppearancePropFlags.BackHatchStyle:
					return StyleUtilities.ParseEnum(typeof(BackHatchStyle), value);
				case AppearancePropFlags.BackGradientStyle:
					return StyleUtilities.ParseEnum(typeof(GradientStyle), value);
				case AppearancePropFlags.BackGradientAlignment:
					return StyleUtilities.ParseEnum(typeof(GradientAlignment), value);
				case AppearancePropFlags.TextHAlign:
				case AppearancePropFlags.ImageHAlign:
					return StyleUtilities.ParseEnum(typeof(HAlign), value);
				case AppearancePropFlags.TextVAlign:
				case AppearancePropFlags.ImageVAlign:
					return StyleUtilities.ParseEnum(typeof(VAlign), value);
				case AppearancePropFlags.TextTrimming:
					return StyleUtilities.ParseEnum(typeof(TextTrimming), value);
				case AppearancePropFlags.ImageBackgroundOrigin:
					return StyleUtilities.ParseEnum(typeof(ImageBackgroundOrigin), value);
				case AppearancePropFlags.ImageBackgroundStyle:
					return StyleUtilities.ParseEnum(typeof(ImageBackgroundStyle), value);
				case AppearancePropFlags.FontBold:
				case AppearancePropFlags.FontItalic:
				case AppearancePropFlags.FontStrikeout:
				case AppearancePropFlags.FontUnderline:
					return StyleUtilities.ParseEnum(typeof(DefaultableBoolean), value);

				case AppearancePropFlags.Image:
				case AppearancePropFlags.ImageBackground:
				case AppearancePropFlags.ImageBackgroundDisabled:
					return StyleUtilities.ParseImage(value);

				case AppearancePropFlags.ImageBackgroundStretchMargins:
					return StyleUtilities.ParseStretchMargins(value);
				case AppearancePropFlags.AlphaLevel:
					return StyleUtilities.ParseShort(value);
				case AppearancePropFlags.FontName:
					return value;
				case AppearancePropFlags.FontSize:
					return StyleUtilities.ParseFloat(value);
				case AppearancePropFlags.Cursor:
					return StyleUtilities.ParseCursor(value);
			}

			return null;
		}
	}
}
