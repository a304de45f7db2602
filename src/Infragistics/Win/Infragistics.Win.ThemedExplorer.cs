/*
 * Supplies the colors, margins, sizes and drawing used to paint explorer-bar elements under visual
 * styles. The values come from two sources. The first is a ThemeSectionParser, which finds the
 * current theme's shell style library, reads its UIFILE resource, splits the text into sections,
 * items and name/value attributes, and caches every value it derives. The second is the base
 * class's numeric part/state calls, such as GetThemeColor, DrawThemeBackground and
 * GetThemeItemSize. Nearly every public member first asks the parser's IsSectionsEmpty, which
 * performs the lazy load, and uses the part/state path only when parsing produced no sections.
 * ThemeHandleReset throws away all parser state, so the next query loads the theme again.
 */
namespace Infragistics.Win
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// <summary>
	/// IG ExplorerBar Themes Support.
	/// </summary>
	/// <remarks>
	/// Application code should use the <b>XPThemes.ExplorerBar</b>.
	/// <p></p>
	/// This provides basic ExplorerBar theming though native-api access
	/// to the <strong>ShellStyle.dll</strong>.
	/// </remarks>
	/// <seealso cref="Infragistics.Win.XPThemes"/>
	public class ThemedExplorer : Infragistics.Win.ThemeItemBase
	{
		#region Member Variables

		/// <summary>
		/// The single parser this instance reads from. Nothing is loaded at construction; the first
		/// IsSectionsEmpty query loads the library and parses it, and Reset returns the parser to
		/// that unloaded state.
		/// </summary>
		private ThemeSectionParser sectionParser = new ThemeSectionParser();

		#endregion // Member Variables

		#region Dispose

		/// <summary>
		/// Called when [theme handle reset].
		/// </summary>
		protected override void ThemeHandleReset()
		{
			// When the base class resets its theme handle, the parsed values and the loaded
			// library may belong to the old theme. Clearing them here makes the next property read
			// load the current theme's shell style library.
			this.Reset();
		}

		/// <summary>
		/// Resets the cached shell style information.
		/// </summary>
		private void Reset()
		{
			// The parser's Reset clears its caches, disposes cached images, frees the library and
			// nulls the sections, so any later lookup starts over from a fresh load.
			this.sectionParser.Reset();
		}

		#endregion // Dispose

		#region Constructors

		/// <summary>
		/// Internal, so instances are created only inside this assembly. The string is the class
		/// name handed to ThemeItemBase, and the numeric part and state ids passed to the base
		/// calls below are used together with it.
		/// </summary>
		internal ThemedExplorer() : base("EXPLORERBAR") { }

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Returns the color used for normal group headers.
		/// </summary>
		public Color GroupHeaderColor
		{
			// Tries three sources in order: Color.Empty when themes are unsupported, the parsed
			// foreground for the normal group head in the Normal state, and otherwise the base
			// text color of part 8 (the part DrawBackground uses for NormalGroupHeader) with state
			// 1.
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if(false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, ExplorerButtonState.Normal);
				else
					return base.GetThemeColor(8, ThemedExplorer.GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the color used for normal group items.
		/// </summary>
		public Color GroupItemColor
		{
			// The parsed path reads the "sectiontaskss" section. Without parsed sections there is
			// no separate item lookup, so the value is simply GroupHeaderColor.
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if (false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM, ExplorerButtonState.Normal);
				else
					return this.GroupHeaderColor;
			}
		}

		/// <summary>
		/// Returns the color used for active normal group headers.
		/// </summary>
		public Color ActiveGroupHeaderColor
		{
			// Hot makes the parser read the "element [id=atom(title)][mousefocused]" item. The
			// fallback asks the base for part 8 with state 2, which is what GetExplorerButtonState
			// returns for Hot.
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if (false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD, ExplorerButtonState.Hot);
				else
					return base.GetThemeColor(8, ThemedExplorer.GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the color used for active normal group items.
		/// </summary>
		public Color ActiveGroupItemColor
		{
			// As with GroupItemColor, the fallback has no item-specific lookup and reuses
			// ActiveGroupHeaderColor.
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if (false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM, ExplorerButtonState.Hot);
				else
					return this.ActiveGroupHeaderColor;
			}
		}

		/// <summary>
		/// Returns the color used for special group headers.
		/// </summary>
		public Color SpecialGroupHeaderColor
		{
			// Part 12 is the same part DrawBackground uses for SpecialGroupHeader. The parser
			// reads the "button [id=atom(header)]" item of "mainsectionss".
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if (false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, ExplorerButtonState.Normal);
				else
					return base.GetThemeColor(12, ThemedExplorer.GetExplorerButtonState(ExplorerButtonState.Normal), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the color used for active special group headers.
		/// </summary>
		public Color ActiveSpecialGroupHeaderColor
		{
			// Hot state of the special group head: the parser reads the mousefocused title item of
			// "mainsectionss", and the fallback uses part 12 with state 2.
			get
			{
				if (XPThemes.ThemesSupported == false)
					return Color.Empty;
				else if (false == this.sectionParser.IsSectionsEmpty)
					return this.sectionParser.GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD, ExplorerButtonState.Hot);
				else
					return base.GetThemeColor(12, ThemedExplorer.GetExplorerButtonState(ExplorerButtonState.Hot), ThemeColorProperty.TEXTCOLOR);
			}
		}

		/// <summary>
		/// Returns the start color of explorer bar background gradient.
		/// </summary>
		public Color BackgroundGradient
		{
			// Unlike the text colors, this property has no ThemesSupported check. With sections,
			// the value is the first color from GetBackgroundGradient; without them, it is
			// GRADIENTCOLOR1 of part 0, state 0.
			get
			{
				Color color1;
				// If the explorer background attribute matches none of the forms
				// GetBackgroundGradient knows, color1 comes back as Color.Empty and is returned as
				// is.
				if (false == this.sectionParser.IsSectionsEmpty)
				{
					Color color2;
					GradientStyle gradientStyle;
					this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradientStyle);
				} 
				else
					return base.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR1);

				return color1;
			}
		}

		/// <summary>
		/// Returns the end color of explorer bar background gradient.
		/// </summary>
		public Color BackgroundGradient2
		{
			// For solid "rgb"/"argb" backgrounds and for "rcbmp" backgrounds, the parser sets both
			// colors to the same value, so this equals BackgroundGradient.
			get
			{
				Color color1, color2;
				if (false == this.sectionParser.IsSectionsEmpty)
				{
					GradientStyle gradientStyle;
					this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradientStyle);
				}
				else
					return base.GetThemeColor(0, 0, ThemeColorProperty.GRADIENTCOLOR2);

				return color2;
			}
		}

		/// <summary>
		/// Returns the gradient style of explorer bar background.
		/// </summary>
		public GradientStyle BackgroundGradientStyle
		{
			// Without sections the style is always Vertical. With sections it is None for solid or
			// bitmap backgrounds, Horizontal for gradient depth 0, Vertical for depth 1 or any
			// other depth, and None when nothing matched.
			get
			{
				Color color1, color2;
				GradientStyle gradientStyle;
				if (false == this.sectionParser.IsSectionsEmpty)
					this.sectionParser.GetBackgroundGradient(out color1, out color2, out gradientStyle);
				else
					gradientStyle = GradientStyle.Vertical;

				return gradientStyle;
			}
		}

		/// <summary>
		/// Returns the color used to draw normal group background.
		/// </summary>
		public Color GroupFillColor
		{
			// The parsed path converts the "background" attribute of "tasklist
			// [id=atom(tasklist)]" in "sectionss" with ColorFromString. A gradient(...) or
			// rcbmp(...) value falls through to Color.FromName, is not a known color, and so
			// yields Color.Empty.
			get
			{
				if (false == this.sectionParser.IsSectionsEmpty) 
					return this.sectionParser.GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
				else
					return base.GetThemeColor(5, 0, ThemeColorProperty.FILLCOLOR);
			}
		}

		/// <summary>
		/// Returns the color used to draw normal group border.
		/// </summary>
		public Color GroupBorderColor
		{
			// Reads the "bordercolor" attribute of the same tasklist item. When that attribute is
			// missing, the empty string converts to Color.Empty.
			get
			{
				if (false == this.sectionParser.IsSectionsEmpty) 
					return this.sectionParser.GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND);
				else
					return base.GetThemeColor(5, 0, ThemeColorProperty.BORDERCOLOR);
			}
		}
		#endregion //Properties

		#region Public Methods

		/// <summary>
		/// Gets the header border thickness for the specified item/state.
		/// </summary>
		/// <param name="headerType">Type of the header.</param>
		/// <returns>The group header border thickness.</returns>
		public Margins GetHeaderBorderThicknesses(ThemedExplorer.HeaderType headerType)
		{
			// With no parsed sections, the thickness is 1 on each side. With sections it comes
			// from the "borderthickness" rect() value, and it is zero on each side when that value
			// is missing or malformed.
			if (!this.sectionParser.IsSectionsEmpty)
				return this.sectionParser.GetHeaderBorderThicknesses(headerType);
			else
				return new Margins(1, 1, 1, 1, false);
		}

		/// <summary>
		/// Gets the header padding for the specified item/state.
		/// </summary>
		/// <param name="headerType">Type of the header.</param>
		/// <returns>The group header padding.</returns>
		public Margins GetHeaderPadding(ThemedExplorer.HeaderType headerType)
		{
			// Same shape as GetHeaderBorderThicknesses, but it reads the "padding" rect() value of
			// the header item.
			if (!this.sectionParser.IsSectionsEmpty)
				return this.sectionParser.GetHeaderPadding(headerType);
			else
				return new Margins(1, 1, 1, 1, false);
		}

		/// <summary>
		/// Draws the pin button.
		/// </summary>
		/// <param name="pinned">pinned.</param>
		/// <param name="buttonState">state of the button.</param>
		/// <param name="drawParams">The UIElementDrawParams.</param>
		/// <param name="rect">The rect.</param>
		/// <param name="clipRect">The clip rect.</param>
		/// <param name="scale">if set to <c>true</c> [scale].</param>
		/// <returns>A boolean value indicating if the pin button is drawn.</returns>
		public bool DrawPinButton(bool pinned, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool scale)
		{
			// The pin uses part 3. Unpinned buttons use states 1 to 3 and pinned buttons states 4
			// to 6, in the order normal, hot, pressed. For example, pinned with MouseOver set
			// gives state 5.
			int partId = 3;

			int stateId;
			// Inactive is tested first, so an inactive button is drawn in its normal state even
			// when mouse flags are also set.
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
			{
				stateId = (pinned)? 4 : 1;
			}
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
			{
				stateId = (pinned)? 6 : 3;
			}
			else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
			{
				stateId = (pinned)? 5 : 2;
			}
			else
				stateId = (pinned)? 4 : 1;

			// With scale, DrawSystemSizeItemPart gets only rect. Otherwise DrawThemeBackground
			// draws the part at rect, limited by clipRect.
			if (scale)
				return this.DrawSystemSizeItemPart(ref drawParams, partId, stateId, rect);
			else
				return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}

		/// <summary>
		/// Maps each button type to the part id used by the base part/state calls, matching the EBP
		/// names noted beside the values. A value outside the enum gets the HeaderClose part.
		/// </summary>
		private static int GetExplorerButtonPart(ThemedExplorer.ExplorerButtonType type)
		{
			switch(type)
			{
				case ThemedExplorer.ExplorerButtonType.HeaderClose:
					return 2; //EBP_HEADERCLOSE;
				case ThemedExplorer.ExplorerButtonType.NormalGroupCollapse:
					return 6; //EBP_NORMALGROUPCOLLAPSE;
				case ThemedExplorer.ExplorerButtonType.NormalGroupExpand:
					return 7; //EBP_NORMALGROUPEXPAND;
				case ThemedExplorer.ExplorerButtonType.SpecialGroupCollapse:
					return 10; //EBP_SPECIALGROUPCOLLAPSE;
				case ThemedExplorer.ExplorerButtonType.SpecialGroupExpand:
					return 11; //EBP_SPECIALGROUPEXPAND;
				case ThemedExplorer.ExplorerButtonType.IEBarMenu:
					return 4;
			}

			// should not be hit
			return 2; //EBP_HEADERCLOSE;
		}

		/// <summary>
		/// Normal, Hot and Pressed become states 1, 2 and 3. The color properties also use this
		/// mapping for their fallback state, and any other value is treated as Normal.
		/// </summary>
		private static int GetExplorerButtonState(ThemedExplorer.ExplorerButtonState state)
		{
			switch(state)
			{
				case ThemedExplorer.ExplorerButtonState.Normal:
					return 1;

				case ThemedExplorer.ExplorerButtonState.Hot:
					return 2;

				case ThemedExplorer.ExplorerButtonState.Pressed:
					return 3; //EBHC_PRESSED;
			}

			// should not be hit
			return 1;
		}

		/// <summary>
		/// Draws the explorer bar button.
		/// </summary>
		/// <param name="buttonType">Type of the button.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <param name="drawParams">The draw params.</param>
		/// <param name="rect">The rect.</param>
		/// <param name="clipRect">The clip rect.</param>
		/// <returns></returns>
		public bool DrawButton(ThemedExplorer.ExplorerButtonType buttonType, ThemedExplorer.ExplorerButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			// The part, state and native size are worked out before the type decides the route.
			// This is because HeaderClose and IEBarMenu always use the part/state path, and the
			// arrow buttons use it only when no sections were parsed.
			int partId, stateId;

			partId = ThemedExplorer.GetExplorerButtonPart(buttonType);
			stateId = ThemedExplorer.GetExplorerButtonState(buttonState);

			// The part's native size for this state. It is compared with rect below to choose
			// between the system-size drawing call and the plain background call.
			Size buttonSize = this.GetThemeItemSize(ref drawParams, partId, stateId);

			// Custom rendering for these
			switch(buttonType)
			{
				case ThemedExplorer.ExplorerButtonType.HeaderClose:
				case ThemedExplorer.ExplorerButtonType.IEBarMenu:
					break;
				default:

					// Arrow buttons report that nothing was drawn when themes are unsupported,
					// without touching the parser or the part path.
					if (!XPThemes.ThemesSupported)
						return false;
			
					// The parsed "content" attribute is drawn, and its result is returned even
					// when it is false, so a failed parsed draw does not fall back to the theme
					// part.
					if (!this.sectionParser.IsSectionsEmpty)
						return this.sectionParser.DrawAttribute(ref drawParams, rect, clipRect, this.sectionParser.GetButtonAttribute(buttonType, buttonState));

					break;
			}

			// When rect matches the native size, the part is drawn as is and clipped. For example,
			// a 16x16 part in a 20x20 rect goes through DrawSystemSizeItemPart instead.
			if (buttonSize != rect.Size)
				return this.DrawSystemSizeItemPart(ref drawParams, partId, stateId, rect);
			else
				return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}

		/// <summary>
		/// Calculates the size of the button (close or maximize).
		/// </summary>
		/// <param name="buttonType">Type of the button.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <param name="drawParams">The draw params.</param>
		/// <returns></returns>
		public Size GetButtonSize(ThemedExplorer.ExplorerButtonType buttonType, ThemedExplorer.ExplorerButtonState buttonState, ref UIElementDrawParams drawParams)
		{
			// A parsed minimum size wins only when it is non-empty. GetAttributeMinSize returns
			// Size.Empty for anything other than a loadable rcbmp, including the "rgb(0,0,0)" that
			// GetButtonAttribute gives HeaderClose and IEBarMenu. In those cases the theme part's
			// size is returned.
			Size buttonSize = Size.Empty; 

			if (!this.sectionParser.IsSectionsEmpty)
				buttonSize = this.sectionParser.GetAttributeMinSize(this.sectionParser.GetButtonAttribute(buttonType, buttonState));

			if(buttonSize == Size.Empty)
			{
				int partId = ThemedExplorer.GetExplorerButtonPart(buttonType);
				int stateId = ThemedExplorer.GetExplorerButtonState(buttonState);
				return this.GetThemeItemSize(ref drawParams, partId, stateId);
			}

			return buttonSize;
		}

		/// <summary>
		/// Calculates the size of the button (close or maximize).
		/// </summary>
		/// <param name="buttonType">Type of the button.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <param name="g">The graphics object.</param>
		/// <returns></returns>
		[Obsolete("This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control.")]
		public Size GetButtonSize(ThemedExplorer.ExplorerButtonType buttonType, ThemedExplorer.ExplorerButtonState buttonState, Graphics g)
		{
			// Passes a null control to the control-aware overload, so that overload's per-control
			// DPI handling has no control to use.
			return this.GetButtonSize(null, buttonType, buttonState, g);
		}

		/// <summary>
		/// Calculates the size of the button (close or maximize).
		/// </summary>
		/// <param name="buttonType">Type of the button.</param>
		/// <param name="buttonState">State of the button.</param>
		/// <param name="g">The graphics object.</param>
		/// <param name="control">The control</param>
		public Size GetButtonSize(Control control, ThemedExplorer.ExplorerButtonType buttonType, ThemedExplorer.ExplorerButtonState buttonState, Graphics g)
		{
			// Same order as the drawParams overload: parsed rcbmp size first, then the theme item
			// size, here measured through the control and Graphics.
			Size buttonSize = Size.Empty;

			if (!this.sectionParser.IsSectionsEmpty)
				buttonSize = this.sectionParser.GetAttributeMinSize(this.sectionParser.GetButtonAttribute(buttonType, buttonState));

			if (buttonSize == Size.Empty)
			{
				int partId = ThemedExplorer.GetExplorerButtonPart(buttonType);
				int stateId = ThemedExplorer.GetExplorerButtonState(buttonState);
				return this.GetThemeItemSize(control, g, partId, stateId);
			}

			return buttonSize;
		}

		/// <summary>
		/// Draws the background.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="drawParams">The draw params.</param>
		/// <param name="rect">The rect.</param>
		/// <param name="clipRect">The clip rect.</param>
		/// <returns></returns>
		public bool DrawBackground(ThemedExplorer.BackgroundType type, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			// The state is always 0 for backgrounds, and only the part varies. Header and any
			// unlisted value use part 1, NormalGroup 5, SpecialGroup 9, NormalGroupHeader 8 and
			// SpecialGroupHeader 12.
			int partId, stateId = 0;
			switch (type)
			{
				case ThemedExplorer.BackgroundType.Header:
					partId = 1;
					break;
				case ThemedExplorer.BackgroundType.NormalGroup:
					partId = 5;
					break;
				case ThemedExplorer.BackgroundType.SpecialGroup:
					partId = 9;
					break;
				case ThemedExplorer.BackgroundType.NormalGroupHeader:
					partId = 8;
					break;
				case ThemedExplorer.BackgroundType.SpecialGroupHeader:
					partId = 12;
					break;
				default:
					partId = 1;
					break;
			}

			// The explorer-bar header never goes through the parser. It is always drawn as theme
			// part 1, even when themes are unsupported.
			if (type != ThemedExplorer.BackgroundType.Header)
			{
				if (!XPThemes.ThemesSupported)
					return false;

				if (!this.sectionParser.IsSectionsEmpty)
				{
					// Only header backgrounds get stretch margins, taken from their
					// borderthickness. Group backgrounds pass null, so a bitmap background is
					// drawn scaled whole into rect.
					Margins borderThickness = null;
					if(type == ThemedExplorer.BackgroundType.NormalGroupHeader)
						borderThickness = this.sectionParser.GetHeaderBorderThicknesses(ThemedExplorer.HeaderType.NormalGroupHeader);
					else if(type == ThemedExplorer.BackgroundType.SpecialGroupHeader)
						borderThickness = this.sectionParser.GetHeaderBorderThicknesses(ThemedExplorer.HeaderType.SpecialGroupHeader);

					return this.sectionParser.DrawAttribute(ref drawParams, rect, clipRect, this.sectionParser.GetBackgroundAttribute(type), borderThickness);
				}
			}

			// Reached for Header, or for the other types when no sections were parsed.
			return this.DrawThemeBackground(ref drawParams, partId, stateId, rect, clipRect);
		}

		/// <summary>
		/// Draws the explorer background.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		/// <param name="rect">The rect.</param>
		/// <param name="clipRect">The clip rect.</param>
		/// <returns></returns>
		public bool DrawExplorerBackground(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect)
		{
			// There is no part/state fallback here. A false result tells the caller that nothing
			// was painted, either because themes are off or because the shell style library gave
			// no sections.
			if (!XPThemes.ThemesSupported)
				return false;

			if (this.sectionParser.IsSectionsEmpty)
				return false;

			return this.sectionParser.DrawAttribute(ref drawParams, rect, clipRect, this.sectionParser.GetExplorerBackgroundAttribute());
		}
		#endregion Public Methods

		#region Inner classes

		/// <summary>
		/// Reads the current theme's shell style library and answers lookups of the form (section
		/// name, item header, attribute name). Loading is lazy: the Sections property loads the
		/// library, pulls the UIFILE resource text and parses it once. Each derived value has its
		/// own cache and its own lock, and most caches store their first result even when it is
		/// empty. Reset drops the caches and the library so that the next access loads again.
		/// </summary>
		private class ThemeSectionParser
		{
			#region Private caches + fields
			// Loading
			private string shellStylePath;
			/// <summary>
			/// Null means not loaded yet. An empty array means loaded with nothing found, which
			/// stops repeated load attempts until Reset sets it back to null.
			/// </summary>
			private ShellStyleSection[] sections;

			// Cache
			private Color cachedBackgroundGradient;
			/// <summary>
			/// Together with cachedBackgroundGradientStyle, these hold the last
			/// GetBackgroundGradient result. An empty first color means not cached, so a background
			/// whose first color parses to Empty is computed again on every call.
			/// </summary>
			private Color cachedBackgroundGradient2;
			/// <summary>
			/// Maps each AttributeType member name to its value. It is filled once by the static
			/// constructor.
			/// </summary>
			private static readonly Dictionary<string, ThemedExplorer.ThemeSectionParser.AttributeType> attributeTypeTable;

			// Cache - Value type, use syncLock
			private GradientStyle cachedBackgroundGradientStyle = (GradientStyle)(-1);

			// Cache - reference type, use sync object
			private Dictionary<ThemedExplorer.BackgroundType, string> backgroundAttributes;
			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> backgroundColors;
			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> borderColors;
			private Dictionary<ThemedExplorer.HeaderType, Margins> borderThicknesses;
			/// <summary>
			/// Keyed by button type and state, because the Hot state reads a different item header
			/// from Normal and Pressed.
			/// </summary>
			private ThemedExplorer.ThemeSectionParser.DualKeyHashtable<ThemedExplorer.ExplorerButtonType, ThemedExplorer.ExplorerButtonState, string> buttonAttributes;
			/// <summary>
			/// Keyed by the full gradient attribute text. Only gradients with depth 0 or 1 are
			/// stored.
			/// </summary>
			private Dictionary<string, GradientInfo> cachedGradients;
			private Dictionary<string, Color> cachedColors;
			/// <summary>
			/// Keyed by the full rcbmp attribute text. The images belong to this cache and are
			/// disposed when Reset clears it.
			/// </summary>
			private Dictionary<string, Image> cachedImages;
			/// <summary>
			/// Keyed by part and state. A missing attribute is stored as Color.Empty, so it is not
			/// searched for again.
			/// </summary>
			private ThemedExplorer.ThemeSectionParser.DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ThemedExplorer.ExplorerButtonState, Color> foregroundColors;
			private Dictionary<ThemedExplorer.HeaderType, Margins> headerPaddings;
			#endregion //Private caches + fields

			#region Constructors
			/// <summary>
			/// Initializes the <see cref="ThemeSectionParser"/> class.
			/// </summary>
			static ThemeSectionParser()
			{
                // Enum.GetValues returns every AttributeType member. ToString gives the member
                // name, for example "borderthickness", which becomes the key.
                Array attributeTypes = Enum.GetValues(typeof(AttributeType));
                attributeTypeTable = new Dictionary<string, AttributeType>(attributeTypes.Length);
                
                foreach (AttributeType attributeType in attributeTypes)
                    attributeTypeTable[attributeType.ToString()] = attributeType;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ThemeSectionParser"/> class.
			/// </summary>
			public ThemeSectionParser()
			{
				// Field initializers have already run, so the lock objects exist and the handle is
				// zero. With every cache still null, this call sets only the scalar gradient cache
				// to its "not computed" values.
				this.Reset();
			}
			#endregion //Constructors

			#region Implementation
			/// <summary>
			/// Color from string.
			/// </summary>
			/// <param name="value">The value.</param>
			/// <returns></returns>
			private static Color ColorFromString(string value)
			{
				// Accepts "#..." through ColorTranslator.FromHtml, "argb(a,r,g,b)", "rgb(r,g,b)",
				// or a known color name, and returns Color.Empty for anything else. Exceptions
				// from parsing or from component ranges are swallowed, so malformed input also
				// yields Empty. An empty string reaches FromName and returns Empty.
				Color color = Color.Empty;
				value = value.Trim();

				try
				{
					if(value.StartsWith("#"))
						color = ColorTranslator.FromHtml(value);
					else if(value.StartsWith("argb"))
					{
						// The pattern captures only digits. An empty group, as in "argb(,1,2,3)",
						// makes int.Parse throw, and the catch turns that into Color.Empty.
						Regex argbRegex = new Regex(@"\s*argb\s*\(\s*(?<a>\d*)[^,]*\,\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
						Match match = argbRegex.Match(value);
						if(match.Success)
						{
							int alpha = int.Parse(match.Groups["a"].Value);
							// A zero alpha is treated as fully opaque, so "argb(0,255,0,0)"
							// produces opaque red rather than a transparent color.
							if(alpha == 0)
								alpha = 255;

							color = Color.FromArgb(alpha, int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["g"].Value), int.Parse(match.Groups["b"].Value));
						}
					}
					else if(value.StartsWith("rgb"))
					{
						// For example, "rgb(0,128,255)" gives r=0, g=128, b=255 with alpha 255. A
						// component above 255 makes FromArgb throw, which ends as Color.Empty.
						Regex rgbRegex = new Regex(@"\s*rgb\s*\(\s*(?<r>\d*)[^,]*\,\s*(?<g>\d*)[^,]*\,\s*(?<b>\d*)[^\\]*\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
						Match match = rgbRegex.Match(value);
						if(match.Success)
							color = Color.FromArgb(int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["g"].Value), int.Parse(match.Groups["b"].Value));
					}
						// sample: Orange
					else
					{
						// Color.FromName returns a color even for unknown names, so the
						// IsKnownColor test is what turns unknown words, such as the text
						// "gradient(...)", into Color.Empty.
						color = Color.FromName(value.Trim());
						if(color.IsKnownColor == false)
							color = Color.Empty;
					}
				}
					// catch all
				catch(Exception)
				{}

				return color;
			}

			/// <summary>
			/// Rectangle from string.
			/// </summary>
			/// <param name="value">The value.</param>
			/// <returns></returns>
			private static Rectangle RectFromString(string value)
			{
				// trim any whites paces to make regex parsing consistent
				value = value.Trim();

				// match a four sized array (l, t, r, b)
				Regex rectRegex = new Regex(@"\s*rect\s*\(\s*(?<l>[-+]?\d+)[^,]*\,\s*(?<t>[-+]?\d+)[^,]*\,\s*(?<r>[-+]?\d+)[^,]*\,\s*(?<b>[-+]?\d+)[^\\]*\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
				// Expects "rect(l, t, r, b)" with optionally signed integers. For example,
				// "rect(2,3,4,5)" gives Left 2, Top 3, Right 4, Bottom 5. Callers read those four
				// edges back as margins and never use Width or Height.
				Match match = rectRegex.Match(value);

				// make sure regex succeeded
				if(match.Success)
				{
					try
					{
						// An out-of-range number makes int.Parse throw, and the catch returns
						// Rectangle.Empty, which callers turn into zero margins.
						return Rectangle.FromLTRB(int.Parse(match.Groups["l"].Value), int.Parse(match.Groups["t"].Value),
							int.Parse(match.Groups["r"].Value), int.Parse(match.Groups["b"].Value));
					}
						//just catch and return empty otherwise
					catch
					{
						return Rectangle.Empty;
					}
				}

				return Rectangle.Empty;
			}

			/// <summary>
			/// Disposes this instance.
			/// </summary>
			public void Dispose()
			{
				// The same as Reset. OnApplicationExit calls it so that the library is freed at
				// shutdown.
				this.Reset();
			}

			/// <summary>
			/// Draws an attribute.
			/// </summary>
			/// <param name="drawParams">The draw params.</param>
			/// <param name="rect">The rect.</param>
			/// <param name="invalidRect">The invalid rect.</param>
			/// <param name="attribute">The attribute.</param>
			/// <returns></returns>
			public bool DrawAttribute(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, string attribute)
			{
				// Draws with no stretch margins, so a bitmap attribute is scaled whole into rect.
				return this.DrawAttribute(ref drawParams, rect, invalidRect, attribute, null);
			}

			/// <summary>
			/// Draws an attribute.
			/// </summary>
			/// <param name="drawParams">The draw params.</param>
			/// <param name="rect">The rect.</param>
			/// <param name="invalidRect">The invalid rect.</param>
			/// <param name="attribute">The attribute.</param>
			/// <param name="borderThickness">The border thickness.</param>
			/// <returns></returns>
			public bool DrawAttribute(ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, string attribute, Margins borderThickness)
			{
				// Paints one attribute value in this order: a gradient, a resource bitmap, then a
				// plain color. It returns false for "dtb..." values and for anything it cannot
				// parse. Fills cover only the rect/invalidRect overlap, while a gradient brush
				// spans all of rect, so a partial repaint keeps the same color progression.
				Rectangle intersectedRect = Rectangle.Intersect(rect, invalidRect);
				
				Graphics graphics = drawParams.Graphics;
				// check for a gardient
				if(attribute.StartsWith("gradient"))
				{
					GradientInfo gradientInfo;

					// cached?
					if(this.CachedGradients.ContainsKey(attribute))
					{
						// A cached gradient skips the regex. The brush is still built from the
						// full rect so that clipped repaints line up.
						gradientInfo = this.CachedGradients[attribute];

						// draw
						using(LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, gradientInfo.Color1, gradientInfo.Color2, gradientInfo.Mode))
							graphics.FillRectangle(gradientBrush, intersectedRect);

						return true;
					}

					// sample: gradient(rgb(0,255,0),#D9D9D9,1)
					Regex gradientRegex = new Regex(@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
					// The first group may hold one parenthesized call such as rgb(0,255,0), so the
					// commas inside it do not end the group early. The third group is the depth
					// number.
					Match match = gradientRegex.Match(attribute);

					// make sure it succeeded
					if(match.Success)
					{
						Color color1 = ThemedExplorer.ThemeSectionParser.ColorFromString(match.Groups["first"].Value);
						Color color2 = ThemedExplorer.ThemeSectionParser.ColorFromString(match.Groups["second"].Value);
						// Depth 0 gives a horizontal gradient and depth 1 a vertical one. Any
						// other depth returns false before caching, so that attribute is parsed
						// again on every draw.
						int depth = int.Parse(match.Groups["third"].Value);

						LinearGradientMode mode;
						if(depth == 0)
							mode = LinearGradientMode.Horizontal;
						else if(depth == 1)
							mode = LinearGradientMode.Vertical;
						else
						{
							return false;
						}

						// cache
						this.CachedGradients.Add(attribute, new GradientInfo(color1, color2, mode));

						// draw
						using(LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, color1, color2, mode))
							graphics.FillRectangle(gradientBrush, intersectedRect);

						return true;
					}
				}

				// check for a resource bitmap
				if(attribute.StartsWith("rcbmp"))
				{
					// Resource bitmaps are loaded once per attribute text, kept in CachedImages,
					// and drawn from the cache after that.
					Image bitmap;

					// cached?
					if(this.CachedImages.ContainsKey(attribute))
					{
						bitmap = this.CachedImages[attribute];

						// With stretch margins, drawing goes through DrawImageBackground. That
						// path takes its target area from drawParams (InvalidRect and Element),
						// not from rect.
						if(borderThickness != null)
						{
							AppearanceData appData = new AppearanceData();
                            appData.ImageBackground = bitmap;
							appData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
							appData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(borderThickness.Left,
								borderThickness.Top, borderThickness.Right, borderThickness.Bottom);
							
							DrawUtility.DrawImageBackground(graphics, ref appData, drawParams.AlphaBlendMode, 
                                drawParams.InvalidRect, drawParams.Element, null);
						}
						else
							graphics.DrawImage(bitmap, rect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);

						return true;
					}

					// sample: "rcbmp(resId, w, rightCapSize, leftOffset, topOffset, slicesOnSides, sizeType, innerUpscaleable, onlyDrawParts)"
					Regex rcbmpRegex = new Regex(@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
					// Seven comma-separated fields. Only the first, the resource id, and the
					// third, the transparency color, are read.
					Match match = rcbmpRegex.Match(attribute);

					// make sure it succeeded
					if(match.Success)
					{
						// A non-numeric id makes int.Parse throw here. The module handle is set
						// because callers reach this method only after IsSectionsEmpty, which
						// loads the library first.
						int resId = int.Parse(match.Groups["resId"].Value);
                        // The raw text is kept because the digit test below needs the field even
                        // when it does not parse as a color.
                        string colorAsString = match.Groups["color"].Value.Trim();
						Color transpColor = ThemedExplorer.ThemeSectionParser.ColorFromString(match.Groups["color"].Value);

						// "#" followed by the number is the string form LoadImage accepts for an
						// integer resource id. The image is requested as a DIB section so that its
						// pixel bits can be read below.
						IntPtr hImage = XPThemes.NativeWindowMethods.LoadImage(this.hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);

						// cached, no need to finally
						if(hImage != IntPtr.Zero )
						{
							// try the non-transparent approach first
							XPThemes.NativeWindowMethods.BITMAP myBitmap = new XPThemes.NativeWindowMethods.BITMAP();
							int result = XPThemes.NativeWindowMethods.GetBitmap(hImage, Marshal.SizeOf(typeof(XPThemes.NativeWindowMethods.BITMAP)), ref myBitmap);
							// A 32-bit DIB is wrapped as Format32bppArgb to keep its alpha
							// channel. RotateFlip with Rotate180FlipX mirrors the image top to
							// bottom, because DIB rows are stored bottom-up.
							if( result != 0 && myBitmap.bmBitsPixel == 32 && myBitmap.bmWidth > 0 && myBitmap.bmHeight > 0 )
							{
								Bitmap bmp = new Bitmap(myBitmap.bmWidth, myBitmap.bmHeight, 
									myBitmap.bmWidthBytes, System.Drawing.Imaging.PixelFormat.Format32bppArgb,
									myBitmap.bmBits);
								bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
								this.CachedImages.Add(attribute, bmp);

								if(borderThickness != null)
								{
									AppearanceData appData = new AppearanceData();
                                    appData.ImageBackground = bmp;
									appData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
									appData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(borderThickness.Left,
										borderThickness.Top, borderThickness.Right, borderThickness.Bottom);
							
									DrawUtility.DrawImageBackground(graphics, ref appData, drawParams.AlphaBlendMode, 
                                        drawParams.InvalidRect, drawParams.Element, null);
								}
								else 
									graphics.DrawImage(bmp, rect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
							}
							else
							{
								// convert to .net bitmap
								Bitmap bitmap1 = Image.FromHbitmap(hImage);
								// Bitmaps that are not 32-bit go through FromHbitmap, which keeps
								// no alpha, so transparency comes from a color key instead.
								this.CachedImages.Add(attribute, bitmap1);
			
								// IG style color
								if(transpColor == Color.Empty && colorAsString.Length > 0 && char.IsNumber(colorAsString, 0))
									transpColor = Color.Black;

								if(transpColor != Color.Empty)
									bitmap1.MakeTransparent(transpColor);

								if(borderThickness != null)
								{
									AppearanceData appData = new AppearanceData();
                                    appData.ImageBackground = bitmap1;
									appData.ImageBackgroundStyle = ImageBackgroundStyle.Stretched;
									appData.ImageBackgroundStretchMargins = new ImageBackgroundStretchMargins(borderThickness.Left,
										borderThickness.Top, borderThickness.Right, borderThickness.Bottom);
							
									DrawUtility.DrawImageBackground(graphics, ref appData, drawParams.AlphaBlendMode, 
                                        drawParams.InvalidRect, drawParams.Element, null);
								}
								else
								graphics.DrawImage(bitmap1, rect, 0, 0, bitmap1.Width, bitmap1.Height, GraphicsUnit.Pixel);
								// release handle
								NativeWindowMethods.DeleteObject(hImage);
							}

							// The image was cached before drawing, so later calls take the cached
							// branch and never call LoadImage again for this text.
							return true;
						}

						// The load failed and nothing was cached, so the next call tries LoadImage
						// again.
						return false;
					}
				}

				// nothing was drawn
				if(!attribute.StartsWith("dtb"))
				{
					Color color;
					// Only colors that parse are cached. For example, "rgb(255,255,255)" is cached
					// as white, while an empty or unknown value is parsed again and fails on every
					// call.
					if(this.CachedColors.ContainsKey(attribute))
						color = this.CachedColors[attribute];
					else
					{
						color = ThemedExplorer.ThemeSectionParser.ColorFromString(attribute);
						if(color != Color.Empty)
							this.CachedColors.Add(attribute, color);
						else
							return false;
					}

					// draw
					using(Brush brush = new SolidBrush(color))
						graphics.FillRectangle(brush, intersectedRect);

					return true;
				}

				// failed!
				return false;
			}

			/// <summary>
			/// Gets the attribute min size.
			/// </summary>
			/// <param name="attribute">The attribute.</param>
			/// <returns></returns>
			public Size GetAttributeMinSize(string attribute)
			{
				// Only an rcbmp attribute gives a size. Any other attribute, a regex miss or a
				// failed load returns Size.Empty, which callers read as "no parsed size".
				Image bitmap;
				Regex rcbmpRegex;
				Match match;
				int resId;
				IntPtr hImage;

				if(attribute.StartsWith("rcbmp"))
				{
					// cached?
					if(this.CachedImages.ContainsKey(attribute))
					{
						// A bitmap already loaded by DrawAttribute gives its size directly. For
						// the 32-bit path that is the DIB's width and height.
						bitmap = this.CachedImages[attribute];
						return new Size(bitmap.Width, bitmap.Height);
					}

					// sample: "rcbmp(resId, w, rightCapSize, leftOffset, topOffset, slicesOnSides, sizeType, innerUpscaleable, onlyDrawParts)"
					rcbmpRegex = new Regex(@"\s*rcbmp\s*\(\s*(?<resId>([^,]*))\,\s*(?<second>([^,]*))\,\s*(?<color>([^,]*))\,\s*(?<fourth>([^,]*))\,\s*(?<fifth>([^,]*))\,\s*(?<sixth>([^,]*))\,\s*(?<seventh>([^)]*))\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
					match = rcbmpRegex.Match(attribute);

					// make sure it succeeded
					if(match.Success)
					{
						// Without a cached image, the bitmap is loaded only to measure it. Both
						// the managed copy and the GDI handle are released in the finally blocks,
						// and nothing is added to CachedImages.
						resId = int.Parse(match.Groups["resId"].Value);

						hImage = XPThemes.NativeWindowMethods.LoadImage(this.hModuleShellStyle, "#" + resId.ToString(), XPThemes.NativeWindowMethods.ResourceImageType.IMAGE_BITMAP, 0, 0, XPThemes.NativeWindowMethods.LoadImageOptions.CREATEDIBSECTION);
						if(hImage != IntPtr.Zero )
						{
							try
							{
								// convert to .net bitmap
								bitmap = Image.FromHbitmap(hImage);
								try
								{
									return new Size(bitmap.Width, bitmap.Height);
								}
								finally
								{
									if(bitmap != null)
										((IDisposable)bitmap).Dispose();
								}

							}
							finally
							{
								// release handle
								NativeWindowMethods.DeleteObject(hImage);
							}
						}
					}
				}

				// not the specified type so return empty (IG layouts use 0 for MinSizes)
				return Size.Empty;
			}

			/// <summary>
			/// Gets the requested attribute value for the item value.
			/// </summary>
			/// <param name="sectionId">The section id.</param>
			/// <param name="itemId">The item id.</param>
			/// <param name="attributeId">The attribute id.</param>
			/// <returns></returns>
			private string GetAttributeValue(string sectionId, string itemId, string attributeId)
			{
				// Searches only the first section with this name and, inside it, only the first
				// item with this exact header. Names are compared with ordinal equality, and an
				// empty string is returned when the section, item or attribute is missing. Going
				// through Sections can trigger the lazy load.
				foreach (ShellStyleSection section in this.Sections)
				{
					if (section.Name != sectionId)
						continue;
				
					foreach (ThemedExplorer.ThemeSectionParser.ShellStyleItem item in section.Items)
					{
						if (item.Header != itemId)
							continue;

						foreach (ThemedExplorer.ThemeSectionParser.ShellStyleItemAttribute attrib in item.Attributes)
							if (attrib.Name == attributeId)
								return attrib.Value;

						break;
					}
					
					break;
				}

				return string.Empty;
			}

			/// <summary>
			/// Gets the background attribute.
			/// </summary>
			/// <param name="type">The type.</param>
			/// <returns></returns>
			public string GetBackgroundAttribute(ThemedExplorer.BackgroundType type)
			{
				// Uses double-checked caching: an unlocked check, then a second check under the
				// lock, so that only one thread builds and adds the entry. Without the second
				// check, two threads could both Add the same key and the second Add would throw.
				if (this.BackgroundAttributes.ContainsKey(type))
					return this.BackgroundAttributes[type];

				// sync access by object
				lock(backgroundAttributesSynchLock)
				{
					//  attempt a double check
					if (this.BackgroundAttributes.ContainsKey(type))
						return this.BackgroundAttributes[type];

					string sectionId, attributeId;
				
					switch(type)
					{
						case ThemedExplorer.BackgroundType.NormalGroup:
							sectionId = "sectionss";
							attributeId = "tasklist [id=atom(tasklist)]";
							break;
						case ThemedExplorer.BackgroundType.SpecialGroup:
							sectionId = "mainsectionss";

							// SpecialGroup prefers the watermark item and uses the tasklist item
							// only when "mainsectionss" has no watermark item at all.
							attributeId = "tasklist [id=atom(watermark)]";

							// fall back to the tasklist if there is no watermark
							if( !IsItemInSection(sectionId, attributeId) )
								attributeId = "tasklist [id=atom(tasklist)]";
							break;
						case ThemedExplorer.BackgroundType.NormalGroupHeader:
							sectionId = "sectionss";
							attributeId = "button";
							break;
						case ThemedExplorer.BackgroundType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							attributeId = "button [id=atom(header)]";
							break;
						default:
							// Types with no shell style item (Header) get a literal black color.
							// This value is returned directly and is not cached.
							return "rgb(0,0,0)";
					}

					// The result is cached even when it is an empty string, so a missing item is
					// not searched for again until Reset.
					string attribute = this.GetAttributeValue(sectionId, attributeId, "background");
					this.BackgroundAttributes.Add(type, attribute);
					return attribute;
				}
			}

			/// <summary>
			/// Gets the background color.
			/// </summary>
			/// <param name="part">The part.</param>
			/// <returns></returns>
			public Color GetBackgroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
			{
				// Only the normal and special group background parts have a lookup. Other parts
				// return Color.Empty without caching, while the parsed result for the two known
				// parts is cached even when it is Empty.
				if(this.BackgroundColors.ContainsKey(part))
					return this.BackgroundColors[part];

				// sync access by object
				lock(backgroundColorsSynchLock)
				{
					//  attempt a double check
					if(this.BackgroundColors.ContainsKey(part))
						return this.BackgroundColors[part];

					string sectionId, attributeId;
				
					switch(part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
							sectionId = "sectionss";
							attributeId = "tasklist [id=atom(tasklist)]";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
							sectionId = "mainsectionss";
							attributeId = "tasklist [id=atom(tasklist)]";
							break;
						default:
							return Color.Empty;
					}

					Color color = ThemedExplorer.ThemeSectionParser.ColorFromString(this.GetAttributeValue(sectionId, attributeId, "background"));
					this.BackgroundColors.Add(part, color);
					return color;
				}
			}

			/// <summary>
			/// Gets the background gradient.
			/// </summary>
			/// <param name="color1">The color1.</param>
			/// <param name="color2">The color2.</param>
			/// <param name="gradientStyle">The gradient style.</param>
			public void GetBackgroundGradient(out Color color1, out Color color2, out GradientStyle gradientStyle)
			{
				// A non-empty first color means the result is already cached. No lock is taken,
				// and the three cached fields are read one after another.
				if (!this.cachedBackgroundGradient.IsEmpty)
				{
					color1 = this.cachedBackgroundGradient;
					color2 = this.cachedBackgroundGradient2;
					gradientStyle = this.cachedBackgroundGradientStyle;
					return;
				}

				// The explorer background attribute is not cached itself, so each call that misses
				// the cache scans the sections again.
				string attribute = this.GetExplorerBackgroundAttribute();

				// check for a gradient
				if(attribute.StartsWith("gradient"))
				{
					// sample: gradient(rgb(0,255,0),#D9D9D9,1)
					Regex gradientRegex = new Regex(@"\s*gradient\s*\(\s*(?<first>([^,(]*(\,|(\([^)]*\)\s*\,))))(?<second>[^,(]*(\,|(\([^\)]*\)\s*\,)))(?<third>[^)]*)\)", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
					Match match = gradientRegex.Match(attribute);

					// make sure it succeeded
					if(match.Success)
					{
						color1 = this.cachedBackgroundGradient = ThemedExplorer.ThemeSectionParser.ColorFromString(match.Groups["first"].Value);
						color2 = this.cachedBackgroundGradient2 = ThemedExplorer.ThemeSectionParser.ColorFromString(match.Groups["second"].Value);
						// A depth of 0 gives Horizontal. Depth 1, and any other number, give
						// Vertical. Each choice is stored along with both colors.
						int depth = int.Parse(match.Groups["third"].Value);

						if(depth == 0)
						{
							gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Horizontal;
						}
						else if(depth == 1)
						{
							gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Vertical;
						}
						else
						{
							gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.Vertical;
						}

						return;
					}
				}
					// check for a color
				else if(attribute.StartsWith("rgb") || attribute.StartsWith("argb"))
				{
					// sample: rgb(0,128,255)
					color1 = this.cachedBackgroundGradient = ThemedExplorer.ThemeSectionParser.ColorFromString(attribute);
					color2 = this.cachedBackgroundGradient2 = color1;
					gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.None;
					return;
				}
					// check for a white resource bitmap
				else if(attribute.StartsWith("rcbmp"))
				{
					// this is the most common case, just use white solid fill
					color1 = this.cachedBackgroundGradient = Color.White;
					color2 = this.cachedBackgroundGradient2 = color1;
					gradientStyle = this.cachedBackgroundGradientStyle = GradientStyle.None;
					return;
				}

				// didn't match anything
				color1 = Color.Empty;
				color2 = Color.Empty;
				gradientStyle = GradientStyle.None;
			}

			/// <summary>
			/// Gets the border color.
			/// </summary>
			/// <param name="part">The part.</param>
			/// <returns></returns>
			public Color GetBorderColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part)
			{
				// Mirrors GetBackgroundColor, but reads the "bordercolor" attribute. A missing
				// value is cached as Color.Empty.
				if(this.BorderColors.ContainsKey(part))
					return this.BorderColors[part];

				// sync access by object
				lock(borderColorsSynchLock)
				{
					//  attempt a double check
					if(this.BorderColors.ContainsKey(part))
						return this.BorderColors[part];

					string sectionId, attributeId;
				
					switch(part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPBACKGROUND:
							sectionId = "sectionss";
							attributeId = "tasklist [id=atom(tasklist)]";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPBACKGROUND:
							sectionId = "mainsectionss";
							attributeId = "tasklist [id=atom(tasklist)]";
							break;
						default:
							return Color.Empty;
					}

					Color color = ThemedExplorer.ThemeSectionParser.ColorFromString(this.GetAttributeValue(sectionId, attributeId, "bordercolor"));
					this.BorderColors.Add(part, color);
					return color;
				}
			}

			/// <summary>
			/// Gets the button attribute.
			/// </summary>
			/// <param name="buttonType">Type of the button.</param>
			/// <param name="buttonState">State of the button.</param>
			/// <returns></returns>
			public string GetButtonAttribute(ThemedExplorer.ExplorerButtonType buttonType, ThemedExplorer.ExplorerButtonState buttonState)
			{
				// Expand and collapse arrows for normal and special groups map to arrow items.
				// Collapse adds "[selected]" to the header. The value read is the "content"
				// attribute. Other button types get a literal "rgb(0,0,0)", which is not cached.
				string value;
				if(this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
					return value;

				// sync access by object
				lock(buttonAttributesSynchLock)
				{
					//  attempt a double check
					if(this.ButtonAttributes.TryGetValue(buttonType, buttonState, out value))
						return value;

					string sectionId, attributeId;
				
					switch(buttonType)
					{
						case ThemedExplorer.ExplorerButtonType.NormalGroupExpand:
							sectionId = "sectionss";
							attributeId = "element [id=atom(arrow)]";
							break;
						case ThemedExplorer.ExplorerButtonType.NormalGroupCollapse:
							sectionId = "sectionss";
							attributeId = "element [id=atom(arrow)][selected]";
							break;
						case ThemedExplorer.ExplorerButtonType.SpecialGroupExpand:
							sectionId = "mainsectionss";
							attributeId = "element [id=atom(arrow)]";
							break;
						case ThemedExplorer.ExplorerButtonType.SpecialGroupCollapse:
							sectionId = "mainsectionss";
							attributeId = "element [id=atom(arrow)][selected]";
							break;
						default:
							return "rgb(0,0,0)";
					}

					// Only Hot adds "[mousefocused]", so Normal and Pressed share one item. For
					// example, NormalGroupCollapse with Hot reads "element
					// [id=atom(arrow)][selected][mousefocused]" in "sectionss".
					if(buttonState != ThemedExplorer.ExplorerButtonState.Pressed && buttonState == ThemedExplorer.ExplorerButtonState.Hot)
						attributeId += "[mousefocused]";

					string attribute = this.GetAttributeValue(sectionId, attributeId, "content");
					// Called under buttonAttributesSynchLock after a missed lookup, so no earlier
					// Add for this pair can have succeeded. DualKeyHashtable.Add throws on a
					// duplicate pair.
					this.ButtonAttributes.Add(buttonType, buttonState, attribute);
					return attribute;
				}
			}

			/// <summary>
			/// Gets the explorer background attribute.
			/// </summary>
			/// <returns></returns>
			public string GetExplorerBackgroundAttribute()
			{
				// Not cached. GetBackgroundGradient and DrawExplorerBackground both look it up
				// again when called.
				return this.GetAttributeValue("taskpane", "element [id=atom(sectionlist)]", "background");
			}

			/// <summary>
			/// Gets the foreground color.
			/// </summary>
			/// <param name="part">The part.</param>
			/// <param name="buttonState">State of the button.</param>
			/// <returns></returns>
			public Color GetForegroundColor(XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS part, ThemedExplorer.ExplorerButtonState buttonState)
			{
				// Head and item parts read the foreground of a "button" item for Normal and
				// Pressed, and the title item with "[mousefocused]" for Hot. For example,
				// EBP_NORMALITEM in the Normal state reads "foreground" of "button" in
				// "sectiontaskss". Other parts return Color.Empty without caching.
				Color value;
				if(this.ForegroundColors.TryGetValue(part, buttonState, out value))
					return value;

				// sync access by object
				lock(foregroundColorsSynchLock)
				{
					//  attempt a double check
					if(this.ForegroundColors.TryGetValue(part, buttonState, out value))
						return value;

					string sectionId, attributeId;
					switch(part)
					{
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALGROUPHEAD:
							sectionId = "sectionss";
							if(buttonState == ThemedExplorer.ExplorerButtonState.Normal)
								attributeId = "button";
							else if(buttonState == ThemedExplorer.ExplorerButtonState.Hot)
								attributeId = "element [id=atom(title)][mousefocused]";
							else
								attributeId = "button";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALGROUPHEAD:
							sectionId = "mainsectionss";
							if(buttonState == ThemedExplorer.ExplorerButtonState.Normal)
								attributeId = "button [id=atom(header)]";
							else if(buttonState == ThemedExplorer.ExplorerButtonState.Hot)
								attributeId = "element [id=atom(title)][mousefocused]";
							else
								attributeId = "button [id=atom(header)]";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_NORMALITEM:
							sectionId = "sectiontaskss";
							if(buttonState == ThemedExplorer.ExplorerButtonState.Normal)
								attributeId = "button";
							else if(buttonState == ThemedExplorer.ExplorerButtonState.Hot)
								attributeId = "element [id=atom(title)][mousefocused]";
							else
								attributeId = "button";
							break;
						case XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS.EBP_SPECIALITEM:
							sectionId = "mainsectiontaskss";
							if(buttonState == ThemedExplorer.ExplorerButtonState.Normal)
								attributeId = "button";
							else if(buttonState == ThemedExplorer.ExplorerButtonState.Hot)
								attributeId = "element [id=atom(title)][mousefocused]";
							else
								attributeId = "button";
							break;
						default:
							return Color.Empty;
					}

					Color color = ThemedExplorer.ThemeSectionParser.ColorFromString(this.GetAttributeValue(sectionId, attributeId, "foreground"));
					this.ForegroundColors.Add(part, buttonState, color);
					return color;
				}
			}

			/// <summary>
			/// Gets the header border thicknesses.
			/// </summary>
			public Margins GetHeaderBorderThicknesses(ThemedExplorer.HeaderType headerType)
			{
				// The normal header reads "button" in "sectionss", and the special header reads
				// "button [id=atom(header)]" in "mainsectionss". A missing or malformed
				// "borderthickness" becomes Rectangle.Empty, which is cached as zero margins.
				if(this.BorderThicknesses.ContainsKey(headerType))
					return this.BorderThicknesses[headerType];

				// sync access by object
				lock(borderThicknessesSynchLock)
				{
					//  attempt a double check
					if(this.BorderThicknesses.ContainsKey(headerType))
						return this.BorderThicknesses[headerType];

					string sectionId, attributeId;
					switch (headerType)
					{
						case ThemedExplorer.HeaderType.NormalGroupHeader:
							sectionId = "sectionss";
							attributeId = "button";
							break;
						case ThemedExplorer.HeaderType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							attributeId = "button [id=atom(header)]";
							break;
						default:
							return new Margins(0,0,0,0,true);
					}

					// Get the value of the attribute
					Rectangle thicknessRect = ThemedExplorer.ThemeSectionParser.RectFromString(this.GetAttributeValue(sectionId, attributeId, "borderthickness"));
					// The four rect edges are copied into the margins unchanged. For example,
					// "rect(1,2,3,4)" gives Left 1, Top 2, Right 3, Bottom 4.
					Margins thicknessMargins = new Margins(thicknessRect.Left, thicknessRect.Top, thicknessRect.Right, thicknessRect.Bottom, true);

					// Cache the values
					this.BorderThicknesses.Add(headerType, thicknessMargins);

					// return the value
					return thicknessMargins;
				}
			}

			/// <summary>
			/// Gets the group to header padding.
			/// </summary>
			public Margins GetHeaderPadding(ThemedExplorer.HeaderType headerType)
			{
				// Same lookup as GetHeaderBorderThicknesses, but it reads "padding". A missing
				// value is cached as zero margins.
				if(this.HeaderPaddings.ContainsKey(headerType))
					return this.HeaderPaddings[headerType];

				// sync access by object
				lock(headerPaddingsSynchLock)
				{
					//  attempt a double check
					if(this.HeaderPaddings.ContainsKey(headerType))
						return this.HeaderPaddings[headerType];

					string sectionId, attributeId;
					switch (headerType)
					{
						case ThemedExplorer.HeaderType.NormalGroupHeader:
							sectionId = "sectionss";
							attributeId = "button";
							break;
						case ThemedExplorer.HeaderType.SpecialGroupHeader:
							sectionId = "mainsectionss";
							attributeId = "button [id=atom(header)]";
							break;
						default:
							return new Margins(0,0,0,0,true);
					}

					// Get the value of the attribute
					Rectangle paddingRect = ThemedExplorer.ThemeSectionParser.RectFromString(this.GetAttributeValue(sectionId, attributeId, "padding"));
					Margins paddingMargins = new Margins(paddingRect.Left, paddingRect.Top, paddingRect.Right, paddingRect.Bottom, true);

					// Cache the values
					this.HeaderPaddings.Add(headerType, paddingMargins);

					// return the value
					return paddingMargins;
				}
			}

			/// <summary>
			/// Uses the same scan rule as GetAttributeValue: only the first section with the name
			/// is searched, and only item headers are compared.
			/// </summary>
			private bool IsItemInSection(string sectionId, string itemId)
			{
				foreach (ShellStyleSection section in this.Sections)
				{
					if (section.Name != sectionId)
						continue;
				
					foreach (ThemedExplorer.ThemeSectionParser.ShellStyleItem item in section.Items)
						if (item.Header == itemId)
							return true;

					break;
				}

				return false;
			}

			/// <summary>
			/// Loads the sections.
			/// </summary>
			/// <returns></returns>
			private ShellStyleSection[] LoadSections()
			{
				// Returns null when the library or its UIFILE resource could not be read. The
				// Sections property turns that null into an empty array.
				string uiFile = this.LoadUiFile();

				ShellStyleSection[] sections = null;
				if(uiFile != null && uiFile.Length > 0)
					sections = ParseUiFile(uiFile);

				return sections;
			}

			/// <summary>
			/// Loads the shell style library
			/// </summary>
			private void LoadShellStyleLibrary()
			{
				// Does nothing if a handle is already held. Without a theme path it returns early,
				// so the handle stays zero and later resource lookups run against a zero module
				// handle.
				if(this.IsShellStyleModuleLoaded)
					return;

				this.shellStylePath = ThemedExplorer.ThemeSectionParser.CurrentShellStylePath;

				if(this.shellStylePath == null)
					return;

				// load library so its resources may be read
                this.hModuleShellStyle = XPThemes.NativeWindowMethods.LoadLibraryEx(this.shellStylePath, System.IntPtr.Zero, 0x02 /*DONT_RESOLVE_DLL_REFERENCES*/);

				// Ties the library's lifetime to the application. UnloadShellStyleLibrary removes
				// this handler before it frees the module.
				Application.ApplicationExit += new EventHandler(this.OnApplicationExit);
			}

			/// <summary>
			/// Loads the UI file.
			/// </summary>
			/// <returns></returns>
			private string LoadUiFile()
			{
				// Looks up resource id 1 of type "UIFILE". The bytes are decoded as ANSI text of
				// exactly the resource size. Null is returned if the resource is not found, its
				// size is zero, or LoadResource fails.
				IntPtr zero = XPThemes.NativeWindowMethods.FindResource(this.hModuleShellStyle, new IntPtr(1), "UIFILE");
				if(zero != IntPtr.Zero)
				{
					int sizeOfUiFile = XPThemes.NativeWindowMethods.SizeofResource(this.hModuleShellStyle, zero);
					if(sizeOfUiFile > 0)
					{
						IntPtr hslBytesModuleContents = XPThemes.NativeWindowMethods.LoadResource(this.hModuleShellStyle, zero);
						if(hslBytesModuleContents != IntPtr.Zero)
							return Marshal.PtrToStringAnsi(hslBytesModuleContents, sizeOfUiFile);
					}
				}

				return null;
			}

			/// <summary>
			/// Called when [application exit].
			/// </summary>
			/// <param name="sender">The sender.</param>
			/// <param name="e">The EventArgs instance containing the event data.</param>
			private void OnApplicationExit(object sender, EventArgs e)
			{
				// Runs Dispose, and therefore Reset, at application exit, which disposes cached
				// images and frees the library.
				this.Dispose();
			}

			/// <summary>
			/// Parses the UI file.
			/// </summary>
			/// <param name="uiFile">The UI file.</param>
			/// <returns></returns>
			private static ShellStyleSection[] ParseUiFile(string uiFile)
			{
				// parse blocks out
				Regex blockRegex = new Regex(@"[^\<]*(?<stylestart>\<\s*style[^\>]*\>)(?<stylecontents>[^\<]*)(?<styleend>\<\s*\/\s*style[^\>]*\>)[\<]*", RegexOptions.Singleline | RegexOptions.ExplicitCapture);
				// Each match is one "<style ...>contents</style>" block, whose contents may not
				// contain '<'. For example, "<style resid=sectionss>button { foreground:
				// rgb(0,0,0); }</style>" becomes section "sectionss" with item "button" and
				// attribute foreground = "rgb(0,0,0)".
				MatchCollection blockMatches = blockRegex.Matches(uiFile);
				ShellStyleSection[] sections = new ShellStyleSection[blockMatches.Count];

				// Takes the resid value up to the next whitespace or '>' and uses it as the
				// section name.
				Regex startTagRegex = new Regex(@"\<\s*style[^(resid)]*(resid\s*=\s*(?<resourceid>[^\s\>]*))[^\>]*\>", RegexOptions.Singleline | RegexOptions.ExplicitCapture);

				// header / body combo
				Regex headerBodyPairRegex = new Regex(@"\s*(?<itemHeader>[^\{]*)\{(?<itemBody>[^\}]*)\}", RegexOptions.Singleline | RegexOptions.ExplicitCapture);

				// name-value pair with semi-colon
				Regex nameValueSemicolonPairRegex = new Regex(@"\s*(?<name>[^:]*)\:\s*(?<value>[^;]*)\;", RegexOptions.Singleline | RegexOptions.ExplicitCapture);

				// for each <style> block
				for(int i = 0; i < blockMatches.Count; i++)
				{
					Match blockMatch = blockMatches[i];

					string startTag = blockMatch.Groups["stylestart"].Value.Trim();
					string contents = blockMatch.Groups["stylecontents"].Value.Trim();

					Match startTagMatch = startTagRegex.Match(startTag);
					// A block without a resid value gets an empty name, so no name-based lookup
					// can find it.
					string sectionId = (startTagMatch.Success) 
						? startTagMatch.Groups["resourceid"].Value
						: string.Empty;

					// parse item header / body combo in contents
					MatchCollection headerBodyPairMatches = headerBodyPairRegex.Matches(contents);
					// Items are "header { body }" pairs. A header is the trimmed text before '{',
					// for example "button [id=atom(header)]", and it is compared exactly by the
					// lookups.
					ShellStyleItem[] items = new ShellStyleItem[headerBodyPairMatches.Count];

					for(int j = 0; j < headerBodyPairMatches.Count; j++)
					{
						Match headerBodyPairMatch = headerBodyPairMatches[j];
					
						string itemHeader = headerBodyPairMatch.Groups["itemHeader"].Value.Trim();
						string itemBody = headerBodyPairMatch.Groups["itemBody"].Value.Trim();

						// parse name-value pair in body
						MatchCollection nameValuePairMatches = nameValueSemicolonPairRegex.Matches(itemBody);
						// Each attribute is "name: value;". A trailing pair with no ';' does not
						// match and is dropped.
						ShellStyleItemAttribute[] attributes = new ShellStyleItemAttribute[nameValuePairMatches.Count];
						for(int k = 0; k < nameValuePairMatches.Count; k++)
						{
							Match nameValuePairMatch = nameValuePairMatches[k];

							attributes[k] = new ShellStyleItemAttribute(nameValuePairMatch.Groups["name"].Value.Trim(),
								nameValuePairMatch.Groups["value"].Value.Trim());
						}

						items[j] = new ShellStyleItem(itemHeader, attributes);
					}

					// Sections keep their document order, which matters because the lookups use
					// the first section with a matching name.
					sections[i] = new ShellStyleSection(sectionId, items);
				}

				return sections;
			}

			/// <summary>
			/// Resets this instance.
			/// </summary>
			internal void Reset()
			{
				// Rest our enum cache variables
				this.cachedBackgroundGradient = Color.Empty;
				// A style of -1 is outside the normal GradientStyle values, and together with the
				// empty first color it marks the gradient cache as not computed.
				this.cachedBackgroundGradient2 = Color.Empty;
				this.cachedBackgroundGradientStyle = (GradientStyle)(-1);

				// Reset any blocks that may be reading
				if(this.backgroundAttributes != null)
					lock(backgroundAttributesSynchLock)
						if(this.backgroundAttributes != null) this.backgroundAttributes.Clear();

				if(this.backgroundColors != null)
					lock(backgroundColorsSynchLock)
						if(this.backgroundColors != null) this.backgroundColors.Clear();

				if(this.borderColors != null)
					lock(borderColorsSynchLock)
						if(this.borderColors != null) this.borderColors.Clear();

				if(this.buttonAttributes != null)
					lock(buttonAttributesSynchLock)
						if(this.buttonAttributes != null) this.buttonAttributes.Clear();

				if(this.cachedColors != null)
					lock(cachedColorsSynchLock)
						if(this.cachedColors != null) this.cachedColors.Clear();

				if(this.cachedGradients != null)
					lock(cachedGradientsSynchLock)
						if(this.cachedGradients != null) this.cachedGradients.Clear();

				if(this.foregroundColors != null)
					lock(foregroundColorsSynchLock)
						if(this.foregroundColors != null) this.foregroundColors.Clear();

				if(this.headerPaddings != null)
					lock(headerPaddingsSynchLock)
						if(this.headerPaddings != null) this.headerPaddings.Clear();

				if(this.cachedImages != null)
					lock(cachedImagesSynchLock)
						if(this.cachedImages != null)
						{
							// Cached images are owned here, so they are disposed before the
							// dictionary forgets them.
							foreach(Image image in this.cachedImages.Values)
								image.Dispose();

							this.cachedImages.Clear();
						}
					
				// Unload dll
				this.UnloadShellStyleLibrary();

				// Do this last
				this.sections = null;
			}

			/// <summary>
			/// Unloads the shell style library
			/// </summary>
			private void UnloadShellStyleLibrary()
			{
				// Does nothing when no module is held. Zeroing the handle afterwards lets a later
				// LoadShellStyleLibrary load again.
				if(!this.IsShellStyleModuleLoaded)
					return;

				Application.ApplicationExit -= new EventHandler(this.OnApplicationExit);

                XPThemes.NativeWindowMethods.FreeLibrary(this.hModuleShellStyle);
				this.hModuleShellStyle = IntPtr.Zero;
			}
			#endregion //Implementation

			#region Properties

			#region LazyInit

			/// <summary>
			/// Creates its dictionary on first use under its own lock, checking twice so that only
			/// one instance is created. The other cache properties below follow the same pattern.
			/// </summary>
			private Dictionary<ThemedExplorer.BackgroundType, string> BackgroundAttributes
			{
				get
				{
					if (this.backgroundAttributes == null)
					{
						lock (backgroundAttributesSynchLock)
						{
							if (this.backgroundAttributes == null)
								this.backgroundAttributes = new Dictionary<ThemedExplorer.BackgroundType, string>();
						}
					}

					return this.backgroundAttributes;
				}
			}

			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> BackgroundColors
			{
				get
				{
					if(this.backgroundColors == null)
					{
						lock(backgroundColorsSynchLock)
						{
							if(this.backgroundColors == null)
								this.backgroundColors = new Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color>();
						}
					}

					return this.backgroundColors;
				}
			}

			private Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color> BorderColors
			{
				get
				{
					if(this.borderColors == null)
					{
						lock(borderColorsSynchLock)
						{
							if(this.borderColors == null)
								this.borderColors = new Dictionary<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, Color>();
						}
					}

					return this.borderColors;
				}
			}

			private Dictionary<ThemedExplorer.HeaderType, Margins> BorderThicknesses
			{
				get
				{
					if(this.borderThicknesses == null)
					{
						lock(borderThicknessesSynchLock)
						{
							if(this.borderThicknesses == null)
								this.borderThicknesses = new Dictionary<ThemedExplorer.HeaderType, Margins>();
						}
					}

					return this.borderThicknesses;
				}
			}

			/// <summary>
			/// The two-key table also locks internally on each operation, on top of
			/// buttonAttributesSynchLock, which the callers use.
			/// </summary>
			private DualKeyHashtable<ThemedExplorer.ExplorerButtonType, ThemedExplorer.ExplorerButtonState, string> ButtonAttributes
			{
				get
				{
					if(this.buttonAttributes == null)
					{
						lock(buttonAttributesSynchLock)
						{
							if(this.buttonAttributes == null)
								this.buttonAttributes = new DualKeyHashtable<ThemedExplorer.ExplorerButtonType, ThemedExplorer.ExplorerButtonState, string>();
						}
					}

					return this.buttonAttributes;
				}
			}

			private Dictionary<string, Color> CachedColors
			{
				get
				{
					if(this.cachedColors == null)
					{
						lock(cachedColorsSynchLock)
						{
							if(this.cachedColors == null)
								this.cachedColors = new Dictionary<string, Color>();
						}
					}

					return this.cachedColors;
				}
			}

			private Dictionary<string, ThemedExplorer.ThemeSectionParser.GradientInfo> CachedGradients
			{
				get
				{
					if(this.cachedGradients == null)
					{
						lock(cachedGradientsSynchLock)
						{
							if(this.cachedGradients == null)
								this.cachedGradients = new Dictionary<string, ThemedExplorer.ThemeSectionParser.GradientInfo>();
						}
					}

					return this.cachedGradients;
				}
			}

			/// <summary>
			/// These images are disposed by Reset, so callers must not keep references to them past
			/// a reset.
			/// </summary>
			private Dictionary<string, Image> CachedImages
			{
				get
				{
					if(this.cachedImages == null)
					{
						lock(cachedImagesSynchLock)
						{
							if(this.cachedImages == null)
								this.cachedImages = new Dictionary<string, Image>();
						}
					}

					return this.cachedImages;
				}
			}

			private static string CurrentShellStylePath
			{
				// Asks for the current theme file and color name into 255-character buffers. The
				// library path is built as "<theme file directory>\Shell\<color
				// name>\shellstyle.dll". For example, the theme "X:\Themes\Sample\Sample.msstyles"
				// with the color "NormalColor" gives
				// "X:\Themes\Sample\Shell\NormalColor\shellstyle.dll".
				get
				{
					// get current shellstyle
					StringBuilder currentThemeFilename = new StringBuilder(255);
					StringBuilder currentThemeColor = new StringBuilder(255);
					StringBuilder currentThemeSize = new StringBuilder(255);

					XPThemes.NativeWindowMethods.GetCurrentThemeName(currentThemeFilename,
						currentThemeFilename.Capacity, currentThemeColor, currentThemeColor.Capacity, null,
						currentThemeSize.Capacity);

					string pathThemeFilename = currentThemeFilename.ToString();
					string pathColorFilename = currentThemeColor.ToString();

					// get the theme directory (e.g. c:\Windows\Resources\Themes)
					if(File.Exists(pathThemeFilename))
					{
						// the pathColorFilename looks like: NormalColor, so we can strip out the normal
						// and get the shellstyle.dll that we are looking for..

						string pathShellFilename = string.Format("{0}{1}Shell{2}{3}{4}shellstyle.dll",
							Path.GetDirectoryName(pathThemeFilename),
							Path.DirectorySeparatorChar,
							Path.DirectorySeparatorChar,
							pathColorFilename.ToString(),
							Path.DirectorySeparatorChar
							);

						// Null is returned when either the theme file or the built library path
						// does not exist.
						if(File.Exists(pathShellFilename))
							return pathShellFilename;
					}

					return null;
				}
			}

			private DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ThemedExplorer.ExplorerButtonState, Color> ForegroundColors
			{
				get
				{
					if(this.foregroundColors == null)
					{
						lock(foregroundColorsSynchLock)
						{
							if(this.foregroundColors == null)
								this.foregroundColors = new DualKeyHashtable<XPThemes.NativeWindowMethods.EXPLORERBAR_CLASSPARTS, ThemedExplorer.ExplorerButtonState, Color>();
						}
					}

					return this.foregroundColors;
				}
			}

			private Dictionary<ThemedExplorer.HeaderType, Margins> HeaderPaddings
			{
				get
				{
					if(this.headerPaddings == null)
					{
						lock(headerPaddingsSynchLock)
						{
							if(this.headerPaddings == null)
								this.headerPaddings = new Dictionary<ThemedExplorer.HeaderType, Margins>();
						}
					}

					return this.headerPaddings;
				}
			}
			#endregion //LazyInit

			/// <summary>
			/// Gets a value indicating whether [is shell style module loaded].
			/// </summary>
			/// <value>
			/// <c>true</c> if [is shell style module loaded]; otherwise, <c>false</c>.
			/// </value>
			private bool IsShellStyleModuleLoaded
			{
				get
				{
					// A zero handle means not loaded. It stays zero when no theme path was found.
					return this.hModuleShellStyle != IntPtr.Zero;
				}
			}

			private ShellStyleSection[] Sections
			{
				get
				{
					// Uses double-checked loading under sectionLoadSynchLock. The library is
					// loaded before LoadSections because LoadUiFile reads resources from that
					// module handle.
					if(this.sections == null)
					{
						lock(sectionLoadSynchLock)
						{
							if(this.sections == null)
							{
								this.LoadShellStyleLibrary();
								this.sections = this.LoadSections();

								// don't get load again
								if(this.sections == null)
									this.sections = new ShellStyleSection[0];
							}
						}
					}

					return this.sections;
				}
			}

			internal bool IsSectionsEmpty
			{
				get
				{
					// Reading this triggers the lazy load. An empty result is what sends every
					// ThemedExplorer member to its part/state fallback.
					return this.Sections.Length == 0;
				}
			}
			#endregion //Properties

			#region Instance Member Variables

			/// <summary>
			/// The module handle used by FindResource, LoadResource and LoadImage. It is set by
			/// LoadShellStyleLibrary and zeroed by UnloadShellStyleLibrary.
			/// </summary>
			private IntPtr hModuleShellStyle = IntPtr.Zero;

			// synch locks
			private object sectionLoadSynchLock = new object();
			/// <summary>
			/// Each cache has its own lock, so filling one cache does not block lookups in another.
			/// </summary>
			private object backgroundAttributesSynchLock = new object();
			private object backgroundColorsSynchLock = new object();
			private object borderColorsSynchLock = new object();
			private object borderThicknessesSynchLock = new object();
			private object buttonAttributesSynchLock = new object();
			private object cachedGradientsSynchLock = new object();
			private object cachedColorsSynchLock = new object();
			private object cachedImagesSynchLock = new object();
			private object foregroundColorsSynchLock = new object();
			private object headerPaddingsSynchLock = new object();

			#endregion //Instance Member Variables

			#region DualKeyHashtable
			/// <summary>
			/// A two-level dictionary: the first key selects an inner dictionary and the second key
			/// selects the value. Each operation locks the outer dictionary.
			/// </summary>
			private class DualKeyHashtable<TKey1, TKey2, TValue>
			{
				private Dictionary<TKey1, Dictionary<TKey2, TValue>> mainTable = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();

				/// <summary>
				/// Creates the inner dictionary the first time key1 is seen. Adding a key pair that
				/// already exists throws, because the inner dictionary's Add does not replace.
				/// </summary>
				public void Add(TKey1 key1, TKey2 key2, TValue value)
				{
					lock (this.mainTable)
					{
						Dictionary<TKey2, TValue> secondaryDictionary;
						if (!this.mainTable.TryGetValue(key1, out secondaryDictionary))
						{
							secondaryDictionary = new Dictionary<TKey2, TValue>();
							this.mainTable.Add(key1, secondaryDictionary);
						}

						secondaryDictionary.Add(key2, value);
					}
				}

				/// <summary>
				/// Drops all inner dictionaries at once, so after Clear no key pair is found.
				/// </summary>
				public void Clear()
				{
					lock (this.mainTable)
						this.mainTable.Clear();
				}

				/// <summary>
				/// Returns false with default(TValue) when either key is missing. For Color values
				/// that default is Color.Empty.
				/// </summary>
				public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
				{
					lock (this.mainTable)
					{
						Dictionary<TKey2, TValue> secondaryDictionary;
						if (!this.mainTable.TryGetValue(key1, out secondaryDictionary))
						{
							value = default(TValue);
							return false;
						}

						return secondaryDictionary.TryGetValue(key2, out value);
					}
				}
			}
			#endregion //DualKeyHashtable

			#region Nested types

			/// <summary>
			/// One parsed "&lt;style&gt;" block: its resid name and its items in document order.
			/// </summary>
			private class ShellStyleSection
			{
				internal ShellStyleSection(string name, ThemedExplorer.ThemeSectionParser.ShellStyleItem[] items)
				{
					this.name = name;
					this.items = items;
				}

				public string Name
				{
					get { return this.name; }
				}

				public ThemedExplorer.ThemeSectionParser.ShellStyleItem[] Items
				{
					get { return this.items; }
				}

				private ThemedExplorer.ThemeSectionParser.ShellStyleItem[] items;
				private string name;
			}

			/// <summary>
			/// One "header { body }" entry. ToString returns the header.
			/// </summary>
			private class ShellStyleItem
			{
				internal ShellStyleItem(string header, ThemedExplorer.ThemeSectionParser.ShellStyleItemAttribute[] attributes)
				{
					this.header = header;
					this.attributes = attributes;
				}

				public string Header
				{
					get { return this.header; }
				}

				public ThemedExplorer.ThemeSectionParser.ShellStyleItemAttribute[] Attributes
				{
					get { return this.attributes; }
				}

				public override string ToString()
				{
					return this.header;
				}

				private ThemedExplorer.ThemeSectionParser.ShellStyleItemAttribute[] attributes;
				private string header;
			}

			/// <summary>
			/// One trimmed "name: value" pair from an item body. The value is the raw text that
			/// ColorFromString, RectFromString or DrawAttribute interpret later.
			/// </summary>
			internal class ShellStyleItemAttribute
			{
				internal ShellStyleItemAttribute(string name, string value)
				{
					this.name = name;
					this.value = value;
				}

				public string Name
				{
					get { return this.name; }
				}

				public string Value
				{
					get { return this.value; }
				}
				
				private string name;
				private string value;
			}

			/// <summary>
			/// The parsed form of a gradient attribute, kept in CachedGradients so that later draws
			/// skip the regex.
			/// </summary>
			private class GradientInfo
			{
				public readonly LinearGradientMode Mode;
				public readonly Color Color1;
				public readonly Color Color2;

				public GradientInfo(Color color1, Color color2, LinearGradientMode mode)
				{
					this.Mode = mode;
					this.Color1 = color1;
					this.Color2 = color2;
				}
			}

			/// <summary>
			/// The member names become the keys of attributeTypeTable. Several of them (background,
			/// bordercolor, content, foreground, padding, borderthickness) are also the attribute
			/// names this parser looks up as strings.
			/// </summary>
			internal enum AttributeType
			{
				fontstyle,
				layoutpos,
				background,
				animation,
				bordercolor,
				content,
				padding,
				margin,
				foreground,
				width,
				alpha,
				fontsize,
				fontface,
				cursor,
				contentalign,
				borderthickness,
				height,
				fontweight,
				unknown
			};

			#endregion //Nested types
		}

		/// <summary>
		/// IGExplorerBar background type identifiers.
		/// </summary>
		public enum BackgroundType
		{
			/// <summary>
			/// Explorer bar header.
			/// </summary>
			Header,

			/// <summary>
			/// Normal group background.
			/// </summary>
			NormalGroup,

			/// <summary>
			/// Special group background.
			/// </summary>
			SpecialGroup,


			/// <summary>
			/// Normal group header background.
			/// </summary>
			NormalGroupHeader,

			/// <summary>
			/// Special group header background.
			/// </summary>
			SpecialGroupHeader
		}

		/// <summary>
		/// IGExplorerBar header type identifiers.
		/// </summary>
		public enum HeaderType
		{
			/// <summary>
			/// Normal group header.
			/// </summary>
			NormalGroupHeader,

			/// <summary>
			/// Special group header.
			/// </summary>
			SpecialGroupHeader
		}

		private enum ExplorerBarResourceImage
		{
			Header,
			Button
		}

		/// <summary>
		/// IGExplorerBar button state identifiers.
		/// </summary>
		public enum ExplorerButtonState
		{
			/// <summary>
			/// Normal state.
			/// </summary>
			Normal,

			/// <summary>
			/// Hot state.
			/// </summary>
			Hot,

			/// <summary>
			/// Pressed state.
			/// </summary>
			Pressed
		}

		/// <summary>
		/// IGExplorerBar button type identifiers.
		/// </summary>
		public enum ExplorerButtonType
		{
			/// <summary>
			/// The close button at the upper right correner of the explorer bar header.
			/// </summary>
			HeaderClose,

			/// <summary>
			/// The expand arrow for normal groups.
			/// </summary>
			NormalGroupExpand,

			/// <summary>
			/// The collapse arrow for normal groups.
			/// </summary>
			NormalGroupCollapse,

			/// <summary>
			/// The expand arrow for special groups.
			/// </summary>
			SpecialGroupExpand,

			/// <summary>
			/// The collapse arrow for special groups.
			/// </summary>
			SpecialGroupCollapse,

			/// <summary>
			/// Explorer bar toolbar button.
			/// </summary>
			IEBarMenu
		}
		#endregion // Inner classes
	}
}
