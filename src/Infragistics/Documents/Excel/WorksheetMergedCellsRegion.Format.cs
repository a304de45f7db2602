using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The format part of a merged region: the format of the merged cell, made when first asked for. A value set on it
	// goes to the cells of the region - a border to the cells along its edge (the top border to the top row, ...), the
	// other values to every cell - so the cells show it and are saved with it.
	public partial class WorksheetMergedCellsRegion : IWorksheetCellFormatProxyOwner
	{
		private WorksheetMergedRegionOwnedCellFormatProxy cellFormat;

		/// <summary>
		/// The format of the merged cell.
		/// </summary>
		public IWorksheetCellFormat CellFormat
		{
			get { return this.CellFormatInternal; }
		}

		internal WorksheetMergedRegionOwnedCellFormatProxy CellFormatInternal
		{
			get
			{
				if ( this.cellFormat == null )
				{
					Workbook workbook = this.Worksheet == null ? null : this.Worksheet.Workbook;
					this.cellFormat = new WorksheetMergedRegionOwnedCellFormatProxy( workbook == null ? null : workbook.CellFormats, this );
				}

				return this.cellFormat;
			}
		}

		internal bool HasCellFormat
		{
			get { return this.cellFormat != null; }
		}

		/// <summary>
		/// The border value the region shows for a border value: the value of the cells along the edge of the region the
		/// border lies on when they all have the same one (with includeDefault, also when that is the default); no entry
		/// when they differ.
		/// </summary>
		internal Dictionary<CellFormatValue, object> GetMergedCellBorderValues( CellFormatValue borderProperty, bool includeDefault )
		{
			Dictionary<CellFormatValue, object> values = new Dictionary<CellFormatValue, object>();

			object commonValue = null;
			bool isFirst = true;
			foreach ( WorksheetCellFormatData format in this.GetEdgeCellFormats( borderProperty ) )
			{
				object value = format.GetValue( borderProperty );
				if ( isFirst )
				{
					commonValue = value;
					isFirst = false;
				}
				else if ( !object.Equals( commonValue, value ) )
				{
					return values;
				}
			}

			if ( isFirst == false && ( includeDefault || !WorksheetCellFormatData.IsValueDefault( borderProperty, commonValue ) ) )
				values.Add( borderProperty, commonValue );

			return values;
		}

		// The formats of the cells along the edge of the region the border value lies on (all cells for the others).
		private IEnumerable<WorksheetCellFormatData> GetEdgeCellFormats( CellFormatValue value )
		{
			foreach ( KeyValuePair<int, short> cell in this.GetEdgeCells( value ) )
				yield return this.Worksheet.GetCellFormatElementReadOnly( this.Worksheet.Rows[ cell.Key ], cell.Value );
		}

		private IEnumerable<KeyValuePair<int, short>> GetEdgeCells( CellFormatValue value )
		{
			int firstRow = this.FirstRow, lastRow = this.LastRow;
			short firstColumn = this.FirstColumnInternal, lastColumn = this.LastColumnInternal;

			switch ( value )
			{
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.TopBorderColorInfo:
					lastRow = firstRow;
					break;
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.BottomBorderColorInfo:
					firstRow = lastRow;
					break;
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.LeftBorderColorInfo:
					lastColumn = firstColumn;
					break;
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.RightBorderColorInfo:
					firstColumn = lastColumn;
					break;
			}

			for ( int row = firstRow; row <= lastRow; row++ )
			{
				for ( short column = firstColumn; column <= lastColumn; column++ )
					yield return new KeyValuePair<int, short>( row, column );
			}
		}

		#region IWorksheetCellFormatProxyOwner

		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution( WorksheetCellFormatProxy sender, CellFormatValue borderValue )
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged( WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options )
		{
			if ( this.Worksheet == null )
				return;

			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
			{
				if ( ( values & value ) == 0 )
					continue;

				object newValue = sender.GetValue( value );
				foreach ( KeyValuePair<int, short> cell in this.GetEdgeCells( value ) )
					this.Worksheet.Rows[ cell.Key ].GetCellFormatInternal( cell.Value ).SetValue( value, newValue );
			}
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging( WorksheetCellFormatProxy sender, CellFormatValue values )
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions( WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions )
		{
		}

		#endregion // IWorksheetCellFormatProxyOwner
	}
}
