using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A defined name of another workbook, or of the add-in functions, used in a formula (MS-XLS PtgNameX,
	/// 0x39/0x59/0x79): the worksheet reference tells the workbook (and sheet) the name belongs to.
	/// </summary>
	internal class NameXToken : NameToken
	{
		#region Member Variables

		private WorksheetReference worksheetReference;

		#endregion // Member Variables

		#region Constructor

		public NameXToken( TokenClass tokenClass, bool namedReferenceSetByCaller )
			: base( tokenClass, namedReferenceSetByCaller )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitNameXToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitNameXToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitNameXToken( this, argument );
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference: return Token.NameXR;
					case TokenClass.Array: return Token.NameXA;
					default: return Token.NameXV;
				}
			}
		}

		/// <summary>
		/// An add-in function's name stands alone; another workbook's name is preceded by its workbook (and
		/// sheet) reference.
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			if ( this.NamedReference.Type == NameType.AddInFunctionName )
				return this.NamedReference.Name;

			string worksheetReferenceString = this.worksheetReference.GetReferenceName( getFormulaStringInfo, false );
			if ( worksheetReferenceString == "#REF!" )
				return worksheetReferenceString;

			return worksheetReferenceString + this.NamedReference.Name;
		}

		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
			set { this.worksheetReference = value; }
		}

		#endregion // Base Class Overrides
	}
}
