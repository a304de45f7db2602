using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// An argument left out of a function call (MS-XLS PtgMissArg): it gives an empty value and
	/// has no text. There is one instance of the value class and one of the array class.
	/// </summary>
	internal class MissArgToken : OperandToken
	{
		public static readonly MissArgToken Instance = new MissArgToken( TokenClass.Value );
		public static readonly MissArgToken InstanceArrayClass = new MissArgToken( TokenClass.Array );

		private MissArgToken( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		public override Token Token
		{
			get { return Token.MissArg; }
		}

		// Ignored because the instances are shared; choose Instance or InstanceArrayClass instead.
		public override TokenClass TokenClass
		{
			set { }
		}

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitMissArgToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitMissArgToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitMissArgToken( this, argument );
		}

		public override object GetCalcValue( FormulaContext context )
		{
			return null;
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
