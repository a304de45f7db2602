using System;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
    [System.Xml.Serialization.XmlRootAttribute("fillProperties", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_FillProperties : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private EG_FillProperties _group;
        
        /// <remarks/>
        public CT_FillProperties() {
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("noFill", typeof(Infragistics.Documents.OfficeOpenXml.Core.CT_NoFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("solidFill", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("gradFill", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("blipFill", typeof(Infragistics.Documents.OfficeOpenXml.Core.CT_BlipFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("pattFill", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PatternFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("grpFill", typeof(Infragistics.Documents.OfficeOpenXml.Core.CT_GroupFillProperties), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        public EG_FillProperties Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new EG_FillProperties();
                }
                return _group;
            }
        }

        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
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
    }
}
