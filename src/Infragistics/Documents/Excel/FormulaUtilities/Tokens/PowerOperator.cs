using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// The exponent operator ^ (MS-XLS PtgPower); it binds after negation and percent, so -2^2 is 4 and 2^50% is 2^0.5.
	/// </summary>
	internal class PowerOperator : BinaryOperatorToken
	{
		public static readonly PowerOperator Instance = new PowerOperator(TokenClass.Value);
		public static readonly PowerOperator InstanceArrayClass = new PowerOperator(TokenClass.Array);

		private PowerOperator(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public override int Precedence
		{
			get { return 4; }
		}

		public override Token Token
		{
			get { return Token.Power; }
		}

		public override TokenClass TokenClass
		{
			// Ignored because the instances are shared; choose Instance or InstanceArrayClass instead.
			set { }
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return "^";
		}
	}
}
