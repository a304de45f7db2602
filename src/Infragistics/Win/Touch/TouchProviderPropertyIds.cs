using System;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The ids of the properties whose changes TouchProvider reports in its PropChangeInfo.
	/// </summary>
	public enum TouchProviderPropertyIds
	{
		Enabled
	}
}
