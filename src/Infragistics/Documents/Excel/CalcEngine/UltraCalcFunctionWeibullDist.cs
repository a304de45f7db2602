using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// WEIBULL.DIST(x, alpha, beta, cumulative): as WEIBULL.
	/// </summary>
	internal class UltraCalcFunctionWeibullDist : UltraCalcFunctionWeibull
	{
		public override string Name => "weibull.dist";
	}
}
