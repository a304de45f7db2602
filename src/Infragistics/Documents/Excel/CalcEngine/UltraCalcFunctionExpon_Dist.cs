using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// EXPON.DIST(x, lambda, cumulative): as EXPONDIST.
	/// </summary>
	internal class UltraCalcFunctionExpon_Dist : UltraCalcFunctionExponDist
	{
		public override string Name => "expon.dist";
	}
}
