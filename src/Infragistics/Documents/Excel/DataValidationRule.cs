using System;
using System.Globalization;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The base of the data validation rules of a worksheet: what a cell may hold, and the messages shown for it.
	/// </summary>
	/// <remarks>
	/// The formulas of a rule are read as they stand in one cell of the cells the rule applies to (the origin cell);
	/// their relative references move with the cell that is checked, as in Excel.
	/// </remarks>
	public abstract class DataValidationRule
	{
		#region Member Variables

		private DataValidationRuleCollection collection;

		private bool allowNull = true;
		private DataValidationErrorStyle errorStyle;
		private string errorMessageDescription;
		private string errorMessageTitle;
		private string inputMessageDescription;
		private string inputMessageTitle;
		private bool showErrorMessageForInvalidValue = true;
		private bool showInputMessage = true;

		// The formulas as offsets from the cell they are evaluated for (shared formulas of the origin cell).
		private Formula formula1;
		private Formula formula2;

		#endregion // Member Variables

		#region Constructor

		internal DataValidationRule()
		{
		}

		#endregion // Constructor

		#region Methods

		#region Internal

		/// <summary>
		/// Gets the first formula as it stands in the cell of the address (null: the origin cell it was set for).
		/// </summary>
		internal Formula GetFormula1( string address )
		{
			return this.GetFormulaHelper( this.formula1, address );
		}

		/// <summary>
		/// Gets the second formula as it stands in the cell of the address (null: the origin cell it was set for).
		/// </summary>
		internal Formula GetFormula2( string address )
		{
			return this.GetFormulaHelper( this.formula2, address );
		}

		/// <summary>
		/// Sets the first formula as it stands in the cell of the address (A1 when null).
		/// </summary>
		internal void SetFormula1( SingleTargetFormula formula, string address )
		{
			this.formula1 = this.SetFormulaHelper( formula, address );
		}

		/// <summary>
		/// Sets the second formula as it stands in the cell of the address (A1 when null).
		/// </summary>
		internal void SetFormula2( SingleTargetFormula formula, string address )
		{
			this.formula2 = this.SetFormulaHelper( formula, address );
		}

		/// <summary>
		/// Whether the value of the cell meets the rule. A blank cell meets it when blanks are allowed.
		/// </summary>
		internal bool Validate( WorksheetCellAddress address )
		{
			Worksheet worksheet = this.Worksheet;
			if ( worksheet == null )
				return true;

			WorksheetRow row = worksheet.Rows[ address.RowIndex ];
			object value = row.GetCellValueInternal( address.ColumnIndex );

			if ( value == null || ( value is string && ( (string)value ).Length == 0 ) )
				return this.allowNull;

			return this.IsValueValid( worksheet, row, address.ColumnIndex, value );
		}

		/// <summary>
		/// Whether the (non blank) value of the cell meets the rule.
		/// </summary>
		internal abstract bool IsValueValid( Worksheet worksheet, WorksheetRow row, short columnIndex, object value );

		/// <summary>
		/// Evaluates the first formula for the cell (null when there is none).
		/// </summary>
		internal ExcelCalcValue EvaluateFormula1( WorksheetRow row, short columnIndex, bool requiresScalar )
		{
			return DataValidationRule.EvaluateFormula( this.formula1, row, columnIndex, requiresScalar );
		}

		/// <summary>
		/// Evaluates the second formula for the cell (null when there is none).
		/// </summary>
		internal ExcelCalcValue EvaluateFormula2( WorksheetRow row, short columnIndex, bool requiresScalar )
		{
			return DataValidationRule.EvaluateFormula( this.formula2, row, columnIndex, requiresScalar );
		}

		// The formula's offsets are read from the cell it is evaluated for (a reference of its own, outside the
		// calculation network).
		private static ExcelCalcValue EvaluateFormula( Formula formula, WorksheetRow row, short columnIndex, bool requiresScalar )
		{
			if ( formula == null )
				return null;

			Workbook workbook = row.Worksheet.Workbook;
			if ( workbook == null )
				return null;

			SingleTargetFormula copy = (SingleTargetFormula)formula.Clone();
			DataValidationCalcReference reference = new DataValidationCalcReference( row, columnIndex, requiresScalar );
			reference.SetFormula( copy, true );

			return copy.Evaluate( workbook );
		}

		/// <summary>
		/// Called by the collection when the rule is added to it.
		/// </summary>
		internal void OnAddedToCollection( DataValidationRuleCollection collection )
		{
			this.collection = collection;
		}

		/// <summary>
		/// The number a constraint compares for the value of a cell: the value for numbers, dates and times (a whole
		/// number for WholeNumber), the length of its text for TextLength; false when the value cannot meet the
		/// criteria (e.g. text where a number is asked for).
		/// </summary>
		internal static bool TryGetCriteriaValue( DataValidationCriteria criteria, object value, Workbook workbook, out double result )
		{
			result = 0;

			if ( criteria == DataValidationCriteria.TextLength )
			{
				string text = value is IFormattable
					? ( (IFormattable)value ).ToString( null, CultureInfo.CurrentCulture )
					: value.ToString();

				result = text.Length;
				return true;
			}

			if ( value is DateTime )
			{
				double? date = ExcelCalcValue.DateTimeToExcelDate( workbook, (DateTime)value );
				if ( date == null )
					return false;

				result = date.Value;
			}
			else if ( value is TimeSpan )
			{
				result = ( (TimeSpan)value ).TotalDays;
			}
			else if ( value is string || value is bool || value is ErrorValue || ( value is IConvertible ) == false )
			{
				return false;
			}
			else
			{
				result = Convert.ToDouble( value, CultureInfo.InvariantCulture );
			}

			if ( criteria == DataValidationCriteria.WholeNumber && Math.Floor( result ) != result )
				return false;

			return true;
		}

		/// <summary>
		/// The number a constraint formula gives (false for an error or a value that is no number).
		/// </summary>
		internal static bool TryGetConstraintValue( ExcelCalcValue constraint, out double result )
		{
			result = 0;

			if ( constraint == null || constraint.IsError )
				return false;

			return constraint.ToDouble( out result );
		}

		#endregion // Internal

		#region Private

		private Formula GetFormulaHelper( Formula shared, string address )
		{
			if ( shared == null )
				return null;

			int rowIndex;
			short columnIndex;
			this.GetCellIndexes( address, out rowIndex, out columnIndex );

			// The offsets become the references of the cell (the reverse of ToSharedFormula).
			Formula formula = shared.Clone();
			FormulaContext context = new FormulaContext( this.Worksheet, rowIndex, columnIndex,
				formula.CurrentFormat, formula, null, formula.CreationCellReferenceMode );
			SharedTokenConverter converter = SharedTokenConverter.Initialize( context, false );

			FormulaToken[] tokens = new FormulaToken[ formula.PostfixTokenList.Length ];
			for ( int i = 0; i < tokens.Length; i++ )
				tokens[ i ] = formula.PostfixTokenList[ i ].Accept<FormulaToken>( converter );

			formula.PostfixTokenList = tokens;
			return formula;
		}

		private Formula SetFormulaHelper( SingleTargetFormula formula, string address )
		{
			if ( formula == null )
				return null;

			int rowIndex;
			short columnIndex;
			this.GetCellIndexes( address, out rowIndex, out columnIndex );

			return formula.ToSharedFormula( rowIndex, columnIndex, formula.CurrentFormat );
		}

		// The row and column of a cell address text (A1 or R1C1); A1 when there is none.
		private void GetCellIndexes( string address, out int rowIndex, out short columnIndex )
		{
			rowIndex = 0;
			columnIndex = 0;

			if ( String.IsNullOrEmpty( address ) )
				return;

			Worksheet worksheet = this.Worksheet;
			if ( worksheet == null )
				return;

			// The text is in the worksheet's mode as the writer makes it; "A1" and "R1C1" both stand for the first cell.
			WorksheetCell cell = null;
			foreach ( CellReferenceMode mode in new CellReferenceMode[] { worksheet.CellReferenceMode, CellReferenceMode.A1, CellReferenceMode.R1C1 } )
			{
				try
				{
					cell = worksheet.GetCell( address, mode );
				}
				catch ( ArgumentException )
				{
					continue;
				}

				if ( cell != null )
					break;
			}

			if ( cell == null )
				return;

			rowIndex = cell.RowIndex;
			columnIndex = (short)cell.ColumnIndex;
		}

		#endregion // Private

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets or sets whether a blank cell meets the rule.
		/// </summary>
		public bool AllowNull
		{
			get { return this.allowNull; }
			set { this.allowNull = value; }
		}

		internal bool AllowNullInternal
		{
			get { return this.allowNull; }
			set { this.allowNull = value; }
		}

		/// <summary>
		/// Gets or sets the description of the error shown when a value does not meet the rule.
		/// </summary>
		public string ErrorMessageDescription
		{
			get { return this.errorMessageDescription; }
			set { this.errorMessageDescription = value; }
		}

		/// <summary>
		/// Gets or sets the title of the error shown when a value does not meet the rule.
		/// </summary>
		public string ErrorMessageTitle
		{
			get { return this.errorMessageTitle; }
			set { this.errorMessageTitle = value; }
		}

		/// <summary>
		/// Gets or sets what the error does: stop the value, warn, or inform.
		/// </summary>
		public DataValidationErrorStyle ErrorStyle
		{
			get { return this.errorStyle; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.errorStyle = value;
			}
		}

		/// <summary>
		/// The type of the formulas of the rule.
		/// </summary>
		internal FormulaType FormulaType
		{
			get { return FormulaType.DataValidation; }
		}

		/// <summary>
		/// Gets or sets the description of the message shown when the cell is selected.
		/// </summary>
		public string InputMessageDescription
		{
			get { return this.inputMessageDescription; }
			set { this.inputMessageDescription = value; }
		}

		/// <summary>
		/// Gets or sets the title of the message shown when the cell is selected.
		/// </summary>
		public string InputMessageTitle
		{
			get { return this.inputMessageTitle; }
			set { this.inputMessageTitle = value; }
		}

		/// <summary>
		/// The operator of the rule as the file formats store it (between for the rules without one, the ECMA-376
		/// default).
		/// </summary>
		internal virtual DataValidationOperatorType OperatorType
		{
			get { return DataValidationOperatorType.Between; }
		}

		/// <summary>
		/// Gets or sets whether the error is shown when a value does not meet the rule.
		/// </summary>
		public bool ShowErrorMessageForInvalidValue
		{
			get { return this.showErrorMessageForInvalidValue; }
			set { this.showErrorMessageForInvalidValue = value; }
		}

		/// <summary>
		/// Gets or sets whether the input message is shown when the cell is selected.
		/// </summary>
		public bool ShowInputMessage
		{
			get { return this.showInputMessage; }
			set { this.showInputMessage = value; }
		}

		/// <summary>
		/// The kind of the rule as the file formats store it.
		/// </summary>
		internal abstract DataValidationType ValidationType { get; }

		/// <summary>
		/// Gets the worksheet of the rule (null while it is in no worksheet's rules).
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.collection != null ? this.collection.Worksheet : null; }
		}

		#endregion // Properties
	}
}
