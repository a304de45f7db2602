using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The radio button graphic of an option button (an editor button of the option style): a
	/// <see cref="CheckIndicatorUIElement"/> that always draws the radio button glyph, its state
	/// read from the button's draw state source.
	/// </summary>
	public class OptionButtonIndicatorUIElement : CheckIndicatorUIElement
	{
		/// <summary>
		/// Creates a new instance of an <see cref="OptionButtonIndicatorUIElement"/>
		/// </summary>
		/// <param name="parent">The parent <see cref="UIElement"/></param>
		/// <param name="buttonDrawStateSource">The state source of the button, which denotes glyph state</param>
		public OptionButtonIndicatorUIElement( UIElement parent, IButtonDrawStateSource buttonDrawStateSource ) : base( parent, buttonDrawStateSource, GlyphType.RadioButton )
		{
		}
	}
}
