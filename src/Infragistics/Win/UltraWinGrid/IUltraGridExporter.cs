namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An exporter of the grid's rows: the grid hands it a copy of its layout, then each row in
	/// display order, parents before their children.
	/// </summary>
	public interface IUltraGridExporter
	{
		/// <summary>
		/// Lets the exporter change the copy of the layout before the rows are exported.
		/// </summary>
		void InitializeExportLayout( UltraGridLayout exportLayout );

		/// <summary>
		/// Whether the columns are sized to their contents before the rows are exported.
		/// </summary>
		bool ShouldAutoSizeColumns { get; }

		/// <summary>
		/// Called before the first row.
		/// </summary>
		void BeginExport( UltraGridLayout exportLayout, RowsCollection rows );

		/// <summary>
		/// Exports one row; processRowParams lets the exporter skip its siblings or descendants or
		/// end the export.
		/// </summary>
		void ProcessRow( UltraGridRow row, ProcessRowParams processRowParams );

		/// <summary>
		/// Called after the last row, or when the export was cancelled.
		/// </summary>
		void EndExport( bool cancelled );
	}
}
