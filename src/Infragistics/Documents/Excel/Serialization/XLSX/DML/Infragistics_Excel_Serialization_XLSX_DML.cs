namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Diagnostics;

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TableBackgroundStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private EG_ThemeableFillStyle _group1;
        
        private EG_ThemeableEffectStyle _group2;
        
        public EG_ThemeableFillStyle Group1 {
            get {
                if ((this._group1 == null)) {
                    this._group1 = new EG_ThemeableFillStyle();
                }
                return this._group1;
            }
        }
        
        public EG_ThemeableEffectStyle Group2 {
            get {
                if ((this._group2 == null)) {
                    this._group2 = new EG_ThemeableEffectStyle();
                }
                return this._group2;
            }
        }
        
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (this.Group1.HasProperty(propId))
            {
                this.Group1.SetProperty(propId, value);
                return;
            }

            if (this.Group2.HasProperty(propId))
            {
                this.Group2.SetProperty(propId, value);
                return;
            }

        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TablePartStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_TableStyleTextStyle tcTxStyleField;

        private CT_TableStyleCellStyle tcStyleField;

        public CT_TableStyleTextStyle TcTxStyle {
            get {
                return this.tcTxStyleField;
            }
            set {
                this.tcTxStyleField = value;
            }
        }
        
        public CT_TableStyleCellStyle TcStyle {
            get {
                return this.tcStyleField;
            }
            set {
                this.tcStyleField = value;
            }
        }
        
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TcStyle:
                    this.TcStyle = value as CT_TableStyleCellStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TcTxStyle:
                    this.TcTxStyle = value as CT_TableStyleTextStyle;
                    break;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TableStyleTextStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {

        internal const Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_OnOffStyleType DefaultI = Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_OnOffStyleType.def;
        internal const Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_OnOffStyleType DefaultB = Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_OnOffStyleType.def;

        private CT_OfficeArtExtensionList extLstField;

        private System.Nullable<ST_OnOffStyleType> bField;
        
        private System.Nullable<ST_OnOffStyleType> iField;
        
        private EG_ThemeableFontStyles _group1;
        
        private EG_ColorChoice_DML _group2;

        public CT_OfficeArtExtensionList ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }
        
        public System.Nullable<ST_OnOffStyleType> B {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
        
        public System.Nullable<ST_OnOffStyleType> I {
            get {
                return this.iField;
            }
            set {
                this.iField = value;
            }
        }
        
        public EG_ThemeableFontStyles Group1 {
            get {
                if ((this._group1 == null)) {
                    this._group1 = new EG_ThemeableFontStyles();
                }
                return this._group1;
            }
        }
        
        public EG_ColorChoice_DML Group2 {
            get {
                if ((this._group2 == null)) {
                    this._group2 = new EG_ColorChoice_DML();
                }
                return this._group2;
            }
        }

        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.Nullable<ST_OnOffStyleType> b, out System.Nullable<ST_OnOffStyleType> i)
        {
            b = null;
            i = null;

            System.Collections.Generic.List<Infragistics.Documents.OfficeOpenXml.Core.AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;

            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in attributes)
            {
                string attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attrName)
                {
                    case "b":
                        {
                            b = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OnOffStyleType>(attribute.Value, ST_OnOffStyleType.on);
                            break;
                        }
                    case "i":
                        {
                            i = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OnOffStyleType>(attribute.Value, ST_OnOffStyleType.on);
                            break;
                        }
                }
            }
        }

        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Nullable<ST_OnOffStyleType> b = null, System.Nullable<ST_OnOffStyleType> i = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string strValue = null;
            string strName = null;

            if(b.HasValue == true)
            {
                strName = "b";
                strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OnOffStyleType>(b.Value);
                partManager.XmlWriteManager.WriteAttribute(strName, strValue);
            }
            if(i.HasValue == true)
            {
                strName = "i";
                strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OnOffStyleType>(i.Value);
                partManager.XmlWriteManager.WriteAttribute(strName, strValue);
            }
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (propId == Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst)
            {
                this.ExtLst = value as CT_OfficeArtExtensionList;
                return;
            }

            if (this.Group1.HasProperty(propId))
            {
                this.Group1.SetProperty(propId, value);
                return;
            }

            if (this.Group2.HasProperty(propId))
            {
                this.Group2.SetProperty(propId, value);
                return;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }

    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TableStyleCellStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {

        private CT_TableCellBorderStyle tcBdrField;

        private CT_Cell3D cell3DField;
        
        private EG_ThemeableFillStyle _group;
        
        public CT_TableCellBorderStyle TcBdr {
            get {
                return this.tcBdrField;
            }
            set {
                this.tcBdrField = value;
            }
        }
        
        public CT_Cell3D Cell3D {
            get {
                return this.cell3DField;
            }
            set {
                this.cell3DField = value;
            }
        }
        
        public EG_ThemeableFillStyle Group {
            get {
                if ((this._group == null)) {
                    this._group = new EG_ThemeableFillStyle();
                }
                return this._group;
            }
        }
        
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cell3D:
                    this.Cell3D = value as CT_Cell3D;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TcBdr:
                    this.TcBdr = value as CT_TableCellBorderStyle;
                    break;
                default:
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        break;
                    }
                    break;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TableCellBorderStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_ThemeableLineStyle leftField;

        private CT_ThemeableLineStyle rightField;

        private CT_ThemeableLineStyle topField;

        private CT_ThemeableLineStyle bottomField;

        private CT_ThemeableLineStyle insideHField;

        private CT_ThemeableLineStyle insideVField;

        private CT_ThemeableLineStyle tl2brField;

        private CT_ThemeableLineStyle tr2blField;

        private CT_OfficeArtExtensionList extLstField;

        public CT_ThemeableLineStyle Left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }
        
        public CT_ThemeableLineStyle Right {
            get {
                return this.rightField;
            }
            set {
                this.rightField = value;
            }
        }
        
        public CT_ThemeableLineStyle Top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        public CT_ThemeableLineStyle Bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
        
        public CT_ThemeableLineStyle InsideH {
            get {
                return this.insideHField;
            }
            set {
                this.insideHField = value;
            }
        }
        
        public CT_ThemeableLineStyle InsideV {
            get {
                return this.insideVField;
            }
            set {
                this.insideVField = value;
            }
        }
        
        public CT_ThemeableLineStyle Tl2br {
            get {
                return this.tl2brField;
            }
            set {
                this.tl2brField = value;
            }
        }
        
        public CT_ThemeableLineStyle Tr2bl {
            get {
                return this.tr2blField;
            }
            set {
                this.tr2blField = value;
            }
        }
        
        public CT_OfficeArtExtensionList ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Bottom:
                    this.Bottom = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InsideH:
                    this.InsideH = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InsideV:
                    this.InsideV = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Left:
                    this.Left = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Right:
                    this.Right = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Tl2br:
                    this.Tl2br = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Top:
                    this.Top = value as CT_ThemeableLineStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Tr2bl:
                    this.Tr2bl = value as CT_ThemeableLineStyle;
                    break;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_ThemeableLineStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {

        private System.Object itemField;

        public System.Object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }

        void Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
        }
    }

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_Cell3D : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        internal const Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetMaterialType DefaultPrstMaterial = Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetMaterialType.plastic;
        
        private CT_Bevel bevelField;
        
        private CT_LightRig lightRigField;

        private CT_OfficeArtExtensionList extLstField;
        
        private System.Nullable<ST_PresetMaterialType> prstMaterialField;
        
        public CT_Bevel Bevel {
            get {
                return this.bevelField;
            }
            set {
                this.bevelField = value;
            }
        }
        
        public CT_LightRig LightRig {
            get {
                return this.lightRigField;
            }
            set {
                this.lightRigField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }
        
        public System.Nullable<ST_PresetMaterialType> PrstMaterial {
            get {
                return this.prstMaterialField;
            }
            set {
                this.prstMaterialField = value;
            }
        }

        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out System.Nullable<ST_PresetMaterialType> prstMaterial)
        {
            prstMaterial = null;

            System.Collections.Generic.List<Infragistics.Documents.OfficeOpenXml.Core.AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;

            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in attributes)
            {
                string attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attrName)
                {
                    case "prstMaterial":
                        {
                            prstMaterial = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetMaterialType>(attribute.Value, ST_PresetMaterialType.legacyMatte);
                            break;
                        }
                }
            }
        }

        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, System.Nullable<ST_PresetMaterialType> prstMaterial = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string strValue = null;
            string strName = null;

            if(prstMaterial.HasValue == true)
            {
                strName = "prstMaterial";
                strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetMaterialType>(prstMaterial.Value);
                partManager.XmlWriteManager.WriteAttribute(strName, strValue);
            }
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Bevel:
                    this.Bevel = value as CT_Bevel;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LightRig:
                    this.LightRig = value as CT_LightRig;
                    break;
            }

        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }
    

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TextListStyle_DML : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        
        private CT_TextParagraphProperties_DML defPPrField;
        
        private CT_TextParagraphProperties_DML lvl1pPrField;
        
        private CT_TextParagraphProperties_DML lvl2pPrField;
        
        private CT_TextParagraphProperties_DML lvl3pPrField;
        
        private CT_TextParagraphProperties_DML lvl4pPrField;
        
        private CT_TextParagraphProperties_DML lvl5pPrField;
        
        private CT_TextParagraphProperties_DML lvl6pPrField;
        
        private CT_TextParagraphProperties_DML lvl7pPrField;
        
        private CT_TextParagraphProperties_DML lvl8pPrField;
        
        private CT_TextParagraphProperties_DML lvl9pPrField;
        
        private CT_OfficeArtExtensionList extLstField;
        
        public CT_TextParagraphProperties_DML DefPPr {
            get {
                return this.defPPrField;
            }
            set {
                this.defPPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl1pPr {
            get {
                return this.lvl1pPrField;
            }
            set {
                this.lvl1pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl2pPr {
            get {
                return this.lvl2pPrField;
            }
            set {
                this.lvl2pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl3pPr {
            get {
                return this.lvl3pPrField;
            }
            set {
                this.lvl3pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl4pPr {
            get {
                return this.lvl4pPrField;
            }
            set {
                this.lvl4pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl5pPr {
            get {
                return this.lvl5pPrField;
            }
            set {
                this.lvl5pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl6pPr {
            get {
                return this.lvl6pPrField;
            }
            set {
                this.lvl6pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl7pPr {
            get {
                return this.lvl7pPrField;
            }
            set {
                this.lvl7pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl8pPr {
            get {
                return this.lvl8pPrField;
            }
            set {
                this.lvl8pPrField = value;
            }
        }
        
        public CT_TextParagraphProperties_DML Lvl9pPr {
            get {
                return this.lvl9pPrField;
            }
            set {
                this.lvl9pPrField = value;
            }
        }
        
        public CT_OfficeArtExtensionList ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DefPPr:
                    this.DefPPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl1pPr:
                    this.Lvl1pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl2pPr:
                    this.Lvl2pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl3pPr:
                    this.Lvl3pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl4pPr:
                    this.Lvl4pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl5pPr:
                    this.Lvl5pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl6pPr:
                    this.Lvl6pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl7pPr:
                    this.Lvl7pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl8pPr:
                    this.Lvl8pPr = value as CT_TextParagraphProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lvl9pPr:
                    this.Lvl9pPr = value as CT_TextParagraphProperties_DML;

                    break;
            }
        }

        public override string ToString()
        {
            Type type = this.GetType();
            if ((type != null))
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
