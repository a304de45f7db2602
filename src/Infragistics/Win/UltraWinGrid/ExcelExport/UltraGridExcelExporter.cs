using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	/// <summary>
	/// Exports a grid to an Excel workbook: each visible band's column captions and each visible
	/// row's cell values, a child band's rows under their parent row, one level further to the
	/// right.
	/// </summary>
	[ToolboxItem( true )]
	public class UltraGridExcelExporter : Component, IUltraGridExporter
	{
		#region Member Variables

		private bool exportValueLists = true;

		// The state of the export in progress.
		private Worksheet worksheet;
		private int currentRowIndex;
		private UltraGridBand lastHeaderBand;
		private List<UltraGridColumn> lastHeaderColumns;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Whether the cells of a column with a value list are exported as the list's text for
		/// their values; otherwise they are exported as their plain values.
		/// </summary>
		[DefaultValue( true )]
		public bool ExportValueLists
		{
			get { return this.exportValueLists; }
			set { this.exportValueLists = value; }
		}

		#endregion // Properties

		#region Export

		/// <summary>
		/// Exports the grid to a new workbook of the format and saves it to the file.
		/// </summary>
		/// <returns>The workbook.</returns>
		public Workbook Export( UltraGrid grid, string fileName, WorkbookFormat workbookFormat )
		{
			Workbook workbook = this.Export( grid, new Workbook( workbookFormat ) );
			workbook.Save( fileName );
			return workbook;
		}

		/// <summary>
		/// Exports the grid to a new worksheet of the workbook.
		/// </summary>
		/// <returns>The workbook.</returns>
		public Workbook Export( UltraGrid grid, Workbook workbook )
		{
			if ( null == grid )
				throw new ArgumentNullException( "grid" );

			if ( null == workbook )
				throw new ArgumentNullException( "workbook" );

			string name = "Sheet1";
			for ( int i = 2; workbook.Worksheets.Exists( name ); i++ )
				name = "Sheet" + i;

			return this.Export( grid, workbook.Worksheets.Add( name ) );
		}

		/// <summary>
		/// Exports the grid to the worksheet, from its first row.
		/// </summary>
		/// <returns>The worksheet's workbook.</returns>
		public Workbook Export( UltraGrid grid, Worksheet worksheet )
		{
			if ( null == grid )
				throw new ArgumentNullException( "grid" );

			if ( null == worksheet )
				throw new ArgumentNullException( "worksheet" );

			this.worksheet = worksheet;

			UltraGridLayout exportLayout = new UltraGridLayout();
			grid.PrepareForExport( exportLayout, true );

			IUltraGridExporter exporter = this;
			exporter.InitializeExportLayout( exportLayout );
			exporter.BeginExport( exportLayout, exportLayout.Rows );

			bool cancelled = false;
			try
			{
				cancelled = !this.ExportRows( exportLayout.Rows );
			}
			finally
			{
				exporter.EndExport( cancelled );
			}

			return worksheet.Workbook;
		}

		/// <summary>
		/// Exports the rows and their descendants; returns false when a row ended the export.
		/// </summary>
		private bool ExportRows( RowsCollection rows )
		{
			if ( null == rows || rows.Band.HiddenResolved )
				return true;

			ProcessRowParams processRowParams = new ProcessRowParams();
			int count = rows.CountIncludingSpecialRows;

			for ( int i = 0; i < count; i++ )
			{
				UltraGridRow row = rows.GetRowAtIndex( i, true );

				if ( null == row )
					continue;

				processRowParams.Reset();
				( (IUltraGridExporter)this ).ProcessRow( row, processRowParams );

				if ( processRowParams.TerminateExport )
					return false;

				if ( !processRowParams.SkipDescendants && null != row.ChildBands )
				{
					for ( int c = 0; c < row.ChildBands.Count; c++ )
					{
						UltraGridChildBand childBand = row.ChildBands[ c ];

						if ( !childBand.Band.HiddenResolved && !this.ExportRows( childBand.Rows ) )
							return false;
					}
				}

				if ( processRowParams.SkipSiblings )
					break;
			}

			return true;
		}

		#endregion // Export

		#region IUltraGridExporter

		void IUltraGridExporter.InitializeExportLayout( UltraGridLayout exportLayout )
		{
		}

		bool IUltraGridExporter.ShouldAutoSizeColumns
		{
			get { return false; }
		}

		void IUltraGridExporter.BeginExport( UltraGridLayout exportLayout, RowsCollection rows )
		{
			this.currentRowIndex = 0;
			this.lastHeaderBand = null;
		}

		void IUltraGridExporter.ProcessRow( UltraGridRow row, ProcessRowParams processRowParams )
		{
			if ( row.HiddenResolved )
			{
				processRowParams.SkipDescendants = true;
				processRowParams.SkipRow = true;
				return;
			}

			UltraGridBand band = row.Band;
			short indent = (short)band.HierarchicalLevel;

			// A band's column captions go above its first row and again wherever its rows follow
			// rows of another band; its exported columns are looked up there, once for its rows.
			if ( band != this.lastHeaderBand )
			{
				this.lastHeaderColumns = GetExportedColumns( band );
				List<UltraGridColumn> headerColumns = this.lastHeaderColumns;
				WorksheetRow headerRow = this.worksheet.Rows[ this.currentRowIndex++ ];

				for ( int i = 0; i < headerColumns.Count; i++ )
					headerRow.Cells[ indent + i ].Value = headerColumns[ i ].Header.Caption;

				this.lastHeaderBand = band;
			}

			List<UltraGridColumn> columns = this.lastHeaderColumns;
			WorksheetRow worksheetRow = this.worksheet.Rows[ this.currentRowIndex++ ];

			for ( int i = 0; i < columns.Count; i++ )
			{
				UltraGridColumn column = columns[ i ];
				object value = ToWorksheetValue( row.GetCellValue( column ) );
				IValueList valueList = this.exportValueLists ? column.GetValueListResolved( row ) : null;

				if ( null != valueList && null != value )
				{
					int index = -1;
					string text = valueList.GetText( value, ref index );

					if ( index >= 0 )
						value = text;
				}

				worksheetRow.Cells[ indent + i ].Value = value;
			}
		}

		void IUltraGridExporter.EndExport( bool cancelled )
		{
			this.lastHeaderBand = null;
			this.lastHeaderColumns = null;
		}

		#endregion // IUltraGridExporter

		#region Helpers

		/// <summary>
		/// The band's visible columns in their display order.
		/// </summary>
		private static List<UltraGridColumn> GetExportedColumns( UltraGridBand band )
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>();

			foreach ( ColumnHeader header in band.OrderedColumnHeaders )
			{
				UltraGridColumn column = header.Column;

				if ( null != column && !column.HiddenResolved )
					columns.Add( column );
			}

			return columns;
		}

		/// <summary>
		/// The value a worksheet cell takes for a grid cell value: DBNull becomes an empty cell.
		/// </summary>
		private static object ToWorksheetValue( object value )
		{
			if ( value is DBNull )
				return null;

			return value;
		}

		#endregion // Helpers
	}
}
