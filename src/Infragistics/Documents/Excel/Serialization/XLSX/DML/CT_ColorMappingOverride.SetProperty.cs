using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_ColorMappingOverride
    {
        #region ISupportSetProperty

        /// <summary>
        /// The choice of the element (CT_ColorMappingOverride): the master's colour mapping
        /// (masterClrMapping, an empty element) or a mapping of its own (overrideClrMapping); the one read becomes
        /// the Item.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.MasterClrMapping:
                    this.Item = value as CT_EmptyElement;
                    break;
                case ElementPropertyIds.OverrideClrMapping:
                    this.Item = value as CT_ColorMapping;
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
