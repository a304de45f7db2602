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

		private int textIndentation;

		/// <summary>The space between the glyph (or image) and the text, in pixels.</summary>
		public int TextIndentation
		{
			get { return this.textIndentation; }
			set { this.textIndentation = value; }
		}

		/// <summary>Checks an unchecked button; a checked one stays checked.</summary>
		protected internal override void OnClick()
		{
			if (this.CheckState != CheckState.Checked)
				base.OnClick();
		}
	}
}
