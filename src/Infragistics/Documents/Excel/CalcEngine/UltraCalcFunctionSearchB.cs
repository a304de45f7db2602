using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SEARCHB(find_text, within_text, [start_num]): SEARCH counting bytes; in a language without double-byte characters each character is one byte, as here.
	/// </summary>
	internal class UltraCalcFunctionSearchB : UltraCalcFunctionSearch
	{
		public override string Name => "searchb";
	}
}
