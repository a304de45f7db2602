/*
 * Draw filter that paints color boxes with the color currently held by the tabbed color selector
 * it was built with, not with any color of the element itself.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.AppStyling.Runtime
{
	#region ColorPickerDrawFilter Class

	internal class ColorPickerDrawFilter : IUIElementDrawFilter
	{
		private TabbedColorSelector colorSelectorDropDown;

		internal ColorPickerDrawFilter( TabbedColorSelector colorSelectorDropDown )
		{
			this.colorSelectorDropDown = colorSelectorDropDown;
		}

		DrawPhase IUIElementDrawFilter.GetPhasesToFilter( ref UIElementDrawParams drawParams )
		{
			if ( drawParams.Element is ColorBoxUIElement )
				return DrawPhase.BeforeDrawElement;
			return DrawPhase.None;
		}

		/// <summary>
		/// Reached only for ColorBoxUIElement before drawing, since GetPhasesToFilter asks for no
		/// other case; returning true marks the phase as handled.
		/// </summary>
		bool IUIElementDrawFilter.DrawElement( DrawPhase drawPhase, ref UIElementDrawParams drawParams )
		{
			Utils.DrawColorBox( drawParams, this.colorSelectorDropDown.Color );
			return true;
		}
	}
	#endregion // ColorPickerDrawFilter Class
}
