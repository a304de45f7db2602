using System;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data validation rule that asks for a number, date, time or text length between (or not between) two
	/// constraints (the rule's two formulas; their order does not matter).
	/// </summary>
	public sealed class TwoConstraintDataValidationRule : DataValidationRule
	{
		#region Member Variables

		private TwoConstraintDataValidationOperator validationOperator;
		private DataValidationCriteria validationCriteria;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes a rule that asks for a whole number between the constraints.
		/// </summary>
		public TwoConstraintDataValidationRule()
			: this( TwoConstraintDataValidationOperator.Between, DataValidationCriteria.WholeNumber )
		{
		}

		/// <summary>
		/// Makes a rule with the operator and criteria.
		/// </summary>
		public TwoConstraintDataValidationRule( TwoConstraintDataValidationOperator validationOperator, DataValidationCriteria validationCriteria )
		{
			this.ValidationOperator = validationOperator;
			this.ValidationCriteria = validationCriteria;
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override bool IsValueValid( Worksheet worksheet, WorksheetRow row, short columnIndex, object value )
		{
			double number;
			if ( DataValidationRule.TryGetCriteriaValue( this.validationCriteria, value, worksheet.Workbook, out number ) == false )
				return false;

			ExcelCalcValue lowerValue = this.EvaluateFormula1( row, columnIndex, true );
			ExcelCalcValue upperValue = this.EvaluateFormula2( row, columnIndex, true );
			if ( lowerValue == null || upperValue == null )
				return true;

			double lower, upper;
			if ( DataValidationRule.TryGetConstraintValue( lowerValue, out lower ) == false ||
				DataValidationRule.TryGetConstraintValue( upperValue, out upper ) == false )
			{
				return false;
			}

			bool isBetween = Math.Min( lower, upper ) <= number && number <= Math.Max( lower, upper );
			return this.validationOperator == TwoConstraintDataValidationOperator.Between ? isBetween : !isBetween;
		}

		internal override DataValidationOperatorType OperatorType
		{
			get { return (DataValidationOperatorType)this.validationOperator; }
		}

		internal override DataValidationType ValidationType
		{
			get { return (DataValidationType)this.validationCriteria; }
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// Gets or sets what the constraints are compared with.
		/// </summary>
		public DataValidationCriteria ValidationCriteria
		{
			get { return this.validationCriteria; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.validationCriteria = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the value must be between the constraints or outside them.
		/// </summary>
		public TwoConstraintDataValidationOperator ValidationOperator
		{
			get { return this.validationOperator; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.validationOperator = value;
			}
		}

		#endregion // Properties
	}
}
