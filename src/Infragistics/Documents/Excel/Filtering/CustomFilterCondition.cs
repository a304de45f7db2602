namespace Infragistics.Documents.Excel.Filtering
{
	using System;
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;
	using Infragistics.Documents.Excel;
	using Infragistics.Documents.Excel.CalcEngine;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Excel;

	// A comparison of a cell's value with a number or a text. Text is compared without regard to case; for equal and
	// notEqual a text may hold the wildcards * (any characters) and ? (one character), ~ escaping them.

	/// <summary>
	/// A condition of a custom filter: an operator and the value the cells are compared with.
	/// </summary>
	public partial class CustomFilterCondition
	{
		#region Member Variables

		private readonly ST_FilterOperator _operator;
		private readonly object _value;
		private Regex _pattern;

		#endregion // Member Variables

		#region Constructor

		internal CustomFilterCondition(ST_FilterOperator filterOperator, object value)
		{
			_operator = filterOperator;
			_value = value;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// The condition of a customFilter element; null when there is no value to compare with.
		/// </summary>
		internal static CustomFilterCondition CreateCustomFilterCondition(ST_FilterOperator filterOperator, object value)
		{
			if (value == null)
				return null;

			return new CustomFilterCondition(filterOperator, value);
		}

		internal bool HasSameData(CustomFilterCondition other)
		{
			return other != null && other._operator == _operator && object.Equals(other._value, _value);
		}

		internal bool MeetsCriteria(Workbook workbook, object cellValue, string cellText)
		{
			double conditionNumber, cellNumber;
			if (Utilities.TryGetNumericValue(workbook, _value, out conditionNumber))
			{
				if (!Utilities.TryGetNumericValue(workbook, cellValue, out cellNumber))
					return _operator == ST_FilterOperator.notEqual;

				return Compare(cellNumber.CompareTo(conditionNumber));
			}

			string conditionText = Convert.ToString(_value, CultureInfo.CurrentCulture);
			string text = cellText ?? string.Empty;

			if (_operator == ST_FilterOperator.equal || _operator == ST_FilterOperator.notEqual)
			{
				bool matches = this.GetPattern(conditionText).IsMatch(text);
				return _operator == ST_FilterOperator.equal ? matches : !matches;
			}

			if (Filter.IsBlank(cellValue))
				return false;

			return Compare(string.Compare(text, conditionText, StringComparison.CurrentCultureIgnoreCase));
		}

		private bool Compare(int comparison)
		{
			switch (_operator)
			{
				case ST_FilterOperator.lessThan: return comparison < 0;
				case ST_FilterOperator.lessThanOrEqual: return comparison <= 0;
				case ST_FilterOperator.notEqual: return comparison != 0;
				case ST_FilterOperator.greaterThanOrEqual: return comparison >= 0;
				case ST_FilterOperator.greaterThan: return comparison > 0;
				default: return comparison == 0;
			}
		}

		private Regex GetPattern(string conditionText)
		{
			if (_pattern != null)
				return _pattern;

			StringBuilder pattern = new StringBuilder("^");
			for (int i = 0; i < conditionText.Length; i++)
			{
				char c = conditionText[i];
				if (c == '~' && i + 1 < conditionText.Length && (conditionText[i + 1] == '*' || conditionText[i + 1] == '?' || conditionText[i + 1] == '~'))
					pattern.Append(Regex.Escape(conditionText[++i].ToString()));
				else if (c == '*')
					pattern.Append(".*");
				else if (c == '?')
					pattern.Append('.');
				else
					pattern.Append(Regex.Escape(c.ToString()));
			}

			pattern.Append('$');
			_pattern = new Regex(pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
			return _pattern;
		}

		#endregion // Methods
	}
}
