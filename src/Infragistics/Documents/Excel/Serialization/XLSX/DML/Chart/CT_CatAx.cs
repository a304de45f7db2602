using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using ST_Boolean = System.Boolean;
using ST_AxId = System.UInt32;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Filtering;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart", AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("EG_AxShared", Namespace="http://purl.oclc.org/ooxml/drawingml/chart", IsNullable=false)]
	internal class CT_CatAx : ISupportSetProperty, IAxis {
        
        private object itemField;
        
        private CT_Boolean autoField;
        
        private CT_LblAlgn lblAlgnField;
        
        private CT_LblOffset lblOffsetField;
        
        private CT_Skip tickLblSkipField;
        
        private CT_Skip tickMarkSkipField;
        
        private CT_Boolean noMultiLvlLblField;
        
        private List<CT_Extension> extLstField;
        private EG_AxShared _group;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("axPos", typeof(CT_AxPos), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("crossAx", typeof(CT_UnsignedInt), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("crosses", typeof(CT_Crosses), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("delete", typeof(CT_Boolean), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("majorGridlines", typeof(CT_ChartLines), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("majorTickMark", typeof(CT_TickMark), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("majorTimeUnit", typeof(CT_TimeUnit), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("minorGridlines", typeof(CT_ChartLines), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("minorTickMark", typeof(CT_TickMark), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("minorTimeUnit", typeof(CT_TimeUnit), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("numFmt", typeof(CT_NumFmt_Chart), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("scaling", typeof(CT_Scaling), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("spPr", typeof(CT_ShapeProperties_DML), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("title", typeof(CT_Title), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("tickLblPos", typeof(CT_TickLblPos), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        [System.Xml.Serialization.XmlElementAttribute("txPr", typeof(CT_TextBody_DML), Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("auto", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Boolean Auto {
            get {
                return this.autoField;
            }
            set {
                this.autoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lblAlgn", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_LblAlgn LblAlgn {
            get {
                return this.lblAlgnField;
            }
            set {
                this.lblAlgnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lblOffset", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_LblOffset LblOffset {
            get {
                return this.lblOffsetField;
            }
            set {
                this.lblOffsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tickLblSkip", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Skip TickLblSkip {
            get {
                return this.tickLblSkipField;
            }
            set {
                this.tickLblSkipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tickMarkSkip", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Skip TickMarkSkip {
            get {
                return this.tickMarkSkipField;
            }
            set {
                this.tickMarkSkipField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noMultiLvlLbl", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_Boolean NoMultiLvlLbl {
            get {
                return this.noMultiLvlLblField;
            }
            set {
                this.noMultiLvlLblField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public List<CT_Extension> ExtLst {
            get {
                return this.extLstField;
            }
            set {
                this.extLstField = value;
            }
        }
        public override string ToString()
        {
            Type type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }

            return base.ToString();
        }
        #region EG_AxShared interface members
        public EG_AxShared Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_AxShared();

                return this._group;
            }
        }
        #endregion // EG_AxShared interface members
        #region ISupportSetProperty interface members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                #region CatAx Members
                #region CT_Boolean
                case ElementPropertyIds.Auto:
                    Auto = value as CT_Boolean;
                    return;
                #endregion // CT_Boolean
                #region CT_Extension
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_ExtensionList;
                    return;
                #endregion // CT_Extension
                #region CT_LblAlgn
                case ElementPropertyIds.LblAlgn:
                    LblAlgn = value as CT_LblAlgn;
                    return;
                #endregion // CT_LblAlgn
                #region CT_LblOffset
                case ElementPropertyIds.LblOffset:
                    LblOffset = value as CT_LblOffset;
                    return;
                #endregion // CT_LblOffset
                #region CT_Boolean
                case ElementPropertyIds.NoMultiLvlLbl:
                    NoMultiLvlLbl = value as CT_Boolean;
                    return;
                #endregion // CT_Boolean
                #region CT_Skip
                case ElementPropertyIds.TickLblSkip:
                    this.TickLblSkip = value as CT_Skip;
                    return;
                #endregion // CT_Skip
                #region CT_Skip
                case ElementPropertyIds.TickMarkSkip:
                    this.TickMarkSkip = value as CT_Skip;
                    return;
                #endregion // CT_Skip
                #endregion // CatAx Members
                default:
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        return;
                    }
                    break;
            }
        }
        #endregion // ISupportSetProperty interface members

        #region IAxis interface implementation

        AxisType IAxis.AxisType
        {
            get { return AxisType.Category; }
        }

        uint IAxis.Id
        {
            get { return this.Group.AxId.Val; }
        }

        uint IAxis.CrossAxId
        {
            get { return (uint)this.Group.CrossAx; }
        }

        EG_AxShared IAxis.SharedProps
        {
            get { return this.Group; }
        }

        #region IsTimeCategoryAxis

        bool IAxis.AxisCrossesBetween
        {
            get { return false; }
        }

        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get 
			{
                bool auto = this.Auto == null || this.Auto.ValResolved;
		
				ST_TimeUnit? timeUnit = null;
                return Tuple.Create(timeUnit, auto);
            } 
        }

        #endregion // IsTimeCategoryAxis

        CT_DispUnits IAxis.DispUnits
        {
            get { return null; }
        }

        ST_LblAlgn? IAxis.TickLabelAlignment
        {
            get 
            { 
                return LblAlgn != null ? (ST_LblAlgn?)LblAlgn.Val  : null; 
            }
        }

        bool? IAxis.TickLabelMultiLevel
        {
            get { return NoMultiLvlLbl != null ? !NoMultiLvlLbl.ValResolved : (bool?)null; }
        }

        int? IAxis.TickLabelSkip
        {
            get { return TickLblSkip != null ? (int?)TickLblSkip.Val : null; }
        }

        int? IAxis.TickMarkSkipValue
        {
            get { return TickMarkSkip != null ? (int?)TickMarkSkip.Val : null; }
        }

        int? IAxis.TickLabelOffset
        {
            get
            {
                return LblOffset != null ? (int)LblOffset.Val : (int?)null;
            }
        }

        CategoryType? IAxis.CategoryType
        {
            get 
            {
                return new CategoryType?((Auto == null || Auto.ValResolved) ? CategoryType.AutomaticScale : CategoryType.CategoryScale);
            }
        }

        void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
			var ns = "http://purl.oclc.org/ooxml/drawingml/chart/catAx";
            writer.WriteStartElement(ns, null);
			if (Group != null)
				Group.Save(partManager, saveManager, writer, null);

            if (this.Auto != null)
                this.Auto.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/auto"), "c");
            if (this.LblAlgn != null)
                this.LblAlgn.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/lblAlgn"));
            if (this.LblOffset != null)
                this.LblOffset.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/lblOffset"));
            if (this.TickLblSkip != null)
                this.TickLblSkip.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/tickLblSkip"));
            if (this.TickMarkSkip != null)
                this.TickMarkSkip.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/tickMarkSkip"));
            if (this.NoMultiLvlLbl != null)
                this.NoMultiLvlLbl.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/noMultiLvlLbl"), "c");

            writer.WriteEndElement();
        }

        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            major = minor = null;
            return false;
        }

        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
        {
            major = minor = null;
            return false;
        }

        #endregion // IAxis interface implementation
    }

}
