namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The sub-records of an OBJ record ([MS-XLS] Obj): the common properties, then those of the object's type, the
	/// macro, the formulas and the data of a control.
	/// </summary>
	internal sealed class Obj
	{
		public FtCmo cmo;
		public FtGmo gmo;
		public FtCf pictFormat;
		public FtPioGrbit pictFlags;
		public FtCbls cbls;
		public FtRbo rbo;
		public FtSbs sbs;
		public FtNts nts;
		public FtMacro macro;
		public FtPictFmla pictFmla;
		public ObjLinkFmla linkFmla;
		public FtCblsData checkBox;
		public FtRboData radioButton;
		public FtEdoData edit;
		public FtLbsData list;
		public FtGboData gbo;

		public FtCmo Cmo
		{
			get { return this.cmo; }
		}

		public FtPioGrbit PictFlags
		{
			get { return this.pictFlags; }
		}

		public FtMacro Macro
		{
			get { return this.macro; }
		}

		public FtRboData RadioButton
		{
			get { return this.radioButton; }
		}
	}
}
