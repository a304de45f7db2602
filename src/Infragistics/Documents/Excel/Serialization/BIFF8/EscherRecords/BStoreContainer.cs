using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The pictures of the drawing group ([MS-ODRAW] OfficeArtBStoreContainer): a picture entry for each (the instance
	/// is their number).
	/// </summary>
	internal class BStoreContainer : EscherContainerBase
	{
		public BStoreContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public BStoreContainer( List<WorkbookSerializationDataExcel2003.ImageHolder> images )
			: base( (ushort)images.Count )
		{
			foreach ( WorkbookSerializationDataExcel2003.ImageHolder image in images )
				this.Add( new BStoreEntry( image ) );
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.BStoreContainer; }
		}
	}
}
