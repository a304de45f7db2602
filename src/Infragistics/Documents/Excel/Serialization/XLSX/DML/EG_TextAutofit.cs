/*
 * Holds the DrawingML text autofit choice as three independent nullable slots: no autofit, normal
 * autofit and shape autofit. SetProperty stores a value by id, and HasProperty confirms which ids
 * belong to this group. Save writes every set slot in a fixed order under its qualified element
 * name. Nothing clears the other slots when one is set, so the group can hold more than one at a
 * time.
 */
using System.Diagnostics.CodeAnalysis;

using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
using XmlReadManager = Infragistics.Documents.OfficeOpenXml.Core.XmlReadManager;
using XmlWriteManager = Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    class EG_TextAutofit
    {
        #region Properties
        public CT_TextNoAutofit NoAutofit
        {
            get;
            set;
        }

        public CT_TextNormalAutofit NormAutofit
        {
            get;
            set;
        }

        public CT_TextShapeAutofit SpAutoFit
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// The write order is no autofit, then normal, then shape autofit, whatever order the slots
        /// were set in. Null slots are skipped.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.NoAutofit != null)
            {
                this.NoAutofit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/noAutofit");
            }
            if (this.NormAutofit != null)
            {
                this.NormAutofit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/normAutofit");
            }
            if (this.SpAutoFit != null)
            {
                this.SpAutoFit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/spAutoFit");
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The as cast stores null when the value is not of the slot's type. For instance, a
            // CT_TextNoAutofit passed with the NormAutofit id clears NormAutofit. Unlisted ids
            // fall through untouched.
            switch (propId)
            {
                case ElementPropertyIds.NoAutofit:
                    this.NoAutofit = value as CT_TextNoAutofit;
                    break;
                case ElementPropertyIds.NormAutofit:
                    this.NormAutofit = value as CT_TextNormalAutofit;
                    break;
                case ElementPropertyIds.SpAutoFit:
                    this.SpAutoFit = value as CT_TextShapeAutofit;
                    break;
            }
        }

        public bool HasProperty(ElementPropertyIds propId)
        {
            // Uses case fall-through so the three accepted ids share one return. It stays in step
            // with the cases in SetProperty.
            switch (propId)
            {
                case ElementPropertyIds.NoAutofit:
                case ElementPropertyIds.NormAutofit:
                case ElementPropertyIds.SpAutoFit:
                    return true;
                default:
                    return false;
            }
        }
    }
}
