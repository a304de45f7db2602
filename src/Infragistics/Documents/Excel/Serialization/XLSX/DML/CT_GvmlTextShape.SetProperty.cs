using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_GvmlTextShape
    {
        #region ISupportSetProperty

        /// <summary>
        /// The children of a text shape (CT_GvmlTextShape): the text body, the choice of the shape's
        /// own rectangle (useSpRect) or a transform (xfrm) as the Item, and the extension list.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.TxBody:
                    this.TxBody = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.UseSpRect:
                    this.Item = value as CT_GvmlUseShapeRectangle;
                    break;
                case ElementPropertyIds.Xfrm:
                    this.Item = value as CT_Transform2D;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
