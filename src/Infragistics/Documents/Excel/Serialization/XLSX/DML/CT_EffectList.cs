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
    [System.Xml.Serialization.XmlRootAttribute("effectLst", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_EffectList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_BlurEffect blurField;
        
        private CT_FillOverlayEffect fillOverlayField;
        
        private CT_GlowEffect glowField;
        
        private CT_InnerShadowEffect innerShdwField;
        
        private CT_OuterShadowEffect outerShdwField;
        
        private CT_PresetShadowEffect prstShdwField;
        
        private CT_ReflectionEffect reflectionField;
        
        private CT_SoftEdgesEffect softEdgeField;
        
        /// <remarks/>
        public CT_EffectList() {
        }
        
        /// <remarks/>
        public CT_BlurEffect Blur
        {
            get { return this.blurField; }
            set { this.blurField = value; }
        }

        /// <remarks/>
        public CT_FillOverlayEffect FillOverlay
        {
            get { return this.fillOverlayField; }
            set { this.fillOverlayField = value; }
        }

        /// <remarks/>
        public CT_GlowEffect Glow
        {
            get { return this.glowField; }
            set { this.glowField = value; }
        }

        /// <remarks/>
        public CT_InnerShadowEffect InnerShdw
        {
            get { return this.innerShdwField; }
            set { this.innerShdwField = value; }
        }

        /// <remarks/>
        public CT_OuterShadowEffect OuterShdw
        {
            get { return this.outerShdwField; }
            set { this.outerShdwField = value; }
        }

        /// <remarks/>
        public CT_PresetShadowEffect PrstShdw
        {
            get { return this.prstShdwField; }
            set { this.prstShdwField = value; }
        }

        /// <remarks/>
        public CT_ReflectionEffect Reflection
        {
            get { return this.reflectionField; }
            set { this.reflectionField = value; }
        }

        /// <remarks/>
        public CT_SoftEdgesEffect SoftEdge
        {
            get { return this.softEdgeField; }
            set { this.softEdgeField = value; }
        }

        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {

            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blur:
                    this.Blur = value as CT_BlurEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillOverlay:
                    this.FillOverlay = value as CT_FillOverlayEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Glow:
                    this.Glow = value as CT_GlowEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InnerShdw:
                    this.InnerShdw = value as CT_InnerShadowEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OuterShdw:
                    this.OuterShdw = value as CT_OuterShadowEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstShdw:
                    this.PrstShdw = value as CT_PresetShadowEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Reflection:
                    this.Reflection = value as CT_ReflectionEffect;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SoftEdge:
                    this.SoftEdge = value as CT_SoftEdgesEffect;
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
    }
}
