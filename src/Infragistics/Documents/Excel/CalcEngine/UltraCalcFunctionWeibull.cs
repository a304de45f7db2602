/*
 * Computes the Weibull distribution from four arguments popped last first. Errors are checked in
 * argument order, so the first bad argument gives its error. Invalid ranges give #NUM!. The
 * cumulative flag chooses between the distribution and the density.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// WEIBULL(x, alpha, beta, cumulative): the Weibull distribution or density; a negative x, or alpha or beta not above 0, gives #NUM!.
	/// </summary>
	internal class UltraCalcFunctionWeibull : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue cumulative = numberStack.Pop();
			ExcelCalcValue betaValue = numberStack.Pop();
			ExcelCalcValue alphaValue = numberStack.Pop();
			ExcelCalcValue xValue = numberStack.Pop();
			if (xValue.IsError)
				return new ExcelCalcValue(xValue.ToErrorValue());
			if (alphaValue.IsError)
				return new ExcelCalcValue(alphaValue.ToErrorValue());
			if (betaValue.IsError)
				return new ExcelCalcValue(betaValue.ToErrorValue());
			if (cumulative.IsError)
				return new ExcelCalcValue(cumulative.ToErrorValue());

			// These conversions are not checked for success, unlike the TryParse-style calls
			// elsewhere.
			double x = xValue.ToDouble();
			double alpha = alphaValue.ToDouble();
			double beta = betaValue.ToDouble();
			if (x < 0 || alpha <= 0 || beta <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Shared by both results; x=2, alpha=1, beta=2 gives 1.
			double power = Math.Pow(x / beta, alpha);
			// The distribution is 1 - e^-power; for that example, 1 - e^-1, about 0.632.
			if (cumulative.ToBoolean())
				return new ExcelCalcValue(1 - Math.Exp(-power));

			// The density is alpha/beta^alpha * x^(alpha-1) * e^-power; for the example, 0.5 * 1 *
			// e^-1, about 0.184.
			return new ExcelCalcValue(alpha / Math.Pow(beta, alpha) * Math.Pow(x, alpha - 1) * Math.Exp(-power));
		}

		public override string Name => "weibull";

		public override int MinArgs => 4;

		public override int MaxArgs => 4;
	}
}
