/*
 * Models the paragraph properties of a DrawingML text element and builds an instance from the
 * element the part manager is currently on. Reading is delegated to DrawingMLMain.ReadPPrElement,
 * which fills eleven out values that are then copied one-to-one into a new object.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The properties of a paragraph of text (ECMA-376 CT_TextParagraphProperties).
	/// </summary>
	internal class CT_TextParagraphProperties
	{
		/// <summary>
		/// Character defaults for the paragraph; the reader below does not assign it, so it stays
		/// null after reading.
		/// </summary>
		public CT_TextCharacterProperties DefRPr { get; set; }
		/// <summary>
		/// Each property from here on is nullable, so a value can be left unset rather than forced
		/// to a default.
		/// </summary>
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

		/// <summary>
		/// The paragraph properties of the current element (pPr or a list style level such as
		/// lvl1pPr, all of type CT_TextParagraphProperties).
		/// </summary>
		public static CT_TextParagraphProperties Read_CT_TextParagraphProperties(XmlPartManagerBase partManager)
		{
			ST_TextMargin? marL;
			ST_TextMargin? marR;
			ST_TextIndentLevelType? lvl;
			ST_TextIndent? indent;
			ST_TextAlignType? algn;
			ST_Coordinate32? defTabSz;
			bool? rtl;
			bool? eaLnBrk;
			ST_TextFontAlignType? fontAlgn;
			bool? latinLnBrk;
			bool? hangingPunct;
			// Arguments are positional, so their order must match ReadPPrElement's parameter list
			// or values land in the wrong property.
			NamespaceDefinitions.DrawingMLMain.ReadPPrElement(partManager, out marL, out marR, out lvl, out indent, out algn, out defTabSz, out rtl, out eaLnBrk, out fontAlgn, out latinLnBrk, out hangingPunct);

			// Each local maps to the property of the same name.
			return new CT_TextParagraphProperties()
			{
				MarL = marL,
				MarR = marR,
				Lvl = lvl,
				Indent = indent,
				Algn = algn,
				DefTabSz = defTabSz,
				Rtl = rtl,
				EaLnBrk = eaLnBrk,
				FontAlgn = fontAlgn,
				LatinLnBrk = latinLnBrk,
				HangingPunct = hangingPunct,
			};
		}
	}
}
