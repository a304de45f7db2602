using System;

namespace Infragistics.Win
{
	/// <summary>
	/// A control that tells a validator whether its values may be validated.
	/// </summary>
	public interface IValidatorClient
	{
		/// <summary>
		/// True when a validator may validate the control.
		/// </summary>
		bool IsValidatorSupported { get; }
	}
}
