using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// CRITBINOM(trials, probability_s, alpha): the smallest number of successes whose cumulative binomial distribution is at least alpha; arguments out of range give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionCritBinom : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateThreeNumbers(numberStack, false, (double trials, double probability, double alpha) =>
			{
				trials = Math.Truncate(trials);
				if (trials < 0 || probability < 0 || probability > 1 || alpha < 0 || alpha > 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				double sum = 0;
				for (double k = 0; k <= trials; k++)
				{
					sum += UltraCalcFunctionBinomDist.Probability(k, trials, probability);
					if (sum >= alpha)
						return new ExcelCalcValue(k);
				}

				return new ExcelCalcValue(trials);
			});
		}

		public override string Name => "critbinom";

		public override int MinArgs => 3;

		public override int MaxArgs => 3;
	}
}
