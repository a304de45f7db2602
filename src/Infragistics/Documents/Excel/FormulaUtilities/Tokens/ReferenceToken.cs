using System;

using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An operand token that refers to something in a workbook: a cell, an area, a defined name or a table. A 3D
	/// reference names the sheet (or sheets) it refers to through its <see cref="WorksheetReference"/>; the others
	/// refer to the sheet of the formula.
	/// </summary>
	internal abstract class ReferenceToken : OperandToken
	{
		protected ReferenceToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		#region Properties

		/// <summary>
		/// Gets whether the token names the sheet it refers to.
		/// </summary>
		public bool Is3DReference
		{
			get { return this.WorksheetReference != null; }
		}

		/// <summary>
		/// Gets whether the reference has a relative part, which moves with the cell that owns the formula.
		/// </summary>
		public virtual bool HasRelativeAddresses
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the sheet (or sheets) the token refers to; null for a token that refers to the sheet of
		/// its formula. Only the tokens that name a sheet can be given one.
		/// </summary>
		public virtual WorksheetReference WorksheetReference
		{
			get { return null; }
			set { throw new NotSupportedException(); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Points the sheet part of a 3D reference at the sheet of the same name in the given workbook (the
		/// sheets of an external workbook's defined names are read as sheets of that workbook).
		/// </summary>
		public void SetWorkbookReference( WorkbookReferenceBase workbookReference )
		{
			WorksheetReference worksheetReference = this.WorksheetReference;
			if ( worksheetReference == null || worksheetReference.WorkbookReference == workbookReference )
				return;

			string lastWorksheetName = worksheetReference.IsMultiSheet ? worksheetReference.LastWorksheetName : null;
			this.WorksheetReference = workbookReference.GetWorksheetReference( worksheetReference.Name, lastWorksheetName );
		}

		#endregion // Methods
	}
}
