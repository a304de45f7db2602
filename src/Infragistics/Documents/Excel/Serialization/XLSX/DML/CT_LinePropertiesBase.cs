using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// The attributes and the line end and extension children of a line (ECMA-376 CT_LineProperties) that
    /// CT_LineProperties_DML reads, writes and sets; the fill, dash and join groups and the extension list are the derived class's.
    /// </summary>
    internal abstract class CT_LinePropertiesBase
    {
        /// <summary>
        /// The w attribute: the line width.
        /// </summary>
        public ST_LineWidth? W { get; set; }

        /// <summary>
        /// The cap attribute: the ending of the line.
        /// </summary>
        public ST_LineCap? Cap { get; set; }

        /// <summary>
        /// The cmpd attribute: the compound line type.
        /// </summary>
        public ST_CompoundLine? Cmpd { get; set; }

        /// <summary>
        /// The algn attribute: the pen alignment.
        /// </summary>
        public ST_PenAlignment? Algn { get; set; }

        /// <summary>
        /// The headEnd element.
        /// </summary>
        public CT_LineEndProperties HeadEnd { get; set; }

        /// <summary>
        /// The tailEnd element.
        /// </summary>
        public CT_LineEndProperties TailEnd { get; set; }
    }
}
