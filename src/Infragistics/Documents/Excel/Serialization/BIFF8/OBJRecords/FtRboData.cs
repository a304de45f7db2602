namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The next option button of a group ([MS-XLS] FtRboData): read as an object identifier, resolved to the
	/// shape once the sheet's shapes are loaded, written again from the shape.
	/// </summary>
	internal sealed class FtRboData
	{
		public ushort idRadNext;
		public bool fFirstBtn;
		public WorksheetShape idRadNextShape;

		public ushort IdRadNext
		{
			get { return this.idRadNext; }
		}

		public WorksheetShape IdRadNextShape
		{
			get { return this.idRadNextShape; }
			set { this.idRadNextShape = value; }
		}
	}
}
