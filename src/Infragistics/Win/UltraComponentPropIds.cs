using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes the component control managers report in their PropChangeInfo.
	/// </summary>
	public enum UltraComponentPropIds
	{
		Enabled,
		Visible
	}
}
