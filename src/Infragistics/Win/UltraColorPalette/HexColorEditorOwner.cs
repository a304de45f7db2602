/*
 * Connects the palette's hex text box to the palette's HexColorEditor as a string-typed editor.
 * The editor element is found by walking down from the palette's main UI element to the
 * HexColorTextBoxUIElement and then to the editor's own element type. The value shown is the
 * palette's current Color written as an HTML color string, and appearance requests take the
 * palette's text box appearance before the base resolution.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraColorPalette.UIElements;
using Infragistics.Win.UltraWinMaskedEdit;

using Infragistics.Win.Design;
using System.Drawing;

namespace Infragistics.Win.UltraColorPalette
{
		internal class HexColorEditorOwner : ColorPaletteEditorOwnerBase
		{
			#region Constructor

			public HexColorEditorOwner(UltraColorPalette colorPalette)
				: base(colorPalette)
			{
			}
	
			#endregion //Constructor
	
			#region GetDataType

			public override Type GetDataType(object ownerContext)
			{
				return typeof(string);
			}

			#endregion //GetDataType

			#region GetEditor

			public override EmbeddableEditorBase GetEditor(object ownerContext)
			{
				return ColorPalette.HexColorEditor;
			}

			#endregion //GetEditor

			#region GetEditorElement

			public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
			{
				// Either lookup can come back empty, for example before the hex text box element
				// exists, and null is then returned.
				UIElement element = ((IUltraControlElement)this.ColorPalette).MainUIElement;

				if (null == element)
					return null;

				element = element.GetDescendant(typeof(HexColorTextBoxUIElement));

				if (null == element)
					return null;

				// The last search uses the element type reported by the editor itself, so it
				// follows whatever editor GetEditor returns.
				Type type = this.GetEditor(ownerContext).GetEmbeddableElementType();
				return element.GetDescendant(type) as EmbeddableUIElementBase;
			}

			#endregion //GetEditorElement

			#region GetValue

			public override object GetValue(object ownerContext)
			{
				// ToHtml returns a known color name for named colors, so named colors are first
				// converted to an unnamed color with the same ARGB value to get a #RRGGBB string.
				Color color = this.ColorPalette.Color;
				// For example Color.Red becomes an unnamed color with the same ARGB value, which
				// ToHtml writes as #FF0000; an empty color is not rebuilt and goes to ToHtml as
				// empty.
				if (!color.IsEmpty)
					color = Color.FromArgb(color.ToArgb());
				return System.Drawing.ColorTranslator.ToHtml(color);
			}

			#endregion //GetValue

			#region ResolveAppearance

			public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
			{
				// The palette's text box appearance is applied before the base call, ahead of the
				// base resolution of the same requested properties.
				this.ColorPalette.ResolveTextBoxAppearance(ref appearance, ref requestedProps);
				return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
			}

			#endregion //ResolveAppearance
		}
}
