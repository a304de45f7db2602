namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The drawing record of a sheet's drawing ([MS-ODRAW] OfficeArtFDG): its drawing id (the instance), the number of
	/// its shapes and its last shape id.
	/// </summary>
	internal class Drawing : EscherRecordBase
	{
		private readonly int shapeCount;
		private readonly uint lastShapeId;

		public Drawing( ushort drawingId, int shapeCount, uint lastShapeId )
			: base( 0, drawingId, 8 )
		{
			this.shapeCount = shapeCount;
			this.lastShapeId = lastShapeId;
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.Drawing; }
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.CurrentRecordStream.Write( this.shapeCount );
			saveManager.CurrentRecordStream.Write( this.lastShapeId );
		}
	}
}
