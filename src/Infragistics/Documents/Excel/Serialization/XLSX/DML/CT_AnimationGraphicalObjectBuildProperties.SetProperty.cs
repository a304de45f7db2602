using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_AnimationGraphicalObjectBuildProperties
    {
        #region ISupportSetProperty

        /// <summary>
        /// The choice of the element (CT_AnimationGraphicalObjectBuildProperties): the build of a
        /// diagram (bldDgm) or of a chart (bldChart); the one read becomes the Item.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BldDgm:
                    this.Item = value as CT_AnimationDgmBuildProperties;
                    break;
                case ElementPropertyIds.BldChart:
                    this.Item = value as CT_AnimationChartBuildProperties;
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
