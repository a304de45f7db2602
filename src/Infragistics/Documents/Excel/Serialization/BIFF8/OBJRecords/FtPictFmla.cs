namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The formula of a picture object ([MS-XLS] FtPictFmla): with an embedded control, its place in the
	/// controls stream and its key.
	/// </summary>
	internal sealed class FtPictFmla
	{
		public ObjFmla fmla;
		public uint lPosInCtlStm;
		public uint cbBufInCtlStm;
		public PictFmlaKey key;

		public ObjFmla Fmla
		{
			get { return this.fmla; }
		}

		public PictFmlaKey Key
		{
			get { return this.key; }
		}

		public Formula GetFormula()
		{
			return this.fmla == null ? null : this.fmla.GetFormula();
		}
	}
}
