using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_PresetTextShape
    {
        #region ISupportSetProperty

        /// <summary>
        /// The avLst child element, as the readers hand it in (a guide list, whose guides the warp keeps; the list is
        /// filled after it is handed in).
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            CT_GeomGuideList guideList = value as CT_GeomGuideList;
            if (propId == ElementPropertyIds.AvLst && guideList != null)
                this.AvLst = guideList.Gd;
        }

        #endregion // ISupportSetProperty
    }
}
