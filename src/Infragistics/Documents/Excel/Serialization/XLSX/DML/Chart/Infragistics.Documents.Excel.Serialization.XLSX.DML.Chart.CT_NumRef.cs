/*
 * Holds a numeric reference: the formula text F, a cached copy of its numbers in NumCache, and
 * extensions. Each is set by a reader through SetProperty.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_NumRef : ISupportSetProperty {
        public CT_NumRef() {
        }

        public System.String F { get; set; }

        public CT_NumData NumCache { get; set; }

        public System.Collections.Generic.List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Unknown ids are ignored, and a value of the wrong type stores null through the 'as'
        /// cast. F is kept as the raw string with no parsing, so the formula and NumCache are not
        /// checked against each other here.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.F:
                    this.F = value as System.String;
                    break;
                case ElementPropertyIds.NumCache:
                    this.NumCache = value as CT_NumData;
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
