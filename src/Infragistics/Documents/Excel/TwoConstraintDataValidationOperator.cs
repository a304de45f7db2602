namespace Infragistics.Documents.Excel
{
	// Valued as DataValidationOperatorType, which the readers cast to it.
	/// <summary>
	/// How a value is compared with the two constraints of a data validation rule.
	/// </summary>
	public enum TwoConstraintDataValidationOperator
	{
		/// <summary>
		/// From the lower constraint to the upper one, both included.
		/// </summary>
		Between = DataValidationOperatorType.Between,

		/// <summary>
		/// Below the lower constraint or above the upper one.
		/// </summary>
		NotBetween = DataValidationOperatorType.NotBetween,
	}
}
