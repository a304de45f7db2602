using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A defined name of this workbook used in a formula (MS-XLS PtgName, 0x23/0x43/0x63): a named reference,
	/// an add-in function's name or a table.
	/// </summary>
	internal class NameToken : ReferenceToken
	{
		#region Member Variables

		private NamedReferenceBase namedReference;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a token whose named reference the caller sets afterwards (a copy of another token, or a
		/// token whose name is resolved once the workbook's names are loaded).
		/// </summary>
		public NameToken( TokenClass tokenClass, bool namedReferenceSetByCaller )
			: base( tokenClass )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitNameToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitNameToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitNameToken( this, argument );
		}

		/// <summary>
		/// Gets the calc reference of the named reference.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			return this.namedReference.CalcReference;
		}

		/// <summary>
		/// Equivalent when both stand for the same named reference.
		/// </summary>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) == false )
				return false;

			return this.namedReference == ( (NameToken)comparisonToken ).namedReference;
		}

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference: return Token.NameR;
					case TokenClass.Array: return Token.NameA;
					default: return Token.NameV;
				}
			}
		}

		/// <summary>
		/// The name; a name of another worksheet than the formula's is preceded by its sheet.
		/// </summary>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			Worksheet scope = this.namedReference.Scope as Worksheet;
			if ( scope != null && scope != context.Worksheet )
				return Utilities.CreateReferenceString( null, scope.Name ) + this.namedReference.Name;

			return this.namedReference.Name;
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// Gets the name the token stands for; null until its named reference is set.
		/// </summary>
		public string Name
		{
			get { return this.namedReference == null ? null : this.namedReference.Name; }
		}

		public NamedReferenceBase NamedReference
		{
			get { return this.namedReference; }
			set { this.namedReference = value; }
		}

		#endregion // Properties
	}
}
