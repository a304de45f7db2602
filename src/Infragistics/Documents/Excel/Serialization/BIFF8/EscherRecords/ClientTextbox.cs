using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The client text box of a shape container ([MS-ODRAW] OfficeArtClientTextbox, no data in an .xls drawing): it
	/// stands alone in a drawing record, and the TXO record with the shape's text follows.
	/// </summary>
	internal class ClientTextbox : EscherRecordBase
	{
		public ClientTextbox()
			: base( 0, 0, 0 )
		{
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.ClientTextbox; }
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.SaveRecordInDrawing( new TXORecord() );
		}
	}
}
