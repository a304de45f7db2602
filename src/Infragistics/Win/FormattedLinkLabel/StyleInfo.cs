namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Data;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using System.Diagnostics;
    using Infragistics.Win;
    using System.Collections.Generic;
    using Flags = System.Windows.Forms.Border3DSide;


    /// <summary>
    /// Aggregates appearance, margins, padding, width, float type and vertical/horizontal alignment attributes that correspond to those accepted by the tag element attribute &quot;style&quot;
    /// </summary>
    public class StyleInfo
    {
        
        #region Private Impl
        /// <summary>
        /// Backing arrays for InheritedAttributes and AllAttributes. Each stays null until its
        /// property is first read, and that read fills it.
        /// </summary>
        private static string[] INHERITED_ATTRIBUTES = null;
        private static string[] ALL_ATTRIBUTES = null;
        #endregion // Private Impl
        #region Constants
        /// <summary>
        /// Separates the name/value entries of a style string. Parse splits the whole string on
        /// this character before it looks at any entry.
        /// </summary>
        internal const char STYLE_ELEMS_SEPARATOR = ';';
        /// <summary>
        /// Separates an attribute name from its value within one entry. Parse accepts only entries
        /// that split into exactly two pieces on this character.
        /// </summary>
        internal const char STYLE_NAME_VALUE_SEPARATOR = ':';
        /// <summary>
        /// The attribute names below are matched in the switches of this class against nv.NameLower
        /// or against entries of the attribute lists. Each name must therefore be written exactly
        /// as the lists and the serializers use it.
        /// </summary>
        internal const string ATTRIBUTE_COLOR = "color";
        internal const string ATTRIBUTE_BACK_COLOR = "background-color";
        internal const string ATTRIBUTE_FONT_FAMILY = "font-family";
        internal const string ATTRIBUTE_FONT_STYLE = "font-style";
        internal const string ATTRIBUTE_FONT_WEIGHT = "font-weight";
        internal const string ATTRIBUTE_FONT_SIZE = "font-size";
        internal const string ATTRIBUTE_TEXT_DECORATION = "text-decoration";
        internal const string ATTRIBUTE_MIN_WIDTH = "min-width";
        internal const string ATTRIBUTE_BACK_COLOR2 = "background-color2";
        internal const string ATTRIBUTE_BORDER_COLOR = "border-color";
        internal const string ATTRIBUTE_BORDER_COLOR_3D_BASE = "border-color-3d-base";
        internal const string ATTRIBUTE_BACK_GRADIENT_STYLE = "background-gradient-style";
        internal const string ATTRIBUTE_TEXT_SMOOTHING_MODE = "text-smoothing-mode";
        internal const string ATTRIBUTE_BORDER_STYLE = "border-style";
        internal const string ATTRIBUTE_BORDER_SIDES = "border-sides";
        internal const string ATTRIBUTE_SOLID_BORDER_WIDTH = "solid-border-width";
        /// <summary>
        /// The margin shorthand and its four per-side names all write the single margins field.
        /// Only the shorthand is in AllAttributes, and IsAttributeSet answers for every one of
        /// these names by asking whether any side is non-auto.
        /// </summary>
        internal const string ATTRIBUTE_MARGIN = "margin";
        internal const string ATTRIBUTE_MARGIN_LEFT = "margin-left";
        internal const string ATTRIBUTE_MARGIN_RIGHT = "margin-right";
        internal const string ATTRIBUTE_MARGIN_TOP = "margin-top";
        internal const string ATTRIBUTE_MARGIN_BOTTOM = "margin-bottom";
        internal const string ATTRIBUTE_PADDING = "padding";
        internal const string ATTRIBUTE_PADDING_LEFT = "padding-left";
        internal const string ATTRIBUTE_PADDING_RIGHT = "padding-right";
        internal const string ATTRIBUTE_PADDING_TOP = "padding-top";
        internal const string ATTRIBUTE_PADDING_BOTTOM = "padding-bottom";
        internal const string ATTRIBUTE_WIDTH = "width";
        internal const string ATTRIBUTE_HEIGHT = "height";
        internal const string ATTRIBUTE_FLOAT = "float";
        internal const string ATTRIBUTE_CLEAR_FLOAT = "clear";
        internal const string ATTRIBUTE_VERTICAL_ALIGNMENT = "vertical-align";
        internal const string ATTRIBUTE_LINE_ALIGNMENT = "text-align";
        internal const string ATTRIBUTE_SPREADSHEET_COLORDATA = "spreadsheet-color-data";
        /// <summary>
        /// Threshold for IsSolidBorderWidthSet. Only widths above it count as set, so 0 and the -1
        /// fallback that SetAttribute passes to Parser.ParseInt both read as unset.
        /// </summary>
        internal const int DEFAULT_SOLID_BORDER_WIDTH = 0;
        /// <summary>
        /// Keyword values that SetAttribute recognises and the serializers write. Font-style,
        /// font-weight, border-side, clear and text-decoration values are compared against these
        /// constants.
        /// </summary>
        internal const string VALUE_BOLD = "bold";
        internal const string VALUE_UNDERLINE = "underline";
        internal const string VALUE_ITALIC = "italic";
        internal const string VALUE_NORMAL = "normal";
        internal const string VALUE_TOP = "top";
        internal const string VALUE_RIGHT = "right";
        internal const string VALUE_BOTTOM = "bottom";
        internal const string VALUE_LEFT = "left";
        internal const string VALUE_CENTER = "center";
        internal const string VALUE_MIDDLE = "middle";
        internal const string VALUE_JUSTIFY = "justify";
        internal const string VALUE_DISTRIBUTED = "distributed";
        internal const string VALUE_TRUE = "true";
        internal const string VALUE_FALSE = "false";
        internal const string VALUE_ALL = "all";
        internal const string VALUE_NONE = "none";
        internal const string VALUE_AUTO = "auto";
        internal const string VALUE_BOTH = "both";
        internal const string VALUE_BASELINE = "baseline";
        /// <summary>
        /// Text-decoration tokens. line-through switches strikeout on, while double, double-acct
        /// and single-acct choose the UnderlineStyle that has the same name.
        /// </summary>
        internal const string VALUE_STRIKEOUT = "line-through";
        internal const string VALUE_SUB = "sub";
        internal const string VALUE_SUPER = "super";
        internal const string VALUE_DOUBLE = "double"; 
        internal const string VALUE_DOUBLE_ACCT = "double-acct"; 
        internal const string VALUE_SINGLE_ACCT = "single-acct";
        #endregion // Constants

        #region Members
        /// <summary>
        /// Created on demand by the Appearance getter. It holds the colors, gradient, border colors
        /// and font data, and its HasPropertyBeenSet flags decide whether those attributes count as
        /// set.
        /// </summary>
        private AppearanceBase appearance;
        /// <summary>
        /// A null field and a FontSizeInfo still at DEFAULT_SIZE both mean that no font size is
        /// set. The FontSize getter replaces null with such a default instance.
        /// </summary>
        private FontSizeInfo fontSize;
        /// <summary>
        /// For minWidth, width and height, null means auto. The public getters return the shared
        /// DimensionInfo.Auto instance in that case instead of null.
        /// </summary>
        private DimensionInfo minWidth;
        private UIElementBorderStyle borderStyle;
        /// <summary>
        /// The enum fields start at their Default member, and each matching IsXxxSet property
        /// treats that member as unset.
        /// </summary>
        private BorderSides borderSides = BorderSides.Default;
        /// <summary>
        /// Border width in pixels, counted as set only when above DEFAULT_SOLID_BORDER_WIDTH.
        /// </summary>
        private int solidBorderWidth = 0;
        /// <summary>
        /// Margins and padding are null until they are parsed or until the Margins or Padding
        /// getter allocates them. An allocated all-auto instance still counts as unset.
        /// </summary>
        private MarginsInfo margins;
        private MarginsInfo padding;
        private DimensionInfo width;
        private DimensionInfo height;
        private FloatType floatType = FloatType.Default;
        private ClearFloatingElements clearFloatingElements = ClearFloatingElements.Default;
        private VerticalAlignment verticalAlignment = VerticalAlignment.Default;
        private LineAlignment lineAlignment = LineAlignment.Default;
        private TextSmoothingMode textSmoothingMode = TextSmoothingMode.Default;
        /// <summary>
        /// Kept apart from the style string. GetStyleString never writes it, and only the static
        /// Equals compares it.
        /// </summary>
        private IMETextStyle imeTextStyle;
        /// <summary>
        /// Opaque text stored as given. Null or empty means unset, and setting the color attribute
        /// clears it.
        /// </summary>
        private string spreadsheet_ColorData = null;
        /// <summary>
        /// Records underline forms that the on/off FontData.Underline flag cannot express, such as
        /// double or accounting underlines. SetAttribute, the UnderlineStyle setter and
        /// AppendTextDecoration keep it in step with FontData.Underline.
        /// </summary>
        private UnderlineStyle underlineStyle = UnderlineStyle.Default;
        #endregion // Members

        /// <summary>
        /// Creates an empty style. No appearance, margins, padding or font size is allocated until
        /// one of them is set or one of the allocating getters is read.
        /// </summary>
        public StyleInfo()
        {
        }

        /// <summary>
        /// Fills this new instance from an inline style string. A null string leaves the instance
        /// empty.
        /// </summary>
        public StyleInfo(string styleString)
        {
            Parse(styleString, this);
        }

        /// <summary>
        /// Attributes that pass from a node to its descendants: colors, border colors, gradient,
        /// font, decoration, text smoothing and both alignments. Sizes, margins, padding, border
        /// style, sides and width, and the float settings are left out. ResolveStyle,
        /// ClearInheritedAttributes and the onlyInheritable variants iterate this list.
        /// </summary>
        internal static string[] InheritedAttributes
        {
            get
            {
                if (INHERITED_ATTRIBUTES == null)
                {
                    INHERITED_ATTRIBUTES = new string[] {
                                                            ATTRIBUTE_COLOR,
                                                            ATTRIBUTE_BACK_COLOR,
                                                            ATTRIBUTE_BACK_COLOR2,
                                                            ATTRIBUTE_FONT_FAMILY,
                                                            ATTRIBUTE_FONT_STYLE,
                                                            ATTRIBUTE_FONT_WEIGHT,
                                                            ATTRIBUTE_FONT_SIZE,
                                                            ATTRIBUTE_TEXT_DECORATION,
                                                            ATTRIBUTE_BORDER_COLOR,
                                                            ATTRIBUTE_BORDER_COLOR_3D_BASE,
                                                            ATTRIBUTE_BACK_GRADIENT_STYLE,
                                                            ATTRIBUTE_TEXT_SMOOTHING_MODE,
                                                            ATTRIBUTE_VERTICAL_ALIGNMENT,
                                                            ATTRIBUTE_LINE_ALIGNMENT,
                                                            ATTRIBUTE_SPREADSHEET_COLORDATA,
                                                        };
                }

                return INHERITED_ATTRIBUTES;
            }
        }

        /// <summary>
        /// Every attribute handled by merge, copy, subset and difference. Margins and padding
        /// appear only as shorthands, because their handlers move or compare the whole four-sided
        /// value at once.
        /// </summary>
        internal static string[] AllAttributes
        {
            get
            {
                if (ALL_ATTRIBUTES == null)
                {
                    ALL_ATTRIBUTES = new string[] {
                                                      ATTRIBUTE_COLOR,
                                                      ATTRIBUTE_BACK_COLOR,
                                                      ATTRIBUTE_FONT_FAMILY,
                                                      ATTRIBUTE_FONT_STYLE,
                                                      ATTRIBUTE_FONT_WEIGHT,
                                                      ATTRIBUTE_FONT_SIZE,
                                                      ATTRIBUTE_TEXT_DECORATION,
                                                      ATTRIBUTE_MIN_WIDTH,
                                                      ATTRIBUTE_BACK_COLOR2,
                                                      ATTRIBUTE_BORDER_COLOR,
                                                      ATTRIBUTE_BORDER_COLOR_3D_BASE,
                                                      ATTRIBUTE_BACK_GRADIENT_STYLE,
                                                      ATTRIBUTE_TEXT_SMOOTHING_MODE,
                                                      ATTRIBUTE_BORDER_STYLE,
                                                      ATTRIBUTE_BORDER_SIDES,
                                                      ATTRIBUTE_SOLID_BORDER_WIDTH,
                                                      ATTRIBUTE_MARGIN,
                                                      ATTRIBUTE_PADDING,
                                                      ATTRIBUTE_WIDTH,
                                                      ATTRIBUTE_HEIGHT,
                                                      ATTRIBUTE_FLOAT,
                                                      ATTRIBUTE_CLEAR_FLOAT,
                                                      ATTRIBUTE_VERTICAL_ALIGNMENT,
                                                      ATTRIBUTE_LINE_ALIGNMENT,
                                                      ATTRIBUTE_SPREADSHEET_COLORDATA,
                                                  };
                }

                return ALL_ATTRIBUTES;
            }
        }

        /// <summary>
        /// Tells whether this style carries its own value for the named attribute.
        /// Appearance-backed attributes rely on HasPropertyBeenSet and read as unset without
        /// allocating an appearance; every other attribute checks its field against that field's
        /// unset marker.
        /// </summary>
        internal bool IsAttributeSet(string attributeNameLowered)
        {
            switch (attributeNameLowered)
            {
                case ATTRIBUTE_COLOR: 
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) : false;                    
                case ATTRIBUTE_BACK_COLOR:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) : false;
                case ATTRIBUTE_BACK_COLOR2:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) : false;
                case ATTRIBUTE_BACK_GRADIENT_STYLE:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) : false;
                case ATTRIBUTE_BORDER_COLOR :
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) : false;
                case ATTRIBUTE_BORDER_COLOR_3D_BASE:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) : false;
                case ATTRIBUTE_FONT_FAMILY:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontName) : false;
                case ATTRIBUTE_FONT_STYLE:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic) : false;
                case ATTRIBUTE_FONT_WEIGHT:
                    return this.HasAppearance ? this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold) : false;
                // Text decoration counts as set if the underline form is non-default or the
                // appearance has its own underline or strikeout flag. A style whose only
                // decoration is a double underline, which leaves FontData.Underline alone,
                // therefore still reports it.
                case ATTRIBUTE_TEXT_DECORATION:
                {
                    if (this.underlineStyle != UnderlineStyle.Default)
                        return true;
					
                    if (!this.HasAppearance) 
                        return false;

                    bool setup  = this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline);
                    bool setup2 = this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout);
                    
                    return setup || setup2;                    
                }
                case ATTRIBUTE_FONT_SIZE:
                    return this.IsFontSizeSet;                                
                case ATTRIBUTE_MIN_WIDTH:
                    return this.IsMinWidthSet;                    
                case ATTRIBUTE_WIDTH:
                    return this.IsWidthSet;                    
                case ATTRIBUTE_HEIGHT:
                    return this.IsHeightSet;
                case ATTRIBUTE_TEXT_SMOOTHING_MODE:
                    return this.IsTextSmoothingModeSet;
                case ATTRIBUTE_BORDER_STYLE:
                    return this.IsBorderStyleSet;
                case ATTRIBUTE_BORDER_SIDES:
                    return this.IsBorderSidesSet;
                case ATTRIBUTE_SOLID_BORDER_WIDTH:
                    return this.IsSolidBorderWidthSet;
                // Every per-side name gets the same answer as the shorthand, because the sides
                // share one MarginsInfo. For example, setting only margin-left makes margin-top
                // report true as well.
                case ATTRIBUTE_MARGIN:
                case ATTRIBUTE_MARGIN_LEFT:
                case ATTRIBUTE_MARGIN_TOP:
                case ATTRIBUTE_MARGIN_RIGHT:
                case ATTRIBUTE_MARGIN_BOTTOM:
                    return this.IsMarginsSet;
                case ATTRIBUTE_PADDING:
                case ATTRIBUTE_PADDING_LEFT:
                case ATTRIBUTE_PADDING_TOP:
                case ATTRIBUTE_PADDING_RIGHT:
                case ATTRIBUTE_PADDING_BOTTOM:
                    return this.IsPaddingSet;
                case ATTRIBUTE_FLOAT:
                    return this.IsFloatTypeSet;
                case ATTRIBUTE_CLEAR_FLOAT:
                    return this.IsClearFloatingElementsSet;
                case ATTRIBUTE_VERTICAL_ALIGNMENT:
                    return this.IsVerticalAlignmentSet;
                case ATTRIBUTE_LINE_ALIGNMENT:
                    return this.IsLineAlignmentSet;
                case ATTRIBUTE_SPREADSHEET_COLORDATA:
                    return this.IsSpreadsheet_ColorDataSet;
            }                                
            // An unknown name fails the assertion in debug builds and returns false in release
            // builds.
            Debug.Assert(false, "Unknown attribute: " + attributeNameLowered);                        
            return false;                        
        }

        /// <summary>
        /// Removes from this style each inheritable attribute that the ancestor also sets, whatever
        /// the two values are, so this node falls back to the value it inherits. A null ancestor
        /// leaves the style untouched.
        /// </summary>
        internal void ClearInheritedAttributes(StyleInfo ancestorStyle)
        {
            if (ancestorStyle != null)
            {
                foreach (string attr in StyleInfo.InheritedAttributes)
                {
                    if (ancestorStyle.IsAttributeSet(attr))
                        this.RemoveAttribute(attr);
                }
            }
        }

        /// <summary>
        /// Builds a fresh style starting at the node and walking up through its parents. Only
        /// inheritable attributes are merged, and a value already filled in is never replaced, so
        /// the nearest setting wins. For example, a node with color blue under a parent with color
        /// red and bold weight resolves to blue and bold. Nodes whose style was never allocated are
        /// skipped without creating one.
        /// </summary>
        internal static StyleInfo ResolveStyle(NodeBase n)
        {            
            StyleInfo styleCp = new StyleInfo();
            
            while (n != null)
            {                
                StyleInfo style = n.StyleIfAllocated;
                if (style != null)
                    StyleInfo.MergeStyles(styleCp, style, true /* only inheritable attributes*/);
                n = n.Parent;
            }
            
            return styleCp;
        }

        /// <summary>
        /// Compares one attribute's effective value between two styles, whether or not either style
        /// sets it. Reading Appearance allocates an empty appearance on a style that has none, so
        /// after a comparison HasAppearance is true for both styles. Font sizes compare equal when
        /// both are null or default; dimensions compare by value, and a null dimension differs from
        /// Auto.
        /// </summary>
        private static bool HasSameValueHelper(StyleInfo dest, 
                                               StyleInfo src, 
                                               string    attributeNameLowered)
        {
            switch (attributeNameLowered)
            {
                case ATTRIBUTE_COLOR:                                         
                    return Parser.AreColorsSame(dest.Appearance.ForeColor, src.Appearance.ForeColor);

                case ATTRIBUTE_BACK_COLOR:
                    return Parser.AreColorsSame(dest.Appearance.BackColor, src.Appearance.BackColor);

                case ATTRIBUTE_BACK_COLOR2:
                    return Parser.AreColorsSame(dest.Appearance.BackColor2, src.Appearance.BackColor2);

                case ATTRIBUTE_BACK_GRADIENT_STYLE:
                    return dest.Appearance.BackGradientStyle == src.Appearance.BackGradientStyle;

                case ATTRIBUTE_BORDER_COLOR :
                    return Parser.AreColorsSame(dest.Appearance.BorderColor, src.Appearance.BorderColor);

                case ATTRIBUTE_BORDER_COLOR_3D_BASE:
                    return Parser.AreColorsSame(dest.Appearance.BorderColor3DBase, src.Appearance.BorderColor3DBase);

                case ATTRIBUTE_FONT_FAMILY:
                    return Parser.StringEquals(dest.Appearance.FontData.Name, src.Appearance.FontData.Name);

                case ATTRIBUTE_FONT_STYLE:
                    return dest.Appearance.FontData.Italic == src.Appearance.FontData.Italic;

                case ATTRIBUTE_FONT_WEIGHT:
                    return dest.Appearance.FontData.Bold == src.Appearance.FontData.Bold;

                // All three pieces of decoration state must match: the underline flag, the
                // strikeout flag and the underline form.
                case ATTRIBUTE_TEXT_DECORATION:
                    return dest.Appearance.FontData.Underline    == src.Appearance.FontData.Underline &&
                           dest.Appearance.FontData.Strikeout    == src.Appearance.FontData.Strikeout &&
                           dest.underlineStyle == src.underlineStyle;
                                   
                case ATTRIBUTE_FONT_SIZE:
                    return FontSizeInfo.Equals(dest.fontSize, src.fontSize);

                case ATTRIBUTE_MIN_WIDTH:
                    return DimensionInfo.Equals(dest.minWidth, src.minWidth);

                case ATTRIBUTE_WIDTH:
                    return DimensionInfo.Equals(dest.width, src.width);

                case ATTRIBUTE_HEIGHT:
                    return DimensionInfo.Equals(dest.height, src.height);

                case ATTRIBUTE_TEXT_SMOOTHING_MODE:
                    return dest.textSmoothingMode == src.textSmoothingMode;

                case ATTRIBUTE_BORDER_STYLE:
                    return dest.borderStyle == src.borderStyle;

                case ATTRIBUTE_BORDER_SIDES:
                    return dest.borderSides == src.borderSides;

                case ATTRIBUTE_SOLID_BORDER_WIDTH:
                    return dest.solidBorderWidth == src.solidBorderWidth;

                // object.Equals returns true for two nulls and otherwise compares side by side
                // through MarginsInfo.Equals. A null margins value and an allocated all-auto one
                // therefore compare as different.
                case ATTRIBUTE_MARGIN:
                    return object.Equals(dest.margins, src.margins);

                case ATTRIBUTE_PADDING:
                    return object.Equals(dest.padding, src.padding);

                case ATTRIBUTE_FLOAT:
                    return dest.floatType == src.floatType;

                case ATTRIBUTE_CLEAR_FLOAT:
                    return dest.clearFloatingElements == src.clearFloatingElements;

                case ATTRIBUTE_VERTICAL_ALIGNMENT:
                    return dest.verticalAlignment == src.verticalAlignment;

                case ATTRIBUTE_LINE_ALIGNMENT:
                    return dest.lineAlignment == src.lineAlignment;

                case ATTRIBUTE_SPREADSHEET_COLORDATA:
                    return dest.spreadsheet_ColorData == src.spreadsheet_ColorData;
            }

            Debug.Assert(false, "Unknown attribute: " + attributeNameLowered);

            return false;
        }

        /// <summary>
        /// Copies one attribute's value from src to dest and overwrites whatever dest had. Font
        /// size, min width, margins and padding are given clones of their own, so later edits to
        /// dest do not reach src. Appearance values are copied property by property, which
        /// allocates an appearance on both styles if needed.
        /// </summary>
        private static void CopyValueHelper(StyleInfo dest, 
                                            StyleInfo src, 
                                            string    attributeNameLowered)
        {
            switch (attributeNameLowered)
            {
                case ATTRIBUTE_COLOR:                                        
                    dest.Appearance.ForeColor = src.Appearance.ForeColor;
                break;

                case ATTRIBUTE_BACK_COLOR:
                    dest.Appearance.BackColor = src.Appearance.BackColor;
                break;

                case ATTRIBUTE_BACK_COLOR2:
                    dest.Appearance.BackColor2 = src.Appearance.BackColor2;
                break;

                case ATTRIBUTE_BACK_GRADIENT_STYLE:
                    dest.Appearance.BackGradientStyle = src.Appearance.BackGradientStyle;
                break;

                case ATTRIBUTE_BORDER_COLOR:
                    dest.Appearance.BorderColor = src.Appearance.BorderColor;
                break;

                case ATTRIBUTE_BORDER_COLOR_3D_BASE:
                    dest.Appearance.BorderColor3DBase = src.Appearance.BorderColor3DBase;
                break;

                case ATTRIBUTE_FONT_FAMILY:
                    dest.Appearance.FontData.Name = src.Appearance.FontData.Name;
                break;

                case ATTRIBUTE_FONT_STYLE:
                    dest.Appearance.FontData.Italic = src.Appearance.FontData.Italic;
                break;

                case ATTRIBUTE_FONT_WEIGHT:
                    dest.Appearance.FontData.Bold = src.Appearance.FontData.Bold;
                break;

                // The underline flag, strikeout flag and underline form are copied together, so
                // dest's three values stay consistent with one another.
                case ATTRIBUTE_TEXT_DECORATION:
                    dest.Appearance.FontData.Underline = src.Appearance.FontData.Underline;
                    dest.Appearance.FontData.Strikeout = src.Appearance.FontData.Strikeout;
                    dest.underlineStyle                = src.underlineStyle;
                break;

                case ATTRIBUTE_FONT_SIZE:
                    // A null source font size stays null on dest instead of being replaced by a
                    // default instance.
                    dest.fontSize = (src.fontSize != null) ? (src.fontSize.Clone()) : null;
                break;
                                    
                case ATTRIBUTE_MIN_WIDTH:
                    dest.minWidth = (src.minWidth != null) ? (src.minWidth.Clone()) : null;
                break;

                case ATTRIBUTE_WIDTH:
                    // Width and height take the same DimensionInfo instance as src. DimensionInfo
                    // has no members that change its fields after construction.
                    dest.width = (src.width == null) ? null : (src.width);
                break;                

                case ATTRIBUTE_HEIGHT:
                    dest.height = (src.height == null) ? null : (src.height);
                break;

                case ATTRIBUTE_TEXT_SMOOTHING_MODE:
                    dest.textSmoothingMode = src.textSmoothingMode;
                break;

                case ATTRIBUTE_BORDER_STYLE:
                    dest.borderStyle = src.borderStyle;
                break;

                case ATTRIBUTE_BORDER_SIDES:
                    dest.borderSides = src.borderSides;
                break;

                case ATTRIBUTE_SOLID_BORDER_WIDTH:
                    dest.solidBorderWidth = src.solidBorderWidth;
                break;

                case ATTRIBUTE_MARGIN:
                    dest.margins = (src.margins != null) ? (src.margins.Clone()) : null;
                break;

                case ATTRIBUTE_PADDING:
                    dest.padding = (src.padding != null) ? (src.padding.Clone()) : null;
                break;

                case ATTRIBUTE_FLOAT:
                    dest.floatType = src.floatType;
                break;

                case ATTRIBUTE_CLEAR_FLOAT:
                    dest.clearFloatingElements = src.clearFloatingElements;
                break;

                case ATTRIBUTE_VERTICAL_ALIGNMENT:
                    dest.verticalAlignment = src.verticalAlignment;
                break;

                case ATTRIBUTE_LINE_ALIGNMENT:
                    dest.lineAlignment = src.lineAlignment;
                break;

                case ATTRIBUTE_SPREADSHEET_COLORDATA:
                    dest.spreadsheet_ColorData = src.spreadsheet_ColorData;
                break;

                default:
                    Debug.Fail("Unknown attribute: " + attributeNameLowered);
                break;
            }      
        }
        
        /// <summary>
        /// Fills in every attribute that dest lacks from src. Attributes already set on dest keep
        /// their values.
        /// </summary>
        internal static void MergeStyles(StyleInfo dest, StyleInfo src)
        {
            MergeStyles(dest, src, false);
        }

        internal static void MergeStyles(StyleInfo dest , StyleInfo src, bool onlyInheritableAttributes)
        {
            MergeStyles(dest, src, onlyInheritableAttributes, null);
        }

        /// <summary>
        /// Every name present as a key in excludeProps is skipped; only the keys are looked at. A
        /// null dictionary excludes nothing.
        /// </summary>
        internal static void MergeStyles(StyleInfo dest, StyleInfo src,
                                         bool onlyInheritableAttributes,
                                         Dictionary<string, object> excludeProps)
        {
            MergeStylesHelper(dest, src, onlyInheritableAttributes, true, excludeProps);            
        }

        /// <summary>
        /// Writes every attribute that src sets into dest, overwriting dest's values. Attributes
        /// that src leaves unset are not cleared on dest, so dest can keep values src does not
        /// have.
        /// </summary>
        internal static void CopyStyle(StyleInfo dest, StyleInfo src)
        {   
            CopyStyle(dest, src, false);
        }

        internal static void CopyStyle(StyleInfo dest, StyleInfo src, bool onlyInheritableAttributes)
        {   
            MergeStylesHelper(dest, src, onlyInheritableAttributes, false, null);
        }

        // Collects the attributes whose values differ between the two styles.
        internal static void GetPropsWithDifferentValues(StyleInfo xx, StyleInfo yy, Dictionary<string, object> differentValues, bool onlyInheritableAttributes)
        {
            string[] attributes = onlyInheritableAttributes ? StyleInfo.InheritedAttributes : StyleInfo.AllAttributes;

            for (int i = 0; i < attributes.Length; i++)
            {
                string attr = attributes[i];

                // A key that is already present is not compared again. The same dictionary can
                // therefore gather differences over several pairs of styles without raising
                // duplicate-key errors.
                if (differentValues.ContainsKey(attr) == false)
                {
                    if (StyleInfo.HasSameValueHelper(xx, yy, attr) == false)
                    {
                        // only the key is of interest here
                        differentValues.Add(attr, null);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the inherited or the full attribute list from the flag and forwards to the
        /// overload that takes an explicit list.
        /// </summary>
        private static void MergeStylesHelper(StyleInfo dest, StyleInfo src, 
                                              bool onlyInheritableAttributes, 
                                              bool keepSetAttributesOnDest,
                                              Dictionary<string, object> excludeProps)
        {
            MergeStylesHelper(dest, src, 
                              onlyInheritableAttributes ? StyleInfo.InheritedAttributes : StyleInfo.AllAttributes,
                              keepSetAttributesOnDest, excludeProps);
        }
        
        /// <summary>
        /// For each listed attribute, the loop skips excluded names, skips what src does not set
        /// and, when keepSetAttributesOnDest is true, skips what dest already sets; otherwise it
        /// copies the value. Example: dest has color red and src has color blue and bold weight.
        /// With keep true, dest ends up red and bold; with keep false, it ends up blue and bold.
        /// </summary>
        internal static void MergeStylesHelper(StyleInfo dest, StyleInfo src,
                                               string[] attributes,
                                               bool keepSetAttributesOnDest, 
                                               Dictionary<string, object> excludeProps)
        {
            foreach (string attr in attributes)
            {                
                if (excludeProps != null && excludeProps.ContainsKey(attr))
                    continue;

                if (!src.IsAttributeSet(attr))
                    continue;

                if ((keepSetAttributesOnDest) && (dest.IsAttributeSet(attr)))
                        continue;

                StyleInfo.CopyValueHelper(dest, src, attr);
            }            
        }
    
        /// <summary>
        /// True when every attribute set on this style is also set on the other style with the same
        /// value. The other style may set more. An empty style is a subset of any style.
        /// </summary>
        internal bool IsSubsetOf(StyleInfo style)
        {
            foreach (string attr in StyleInfo.AllAttributes)
            {
                if (this.IsAttributeSet(attr))
                {
                    if (!style.IsAttributeSet(attr))
                        return false;

                    if (!StyleInfo.HasSameValueHelper(this, style, attr))
                        return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Reading FontSize allocates a default instance when none exists. The set property stays
        /// unset until that instance is given a size, because IsFontSizeSet checks IsDefault.
        /// </summary>
        public FontSizeInfo FontSize
        {
            get 
            {    
                if (fontSize == null)
                    fontSize = new FontSizeInfo();
                return fontSize;               
            }
            set 
            {
                if (this.fontSize != value)
                {  
                    this.fontSize = value;    
                }
            }
        }

        /// <summary>
        /// True only for an allocated, non-default size, so reading the FontSize getter alone does
        /// not make the attribute set.
        /// </summary>
        internal bool IsFontSizeSet
        {
            get { return this.fontSize != null && !this.fontSize.IsDefault; }
        }

        /// <summary>
        /// Reads or replaces the field without allocating. It may return null, which callers must
        /// handle.
        /// </summary>
        internal FontSizeInfo FontSizeNonAlloc
        {
            get { return this.fontSize; }
            set { this.fontSize = value; }
        }
                        
        public TextSmoothingMode TextSmoothingMode
        {
            get { return this.textSmoothingMode; }
            set { this.textSmoothingMode = value; }
        }

        /// <summary>
        /// Text smoothing counts as set whenever it differs from TextSmoothingMode.Default. The
        /// same pattern holds for border style, border sides, float, clear and both alignments.
        /// </summary>
        internal bool IsTextSmoothingModeSet
        {
            get { return TextSmoothingMode.Default != this.textSmoothingMode; }
        }
        
        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_BorderStyle")]
        public UIElementBorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set
            {
                if (this.borderStyle != value)
                {                    
                    this.borderStyle = value;
                }
            }
        }

        internal bool IsBorderStyleSet
        {
            get { return UIElementBorderStyle.Default != this.borderStyle; }
        }

        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_BorderSides")]
        public BorderSides BorderSides
        {
            get { return this.borderSides; }
            set { this.borderSides = value; }
        }

        internal bool IsBorderSidesSet
        {
            get { return BorderSides.Default != this.borderSides; }
        }
               
        /// <summary>
        /// Raw border width with no validation. Values at or below zero read as unset through
        /// IsSolidBorderWidthSet.
        /// </summary>
        internal int  SolidBorderWidth
        {
            get { return this.solidBorderWidth; }
            set { this.solidBorderWidth = value; }         
        }

        /// <summary>
        /// A width of 0 is treated as not set, so it is never serialized.
        /// </summary>
        internal bool IsSolidBorderWidthSet
        {
            get { return this.solidBorderWidth > StyleInfo.DEFAULT_SOLID_BORDER_WIDTH; }
        }
                        
        /// <summary>
        /// Reading this property allocates an empty appearance when none exists. Code that only
        /// needs to test for one should check HasAppearance first, as IsAttributeSet and the font
        /// branches of SetAttribute do.
        /// </summary>
        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearance == null)
                {
                    this.appearance = new Infragistics.Win.Appearance();
                }
                return this.appearance; 
            }

            set
            {
                this.appearance = value;
            }
        }

        internal bool HasAppearance
        {
            get { return this.appearance != null; }
        }

        /// <summary>
        /// Reads or replaces margins without allocating, so it may return null.
        /// </summary>
        internal MarginsInfo MarginsNonAlloc
        {
            get { return this.margins; }
            set { this.margins = value; }
        }

        /// <summary>
        /// The getter allocates an all-auto MarginsInfo on first read. That instance serializes to
        /// nothing until at least one side is given a value.
        /// </summary>
        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_Margins")]
        public MarginsInfo Margins
        {
            get { if (this.margins == null) this.margins = new MarginsInfo(); return this.margins; }
            set { this.margins = value; }
        }

        internal bool HasMargins
        {
            get { return this.margins != null; }
        }
        
        /// <summary>
        /// True only when margins exist and at least one side is not auto.
        /// </summary>
        internal bool IsMarginsSet
        {
            get  { return this.margins != null && this.margins.ShouldSerialize(); }
        }        

        internal MarginsInfo PaddingNonAlloc
        {
            get { return this.padding; }
            set { this.padding = value; }
        }

        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_Padding")]
        public MarginsInfo Padding
        {
            get { if (this.padding == null) this.padding = new MarginsInfo(); return this.padding; }
            set { this.padding = value; }
        }

        internal bool HasPadding
        {
            get { return this.padding != null; }
        }

        internal bool IsPaddingSet
        {
            get { return this.padding != null && this.padding.ShouldSerialize(); }
        }
        
        internal DimensionInfo WidthNonAlloc
        {
            get { return this.width; }
            set { this.width = value; }                         
        }

        /// <summary>
        /// An unset width reads as the shared Auto instance rather than null. Assigning null makes
        /// the width unset again.
        /// </summary>
        public DimensionInfo Width
        {
            get 
            {
                // Callers can use IsAuto on the result without a null check. Example: with no
                // width set, Width.IsAuto is true and Width.Value is 0.
                return this.width == null ? DimensionInfo.Auto : this.width;
            }

            set 
            {
                this.width = value;
            }
        }

        internal bool IsWidthSet
        {
            get { return this.width != null && this.width.ShouldSerialize(); }
        }

        internal DimensionInfo MinWidthNonAlloc
        {
            get { return this.minWidth; }
        }

        /// <summary>
        /// Works like Width, but only internally. Code that needs to tell null from auto reads
        /// MinWidthNonAlloc instead.
        /// </summary>
        internal DimensionInfo MinWidth
        {
            get { return this.minWidth == null ? DimensionInfo.Auto : this.minWidth; }
            set { this.minWidth = value; }
        }

        internal bool IsMinWidthSet
        {
            get { return this.minWidth != null && this.minWidth.ShouldSerialize(); }
        }

        internal DimensionInfo HeightNonAlloc
        {
            get { return this.height; }
        }

        public DimensionInfo Height
        {
            get 
            {
                return this.height == null ? DimensionInfo.Auto : this.height;
            }

            set 
            {
                this.height = value;
            }
        }

        internal bool IsHeightSet
        {
            get { return this.height != null && this.height.ShouldSerialize(); }
        }

        public FloatType FloatType
        {
            get { return this.floatType; }
            set { this.floatType = value; }         
        }

        internal bool IsFloatTypeSet
        {
            get { return FloatType.Default != this.floatType; }
        }

        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_ClearFloatingElements")]
        public ClearFloatingElements ClearFloatingElements
        {
            get { return this.clearFloatingElements; }
            set { this.clearFloatingElements = value; }
        }

        internal bool IsClearFloatingElementsSet
        {
            get { return ClearFloatingElements.Default != this.clearFloatingElements; }
        }

        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_VerticalAlignment")]
        public VerticalAlignment VerticalAlignment
        {
            get { return this.verticalAlignment; }
            set { this.verticalAlignment = value; }
        }

        internal bool IsVerticalAlignmentSet
        {
            get { return VerticalAlignment.Default != this.verticalAlignment; }
        }

        [Infragistics.Shared.LocalizedDisplayName("StyleInfo_Property_DisplayName_LineAlignment")]
        public LineAlignment LineAlignment
        {
            get { return this.lineAlignment; }
            set { this.lineAlignment = value; }
        }

        internal bool IsLineAlignmentSet
        {
            get { return LineAlignment.Default != this.lineAlignment; }
        }
       
        /// <summary>
        /// Parses into a new StyleInfo. A null string gives null rather than an empty style.
        /// </summary>
        internal static StyleInfo Parse(string inlineStyleString)
        {
            return StyleInfo.Parse(inlineStyleString, null);
        }

        /// <summary>
        /// Parses an inline style string into reuseStyleInfo, or into a new instance when none is
        /// passed, and returns it. Entries are applied left to right through SetAttribute, so a
        /// repeated name ends with its last value, and attributes not named in the string keep
        /// whatever the reused instance already had.
        /// </summary>
        internal static StyleInfo Parse(string inlineStyleString, StyleInfo reuseStyleInfo)
        {
            StyleInfo retval = reuseStyleInfo;
            if (inlineStyleString != null)
            {                
                // String.Split always returns at least one piece. Any non-null string, even an
                // empty one, therefore yields a StyleInfo instead of null.
                string[] pairs = inlineStyleString.Split(STYLE_ELEMS_SEPARATOR);
                if (pairs != null && pairs.Length > 0)
                {
                    if (retval == null)
                        retval = new StyleInfo();

                    for (int i = 0; i < pairs.Length; i++)
                    {
                        // An entry with no colon, or with more than one, splits into other than
                        // two pieces and is skipped. This drops the empty piece after a trailing
                        // ';' and any value that itself contains ':'.
                        string[] nameValuePair = pairs[i].Split(STYLE_NAME_VALUE_SEPARATOR);
                        if (nameValuePair.Length == 2)
                        {
                            string name = nameValuePair[0].Trim();
                            // Name and value are trimmed, and the value also passes through
                            // Parser.TrimQuotes before it is applied.
                            string value = Parser.TrimQuotes(nameValuePair[1].Trim());
                            retval.SetAttribute(name, value);
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Reads true or false from the lower-cased value. Anything else, including null, gives
        /// DefaultableBoolean.Default.
        /// </summary>
        internal static DefaultableBoolean ParseTrueFalse(ref AttributeNameValue nv)
        {
            if (Parser.StringEquals(StyleInfo.VALUE_TRUE, nv.ValueLower))
                return DefaultableBoolean.True;

            if (Parser.StringEquals(StyleInfo.VALUE_FALSE, nv.ValueLower))
                return DefaultableBoolean.False;
            
            return DefaultableBoolean.Default;
        }

        /// <summary>
        /// Returns whatever NodeFont.ParseColor leaves in its out parameter. Any return value of
        /// that call is ignored.
        /// </summary>
        private static System.Drawing.Color ParseColorHelper(string value)
        {   
            System.Drawing.Color val;
            NodeFont.ParseColor(value, out val);
            return val;
        }

        /// <summary>
        /// Wraps the name and value in an AttributeNameValue so both overloads share one switch.
        /// </summary>
        internal void SetAttribute(string name, string value)
        {
            AttributeNameValue nameValue = new AttributeNameValue(name, value);
            this.SetAttribute(ref nameValue);
        }

        /// <summary>
        /// Applies one attribute value to this style. The switch matches nv.NameLower against the
        /// attribute constants; an unknown name falls through and changes nothing, without the
        /// assertion the other switches use.
        /// </summary>
        internal void SetAttribute(ref AttributeNameValue nv)
        {
            string value = nv.Value;
            string name = nv.NameLower;

            switch (name)
            {
                // Setting the fore color also drops any spreadsheet color data, so the two never
                // both describe the text color after a color is set.
                case ATTRIBUTE_COLOR:    
                    this.Appearance.ForeColor = ParseColorHelper(value);
                    this.spreadsheet_ColorData = null;
                    break;
                case ATTRIBUTE_BACK_COLOR:
                    this.Appearance.BackColor = ParseColorHelper(value);
                    break;
                // An empty value clears the family only when font data already exists. Removing a
                // family therefore never allocates an appearance or font data.
                case ATTRIBUTE_FONT_FAMILY:
                {
                    if (value != null && value.Length > 0)
                    {
                        this.Appearance.FontData.Name = value;
                    }
                    else if (this.HasAppearance && this.Appearance.HasFontData)
                    {
                        this.Appearance.FontData.Name = null;
                    }
                    break;
                }
                // italic and oblique both map to True and normal maps to False. Any other value,
                // null included, resets to Default, and only on font data that already exists.
                case ATTRIBUTE_FONT_STYLE:
                {
                    if (Parser.StringEquals(StyleInfo.VALUE_ITALIC, nv.ValueLower) ||
                        Parser.StringEquals("oblique", nv.ValueLower))
                    {
                        this.Appearance.FontData.Italic = DefaultableBoolean.True;                        
                    }
                    else if (Parser.StringEquals(StyleInfo.VALUE_NORMAL, nv.ValueLower))
                    {
                        this.Appearance.FontData.Italic = DefaultableBoolean.False;
                    }
                    else if (this.HasAppearance && this.Appearance.HasFontData)
                    {
                        this.Appearance.FontData.Italic = DefaultableBoolean.Default;
                    }
                    break;
                }
                // bold maps to True and normal to False. Numeric weights and other words reset the
                // flag to Default, and only where font data already exists.
                case ATTRIBUTE_FONT_WEIGHT:
                {
                    if (Parser.StringEquals(StyleInfo.VALUE_BOLD, nv.ValueLower))
                    {
                        this.Appearance.FontData.Bold = DefaultableBoolean.True;
                    }
                    else if (Parser.StringEquals(StyleInfo.VALUE_NORMAL, nv.ValueLower))
                    {
                        this.Appearance.FontData.Bold = DefaultableBoolean.False;
                    }
                    else if (this.HasAppearance && this.Appearance.HasFontData)
                    {
                        this.Appearance.FontData.Bold = DefaultableBoolean.Default;
                    }                                            
                    break;
                }
                // Tokens are space-separated and processed left to right. none resets both the
                // underline form and strikeout, each underline keyword replaces the form chosen so
                // far, and line-through only ever turns strikeout on. Example: "underline
                // line-through" gives Single with strikeout True, and "line-through none double"
                // gives Double with strikeout False.
                case ATTRIBUTE_TEXT_DECORATION:
                {   
                    UnderlineStyle lineStyle     = UnderlineStyle.Default;                                            
                    DefaultableBoolean strikeout = DefaultableBoolean.Default;

                    // A null or empty value clears the underline form and resets any existing
                    // underline and strikeout flags to Default. This is the path RemoveAttribute
                    // takes.
                    if (string.IsNullOrEmpty(nv.ValueLower))
                    {
                        this.ClearUnderlineStyle();
                    }
                    else
                    {
                        // Empty entries from repeated spaces are removed, and unrecognised tokens
                        // match no branch and are ignored.
                        string[] decorations = nv.ValueLower.Split( new string[] {" "},
                                                                     System.StringSplitOptions.RemoveEmptyEntries);
                        if (decorations != null)
                        {
                            foreach (string decor in decorations)
                            {
                                if (decor == StyleInfo.VALUE_NONE)
                                {
                                    lineStyle = UnderlineStyle.None;
                                    strikeout = DefaultableBoolean.False;
                                    continue;
                                }
                                if (decor == StyleInfo.VALUE_SINGLE_ACCT)
                                {
                                    lineStyle = UnderlineStyle.SingleAccounting;
                                    continue;
                                }
                                if (decor == StyleInfo.VALUE_DOUBLE_ACCT)
                                {
                                    lineStyle = UnderlineStyle.DoubleAccounting;
                                    continue;
                                }
                                if (decor == StyleInfo.VALUE_DOUBLE)
                                {
                                    lineStyle = UnderlineStyle.Double;
                                    continue;                                    
                                }
                                if (decor == StyleInfo.VALUE_UNDERLINE)
                                {
                                    lineStyle = UnderlineStyle.Single;
                                    continue;
                                }
                                if (decor == StyleInfo.VALUE_STRIKEOUT)
                                {
                                    strikeout = DefaultableBoolean.True;
                                    continue;
                                }
                            }
                        }
                    }

                    // Choosing an underline form without line-through means no strikeout. For
                    // example, "underline" alone also switches strikeout off instead of leaving it
                    // to be inherited.
                    if (lineStyle != UnderlineStyle.Default && strikeout == DefaultableBoolean.Default)
                    {
                        strikeout = DefaultableBoolean.False;
                    }

                    // Strikeout is written when it has a value, or when font data already exists
                    // so that an old value gets reset. A style with no decoration and no font data
                    // stays unallocated.
                    if (strikeout != DefaultableBoolean.Default || 
                        (this.HasAppearance && this.Appearance.HasFontData))
                    {
                        // HasFontData doesn't lead to lazy initialization
                        this.Appearance.FontData.Strikeout = strikeout;
                    }                    
                    
                    this.underlineStyle = lineStyle;

                    // FontData.Underline can only say on or off. Single turns it on; None, the
                    // double forms and the accounting forms turn it off, with the exact form kept
                    // in underlineStyle; Default leaves it untouched.
                    switch (this.underlineStyle)
                    { 
                        case UnderlineStyle.SingleAccounting:
                        case UnderlineStyle.Double:
                        case UnderlineStyle.DoubleAccounting:
                        case UnderlineStyle.None:
                            this.Appearance.FontData.Underline = DefaultableBoolean.False;
                            break;
                        case UnderlineStyle.Single:
                            this.Appearance.FontData.Underline = DefaultableBoolean.True;
                            break;                        
                    }                                                           
                    break;
                }
                // A value that fails to parse leaves the font size null, which reads as unset.
                case ATTRIBUTE_FONT_SIZE:
                {                    
                    this.fontSize = FontSizeInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_MIN_WIDTH:
                {
                    this.minWidth = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_WIDTH:
                {
                    this.width = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_HEIGHT:
                {
                    this.height = StyleInfo.DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_BACK_COLOR2:
                {
                    this.Appearance.BackColor2 = ParseColorHelper(value);
                    break;
                }
                case ATTRIBUTE_BACK_GRADIENT_STYLE:
                {
                    // Enum-valued attributes go through Parser.ParseEnumHelper, which receives the
                    // Default member as the fallback value.
                    this.Appearance.BackGradientStyle = (GradientStyle)Parser.ParseEnumHelper(typeof(GradientStyle), value, GradientStyle.Default);
                    break;
                }
                case ATTRIBUTE_TEXT_SMOOTHING_MODE:
                {
                    this.textSmoothingMode = (TextSmoothingMode)Parser.ParseEnumHelper(typeof(TextSmoothingMode), value, TextSmoothingMode.Default);
                    break;
                }
                case ATTRIBUTE_BORDER_STYLE:
                {
                    this.borderStyle = (UIElementBorderStyle)Parser.ParseEnumHelper(typeof(UIElementBorderStyle), value, UIElementBorderStyle.Default);
                    break;
                }
                // Starting from BorderSides.Default, each side keyword ORs its flag in, while all
                // and none replace everything gathered so far; unknown words are skipped. Example:
                // "left all" gives All and "all none" gives None. When the split yields no pieces,
                // the sides become All.
                case ATTRIBUTE_BORDER_SIDES:
                {
                    string[] sides = Parser.SplitString(value);
                    BorderSides flags = BorderSides.All;
                    if (sides != null && sides.Length > 0)
                    {
                        flags = BorderSides.Default;
                        for (int i = 0; i < sides.Length; i++) 
                        {
                            switch(sides[i].ToLower())
                            {
                                case VALUE_LEFT :
                                    flags |= BorderSides.Left;
                                continue;
                                case VALUE_RIGHT :
                                    flags |= BorderSides.Right;
                                continue;
                                case VALUE_TOP:
                                    flags |= BorderSides.Top;
                                continue;
                                case VALUE_BOTTOM:
                                    flags |= BorderSides.Bottom;
                                continue;
                                case VALUE_ALL:
                                    flags = BorderSides.All;
                                continue;
                                case VALUE_NONE:
                                    flags = BorderSides.None;
                                continue;
                                default:                                                                       
                                continue;
                            }
                        }
                    }
                    this.borderSides = flags;
                    break;
                }
                case ATTRIBUTE_SOLID_BORDER_WIDTH:
                {
                    // Text that does not parse gives the -1 fallback, which IsSolidBorderWidthSet
                    // reads as unset.
                    this.solidBorderWidth = Parser.ParseInt(value, -1);
                    break;
                }
                case ATTRIBUTE_BORDER_COLOR :
                {                            
                    this.Appearance.BorderColor = ParseColorHelper(value);
                    break;
                }
                case ATTRIBUTE_BORDER_COLOR_3D_BASE:
                {
                    this.Appearance.BorderColor3DBase = ParseColorHelper(value);
                    break;
                }
                // The shorthand replaces the whole margins object, and a value that fails to parse
                // leaves margins null.
                case ATTRIBUTE_MARGIN:
                {
                    this.margins = MarginsInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_MARGIN_LEFT:
                {
                    // Per-side names go through the allocating Margins getter and replace only
                    // that side. A null result from 'auto' or a bad value becomes Auto again
                    // through the side setter's InitDims.
                    this.Margins.Left = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_MARGIN_TOP:
                {
                    this.Margins.Top = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_MARGIN_RIGHT:
                {
                    this.Margins.Right = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_MARGIN_BOTTOM:
                {            
                    this.Margins.Bottom = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_PADDING:
                {
                    this.padding = MarginsInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_PADDING_LEFT:
                {
                    this.Padding.Left = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_PADDING_TOP:
                {
                    this.Padding.Top = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_PADDING_RIGHT:
                {
                    this.Padding.Right = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_PADDING_BOTTOM:
                {
                    this.Padding.Bottom = DimensionInfo.ParseNoException(value);
                    break;
                }
                case ATTRIBUTE_FLOAT:
                {
                    this.floatType = (FloatType)Parser.ParseEnumHelper(typeof(FloatType), value, FloatType.Default);
                    break;
                }
                case ATTRIBUTE_CLEAR_FLOAT:
                {
                    // The keyword both is accepted as a synonym for ClearFloatingElements.All.
                    // Every other value goes through ParseEnumHelper.
                    if (StyleInfo.VALUE_BOTH == nv.ValueLower)
                    {
                        this.clearFloatingElements = ClearFloatingElements.All;
                    }
                    else
                    {
                          this.clearFloatingElements = (ClearFloatingElements)Parser.ParseEnumHelper(typeof(ClearFloatingElements), value, ClearFloatingElements.Default);
                    }
                    break;
                }
                case ATTRIBUTE_VERTICAL_ALIGNMENT:
                {
                    this.verticalAlignment = (VerticalAlignment)Parser.ParseEnumHelper(typeof(VerticalAlignment), value, VerticalAlignment.Default);
                    break;
                }
                case ATTRIBUTE_LINE_ALIGNMENT:
                {
                    this.lineAlignment = (LineAlignment)Parser.ParseEnumHelper(typeof(LineAlignment), value, LineAlignment.Default);
                    break;
                }
                 
                // Stored verbatim with no parsing. Null or empty leaves the attribute unset.
                case ATTRIBUTE_SPREADSHEET_COLORDATA:
                {
                   this.spreadsheet_ColorData = value;
                   break;
                }
            }     
        }

        /// <summary>
        /// Removes each named attribute in turn through RemoveAttribute.
        /// </summary>
        internal void RemoveAttributes(IEnumerable<string> attributeNames)
        {
            foreach (string attr in attributeNames)
                RemoveAttribute(attr);
        }

        /// <summary>
        /// Clears an attribute by passing a null value through SetAttribute, so clearing follows
        /// each branch's handling of null.
        /// </summary>
        internal void RemoveAttribute(string name)
        {
            SetAttribute(name, null);
        }

        internal StyleInfo Clone()
        {            
            // The appearance, margins, padding and font size get copies of their own. The other fields are
            // shared with the original through MemberwiseClone.
            StyleInfo cp = (StyleInfo)this.MemberwiseClone();
            // DimensionInfo has no members that change its fields after construction. Width,
            // height and min width are replaced rather than edited when a style changes, which is
            // why they can stay shared with the original.
            if (this.appearance != null)
                cp.appearance = (AppearanceBase)this.appearance.Clone();
            if (this.margins != null)
                cp.margins = this.margins.Clone();
            if (this.padding != null)
                cp.padding = this.padding.Clone();
            if (this.fontSize != null)
                cp.fontSize = this.fontSize.Clone();
            
            if ( ! String.IsNullOrEmpty( this.spreadsheet_ColorData ) )
            {
                cp.spreadsheet_ColorData = this.spreadsheet_ColorData;
            }

            cp.underlineStyle = this.underlineStyle;


            return cp;
        }

        /// <summary>
        /// Writes None as none and All as all. Any other combination lists its sides in the fixed
        /// order top, right, bottom, left, separated by spaces. Example: Top|Left gives "top left",
        /// which SetAttribute parses back to the same flags.
        /// </summary>
        internal static string GetAttributeValueAsString(BorderSides sides)
        {
            string sidesStr = null;
            if (BorderSides.None == sides)
            {
                sidesStr = VALUE_NONE;
            }
            else if (BorderSides.All == sides)
            {
                sidesStr = VALUE_ALL;
            }
            else
            {
                sidesStr = string.Empty;
                if ((((int)sides) & (int)BorderSides.Top) != 0)
                {
                    sidesStr += (sidesStr.Length > 0) ? " " : string.Empty;
                    sidesStr += VALUE_TOP;
                }
                if ((((int)sides) & (int)BorderSides.Right) != 0)
                {
                    sidesStr += (sidesStr.Length > 0) ? " " : string.Empty;
                    sidesStr += VALUE_RIGHT;
                }
                if ((((int)sides) & (int)BorderSides.Bottom) != 0)
                {
                    sidesStr += (sidesStr.Length > 0) ? " " : string.Empty;
                    sidesStr += VALUE_BOTTOM;
                }
                if ((((int)sides) & (int)BorderSides.Left) != 0)
                {
                    sidesStr += (sidesStr.Length > 0) ? " " : string.Empty;
                    sidesStr += VALUE_LEFT;
                }
            }
            return sidesStr;
        }

        /// <summary>
        /// Returns a string representation for the style
        /// </summary>
        /// <returns></returns>
        internal string GetStyleString()
        {
            // Serializes the set attributes in a fixed order: appearance colors and gradient, font
            // family, style and weight, text decoration, smoothing, border style and sides, font
            // size, dimensions, margins, padding, border width, clear, float, both alignments and
            // spreadsheet data. Calling this can change state, because AppendTextDecoration brings
            // underlineStyle and FontData.Underline into agreement and may allocate an appearance.
            // ToString, Equals, GetHashCode and ShouldSerialize all share that side effect.
            StringBuilder sb = new StringBuilder();
    
            AppearanceBase appData = null;
            
            if (this.HasAppearance)
            {
                appData = this.Appearance;

                if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_COLOR, appData.ForeColor);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_BACK_COLOR, appData.BackColor);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_BACK_COLOR2, appData.BackColor2);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_BORDER_COLOR, appData.BorderColor);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_BORDER_COLOR_3D_BASE, appData.BorderColor3DBase);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_BACK_GRADIENT_STYLE, Parser.ToString(appData.BackGradientStyle) );

                // Family, style and weight are each passed on whenever font data exists. Style and
                // weight are passed as null when their flag is Default, and handling those values
                // is left to Parser.AppendStyleAttribute.
                if (appData.HasFontData)
                {                    
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_FONT_FAMILY, appData.FontData.Name);                                        
                       
                    DefaultableBoolean italic = appData.FontData.Italic;
                    // True maps to italic and False to normal, matching the values SetAttribute
                    // accepts for font-style.
                    string fontStyle = DefaultableBoolean.True == italic ? "italic" :
                                        DefaultableBoolean.False == italic ? "normal" :
                                        null;
                    
                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_FONT_STYLE, fontStyle);

                    DefaultableBoolean bold = appData.FontData.Bold;
                    string fontWeight = DefaultableBoolean.True == bold ? "bold" :
                                        DefaultableBoolean.False == bold ? "normal" :
                                        null;

                    Parser.AppendStyleAttribute(sb, ATTRIBUTE_FONT_WEIGHT, fontWeight);                    
                }                               
            }             
            
            AppendTextDecoration(sb);

            if (this.IsTextSmoothingModeSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_TEXT_SMOOTHING_MODE, Parser.ToString(this.textSmoothingMode));

            if (this.IsBorderStyleSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_BORDER_STYLE, Parser.ToString(this.borderStyle));

            if (this.IsBorderSidesSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_BORDER_SIDES, StyleInfo.GetAttributeValueAsString(this.borderSides));
                      
            // Each helper does nothing for a null field and otherwise appends the value's short
            // form. An all-auto margins object produces an empty value string.
            FontSizeInfo.AppendStyleAtribute(this.fontSize, ATTRIBUTE_FONT_SIZE, sb);            
            DimensionInfo.AppendStyleAtribute(this.minWidth, ATTRIBUTE_MIN_WIDTH, sb);
            DimensionInfo.AppendStyleAtribute(this.width, ATTRIBUTE_WIDTH, sb);
            DimensionInfo.AppendStyleAtribute(this.height, ATTRIBUTE_HEIGHT, sb);
            MarginsInfo.AppendStyleAtribute(this.margins, ATTRIBUTE_MARGIN, sb);
            MarginsInfo.AppendStyleAtribute(this.padding, ATTRIBUTE_PADDING, sb);

            if (this.IsSolidBorderWidthSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_SOLID_BORDER_WIDTH, System.Xml.XmlConvert.ToString(this.solidBorderWidth));

            if (this.IsClearFloatingElementsSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_CLEAR_FLOAT, Parser.ToString(clearFloatingElements));

            if (this.IsFloatTypeSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_FLOAT, Parser.ToString(this.floatType));

            if (this.IsVerticalAlignmentSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_VERTICAL_ALIGNMENT, Parser.ToString(this.verticalAlignment));

            if (this.IsLineAlignmentSet)
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_LINE_ALIGNMENT, Parser.ToString(this.lineAlignment));

            if ( this.IsSpreadsheet_ColorDataSet )
            {
                Parser.AppendStyleAttribute(sb, ATTRIBUTE_SPREADSHEET_COLORDATA, Parser.ToString(this.spreadsheet_ColorData));
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Resets the underline form and, only where font data already exists, resets the underline
        /// and strikeout flags. No appearance is allocated.
        /// </summary>
        private void ClearUnderlineStyle()
        {
            this.underlineStyle = UnderlineStyle.Default;

            if (this.HasAppearance && this.appearance.HasFontData)
            {
                this.Appearance.FontData.Underline = DefaultableBoolean.Default;
                this.Appearance.FontData.Strikeout = DefaultableBoolean.Default;
            }
        }

        /// <summary>
        /// Writes the text-decoration entry after first reconciling underlineStyle with
        /// FontData.Underline. With synchronize on, a Default form is derived from an explicit
        /// underline flag, Single forces the flag on, the double and accounting forms force it off,
        /// and None changes nothing.
        /// </summary>
        private void AppendTextDecoration(StringBuilder sb, bool synchronize = true)
        {
            // The set ignores case, so a token can be written only once however it was added.
            HashSet<string> synonyms = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

            if (synchronize)
            {
                switch (this.underlineStyle)
                {
                    case UnderlineStyle.Default:
                        SyncUnderline(this.HasAppearance ? appearance : null, ref this.underlineStyle);
                        break;
                    case UnderlineStyle.None:
                        break;
                    case UnderlineStyle.Single:
                        this.Appearance.FontData.Underline = DefaultableBoolean.True;
                        break;
                    case UnderlineStyle.Double:
                    case UnderlineStyle.SingleAccounting:
                    case UnderlineStyle.DoubleAccounting:
                        this.Appearance.FontData.Underline = DefaultableBoolean.False;
                        break;
                }
            }
            else
            {
                SyncUnderline(this.HasAppearance ? appearance : null, ref this.underlineStyle);
            }

            // Strikeout is read only from existing font data, so this line never allocates an
            // appearance.
            DefaultableBoolean strikeout = (this.HasAppearance && this.appearance.HasFontData) ? this.Appearance.FontData.Strikeout : 
                                                                                                            DefaultableBoolean.Default;
            UnderlineStyle lineStyle = this.underlineStyle;


            // A form that is still Default alongside an appearance underline flag is mapped for
            // output only: True becomes Single and False becomes None. The field itself is not
            // changed here.
            if (UnderlineStyle.Default == lineStyle && 
                this.HasAppearance && 
                this.appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
            {
                lineStyle = this.appearance.FontData.Underline == DefaultableBoolean.True ? UnderlineStyle.Single : 
                                                                                            UnderlineStyle.None;
            }

            if (UnderlineStyle.Default == lineStyle &&
                DefaultableBoolean.Default == strikeout)                            
            {
                // do not serialize
                return;
            }

            // Example: Single with strikeout True gives the tokens line-through and underline.
            // None with strikeout False adds no token in either step, so the fallback below writes
            // none.
            if (DefaultableBoolean.True == strikeout)
            {
                synonyms.Add(StyleInfo.VALUE_STRIKEOUT);
            }

            switch (lineStyle)
            {
                case UnderlineStyle.Single:
                    synonyms.Add(StyleInfo.VALUE_UNDERLINE);
                    break;
                case UnderlineStyle.Double:
                    synonyms.Add(StyleInfo.VALUE_DOUBLE);
                    break;
                case UnderlineStyle.SingleAccounting:
                    synonyms.Add(StyleInfo.VALUE_SINGLE_ACCT);
                    break;                
                case UnderlineStyle.DoubleAccounting:
                    synonyms.Add(StyleInfo.VALUE_DOUBLE_ACCT);
                    break;                                       
            }

            if (0 == synonyms.Count)
            {                
                synonyms.Add(StyleInfo.VALUE_NONE);
            }

            sb.AppendFormat("{0}:", ATTRIBUTE_TEXT_DECORATION);
            foreach (string s in synonyms)
            {
                sb.AppendFormat(" {0}", s);
            }
            sb.Append(";");
        }

        /// <summary>
        /// Derives the underline form from FontData.Underline only while the form is still Default
        /// and the flag is explicit: True gives Single and False gives None. An already chosen form
        /// is never overwritten.
        /// </summary>
        private static void SyncUnderline(AppearanceBase app, ref UnderlineStyle underlineStyle)
        {
            if (UnderlineStyle.Default == underlineStyle &&
                    app != null &&
                    app.HasFontData &&
                    DefaultableBoolean.Default != app.FontData.Underline)
            {
                underlineStyle = (app.FontData.Underline == DefaultableBoolean.True) ? UnderlineStyle.Single :
                                                                                                UnderlineStyle.None;
            }
        }

        /// <summary>
        /// Setting the underline form also updates FontData.Underline. None and Single allocate
        /// font data to store False or True, while Default leaves the flag as it is.
        /// </summary>
        internal UnderlineStyle UnderlineStyle
        {
            get { return this.underlineStyle; }
            set
            {
                this.underlineStyle = value;

                switch (this.underlineStyle)
                {
                    case UnderlineStyle.None:
                        this.Appearance.FontData.Underline = DefaultableBoolean.False;
                        break;
                    case UnderlineStyle.Single:
                        this.Appearance.FontData.Underline = DefaultableBoolean.True;
                        break;
                    case UnderlineStyle.Double:
                    case UnderlineStyle.SingleAccounting:
                    case UnderlineStyle.DoubleAccounting:
                        // The double and accounting forms reset the plain flag to Default, and
                        // only when font data exists. SetAttribute sets False for the same forms.
                        if (this.HasAppearance && this.appearance.HasFontData)
                            this.Appearance.FontData.Underline = DefaultableBoolean.Default;
                        break;
                }
            }
        }


        /// <summary>
        /// Appends the style attribute to the string builder.
        /// </summary>
        /// <param name="sb"></param>
        internal void GetAttributes(StringBuilder sb)
        {
            // Wraps the whole style string as the value of a single style attribute appended to
            // sb.
            Parser.AppendAttribute(sb, "style", this.GetStyleString());
        }


        /// <summary>
        /// Font size is resolved first. It clears the FontSize flag from info.flags, so the
        /// appearance merge that follows no longer has that flag requested.
        /// </summary>
        internal void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
        {
            if (this.fontSize != null)            
                this.fontSize.ResolveAppearance(ref appData, ref info);                

            if (this.appearance != null)            
                this.appearance.MergeData(ref appData, ref info.flags);                        
        }



        /// <summary>
        /// ToString is GetStyleString, so two styles are equal when they serialize to the same
        /// text, however that state was reached, and when their IME text styles also match. A null
        /// style counts as an empty string with IMETextStyle.None. Serializing can change the
        /// underline state of both styles.
        /// </summary>
        internal static bool Equals(StyleInfo i1, StyleInfo i2)
        {
            string a = i1 == null ? String.Empty : i1.ToString();
            string b = i2 == null ? String.Empty : i2.ToString();

            if ( a != b )
            {
                return false;
            }

            IMETextStyle ss1 = i1 == null ? IMETextStyle.None : i1.imeTextStyle;
            IMETextStyle ss2 = i2 == null ? IMETextStyle.None : i2.imeTextStyle;

            if (ss1 != ss2)
            {
                return false;
            }


            return true;
        }
        
        /// <summary>
        /// Determines whether two objects are equal. Returns true if the input object is
        /// a StyleInfo with the same style string and IME text style. Otherwise the method returns false.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            return StyleInfo.Equals(this, o as StyleInfo);
        }
        
        /// <summary>
        /// Returns a hash code for this object
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only the style string is hashed, so styles that differ only in IME text style share
            // a hash code, which their inequality permits.
            return this.GetStyleString().GetHashCode();
        }

        /// <summary>
        /// Forwards to the full overload and discards the flags that report whether width or height
        /// came from the style.
        /// </summary>
        internal Size CalcSizeHelper(Size defaultSize, ref PositionElementsInfo info)
        {
            bool widthSpecified;
            bool heightSpecified;

            return this.CalcSizeHelper(defaultSize, ref info, out widthSpecified, out heightSpecified);
        }

        /// <summary>
        /// Starts from defaultSize and replaces width and height with values the style sets that
        /// are not auto. Percentages are taken of info.percentageSize and pixel values are used
        /// directly, and each out flag reports whether its dimension was replaced.
        /// </summary>
        internal Size CalcSizeHelper(Size defaultSize, 
                                     ref PositionElementsInfo info, 
                                     out bool widthSpecified,
                                     out bool heightSpecified)
        {
            widthSpecified = false;
            heightSpecified = false;
            Size result = defaultSize;

            if (this.width != null && !this.width.IsAuto)
            {
                if (this.width.IsPercentage)
                {
                    // multiply to maybe round.
                    int percWidthBase = info.percentageSize.Width;
                    // Without a positive base, a percentage cannot be applied. The default width
                    // stays and widthSpecified remains false.
                    if (percWidthBase > 0)
                    {
                        // Example: a base of 201 and a width of 50% give (int)(201 * 0.5) =
                        // (int)100.5 = 100, because the cast drops the fraction.
                        result.Width = (int)(percWidthBase * (this.width.Value / 100.0f));
                        widthSpecified = true;
                    }
                }
                else
                {
                    // A pixel width is used as given, with no check against the default or the
                    // base size.
                    result.Width = this.width.Value;
                    widthSpecified = true;
                }
            }

            if (this.height != null && !this.height.IsAuto)
            {
                if (this.height.IsPercentage)
                {
                    int percHeightBase = info.percentageSize.Height;
                    if (percHeightBase > 0)
                    {
                        result.Height = (int)(percHeightBase * (this.height.Value / 100.0f));
                        heightSpecified = true;
                    }
                }
                else
                {
                    result.Height = this.height.Value;
                    heightSpecified = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Justify maps to Left and Middle maps to Center. Any other value, Default included, gives
        /// HAlign.Default.
        /// </summary>
        internal static HAlign LineAlignmentToHAlign(LineAlignment lineAlignment)
        {
            switch (lineAlignment)
            {
                case LineAlignment.Left:
                case LineAlignment.Justify:
                    return HAlign.Left;
                case LineAlignment.Center: 
                case LineAlignment.Middle:
                    return HAlign.Center;
                case LineAlignment.Right:
                    return HAlign.Right;
                default:
                    return HAlign.Default;
            }
        }
        
        /// <summary>
        /// Each HAlign member maps back to its named LineAlignment. The round trip is not exact,
        /// because Justify becomes Left and stays Left.
        /// </summary>
        internal static LineAlignment HAlignToLineAlignment(HAlign hAlign)
        {
            switch (hAlign)
            {
                case HAlign.Left:
                    return LineAlignment.Left;                    
                case HAlign.Center:
                    return LineAlignment.Center;                    
                case HAlign.Right:
                    return LineAlignment.Right;
                default:
                    return LineAlignment.Default;
            }
        }

        /// <summary>
        /// Translates each side flag into the matching WinForms Border3DSide bit. None, and any
        /// value without side bits, gives 0.
        /// </summary>
        internal static Flags ToBorder3DSide(BorderSides sides)
        {
            Flags flags = 0;
            if (BorderSides.None != sides)
            {
                if (((int)sides & (int)BorderSides.Left) != 0)
                    flags |= Flags.Left;
                if (((int)sides & (int)BorderSides.Right) != 0)
                    flags |= Flags.Right;

                if (((int)sides & (int)BorderSides.Top) != 0)
                    flags |= Flags.Top;
                if (((int)sides & (int)BorderSides.Bottom) != 0)
                    flags |= Flags.Bottom;
            }
            return flags;
        }
                
        /// <summary>
        /// Margins and padding are applied first, then the node's borders. When inflate is true the
        /// size grows by each; otherwise it shrinks.
        /// </summary>
        internal static void AdjustForMarginsBorderAndPadding(ref Size size, NodeBase node, bool inflate)
        {
            AdjustForMarginsAndPadding(ref size, node, inflate);
            node.AdjustForBorders(ref size, inflate);
        }

        internal static void AdjustForMarginsAndPadding(ref Size size, NodeBase node, bool inflate)
        {
            StyleInfo style = node.StyleIfAllocated;
            if (style != null)
            {   
                MarginsInfo.Adjust(ref size, style.margins, inflate);      
                MarginsInfo.Adjust(ref size, style.padding, inflate);    
            }
        }

        /// <summary>
        /// Example: width 100 with margin-left and margin-right of 5px and padding-left and
        /// padding-right of 2px, deflated, gives 100 - 10 - 4 = 86. A node without an allocated
        /// style returns the width unchanged.
        /// </summary>
        internal static int AdjustWidthForMarginsAndPadding(int width, NodeBase node, bool inflate)
        {
            StyleInfo style = node.StyleIfAllocated;
            if (style != null)
            {
                width = MarginsInfo.AdjustWidth(width, style.margins, inflate);
                width = MarginsInfo.AdjustWidth(width, style.padding, inflate);
            }
            return width;
        }

        internal static int AdjustHeightForMarginsAndPadding(int height, NodeBase node, bool inflate)
        {
            StyleInfo style = node.StyleIfAllocated;
            if (style != null)
            {
                height = MarginsInfo.AdjustHeight(height, style.margins, inflate);
                height = MarginsInfo.AdjustHeight(height, style.padding, inflate);
            }
            return height;
        }

        /// <summary>
        /// Only margins are applied to the rectangle here; padding and borders are left alone.
        /// </summary>
        internal static void AdjustForMargins(ref Rectangle rect, NodeBase node, bool inflate)
        {
            StyleInfo style = node.StyleIfAllocated;
            if (style != null)
                MarginsInfo.Adjust(ref rect, style.margins, inflate);            
        }

        internal static int AdjustWidthForMarginsBorderAndPadding(int width, NodeBase node, bool inflate)
        {
            width = AdjustWidthForMarginsAndPadding(width, node, inflate);
            width = node.AdjustWidthForBorders(width, inflate);
            return width;
        }

        internal static int AdjustHeightForMarginsBorderAndPadding(int height, NodeBase node, bool inflate)
        {
            height = AdjustHeightForMarginsAndPadding(height, node, inflate);
            height = node.AdjustHeightForBorders(height, inflate);
            return height;
        }

        /// <summary>
        /// A style counts as worth saving when its serialized form is non-empty. Because that runs
        /// GetStyleString, this call can also change the underline state.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return ((this.GetStyleString().Length > 0) ? true : false);
        }

        internal bool IsEmpty
        {
            get
            {
                return !this.ShouldSerialize();
            }
        }

        public override string ToString()
        {
            return this.GetStyleString();
        }

        /// <summary>
        /// Lists, in attribute-list order, the names this style sets. Margins and padding appear
        /// only under their shorthands.
        /// </summary>
        internal string[] GetSetAttributes(bool onlyInheritedAttributes)
        {
            List<string> set = new List<string>();

            string[] attributes = onlyInheritedAttributes ? StyleInfo.InheritedAttributes : StyleInfo.AllAttributes;
            foreach(string attr in attributes)
            {
                if (this.IsAttributeSet(attr))
                    set.Add(attr);
            }
            return set.ToArray();
        }

        public string[] GetSetAttributes()
        {
            return this.GetSetAttributes(false /* return all attributes*/);
        }

        internal IMETextStyle IMETextStyle
        {
            get { return this.imeTextStyle; }
            set { this.imeTextStyle = value; }
        }

        /// <summary>
        /// True only for an explicitly set Sub or Super vertical alignment.
        /// </summary>
        internal bool IsSubOrSuperScript
        {
            get
            {
                if (!this.IsVerticalAlignmentSet) return false;

                VerticalAlignment align = this.VerticalAlignment;
                switch (align)
                {
                    case VerticalAlignment.Default:
                    case VerticalAlignment.BaseLine:
                    case VerticalAlignment.Top:
                    case VerticalAlignment.Bottom:
                    case VerticalAlignment.Middle:
                        return false;
                    case VerticalAlignment.Sub:
                    case VerticalAlignment.Super:
                        return true;
                }
                return false;
            }
        }

        private bool IsSpreadsheet_ColorDataSet
        {
            get
            {
                return false == String.IsNullOrEmpty( this.spreadsheet_ColorData );
            }
        }

        internal string Spreadsheet_ColorData
        {
            get
            {
                return this.spreadsheet_ColorData;
            }
        }

        /// <summary>
        /// Reports the effective decoration without changing the style. The underline form falls
        /// back to the font data's flag (True gives Single, False gives None), and strikeout comes
        /// from font data when it is non-default. A null style gives Default for both.
        /// </summary>
        internal static void ResolveTextDecoration(StyleInfo style, out UnderlineStyle underlineStyle, out DefaultableBoolean strikeout)
        {
            underlineStyle = UnderlineStyle.Default;
            strikeout      = DefaultableBoolean.Default;

            if (style == null)
                return;

            underlineStyle = style.underlineStyle;
            if (UnderlineStyle.Default == underlineStyle &&
                style.HasAppearance &&
                style.appearance.HasFontData &&
                DefaultableBoolean.Default != style.appearance.FontData.Underline)
            {
                underlineStyle = (style.appearance.FontData.Underline == DefaultableBoolean.True) ? UnderlineStyle.Single :
                                                                                                UnderlineStyle.None;
            }


            strikeout = 
                style.HasAppearance && 
                style.appearance.HasFontData &&
                DefaultableBoolean.Default != style.appearance.FontData.Strikeout 
                ?
                style.appearance.FontData.Strikeout
                :
                DefaultableBoolean.Default;
        }              

        #region MarginsInfo Class

        /// <summary>
        /// Aggregates information on margins.
        /// A side set to 'auto' leaves the margin unspecified.
        ///</summary>    
        [Serializable]
        [System.ComponentModel.TypeConverter(typeof(Infragistics.Win.FormattedLinkLabel.StyleInfo.MarginsInfo.MarginsInfoTypeConverter))]
        public class MarginsInfo
        {
            /// <summary>
            /// The four sides are never null once a constructor or a side setter has run, because
            /// InitDims replaces null with the shared Auto instance.
            /// </summary>
            private DimensionInfo left;
            private DimensionInfo right;
            private DimensionInfo top;
            private DimensionInfo bottom;

            /// <summary>
            /// All four sides start as the shared Auto instance, so a new instance serializes to
            /// nothing.
            /// </summary>
            public MarginsInfo() : this(DimensionInfo.Auto, DimensionInfo.Auto, DimensionInfo.Auto, DimensionInfo.Auto) 
            {
            }

            /// <summary>
            /// Builds pixel dimensions from plain integers. The parameter order is left, top,
            /// right, bottom.
            /// </summary>
            internal MarginsInfo(int left, int top, int right, int bottom) : this(
                    new DimensionInfo(left, false), new DimensionInfo(top, false),
                    new DimensionInfo(right, false), new DimensionInfo(bottom, false)) 
            {
            }

            /// <summary>
            /// Takes sides in the order left, top, right, bottom, unlike the CSS top, right,
            /// bottom, left order used by Parse and by the string forms. A null side becomes Auto.
            /// </summary>
            internal MarginsInfo(DimensionInfo left, DimensionInfo top, 
                                DimensionInfo right, DimensionInfo bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
                InitDims();
            }            

            private void InitDims()
            {
                if (this.left == null) this.left = DimensionInfo.Auto;
                if (this.right == null) this.right = DimensionInfo.Auto;
                if (this.top == null) this.top = DimensionInfo.Auto;
                if (this.bottom == null) this.bottom = DimensionInfo.Auto;
            }

            /// <summary>
            /// All four sides share one new DimensionInfo instance.
            /// </summary>
            internal void SetAllSides(int val, bool isPrecentage)
            {
                DimensionInfo dim = new DimensionInfo(val, isPrecentage);
                this.left = this.right = this.top = this.bottom = dim;
            }

            [Infragistics.Shared.LocalizedDisplayName("MarginsInfo_Property_DisplayName_Left")]            
            public DimensionInfo Left
            {
                get { return this.left; }
                set { this.left = value; this.InitDims(); }
            }

            [Infragistics.Shared.LocalizedDisplayName("MarginsInfo_Property_DisplayName_Right")]            
            public DimensionInfo Right
            {
                get { return this.right; }
                set { this.right = value; this.InitDims(); }
            }

            [Infragistics.Shared.LocalizedDisplayName("MarginsInfo_Property_DisplayName_Top")]            
            public DimensionInfo Top
            {
                get { return this.top; }
                set { this.top = value; this.InitDims(); }
            }

            [Infragistics.Shared.LocalizedDisplayName("MarginsInfo_Property_DisplayName_Bottom")]            
            public DimensionInfo Bottom
            {
                get { return this.bottom; }
                set { this.bottom = value; this.InitDims(); }
            }

            /// <summary>
            /// Follows the CSS shorthand: one value sets every side, two set top/bottom then
            /// left/right, three set top, left/right, then bottom, and four set top, right, bottom,
            /// left. Example: "1px 2px 3px" gives top 1, right 2, bottom 3 and left 2. Empty input
            /// gives null.
            /// </summary>
            public static MarginsInfo Parse(string str)
            {
                string [] split = Parser.SplitString(str);                
                if (split == null || split.Length == 0) return null;
                
                // An 'auto' entry parses to null, and the constructor's InitDims turns it into
                // Auto.
                DimensionInfo dim = DimensionInfo.Parse(split[0]);            

                DimensionInfo topDim = dim, rightDim = dim, bottomDim = dim, leftDim = dim;
                                
                if (split.Length > 1)
                {
                    DimensionInfo rightLeftDim = DimensionInfo.Parse(split[1]);                                
                    leftDim = rightLeftDim;
                    rightDim = rightLeftDim;                
                }
                if (split.Length > 2)
                    bottomDim = DimensionInfo.Parse(split[2]);                
                if (split.Length > 3)
                    leftDim = DimensionInfo.Parse(split[3]);                    
                                                                                                   
                return new MarginsInfo(leftDim, topDim, rightDim, bottomDim);
            }

            /// <summary>
            /// Any exception from Parse, such as an unparsable number, is swallowed and gives null,
            /// which leaves the margins unset.
            /// </summary>
            internal static MarginsInfo ParseNoException(string str)
            {
                MarginsInfo margins = null;
                try
                {
                    margins = MarginsInfo.Parse(str);
                }
                catch
                {
                }
                return margins;
            }
            
            public override string ToString()
            {                
                return this.GetAttributeValueAsString(true /* fully expanded version*/);                
            }

            /// <summary>
            /// Equal when every side matches by value through DimensionInfo.Equals. Any object that
            /// is not a MarginsInfo gives false.
            /// </summary>
            public override bool Equals(object o)
            {                
                MarginsInfo margins = o as MarginsInfo;
                return margins != null ? 
                            this.Top.Equals(margins.Top) &&
                            this.Right.Equals(margins.Right) &&
                            this.Bottom.Equals(margins.Bottom) &&
                            this.Left.Equals(margins.Left) 
                        : 
                            false;
            }

            /// <summary>
            /// XORs the side hashes, so two margins that are equal as compared by Equals share a
            /// hash code.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Top.GetHashCode() ^ this.Right.GetHashCode() ^
                       this.Bottom.GetHashCode() ^ this.Left.GetHashCode();
            }

            internal string GetAttributeValueAsString()
            {
                return this.GetAttributeValueAsString(false);
            }

            /// <summary>
            /// True when any side is not auto. All four sides auto means nothing needs saving.
            /// </summary>
            internal bool ShouldSerialize()
            {
                return this.Top.ShouldSerialize() ||
                        this.Bottom.ShouldSerialize() ||
                        this.Left.ShouldSerialize() ||
                        this.Right.ShouldSerialize();
            }

            /// <summary>
            /// Writes the shortest CSS form unless fullyExpandedVersion is set; an auto side prints
            /// as auto. Examples: all sides 2px gives "2px"; top and bottom 1px with left and right
            /// 3px gives "1px 3px"; top 1px, bottom 4px, left and right 3px gives "1px 3px 4px".
            /// All-auto margins give an empty string in either mode.
            /// </summary>
            internal string GetAttributeValueAsString(bool fullyExpandedVersion)
            {
                // all dimensions auto
                bool allAutos = !this.ShouldSerialize();
                if (allAutos)
                {
                    return String.Empty;
                }

                if (!fullyExpandedVersion)
                {
                    // top == bottom and left == right
                    if (this.Top.Equals(this.Bottom) &&
                        this.Left.Equals(this.Right))
                    {
                        if (this.Top.Equals(this.Left))
                        {
                            // all the same
                            return this.Top.GetAttributeValueAsString(true);
                        }

                        return this.Top.GetAttributeValueAsString(true) +
                            " " + this.Right.GetAttributeValueAsString(true);
                    }

                    // left == right: { top, right, bottom }
                    if (this.Left.Equals(this.Right))
                    {
                        return
                        this.Top.GetAttributeValueAsString(true) + " " +
                        this.Right.GetAttributeValueAsString(true) + " " +
                        this.Bottom.GetAttributeValueAsString(true);
                    }
                }

                // fully expanded is in top, right, bottom, left order
                return
                    this.Top.GetAttributeValueAsString(true) + " " +
                    this.Right.GetAttributeValueAsString(true) + " " +
                    this.Bottom.GetAttributeValueAsString(true) + " " +
                    this.Left.GetAttributeValueAsString(true);
            }

            /// <summary>
            /// Both append helpers do nothing for null margins and otherwise write the short form.
            /// </summary>
            internal static void AppendAtribute(MarginsInfo val, string attributeName, StringBuilder sb)
            {
                if ( val != null)
                    Parser.AppendAttribute(sb, attributeName, val.GetAttributeValueAsString());                
            }

            internal static void AppendStyleAtribute(MarginsInfo val, string attributeName, StringBuilder sb)
            {
                if (val != null)
                    Parser.AppendStyleAttribute(sb, attributeName, val.GetAttributeValueAsString());
            }
            
            /// <summary>
            /// The copy shares its DimensionInfo sides with the original. Side setters replace the
            /// references, so editing one object's side does not alter the other's.
            /// </summary>
            internal MarginsInfo Clone()
            {
                return (MarginsInfo)this.MemberwiseClone();
            }

            /// <summary>
            /// These static wrappers accept null margins and then leave the rectangle or size
            /// unchanged.
            /// </summary>
            internal static void Inflate(ref Rectangle rect, MarginsInfo margins)
            {
                if (margins != null)
                    margins.Inflate(ref rect);
            }

            internal static void Deflate(ref Rectangle rect, MarginsInfo margins)
            {
                if (margins != null)
                    margins.Deflate(ref rect);
            }

            internal static void Inflate(ref Size sz, MarginsInfo margins)
            {
                if (margins != null)
                    margins.Inflate(ref sz);
            }

            internal static void Deflate(ref Size sz, MarginsInfo margins)
            {
                if (margins != null)
                    margins.Deflate(ref sz);
            }

            internal static void Adjust(ref Size sz, MarginsInfo margins, bool inflate)
            {
                if (inflate)
                    MarginsInfo.Inflate(ref sz, margins);
                else
                    MarginsInfo.Deflate(ref sz, margins);
            }

            internal static void Adjust(ref Rectangle rect, MarginsInfo margins, bool inflate)
            {
                if (inflate)
                    MarginsInfo.Inflate(ref rect, margins);
                else
                    MarginsInfo.Deflate(ref rect, margins);
            }

            internal static int AdjustWidth(int width, MarginsInfo margins, bool inflate)
            {
                return (inflate ? 
                            MarginsInfo.InflateWidth(width, margins) : 
                            MarginsInfo.DeflateWidth(width, margins));                
            }

            internal static int AdjustHeight(int height, MarginsInfo margins, bool inflate)
            {
                return (inflate ? 
                            MarginsInfo.InflateHeight(height, margins) : 
                            MarginsInfo.DeflateHeight(height, margins));                
            }

            internal static int InflateWidth(int w, MarginsInfo margins)
            {
                return (margins == null) ? w : margins.InflateWidth(w);
            }

            internal static int DeflateWidth(int w, MarginsInfo margins)
            {
                return (margins == null) ? w : margins.DeflateWidth(w);
            }

            internal static int InflateHeight(int h, MarginsInfo margins)
            {
                return (margins == null) ? h : margins.InflateHeight(h);
            }

            internal static int DeflateHeight(int h, MarginsInfo margins)
            {
                return (margins == null) ? h : margins.DeflateHeight(h);
            }

            /// <summary>
            /// Moves the origin up and left by the left and top sides and grows the rectangle by
            /// both sides on each axis. Auto sides contribute 0 through Value. Example: (10, 10,
            /// 100, 50) with 5px on every side becomes (5, 5, 110, 60).
            /// </summary>
            internal void Inflate(ref Rectangle rect)
            {
                rect.X -= this.Left.Value;
                rect.Y -= this.Top.Value;
                rect.Width += this.Left.Value + this.Right.Value;
                rect.Height += this.Top.Value + this.Bottom.Value;
            }

            /// <summary>
            /// The exact inverse of Inflate. No clamping is done, so sides larger than the
            /// rectangle produce a negative width or height.
            /// </summary>
            internal void Deflate(ref Rectangle rect)
            {
                rect.X += this.Left.Value;
                rect.Y += this.Top.Value;
                rect.Width -= this.Left.Value + this.Right.Value;
                rect.Height -= this.Top.Value + this.Bottom.Value;
            }
            
            internal void Inflate(ref Size sz)
            {
                sz.Width += this.Left.Value + this.Right.Value;
                sz.Height += this.Top.Value + this.Bottom.Value;
            }
            
            internal void Deflate(ref Size sz)
            {
                sz.Width -= this.Left.Value + this.Right.Value;
                sz.Height -= this.Top.Value + this.Bottom.Value;
            }
            
            internal int InflateWidth(int w)
            {
                return w + this.Left.Value + this.Right.Value;
            }
            
            internal int DeflateWidth(int w)
            {
                return w - this.Left.Value - this.Right.Value; 
            }

            internal int InflateHeight(int h)
            {
                return h + this.Top.Value + this.Bottom.Value;
            }

            internal int DeflateHeight(int h)
            {
                return h - this.Top.Value - this.Bottom.Value; 
            }

            /// <summary>
            /// Fills each null or auto side from source while keeping sides that already have
            /// values. A null source changes nothing.
            /// </summary>
            internal void Merge(MarginsInfo source)
            {
                if (source != null)
                {
                    if (this.left == null || this.left.IsAuto) this.left = source.left;
                    if (this.right == null || this.right.IsAuto) this.right = source.right;
                    if (this.top == null || this.top.IsAuto) this.top = source.top;
                    if (this.bottom == null || this.bottom.IsAuto) this.bottom = source.bottom;
                }
            }
            
            #region MarginsInfoTypeConverter Class

            /// <summary>
            /// Lets a property grid expand the four sides and edit margins as a single string, with
            /// the culture's list separator between values.
            /// </summary>
            public sealed class MarginsInfoTypeConverter : System.ComponentModel.ExpandableObjectConverter
            {
                public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
                {
                    return true;
                }

                public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
                {
                    System.ComponentModel.PropertyDescriptorCollection returnValue = null;
                    MarginsInfo mi = value as MarginsInfo;
                    if (mi != null)
                    {
                        // (GetProperties) doesn't guarantee a sort order so we can't index the resulting collection directly.
                        // Instead we fill an array with just the named items we want and sort it explicitly.
                        System.ComponentModel.PropertyDescriptorCollection allProperties = System.ComponentModel.TypeDescriptor.GetProperties(mi);
                        // The array is filled in the order the descriptors arrive, then sorted by
                        // the explicit name list so the grid shows Left, Top, Right, Bottom.
                        System.ComponentModel.PropertyDescriptor[] properties = new System.ComponentModel.PropertyDescriptor[4];
                        int i = 0;
                        foreach (System.ComponentModel.PropertyDescriptor prop in allProperties)
                        {
                            switch (prop.Name)
                            {
                                case "Left":
                                case "Top":
                                case "Right":
                                case "Bottom":
                                    properties[i++] = prop;
                                    break;
                            }
                        }
                        returnValue = new System.ComponentModel.PropertyDescriptorCollection(properties).Sort(new string[] { "Left", "Top", "Right", "Bottom" });
                    }
                    return returnValue;
                }

                public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
                {
                    if (typeof(string) == destinationType)
                        return true;

                    return base.CanConvertTo(context, destinationType);
                }

                public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (typeof(string) == destinationType &&
                        value is MarginsInfo)
                    {
                        if (culture == null)
                            culture = System.Globalization.CultureInfo.CurrentCulture;

                        // The values are separated with the culture's list separator so they can be split again on conversion back.
                        string listSep = culture.TextInfo.ListSeparator;

                        MarginsInfo margin = (MarginsInfo)value;

                        // All-auto margins return ToString, whose fully expanded form is an empty
                        // string in that case.
                        if (!margin.ShouldSerialize())
                        {
                            return margin.ToString();
                        }

                        // The order is left, top, right, bottom, matching the constructor that
                        // ConvertFrom calls. Each side prints through DimensionInfo.ToString, so
                        // an auto side reads auto. Example with ',' as the separator: "5px, auto,
                        // 5px, auto".
                        return string.Format("{0}{4} {1}{4} {2}{4} {3}", margin.left, margin.top, margin.right, margin.bottom, listSep);
                    }

                    return base.ConvertTo(context, culture, value, destinationType);
                }

                public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
                {
                    if (typeof(string) == sourceType)
                        return true;

                    return base.CanConvertFrom(context, sourceType);
                }

                public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    if (value is string)
                    {
                        if (culture == null)
                            culture = System.Globalization.CultureInfo.CurrentCulture;

                        // see comments above -- re: list seps for certain cultures
                        string listSep = culture.TextInfo.ListSeparator;

                        // Blank text converts to null, which means no margins object.
                        string text = ((string)value).Trim();

                        if (text.Length == 0)
                            return null;

                        // Use the ListSeparator for the culture formatted values
                        string[] values = text.Split(listSep[0]);

                        // Exactly four values are required. Fewer or more raise an
                        // ArgumentException that names the text and the expected separator.
                        if (values.Length != 4)
                        {
                            throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_188", text, listSep));
                        }

                        DimensionInfo[] dims = new DimensionInfo[4];
                        for (int i = 0; i < dims.Length; ++i)
                        {
                            // Each element keeps the space that follows the separator when it was
                            // written. DimensionInfo.Parse receives the element trimmed.
                            dims[i] = DimensionInfo.Parse(values[i].Trim());
                        }

                        // Parse returns null for auto, and the constructor turns that null back
                        // into Auto, so text written by ConvertTo converts back to equal margins.
                        return new MarginsInfo(dims[0], dims[1], dims[2], dims[3]);
                    }

                    return base.ConvertFrom(context, culture, value);
                }
            }

            #endregion //MarginsInfoTypeConverter
        }
        #endregion //MarginsInfo

        #region DimensionInfo Class

        /// <summary>
        /// representation of a CSS dimension including the '%' qualifier.
        /// </summary>
        [Serializable]
        [System.ComponentModel.TypeConverter(typeof(Infragistics.Win.FormattedLinkLabel.StyleInfo.DimensionInfo.DimensionInfoTypeConverter))]
        public class DimensionInfo
        {
            /// <summary>
            /// Pixel or percent amount. For the Auto instance it holds Int32.MinValue, which Value
            /// hides.
            /// </summary>
            private int val;
            private bool isPercentage;

            public DimensionInfo(int val, bool isPercentage)
            {
                this.val = val;
                this.isPercentage = isPercentage;
            }

            /// <summary>
            /// Lazily created shared zero-pixel instance.
            /// </summary>
            public static DimensionInfo Zero
            {
                get
                {
                    if (ZERO == null)
                        ZERO = new DimensionInfo(0, false);
                    return ZERO;
                }
            }

            /// <summary>
            /// Lazily created shared instance that stands for auto. IsAuto compares references, so
            /// only this exact object counts as auto.
            /// </summary>
            public static DimensionInfo Auto
            {
                get
                {
                    if (AUTO == null)
                        AUTO = new DimensionInfo(Int32.MinValue, false);
                    return AUTO;
                }
            }

            /// <summary>
            /// Auto reads as 0, so margin and size arithmetic treat an auto side as nothing.
            /// </summary>
            public int Value
            {
                get
                {
                    return this.IsAuto ? 0 : this.val;
                }
            }

            public bool IsPercentage
            {
                get
                {
                    return this.isPercentage;
                }
            }

            public override string ToString()
            {
                return this.GetAttributeValueAsString( true);
            }

            /// <summary>
            /// Reference comparison with the shared Auto instance. A separately constructed
            /// DimensionInfo holding Int32.MinValue is not auto here, although Equals reports it
            /// equal to Auto.
            /// </summary>
            internal bool IsAuto
            {
                get
                {
                    return (this == Auto);
                }
            }

            internal bool ShouldSerialize()
            {
                return false == this.IsAuto;
            }

            internal string GetAttributeValueAsString()
            {
                return this.GetAttributeValueAsString(false);
            }

            #region Private implementation

            /// <summary>
            /// A percentage prints as the number followed by %, and any other value prints as the
            /// number followed by px, using culture-invariant formatting. Auto prints as auto or as
            /// empty text, depending on includeAutoStr. Example: 25 percent gives "25%" and 12
            /// pixels gives "12px".
            /// </summary>
            internal string GetAttributeValueAsString(bool includeAutoStr)
            {
                if (this.IsAuto)
                {
                    return includeAutoStr ? StyleInfo.VALUE_AUTO : String.Empty;
                }
                string retval = System.Xml.XmlConvert.ToString(this.val);
                if (this.IsPercentage)
                {
                    retval += "%";
                }
                else
                {
                    retval += "px";
                }
                return retval;
            }

            /// <summary>
            /// Backing fields for Zero and Auto, created on first read.
            /// </summary>
            private static DimensionInfo ZERO = null;
            private static DimensionInfo AUTO = null;

            #endregion //Private implementation

            // Does not catch exceptions.
            public static DimensionInfo Parse(string str)
            {
                // Null or empty text gives null. A trailing % marks a percentage, a trailing px is
                // dropped and a bare number means pixels; auto in any case returns null, the
                // caller's sign for unset. The suffix checks are case-sensitive. Examples: "25%"
                // gives 25 percent, and both "12px" and "12" give 12 pixels.
                if (str == null || str.Length <= 0) return null;

                bool isPerc = false;

                if (isPerc = str.EndsWith("%"))
                {
                    str = str.Substring(0, str.Length - "%".Length);
                }
                else if (str.EndsWith("px"))
                {
                    str = str.Substring(0, str.Length - "px".Length);
                }
                else if (Parser.StringEquals(str, StyleInfo.VALUE_AUTO, true /* ignore case*/))
                {
                    return null;
                }

                int val = Parser.ParseInt(str);
                return new DimensionInfo(val, isPerc);
            }

            /// <summary>
            /// Any exception from Parse gives null, which callers treat as unset.
            /// </summary>
            internal static DimensionInfo ParseNoException(string str)
            {
                DimensionInfo dim = null;
                try
                {
                    dim = DimensionInfo.Parse(str);
                }
                catch
                {
                }
                return dim;
            }

            internal static void AppendAtribute(DimensionInfo val, string attributeName, StringBuilder sb)
            {
                if (val != null)
                    Parser.AppendAttribute(sb, attributeName, val.GetAttributeValueAsString());
            }

            internal static void AppendStyleAtribute(DimensionInfo val, string attributeName, StringBuilder sb)
            {
                if (val != null)
                    Parser.AppendStyleAttribute(sb, attributeName, val.GetAttributeValueAsString());
            }

            public override bool Equals(object o)
            {
                return DimensionInfo.Equals(this, o as DimensionInfo);
            }

            /// <summary>
            /// The same reference, including two nulls, is equal. A single null is not equal to
            /// anything, and otherwise both the number and the percentage flag must match.
            /// </summary>
            internal static bool Equals(DimensionInfo a, DimensionInfo b)
            {
                if (a == b) return true;

                if (null == a || null == b) return false;

                return a.val == b.val && a.isPercentage == b.isPercentage;
            }

            public override int GetHashCode()
            {
                return this.val.GetHashCode() ^ this.isPercentage.GetHashCode();
            }

            /// <summary>
            /// Shallow copy. The two fields are value types, so the copy is fully independent.
            /// </summary>
            internal DimensionInfo Clone()
            {
                return (DimensionInfo)this.MemberwiseClone();
            }

            #region DimensionInfoTypeConverter Class

            /// <summary>
            /// Converts to and from the same text that style strings use. The text auto converts
            /// back to null.
            /// </summary>
            public sealed class DimensionInfoTypeConverter : System.ComponentModel.StringConverter
            {
                public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (typeof(string) == destinationType &&
                        value is DimensionInfo)
                    {
                        return value.ToString();
                    }

                    return base.ConvertTo(context, culture, value, destinationType);
                }

                public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    if (value is string)
                    {
                        return DimensionInfo.Parse((string)value);
                    }

                    return base.ConvertFrom(context, culture, value);
                }
            }

            #endregion //DimensionInfoTypeConverter
        }
        #endregion //DimensionInfo

        #region FontSizeInfo Class

        /// <summary>
        /// Represents the font-size CSS attribute. A value ending in "pt" is taken as a size in points,
        /// a value starting with a sign is taken as relative to the current font size.
        /// </summary>       
        [System.ComponentModel.TypeConverter(typeof(Infragistics.Win.FormattedLinkLabel.StyleInfo.FontSizeInfo.FontSizeInfoTypeConverter))]
        [System.Serializable()]        
        public class FontSizeInfo 
        {
            /// <summary>
            /// Number of steps or points, or DEFAULT_SIZE while unset.
            /// </summary>
            private float   size;

            /// <summary>
            /// Sentinel meaning no size has been given. IsDefault and Equals compare against it.
            /// </summary>
            internal const float DEFAULT_SIZE = float.MinValue;

            private bool  isSizeRelative;

            private bool isSizeInPoints;
                                    
            // default constructor
            internal FontSizeInfo() : this(DEFAULT_SIZE, false, false)
            {
            }
                        
            internal FontSizeInfo(float size, bool isSizeRelative, bool isSizeInPoints)
            {
                this.size = size;
                this.isSizeInPoints = isSizeInPoints;
                this.isSizeRelative = isSizeRelative;
            }

            public float Size
            {
                get { return this.size; }
                set { this.size = value; }
            }

            public bool IsSizeRelative
            {
                get { return this.isSizeRelative; }
                set { this.isSizeRelative = value; }
            }

            public bool IsSizeInPoints
            {
                get { return this.isSizeInPoints; }
                set { this.isSizeInPoints = value; }
            }
            
            public override string ToString()
            {               
                return GetAttributeValueAsString();                
            }

            /// <summary>
            /// Unset sizes give an empty string. A relative size that is not negative gets a
            /// leading +, and points get a pt suffix. Examples: relative 2 gives "+2", and relative
            /// -1.5 in points gives "-1.5pt".
            /// </summary>
            internal string GetAttributeValueAsString()
            {
                string attrib = String.Empty;
                if (false == this.IsDefault)
                {
                    attrib = System.Xml.XmlConvert.ToString(this.Size);
                    if (this.IsSizeRelative && this.Size >= 0)
                        attrib = "+" + attrib;                    

                    if (this.IsSizeInPoints)
                        attrib += "pt";
                }
                return attrib;
            }

            internal static void AppendAtribute(FontSizeInfo val, string attributeName, StringBuilder sb)
            {
                if (val != null)
                    Parser.AppendAttribute(sb, attributeName, val.GetAttributeValueAsString());
            }

            internal static void AppendStyleAtribute(FontSizeInfo val, string attributeName, StringBuilder sb)
            {
                if (val != null)
                    Parser.AppendStyleAttribute(sb, attributeName, val.GetAttributeValueAsString());
            }

            /// <summary>
            /// Returns the new size in points, floored at 0.1, or 0 when no size is set. The
            /// current size comes from resolving only the owner's font size, falling back to the
            /// base font.
            /// </summary>
            private float GetFontSizeInPoints(ref ResolveAppearanceContext info)
            {
                // cannot get a font size if no size is set.
                if (DEFAULT_SIZE == this.Size)
                    return 0;

                // Calculate the "current" font size in the owner's context.
                ResolveAppearanceContext sizeInfo = info;
                // The caller's context is copied and narrowed to FontSize, so the owner resolves
                // just that value and info.flags is left unchanged.
                sizeInfo.flags = AppearancePropFlags.FontSize;
                AppearanceData appData = new AppearanceData();
                info.Owner.ResolveAppearance(ref appData, ref sizeInfo);

                // Fall back to the base font if the font data doesn't have a valid size.
                float currentSize = appData.FontData.SizeInPoints;
                // A resolved size of zero or less falls back to the base font's size.
                if (currentSize <= 0)
                    currentSize = info.BaseFont.SizeInPoints;

                float newSize = 0;
                if (false == IsSizeInPoints)
                {
                    // Without pt, the number picks a step from the table: an absolute value is the
                    // index itself, a relative one is offset by 3 first, and the index is clamped
                    // to 0..7 after truncation. Examples with the table below: "+1" gives index 4
                    // and adds 2 points, "1" gives index 1 and subtracts 4, and "-5" gives -2,
                    // clamped to 0, which subtracts 10.
                    int relSize = (int) this.Size;
                    if (this.IsSizeRelative)
                        relSize += 3;
                    
                    int[] cnst = new int[] { -10, -4, -2, 0, 2, 4, 10, 25 };
                    int adjustedI = Math.Max ( 0, Math.Min( cnst.Length - 1, relSize) );
                    newSize = currentSize + cnst[adjustedI];
                }
                else
                {
                    // the size is in points.
                    newSize = this.Size;
                    // A relative point size adds to the current size. Example: current 10 with
                    // "-2pt" gives 8, while an absolute "12pt" gives 12.
                    if (this.IsSizeRelative)
                        newSize += currentSize;                    
                }
                // The result never falls below 0.1, so a large reduction still yields a positive
                // size and never collides with the 0 meaning unset.
                return Math.Max(.1F, newSize);
            }
            
            /// <summary>
            /// Applies the size only when the caller still requests FontSize. A set size always
            /// resolves to at least 0.1, so the zero check only skips default instances.
            /// </summary>
            internal void ResolveAppearance(ref AppearanceData appData, ref ResolveAppearanceContext info)
            {
                if ((info.flags & AppearancePropFlags.FontSize) != 0)
                {
                    // calculate the size
                    float size = GetFontSizeInPoints(ref info);
                    if (0f != size)
                    {
                        appData.FontData.SizeInPoints = size;
                        // The check above guarantees the flag is set, so XOR clears it, which
                        // tells later resolvers the size is already decided.
                        info.flags ^= AppearancePropFlags.FontSize;
                    }                       
                }                    
            }

            #region Private Impl

            /// <summary>
            /// Returns true if the size hasn't been set yet.
            /// </summary>
            public bool IsDefault
            {
                get { return DEFAULT_SIZE == this.size; }
            }

            /// <summary>
            /// Determines whether two objects are equal. Returns true if the input object is
            /// a FontSizeInfo with the same size settings. Otherwise the method returns false.
            /// </summary>
            /// <param name="o"></param>
            /// <returns></returns>
            public override bool Equals(object o)
            {
                return (o is FontSizeInfo) ? Equals(this, (FontSizeInfo)o) : false;
            }

            /// <summary>
            /// Returns a hash code for this object
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                return this.size.GetHashCode() ^ 
                        this.isSizeInPoints.GetHashCode() ^
                        this.isSizeRelative.GetHashCode();
            }            

            /// <summary>
            /// Null and default instances are interchangeable here. Two unset sizes are equal, an
            /// unset size never equals a set one, and two set sizes must agree in size, relativity
            /// and unit.
            /// </summary>
            internal static bool Equals(FontSizeInfo o1, FontSizeInfo o2)
            {                
                bool defaultO1 = o1 == null || o1.IsDefault;
                bool defaultO2 = o2 == null || o2.IsDefault;

                // either both objects are in default state (i.e. undefined),
                // or neither is default state, i.e. a valid font size.
                //
                if (defaultO1 || defaultO2)
                {
                    if (defaultO1 != defaultO2)
                        return false;
                }
                else
                {
                    if (o1.isSizeInPoints != o2.isSizeInPoints ||
                        o1.isSizeRelative != o2.isSizeRelative ||
                        o1.size != o2.size)
                        return false;
                }

                return true;
            }

            #endregion // Private Impl            

            internal static FontSizeInfo ParseNoException(string attributeValue)
            {
                FontSizeInfo size = null;
                try
                {
                    size = FontSizeInfo.Parse(attributeValue);
                }
                catch
                {
                }
                return size;
            }

            /// <summary>
            /// A trailing pt, matched case-sensitively, marks points and is stripped. Bare "pt" is
            /// too short to be stripped. A leading + or - marks the size as relative. Null or empty
            /// text gives null.
            /// </summary>
            internal static FontSizeInfo Parse(string attributeValue)
            {
                if (null == attributeValue || 0 == attributeValue.Length) return null;

                bool isSizeInPoints = false;
                if (attributeValue.EndsWith("pt") &&
                    attributeValue.Length > "pt".Length)
                {
                    // trim-off the ending "pt" clause
                    attributeValue = attributeValue.Substring(0,
                        attributeValue.Length - "pt".Length);
                    isSizeInPoints = true;
                }

                // parse (+|-)prefix
                bool isSizeRelative = ('-' == attributeValue[0] || '+' == attributeValue[0]);

                // The sign stays in the text handed to Parser.ParseFloat, so a relative size keeps
                // its direction in the parsed number.
                float size = Parser.ParseFloat(attributeValue);
                return new FontSizeInfo(size, isSizeRelative, isSizeInPoints);
            }

            /// <summary>
            /// Shallow copy. All fields are value types, so the copy can be edited independently.
            /// </summary>
            internal FontSizeInfo Clone()
            {
                return (FontSizeInfo)this.MemberwiseClone();
            }

            #region FontSizeInfoTypeConverter Class

            /// <summary>
            /// Converts through ToString and Parse, the same text used in style strings. Blank text
            /// converts to null.
            /// </summary>
            public sealed class FontSizeInfoTypeConverter : System.ComponentModel.StringConverter
            {
                public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
                {
                    if (typeof(string) == destinationType &&
                        value is FontSizeInfo)
                    {
                        return value.ToString();
                    }

                    return base.ConvertTo(context, culture, value, destinationType);
                }

                public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
                {
                    if (value is string)
                    {
                        return FontSizeInfo.Parse((string)value);                        
                    }

                    return base.ConvertFrom(context, culture, value);
                }
            }            

            #endregion //FontSizeInfoTypeConverter
        }
        #endregion // FontSizeInfo        
    }
}
