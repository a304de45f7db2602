using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// The properties of a run of text (ECMA-376 CT_TextCharacterProperties: rPr, defRPr, endParaRPr) as the DrawingML
    /// text model has them (CT_TextCharacterProperties: the attributes and the latin, ea and cs fonts), under which
    /// CT_TextCharacterProperties_DML reads and writes its line, fill, highlight, symbol font, hyperlinks and
    /// extension list; the paragraph properties hold it as a CT_TextCharacterProperties.
    /// </summary>
    internal abstract class CT_TextCharacterPropertiesBase : CT_TextCharacterProperties
    {
    }
}
