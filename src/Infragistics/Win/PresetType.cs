using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of properties a preset holds.
	/// </summary>
	[Flags]
	public enum PresetType
	{
		Appearance = 1,
		Behavior = 2,
		All = Appearance|Behavior
	}
}
