using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of Excel specific controls for the controls' xl/activeX/activeX[].xml parts.
    /// </summary>
    internal sealed class ObjectModelActiveXPartManager : Infragistics.Documents.OfficeOpenXml.Core.PartManagers.ActiveXPartManager
    {
        /// <summary>
        /// The singleton of the class.
        /// </summary>
        public static readonly ObjectModelActiveXPartManager Instance = new ObjectModelActiveXPartManager();



        private ObjectModelActiveXPartManager()
        {
        }

        /// <summary>
        /// Loads the custom control data.
        /// </summary>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            // The part is kept as round-trip data rather than parsed into an object model, so Save
            // can write it back.
            return Infragistics.Documents.Core.WorkItem.FromResult((object)
                Infragistics.Documents.OfficeOpenXml.Core.PartManagers.RoundTripDataPartManager.Load(this.ExcelDocumentManager, this.PartStream, this.ContentType));
        }

        /// <summary>
        /// Saves Excel specific controls to the controls' xl/activeX/activeX[].xml part.
        /// </summary>
        /// <param name="context"></param>
        public override Infragistics.Documents.Core.WorkItem Save(Object context)
        {
            Infragistics.Documents.OfficeOpenXml.Core.PartManagers.RoundTripControlData controlData = context as Infragistics.Documents.OfficeOpenXml.Core.PartManagers.RoundTripControlData;
            // Contexts that are not RoundTripControlData produce no output for this part.
            if (controlData == null)
                return null;

            // The false argument is passed through to the round-trip writer unchanged; its meaning
            // is set by RoundTripDataPartManager.
            return Infragistics.Documents.OfficeOpenXml.Core.PartManagers.RoundTripDataPartManager.Save(controlData,
                this.ExcelDocumentManager, this.PartStream, false);
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelActiveXPartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
        {
            // Throws if the owning document manager is not an ObjectModelExcelDocumentManager.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
