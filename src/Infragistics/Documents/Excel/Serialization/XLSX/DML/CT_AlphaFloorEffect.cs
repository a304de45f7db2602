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
    [System.Xml.Serialization.XmlRootAttribute("alphaFloor", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_AlphaFloorEffect {
        
        /// <remarks/>
        public CT_AlphaFloorEffect() {
        }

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
