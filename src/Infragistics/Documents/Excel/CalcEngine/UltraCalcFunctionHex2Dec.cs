/*
 * Sets up the shared base-to-decimal reader for hexadecimal text of at most 10 characters. Values
 * above the positive hex limit wrap into the negative half.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionHex2Dec : UltraCalcFunctionXBase2Dec
	{
		#region Properties

		public override String Name { get { return "hex2dec"; } }

		protected internal override long MinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberHex; } }
		protected internal override long MaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberHex; } }
		protected internal override int NumberSystem { get { return 16; } }
		protected internal override long MaxLength { get { return 10; } }
		#endregion
	}
}
