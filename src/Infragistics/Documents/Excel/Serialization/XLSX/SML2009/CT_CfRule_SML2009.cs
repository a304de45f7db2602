/*
 * Holds the values of one conditional formatting rule and converts its XML attributes to and from
 * nullable .NET values. Each instance is plain storage: it keeps the ColorScale, DataBar, IconSet,
 * Dxf and ExtLst child objects in properties next to one field per attribute. The static Read
 * walks the attributes of the element the read manager is currently on and returns each parsed
 * value through an out parameter; any attribute that is absent stays null. The static Write does
 * the reverse: it starts an element and emits only the attributes whose arguments are non-null.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using System.Collections.Generic;
    using System;
    using System.Globalization;

    internal class CT_CfRule_SML2009
    {
        /// <summary>
        /// Neither Read nor Write looks at any of these Default constants, so an attribute missing
        /// from the XML comes back from Read as null and never as the value given here;
        /// AboveAverage is the only one whose default is true.
        /// </summary>
        internal const bool DefaultActivePresent = false;
        internal const bool DefaultEqualAverage = false;
        internal const bool DefaultBottom = false;
        internal const bool DefaultPercent = false;
        internal const bool DefaultAboveAverage = true;
        internal const bool DefaultStopIfTrue = false;
        private List<string> fField;
        /// <summary>
        /// The child objects from here through ExtLst are only held as references; neither Read nor
        /// Write in this class touches them.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ColorScale colorScaleField;
        private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_DataBar dataBarField;
        private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_IconSet iconSetField;
        private Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_Dxf dxfField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// Every attribute-backed field is nullable, so "attribute absent" stays distinct from an
        /// explicit value such as false or 0.
        /// </summary>
        private ST_CfType? typeField;
        private int? priorityField;
        private bool? stopIfTrueField;
        private bool? aboveAverageField;
        private bool? percentField;
        private bool? bottomField;
        private ST_ConditionalFormattingOperator? operatorField;
        private string textField;
        private ST_TimePeriod? timePeriodField;
        private uint? rankField;
        private int? stdDevField;
        private bool? equalAverageField;
        private bool? activePresentField;
        private string idField;

        public CT_CfRule_SML2009()
        {
        }

        public List<string> F
        {
            get { return this.fField; }
            set { this.fField = value; }
        }

        public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ColorScale ColorScale
        {
            get { return this.colorScaleField; }
            set { this.colorScaleField = value; }
        }

        public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_DataBar DataBar
        {
            get { return this.dataBarField; }
            set { this.dataBarField = value; }
        }

        public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_IconSet IconSet
        {
            get { return this.iconSetField; }
            set { this.iconSetField = value; }
        }
		
		public Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_Dxf Dxf
		{
		    get { return this.dxfField; }
			set { this.dxfField = value; }
		}
		
		public CT_ExtensionList ExtLst
		{
		    get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		
		public ST_CfType? Type
		{
		    get { return this.typeField; }
			set { this.typeField = value; }
		}
		
		public int? Priority
		{
		    get { return this.priorityField; }
			set { this.priorityField = value; }
		}
		
		public bool? StopIfTrue
		{
		    get { return this.stopIfTrueField; }
			set { this.stopIfTrueField = value; }
		}
		
		public bool? AboveAverage
		{
		    get { return this.aboveAverageField; }
			set { this.aboveAverageField = value; }
		}
		
		public bool? Percent
		{
		    get { return this.percentField; }
			set { this.percentField = value; }
		}
		
		public bool? Bottom
		{
		    get { return this.bottomField; }
			set { this.bottomField = value; }
		}
		
		public ST_ConditionalFormattingOperator? Operator
		{
		    get { return this.operatorField; }
			set { this.operatorField = value; }
		}
		
		public string Text
		{
		    get { return this.textField; }
			set { this.textField = value; }
		}
		
		public ST_TimePeriod? TimePeriod
		{
		    get { return this.timePeriodField; }
			set { this.timePeriodField = value; }
		}
		
		public uint? Rank
		{
		    get { return this.rankField; }
			set { this.rankField = value; }
		}
		
		public int? StdDev
		{
		    get { return this.stdDevField; }
			set { this.stdDevField = value; }
		}
		
		public bool? EqualAverage
		{
		    get { return this.equalAverageField; }
			set { this.equalAverageField = value; }
		}
		
		public bool? ActivePresent
		{
		    get { return this.activePresentField; }
			set { this.activePresentField = value; }
		}
		
		public string Id
		{
		    get { return this.idField; }
			set { this.idField = value; }
		}
		
		/// <summary>
		/// Returns values through out parameters instead of filling an instance. Every out value
		/// starts as null. Attribute names that match no case are ignored. If a name appears twice,
		/// the last occurrence wins because each case simply overwrites its variable.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_CfType? type, out int? priority, out bool? stopIfTrue, out bool? aboveAverage, out bool? percent, out bool? bottom, out ST_ConditionalFormattingOperator? @operator, out string text, out ST_TimePeriod? timePeriod, out uint? rank, out int? stdDev, out bool? equalAverage, out bool? activePresent, out string id)
		{
		    type = default(ST_CfType?);
		    priority = default(int?);
		    stopIfTrue = default(bool?);
		    aboveAverage = default(bool?);
		    percent = default(bool?);
		    bottom = default(bool?);
		    @operator = default(ST_ConditionalFormattingOperator?);
		    text = default(string);
		    timePeriod = default(ST_TimePeriod?);
		    rank = default(uint?);
		    stdDev = default(int?);
		    equalAverage = default(bool?);
		    activePresent = default(bool?);
		    id = default(string);
		    foreach (AttributeValue iter in partManager.XmlReadManager.CurrentElementAttributes)
		    {
		        string localName;
		        // The switch compares the string that GetStrictQualifiedName returns against bare
		        // attribute names such as "type" or "priority".
		        localName = iter.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
		        switch (localName)
		        {
		            case "type":
		                type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CfType>(iter.Value, ST_CfType.expression);
		                break;
		            case "priority":
		                // Parsing with InvariantCulture means "10" gives 10 whatever the thread
		                // culture is. A non-numeric or out-of-range value throws, and that ends
		                // the whole read rather than skipping the one attribute.
		                priority = int.Parse(iter.Value, CultureInfo.InvariantCulture);
		                break;
		            case "stopIfTrue":
		                stopIfTrue = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "aboveAverage":
		                aboveAverage = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "percent":
		                percent = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "bottom":
		                bottom = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "operator":
		                @operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ConditionalFormattingOperator>(iter.Value, ST_ConditionalFormattingOperator.lessThan);
		                break;
		            case "text":
		                // text and id are stored exactly as found, with no trimming or validation.
		                text = iter.Value;
		                break;
		            case "timePeriod":
		                timePeriod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TimePeriod>(iter.Value, ST_TimePeriod.today);
		                break;
		            case "rank":
		                // rank is unsigned, so "5" yields 5u but "-1" throws OverflowException.
		                rank = uint.Parse(iter.Value, CultureInfo.InvariantCulture);
		                break;
		            case "stdDev":
		                stdDev = int.Parse(iter.Value, CultureInfo.InvariantCulture);
		                break;
		            case "equalAverage":
		                equalAverage = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "activePresent":
		                activePresent = ST_OnOff.ParseBool(iter.Value);
		                break;
		            case "id":
		                id = iter.Value;
		                break;
		        }
		    }
		}
		
		/// <summary>
		/// Every optional parameter defaults to null, so a caller can name only the attributes it
		/// needs. For example, Write(pm, name, priority: 1) emits just priority="1". The method
		/// makes no end-element call, so anything written next goes inside this element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_ConditionalFormattingOperator? @operator = default(ST_ConditionalFormattingOperator?), bool? aboveAverage = default(bool?), bool? activePresent = default(bool?), bool? bottom = default(bool?), bool? equalAverage = default(bool?), string id = default(string), bool? percent = default(bool?), int? priority = default(int?), uint? rank = default(uint?), int? stdDev = default(int?), bool? stopIfTrue = default(bool?), string text = default(string), ST_TimePeriod? timePeriod = default(ST_TimePeriod?), ST_CfType? type = default(ST_CfType?))
		{
		    string attrValue;
		    string attrName;
		    partManager.XmlWriteManager.WriteStartElement(elementName, null);
		    // These are scratch variables reused by every block. Each block sets both before
		    // writing, so these initial empty strings never reach the output.
		    attrValue = string.Empty;
		    attrName = string.Empty;
		    // Attributes are written in a fixed order whatever order the caller passes them in:
		    // operator first, then the rest alphabetically from aboveAverage to type.
		    if ((@operator.HasValue == true))
		    {
		        attrName = "operator";
		        attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ConditionalFormattingOperator>(@operator.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((aboveAverage.HasValue == true))
		    {
		        attrName = "aboveAverage";
		        attrValue = ST_OnOff.ToString(aboveAverage.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((activePresent.HasValue == true))
		    {
		        attrName = "activePresent";
		        attrValue = ST_OnOff.ToString(activePresent.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((bottom.HasValue == true))
		    {
		        attrName = "bottom";
		        attrValue = ST_OnOff.ToString(bottom.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((equalAverage.HasValue == true))
		    {
		        attrName = "equalAverage";
		        attrValue = ST_OnOff.ToString(equalAverage.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    // Strings are tested only against null, so an empty id or text still produces an
		    // attribute with an empty value.
		    if ((id != null))
		    {
		        attrName = "id";
		        attrValue = id;
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((percent.HasValue == true))
		    {
		        attrName = "percent";
		        attrValue = ST_OnOff.ToString(percent.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((priority.HasValue == true))
		    {
		        attrName = "priority";
		        // Writing with InvariantCulture matches the culture Read parses with, so a
		        // priority of -2 goes out as "-2" using the invariant minus sign that int.Parse
		        // accepts on the way back.
		        attrValue = priority.Value.ToString(CultureInfo.InvariantCulture);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((rank.HasValue == true))
		    {
		        attrName = "rank";
		        attrValue = rank.Value.ToString(CultureInfo.InvariantCulture);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((stdDev.HasValue == true))
		    {
		        attrName = "stdDev";
		        attrValue = stdDev.Value.ToString(CultureInfo.InvariantCulture);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((stopIfTrue.HasValue == true))
		    {
		        attrName = "stopIfTrue";
		        attrValue = ST_OnOff.ToString(stopIfTrue.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((text != null))
		    {
		        attrName = "text";
		        attrValue = text;
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((timePeriod.HasValue == true))
		    {
		        attrName = "timePeriod";
		        attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TimePeriod>(timePeriod.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		    if ((type.HasValue == true))
		    {
		        attrName = "type";
		        attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_CfType>(type.Value);
		        partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		    }
		}
    }
}
