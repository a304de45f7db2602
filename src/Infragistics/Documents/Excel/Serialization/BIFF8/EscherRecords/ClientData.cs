using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The client data of a shape container ([MS-ODRAW] OfficeArtClientData, no data in an .xls drawing): the drawing
	/// record ends after it and the OBJ record of the shape follows.
	/// </summary>
	internal class ClientData : EscherRecordBase
	{
		public ClientData()
			: base( 0, 0, 0 )
		{
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.ClientData; }
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.SaveRecordInDrawing( new OBJRecord() );
		}
	}
}
