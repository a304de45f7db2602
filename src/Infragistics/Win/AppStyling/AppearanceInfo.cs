/*
 * Holds a sparse set of appearance property values for a style library: a flags word says which
 * properties are set, and a packed array holds one value for each set flag, lowest bit first.
 * Values come in from xml attributes (LoadAttribute), from another AppearanceInfo, or from an
 * AppearanceBase. They go out to xml (SaveAttributes), onto an AppearanceBase (Initialize), or as
 * a cached AppearanceData that the merge methods use. Within this class, every change to the
 * values after construction goes through SetProperty, which keeps flags and array in step and
 * drops the cached appearance. Named colors are stored as they are; GetProperty and the cache
 * resolve them to the color they paint with, while Initialize and SaveAttributes pass on the named
 * color itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Appearance values of a style library (a resource, or a role's state in a style set): the
	/// appearance properties set, their values packed in bit order (one value for each set bit of
	/// <see cref="AppearanceFlags"/>) and the color category the values belong to. In the xml each
	/// property is an attribute named as in <see cref="StyleUtilities"/> (backColor, fontBold, ...).
	/// </summary>
	internal class AppearanceInfo
	{
		/// <summary>
		/// Shared empty array for an info with no values. It is never written into, because
		/// SetProperty replaces an element in place only when the flag is already set, and then the
		/// array has an element for it.
		/// </summary>
		private static readonly object[] NoValues = new object[0];

		/// <summary>
		/// Which properties are set. The count of set bits must equal the length of
		/// appearanceValues, and the k-th lowest set bit owns element k.
		/// </summary>
		private AppearancePropFlags appearanceFlags;
		/// <summary>
		/// Packed values in bit order. For example, with bits 1 and 4 set and values [a, b], a is
		/// the value of bit 1 and b the value of bit 4.
		/// </summary>
		private object[] appearanceValues;
		private string colorCategory;
		/// <summary>
		/// Lazily built AppearanceData, kept as object so that null can mean not built yet.
		/// SetProperty resets it, so it never outlives a change made through this class.
		/// </summary>
		private object appearance;

		internal AppearanceInfo()
		{
			this.appearanceValues = NoValues;
		}

		/// <summary>
		/// The given array itself is kept, not copied, so it must hold exactly one value per set
		/// flag, in bit order; null stands for no values.
		/// </summary>
		internal AppearanceInfo(AppearancePropFlags appearanceFlags, object[] appearanceValues)
		{
			this.appearanceFlags = appearanceFlags;
			this.appearanceValues = appearanceValues ?? NoValues;
		}

		internal AppearancePropFlags AppearanceFlags
		{
			get { return this.appearanceFlags; }
		}

		internal object[] AppearanceValues
		{
			get { return this.appearanceValues; }
		}

		/// <summary>The color category of the values, or null for none.</summary>
		internal string ColorCategory
		{
			get { return this.colorCategory; }
			// An empty string is stored as null, so ShouldSerialize and SaveAttributes need only
			// test for null.
			set { this.colorCategory = string.IsNullOrEmpty(value) ? null : value; }
		}

		/// <summary>
		/// The value of the property (a custom named color as the color it paints with); for a
		/// property not set, its default value when <paramref name="returnDefault"/> is true, else
		/// null.
		/// </summary>
		internal object GetProperty(AppearancePropFlags property, bool returnDefault)
		{
			// A set property returns its stored value passed through NamedColor.GetActualColor, so
			// a custom named color comes back as the color it paints with.
			if ((this.appearanceFlags & property) != 0)
				return NamedColor.GetActualColor(this.GetStoredValue(property));

			return returnDefault ? StyleUtilities.GetDefaultValue(property) : null;
		}

		/// <summary>The value as the library holds it (a custom named color as the named color), or null.</summary>
		private object GetStoredValue(AppearancePropFlags property)
		{
			// The slot of the property is found from its bit among the set flags, following the
			// packing described on appearanceValues.
			if ((this.appearanceFlags & property) != 0)
				return this.appearanceValues[StyleUtilities.IndexOfBit((long)property, (long)this.appearanceFlags)];

			return null;
		}

		/// <summary>Sets one property (a single flag); a null value clears it.</summary>
		internal void SetProperty(AppearancePropFlags property, object value)
		{
			long bit = (long)property;
			long flags = (long)this.appearanceFlags;
			// The index is computed before the flags change. For a set bit it is the value's slot;
			// for an unset bit it is where the value is to be inserted to keep bit order. For
			// example, with bits 1 and 4 set and values [a, b], setting bit 2 to x inserts at
			// index 1, giving [a, x, b] with flags 7.
			int index = StyleUtilities.IndexOfBit(bit, flags);

			// Four cases. Set with a value replaces in place. Set with null removes the slot and
			// clears the bit. Unset with a value inserts and sets the bit. Unset with null changes
			// nothing.
			if ((flags & bit) != 0)
			{
				if (null != value)
				{
					this.appearanceValues[index] = value;
				}
				else
				{
					// Removing builds a new, shorter array, so the array length and the flag count
					// drop together.
					List<object> values = new List<object>(this.appearanceValues);
					values.RemoveAt(index);
					this.appearanceValues = values.ToArray();
					this.appearanceFlags = (AppearancePropFlags)(flags & ~bit);
				}
			}
			else if (null != value)
			{
				// Inserting also builds a new array one longer, then sets the bit, keeping the
				// count of flags equal to the array length.
				List<object> values = new List<object>(this.appearanceValues);
				values.Insert(index, value);
				this.appearanceValues = values.ToArray();
				this.appearanceFlags = (AppearancePropFlags)(flags | bit);
			}

			// The cached appearance is dropped on every call, even the no-op case, so
			// GetAppearance rebuilds it from the new values.
			this.appearance = null;
		}

		/// <summary>Copies the given properties of another appearance info into this one.</summary>
		internal void InitializeFrom(AppearanceInfo source, AppearancePropFlags properties)
		{
			// The category is copied directly rather than through the setter; it was already
			// normalised when the source stored it.
			this.colorCategory = source.colorCategory;

			// For each bit of properties, the source's stored value is copied. A bit the source
			// does not set yields null, which clears that property here, so the listed properties
			// end up matching the source exactly.
			StyleUtilities.IterateBitArrayHelper((long)properties, source, delegate(long bit, object context)
			{
				// GetStoredValue is used rather than GetProperty, so a named color is copied as
				// the named color and keeps its name.
				this.SetProperty((AppearancePropFlags)bit, source.GetStoredValue((AppearancePropFlags)bit));
			});
		}

		/// <summary>True when a property or the color category is set.</summary>
		internal virtual bool ShouldSerialize()
		{
			return 0 != this.appearanceFlags || null != this.colorCategory;
		}

		/// <summary>
		/// Takes the values of the appearance: each property the appearance sets, and none of
		/// the others.
		/// </summary>
		internal void InitializeFrom(AppearanceBase appearance)
		{
			// Every bit from 1 up to Cursor is visited. A property the appearance sets gets its
			// value, and any other property gets null, which clears it. Bits above Cursor are left
			// as they were.
			AppearancePropFlags nonDefault = appearance.NonDefaultSettings;

			for (long bit = 1; bit <= (long)AppearancePropFlags.Cursor; bit <<= 1)
			{
				AppearancePropFlags property = (AppearancePropFlags)bit;
				// A non-default property with no case in GetAppearanceValue also yields null and
				// so is cleared.
				object value = (nonDefault & property) != 0 ? GetAppearanceValue(appearance, property) : null;

				this.SetProperty(property, value);
			}
		}

		/// <summary>
		/// Reads the property of the appearance that matches a single flag; font properties are
		/// read from FontData. Returns null for a flag with no case.
		/// </summary>
		private static object GetAppearanceValue(AppearanceBase data, AppearancePropFlags property)
		{
			switch (property)
			{
				case AppearancePropFlags.BackColor: return data.BackColor;
				case AppearancePropFlags.BackColor2: return data.BackColor2;
				case AppearancePropFlags.BackColorDisabled: return data.BackColorDisabled;
				case AppearancePropFlags.BackColorDisabled2: return data.BackColorDisabled2;
				case AppearancePropFlags.BackColorAlpha: return data.BackColorAlpha;
				case AppearancePropFlags.BackHatchStyle: return data.BackHatchStyle;
				case AppearancePropFlags.BackGradientStyle: return data.BackGradientStyle;
				case AppearancePropFlags.BackGradientAlignment: return data.BackGradientAlignment;
				case AppearancePropFlags.ForeColor: return data.ForeColor;
				case AppearancePropFlags.ForeColorDisabled: return data.ForeColorDisabled;
				case AppearancePropFlags.ForegroundAlpha: return data.ForegroundAlpha;
				case AppearancePropFlags.BorderColor: return data.BorderColor;
				case AppearancePropFlags.BorderColor2: return data.BorderColor2;
				case AppearancePropFlags.BorderColor3DBase: return data.BorderColor3DBase;
				case AppearancePropFlags.BorderAlpha: return data.BorderAlpha;
				case AppearancePropFlags.TextHAlign: return data.TextHAlign;
				case AppearancePropFlags.TextVAlign: return data.TextVAlign;
				case AppearancePropFlags.TextTrimming: return data.TextTrimming;
				case AppearancePropFlags.ImageHAlign: return data.ImageHAlign;
				case AppearancePropFlags.ImageVAlign: return data.ImageVAlign;
				case AppearancePropFlags.Image: return data.Image;
				case AppearancePropFlags.ImageAlpha: return data.ImageAlpha;
				case AppearancePropFlags.ImageBackground: return data.ImageBackground;
				case AppearancePropFlags.ImageBackgroundAlpha: return data.ImageBackgroundAlpha;
				case AppearancePropFlags.ImageBackgroundOrigin: return data.ImageBackgroundOrigin;
				case AppearancePropFlags.ImageBackgroundStyle: return data.ImageBackgroundStyle;
				case AppearancePropFlags.ImageBackgroundStretchMargins: return data.ImageBackgroundStretchMargins;
				case AppearancePropFlags.ImageBackgroundDisabled: return data.ImageBackgroundDisabled;
				case AppearancePropFlags.AlphaLevel: return data.AlphaLevel;
				case AppearancePropFlags.ThemedElementAlpha: return data.ThemedElementAlpha;
				case AppearancePropFlags.FontName: return data.FontData.Name;
				case AppearancePropFlags.FontSize: return data.FontData.SizeInPoints;
				case AppearancePropFlags.FontBold: return data.FontData.Bold;
				case AppearancePropFlags.FontItalic: return data.FontData.Italic;
				case AppearancePropFlags.FontStrikeout: return data.FontData.Strikeout;
				case AppearancePropFlags.FontUnderline: return data.FontData.Underline;
				case AppearancePropFlags.Cursor: return data.Cursor;
			}

			return null;
		}

		/// <summary>
		/// The values as an appearance (custom named colors resolved to the color they paint
		/// with).
		/// </summary>
		internal AppearanceData GetAppearance()
		{
			// Built on first request and reused until SetProperty clears it.
			if (null == this.appearance)
				this.appearance = this.CreateAppearance();

			return (AppearanceData)this.appearance;
		}

		/// <summary>
		/// Sets the properties set here on the appearance (a custom named color as the named
		/// color, so that its name is kept).
		/// </summary>
		internal void Initialize(AppearanceBase appearance)
		{
			// Walks the bits from low to high, taking the next value for each set bit. This relies
			// on the values being packed in bit order. The loop stops once every set bit is
			// consumed or the values run out.
			long bits = (long)this.appearanceFlags;
			int index = 0;

			for (long bit = 1; bits != 0 && index < this.appearanceValues.Length; bit <<= 1)
			{
				if ((bits & bit) == 0)
					continue;

				// Clearing the handled bit lets the loop end as soon as bits reaches zero, without
				// visiting the higher bits.
				bits &= ~bit;
				object value = this.appearanceValues[index++];
				NamedColor namedColor = value as NamedColor;

				// A named color is handed over as its Original, so the appearance keeps the color
				// by name rather than as a plain color.
				if (null != namedColor)
					value = namedColor.Original;

				if (null != value)
					SetAppearanceValue(appearance, (AppearancePropFlags)bit, value);
			}
		}

		/// <summary>Merges the requested properties set here into the appearance.</summary>
		internal void MergeData(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// With nothing set, the merge is skipped, which also avoids building the cached
			// appearance.
			if (0 == this.appearanceFlags)
				return;

			AppearanceData source = this.GetAppearance();
			AppearanceData.Merge(ref appearance, ref source, ref requestedProps);
		}

		internal void MergeDataExclude(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps)
		{
			if (0 == this.appearanceFlags)
				return;

			AppearanceData source = this.GetAppearance();
			AppearanceData.MergeExclude(ref appearance, ref source, ref requestedProps, ref excludedProps);
		}

		internal void MergeDataInclude(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps)
		{
			if (0 == this.appearanceFlags)
				return;

			AppearanceData source = this.GetAppearance();
			AppearanceData.MergeInclude(ref appearance, ref source, ref requestedProps, ref includedProps);
		}

		/// <summary>
		/// Reads an attribute of the element: an appearance property, or the color category.
		/// Returns false for an attribute that is neither.
		/// </summary>
		internal bool LoadAttribute(string name, string value, StyleParseInfo info)
		{
			// The color category attribute is checked first, since it is not an appearance
			// property.
			if (name == StyleUtilities.CategoryTag)
			{
				this.ColorCategory = value;
				return true;
			}

			AppearancePropFlags property = StyleUtilities.GetAppearancePropFromAttribute(name);

			// Returning false tells the caller that the attribute belongs to neither this info nor
			// the category, so it can handle the attribute some other way.
			if (0 == property)
				return false;

			object parsed = info.ParseAppearanceValue(property, value);

			// When parsing yields null, the property is left as it was, yet the attribute still
			// counts as read and true is returned.
			if (null != parsed)
				this.SetProperty(property, parsed);

			return true;
		}

		/// <summary>Writes the color category and the properties set, as attributes.</summary>
		internal void SaveAttributes(StyleSaveInfo info)
		{
			// The category is written before the properties, and only when set; the setter has
			// already turned an empty category into null.
			if (null != this.colorCategory)
				info.Writer.WriteAttributeString(StyleUtilities.CategoryTag, this.colorCategory);

			// Properties are written in the order of AttributeNames, lowest bit first. Stored
			// values are used, so a named color is saved as the named color.
			foreach (KeyValuePair<string, AppearancePropFlags> pair in AttributeNames)
			{
				if ((this.appearanceFlags & pair.Value) != 0)
					info.WriteAttribute(pair.Key, this.GetStoredValue(pair.Value));
			}
		}

		/// <summary>The attribute of each appearance property, in bit order.</summary>
		private static List<KeyValuePair<string, AppearancePropFlags>> AttributeNames
		{
			get
			{
				// The list is built on first use and then shared by every instance.
				if (null == attributeNames)
				{
					List<KeyValuePair<string, AppearancePropFlags>> names = new List<KeyValuePair<string, AppearancePropFlags>>();

					for (long bit = 1; bit <= (long)AppearancePropFlags.Cursor; bit <<= 1)
					{
						string name = GetAttributeName((AppearancePropFlags)bit);

						// A bit with no attribute name is left out of the list, so it is never
						// saved even when set.
						if (null != name)
							names.Add(new KeyValuePair<string, AppearancePropFlags>(name, (AppearancePropFlags)bit));
					}

					attributeNames = names;
				}

				return attributeNames;
			}
		}

		private static List<KeyValuePair<string, AppearancePropFlags>> attributeNames;

		/// <summary>
		/// Maps a single flag to the xml attribute name from StyleUtilities, or to null when the
		/// flag has none.
		/// </summary>
		private static string GetAttributeName(AppearancePropFlags property)
		{
			switch (property)
			{
				case AppearancePropFlags.BackColor: return StyleUtilities.BackColorTag;
				case AppearancePropFlags.BackColor2: return StyleUtilities.BackColor2Tag;
				case AppearancePropFlags.BackColorDisabled: return StyleUtilities.BackColorDisabledTag;
				case AppearancePropFlags.BackColorDisabled2: return StyleUtilities.BackColorDisabled2Tag;
				case AppearancePropFlags.BackColorAlpha: return StyleUtilities.BackColorAlphaTag;
				case AppearancePropFlags.BackHatchStyle: return StyleUtilities.BackHatchStyleTag;
				case AppearancePropFlags.BackGradientStyle: return StyleUtilities.BackGradientStyleTag;
				case AppearancePropFlags.BackGradientAlignment: return StyleUtilities.BackGradientAlignmentTag;
				case AppearancePropFlags.ForeColor: return StyleUtilities.ForeColorTag;
				case AppearancePropFlags.ForeColorDisabled: return StyleUtilities.ForeColorDisabledTag;
				case AppearancePropFlags.ForegroundAlpha: return StyleUtilities.ForegroundAlphaTag;
				case AppearancePropFlags.BorderColor: return StyleUtilities.BorderColorTag;
				case AppearancePropFlags.BorderColor2: return StyleUtilities.BorderColor2Tag;
				case AppearancePropFlags.BorderColor3DBase: return StyleUtilities.BorderColor3DBaseTag;
				case AppearancePropFlags.BorderAlpha: return StyleUtilities.BorderAlphaTag;
				case AppearancePropFlags.TextHAlign: return StyleUtilities.TextHAlignTag;
				case AppearancePropFlags.TextVAlign: return StyleUtilities.TextVAlignTag;
				case AppearancePropFlags.TextTrimming: return StyleUtilities.TextTrimmingTag;
				case AppearancePropFlags.ImageHAlign: return StyleUtilities.ImageHAlignTag;
				case AppearancePropFlags.ImageVAlign: return StyleUtilities.ImageVAlignTag;
				case AppearancePropFlags.Image: return StyleUtilities.ImageTag;
				case AppearancePropFlags.ImageAlpha: return StyleUtilities.ImageAlphaTag;
				case AppearancePropFlags.ImageBackground: return StyleUtilities.ImageBackgroundTag;
				case AppearancePropFlags.ImageBackgroundAlpha: return StyleUtilities.ImageBackgroundAlphaTag;
				case AppearancePropFlags.ImageBackgroundOrigin: return StyleUtilities.ImageBackgroundOriginTag;
				case AppearancePropFlags.ImageBackgroundStyle: return StyleUtilities.ImageBackgroundStyleTag;
				case AppearancePropFlags.ImageBackgroundStretchMargins: return StyleUtilities.ImageBackgroundStretchTag;
				case AppearancePropFlags.ImageBackgroundDisabled: return StyleUtilities.ImageBackgroundDisabledTag;
				case AppearancePropFlags.AlphaLevel: return StyleUtilities.AlphaLevelTag;
				case AppearancePropFlags.ThemedElementAlpha: return StyleUtilities.ThemedElementAlphaTag;
				case AppearancePropFlags.FontName: return StyleUtilities.FontNameTag;
				case AppearancePropFlags.FontSize: return StyleUtilities.FontSizeTag;
				case AppearancePropFlags.FontBold: return StyleUtilities.FontBoldTag;
				case AppearancePropFlags.FontItalic: return StyleUtilities.FontItalicTag;
				case AppearancePropFlags.FontStrikeout: return StyleUtilities.FontStrikeoutTag;
				case AppearancePropFlags.FontUnderline: return StyleUtilities.FontUnderlineTag;
				case AppearancePropFlags.Cursor: return StyleUtilities.CursorTag;
			}

			return null;
		}

		/// <summary>
		/// Same walk as Initialize, but each value goes through NamedColor.GetActualColor, so the
		/// cache holds the color a named color paints with.
		/// </summary>
		private AppearanceData CreateAppearance()
		{
			AppearanceData data = new AppearanceData();
			long bits = (long)this.appearanceFlags;
			int index = 0;

			for (long bit = 1; bits != 0 && index < this.appearanceValues.Length; bit <<= 1)
			{
				if ((bits & bit) == 0)
					continue;

				bits &= ~bit;
				// index advances even when the resolved value is null, so later values stay lined
				// up with their bits.
				object value = NamedColor.GetActualColor(this.appearanceValues[index++]);

				if (null != value)
					SetAppearanceValue(ref data, (AppearancePropFlags)bit, value);
			}

			return data;
		}

		/// <summary>
		/// Each stored value is cast to the field's type. A value of another type, such as a boxed
		/// int for AlphaLevel (which needs a short) or a double for FontSize (which needs a float),
		/// throws InvalidCastException. Image is assigned without a cast.
		/// </summary>
		private static void SetAppearanceValue(ref AppearanceData data, AppearancePropFlags property, object value)
		{
			switch (property)
			{
				case AppearancePropFlags.BackColor: data.BackColor = (Color)value; break;
				case AppearancePropFlags.BackColor2: data.BackColor2 = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled: data.BackColorDisabled = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled2: data.BackColorDisabled2 = (Color)value; break;
				case AppearancePropFlags.BackColorAlpha: data.BackColorAlpha = (Alpha)value; break;
				case AppearancePropFlags.BackHatchStyle: data.BackHatchStyle = (BackHatchStyle)value; break;
				case AppearancePropFlags.BackGradientStyle: data.BackGradientStyle = (GradientStyle)value; break;
				case AppearancePropFlags.BackGradientAlignment: data.BackGradientAlignment = (GradientAlignment)value; break;
				case AppearancePropFlags.ForeColor: data.ForeColor = (Color)value; break;
				case AppearancePropFlags.ForeColorDisabled: data.ForeColorDisabled = (Color)value; break;
				case AppearancePropFlags.ForegroundAlpha: data.ForegroundAlpha = (Alpha)value; break;
				case AppearancePropFlags.BorderColor: data.BorderColor = (Color)value; break;
				case AppearancePropFlags.BorderColor2: data.BorderColor2 = (Color)value; break;
				case AppearancePropFlags.BorderColor3DBase: data.BorderColor3DBase = (Color)value; break;
				case AppearancePropFlags.BorderAlpha: data.BorderAlpha = (Alpha)value; break;
				case AppearancePropFlags.TextHAlign: data.TextHAlign = (HAlign)value; break;
				case AppearancePropFlags.TextVAlign: data.TextVAlign = (VAlign)value; break;
				case AppearancePropFlags.TextTrimming: data.TextTrimming = (TextTrimming)value; break;
				case AppearancePropFlags.ImageHAlign: data.ImageHAlign = (HAlign)value; break;
				case AppearancePropFlags.ImageVAlign: data.ImageVAlign = (VAlign)value; break;
				case AppearancePropFlags.Image: data.Image = value; break;
				case AppearancePropFlags.ImageAlpha: data.ImageAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageBackground: data.ImageBackground = (Image)value; break;
				case AppearancePropFlags.ImageBackgroundAlpha: data.ImageBackgroundAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageBackgroundOrigin: data.ImageBackgroundOrigin = (ImageBackgroundOrigin)value; break;
				case AppearancePropFlags.ImageBackgroundStyle: data.ImageBackgroundStyle = (ImageBackgroundStyle)value; break;
				case AppearancePropFlags.ImageBackgroundStretchMargins: data.ImageBackgroundStretchMargins = (ImageBackgroundStretchMargins)value; break;
				case AppearancePropFlags.ImageBackgroundDisabled: data.ImageBackgroundDisabled = (Image)value; break;
				case AppearancePropFlags.AlphaLevel: data.AlphaLevel = (short)value; break;
				case AppearancePropFlags.ThemedElementAlpha: data.ThemedElementAlpha = (Alpha)value; break;
				case AppearancePropFlags.FontName: data.FontData.Name = (string)value; break;
				case AppearancePropFlags.FontSize: data.FontData.SizeInPoints = (float)value; break;
				case AppearancePropFlags.FontBold: data.FontData.Bold = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontItalic: data.FontData.Italic = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontStrikeout: data.FontData.Strikeout = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontUnderline: data.FontData.Underline = (DefaultableBoolean)value; break;
				case AppearancePropFlags.Cursor: data.Cursor = (Cursor)value; break;
			}
		}

		/// <summary>
		/// Same mapping as the overload above, applied to an AppearanceBase; a property added to
		/// one switch must also be added to the other.
		/// </summary>
		private static void SetAppearanceValue(AppearanceBase data, AppearancePropFlags property, object value)
		{
			switch (property)
			{
				case AppearancePropFlags.BackColor: data.BackColor = (Color)value; break;
				case AppearancePropFlags.BackColor2: data.BackColor2 = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled: data.BackColorDisabled = (Color)value; break;
				case AppearancePropFlags.BackColorDisabled2: data.BackColorDisabled2 = (Color)value; break;
				case AppearancePropFlags.BackColorAlpha: data.BackColorAlpha = (Alpha)value; break;
				case AppearancePropFlags.BackHatchStyle: data.BackHatchStyle = (BackHatchStyle)value; break;
				case AppearancePropFlags.BackGradientStyle: data.BackGradientStyle = (GradientStyle)value; break;
				case AppearancePropFlags.BackGradientAlignment: data.BackGradientAlignment = (GradientAlignment)value; break;
				case AppearancePropFlags.ForeColor: data.ForeColor = (Color)value; break;
				case AppearancePropFlags.ForeColorDisabled: data.ForeColorDisabled = (Color)value; break;
				case AppearancePropFlags.ForegroundAlpha: data.ForegroundAlpha = (Alpha)value; break;
				case AppearancePropFlags.BorderColor: data.BorderColor = (Color)value; break;
				case AppearancePropFlags.BorderColor2: data.BorderColor2 = (Color)value; break;
				case AppearancePropFlags.BorderColor3DBase: data.BorderColor3DBase = (Color)value; break;
				case AppearancePropFlags.BorderAlpha: data.BorderAlpha = (Alpha)value; break;
				case AppearancePropFlags.TextHAlign: data.TextHAlign = (HAlign)value; break;
				case AppearancePropFlags.TextVAlign: data.TextVAlign = (VAlign)value; break;
				case AppearancePropFlags.TextTrimming: data.TextTrimming = (TextTrimming)value; break;
				case AppearancePropFlags.ImageHAlign: data.ImageHAlign = (HAlign)value; break;
				case AppearancePropFlags.ImageVAlign: data.ImageVAlign = (VAlign)value; break;
				case AppearancePropFlags.Image: data.Image = value; break;
				case AppearancePropFlags.ImageAlpha: data.ImageAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageBackground: data.ImageBackground = (Image)value; break;
				case AppearancePropFlags.ImageBackgroundAlpha: data.ImageBackgroundAlpha = (Alpha)value; break;
				case AppearancePropFlags.ImageBackgroundOrigin: data.ImageBackgroundOrigin = (ImageBackgroundOrigin)value; break;
				case AppearancePropFlags.ImageBackgroundStyle: data.ImageBackgroundStyle = (ImageBackgroundStyle)value; break;
				case AppearancePropFlags.ImageBackgroundStretchMargins: data.ImageBackgroundStretchMargins = (ImageBackgroundStretchMargins)value; break;
				case AppearancePropFlags.ImageBackgroundDisabled: data.ImageBackgroundDisabled = (Image)value; break;
				case AppearancePropFlags.AlphaLevel: data.AlphaLevel = (short)value; break;
				case AppearancePropFlags.ThemedElementAlpha: data.ThemedElementAlpha = (Alpha)value; break;
				case AppearancePropFlags.FontName: data.FontData.Name = (string)value; break;
				case AppearancePropFlags.FontSize: data.FontData.SizeInPoints = (float)value; break;
				case AppearancePropFlags.FontBold: data.FontData.Bold = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontItalic: data.FontData.Italic = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontStrikeout: data.FontData.Strikeout = (DefaultableBoolean)value; break;
				case AppearancePropFlags.FontUnderline: data.FontData.Underline = (DefaultableBoolean)value; break;
				case AppearancePropFlags.Cursor: data.Cursor = (Cursor)value; break;
			}
		}
	}
}
