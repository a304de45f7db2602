using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
    [System.Xml.Serialization.XmlRootAttribute("effectContainer", Namespace="http://schemas.openxmlformats.org/drawingml/2006/main", IsNullable=false)]
    internal class CT_EffectContainer : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private List<object> itemsField;
        
        private System.Nullable<ST_EffectContainerType> typeField;
        
        private string nameField;
        
        private EG_Effect _group;

        internal const ST_EffectContainerType DefaultType = ST_EffectContainerType.sib;

        /// <remarks/>
        public CT_EffectContainer() {
        }
        
        /// <remarks/>
        public List<object> Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        /// <remarks/>
        public ST_EffectContainerType? Type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        /// <remarks/>
        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("effect", typeof(CT_EffectReference), Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://schemas.openxmlformats.org/drawingml/2006/main")]
        [global::System.Xml.Serialization.XmlElementAttribute("cont", typeof(CT_EffectContainer), Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://schemas.openxmlformats.org/drawingml/2006/main")]
        public EG_Effect Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new EG_Effect();
                }
                return _group;
            }
        }

        #region globalxmlconstruct methods
        internal static CT_EffectContainer Read(XmlPartManagerBase partManager)
        {
            ST_EffectContainerType? type=default(ST_EffectContainerType?);string name= null;
            Read(partManager, out type, out name);

            return new CT_EffectContainer
                       {

                           Name = name,
                                 Type = type,
                       };
        }


        internal static void Read(XmlPartManagerBase partManager, out ST_EffectContainerType? type, out string name)
        {
            type = null; name = null;
                foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue att in partManager.XmlReadManager.CurrentElementAttributes )
                    {
                        Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qName = att.AttributeName ;
                        string name2 = qName.GetStrictQualifiedName(partManager.DocumentManager);
                        switch (name2)
                        {
                        case "type":
                            type  = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EffectContainerType>(att.Value , ST_EffectContainerType.sib);
                        break;
                        case "name":
                            name  = att.Value;
                        break;
                        }
                    }
                }


        internal static void  Write(XmlPartManagerBase partManager, string elementName, string name = null, ST_EffectContainerType? type = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string value= null; string name2 = null;
                if (name != null )
                {
                 name2=  "name";
                 value = name;
                   partManager.XmlWriteManager.WriteAttribute(name2,value );
                   
                }
                                                                        
                if (type != null )
                {
                 name2=  "type";
                 value = XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value);
                   partManager.XmlWriteManager.WriteAttribute(name2,value );
                   
                }
                                                                        
        }
        #endregion
        
        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
            }
        }
        #endregion ISupportSetProperty Members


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
