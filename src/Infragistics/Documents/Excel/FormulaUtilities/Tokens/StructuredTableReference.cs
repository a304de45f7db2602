using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A structured reference to a table in a formula (ECMA-376 Part 1, 18.17.6.5; MS-XLS PtgList, the PtgExtend 0x18
	/// ptg): here the table as a whole name, which stands for its data rows.
	/// </summary>
	/// <remarks>
	/// The formula parser reads no structured references; the token visitors copy them and the engine takes the table
	/// a formula names from them.
	/// </remarks>
	internal class StructuredTableReference : ReferenceToken
	{
		#region Member Variables

		private readonly NamedReferenceBase tableReference;

		#endregion // Member Variables

		#region Constructor

		public StructuredTableReference( StructuredTableReference token )
			: base( token.TokenClass )
		{
			this.tableReference = token.tableReference;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitStructuredTableReference( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitStructuredTableReference( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitStructuredTableReference( this, argument );
		}

		/// <summary>
		/// Gets the calc reference of the table (its data rows).
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			return this.tableReference.CalcReference;
		}

		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			return this.tableReference == ( (StructuredTableReference)comparisonToken ).tableReference;
		}

		public override Token Token
		{
			get { return Token.Extend; }
		}

		/// <summary>
		/// The table's name.
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return this.tableReference.Name;
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// Gets the table the reference names.
		/// </summary>
		public NamedReferenceBase TableReference
		{
			get { return this.tableReference; }
		}

		/// <summary>
		/// Gets the workbook of the table.
		/// </summary>
		public WorkbookReferenceBase WorkbookReference
		{
			get { return this.tableReference.WorkbookReference; }
		}

		#endregion // Properties
	}
}
