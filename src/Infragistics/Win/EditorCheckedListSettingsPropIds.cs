using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Ids of the properties of EditorCheckedListSettings.
	/// </summary>
	public enum EditorCheckedListSettingsPropIds
	{
		Undefined,
		ItemCheckArea,
		ListSeparator,
		EditorValueSource
	}
}
