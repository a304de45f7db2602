using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the Label objects report.
	/// </summary>
	public enum LabelPropertyIds
	{
		BorderStyleInner,
		BorderStyleOuter,
		InnerBorderPadding,
		AutoEllipsis
	}
}
