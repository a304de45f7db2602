/*
 * Holds the child elements shared by line chart groups and writes them back out. Parsed children
 * arrive one at a time through SetProperty, keyed by ElementPropertyIds. Series are appended to
 * the Ser list, while each other child replaces the value held before. HasProperty tells a caller
 * which of those ids this group accepts, and Save writes the children that are present in a fixed
 * order, skipping any that are null.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// This class is a member of underlying schema
    /// </summary>
    internal class EG_LineChartShared
    {
        #region Constructor

        /// <summary>
        /// Ser starts as an empty list and its setter is private, so SetProperty can append series
        /// without first creating the list, and outside code cannot swap the list for another.
        /// </summary>
        public EG_LineChartShared()
        {
            this.Ser = new List<CT_LineSer>();
        }
        #endregion // Constructor

        #region Member Variables

        CT_Grouping _grouping;
        CT_Boolean _varyColors;
        /// <summary>
        /// Series are kept in the order SetProperty received them, and Save writes them in that
        /// same order.
        /// </summary>
        List<CT_LineSer> _ser;
        CT_DLbls _dLbls;
        CT_ChartLines _dropLines;

        #endregion // Member Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the Grouping property.
        /// </summary>
        /// <value>The value assigned to the Grouping property.</value>
        public CT_Grouping Grouping
        {
            get
            {
                return this._grouping;
            }
            set
            {
                this._grouping = value;
            }
        }

        /// <summary>
        /// Gets or sets the VaryColors property.
        /// </summary>
        /// <value>The value assigned to the VaryColors property.</value>
        public CT_Boolean VaryColors
        {
            get
            {
                return this._varyColors;
            }
            set
            {
                this._varyColors = value;
            }
        }

        /// <summary>
        /// Gets or sets the Ser property.
        /// </summary>
        /// <value>The value assigned to the Ser property.</value>
        public List<CT_LineSer> Ser
        {
            get
            {
                return this._ser;
            }
            private set
            {
                this._ser = value;
            }
        }

        /// <summary>
        /// Gets or sets the DLbls property.
        /// </summary>
        /// <value>The value assigned to the DLbls property.</value>
        public CT_DLbls DLbls
        {
            get
            {
                return this._dLbls;
            }
            set
            {
                this._dLbls = value;
            }
        }

        /// <summary>
        /// Gets or sets the DropLines property.
        /// </summary>
        /// <value>The value assigned to the DropLines property.</value>
        public CT_ChartLines DropLines
        {
            get
            {
                return this._dropLines;
            }
            set
            {
                this._dropLines = value;
            }
        }


        #endregion // Public Properties

        #region Methods

        #region Save

        /// <summary>
        /// Writes grouping, varyColors, each series, dLbls and dropLines in that order, which is
        /// the child sequence the chart schema defines for this group, so reordering these blocks
        /// would put the output out of sequence. Each element is named by its namespace URI
        /// followed by its local name. No enclosing element is written here, only the children.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Grouping != null)
            {
                this.Grouping.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/grouping");
            }

            if (this.VaryColors != null)
            {
                this.VaryColors.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", "c");
            }

            // An empty Ser list writes no ser elements; for example, two series received through
            // SetProperty produce two ser elements, in the order they were added.
            if (this.Ser != null)
            {
                foreach (CT_LineSer ser in this.Ser)
                {
                    ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
                }
            }

            if (this.DLbls != null)
            {
                this.DLbls.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
            }

            if (this.DropLines != null)
            {
                this.DropLines.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/dropLines");
            }
        }
        #endregion // Save

        #region SetProperty

        /// <summary>
        /// Each case uses an as-cast, so a value of the wrong type sets that property to null, and
        /// Save then skips it.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;
                case ElementPropertyIds.DropLines:
                    this.DropLines = value as CT_ChartLines;
                    break;
                case ElementPropertyIds.Grouping:
                    this.Grouping = value as CT_Grouping;
                    break;
                // Series accumulate rather than replace: each call appends one entry, and a value
                // that is not a CT_LineSer is appended as a null entry.
                case ElementPropertyIds.Ser:
                    this.Ser.Add(value as CT_LineSer);
                    break;
                case ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty

        /// <summary>
        /// Returns true for exactly the five ids SetProperty handles and false for every other id,
        /// which SetProperty would ignore.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.DLbls:
                case ElementPropertyIds.DropLines:
                case ElementPropertyIds.Grouping:
                case ElementPropertyIds.Ser:
                case ElementPropertyIds.VaryColors:
                    return true;
            }
            return false;
        }
        #endregion // HasProperty
        #endregion // Methods
    }
}
