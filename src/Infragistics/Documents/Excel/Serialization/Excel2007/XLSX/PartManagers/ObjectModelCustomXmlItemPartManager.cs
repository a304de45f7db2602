/*
 * Keeps a custom XML item part as raw bytes so it can be written back. Load copies the whole part
 * stream into a BinaryData, registers it with the workbook through AddCustomXmlPart and returns
 * it. Save expects a pair holding the item bytes and its properties bytes. It first creates the
 * related properties part through ObjectModelCustomXmlItemPropsPartManager, passing the second
 * item as that part's context. It writes the first item into this part's stream only after that
 * work completes.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCustomXmlItemPartManager : CustomXmlItemPartManager
    {
        public static readonly ObjectModelCustomXmlItemPartManager Instance = new ObjectModelCustomXmlItemPartManager();

        private ObjectModelCustomXmlItemPartManager()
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
            BinaryData xmlPartData = new BinaryData(Infragistics.Documents.Core.Utilities.StreamToArray(this.PartStream));
            this.ExcelDocumentManager.Workbook.AddCustomXmlPart(xmlPartData);

            return WorkItem.FromResult<object>(xmlPartData);
        }

        public override WorkItem Save(object context)
        {
            // A null context, or one of any other type, yields no content and no work item.
            var pair = context as Tuple<BinaryData, BinaryData>;
            if (pair == null)
                return null;

            // Save the custom XML part properties first, then write the part itself.
            return DocumentManager.CreatePart(ObjectModelCustomXmlItemPropsPartManager.Instance, pair.Item2, null).Then(() =>
            {
                // Item1 holds this part's own bytes, while Item2 has already gone to the
                // properties part as its context; the whole buffer is written from offset 0
                // without being parsed.
                BinaryData xmlPartData = pair.Item1;

                // Write out our custom data in memory copy 
                this.PartStream.Write(xmlPartData.Buffer, 0, xmlPartData.Buffer.Length);
            });
        }
    }
}
