using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	class UltraCalcFunctionOct2Dec : UltraCalcFunctionXBase2Dec
	{
		#region Properties

		public override String Name { get { return "oct2dec"; } }

		protected internal override long MinNumber { get { return UltraCalcFunctionDec2XBase.MinNumberOct; } }
		protected internal override long MaxNumber { get { return UltraCalcFunctionDec2XBase.MaxNumberOct; } }
		protected internal override int NumberSystem { get { return 8; } }
		protected internal override long MaxLength { get { return 10; } }
		#endregion
	}
}
