/*
 * Names the border styles an element can be drawn with; Default comes first, so it has the value
 * zero, which is what an unset field of this type holds.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style of an element's border.
	/// </summary>
	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid,
		Dotted,
		Dashed,
		Inset,
		Raised,
		InsetSoft,
		RaisedSoft,
		Etched,
		TwoColor,
		Rounded,
		Rounded1,
		Rounded1Thin,
		Rounded1Etched,
		Rounded2,
		Rounded3,
		Rounded4,
		Rounded4Thick,
		RoundedSmall,
		RoundedSmallEtched,
		WindowsVista,
		SolidSoftInside,
		SelectionOverlay,
		Custom
	}
}
