using System;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_OfPieType
    /// </summary>
    internal class CT_OfPieType
    {
        internal const ST_OfPieType DefaultVal = ST_OfPieType.pie;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_OfPieType()
        {
        }
        #endregion Constructors
        #region Public Properties

        #region Val

        private ST_OfPieType valField;

        public ST_OfPieType Val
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

        #endregion



        #endregion Public Properties
        #region Public Static Methods

        /// <summary>
        /// Reads the specified part manager.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="val">The val.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase 
    partManager,  out ST_OfPieType val)
        {
            // An absent val attribute yields pie, which matches DefaultVal.
            val = ST_OfPieType.pie;

            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qName = attrValue.AttributeName;
                // find the element property id
                string _propertyName = qName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (_propertyName)
                {
                    case "val":
                        // An unrecognised value falls back to pie instead of failing the read.
                        val = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OfPieType>(attrValue.Value, ST_OfPieType.pie);
                        break;
                }
            }
        }


        /// <summary>
        /// Writes the specified part manager.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="val">The val.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase
    partManager, string elementName, ST_OfPieType val)
        {
            // write the opening tag
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attrName = null;
            string attrValue = null;

            // create the val attribute
            attrName = "val";
            // Only the attribute is written here, and the caller must end the element opened
            // above.
            attrValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OfPieType>(val);
            // write the attribute
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);

        }
        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type me = this.GetType();
            if (me == null) return base.ToString();
            return me.Name;
        }

        #endregion
    }
}
