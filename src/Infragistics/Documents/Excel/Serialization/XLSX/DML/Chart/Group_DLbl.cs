/*
 * Holds the contents of a single chart data label: its own layout and text, plus the shared label
 * settings kept in an EG_DLblShared. SetProperty and HasProperty handle Layout and Tx here and
 * pass every other id to the shared group. Save writes layout, then tx, then the shared group's
 * elements.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class Group_DLbl
    {
        #region Constructor
        public Group_DLbl() {}
        #endregion

        #region Properties
        public CT_Layout Layout { get; set; }
        public CT_Tx Tx { get; set; }
        /// <summary>
        /// Created on first access by the Group getter. Because HasProperty, SetProperty's default
        /// case and Save all go through that getter, any of them creates it, and callers never see
        /// it as null.
        /// </summary>
        EG_DLblShared _group;
        public EG_DLblShared Group 
        {
            get
            {
                if (_group == null)
                    _group = new EG_DLblShared();

                return _group;
            }
        }
        #endregion

        #region Methods

        #region SetProperty
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;

                case Core.ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    break;

                default:
                    this.Group.SetProperty(propId, value);
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty
        public bool HasProperty(Core.ElementPropertyIds propId)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.Layout:
                case Core.ElementPropertyIds.Tx:
                    return true;
            }

            return this.Group.HasProperty(propId);
        }
        #endregion // HasProperty

        #region Save
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName = null)
        {
            if (this.Layout != null)
                DMLChartExtensions.Save(this.Layout, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/layout");

            if (this.Tx != null)
                DMLChartExtensions.Save(this.Tx, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tx");

            // Always called, even if no label setting was set. An empty shared group writes
            // nothing, so in that case this adds no output.
            this.Group.Save(partManager, saveManager, writer, null);
        }
        #endregion

        #endregion
    }
}
