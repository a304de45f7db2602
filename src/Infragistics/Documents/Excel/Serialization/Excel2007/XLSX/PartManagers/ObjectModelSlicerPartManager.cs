/*
 * Carries a slicer part through load and save as an opaque byte array. The whole part stream is
 * read into a BinaryData on load, and the same buffer is written back on save.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	internal sealed class ObjectModelSlicerPartManager : SlicerPartManager {
		private ObjectModelSlicerPartManager() { }

		public static readonly ObjectModelSlicerPartManager Instance = new ObjectModelSlicerPartManager();

        public override WorkItem<object> Load() {
            return WorkItem.FromResult<object>( new BinaryData( Infragistics.Documents.Core.Utilities.StreamToArray( this.PartStream ) ) );
        }

        public override WorkItem Save(object context) {
            // Contexts that are not BinaryData, including null, produce no output for the part.
            BinaryData data = context as BinaryData;
            if (data == null) {
                return null;
            }

            // The entire buffer is written, so the saved part matches what was loaded.
            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        #region ExcelDocumentManager

        public ObjectModelExcelDocumentManager ExcelDocumentManager {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// Throws an invalid cast exception unless the document manager is the Excel object model
        /// one.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager) {
            return (ObjectModelExcelDocumentManager)(object)partManager.DocumentManager;
        }

        #endregion //ExcelDocumentManager
    }
}
