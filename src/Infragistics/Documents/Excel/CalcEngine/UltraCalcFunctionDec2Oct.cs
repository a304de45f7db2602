/*
 * Sets up the shared decimal-to-base conversion for octal output. It accepts the signed range of
 * ten octal digits and writes negatives in two's complement.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionDec2Oct : UltraCalcFunctionDec2XBase
	{
		#region Properties

		public override String Name { get { return "dec2oct"; } }

		protected internal override long MinNumber { get { return MinNumberOct; } }
		protected internal override long MaxNumber { get { return MaxNumberOct; } }
		protected internal override int NumberSystem { get { return 8; } }
		#endregion
	}
}
