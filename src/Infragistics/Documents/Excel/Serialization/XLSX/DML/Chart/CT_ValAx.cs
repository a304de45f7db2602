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
using ST_CrossBetween = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_CrossBetween;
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
	internal class CT_ValAx : ISupportSetProperty, IAxis {
        
        private object itemField;
        
        private CT_CrossBetween crossBetweenField;
        
        private CT_AxisUnit majorUnitField;
        
        private CT_AxisUnit minorUnitField;
        
        private CT_DispUnits dispUnitsField;
        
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
        [System.Xml.Serialization.XmlElementAttribute("crossBetween", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_CrossBetween CrossBetween {
            get {
                return this.crossBetweenField;
            }
            set {
                this.crossBetweenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("majorUnit", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_AxisUnit MajorUnit {
            get {
                return this.majorUnitField;
            }
            set {
                this.majorUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("minorUnit", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_AxisUnit MinorUnit {
            get {
                return this.minorUnitField;
            }
            set {
                this.minorUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dispUnits", IsNullable=false, Namespace="http://purl.oclc.org/ooxml/drawingml/chart")]
        public CT_DispUnits DispUnits {
            get {
                return this.dispUnitsField;
            }
            set {
                this.dispUnitsField = value;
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
                #region ValAx Members
                #region CT_CrossBetween
                case ElementPropertyIds.CrossBetween:
                    CrossBetween = value as CT_CrossBetween;
                    return;
                #endregion // CT_CrossBetween
                #region CT_DispUnits
                case ElementPropertyIds.DispUnits:
                    DispUnits = value as CT_DispUnits;
                    return;
                #endregion // CT_DispUnits
                #region CT_Extension
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_ExtensionList;
                    return;
                #endregion // CT_Extension
                #region CT_AxisUnit

                case ElementPropertyIds.MajorUnit:
                    MajorUnit = value as CT_AxisUnit;
                    return;
                #endregion // CT_AxisUnit

                #region CT_AxisUnit

                case ElementPropertyIds.MinorUnit:
                    MinorUnit = value as CT_AxisUnit;
                    return;
                #endregion // CT_AxisUnit
                #endregion // ValAx Members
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
            get { return AxisType.Value; }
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
            get { return this.CrossBetween == null ? false : this.CrossBetween.Val == ST_CrossBetween.between; }
        }

        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get
            {
                return null;
            }
        }

        #endregion // IsTimeCategoryAxis

        CT_DispUnits IAxis.DispUnits
        {
            get { return this.DispUnits; }
        }

        ST_LblAlgn? IAxis.TickLabelAlignment
        {
            get
            {
                return null;
            }
        }

        bool? IAxis.TickLabelMultiLevel
        {
            get { return null; }
        }

        int? IAxis.TickLabelSkip
        {
            get { return null; }
        }

        int? IAxis.TickMarkSkipValue
        {
            get { return null; }
        }

        int? IAxis.TickLabelOffset
        {
            get
            {
                return null;
            }
        }

        CategoryType? IAxis.CategoryType
        {
            get
            {
                return null;
            }
        }

        void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
			var ns = "http://purl.oclc.org/ooxml/drawingml/chart/valAx";
            writer.WriteStartElement(ns, null);
			if (Group != null)
				Group.Save(partManager, saveManager, writer, null);

            if (this.CrossBetween != null)
                this.CrossBetween.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/crossBetween"));
            if (this.MajorUnit != null)
                this.MajorUnit.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/majorUnit"));
            if (this.MinorUnit != null)
                this.MinorUnit.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/minorUnit"));
            if (this.DispUnits != null)
                this.DispUnits.Save(partManager, saveManager, writer,
                    string.Concat("http://purl.oclc.org/ooxml/drawingml/chart", "/dispUnits"));

            writer.WriteEndElement();
        }

        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            minor = major = null;
            if (MajorUnit != null)
                major = MajorUnit.Val;
            if (MinorUnit != null)
                minor = MinorUnit.Val;

            return true;
        }

        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
        {
            major = minor = null;
            return false;
        }

        #endregion // IAxis interface implementation
    }

}
