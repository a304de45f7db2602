/*
 * Keeps pivot cache definition parts without parsing them into the object model. Load passes the
 * part stream and content type to RoundTripDataPartManager and returns its result as the loaded
 * data. Save writes a RoundTripControlData back through the same helper. Both methods are
 * overridden directly, so SaveCore is never used on this path.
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

    internal sealed class ObjectModelPivotCacheDefinitionPartManager : PivotCacheDefinitionPartManager {
        public static readonly ObjectModelPivotCacheDefinitionPartManager Instance = new ObjectModelPivotCacheDefinitionPartManager();

        private ObjectModelPivotCacheDefinitionPartManager() {
        }

        #region Base Class Overrides
        #region Load

        /// <summary>
        /// The round-trip helper result is wrapped in a finished work item, so loading completes at
        /// once.
        /// </summary>
        public override WorkItem<object> Load() {
            return WorkItem.FromResult<object>(RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        #endregion
        #region Save
        /// <summary>
        /// A null context, or a context of any other type, writes nothing and returns null.
        /// </summary>
        public override WorkItem Save(object context) {
            // Ensure a valid RoundTripControlData argument.
            RoundTripControlData roundTripControlData = context as RoundTripControlData;
            if (roundTripControlData == null) {
                return null;
            }

            return RoundTripDataPartManager.Save(roundTripControlData, this.ExcelDocumentManager, this.PartStream, false);
        }

        /// <summary>
        /// Throws, because Save does all the writing and SaveCore is not meant to be called on this
        /// part.
        /// </summary>
        protected override WorkItem SaveCore(object context) {
            throw new NotSupportedException();
        }

        #endregion

        #endregion

        #region PropertiesandHelpers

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
