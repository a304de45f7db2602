/*
 * Describes the printer settings part and copies its bytes through unchanged. Load reads the whole
 * part stream into a BinaryData, and Save writes a BinaryData buffer back. A part name is defined
 * only for Excel, and the relationship type is chosen by conformance class. It derives from the
 * XML part manager base, but it overrides both Load and Save, and the XML-specific SaveCore
 * throws.
 */
using System;
using System.Web;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class PrinterSettingsPartManager : XmlPartManagerBase
    {
        protected PrinterSettingsPartManager()
        {
        }

        public const string ContentTypeValueInExcel = "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings";

        public const string ContentTypeValueInWord = "application/vnd.openxmlformats-officedocument.wordprocessingml.printerSettings";

        private const string BasePartName = "/printerSettings/printerSettings.bin";

        private const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/printerSettings";

        private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/printerSettings";

        /// <summary>
        /// Only Excel yields a path. Word and every other application get null, even though a Word
        /// content type constant exists.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
            switch (application)
            {
                case OfficeApplication.Excel:
                    return "/xl/printerSettings/printerSettings.bin";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Strict gets the purl.oclc.org URI, while transitional and any unknown value get the
        /// schemas.openxmlformats.org URI.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return PrinterSettingsPartManager.RelationshipTypeValueTransitional;

                case ST_ConformanceClass.strict:
                    return PrinterSettingsPartManager.RelationshipTypeValueStrict;

                default:
                    return PrinterSettingsPartManager.RelationshipTypeValueTransitional;
            }
        }

        public sealed override bool IsNumbered
        {
            get { return true; }
        }

        /// <summary>
        /// StreamToArray buffers the entire stream in memory, and the bytes are kept raw with no
        /// parsing.
        /// </summary>
        public override WorkItem<object> Load()
        {
            return WorkItem.FromResult<object>(new BinaryData(this.PartStream.StreamToArray()));
        }

        /// <summary>
        /// A null or non-BinaryData context writes nothing. Otherwise the whole buffer is written
        /// from offset 0. Null is returned either way.
        /// </summary>
        public override WorkItem Save(object context)
        {
            var data = context as BinaryData;
            if (data == null)
                return null;

            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        /// <summary>
        /// Load and Save here never reach this method, so a call throws InvalidOperationException.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            throw new System.InvalidOperationException();
        }
    }
}
