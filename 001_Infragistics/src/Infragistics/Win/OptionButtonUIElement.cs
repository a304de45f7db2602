using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An option (radio) button with its caption: a check box element that draws the radio glyph
	/// and that a click only turns on; turning it off is left to the option set it belongs to.
	/// </summary>
	public class OptionButtonUIElement : CheckBoxUIElement
	{
		/// <summary>Creates an option button.</summary>
		public OptionButtonUIElement(UIElement parent)
			: base(parent, GlyphType.RadioButton)
		{
		}

		/// <summary>Checks an unchecked button; a checked one stays checked.</summary>
		protected internal override void OnClick()
		{
			if (this.CheckState != CheckState.Checked)
				base.OnClick();
		}
	}
}
