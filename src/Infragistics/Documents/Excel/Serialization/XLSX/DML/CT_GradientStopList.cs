using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
    [System.Xml.Serialization.XmlRootAttribute("gsLst", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_GradientStopList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private List<CT_GradientStop> gsField;
        
        /// <remarks/>
        public CT_GradientStopList() {
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        public List<CT_GradientStop> Gs {
            get {
                return this.gsField;
            }
            set {
                this.gsField = value;
            }
        }

        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Gs:
                    this.Gs.Add(value as CT_GradientStop);
                    break;
            }
        }

        #endregion

        #region ToString
        /// <summary>
        /// Returns the string value of this instance.
        /// </summary>
        /// <returns>The string value of this instance.</returns>
        /// <remarks>The returned value of this method has no special meaning and should not be relied upon as having a specific format across different versions.</remarks>
        public override string ToString()
        {
            Type type = this.GetType();

            return (type == null ? base.ToString() : type.Name);
        } 
        #endregion ToString


        #region Conversion Operators

        public static implicit operator List<CT_GradientStop>(CT_GradientStopList instance)
        {
            if (instance == null)
                return null;
            return instance.Gs;
        }

        public static implicit operator CT_GradientStopList(List<CT_GradientStop> value)
        {
            CT_GradientStopList instance = new CT_GradientStopList();
            instance.gsField = value;
            return instance;
        }

        #endregion // Conversion Operators
    }
}
