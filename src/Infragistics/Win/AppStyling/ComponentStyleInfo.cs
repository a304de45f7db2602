/*
 * Holds the component-level settings of a style set and moves them between xml and memory. Each
 * enum setting starts at its Default value and each glyph info at null, and that value means "not
 * set" everywhere: IsEmpty, Merge and SaveAttributes all test the same markers, so a new setting
 * must be added to each of them and to InitializeFrom. Create builds an info from a componentStyle
 * element. It passes every attribute to LoadAttribute and every properties child to the inherited
 * LoadProperties. Save writes the element back, with the attributes before the properties. Merge
 * fills only the settings still unset here, so when several infos are merged in turn, the earliest
 * one to set a value keeps it.
 */
using System;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// What a style set gives a component (a control styled as a whole): resolution order, view,
	/// button and header style, use of OS themes and flat mode, check box and radio button
	/// glyphs, and its custom properties. In the xml these are the attributes (resolutionOrder,
	/// viewStyle, ...) and the properties of a <c>componentStyle</c> element; a style set carries
	/// the same settings for every component it styles.
	/// </summary>
	internal class ComponentStyleInfo : CustomPropertyInfo
	{
		/// <summary>
		/// One shared instance built with every setting unset.
		/// </summary>
		internal static readonly ComponentStyleInfo Empty = new ComponentStyleInfo();

		/// <summary>
		/// Default marks an enum setting as unset, so a value parsed as Default cannot be told
		/// apart from one never given.
		/// </summary>
		private ResolutionOrder resolutionOrder = ResolutionOrder.Default;
		private ViewStyle viewStyle = ViewStyle.Default;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private HeaderStyle headerStyle = HeaderStyle.Default;
		private DefaultableBoolean useOsThemes = DefaultableBoolean.Default;
		private DefaultableBoolean useFlatMode = DefaultableBoolean.Default;
		/// <summary>
		/// Null marks a glyph as unset, playing the role Default plays for the enum settings.
		/// </summary>
		private GlyphInfoBase checkBoxGlyphInfo;
		private GlyphInfoBase radioButtonGlyphInfo;

		internal ComponentStyleInfo()
		{
		}

		internal ResolutionOrder ResolutionOrder
		{
			get { return this.resolutionOrder; }
			set { this.resolutionOrder = value; }
		}

		internal ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set { this.viewStyle = value; }
		}

		internal UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { this.buttonStyle = value; }
		}

		internal HeaderStyle HeaderStyle
		{
			get { return this.headerStyle; }
			set { this.headerStyle = value; }
		}

		internal DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set { this.useOsThemes = value; }
		}

		internal DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set { this.useFlatMode = value; }
		}

		internal GlyphInfoBase CheckBoxGlyphInfo
		{
			get { return this.checkBoxGlyphInfo; }
			set { this.checkBoxGlyphInfo = value; }
		}

		internal GlyphInfoBase RadioButtonGlyphInfo
		{
			get { return this.radioButtonGlyphInfo; }
			set { this.radioButtonGlyphInfo = value; }
		}

		/// <summary>True when nothing is set.</summary>
		internal bool IsEmpty
		{
			get
			{
				// HasCustomProperties is part of the test, so an info holding only custom
				// properties is still treated as non-empty and gets saved.
				return this.resolutionOrder == ResolutionOrder.Default &&
					this.viewStyle == ViewStyle.Default &&
					this.buttonStyle == UIElementButtonStyle.Default &&
					this.headerStyle == HeaderStyle.Default &&
					this.useOsThemes == DefaultableBoolean.Default &&
					this.useFlatMode == DefaultableBoolean.Default &&
					null == this.checkBoxGlyphInfo &&
					null == this.radioButtonGlyphInfo &&
					!this.HasCustomProperties;
			}
		}

		/// <summary>True when any setting is set.</summary>
		internal override bool ShouldSerialize()
		{
			return !this.IsEmpty;
		}

		/// <summary>
		/// Takes the settings of the other info that are not set here (the info merged first
		/// wins).
		/// </summary>
		internal void Merge(ComponentStyleInfo other)
		{
			// A null info leaves this one unchanged.
			if (null == other)
				return;

			// If this info's resolution order is Default and the other's is set, the other's value
			// is taken. A value already set here is kept whatever the other holds.
			if (this.resolutionOrder == ResolutionOrder.Default)
				this.resolutionOrder = other.resolutionOrder;
			if (this.viewStyle == ViewStyle.Default)
				this.viewStyle = other.viewStyle;
			if (this.buttonStyle == UIElementButtonStyle.Default)
				this.buttonStyle = other.buttonStyle;
			if (this.headerStyle == HeaderStyle.Default)
				this.headerStyle = other.headerStyle;
			if (this.useOsThemes == DefaultableBoolean.Default)
				this.useOsThemes = other.useOsThemes;
			if (this.useFlatMode == DefaultableBoolean.Default)
				this.useFlatMode = other.useFlatMode;
			if (null == this.checkBoxGlyphInfo)
				this.checkBoxGlyphInfo = other.checkBoxGlyphInfo;
			if (null == this.radioButtonGlyphInfo)
				this.radioButtonGlyphInfo = other.radioButtonGlyphInfo;

			// The custom properties are merged by the base after the fixed settings, using its own
			// rules.
			base.Merge(other);
		}

		/// <summary>Copies every setting of another info into this one.</summary>
		protected void InitializeFrom(ComponentStyleInfo source)
		{
			this.resolutionOrder = source.resolutionOrder;
			this.viewStyle = source.viewStyle;
			this.buttonStyle = source.buttonStyle;
			this.headerStyle = source.headerStyle;
			this.useOsThemes = source.useOsThemes;
			this.useFlatMode = source.useFlatMode;
			// The glyph infos are reference types (they are cast with "as"), so the copy and the
			// source share the same glyph objects.
			this.checkBoxGlyphInfo = source.checkBoxGlyphInfo;
			this.radioButtonGlyphInfo = source.radioButtonGlyphInfo;

			// The base copies the custom properties.
			base.InitializeFrom(source);
		}

		/// <summary>A copy of the settings.</summary>
		internal ComponentStyleInfo Clone()
		{
			ComponentStyleInfo clone = new ComponentStyleInfo();
			// Clone depends on InitializeFrom, so any setting InitializeFrom skips is lost in the
			// copy.
			clone.InitializeFrom(this);
			return clone;
		}

		/// <summary>Reads a component setting attribute; false for an attribute that is none.</summary>
		internal bool LoadAttribute(string name, string value, StyleParseInfo info)
		{
			object parsed;

			switch (name)
			{
				case StyleUtilities.ResolutionOrderTag:
					// A null parse result keeps the current setting. The attribute still counts as
					// recognised, so true is returned.
					parsed = info.ParseEnum(ResolutionOrder.Default, value);
					if (null != parsed)
						this.resolutionOrder = (ResolutionOrder)parsed;
					return true;
				case StyleUtilities.ViewStyleTag:
					parsed = info.ParseEnum(ViewStyle.Default, value);
					if (null != parsed)
						this.viewStyle = (ViewStyle)parsed;
					return true;
				case StyleUtilities.ButtonStyleTag:
					parsed = info.ParseEnum(UIElementButtonStyle.Default, value);
					if (null != parsed)
						this.buttonStyle = (UIElementButtonStyle)parsed;
					return true;
				case StyleUtilities.HeaderStyleTag:
					parsed = info.ParseEnum(HeaderStyle.Default, value);
					if (null != parsed)
						this.headerStyle = (HeaderStyle)parsed;
					return true;
				case StyleUtilities.UseOsThemesTag:
					parsed = info.ParseEnum(DefaultableBoolean.Default, value);
					if (null != parsed)
						this.useOsThemes = (DefaultableBoolean)parsed;
					return true;
				case StyleUtilities.UseFlatModeTag:
					parsed = info.ParseEnum(DefaultableBoolean.Default, value);
					if (null != parsed)
						this.useFlatMode = (DefaultableBoolean)parsed;
					return true;
				case StyleUtilities.CheckBoxGlyphInfoTag:
					// The parse result replaces the glyph outright, so a value that does not yield
					// a GlyphInfoBase sets it back to null.
					this.checkBoxGlyphInfo = info.ParseGlyphInfo(value) as GlyphInfoBase;
					return true;
				case StyleUtilities.RadioButtonGlyphInfoTag:
					this.radioButtonGlyphInfo = info.ParseGlyphInfo(value) as GlyphInfoBase;
					return true;
			}

			// False tells the caller that the name is not a component setting.
			return false;
		}

		/// <summary>Writes the settings that are set, as attributes.</summary>
		internal void SaveAttributes(StyleSaveInfo info)
		{
			if (this.resolutionOrder != ResolutionOrder.Default)
				info.WriteAttribute(StyleUtilities.ResolutionOrderTag, this.resolutionOrder);
			if (this.viewStyle != ViewStyle.Default)
				info.WriteAttribute(StyleUtilities.ViewStyleTag, this.viewStyle);
			if (this.buttonStyle != UIElementButtonStyle.Default)
				info.WriteAttribute(StyleUtilities.ButtonStyleTag, this.buttonStyle);
			if (this.headerStyle != HeaderStyle.Default)
				info.WriteAttribute(StyleUtilities.HeaderStyleTag, this.headerStyle);
			if (this.useOsThemes != DefaultableBoolean.Default)
				info.WriteAttribute(StyleUtilities.UseOsThemesTag, this.useOsThemes);
			if (this.useFlatMode != DefaultableBoolean.Default)
				info.WriteAttribute(StyleUtilities.UseFlatModeTag, this.useFlatMode);
			if (null != this.checkBoxGlyphInfo)
				info.WriteAttribute(StyleUtilities.CheckBoxGlyphInfoTag, this.checkBoxGlyphInfo);
			if (null != this.radioButtonGlyphInfo)
				info.WriteAttribute(StyleUtilities.RadioButtonGlyphInfoTag, this.radioButtonGlyphInfo);
		}

		/// <summary>Reads a componentStyle element (its name is read by the style set).</summary>
		internal static ComponentStyleInfo Create(XmlElement element, StyleParseInfo info)
		{
			ComponentStyleInfo componentStyle = new ComponentStyleInfo();

			// LoadAttribute's result is ignored here, so attributes that are not settings, such as
			// the name, are skipped without error.
			foreach (XmlAttribute attribute in element.Attributes)
				componentStyle.LoadAttribute(attribute.LocalName, attribute.Value, info);

			foreach (XmlNode node in element.ChildNodes)
			{
				// Only child elements named by PropertiesTag are read; text, comments and other
				// elements are skipped.
				if (node is XmlElement && node.LocalName == StyleUtilities.PropertiesTag)
					componentStyle.LoadProperties((XmlElement)node, info);
			}

			return componentStyle;
		}

		/// <summary>Writes the componentStyle element under the component's name.</summary>
		internal void Save(StyleSaveInfo info, string name)
		{
			// An empty info writes nothing unless the save info asks for empty elements.
			if (this.IsEmpty && !info.SaveEmptyElements)
				return;

			info.Writer.WriteStartElement(StyleUtilities.ComponentStyleTag);
			// Every attribute has to be written before SaveProperties adds child content, because
			// XmlWriter accepts no attributes once an element has content.
			info.Writer.WriteAttributeString(StyleUtilities.NameTag, name);
			this.SaveAttributes(info);
			this.SaveProperties(info);
			info.Writer.WriteEndElement();
		}
	}
}
