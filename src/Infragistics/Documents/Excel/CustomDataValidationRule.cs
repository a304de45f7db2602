using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data validation rule given by a formula: a value is valid when the formula, evaluated for its cell, is true.
	/// </summary>
	public sealed class CustomDataValidationRule : DataValidationRule
	{
		/// <summary>
		/// Makes the rule (its formula is set afterwards).
		/// </summary>
		public CustomDataValidationRule()
		{
		}

		internal override bool IsValueValid( Worksheet worksheet, WorksheetRow row, short columnIndex, object value )
		{
			ExcelCalcValue result = this.EvaluateFormula1( row, columnIndex, true );
			if ( result == null )
				return true;

			if ( result.IsError )
				return false;

			return result.IsTrue( worksheet.Culture );
		}

		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.Formula; }
		}
	}
}
