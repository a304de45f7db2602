using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How a location's text button shows.
	/// </summary>
	public enum TextButtonDisplayStyle
	{
		Default,
		TextOnly,
		Hidden,
		ImageAndText,
		ImageOnly
	}
}
