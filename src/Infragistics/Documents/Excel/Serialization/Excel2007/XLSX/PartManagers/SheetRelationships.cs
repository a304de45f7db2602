/*
 * Holds the relationship ids that SheetElementsSaver reads when writing a sheet's drawing and
 * legacy drawing elements.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal class SheetRelationships
    {
        public string DrawingRelationshipId;
        public string LegacyDrawingRelationshipId;
        public string LegacyDrawingHFRelationshipId;
    }
}
