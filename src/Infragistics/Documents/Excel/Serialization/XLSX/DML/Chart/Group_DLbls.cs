/*
 * Holds the contents of a chart's data-label collection: the shared label settings in an
 * EG_DLblShared, plus whether and how leader lines are drawn. It writes all of these back as chart
 * XML. Leader-line ids are handled here, and all other ids go to the shared group.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Core = Infragistics.Documents.OfficeOpenXml.Core;

    internal class Group_DLbls
    {
        #region Constructor
        public Group_DLbls() {}
        #endregion

        #region Properties
        public CT_Boolean ShowLeaderLines { get; set; }
        public CT_ChartLines LeaderLines { get; set; }
        /// <summary>
        /// Created by the Group getter on first access, so Save, HasProperty and SetProperty's
        /// default case always find an instance.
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

        #region Save
        public void Save(Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Core.XmlWriteManager writer, String elementName = null)
        {
            // The shared settings come first and the leader-line elements after them. This is the
            // reverse of Group_DLbl, whose own elements come before the shared ones, and it
            // matches the schema order for the data-labels group.
            this.Group.Save(partManager, saveManager, writer, null);

            if (this.ShowLeaderLines != null)
                this.ShowLeaderLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/showLeaderLines", "c");

            if (this.LeaderLines != null)
                DMLChartExtensions.Save(this.LeaderLines, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/leaderLines");
        }
        #endregion //Save

        #region SetProperty
        public void SetProperty(Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Core.ElementPropertyIds.LeaderLines:
                    this.LeaderLines = value as CT_ChartLines;
                    break;

                case Core.ElementPropertyIds.ShowLeaderLines:
                    this.ShowLeaderLines = value as CT_Boolean;
                    break;

                // Any id that is not a leader-line id goes to the shared group. That group ignores
                // ids it does not know, so unknown ids have no effect.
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
                case Core.ElementPropertyIds.LeaderLines:
                case Core.ElementPropertyIds.ShowLeaderLines:
                    return true;
            }

            return this.Group.HasProperty(propId);
        }
        #endregion // HasProperty
    }
}
