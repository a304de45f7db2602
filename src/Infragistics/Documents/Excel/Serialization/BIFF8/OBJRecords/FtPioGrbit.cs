namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The flags of a picture object ([MS-XLS] FtPioGrbit): fAutoPict (0x0001), fDde, fPrintCalc, fIcon,
	/// fCtl (0x0010, an ActiveX control), fPrstm (0x0020, the control's data is in the controls stream), fCamera,
	/// fDefaultSize, fAutoLoad.
	/// </summary>
	internal sealed class FtPioGrbit
	{
		public ushort data;

		public FtPioGrbit( bool fAutoPict )
		{
			this.data = fAutoPict ? (ushort)0x0001 : (ushort)0;
		}

		public bool FCtl
		{
			get { return ( this.data & 0x0010 ) != 0; }
		}

		public bool FPrstm
		{
			get { return ( this.data & 0x0020 ) != 0; }
		}
	}
}
