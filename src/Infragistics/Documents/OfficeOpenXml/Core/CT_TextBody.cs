using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The text of a shape (ECMA-376 CT_TextBody, the txBody element, 21.1.2.1.2): its body
	/// properties, list styles and paragraphs.
	/// </summary>
	internal class CT_TextBody
	{
		public CT_TextBodyProperties BodyProperties { get; set; }
		public CT_TextListStyle LstStyle { get; set; }
		private readonly List<CT_TextParagraph> _p = new List<CT_TextParagraph>();
		public List<CT_TextParagraph> P { get { return _p; } }
	}
}
