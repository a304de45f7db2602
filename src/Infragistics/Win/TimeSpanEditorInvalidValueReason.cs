using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Why a time span editor rejected its value.
	/// </summary>
	public enum TimeSpanEditorInvalidValueReason
	{
		None,
		ValueIsNull,
		CouldNotParse,
		LessThanMin,
		GreaterThanMax
	}
}
