namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The macro an object runs ([MS-XLS] FtMacro).
	/// </summary>
	internal sealed class FtMacro
	{
		public ObjFmla fmla;

		public ObjFmla Fmla
		{
			get { return this.fmla; }
		}

		public Formula GetFormula()
		{
			return this.fmla == null ? null : this.fmla.GetFormula();
		}
	}
}
