using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_AnimationElementChoice
    {
        #region ISupportSetProperty

        /// <summary>
        /// The choice of the element (CT_AnimationElementChoice): a diagram element (dgm) or a chart
        /// element (chart); the one read becomes the Item.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Dgm:
                    this.Item = value as CT_AnimationDgmElement;
                    break;
                case ElementPropertyIds.Chart:
                    this.Item = value as CT_AnimationChartElement;
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
