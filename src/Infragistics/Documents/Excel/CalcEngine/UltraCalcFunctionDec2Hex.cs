/*
 * Sets up the shared decimal-to-base conversion for hexadecimal output. It accepts the signed
 * range of ten hex digits and writes negatives in two's complement.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionDec2Hex : UltraCalcFunctionDec2XBase
	{
		#region Properties

		public override String Name { get { return "dec2hex"; } }

		protected internal override long MinNumber { get { return MinNumberHex; } }
		protected internal override long MaxNumber { get { return MaxNumberHex; } }
		protected internal override int NumberSystem { get { return 16; } }
		#endregion
	}
}
