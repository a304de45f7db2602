/*
 * Sets up the shared base-to-base conversion to read up to 10 binary characters as a value from
 * −512 to 511, where values above 511 wrap negative. The value is then written in octal, with
 * negatives becoming ten-digit two's-complement text such as 7777777777 for −1.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionBin2Oct : UltraCalcFunctionXBase2XBase
	{
		#region Properties

		public override String Name { get { return "bin2oct"; } }

		protected internal override long OriginalMinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberBin; } }
		protected internal override long OriginalMaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberBin; } }

		protected internal override long NewMinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberOct; } }
		protected internal override long NewMaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberOct; } }

		protected internal override int OriginalNumberSystem { get { return 2; } }
		protected internal override int NewNumberSystem { get { return 8; } }

		protected internal override long MaxLength { get { return 10; } }
		#endregion
	}
}
