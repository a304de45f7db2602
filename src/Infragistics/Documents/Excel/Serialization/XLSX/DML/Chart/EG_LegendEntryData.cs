/*
 * Holds the text properties of a legend entry and writes them back as chart XML. SetProperty takes
 * only the TxPr id, HasProperty reports only that id, and Save writes the element when it is set.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class EG_LegendEntryData
    {
        #region Constructor
        public EG_LegendEntryData() { }
        #endregion

        #region Properties
        public CT_TextBody_DML TxPr { get; set; }
        #endregion

        #region Methods

        #region Save
        /// <summary>
        /// Writes nothing when TxPr is null, so an entry without text properties adds no output.
        /// </summary>
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName)
        {
            if (this.TxPr != null)
                this.TxPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/txPr");
        }
        #endregion // Save

        #region SetProperty
        /// <summary>
        /// Any other id is ignored. A value that is not a CT_TextBody_DML clears TxPr through the
        /// as cast.
        /// </summary>
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.TxPr:
                    return true; 
            }

            return false;
        }
        #endregion // HasProperty

        #endregion
    }
}
