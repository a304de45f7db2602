using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data validation rule that asks for one of the values of a list: the rule's formula is a text of values
	/// separated by commas, or a reference to the cells that hold them.
	/// </summary>
	public sealed class ListDataValidationRule : DataValidationRule
	{
		#region Member Variables

		private bool showDropdown = true;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes the rule (its formula is set afterwards).
		/// </summary>
		public ListDataValidationRule()
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override bool IsValueValid( Worksheet worksheet, WorksheetRow row, short columnIndex, object value )
		{
			ExcelCalcValue list = this.EvaluateFormula1( row, columnIndex, false );
			if ( list == null )
				return true;

			if ( list.IsError )
				return false;

			ExcelCalcValue cellValue = new ExcelCalcValue( value );

			if ( list.IsReference )
			{
				RefBase reference = ExcelCalcEngine.GetResolvedReference( list.ToReference() ) as RefBase;
				IList<WorksheetRegion> regions = reference != null ? reference.GetRegionGroup() : null;
				if ( regions == null )
					return false;

				foreach ( WorksheetRegion region in regions )
				{
					for ( int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++ )
					{
						WorksheetRow listRow = region.Worksheet.Rows[ rowIndex ];
						for ( int listColumn = region.FirstColumn; listColumn <= region.LastColumn; listColumn++ )
						{
							object item = listRow.GetCellValueInternal( (short)listColumn );
							if ( item != null && ExcelCalcValue.AreValuesEqual( cellValue, new ExcelCalcValue( item ) ) )
								return true;
						}
					}
				}

				return false;
			}

			// A list of values in the formula's text (the comma is the separator the file formats use).
			foreach ( string item in list.ToString().Split( ',' ) )
			{
				if ( ExcelCalcValue.AreValuesEqual( cellValue, new ExcelCalcValue( item ) ) )
					return true;
			}

			return false;
		}

		internal override DataValidationType ValidationType
		{
			get { return DataValidationType.List; }
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// Gets or sets whether the cells of the rule show a drop down of the values of the list.
		/// </summary>
		public bool ShowDropdown
		{
			get { return this.showDropdown; }
			set { this.showDropdown = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Sets the list's formula from its text (starting with an equals sign): a reference to the cells that hold
		/// the values, or a text of values separated by commas, as it stands in the cell of the address (A1 when null).
		/// The text is read in the cell reference mode of the rule's worksheet, else in A1 or R1C1, whichever reads it.
		/// </summary>
		/// <exception cref="FormulaParseException">The text is no formula.</exception>
		public void SetValuesFormula( string valuesFormula, string address )
		{
			Worksheet worksheet = this.Worksheet;
			WorkbookFormat format = worksheet != null && worksheet.Workbook != null ? worksheet.Workbook.CurrentFormat : WorkbookFormat.Excel2007;

			FormulaParseException firstException = null;
			foreach ( CellReferenceMode mode in worksheet != null
				? new CellReferenceMode[] { worksheet.CellReferenceMode }
				: new CellReferenceMode[] { CellReferenceMode.A1, CellReferenceMode.R1C1 } )
			{
				Formula formula;
				FormulaParseException exception;
				if ( Formula.TryParse( valuesFormula, mode, this.FormulaType, format, System.Globalization.CultureInfo.CurrentCulture, null, out formula, out exception ) )
				{
					this.SetFormula1( (SingleTargetFormula)formula, address );
					return;
				}

				firstException = firstException ?? exception;
			}

			throw firstException;
		}

		#endregion // Methods
	}
}
