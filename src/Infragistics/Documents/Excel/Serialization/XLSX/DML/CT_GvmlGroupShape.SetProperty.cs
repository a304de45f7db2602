using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_GvmlGroupShape
    {
        #region ISupportSetProperty

        /// <summary>
        /// The children of a group shape (CT_GvmlGroupShape): its non-visual and visual group
        /// properties, the shapes it holds (sp, grpSp, graphicFrame, cxnSp, pic, txSp - added to Items in the
        /// order read) and the extension list.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.NvGrpSpPr:
                    this.NvGrpSpPr = value as CT_GvmlGroupShapeNonVisual;
                    break;
                case ElementPropertyIds.GrpSpPr:
                    this.GrpSpPr = value as CT_GroupShapeProperties;
                    break;
                case ElementPropertyIds.Sp:
                case ElementPropertyIds.GrpSp:
                case ElementPropertyIds.GraphicFrame:
                case ElementPropertyIds.CxnSp:
                case ElementPropertyIds.Pic:
                case ElementPropertyIds.TxSp:
                    if (value == null)
                        break;
                    if (this.Items == null)
                        this.Items = new List<object>();
                    this.Items.Add(value);
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
