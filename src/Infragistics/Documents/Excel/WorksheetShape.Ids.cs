using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	// The ids and round-trip data a shape carries.
	public abstract partial class WorksheetShape
	{
		private uint shapeId;
		private IEscherRecord calloutRule;
		private string slicerName2007;
		private CT_GraphicalObjectFrame slicer2007GraphicalObjectContent;

		/// <summary>
		/// The id of the shape in the drawing of its sheet (read from a file, given by the save manager).
		/// </summary>
		internal uint ShapeId
		{
			get { return this.shapeId; }
			set { this.shapeId = value; }
		}

		/// <summary>
		/// The callout rule of the drawing's solver that attaches to this shape (an .xls drawing record kept for the
		/// save), or null.
		/// </summary>
		internal IEscherRecord CalloutRule
		{
			get { return this.calloutRule; }
			set { this.calloutRule = value; }
		}

		/// <summary>
		/// The name of the slicer the shape stands for (a slicer read from an .xlsx drawing), or null.
		/// </summary>
		internal string SlicerName2007
		{
			get { return this.slicerName2007; }
			set { this.slicerName2007 = value; }
		}

		/// <summary>
		/// The drawing frame of the slicer as read, written back with the shape, or null.
		/// </summary>
		internal CT_GraphicalObjectFrame Slicer2007GraphicalObjectContent
		{
			get { return this.slicer2007GraphicalObjectContent; }
			set { this.slicer2007GraphicalObjectContent = value; }
		}

		/// <summary>
		/// Drops the slicer data of the shape (the pivot tables and slicers of its sheet are gone).
		/// </summary>
		internal void ClearPivotTableData()
		{
			this.slicerName2007 = null;
			this.slicer2007GraphicalObjectContent = null;
		}
	}
}
