using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The ids of the resolved properties the color picker controls keep in their component
	/// role's property cache (<see cref="StyleUtilities.GetCachedPropertyVal"/>).
	/// </summary>
	internal enum ColorPickerCachedProperty
	{
	}
}
