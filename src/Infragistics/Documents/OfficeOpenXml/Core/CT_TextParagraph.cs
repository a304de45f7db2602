using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A paragraph of text (ECMA-376 CT_TextParagraph, the p element) with its runs.
	/// </summary>
	internal class CT_TextParagraph
	{
		public CT_TextParagraphProperties PPr { get; set; }
		private readonly List<IEG_TextRun> _r = new List<IEG_TextRun>();
		public List<IEG_TextRun> R { get { return _r; } }
	}
}
