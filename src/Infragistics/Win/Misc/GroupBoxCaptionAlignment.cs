using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where the caption of a group box's header aligns.
	/// </summary>
	public enum GroupBoxCaptionAlignment
	{
		Default,
		Center,
		Far,
		Near
	}
}
