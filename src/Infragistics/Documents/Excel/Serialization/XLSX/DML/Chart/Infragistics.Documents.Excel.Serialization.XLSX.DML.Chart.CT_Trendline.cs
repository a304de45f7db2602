/*
 * Collects the children of a trendline element as properties: a name, shape properties, the
 * trendline type, order and period, the Forward, Backward and Intercept doubles, two display
 * flags, a label and extensions. A reader passes each parsed child to SetProperty, keyed by
 * ElementPropertyIds. The class neither parses nor writes XML itself. The value holders it refers
 * to, such as CT_TrendlineType, CT_Order and CT_Period, have their own static Read and Write.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_Trendline : ISupportSetProperty {
        public CT_Trendline() {
        }

        /// <summary>
        /// A plain string, unlike the other members, which hold element objects.
        /// </summary>
        public System.String Name { get; set; }

        public CT_ShapeProperties_DML SpPr { get; set; }

        public CT_TrendlineType TrendlineType { get; set; }

        public CT_Order Order { get; set; }

        public CT_Period Period { get; set; }

        public CT_Double Forward { get; set; }

        public CT_Double Backward { get; set; }

        public CT_Double Intercept { get; set; }

        public CT_Boolean DispRSqr { get; set; }

        public CT_Boolean DispEq { get; set; }

        public CT_TrendlineLbl TrendlineLbl { get; set; }

        public System.Collections.Generic.List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Each id maps to exactly one property. A value of the wrong type becomes null through the
        /// 'as' cast, unknown ids are ignored, and a repeated id overwrites the previous value.
        /// Name is stored as given, with no trimming or checks.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.Name:
                    this.Name = value as System.String;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TrendlineType:
                    this.TrendlineType = value as CT_TrendlineType;
                    break;
                case ElementPropertyIds.Order:
                    this.Order = value as CT_Order;
                    break;
                case ElementPropertyIds.Period:
                    this.Period = value as CT_Period;
                    break;
                case ElementPropertyIds.Forward:
                    this.Forward = value as CT_Double;
                    break;
                case ElementPropertyIds.Backward:
                    this.Backward = value as CT_Double;
                    break;
                case ElementPropertyIds.Intercept:
                    this.Intercept = value as CT_Double;
                    break;
                case ElementPropertyIds.DispRSqr:
                    this.DispRSqr = value as CT_Boolean;
                    break;
                case ElementPropertyIds.DispEq:
                    this.DispEq = value as CT_Boolean;
                    break;
                case ElementPropertyIds.TrendlineLbl:
                    this.TrendlineLbl = value as CT_TrendlineLbl;
                    break;
                // ExtLst is replaced, not appended to, by casting the CT_ExtensionList value to
                // the list type.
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
