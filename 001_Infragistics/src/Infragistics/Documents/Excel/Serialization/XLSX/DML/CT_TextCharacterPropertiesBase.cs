using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// The attributes and the latin, ea and cs fonts of the properties of a run of text (ECMA-376
    /// CT_TextCharacterProperties: rPr, defRPr, endParaRPr) that CT_TextCharacterProperties_DML reads, writes and
    /// sets; the line, fill, highlight, symbol font, hyperlinks and extension list are the derived class's.
    /// </summary>
    internal abstract class CT_TextCharacterPropertiesBase
    {
        public CT_TextFont Latin { get; set; }
        public CT_TextFont Ea { get; set; }
        public CT_TextFont Cs { get; set; }
        public bool? Kumimoji { get; set; }
        public string Lang { get; set; }
        public string AltLang { get; set; }

        /// <summary>
        /// The sz attribute: the font size in hundredths of a point.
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
