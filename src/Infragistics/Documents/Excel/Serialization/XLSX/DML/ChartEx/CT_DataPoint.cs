/*
 * Models one formatted data point in a chart series: its idx attribute, optional shape properties
 * and extension list. The static Read and Write work on the raw idx value rather than on an
 * instance, so the caller builds the object from what Read returns. Child elements reach the
 * instance later through SetProperty as they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;





namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class CT_DataPoint : ISupportSetProperty
    {
        #region Private Members

        private uint idxField;

        #endregion //Private Members

        #region Constructor

        public CT_DataPoint()
        {
            // Created up front so SetProperty can append without a null check; the private setter
            // keeps this the same list for the object's life.
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion //Constructor

        #region Public Methods

        #region Read

        internal static void Read(XmlPartManagerBase partManager,
            out uint idx
            )
        
        {
            // Stays 0 when the element has no idx attribute.
            idx = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attributes other than idx are skipped; if idx appears twice, the last value
                // wins.
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "idx":

                        // Throws on text that is not a non-negative whole number in uint range,
                        // for example "-1" or "4294967296".
                        idx = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

                        break;
                }
            } 
        }

        #endregion Read

        #region Write
        internal static void Write(XmlPartManagerBase partManager,
            string elementName,
            
            uint idx
            )
        {
            // Only starts the element in the "cx" prefix and writes idx; this method does not end
            // the element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx"); 

            string value = null;
            string name = null;


            name = "idx";
            // Invariant formatting matches the invariant parse in Read, so an idx of 12 is written
            // as "12" and reads back as 12.
            value = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);

            partManager.XmlWriteManager.WriteAttribute(name, value);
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

        #region SpPr

        /// <summary>
        /// Gets/sets the child element value
        /// </summary>
        public CT_ShapeProperties_DML SpPr  
        {
            get;
            set;
        }

        #endregion //SpPr    
            

        #region ExtLst

        /// <summary>
        /// Gets the child element value
        /// </summary>
        public List<CT_Extension> ExtLst  
        {
            get;
            private set;
        }

        #endregion //ExtLst    
            

        #region Idx

        /// <summary>
        /// Gets/sets the attribute value
        /// </summary>
        public uint Idx  
        {
            get { return this.idxField; }

            set { this.idxField = value; }
        }

        #endregion //Idx    
            

        #endregion //Properties

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Property ids other than SpPr and ExtLst are ignored.
            switch (propId)
            {
                case ElementPropertyIds.SpPr:
                    // The "as" cast stores null instead of throwing when the value is not
                    // CT_ShapeProperties_DML.
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.ExtLst:
                    // Each call appends, so repeated extension elements collect in the order they
                    // arrive.
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
            
        }

        #endregion
    }
}
