using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// How the text of a formula names other workbooks: when a formula is written to a SpreadsheetML file its
	/// references to external workbooks name them by their index among the file's external links ([1]Sheet1!A1,
	/// ECMA-376 Part 1); for display they are named by their file.
	/// </summary>
	internal sealed class GetFormulaStringInfo
	{
		#region Member Variables

		private readonly Dictionary<WorkbookReferenceBase, int> externalReferences;
		private readonly bool useExternalReferenceIndexes;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the information: the indexes of the external workbooks in the file being written, and whether
		/// references name external workbooks by those indexes.
		/// </summary>
		public GetFormulaStringInfo( Dictionary<WorkbookReferenceBase, int> externalReferences, bool useExternalReferenceIndexes )
		{
			this.externalReferences = externalReferences;
			this.useExternalReferenceIndexes = useExternalReferenceIndexes;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the indexes of the external workbooks among the external links of the file being written.
		/// </summary>
		public Dictionary<WorkbookReferenceBase, int> ExternalReferences
		{
			get { return this.externalReferences; }
		}

		/// <summary>
		/// Gets whether a reference to an external workbook names it by its index ([1]) rather than its file.
		/// </summary>
		public bool UseExternalReferenceIndexes
		{
			get { return this.useExternalReferenceIndexes; }
		}

		#endregion // Properties
	}
}
