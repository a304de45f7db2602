/*
 * Holds the leading elements common to chart series and writes them back as chart XML. A reader
 * stores them by element id through SetProperty, HasProperty reports which ids belong here, and
 * Save writes the ones that are not null, in the schema's sequence for this group.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class EG_SerShared
    {
        #region Constructor
        public EG_SerShared() {}
        #endregion

        #region Properties
        /// <summary>
        /// Idx and Order are both unsigned ints. Idx identifies the series and Order gives its
        /// drawing position; each is written as its own element.
        /// </summary>
        public CT_UnsignedInt Idx { get; set; }
        public CT_UnsignedInt Order { get; set; }
        public CT_SerTx Tx { get; set; }
        public CT_ShapeProperties_DML SpPr { get; set; }
        #endregion

        #region Methods

        #region Save
        /// <summary>
        /// elementName defaults to null, so callers may omit it. The children are written in the
        /// fixed order idx, order, tx, spPr, and null ones are skipped.
        /// </summary>
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName = null)
        {
            if(this.Idx != null)
                this.Idx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/idx", "c");

            if (this.Order != null)
                this.Order.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/order", "c");

            if (this.Tx != null)
                DMLChartExtensions.Save(this.Tx, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            if (this.SpPr != null)
                DMLExtensions.Save(this.SpPr, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/spPr");
        } 
        #endregion // Save

        #region SetProperty
        /// <summary>
        /// Ids other than these four are ignored. A value of the wrong type is stored as null
        /// through the as cast.
        /// </summary>
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;

                case Core.ElementPropertyIds.Order:
                    this.Order = value as CT_UnsignedInt;
                    break;

                case Core.ElementPropertyIds.Tx:
                    this.Tx = value as CT_SerTx;
                    break;

                case Core.ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty
        /// <summary>
        /// Reports exactly the four ids that SetProperty stores; keep the two switches in step.
        /// </summary>
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.Idx:
                case Core.ElementPropertyIds.Order:
                case Core.ElementPropertyIds.Tx:
                case Core.ElementPropertyIds.SpPr:
                    return true;
            }

            return false;
        }
        #endregion // HasProperty

        #endregion
    }
}
