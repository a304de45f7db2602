/*
 * Sets up the shared base-to-base conversion to read up to 10 hexadecimal characters as a signed
 * ten-digit value, with the upper half wrapping negative. The result must fit −512 to 511 or the
 * call gives Num, and it is written as binary with two's-complement negatives.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionHex2Bin : UltraCalcFunctionXBase2XBase
	{
		#region Properties

		public override String Name { get { return "hex2bin"; } }

		protected internal override long OriginalMinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberHex; } }
		protected internal override long OriginalMaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberHex; } }

		protected internal override long NewMinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberBin; } }
		protected internal override long NewMaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberBin; } }

		protected internal override int OriginalNumberSystem { get { return 16; } }
		protected internal override int NewNumberSystem { get { return 2; } }

		protected internal override long MaxLength { get { return 10; } }
		#endregion
	}
}
