using System;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data validation rule that compares a number, date, time or text length with one constraint (the rule's
	/// formula).
	/// </summary>
	public sealed class OneConstraintDataValidationRule : DataValidationRule
	{
		#region Member Variables

		private OneConstraintDataValidationOperator validationOperator;
		private DataValidationCriteria validationCriteria;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes a rule that asks for a whole number equal to the constraint.
		/// </summary>
		public OneConstraintDataValidationRule()
			: this( OneConstraintDataValidationOperator.Equal, DataValidationCriteria.WholeNumber )
		{
		}

		/// <summary>
		/// Makes a rule with the operator and criteria.
		/// </summary>
		public OneConstraintDataValidationRule( OneConstraintDataValidationOperator validationOperator, DataValidationCriteria validationCriteria )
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

			ExcelCalcValue constraintValue = this.EvaluateFormula1( row, columnIndex, true );
			if ( constraintValue == null )
				return true;

			double constraint;
			if ( DataValidationRule.TryGetConstraintValue( constraintValue, out constraint ) == false )
				return false;

			switch ( this.validationOperator )
			{
				case OneConstraintDataValidationOperator.Equal:
					return number == constraint;

				case OneConstraintDataValidationOperator.NotEqual:
					return number != constraint;

				case OneConstraintDataValidationOperator.GreaterThan:
					return number > constraint;

				case OneConstraintDataValidationOperator.LessThan:
					return number < constraint;

				case OneConstraintDataValidationOperator.GreaterThanOrEqual:
					return number >= constraint;

				case OneConstraintDataValidationOperator.LessThanOrEqual:
					return number <= constraint;
			}

			return false;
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
		/// Gets or sets what the constraint is compared with.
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
		/// Gets or sets how the value is compared with the constraint.
		/// </summary>
		public OneConstraintDataValidationOperator ValidationOperator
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
