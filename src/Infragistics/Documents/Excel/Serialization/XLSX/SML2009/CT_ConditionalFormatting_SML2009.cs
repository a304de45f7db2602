/*
 * Holds a conditional formatting block: a list of CfRule entries, an Sqref range, an extension
 * list and a nullable pivot flag. Of these, only pivot is read or written as an XML attribute
 * here. Read scans the current element's attributes and returns pivot through an out parameter,
 * leaving it null when the attribute is absent. Write starts the element and adds pivot only when
 * it has a value.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System.Collections.Generic;

    internal class CT_ConditionalFormatting_SML2009
    {
        /// <summary>
        /// Neither Read nor Write consults this constant; an absent pivot attribute reads back as
        /// null, not as false.
        /// </summary>
        internal const bool DefaultPivot = false;
        private List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_CfRule> cfRuleField;
        private Infragistics.Documents.Excel.Serialization.XLSX.Excel2006.CT_Sqref sqrefField;
        private CT_ExtensionList extLstField;
        private bool? pivotField;

        public CT_ConditionalFormatting_SML2009()
        {
        }

        public List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_CfRule> CfRule
        {
            get { return this.cfRuleField; }
            set { this.cfRuleField = value; }
        }

        public Infragistics.Documents.Excel.Serialization.XLSX.Excel2006.CT_Sqref Sqref
        {
            get { return this.sqrefField; }
            set { this.sqrefField = value; }
        }

        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

        public bool? Pivot
        {
            get { return this.pivotField; }
            set { this.pivotField = value; }
        }

        internal static void Read(XmlPartManagerBase partManager, out bool? pivot)
        {
            pivot = default(bool?);
            // Attributes other than pivot are skipped, and a repeated pivot keeps its last value.
            foreach (AttributeValue iter in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string localName;
                localName = iter.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {
                    case "pivot":
                        pivot = ST_OnOff.ParseBool(iter.Value);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, bool? pivot = default(bool?))
        {
            string attrValue;
            string attrName;
            // The element is started but not ended here, so any child content written next lands
            // inside it.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);
            attrValue = string.Empty;
            attrName = string.Empty;
            if ((pivot.HasValue == true))
            {
                attrName = "pivot";
                attrValue = ST_OnOff.ToString(pivot.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
    }
}
