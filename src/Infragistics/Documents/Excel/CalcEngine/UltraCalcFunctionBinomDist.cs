using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// BINOMDIST(number_s, trials, probability_s, cumulative): the binomial distribution or probability; successes outside 0 to trials, or a probability outside 0 to 1, give #NUM!.
	/// </summary>
	internal class UltraCalcFunctionBinomDist : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue cumulative = numberStack.Pop();
			ExcelCalcValue probabilityValue = numberStack.Pop();
			ExcelCalcValue trialsValue = numberStack.Pop();
			ExcelCalcValue successesValue = numberStack.Pop();
			if (successesValue.IsError)
				return new ExcelCalcValue(successesValue.ToErrorValue());
			if (trialsValue.IsError)
				return new ExcelCalcValue(trialsValue.ToErrorValue());
			if (probabilityValue.IsError)
				return new ExcelCalcValue(probabilityValue.ToErrorValue());
			if (cumulative.IsError)
				return new ExcelCalcValue(cumulative.ToErrorValue());

			double successes = Math.Truncate(successesValue.ToDouble());
			double trials = Math.Truncate(trialsValue.ToDouble());
			double probability = probabilityValue.ToDouble();
			if (successes < 0 || successes > trials || probability < 0 || probability > 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			if (cumulative.ToBoolean() == false)
				return new ExcelCalcValue(UltraCalcFunctionBinomDist.Probability(successes, trials, probability));

			double sum = 0;
			for (double k = 0; k <= successes; k++)
				sum += UltraCalcFunctionBinomDist.Probability(k, trials, probability);

			return new ExcelCalcValue(Math.Min(sum, 1d));
		}

		public override string Name => "binomdist";

		public override int MinArgs => 4;

		public override int MaxArgs => 4;

		// The probability of from r up to upperBound successes in n trials (BINOM.DIST.RANGE); a count or
		// probability out of range gives #NUM!.
		internal static ExcelCalcValue BinomDist(int n, double p, int r, int upperBound)
		{
			if (n < 0 || p < 0 || p > 1 || r < 0 || r > n || upperBound < r || upperBound > n)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			double sum = 0;
			for (int k = r; k <= upperBound; k++)
				sum += UltraCalcFunctionBinomDist.Probability(k, n, p);

			return new ExcelCalcValue(Math.Min(sum, 1d));
		}

		// The probability of k successes in n trials, C(n, k) p^k (1 - p)^(n - k), in logarithms so that
		// large numbers of trials do not overflow.
		internal static double Probability(double k, double n, double p)
		{
			if (p == 0)
				return k == 0 ? 1 : 0;
			if (p == 1)
				return k == n ? 1 : 0;

			double logCombinations = 0;
			for (double i = 1; i <= k; i++)
				logCombinations += Math.Log(n - k + i) - Math.Log(i);

			return Math.Exp(logCombinations + k * Math.Log(p) + (n - k) * Math.Log(1 - p));
		}
	}
}
