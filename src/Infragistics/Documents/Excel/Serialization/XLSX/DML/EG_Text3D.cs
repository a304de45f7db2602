/*
 * Holds the DrawingML 3-D text choice, either flat text or a 3-D shape, and writes back whichever
 * is set. Values arrive by id through SetProperty, and HasProperty names the two ids accepted.
 * Save writes flat text before the shape, each under its qualified element name.
 */
using System.Diagnostics.CodeAnalysis;

using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
using XmlReadManager = Infragistics.Documents.OfficeOpenXml.Core.XmlReadManager;
using XmlWriteManager = Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_Text3D
    {
        #region Properties
        public CT_FlatText FlatTx
        {
            get;
            set;
        }

        public CT_Shape3D Sp3d
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Each slot is written only when it is not null, so with neither set nothing is emitted.
        /// With both set, flat text comes first.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.FlatTx != null)
            {
                this.FlatTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/flatTx");
            }
            if (this.Sp3d != null)
            {
                this.Sp3d.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sp3d");
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A mistyped value becomes null through the as cast and clears the slot. Ids other
            // than FlatTx and Sp3d are ignored.
            switch (propId)
            {
                case ElementPropertyIds.FlatTx:
                    this.FlatTx = value as CT_FlatText;
                    break;
                case ElementPropertyIds.Sp3d:
                    this.Sp3d = value as CT_Shape3D;
                    break;
            }
        }

        /// <summary>
        /// True only for FlatTx and Sp3d, the same two ids that SetProperty assigns.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.FlatTx
                || propId == ElementPropertyIds.Sp3d)
                return true;
            return false;
        }
    }
}
