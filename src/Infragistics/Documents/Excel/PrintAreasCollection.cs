using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The print areas of a worksheet's print options: the regions of the worksheet that are printed (all of it when
	/// there is none).
	/// </summary>
	public class PrintAreasCollection : IEnumerable<WorksheetRegion>
	{
		private readonly PrintOptions printOptions;
		private readonly List<WorksheetRegion> areas = new List<WorksheetRegion>();

		internal PrintAreasCollection( PrintOptions printOptions )
		{
			this.printOptions = printOptions;
		}

		public int Count
		{
			get { return this.areas.Count; }
		}

		public WorksheetRegion this[ int index ]
		{
			get { return this.areas[ index ]; }
		}

		/// <summary>
		/// Adds a region of the print options' worksheet as a print area.
		/// </summary>
		public void Add( WorksheetRegion printArea )
		{
			Core.Utilities.VerifyNotNull( printArea, "printArea" );

			if ( this.areas.Contains( printArea ) == false )
				this.areas.Add( printArea );
		}

		public void Clear()
		{
			this.areas.Clear();
		}

		public bool Remove( WorksheetRegion printArea )
		{
			return this.areas.Remove( printArea );
		}

		public IEnumerator<WorksheetRegion> GetEnumerator()
		{
			return this.areas.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// The print area a loaded page break belongs to, or null: the area that runs across exactly the break's
		/// columns (rows of a break between columns, <paramref name="vertical"/>) and has the break's row (column)
		/// inside it, below (right of) its first one. A range end not given is the first or last of the worksheet.
		/// </summary>
		internal WorksheetRegion GetPrintArea( int id, int? min, int? max, bool vertical )
		{
			Workbook workbook = this.printOptions.AssociatedSheet == null ? null : this.printOptions.AssociatedSheet.Workbook;
			WorkbookFormat format = workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;
			int lastAcross = vertical ? Workbook.GetMaxRowCount( format ) - 1 : Workbook.GetMaxColumnCount( format ) - 1;

			int first = min ?? 0;
			int last = max ?? lastAcross;

			foreach ( WorksheetRegion area in this.areas )
			{
				int areaFirstAcross = vertical ? area.FirstRow : area.FirstColumn;
				int areaLastAcross = vertical ? area.LastRow : area.LastColumn;
				int areaFirstAlong = vertical ? area.FirstColumn : area.FirstRow;
				int areaLastAlong = vertical ? area.LastColumn : area.LastRow;

				if ( areaFirstAcross == first && areaLastAcross == Math.Min( last, lastAcross ) &&
					areaFirstAlong < id && id <= areaLastAlong )
				{
					return area;
				}
			}

			return null;
		}

		internal void InitializeFrom( PrintAreasCollection source )
		{
			this.areas.Clear();
			this.areas.AddRange( source.areas );
		}
	}
}
