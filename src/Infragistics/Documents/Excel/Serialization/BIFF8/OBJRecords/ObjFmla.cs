namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// A formula of an object ([MS-XLS] ObjFmla), with the class of an embedded object when the formula is a
	/// PtgTbl.
	/// </summary>
	internal sealed class ObjFmla
	{
		public ObjectParsedFormula fmla;
		public PictFmlaEmbedInfo embedInfo;

		public Formula GetFormula()
		{
			if ( this.fmla == null || this.fmla.rgce == null )
				return null;

			return this.fmla.rgce.formula;
		}
	}
}
