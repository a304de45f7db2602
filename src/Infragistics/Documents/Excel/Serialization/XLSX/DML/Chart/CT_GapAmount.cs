/*
 * Maps a chart gap-amount element to and from its val attribute as an unsigned 16-bit number.
 * Invariant-culture text is used in both directions, so the digits do not depend on the machine's
 * locale. Static Read parses the value and static Write opens the element in the "c" namespace;
 * neither one touches the Val property.
 */
using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    #region CT_GapAmount Class

    internal class CT_GapAmount
    {
        #region Member Variables

        internal const ushort DefaultVal = 150;

        private ushort valField;

        #endregion // Member Variables

        #region Constructor
        public CT_GapAmount()
        {

        }
        #endregion // Constructor

        #region Properties

        public ushort Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }

        #endregion // Properties

        #region Methods

        internal static void Read(XmlPartManagerBase partManager, out ushort val)
        {
            // Read starts from 0, not from DefaultVal, so an element with no val attribute reads
            // as 0.
            val = 0;
            foreach (AttributeValue curValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo curQualifiedName = curValue.AttributeName;
                string qualifiedName = curQualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (qualifiedName)
                {
                    case "val":
                        // ushort.Parse throws on text that is not a whole number or that lies
                        // outside 0 to 65535. For example, "150" gives 150, while "70000" or "-1"
                        // raises OverflowException.
                        val = ushort.Parse(curValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                }
            }
        }

        /// <summary>
        /// Write emits the start element and its val attribute without ending the element; a value
        /// of 150 is written as the text "150".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attributeValue = null;

            string propertyName = null;

            propertyName = "val";
            attributeValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(propertyName, attributeValue);

        }
        #endregion // Methods

        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
    }
    #endregion // CT_GapAmount Class
}
