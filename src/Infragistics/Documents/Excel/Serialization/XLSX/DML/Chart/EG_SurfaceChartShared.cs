/*
 * Holds the child elements shared by surface chart groups and writes them back out. SetProperty
 * receives parsed children keyed by ElementPropertyIds, appending series to Ser and replacing
 * Wireframe or BandFmts. HasProperty reports the same three ids as accepted, and Save writes
 * wireframe, each series, then bandFmts, skipping null children.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// This class belongs to a choice group.
    /// </summary>
    /// <remarks>
    /// This class is a member of the following choice group(s):
    ///     ChartTypes
    /// </remarks>
    internal class EG_SurfaceChartShared
    {
        #region Constructor

        /// <summary>
        /// Creates Ser up front; because its setter is private, the list is never replaced, only
        /// appended to by SetProperty.
        /// </summary>
        public EG_SurfaceChartShared()
        {
            this.Ser = new List<CT_SurfaceSer>();
        }
        #endregion // Constructor

        #region Member Variables

        CT_Boolean _wireframe;
        /// <summary>
        /// Series are kept in the order SetProperty received them, and Save writes them in that
        /// same order.
        /// </summary>
        List<CT_SurfaceSer> _ser;
        CT_BandFmts _bandFmts;

        #endregion // Member Variables

        #region Public Properties

        /// <summary>
        /// Gets or sets the Wireframe property.
        /// </summary>
        /// <value>The value assigned to the Wireframe property.</value>
        public CT_Boolean Wireframe
        {
            get
            {
                return this._wireframe;
            }
            set
            {
                this._wireframe = value;
            }
        }

        /// <summary>
        /// Gets or sets the Ser property.
        /// </summary>
        /// <value>The value assigned to the Ser property.</value>
        public List<CT_SurfaceSer> Ser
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
        /// Gets or sets the BandFmts property.
        /// </summary>
        /// <value>The value assigned to the BandFmts property.</value>
        public CT_BandFmts BandFmts
        {
            get
            {
                return this._bandFmts;
            }
            set
            {
                this._bandFmts = value;
            }
        }


        #endregion // Public Properties

        #region Methods

        #region Save

        /// <summary>
        /// The child order wireframe, ser, bandFmts follows the schema sequence for this group, so
        /// these blocks must keep that order. Only the children are written here, not an enclosing
        /// element.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Wireframe != null)
            {
                this.Wireframe.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/wireframe", "c");
            }

            // With the Count check, an empty list writes nothing, which is also what the loop
            // alone would do.
            if (this.Ser != null && this.Ser.Count > 0)
            {
                foreach (CT_SurfaceSer ser in this.Ser)
                {
                    ser.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
                }
            }

            if (this.BandFmts != null)
            {
                this.BandFmts.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/bandFmts");
            }
        }
        #endregion // Save

        #region SetProperty

        /// <summary>
        /// A value of the wrong type makes the as-cast yield null: Wireframe or BandFmts is then
        /// cleared and Save skips it, while a Ser call appends a null entry.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BandFmts:
                    this.BandFmts = value as CT_BandFmts;
                    break;
                case ElementPropertyIds.Ser:
                    this.Ser.Add(value as CT_SurfaceSer);
                    break;
                case ElementPropertyIds.Wireframe:
                    this.Wireframe = value as CT_Boolean;
                    break;
            }
        }
        #endregion // SetProperty

        #region HasProperty

        /// <summary>
        /// True only for BandFmts, Ser and Wireframe, the ids SetProperty acts on; any other id
        /// returns false.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            switch (propId)
            {
                case ElementPropertyIds.BandFmts:
                case ElementPropertyIds.Ser:
                case ElementPropertyIds.Wireframe:
                    return true;
            }
            return false;
        }
        #endregion // HasProperty
        #endregion // Methods
    }
}
