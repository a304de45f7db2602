using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// When the error appearance of a validator is merged.
	/// </summary>
	public enum MergeErrorAppearanceCriteria
	{
		Default,
		Never,
		NotInEditMode,
		Always
	}
}
