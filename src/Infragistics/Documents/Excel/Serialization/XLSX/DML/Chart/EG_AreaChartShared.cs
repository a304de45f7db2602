/*
 * Holds the child elements shared by area chart definitions and writes them back as chart XML. A
 * reader fills it through SetProperty one element id at a time, and HasProperty reports which ids
 * it accepts. Save then writes each element that is set, in the sequence the chart schema defines
 * for this group: grouping, varyColors, every series, data labels, then drop lines. Properties
 * left null are not written, so an instance with nothing set produces no output.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class EG_AreaChartShared
    {
        #region Constructor
        /// <summary>
        /// The series list is created here and its setter is private, so Ser is never null and Save
        /// can loop over it without a check.
        /// </summary>
        public EG_AreaChartShared()
        {
            this.Ser = new List<CT_AreaSer>();
        }
        #endregion

        #region Properties
        public CT_Grouping Grouping { get; set; }
        public CT_Boolean VaryColors { get; set; }
        public List<CT_AreaSer> Ser { get; private set; }
        public CT_DLbls DLbls { get; set; }
        public CT_ChartLines DropLines { get; set; }
        #endregion

        #region Methods

        #region Save
        /// <summary>
        /// Writes only the child elements and no enclosing element of its own. The order of the
        /// calls below matches the element order the chart schema requires, so moving one of them
        /// changes the order in the output.
        /// </summary>
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName)
        {
            if (this.Grouping != null)
                DMLChartExtensions.Save(this.Grouping, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/grouping");

            if (this.VaryColors != null)
                this.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");

            // Series are written in the order SetProperty added them, so the input order of ser
            // elements is kept.
            foreach (CT_AreaSer part in this.Ser)
            {
                DMLChartExtensions.Save(part, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
            }

            if (this.DLbls != null)
                DMLChartExtensions.Save(this.DLbls, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");

            if (this.DropLines != null)
                DMLChartExtensions.Save(this.DropLines, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");
        }
        #endregion // Save

        #region SetProperty
        /// <summary>
        /// Each as cast turns a value of the wrong type into null, so such a call clears the
        /// property instead of throwing. Ids that are not listed are ignored.
        /// </summary>
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;

                case Core.ElementPropertyIds.DropLines:
                    this.DropLines = value as CT_ChartLines;
                    break;

                case Core.ElementPropertyIds.Grouping:
                    this.Grouping = value as CT_Grouping;
                    break;

                // Unlike the other cases, which replace a single value, each Ser call appends. A
                // chart with three series therefore takes three calls and ends with three list
                // entries.
                case Core.ElementPropertyIds.Ser:
                    this.Ser.Add(value as CT_AreaSer);
                    break;

                case Core.ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty
        /// <summary>
        /// Accepts the same five ids that SetProperty handles. When adding a property, update both
        /// switches together.
        /// </summary>
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.DLbls:
                case Core.ElementPropertyIds.DropLines:
                case Core.ElementPropertyIds.Grouping:
                case Core.ElementPropertyIds.Ser:
                case Core.ElementPropertyIds.VaryColors:
                    return true;
            }

            return false;
        }
        #endregion // HasProperty

        #endregion
    }
}
