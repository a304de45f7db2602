/*
 * Reads and writes the operator and val attributes of a custom filter element through an XML part
 * manager, and also offers an instance holder for the same two values. The static Read and Write
 * work only on their parameters and out values; they neither create nor fill a CT_CustomFilter, so
 * a caller that wants an instance copies the values into Operator and Val itself. Both attributes
 * are optional, and null stands for an absent attribute on both the read and the write side.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using System;

    internal class CT_CustomFilter
    {
        #region Private Members

        private Infragistics.Documents.OfficeOpenXml.Excel.ST_FilterOperator? operatorField; 
        private string valField; 
        /// <summary>
        /// Passed to the enum parser as the default value for the operator attribute; the out value
        /// itself stays null when the attribute is absent.
        /// </summary>
        private const ST_FilterOperator DefaultOperator = ST_FilterOperator.equal;
 
        #endregion // Private Members						        

        #region Public Methods

		#region Properties
		public Infragistics.Documents.OfficeOpenXml.Excel.ST_FilterOperator? Operator 
		{
			get
			{
				return operatorField;
			}
			set
			{
				this.operatorField = value;
			}
		}		
        public string Val
        {
            get
            {
                return valField;
            }
            set
            {
                valField = value;
            }
        }        
        #endregion Properties

        #endregion Public Methods

        #region Private/Internal Methods

        #region Methods

        #region Read
        internal static void Read(XmlPartManagerBase partManager, out ST_FilterOperator? @operator, out string val)
        {
            // Both outs start as null, so an element without these attributes reports them as
            // absent rather than as defaults.
            @operator = null;
            val = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attrNameInfo = attr.AttributeName;
                // Names are compared in their strict qualified form; attributes matching neither
                // constant fall to default and are ignored, and if a name repeats, the last
                // occurrence wins.
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case (SML2006Attributes.@operator):
                        @operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FilterOperator>(attr.Value, CT_CustomFilter.DefaultOperator);
                        break;
                    case (SML2006Attributes.val):
                        val = attr.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_FilterOperator? @operator, string val)
        {
            // Opens the element with a null namespace argument and leaves it open, so the
            // attributes below land on it; ending the element is left to the caller.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string stringRepresentation = null;
            string attrName = null;

            // Each attribute is written only when its argument is non-null, operator first and
            // then val, so passing null for both yields a bare element.
            if (@operator != null)
            {
                attrName = SML2006Attributes.@operator;
                stringRepresentation = XmlNamespaceDefinitionBase.GetEnumAttributeString(@operator.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }

            if (val != null)
            {
                attrName = SML2006Attributes.val;
                stringRepresentation = val;
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
        }
        #endregion Write


        #endregion Methods

        #region ToString

        /// <summary>
        /// Returns the simple class name, CT_CustomFilter, rather than any attribute values.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion ToString

        #endregion Private/Internal Methods
    }
}
