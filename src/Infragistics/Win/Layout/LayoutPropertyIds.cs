using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Ids of the properties of the layout objects, passed with their change notifications.
	/// </summary>
	public enum LayoutPropertyIds
	{
		Anchor,
		Fill,
		Insets,
		OriginX,
		OriginY,
		SpanX,
		SpanY,
		WeightX,
		WeightY,
		Left,
		Top,
		Right,
		Bottom
	}
}
