using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Which values the validator treats as empty.
	/// </summary>
	public enum EmptyValueCriteria
	{
		Default,
		NullOnly,
		EmptyString,
		EmptyStringAndMinValue,
		NullOrEmptyString
	}
}
