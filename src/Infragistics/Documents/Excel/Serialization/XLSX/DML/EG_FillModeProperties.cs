/*
 * Holds a DrawingML fill-mode choice, either a stretch description or a tile description, and
 * writes back whichever is set. SetProperty stores a child by id, and HasProperty reports the two
 * ids it accepts. Save emits the children stretch first, each under its namespace-qualified
 * element name.
 */
using System.Diagnostics.CodeAnalysis;

using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
using XmlReadManager = Infragistics.Documents.OfficeOpenXml.Core.XmlReadManager;
using XmlWriteManager = Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_FillModeProperties
    {
        #region Constructor
        public EG_FillModeProperties()
        {
            

        }
        #endregion Constructor

        #region Properties

        public CT_StretchInfoProperties Stretch
        {
            get;
            set;
        }

        public CT_TileInfoProperties Tile
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// A null slot is skipped, so an empty group writes nothing. If both slots are set, both
        /// are written, stretch before tile.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            if (this.Stretch != null)
            {
                this.Stretch.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/stretch");
            }
            if (this.Tile != null)
            {
                this.Tile.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tile");
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The as cast turns a value of the wrong type into null and clears that slot. Any
            // other id leaves both slots unchanged.
            switch (propId)
            {
                case ElementPropertyIds.Stretch:
                    this.Stretch = value as CT_StretchInfoProperties;
                    break;
                case ElementPropertyIds.Tile:
                    this.Tile = value as CT_TileInfoProperties;
                    break;
            }
        }

        /// <summary>
        /// Matches exactly the two ids that SetProperty stores, Stretch and Tile.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.Stretch
                || propId == ElementPropertyIds.Tile)
                return true;
            return false;
        }

    }

}
