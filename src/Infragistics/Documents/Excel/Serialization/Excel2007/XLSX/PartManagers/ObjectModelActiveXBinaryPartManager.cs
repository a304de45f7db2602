using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization for the xl/activeX/activeX#.bin package parts for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelActiveXBinaryPartManager : Infragistics.Documents.OfficeOpenXml.Core.PartManagers.ActiveXBinaryPartManager
    {
        /// <summary>
        /// Singleton instance of the class.
        /// </summary>
        public static readonly ObjectModelActiveXBinaryPartManager Instance = new ObjectModelActiveXBinaryPartManager();



        /// <summary>
        /// Private so that only the shared Instance exists; per-document state comes from
        /// DocumentManager rather than from fields on this object.
        /// </summary>
        private ObjectModelActiveXBinaryPartManager()
        {
        }

        /// <summary>
        /// Asyncronously loads the part's data.
        /// Should not use .Result here as this is not guaranteed to run on background thread.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The whole part is read into memory synchronously and wrapped in an already-completed
            // work item, so callers never wait on a background result.
            return Infragistics.Documents.Core.WorkItem.FromResult((object)
                new Infragistics.Documents.Core.BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream)));
        }

        /// <summary>
        /// Asyncronously saves the specified data to the part's stream.
        /// </summary>
        /// <param name="context">This is the object containing the part data.</param>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem Save(Object context)
        {
            Infragistics.Documents.Core.BinaryData binData = context as Infragistics.Documents.Core.BinaryData;
            // Any context other than BinaryData writes nothing, leaving the part stream empty.
            if (binData == null)
                return null;

            // The buffer is written back byte for byte; nothing is re-encoded, so a loaded part is
            // saved unchanged.
            this.PartStream.Write(binData.Buffer, 0, binData.Buffer.Length);
            return null;
        }

        /// <summary>
        /// Got the manager for the Excel document.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelActiveXBinaryPartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
        {
            // The cast throws InvalidCastException if this part was attached to a different kind
            // of document manager.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
