using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// When the error image of a validator blinks.
	/// </summary>
	public enum ErrorImageBlinkStyle
	{
		Never,
		Always
	}
}
