/*
 * Shared token for the % operator that follows its operand, with one value-class instance and one
 * array-class instance; its text is fixed and a request to change its class is dropped.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The percent operator % after its operand (MS-XLS PtgPercent); it binds before ^.
	/// </summary>
	internal class PercentOperator : UnaryOperatorToken
	{
		public static readonly PercentOperator Instance = new PercentOperator(TokenClass.Value);
		public static readonly PercentOperator InstanceArrayClass = new PercentOperator(TokenClass.Array);

		private PercentOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			// 3 is below * at 5, so 2*50% is read as 2*(50%).
			get { return 3; }
		}

		public override Token Token
		{
			get { return Token.Percent; }
		}

		public override TokenClass TokenClass
		{
			// Ignored, so neither shared instance changes its class.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "%";
		}
	}
}
