using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The property browser's editor of a flags setting whose zero value is Default (no flag set: the setting is
	/// taken from the override above).
	/// </summary>
	public class DefaultableFlagsEnumUITypeEditor : FlagsEnumUITypeEditor
	{
	}
}
