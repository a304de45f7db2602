/*
 * Defines a stateless <= comparison token with one shared instance for the value class and one for
 * the array class; the private constructor keeps these two the only instances.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The comparison operator <= (MS-XLS PtgLe).
	/// </summary>
	internal class LEOperator : BinaryOperatorToken
	{
		public static readonly LEOperator Instance = new LEOperator(TokenClass.Value);
		public static readonly LEOperator InstanceArrayClass = new LEOperator(TokenClass.Array);

		private LEOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			// Same precedence, 8, as the >=, > and < tokens.
			get { return 8; }
		}

		public override Token Token
		{
			get { return Token.LE; }
		}

		public override TokenClass TokenClass
		{
			// The empty setter ignores assignments, so changing the class through this property
			// cannot alter the shared instance.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "<=";
		}
	}
}
