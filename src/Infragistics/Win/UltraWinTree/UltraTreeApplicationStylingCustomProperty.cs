/*
 * Names the tree's own application styling properties: expansion indicator images, colour, size,
 * padding and hiding, node connector colour and style, image transparency, display style and focus
 * rectangle drawing.
 */
using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The tree's custom properties of application styling.
	/// </summary>
	public enum UltraTreeApplicationStylingCustomProperty
	{
		ExpansionIndicatorColor,
		NodeConnectorColor,
		NodeConnectorStyle,
		ImageTransparentColor,
		DisplayStyle,
		DrawsFocusRect,
		ExpansionIndicatorImageCollapsed,
		ExpansionIndicatorImageExpanded,
		ExpansionIndicatorImageCollapsedHotTracked,
		ExpansionIndicatorImageExpandedHotTracked,
		ExpansionIndicatorPadding,
		ExpansionIndicatorSize,
		HideExpansionIndicators
	}
}
