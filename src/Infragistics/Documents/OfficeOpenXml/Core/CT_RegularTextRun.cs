using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A run of text (ECMA-376 CT_RegularTextRun, the r element).
	/// </summary>
	internal class CT_RegularTextRun : IEG_TextRun
	{
		TResult IEG_TextRun.Accept<TArg, TResult>(IEG_TextRunVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_RegularTextRun(this, argument);
		}

		public CT_TextCharacterProperties RPr { get; set; }
		public string T { get; set; }
	}
}
