using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Whether the user may change the spans of an item of a grid bag layout.
	/// </summary>
	public enum GridBagLayoutAllowSpanSizing
	{
		Default,
		None,
		AllowSpanXChange,
		AllowSpanYChange,
		AllowAll
	}
}
