/*
 * Shared token for the <> comparison, with one value-class instance and one array-class instance;
 * its text is always <> and a request to change its class is dropped.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The comparison operator <> (MS-XLS PtgNe).
	/// </summary>
	internal class NEOperator : BinaryOperatorToken
	{
		public static readonly NEOperator Instance = new NEOperator(TokenClass.Value);
		public static readonly NEOperator InstanceArrayClass = new NEOperator(TokenClass.Array);

		private NEOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			// At 8 it binds after * (5), so 2*3<>6 is read as (2*3)<>6.
			get { return 8; }
		}

		public override Token Token
		{
			get { return Token.NE; }
		}

		public override TokenClass TokenClass
		{
			// Ignored, so the shared instances keep their class.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "<>";
		}
	}
}
