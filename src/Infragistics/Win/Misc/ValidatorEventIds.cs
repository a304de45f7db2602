using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the events of the validator.
	/// </summary>
	public enum ValidatorEventIds
	{
		Validating,
		ValidationError
	}
}
