/*
 * Holds the formatting of a run of text: its fill, outline, Latin, East Asian and complex-script
 * fonts, and the rPr attributes. Every member can be null, so an absent attribute stays distinct
 * from an explicit false or zero.
 */
using Infragistics.Documents.Excel;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The properties of a run of text (ECMA-376 CT_TextCharacterProperties: rPr, defRPr, endParaRPr).
	/// </summary>
	internal class CT_TextCharacterProperties
	{
		public IEG_FillProperties Fill { get; set; }
		public CT_LineProperties Ln { get; set; }
		/// <summary>
		/// Latin, Ea and Cs are separate fonts, and each is null when its element is absent.
		/// </summary>
		public CT_TextFont Latin { get; set; }
		public CT_TextFont Ea { get; set; }
		public CT_TextFont Cs { get; set; }
		public bool? Kumimoji { get; set; }
		public string Lang { get; set; }
		public string AltLang { get; set; }
		/// <summary>
		/// Sz is in hundredths of a point, so 1100 is 11 pt.
		/// </summary>
		public int? Sz { get; set; }
		public bool? B { get; set; }
		public bool? I { get; set; }
		public ST_TextUnderlineType? U { get; set; }
		public ST_TextStrikeType? Strike { get; set; }
		public int? Kern { get; set; }
		public ST_TextCapsType? Cap { get; set; }
		public ST_TextPoint? Spc { get; set; }
		public bool? NormalizeH { get; set; }
		public ST_Percentage? Baseline { get; set; }
		public bool? NoProof { get; set; }
		public bool? Dirty { get; set; }
		public bool? Err { get; set; }
		public bool? SmtClean { get; set; }
		public uint? SmtId { get; set; }
		public string Bmk { get; set; }
	}
}
