using System;
using System.Linq;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies the positions of the color breaks in this color gradient
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element contains a set of color definitions which shall be present within an associated color gradient. The color gradient for a
    /// particular set of formatting information, e.g. the color formatting per series may be defined in the parent clrMapOvd element.
    /// </para>
    /// </remarks>
    internal class CT_ValueColorPositions : ISupportSetProperty
    {
        #region Constants

        /// <summary>
        /// Default value for Count
        /// </summary>
        internal const int DefaultCount = 2;

        #endregion //Constants

        #region Private Members
        private CT_ValueColorEndPosition minField;

        private CT_ValueColorMiddlePosition midField;

        private CT_ValueColorEndPosition maxField;

        private int? countField;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CT_ValueColorPositions"/> class
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Default values derived from schema
        /// </para>
        /// </remarks>
        public CT_ValueColorPositions()
        {
        }

        #endregion //Constructor

        #region Public Methods

        #region Read

        /// <summary>
        /// Reads how many colors the gradient uses. If count is absent it stays null, not
        /// DefaultCount, so an omitted attribute stays omitted on write.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager,
            out int? count
            )
        {
            count =  null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "count":

                        // A value that is not a number throws. The value is not checked against
                        // the range of 2 to 3.
                        count = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

                        break;
                }
            }      
        }

        #endregion Read

        #region Write
        /// <summary>
        /// count is written only when it is set. The Min, Mid and Max children are written by the
        /// caller after this element is opened.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager,
            string elementName,
            
            int? count = null
            )
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 

            string value = null;
            string name = null;

            if ( count != null )
            {
                name = "count";
                value = ((int)count).ToString(System.Globalization.CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(name, value);
            }
        }

        #endregion //Write

        #region ToString

        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
                return type.Name;

            return base.ToString();
        }

        #endregion //ToString

        #endregion //Public Methods

        #region Properties

        #region Min

        /// <summary>
        /// Gets/sets the Min
        /// </summary>
        public CT_ValueColorEndPosition Min  
        {
            get { return this.minField; }

            set { this.minField = value; }
        }

        #endregion //Min    
            

        #region Mid

        /// <summary>
        /// Gets/sets the Mid
        /// </summary>
        public CT_ValueColorMiddlePosition Mid  
        {
            get { return this.midField; }

            set { this.midField = value; }
        }

        #endregion //Mid    
            

        #region Max

        /// <summary>
        /// Gets/sets the Max
        /// </summary>
        public CT_ValueColorEndPosition Max  
        {
            get { return this.maxField; }

            set { this.maxField = value; }
        }

        #endregion //Max    
            

        #region Count

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This specified either the 2 or 3 colors which are present within this color gradient map.
        /// </para>
        /// </remarks>
        public int? Count  
        {
            get { return this.countField; }

            set { this.countField = value; }
        }

        #endregion //Count    
            
        #endregion //Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Min and Max share the end position type, while Mid uses the middle type. A value of the
        /// wrong type becomes null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Max:
                    this.Max = value as CT_ValueColorEndPosition;
                    break;
                case ElementPropertyIds.Mid:
                    this.Mid = value as CT_ValueColorMiddlePosition;
                    break;
                case ElementPropertyIds.Min:
                    this.Min = value as CT_ValueColorEndPosition;
                    break;
            }
            
        }

        #endregion
    }
}
