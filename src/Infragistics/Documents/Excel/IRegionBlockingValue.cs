namespace Infragistics.Documents.Excel
{
	// A value that owns a block of cells none of which can change alone (an array formula, a data table).
	internal interface IRegionBlockingValue
	{
		/// <summary>
		/// The cells the value owns (null while it owns none).
		/// </summary>
		WorksheetRegion BlockedRegion { get; }

		/// <summary>
		/// Throws the error of a change to a part of the cells the value owns.
		/// </summary>
		void ThrowBlockingException();
	}
}
