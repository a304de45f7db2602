using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Sizing the column to its header's text and its cells' and summaries' texts.
	/// </summary>
	public partial class UltraGridColumn
	{
		#region IsStillValid

		/// <summary>
		/// Whether the column still belongs to a band of a layout and has not been disposed.
		/// </summary>
		internal bool IsStillValid
		{
			get
			{
				return !this.Disposed && null != this.band && null != this.band.Layout
					&& !this.band.Disposed && this.band.Columns.Contains( this );
			}
		}

		#endregion // IsStillValid

		#region PerformAutoResizeHelper

		/// <summary>
		/// Sizes the column to the rows (null for all the rows of the band) with the band's auto
		/// resize options; nRows as in <see cref="PerformAutoResizeHelper(RowsCollection, int, bool, AutoResizeColumnWidthOptions, int)"/>.
		/// </summary>
		internal int PerformAutoResizeHelper( RowsCollection rows, int nRows )
		{
			return this.PerformAutoResizeHelper( rows, nRows, 0 );
		}

		/// <summary>
		/// Sizes the column with the band's auto resize options, measuring at most the given number
		/// of rows collections (0 for all of them).
		/// </summary>
		internal int PerformAutoResizeHelper( RowsCollection rows, int nRows, int maxRowsCollections )
		{
			AutoResizeColumnWidthOptions options = null != this.band
				? this.band.AutoResizeColumnWidthOptionsResolved : AutoResizeColumnWidthOptions.All;

			return this.PerformAutoResizeHelper( rows, nRows, true, options, maxRowsCollections );
		}

		/// <summary>
		/// Measures the header's text, the cells' texts or both, and gives the column the width when
		/// applyWidth is set; returns the width.
		/// </summary>
		internal int PerformAutoResizeHelper( RowsCollection rows, int nRows, bool applyWidth, bool includeHeader, bool includeCells )
		{
			AutoResizeColumnWidthOptions options = 0;

			if ( includeHeader )
				options |= AutoResizeColumnWidthOptions.IncludeHeader;

			if ( includeCells )
			{
				options |= AutoResizeColumnWidthOptions.IncludeCells;

				// The summaries are measured with the cells when the band's options ask for them.
				if ( null != this.band )
					options |= this.band.AutoResizeColumnWidthOptionsResolved & AutoResizeColumnWidthOptions.IncludeSummaryRows;
			}

			return this.PerformAutoResizeHelper( rows, nRows, applyWidth, options, 0 );
		}

		/// <summary>
		/// Measures the column's header text and the texts of its cells and summaries that the options
		/// include, adds the cell spacing, the borders and the edit button, and gives the column the
		/// widest of them when applyWidth is set; returns that width (0 for a column no longer in a
		/// band). nRows below 0 measures the rows shown in the row scroll regions, 0 every row of the
		/// rows collection (of the whole band when null), and above 0 that many rows of it;
		/// maxRowsCollections limits the rows collections measured (0 for all).
		/// </summary>
		internal int PerformAutoResizeHelper( RowsCollection rows, int nRows, bool applyWidth,
			AutoResizeColumnWidthOptions options, int maxRowsCollections )
		{
			if ( !this.IsStillValid )
				return 0;

			UltraGridLayout layout = this.Layout;
			UltraGridBand band = this.band;

			bool includeHeader = 0 != ( options & AutoResizeColumnWidthOptions.IncludeHeader );
			bool includeCells = 0 != ( options & AutoResizeColumnWidthOptions.IncludeCells );
			bool includeSummary = 0 != ( options & AutoResizeColumnWidthOptions.IncludeSummaryRows );

			// No column grows wider than 10000 pixels or the visible extent of the active column
			// scroll region, whichever is wider.
			int maxColWidth = Math.Max( 10000, layout.ActiveColScrollRegion.ClippedExtent );

			int headerWidth = 0;
			if ( includeHeader && !this.Header.HiddenResolved )
				headerWidth = this.CalculateHeaderTextWidth( maxColWidth );

			int cellsWidth = 0;
			if ( includeCells || includeSummary )
				cellsWidth = this.CalculateCellsAutoResizeWidth( rows, nRows, options, maxRowsCollections, maxColWidth );

			if ( ColumnStyle.EditButton == this.Style )
				cellsWidth += layout.EditButtonWidth;

			int width = Math.Max( headerWidth, cellsWidth );

			// Outside a row layout the row's borders are added on the sides where the column is
			// first or last; in card view every column has both.
			if ( !band.UseRowLayoutResolved )
			{
				int borderThickness = layout.GetBorderThickness( band.BorderStyleRowResolved );

				if ( this.FirstItem || band.CardView )
					width += borderThickness;

				if ( this.LastItem || band.CardView )
					width += borderThickness;
			}

			if ( applyWidth )
			{
				this.Width = width;

				// In a row layout the preferred sizes of the cell and the label follow the new width.
				if ( band.UseRowLayoutResolved )
				{
					int newWidth = this.Width;
					RowLayoutColumnInfo rowLayoutInfo = this.RowLayoutColumnInfo;

					if ( includeCells )
						rowLayoutInfo.PreferredCellSize = new Size( newWidth, rowLayoutInfo.PreferredCellSize.Height );

					if ( includeHeader )
						rowLayoutInfo.PreferredLabelSize = new Size( newWidth, rowLayoutInfo.PreferredLabelSize.Height );
				}
			}

			return width;
		}

		/// <summary>
		/// The width of the widest cell text (and summary text, when the options include them) of the
		/// rows that nRows names, with the cell spacing and borders, never over maxColWidth.
		/// </summary>
		private int CalculateCellsAutoResizeWidth( RowsCollection rows, int nRows,
			AutoResizeColumnWidthOptions options, int maxRowsCollections, int maxColWidth )
		{
			UltraGridLayout layout = this.Layout;
			UltraGridBand band = this.band;

			int cellSpacing = 2 * band.CellSpacingResolved;
			int borderThickness = layout.GetBorderThickness( band.BorderStyleCellResolved );
			int maxTextWidth = maxColWidth - cellSpacing + 2 * borderThickness;
			int textWidth = 0;

			DrawUtility.BeginGraphicsCaching( );
			Graphics gr = layout.GetCachedGraphics( );
			StringFormat stringFormat = new StringFormat( this.IsCellMultiLine ? 0 : StringFormatFlags.NoWrap );
			EmbeddableEditorBase editor = this.Editor;

			editor.BeginGdiTextMeasurementCaching( );
			try
			{
				if ( nRows < 0 )
					textWidth = this.CalculateVisibleRowsTextWidth( gr, stringFormat, options, maxTextWidth );
				else
				{
					TraverseRowsCallback callback = new TraverseRowsCallback( this, gr, stringFormat, nRows, maxTextWidth, maxRowsCollections, options );

					RowsCollection startRows = null != rows ? rows : layout.Rows;
					if ( null != startRows )
						startRows.InternalTraverseRowsHelper( band, callback, callback, true, true );

					textWidth = callback.width;
				}
			}
			finally
			{
				editor.EndGdiTextMeasurementCaching( );
				stringFormat.Dispose( );
				layout.ReleaseCachedGraphics( gr );
				DrawUtility.EndGraphicsCaching( );
			}

			return Math.Min( maxColWidth, textWidth + cellSpacing + 2 * borderThickness );
		}

		/// <summary>
		/// The width of the widest text of the column among the rows of its band shown in the row
		/// scroll regions; a filter row adds its operator and clear buttons.
		/// </summary>
		private int CalculateVisibleRowsTextWidth( Graphics gr, StringFormat stringFormat,
			AutoResizeColumnWidthOptions options, int maxTextWidth )
		{
			UltraGridLayout layout = this.Layout;
			bool includeCells = 0 != ( options & AutoResizeColumnWidthOptions.IncludeCells );
			bool includeSummary = 0 != ( options & AutoResizeColumnWidthOptions.IncludeSummaryRows );
			int width = 0;

			foreach ( RowScrollRegion rowScrollRegion in layout.RowScrollRegions )
			{
				VisibleRowsCollection visibleRows = rowScrollRegion.VisibleRows;

				for ( int i = 0; i < visibleRows.Count; i++ )
				{
					UltraGridRow row = visibleRows[i].Row;

					if ( null == row || row.Band != this.band )
						continue;

					if ( row.IsSummaryRow )
					{
						if ( includeSummary )
							width = Math.Max( width, this.CalculateMaxSummaryTextWidth( maxTextWidth, row ) );
					}
					else if ( includeCells )
					{
						int cellWidth = this.CalculateCellTextWidth( row, gr, stringFormat, maxTextWidth );

						if ( row.IsFilterRow )
						{
							if ( FilterOperatorLocation.WithOperand == this.FilterOperatorLocationResolved )
								cellWidth += layout.GetIdealOperatorButtonSize( ).Width;

							if ( this.FilterClearButtonVisibleResolved )
								cellWidth += layout.GetIdealClearButtonSize( ).Width;
						}

						width = Math.Max( width, cellWidth );
					}

					// No further row can change a width that has reached the limit.
					if ( width >= maxTextWidth )
						return maxTextWidth;
				}
			}

			return width;
		}

		#endregion // PerformAutoResizeHelper
	}
}
