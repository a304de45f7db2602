namespace Infragistics.Documents.Excel
{
	// Valued as DataValidationOperatorType, which the readers cast to it.
	/// <summary>
	/// How a value is compared with the one constraint of a data validation rule.
	/// </summary>
	public enum OneConstraintDataValidationOperator
	{
		/// <summary>
		/// Equal to the constraint.
		/// </summary>
		Equal = DataValidationOperatorType.Equal,

		/// <summary>
		/// Not equal to the constraint.
		/// </summary>
		NotEqual = DataValidationOperatorType.NotEqual,

		/// <summary>
		/// Greater than the constraint.
		/// </summary>
		GreaterThan = DataValidationOperatorType.GreaterThan,

		/// <summary>
		/// Less than the constraint.
		/// </summary>
		LessThan = DataValidationOperatorType.LessThan,

		/// <summary>
		/// Greater than or equal to the constraint.
		/// </summary>
		GreaterThanOrEqual = DataValidationOperatorType.GreaterThanOrEqual,

		/// <summary>
		/// Less than or equal to the constraint.
		/// </summary>
		LessThanOrEqual = DataValidationOperatorType.LessThanOrEqual,
	}
}
