/*
 * Holds a numeric data source given either as a reference (NumRef) or as literal data (NumLit). A
 * reader fills it through SetProperty.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_NumDataSource : ISupportSetProperty {
        public CT_NumDataSource() {
        }
        
        public object Item { get; set; }

        public CT_NumRef NumRef { get; set; }

        public CT_NumData NumLit { get; set; }

        /// <summary>
        /// Implemented explicitly, so this method is reachable only through an ISupportSetProperty
        /// reference. Setting one of NumRef or NumLit does not clear the other, and Item is never
        /// assigned here.
        /// </summary>
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.NumRef:
                    this.NumRef = value as CT_NumRef;
                    break;
                case ElementPropertyIds.NumLit:
                    this.NumLit = value as CT_NumData;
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
