/*
 * Defines a stateless < comparison token with one shared instance for the value class and one for
 * the array class; the private constructor keeps these two the only instances.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The comparison operator < (MS-XLS PtgLt).
	/// </summary>
	internal class LTOperator : BinaryOperatorToken
	{
		public static readonly LTOperator Instance = new LTOperator(TokenClass.Value);
		public static readonly LTOperator InstanceArrayClass = new LTOperator(TokenClass.Array);

		private LTOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			// Same precedence, 8, as the >=, > and <= tokens.
			get { return 8; }
		}

		public override Token Token
		{
			get { return Token.LT; }
		}

		public override TokenClass TokenClass
		{
			// The empty setter ignores assignments, so changing the class through this property
			// cannot alter the shared instance.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "<";
		}
	}
}
