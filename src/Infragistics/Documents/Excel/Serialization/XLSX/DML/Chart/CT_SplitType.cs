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
    /// Class CT_SplitType
    /// </summary>
    internal class CT_SplitType
    {
        internal const ST_SplitType DefaultVal = ST_SplitType.auto;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_SplitType()
        {
        }
        #endregion Constructors
        #region Public Properties

        #region Val

        private ST_SplitType valField;

        public ST_SplitType Val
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
    partManager,  out ST_SplitType val)
        {
            // An absent attribute leaves the result at auto, which matches DefaultVal.
            val = ST_SplitType.auto;

            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qName = attrValue.AttributeName;
                // find the element property id
                string _propertyName = qName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (_propertyName)
                {
                    case "val":
                        // An unparseable value falls back to auto instead of throwing, unlike the
                        // numeric read in CT_SecondPieSize.
                        val = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SplitType>(attrValue.Value, ST_SplitType.auto);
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
    partManager, string elementName, ST_SplitType val)
        {
            // write the opening tag
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attrName = null;
            string attrValue = null;

            // create the val attribute
            attrName = "val";
            // As in the other Write methods, the element stays open, and the caller is responsible
            // for closing it.
            attrValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SplitType>(val);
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
