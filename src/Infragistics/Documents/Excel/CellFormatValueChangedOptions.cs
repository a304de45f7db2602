namespace Infragistics.Documents.Excel
{
	using System;

	// How a format value of a cell format proxy was changed. No caller tests a value.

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
