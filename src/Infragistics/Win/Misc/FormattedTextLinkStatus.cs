using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The states of a link in formatted text.
	/// </summary>
	public enum FormattedTextLinkStatus
	{
		NoLink,
		OnlyLink,
		PartialLink,
		Normal,
		IsLink,
		HasLink,
		MultipleItemsWithLink
	}
}
