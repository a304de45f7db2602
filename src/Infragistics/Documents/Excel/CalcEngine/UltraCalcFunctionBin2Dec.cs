/*
 * Sets up the shared base-to-decimal reader for binary text. Digits are read in base 2 and at most
 * 10 characters are accepted. Results above 511 wrap into the negative range, down to −512.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionBin2Dec : UltraCalcFunctionXBase2Dec
	{
		#region Properties

		public override String Name { get { return "bin2dec"; } }

		protected internal override long MinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberBin; } }
		protected internal override long MaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberBin; } }
		protected internal override int NumberSystem { get { return 2; } }
		protected internal override long MaxLength { get { return 10; } }
		#endregion
	}
}
