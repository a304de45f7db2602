namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An operand that refers to cells: a cell or area reference (of this worksheet or, 3D, of others), a
	/// name, a table reference.
	/// </summary>
	internal abstract class ReferenceToken : OperandToken
	{
		protected ReferenceToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		/// <summary>
		/// Gets whether some part of the reference counts from the cell that owns the formula.
		/// </summary>
		public virtual bool HasRelativeAddresses
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether the reference names its worksheet (or workbook).
		/// </summary>
		public virtual bool Is3DReference
		{
			get { return this.WorksheetReference != null; }
		}

		/// <summary>
		/// Gets the worksheet (and workbook) the reference names; null when it refers to the formula's own worksheet.
		/// </summary>
		public virtual WorksheetReference WorksheetReference
		{
			get { return null; }
		}
	}
}
