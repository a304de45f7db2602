using System.Collections;
using System.Collections.Generic;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	// The part of WorksheetRegion the calc engine uses: the region's calc reference (made once per region object) and
	// its text as the engine names it (absolute rows and columns).
	public partial class WorksheetRegion : IEnumerable<WorksheetCell>
	{
		private RegionCalcReference calcReference;

		internal RegionCalcReference CalcReference
		{
			get
			{
				if ( this.calcReference == null )
					this.calcReference = new RegionCalcReference( this );

				return this.calcReference;
			}
		}

		public string ToString( CellReferenceMode cellReferenceMode, bool includeWorksheetName )
		{
			return this.ToString( cellReferenceMode, includeWorksheetName, false, false );
		}

		internal bool Contains( WorksheetRow row, short columnIndex )
		{
			return row.Worksheet == this.Worksheet && this.Contains( row.Index, columnIndex );
		}

		/// <summary>
		/// Gets the cells of the region, row by row.
		/// </summary>
		public IEnumerator<WorksheetCell> GetEnumerator()
		{
			for ( int rowIndex = this.FirstRow; rowIndex <= this.LastRow; rowIndex++ )
			{
				WorksheetRow row = this.Worksheet.Rows[ rowIndex ];

				for ( int columnIndex = this.FirstColumn; columnIndex <= this.LastColumn; columnIndex++ )
					yield return row.Cells[ columnIndex ];
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
