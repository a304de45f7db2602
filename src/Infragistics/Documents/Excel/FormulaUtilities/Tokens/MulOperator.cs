/*
 * Shared token for the * operator in parsed formulas, with one value-class instance and one
 * array-class instance; its precedence and text are fixed, and a request to change its class is
 * dropped.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The multiplication operator * (MS-XLS PtgMul).
	/// </summary>
	internal class MulOperator : BinaryOperatorToken
	{
		public static readonly MulOperator Instance = new MulOperator(TokenClass.Value);
		public static readonly MulOperator InstanceArrayClass = new MulOperator(TokenClass.Array);

		private MulOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			// Lower numbers bind first: at 5, * binds after ^ (4) and before <> (8).
			get { return 5; }
		}

		public override Token Token
		{
			get { return Token.Mul; }
		}

		public override TokenClass TokenClass
		{
			// Setting is ignored, so neither shared instance can change its class.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "*";
		}
	}
}
