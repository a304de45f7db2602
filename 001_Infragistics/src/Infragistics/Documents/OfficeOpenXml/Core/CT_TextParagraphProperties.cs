using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The properties of a paragraph of text (ECMA-376 CT_TextParagraphProperties).
	/// </summary>
	internal class CT_TextParagraphProperties
	{
		public CT_TextCharacterProperties DefRPr { get; set; }
		public ST_TextMargin? MarL { get; set; }
		public ST_TextMargin? MarR { get; set; }
		public ST_TextIndentLevelType? Lvl { get; set; }
		public ST_TextIndent? Indent { get; set; }
		public ST_TextAlignType? Algn { get; set; }
		public ST_Coordinate32? DefTabSz { get; set; }
		public bool? Rtl { get; set; }
		public bool? EaLnBrk { get; set; }
		public ST_TextFontAlignType? FontAlgn { get; set; }
		public bool? LatinLnBrk { get; set; }
		public bool? HangingPunct { get; set; }
	}
}
