using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A run of a paragraph (ECMA-376 EG_TextRun: r, br, fld).
	/// </summary>
	internal interface IEG_TextRun
	{
		TResult Accept<TArg, TResult>(IEG_TextRunVisitor<TArg, TResult> visitor, TArg argument);
	}
}
