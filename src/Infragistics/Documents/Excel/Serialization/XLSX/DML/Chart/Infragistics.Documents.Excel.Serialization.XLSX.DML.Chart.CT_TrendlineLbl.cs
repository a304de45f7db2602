/*
 * Holds the parts of a trendline label: layout, text, number format, shape properties, text
 * properties and extensions. A reader fills them one at a time through SetProperty, keyed by
 * ElementPropertyIds, and the class does no reading or writing of XML itself.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_TrendlineLbl : ISupportSetProperty {
        public CT_TrendlineLbl() {
        }

        public CT_Layout Layout { get; set; }

        public CT_Tx Tx { get; set; }

        public CT_NumFmt_Chart NumFmt { get; set; }

        public CT_ShapeProperties_DML SpPr { get; set; }

        public CT_TextBody_DML TxPr { get; set; }

        public System.Collections.Generic.List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Each id sets one member. SpPr and TxPr are distinct ids, so shape properties and text
        /// properties land in separate members. A value of the wrong type stores null, and unlisted
        /// ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;
                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    break;
                case ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumFmt_Chart;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (System.Collections.Generic.List<CT_Extension>)(value as CT_ExtensionList);
                    break;
            }
        }
         
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }
}
