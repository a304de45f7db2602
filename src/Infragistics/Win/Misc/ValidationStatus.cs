using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The result of the validation of a value.
	/// </summary>
	[Flags]
	public enum ValidationStatus
	{
		Valid = 0x1,
		EditorValueInvalid = 0x2,
		ConversionFailure = 0x4,
		ConditionFailure = 0x8,
		ValueNullOrEmpty = 0x10,
		ProgrammaticFailure = 0x20
	}
}
