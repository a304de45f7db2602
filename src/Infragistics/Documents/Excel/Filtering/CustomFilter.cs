/*
 * Keeps a row when its cell passes the first condition alone, or, when a second condition is set,
 * both or either of them as the operator says. Each condition is given the workbook, the cell's
 * raw value and its shown text, which the Filter helpers read even for a row that was never made.
 * HasSameData compares the operator and both conditions, and a missing second condition matches
 * only another missing one.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using Infragistics.Documents.Excel;

	// A filter of one or two conditions joined by And or Or.

	/// <summary>
	/// A filter that keeps the values meeting one condition, or two conditions joined by And or Or.
	/// </summary>
	public class CustomFilter : Filter
	{
		#region Member Variables

		private readonly CustomFilterCondition _condition1;
		private readonly CustomFilterCondition _condition2;
		private readonly ConditionalOperator _conditionalOperator;

		#endregion // Member Variables

		#region Constructor

		internal CustomFilter(IFilterable owner, CustomFilterCondition condition1, CustomFilterCondition condition2, ConditionalOperator conditionalOperator)
			: base(owner)
		{
			// The first condition is required; a null second condition makes this a
			// single-condition filter.
			if (condition1 == null)
				throw new ArgumentNullException("condition1");

			Utilities.VerifyEnumValue(conditionalOperator);

			_condition1 = condition1;
			_condition2 = condition2;
			_conditionalOperator = conditionalOperator;
		}

		#endregion // Constructor

		#region Properties

		public CustomFilterCondition Condition1
		{
			get { return _condition1; }
		}

		/// <summary>
		/// The second condition, or null.
		/// </summary>
		public CustomFilterCondition Condition2
		{
			get { return _condition2; }
		}

		public ConditionalOperator ConditionalOperator
		{
			get { return _conditionalOperator; }
		}

		#endregion // Properties

		#region Methods

		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12Record, out System.Collections.Generic.IList<string> allowedTextValues)
		{
			needsAUTOFILTER12Record = false;
			allowedTextValues = null;
			// Always fits the .xls AUTOFILTER record, which holds up to two conditions, so no
			// AUTOFILTER12 record or text list is needed.
			return true;
		}

		internal override bool HasSameData(Filter filter)
		{
			CustomFilter other = filter as CustomFilter;
			if (other == null || other._conditionalOperator != _conditionalOperator || !_condition1.HasSameData(other._condition1))
				return false;

			// When either second condition is null this is a reference test, true only when both
			// are null.
			if (_condition2 == null || other._condition2 == null)
				return _condition2 == other._condition2;

			return _condition2.HasSameData(other._condition2);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			object value = Filter.GetCellValue(row, columnIndex);
			// Value and text are read once for both conditions; a numeric condition uses the
			// value, a text condition the shown text.
			string text = Filter.GetCellText(row, columnIndex);

			bool meets1 = _condition1.MeetsCriteria(worksheet.Workbook, value, text);
			if (_condition2 == null)
				return meets1;

			bool meets2 = _condition2.MeetsCriteria(worksheet.Workbook, value, text);
			// Example: with meets1 true and meets2 false, And hides the row and Or keeps it.
			return _conditionalOperator == ConditionalOperator.And ? meets1 && meets2 : meets1 || meets2;
		}

		#endregion // Methods
	}
}
