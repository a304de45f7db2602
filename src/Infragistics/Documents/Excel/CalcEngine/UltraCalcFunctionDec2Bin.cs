/*
 * Sets up the shared decimal-to-base conversion for binary output. It accepts −512 to 511 and
 * writes negatives as ten-digit two's-complement binary.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionDec2Bin : UltraCalcFunctionDec2XBase
	{
		#region Properties

		public override String Name { get { return "dec2bin"; } }

		protected internal override long MinNumber { get { return MinNumberBin; } }
		protected internal override long MaxNumber { get { return MaxNumberBin; } }
		protected internal override int NumberSystem { get { return 2; } }
		#endregion
	}
}
