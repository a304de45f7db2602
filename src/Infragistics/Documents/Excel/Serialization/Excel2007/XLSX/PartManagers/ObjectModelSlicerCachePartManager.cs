/*
 * Keeps a slicer cache part as raw bytes. Loading copies the whole part stream into a BinaryData,
 * and saving writes that buffer back, so the part is carried through a round trip without being
 * parsed.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	internal sealed class ObjectModelSlicerCachePartManager : SlicerCachePartManager {
		private ObjectModelSlicerCachePartManager() { }

		public static readonly ObjectModelSlicerCachePartManager Instance = new ObjectModelSlicerCachePartManager();

        public override WorkItem<object> Load() {
            return WorkItem.FromResult<object>( new BinaryData( Infragistics.Documents.Core.Utilities.StreamToArray( this.PartStream ) ) );
        }

        public override WorkItem Save(object context) {
            // Any other context, including null, leaves the part stream unwritten.
            BinaryData data = context as BinaryData;
            if (data == null) {
                return null;
            }

            // Writes the full buffer from offset zero, reproducing the bytes captured at load.
            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        #region ExcelDocumentManager

        public ObjectModelExcelDocumentManager ExcelDocumentManager {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The cast throws if the document manager is not the Excel object model manager.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager) {
            return (ObjectModelExcelDocumentManager)(object)partManager.DocumentManager;
        }

        #endregion //ExcelDocumentManager
    }
}
