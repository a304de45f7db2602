/*
 * Keeps the properties part of a custom XML item as raw bytes. Load reads the whole part stream
 * into a BinaryData, hands it to the workbook through AddCustomXmlPropertiesPart and returns it.
 * Save writes back whatever BinaryData it gets as context, which
 * ObjectModelCustomXmlItemPartManager supplies from the second item of its pair when it creates
 * this part.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCustomXmlItemPropsPartManager : CustomXmlItemPropsPartManager
    {
        public static readonly ObjectModelCustomXmlItemPropsPartManager Instance = new ObjectModelCustomXmlItemPropsPartManager();

        private ObjectModelCustomXmlItemPropsPartManager()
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
            BinaryData xmlPropData = new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream));
            this.ExcelDocumentManager.Workbook.AddCustomXmlPropertiesPart(xmlPropData);

            return WorkItem.FromResult<object>(xmlPropData);
        }

        public override WorkItem Save(object context)
        {
            // A null context, or one that is not a BinaryData, writes nothing to the part stream.
            BinaryData xmlPropData = context as BinaryData;
            if (xmlPropData == null)
                return null;

            // Write out our custom data in memory copy 
            this.PartStream.Write(xmlPropData.Buffer, 0, xmlPropData.Buffer.Length);

            // The write above completes synchronously, so there is no pending work item to return.
            return null;
        }
    }
}
