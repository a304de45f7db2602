using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of glyph drawn for a check or option.
	/// </summary>
	public enum GlyphType
	{
		CheckBox,
		RadioButton,
		OptionButton,
		Radio
	}
}
