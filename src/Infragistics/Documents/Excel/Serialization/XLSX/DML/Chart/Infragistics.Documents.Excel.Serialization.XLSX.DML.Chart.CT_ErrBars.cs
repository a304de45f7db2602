/*
 * Collects the children of an error-bars element as properties: direction, bar type, value type,
 * end-cap flag, plus and minus data sources, a numeric value, shape properties and extensions. A
 * reader passes each parsed child to SetProperty with an ElementPropertyIds key, and the value is
 * stored on the matching property. The class does no parsing or writing itself.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart {
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal class CT_ErrBars : ISupportSetProperty {
        public CT_ErrBars() {
        }

        public CT_ErrDir ErrDir { get; set; }

        public CT_ErrBarType ErrBarType { get; set; }

        public CT_ErrValType ErrValType { get; set; }

        public CT_Boolean NoEndCap { get; set; }

        public CT_NumDataSource Plus { get; set; }

        public CT_NumDataSource Minus { get; set; }

        public CT_Double Val { get; set; }

        public CT_ShapeProperties_DML SpPr { get; set; }

        public System.Collections.Generic.List<CT_Extension> ExtLst { get; set; }

        /// <summary>
        /// Each case uses an 'as' cast, so a value of the wrong type stores null and clears that
        /// property instead of throwing. Ids not listed are ignored, and a repeated id replaces the
        /// earlier value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value) {
            switch (propId) {
                case ElementPropertyIds.ErrDir:
                    this.ErrDir = value as CT_ErrDir;
                    break;
                case ElementPropertyIds.ErrBarType:
                    this.ErrBarType = value as CT_ErrBarType;
                    break;
                case ElementPropertyIds.ErrValType:
                    this.ErrValType = value as CT_ErrValType;
                    break;
                case ElementPropertyIds.NoEndCap:
                    this.NoEndCap = value as CT_Boolean;
                    break;
                case ElementPropertyIds.Plus:
                    this.Plus = value as CT_NumDataSource;
                    break;
                case ElementPropertyIds.Minus:
                    this.Minus = value as CT_NumDataSource;
                    break;
                case ElementPropertyIds.Val:
                    this.Val = value as CT_Double;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                // The value is taken as a CT_ExtensionList and explicitly cast to the
                // List<CT_Extension> that the property holds. The whole list is replaced rather
                // than appended to.
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (System.Collections.Generic.List<CT_Extension>)(value as CT_ExtensionList);
                    break;
            }
        }
         
        /// <summary>
        /// Returns the runtime type name, because GetType on an instance is never null.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }		
    }
}
