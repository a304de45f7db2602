using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This can be added to ReadOptions to report the cells, comments, tables, 
	/// and worksheets that return true from HasErrors() added during the 
	/// read operation.
	/// </summary>
	/// <example>
	/// <code>
	/// Workbook wb = Workbook.Load(fileName, 
	///		new ExcelXlsxReadOptions(new FormatLimitErrors(wb));
	/// </code>
	/// </example>
	internal class FormatLimitErrors
	{
		bool hasErrors;
		List<string> errors;

		readonly Workbook _workbook;

		/// <summary>
		/// The workbook that errors will be produced from.
		/// </summary>
		public FormatLimitErrors(Workbook workbook)
		{
			_workbook = workbook;
		}

		/// <summary>
		/// Add test explaining the error.
		/// </summary>
		/// <param name="message">
		///		Descriptive text of error.
		/// </param>
		public void AddError(string message)
		{
			// Only this method sets hasErrors. Messages added straight through Errors leave
			// HasErrors false.
			hasErrors = true;
			Errors.Add(message);
		}

		/// <summary>
		/// Clear the list of found errors.
		/// <remarks>
		///		You may wish to call this method if you discard the validation
		///		errors associated with one workbook but wish to reuse this
		///		instance with another workbook.
		/// </remarks>
		/// </summary>
		public void Reset()
		{
			hasErrors = false;
			// The existing list is cleared in place, so a caller holding the Errors list sees it
			// empty afterwards.
			if (errors != null)
				errors.Clear();
		}

		/// <summary>
		/// The list of errors found while reading or writing a document.
		/// </summary>
		public List<string> Errors
		{
			get
			{
				// Created on first access, so an instance that never records an error allocates no
				// list.
				if (errors == null)
					errors = new List<string>();
				return errors;
			}
		}

		public bool HasErrors
		{
			get { return hasErrors; }
		}

		public Workbook Workbook
		{
			get { return _workbook; }
		}
	}
}
