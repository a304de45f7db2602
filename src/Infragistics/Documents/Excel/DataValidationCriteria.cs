namespace Infragistics.Documents.Excel
{
	// Valued as DataValidationType, which the readers cast to it.
	/// <summary>
	/// What a constraint of a data validation rule is compared with.
	/// </summary>
	public enum DataValidationCriteria
	{
		/// <summary>
		/// The value, which must be a whole number.
		/// </summary>
		WholeNumber = DataValidationType.WholeNumber,

		/// <summary>
		/// The value, which must be a number.
		/// </summary>
		Decimal = DataValidationType.Decimal,

		/// <summary>
		/// The value, which must be a date.
		/// </summary>
		Date = DataValidationType.Date,

		/// <summary>
		/// The value, which must be a time.
		/// </summary>
		Time = DataValidationType.Time,

		/// <summary>
		/// The length of the text of the value.
		/// </summary>
		TextLength = DataValidationType.TextLength,
	}
}
