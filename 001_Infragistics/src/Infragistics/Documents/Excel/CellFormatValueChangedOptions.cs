namespace Infragistics.Documents.Excel
{
	using System;

	// Written from its callers (IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged and its implementations):
	// how a format value of a cell format proxy was changed. No caller tests a value yet.

	/// <summary>
	/// Options that describe a change of a value of a cell format.
	/// </summary>
	[Flags]
	internal enum CellFormatValueChangedOptions
	{
		/// <summary>A change with no options.</summary>
		None = 0,
	}
}
