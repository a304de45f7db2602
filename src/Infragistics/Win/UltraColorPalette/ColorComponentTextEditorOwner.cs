/*
 * Ties one color component of the palette's current color to an embeddable masked text editor, so
 * that each component box shows that component as a number. The constructor fixes which component
 * the owner serves, and nearly every override switches on that stored value. GetValue reads the
 * palette's Color and converts it to the component's scale, and GetMinValue and GetMaxValue give
 * the range for that scale. GetMaskInfo and GetPromptChar shape the text. GetEditorElement walks
 * down from the palette's main element, first to this component's element and then to the editor's
 * own element type. Appearance comes from the palette's text box settings before the base class
 * resolves the rest.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraColorPalette.UIElements;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraColorPalette
{
	#region ColorComponentTextEditorOwner

		/// <summary>
		/// One instance serves a single component of one palette; the palette goes to the base
		/// constructor and is read back through ColorPalette.
		/// </summary>
		internal class ColorComponentTextEditorOwner : ColorPaletteEditorOwnerBase
		{
			#region Member Variables

			/// <summary>
			/// Set only in the constructor and used as the switch key by the value, range, mask and
			/// data type overrides; a value outside the listed cases falls to the default branches,
			/// giving int, 0 to 255, mask "nnn" and a value of 0.
			/// </summary>
			private ColorComponent colorComponent;

			#endregion //Member Variables

			#region Constructor

			public ColorComponentTextEditorOwner(UltraColorPalette colorPalette, ColorComponent colorComponent)
				: base(colorPalette)
			{
				this.colorComponent = colorComponent;
			}

			#endregion //Constructor

			#region GetDataType

			/// <summary>
			/// Every component, including the default case, uses an int value.
			/// </summary>
			public override Type GetDataType(object ownerContext)
			{
				switch (this.colorComponent)
				{
					case ColorComponent.Red:
					case ColorComponent.Green:
					case ColorComponent.Blue:
					case ColorComponent.Alpha:
						return typeof(int);
					case ColorComponent.Hue:
					case ColorComponent.Saturation:
					case ColorComponent.Luminance:
						return typeof(int);
					case ColorComponent.Cyan:
					case ColorComponent.Magenta:
					case ColorComponent.Yellow:
					case ColorComponent.Key:
						return typeof(int);
					default:
						return typeof(int);
				}
			}

			#endregion //GetDataType

			#region GetEditor

			public override EmbeddableEditorBase GetEditor(object ownerContext)
			{
				// The palette hands out an editor per component, so the element type looked up in
				// GetEditorElement belongs to this component's editor.
				return this.ColorPalette.GetColorComponentTextBoxEditor(this.colorComponent);
			}

			#endregion //GetEditor

			#region GetEditorElement

			public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
			{
				// If the main element is null, or no component element is found below it, the
				// method returns null instead of throwing.
				UIElement element = ((IUltraControlElement)this.ColorPalette).MainUIElement;

				if (null == element)
					return null;

				// The component is passed as the search context so that each component's box finds
				// its own element.
				element = element.GetDescendant(typeof(ColorComponentUIElement), this.colorComponent);
				if (null == element)
					return null;

				// The second search runs only inside this component's element; the as-cast yields
				// null if the found element is not an EmbeddableUIElementBase.
				Type type = this.GetEditor(ownerContext).GetEmbeddableElementType();
				return element.GetDescendant(type) as EmbeddableUIElementBase;
			}

			#endregion //GetEditorElement

			#region GetPromptChar
			/// <summary>
			/// A space prompt keeps unfilled mask positions blank instead of showing an underscore.
			/// </summary>
			public override bool GetPromptChar(object ownerContext, out char promptChar)
			{
				promptChar = ' ';
				return true;
			}
			#endregion //GetPromptChar

			#region GetMaskInfo

			/// <summary>
			/// Every component uses a three-digit numeric mask, enough for the highest maximum of
			/// 359.
			/// </summary>
			public override bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
			{
				switch (this.colorComponent)
				{
					case ColorComponent.Red:
					case ColorComponent.Green:
					case ColorComponent.Blue:
					case ColorComponent.Hue:
					case ColorComponent.Saturation:
					case ColorComponent.Luminance:
					case ColorComponent.Alpha:
					case ColorComponent.Cyan:
					case ColorComponent.Magenta:
					case ColorComponent.Yellow:
					case ColorComponent.Key:
						// These mask values are the same as in the default branch, so every
						// component gets an identical mask.
						dataMode = MaskMode.Raw;
						displayMode = MaskMode.Raw;
						clipMode = MaskMode.Raw;
						mask = "nnn";
						break;
					default:
						dataMode = MaskMode.Raw;
						displayMode = MaskMode.Raw;
						clipMode = MaskMode.Raw;
						mask = "nnn";
						break;
				}
				return true;
			}

			#endregion //GetMaskInfo

			#region GetMaxValue

			/// <summary>
			/// Saturation and luminance run from 0 to 255 here, not 0 to 100, to match GetValue
			/// scaling them by 255; CMYK runs from 0 to 100.
			/// </summary>
			public override object GetMaxValue(object ownerContext)
			{
				switch (this.colorComponent)
				{
					case ColorComponent.Red:
					case ColorComponent.Green:
					case ColorComponent.Blue:
					case ColorComponent.Saturation:
					case ColorComponent.Luminance:
					case ColorComponent.Alpha:
						return 255;
					case ColorComponent.Hue:
						// Hue is an angle in degrees, where 360 would be the same as 0, so 359 is
						// the top value.
						return 359;
					case ColorComponent.Cyan:
					case ColorComponent.Magenta:
					case ColorComponent.Yellow:
					case ColorComponent.Key:
						return 100;
					default:
						return 255;
				}
			}

			#endregion //GetMaxValue

			#region GetMinValue

			public override object GetMinValue(object ownerContext)
			{
				switch (this.colorComponent)
				{
					case ColorComponent.Red:
					case ColorComponent.Green:
					case ColorComponent.Blue:
					case ColorComponent.Hue:
					case ColorComponent.Saturation:
					case ColorComponent.Luminance:
					case ColorComponent.Alpha:
					case ColorComponent.Cyan:
					case ColorComponent.Magenta:
					case ColorComponent.Yellow:
					case ColorComponent.Key:
						// Every component, including the default case, starts at 0.
						return 0;
					default:
						return 0;
				}
			}

			#endregion //GetMinValue

			#region GetValue
			public override object GetValue(object ownerContext)
			{
				switch (this.colorComponent)
				{
					case ColorComponent.Red:
						// R, G, B and A come back as byte while the declared data type is int.
						return this.ColorPalette.Color.R;
					case ColorComponent.Green:
						return this.ColorPalette.Color.G;
					case ColorComponent.Blue:
						return this.ColorPalette.Color.B;
					case ColorComponent.Hue:
						// Hue comes from the palette's own GetHue rather than from Color.GetHue.
						return this.ColorPalette.GetHue();
					case ColorComponent.Saturation:
						// GetSaturation returns 0 to 1, so the value becomes a float from 0 to 255
						// that is not rounded, unlike the CMYK cases.
						return this.ColorPalette.Color.GetSaturation() * 255;
					case ColorComponent.Luminance:
						// GetBrightness gives HSL lightness from 0 to 1; for example, a gray of
						// 128,128,128 gives 128/255, which becomes 128 after scaling.
						return this.ColorPalette.Color.GetBrightness() * 255;
					case ColorComponent.Alpha:
						return (this.ColorPalette.Color).A;
					case ColorComponent.Cyan:
						// The component fraction is scaled to a percentage and truncated; for
						// example 0.456 becomes 45.
						return (int)(ColorPickerUtils.GetCMYKComponent(this.ColorPalette.Color, ColorComponent.Cyan) * 100);
					case ColorComponent.Magenta:
						return (int)(ColorPickerUtils.GetCMYKComponent(this.ColorPalette.Color, ColorComponent.Magenta) * 100);
					case ColorComponent.Yellow:
						return (int)(ColorPickerUtils.GetCMYKComponent(this.ColorPalette.Color, ColorComponent.Yellow) * 100);
					case ColorComponent.Key:
						return (int)(ColorPickerUtils.GetCMYKComponent(this.ColorPalette.Color, ColorComponent.Key) * 100);
					default:
						// Matches the default minimum of 0 for an unlisted component.
						return 0;
				}
			}
			#endregion //GetValue
			#region ResolveAppearance

			public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
			{
				// The palette's text box appearance is applied first, so the base resolution only
				// fills what is still requested; the result comes from the base call.
				this.ColorPalette.ResolveTextBoxAppearance(ref appearance, ref requestedProps);
				return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
			}

			#endregion //ResolveAppearance
		}

		#endregion //ColorComponentTextEditorOwner
}
