namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The common properties of an object ([MS-XLS] FtCmo): its type, its identifier, its flags.
	/// </summary>
	internal sealed class FtCmo
	{
		public ObjectType ot;
		public ushort id;
		public ushort optionFlags;		// fLocked, fDefaultSize, fPublished, fPrint, fDisabled, fUIObj, fRecalcObj, fRecalcObjAlways
		public uint unused1;
		public uint unused2;
		public uint unused3;

		public ObjectType Ot
		{
			get { return this.ot; }
		}

		public ushort Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
	}
}
