using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties whose changes the ControlLayoutManager objects report.
	/// </summary>
	public enum ControlLayoutManagerPropertyIds
	{
		ContainerControl,
		Margins
	}
}
