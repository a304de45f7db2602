/*
 * Treats pivot cache records parts as opaque bytes. Load copies the whole part stream into a
 * BinaryData object, and Save writes that buffer back unchanged, so the records round-trip without
 * being parsed.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Core.Packaging;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using System;

    internal sealed class ObjectModelPivotCacheRecordsPartManager : PivotCacheRecordsPartManager {
        public static readonly ObjectModelPivotCacheRecordsPartManager Instance = new ObjectModelPivotCacheRecordsPartManager();

        private ObjectModelPivotCacheRecordsPartManager() {
        }

        #region Base Class Overrides
        #region Load
        public override WorkItem<object> Load() {
            return WorkItem.FromResult<object>(new BinaryData(Utilities.StreamToArray(this.PartStream)));
        }

        #endregion
        #region Save
        /// <summary>
        /// If the context is not BinaryData, nothing is written. Otherwise the whole buffer is
        /// written from offset 0 in a single call.
        /// </summary>
        public override WorkItem Save(object context) {
            BinaryData records = context as BinaryData;
            if (records == null) {
                return null; // we must not have any data to save
            }
            this.PartStream.Write(records.Buffer, 0, records.Buffer.Length);
            return null;
        }

        /// <summary>
        /// Throws, because Save writes the part directly and SaveCore is not meant to be called.
        /// </summary>
        protected override WorkItem SaveCore(object context) {
            throw new NotSupportedException();
        }
        #endregion

        #endregion

        #region Properties and helpers

        public ObjectModelExcelDocumentManager ExcelDocumentManager {
            get {
                return GetExcelDocumentManager(this);
            }
        }

        static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager) {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion
    }
}
