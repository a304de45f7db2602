namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Diagnostics;

    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xml-Serialization-Model.EXE", "4.8.3761.0")]
    [System.SerializableAttribute()]
    internal class CT_TableStyle : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty {
        
        private CT_TableBackgroundStyle tblBgField;
        
        private CT_TablePartStyle wholeTblField;
        
        private CT_TablePartStyle band1HField;
        
        private CT_TablePartStyle band2HField;
        
        private CT_TablePartStyle band1VField;
        
        private CT_TablePartStyle band2VField;
        
        private CT_TablePartStyle lastColField;
        
        private CT_TablePartStyle firstColField;
        
        private CT_TablePartStyle lastRowField;
        
        private CT_TablePartStyle seCellField;
        
        private CT_TablePartStyle swCellField;
        
        private CT_TablePartStyle firstRowField;
        
        private CT_TablePartStyle neCellField;
        
        private CT_TablePartStyle nwCellField;
        
        private CT_OfficeArtExtensionList extLstField;

        private string styleIdField;
        
        private string styleNameField;

        public CT_TableBackgroundStyle TblBg {
            get {
                return this.tblBgField;
            }
            set {
                this.tblBgField = value;
            }
        }
        
        public CT_TablePartStyle WholeTbl {
            get {
                return this.wholeTblField;
            }
            set {
                this.wholeTblField = value;
            }
        }
        
        public CT_TablePartStyle Band1H {
            get {
                return this.band1HField;
            }
            set {
                this.band1HField = value;
            }
        }
        
        public CT_TablePartStyle Band2H {
            get {
                return this.band2HField;
            }
            set {
                this.band2HField = value;
            }
        }
        
        public CT_TablePartStyle Band1V {
            get {
                return this.band1VField;
            }
            set {
                this.band1VField = value;
            }
        }
        
        public CT_TablePartStyle Band2V {
            get {
                return this.band2VField;
            }
            set {
                this.band2VField = value;
            }
        }
        
        public CT_TablePartStyle LastCol {
            get {
                return this.lastColField;
            }
            set {
                this.lastColField = value;
            }
        }
        
        public CT_TablePartStyle FirstCol {
            get {
                return this.firstColField;
            }
            set {
                this.firstColField = value;
            }
        }
        
        public CT_TablePartStyle LastRow {
            get {
                return this.lastRowField;
            }
            set {
                this.lastRowField = value;
            }
        }
        
        public CT_TablePartStyle SeCell {
            get {
                return this.seCellField;
            }
            set {
                this.seCellField = value;
            }
        }
        
        public CT_TablePartStyle SwCell {
            get {
                return this.swCellField;
            }
            set {
                this.swCellField = value;
            }
        }
        
        public CT_TablePartStyle FirstRow {
            get {
                return this.firstRowField;
            }
            set {
                this.firstRowField = value;
            }
        }
        
        public CT_TablePartStyle NeCell {
            get {
                return this.neCellField;
            }
            set {
                this.neCellField = value;
            }
        }
        
        public CT_TablePartStyle NwCell {
            get {
                return this.nwCellField;
            }
            set {
                this.nwCellField = value;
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
        
        public string StyleId {
            get {
                return this.styleIdField;
            }
            set {
                this.styleIdField = value;
            }
        }
        
        public string StyleName {
            get {
                return this.styleNameField;
            }
            set {
                this.styleNameField = value;
            }
        }

        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string styleId, out string styleName)
        {
            styleId = null;
            styleName = null;

            System.Collections.Generic.List<Infragistics.Documents.OfficeOpenXml.Core.AttributeValue> attributes = partManager.XmlReadManager.CurrentElementAttributes;

            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attribute in attributes)
            {
                string attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attrName)
                {
                    case "styleId":
                        {
                            styleId = attribute.Value;
                            break;
                        }
                    case "styleName":
                        {
                            styleName = attribute.Value;
                            break;
                        }
                }
            }
        }

        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string styleId, string styleName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string strValue = null;
            string strName = null;

            if(styleId != null)
            {
                strName = "styleId";
                strValue = styleId;
                partManager.XmlWriteManager.WriteAttribute(strName, strValue);
            }
            if(styleName != null)
            {
                strName = "styleName";
                strValue = styleName;
                partManager.XmlWriteManager.WriteAttribute(strName, strValue);
            }
        }

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Band1H:
                    this.Band1H = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Band2H:
                    this.Band2H = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Band1V:
                    this.Band1V = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Band2V:
                    this.Band2V = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LastCol:
                    this.LastCol = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FirstCol:
                    this.FirstCol = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LastRow:
                    this.LastRow = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SeCell:
                    this.SeCell = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FirstRow:
                    this.FirstRow = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NeCell:
                    this.NeCell = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NwCell:
                    this.NwCell = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SwCell:
                    this.SwCell = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TblBg:
                    this.TblBg = value as CT_TableBackgroundStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.WholeTbl:
                    this.WholeTbl = value as CT_TablePartStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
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
