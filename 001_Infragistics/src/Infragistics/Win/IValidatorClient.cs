namespace Infragistics.Win
{
	/// <summary>
	/// A control that says whether a validator may validate it.
	/// </summary>
	public interface IValidatorClient
	{
		/// <summary>
		/// True if a validator may validate the control.
		/// </summary>
		bool IsValidatorSupported { get; }
	}
}
