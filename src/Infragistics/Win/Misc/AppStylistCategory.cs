using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The categories under which the application stylist lists a property; each names its resource string.
	/// </summary>
	internal enum AppStylistCategory
	{
		LC_Behavior
	}
}
