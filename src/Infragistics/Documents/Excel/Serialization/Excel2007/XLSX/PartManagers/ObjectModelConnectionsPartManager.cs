/*
 * Loads and saves the workbook's external connections part as opaque round-trip data. Load hands
 * the part stream to RoundTripDataPartManager, stores the result on the workbook's
 * ExternalConnectionsCache and returns it. Save reads that same cache back, so a workbook loaded
 * with a connections part writes that content out again. The shared singleton holds no state of
 * its own, because the document manager and part stream come from the base class for the part
 * being processed.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelConnectionsPartManager : ConnectionsPartManager
    {
        public static readonly ObjectModelConnectionsPartManager Instance = new ObjectModelConnectionsPartManager();

        private ObjectModelConnectionsPartManager()
        {
        }

        /// <summary>
        /// Gets the <see cref="ObjectModelExcelDocumentManager"/> in which the part is stored.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
        {
            // The cast assumes this part manager runs under an ObjectModelExcelDocumentManager;
            // under any other document manager it throws InvalidCastException.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        public override WorkItem<object> Load()
        {
            RoundTripControlData connections = RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType);

            this.ExcelDocumentManager.Workbook.ExternalConnectionsCache = connections;

            return WorkItem.FromResult<object>(connections);
        }

        public override WorkItem Save(object context)
        {
            RoundTripControlData connections = this.ExcelDocumentManager.Workbook.ExternalConnectionsCache;
            // A workbook with no cached connections, such as one whose connections were never
            // loaded, produces no part content; as the other managers here show, a null work item
            // means nothing asynchronous is left to run.
            if (connections == null)
                return null;

            return RoundTripDataPartManager.Save(connections, this.ExcelDocumentManager, this.PartStream, false);
        }
    }
}
