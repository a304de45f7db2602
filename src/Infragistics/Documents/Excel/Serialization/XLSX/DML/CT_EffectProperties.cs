using System;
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
    [System.Xml.Serialization.XmlRootAttribute("effectProperties", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_EffectProperties : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private EG_EffectProperties _group;
        
        /// <remarks/>
        public CT_EffectProperties() {
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("effectLst", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("effectDag", typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer), Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        public EG_EffectProperties Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new EG_EffectProperties();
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
