using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal partial class CT_TableProperties
    {
        #region ISupportSetProperty

        /// <summary>
        /// The children of the table properties (CT_TableProperties): a fill (Group1) and an effect
        /// (Group2), the choice of a table style (tableStyle) or a style id (tableStyleId, the text of the
        /// element) as the Item, and the extension list.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.TableStyle:
                    this.Item = value as CT_TableStyle;
                    break;
                case ElementPropertyIds.TableStyleId:
                    this.Item = value as string;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                default:
                    if (this.Group1.HasProperty(propId))
                        this.Group1.SetProperty(propId, value);
                    else if (this.Group2.HasProperty(propId))
                        this.Group2.SetProperty(propId, value);
                    break;
            }
        }

        #endregion // ISupportSetProperty
    }
}
