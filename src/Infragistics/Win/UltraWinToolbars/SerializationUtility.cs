namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Values as the designer writes them into the generated code.
	/// </summary>
	internal static class SerializationUtility
	{
		/// <summary>
		/// The string the generated code passes for the value: the value itself, an empty string for none.
		/// </summary>
		internal static string SerializationToString(string value)
		{
			return value ?? string.Empty;
		}
	}
}
