using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// The unit of the preview's rulers.
	/// </summary>
	public enum RulerUnit
	{
		Default,
		Inches,
		Centimeters,
		Millimeters,
		Points,
		Picas,
		DeviceUnits
	}
}
