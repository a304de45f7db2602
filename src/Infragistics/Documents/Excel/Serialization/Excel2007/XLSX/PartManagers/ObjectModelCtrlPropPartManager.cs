/*
 * Loads and saves a control-properties part as opaque round-trip data. Unlike the connections
 * part, nothing is cached on the workbook: Load only returns the parsed RoundTripControlData to
 * its caller. Save writes only what it receives as its context, so the round trip depends on the
 * caller passing a RoundTripControlData, such as the one Load produced.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCtrlPropPartManager : CtrlPropPartManager
    {
        public static readonly ObjectModelCtrlPropPartManager Instance = new ObjectModelCtrlPropPartManager();

        private ObjectModelCtrlPropPartManager()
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
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        public override WorkItem<object> Load()
        {
            return WorkItem.FromResult<object>(RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        public override WorkItem Save(object context)
        {
            // A context that is null or not a RoundTripControlData writes nothing and returns no
            // work item.
            RoundTripControlData ctrlProps = context as RoundTripControlData;
            if (ctrlProps == null)
                return null;

            return RoundTripDataPartManager.Save(ctrlProps, this.ExcelDocumentManager, this.PartStream, false);
        }
    }
}
