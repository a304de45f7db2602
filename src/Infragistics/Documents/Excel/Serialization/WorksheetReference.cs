using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The worksheet, or span of worksheets, a 3D reference of a formula names (Sheet1!A1, Sheet1:Sheet3!A1,
	/// [1]Sheet1!A1): its workbook, its first and last worksheets, and the calc references to its cells.
	/// </summary>
	internal abstract class WorksheetReference
	{
		#region Member Variables

		private readonly WorkbookReferenceBase workbookReference;

		#endregion // Member Variables

		#region Constructor

		protected WorksheetReference( WorkbookReferenceBase workbookReference )
		{
			this.workbookReference = workbookReference;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the workbook of the worksheets.
		/// </summary>
		public WorkbookReferenceBase WorkbookReference
		{
			get { return this.workbookReference; }
		}

		/// <summary>
		/// Gets the scope of the names local to the worksheet of the reference (null when the reference is not to one
		/// worksheet of the current workbook).
		/// </summary>
		public virtual object NamedReferenceScope
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the position of the first worksheet in its workbook.
		/// </summary>
		public abstract int FirstWorksheetIndex { get; }

		/// <summary>
		/// Gets the position of the last worksheet in its workbook (the first, when it names one worksheet).
		/// </summary>
		public abstract int LastWorksheetIndex { get; }

		/// <summary>
		/// Gets the name of the first worksheet.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets the name of the last worksheet (the first, when it names one worksheet).
		/// </summary>
		public abstract string LastWorksheetName { get; }

		/// <summary>
		/// Gets whether the worksheets are of another workbook.
		/// </summary>
		public bool IsExternal
		{
			get { return ( this.workbookReference is CurrentWorkbookReference ) == false; }
		}

		/// <summary>
		/// Gets whether the reference is connected to the worksheets of a workbook (a worksheet known only by its name
		/// is not).
		/// </summary>
		public virtual bool IsConnected
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether it names a span of several worksheets.
		/// </summary>
		public bool IsMultiSheet
		{
			get { return this.FirstWorksheetIndex != this.LastWorksheetIndex; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the calc reference of the cell on the worksheets.
		/// </summary>
		public abstract IExcelCalcReference GetCalcReference( WorksheetCellAddress cellAddress );

		/// <summary>
		/// Gets the calc reference of the cells of the region on the worksheets.
		/// </summary>
		public abstract IExcelCalcReference GetCalcReference( WorksheetRegionAddress regionAddress );

		/// <summary>
		/// Gets the text that names the worksheets in front of a reference, with its exclamation mark
		/// (Sheet1!, 'My Sheet'!, Sheet1:Sheet3!); with includeWorkbookName an external workbook is named too.
		/// </summary>
		public abstract string GetReferenceName( GetFormulaStringInfo getFormulaStringInfo, bool includeWorkbookName );

		/// <summary>
		/// Gets the reference to the worksheets of the same names in the workbook; this reference when the workbook has
		/// no worksheet of the name.
		/// </summary>
		public WorksheetReference Connect( WorkbookReferenceBase workbookReference )
		{
			if ( workbookReference == null || workbookReference == this.workbookReference )
				return this;

			WorksheetReference connected = workbookReference.GetWorksheetReference( this.Name, this.IsMultiSheet ? this.LastWorksheetName : null );
			return connected ?? this;
		}

		#endregion // Methods
	}
}
