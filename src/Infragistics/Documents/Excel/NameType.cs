namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// What a name of a workbook (or of an external workbook) stands for (MS-XLS EXTERNNAME: a defined name, a function
	/// of an add-in, an OLE object link).
	/// </summary>
	internal enum NameType
	{
		/// <summary>A defined name: a formula or reference.</summary>
		Normal,

		/// <summary>A function of an add-in (or a function of a later Excel version), called by name.</summary>
		AddInFunctionName,

		/// <summary>An item of an OLE object or DDE conversation that formulas link to.</summary>
		OleObject,
	}
}
