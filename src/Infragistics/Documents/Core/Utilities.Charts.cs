namespace Infragistics.Documents.Core
{
	internal static partial class Utilities
	{
		/// <summary>
		/// Throws when the value lies outside the range (the form the chart settings call).
		/// </summary>
		public static void VerifyValueInRange( double value, string paramName, double minValue, double maxValue )
		{
			Utilities.VerifyValueInRange<double>( value, paramName, minValue, maxValue );
		}
	}
}
