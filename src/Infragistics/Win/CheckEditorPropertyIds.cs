using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes CheckEditor reports in its PropChangeInfo.
	/// </summary>
	public enum CheckEditorPropertyIds
	{
		Appearance,
		CheckedAppearance,
		HotTrackingAppearance,
		IndeterminateAppearance
	}
}
