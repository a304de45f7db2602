using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// When a validator validates a control's value.
	/// </summary>
	public enum ValidationTrigger
	{
		Default,
		OnValidating,
		Programmatic,
		OnPropertyValueChanged
	}
}
