namespace Infragistics.Documents.Excel
{
	// The format of an area of a table, a table column or a table style - a differential format (only the values it
	// sets apply to the area's cells), based on the cell style the area names.

	/// <summary>
	/// The format of an area of a table, table column or table style.
	/// </summary>
	internal sealed class WorksheetTableAreaFormatProxy<TArea> : WorksheetCellFormatProxy
	{
		#region Member Variables

		private readonly TArea area;
		private readonly WorksheetTableAreaFormatsCollection<TArea> owner;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTableAreaFormatProxy( WorksheetTableAreaFormatsCollection<TArea> owner, TArea area, WorksheetCellFormatData element, GenericCachedCollectionEx<WorksheetCellFormatData> collection )
			: base( element, collection, null )
		{
			this.owner = owner;
			this.area = area;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The area the format is of.
		/// </summary>
		internal TArea Area
		{
			get { return this.area; }
		}

		protected override ChangeInfo[] ChangeInfos
		{
			get { return null; }
		}

		protected internal override ExcelChangeAction ChangeType
		{
			get { return ExcelChangeAction.CellFormat; }
		}

		protected internal override Worksheet Worksheet
		{
			get { return this.owner.Worksheet; }
		}

		#endregion // Properties
	}
}
