namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data validation rule any value meets (it keeps only the input message of its cells).
	/// </summary>
	public sealed class AnyValueDataValidationRule : DataValidationRule
	{
		/// <summary>
		/// Makes the rule.
		/// </summary>
		public AnyValueDataValidationRule()
		{
		}

		internal override bool IsValueValid( Worksheet worksheet, WorksheetRow row, short columnIndex, object value )
		{
			return true;
		}

		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.AnyValue; }
		}
	}
}
