/*
 * Holds a chart data-point marker (symbol, size, shape properties and extensions), filled by an
 * id-driven reader through SetProperty. It also provides static helpers for elements whose only
 * content is a boolean "val" attribute. ReadBoolean scans the current element's attributes and
 * reports whether a usable value was found. WriteBoolean opens the named element in the "c"
 * prefix, writes the attribute and leaves the element open for the caller to close.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// CT_Marker_Chart
/// <para />(Data Point Marker)
/// </summary>
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{ 
    // CT_Marker_Chart
    //Data Point Marker
    internal class CT_Marker_Chart : ISupportSetProperty
    {
        /// <summary>
        /// Each of these stays null when its child element is absent.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MarkerStyle symbolField;
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MarkerSize sizeField;
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML spPrField;
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> extLstField;
        
        
        public CT_Marker_Chart()
        {
        }
        
        /// <summary>
        /// Marker Symbol
        ///<para />(Marker Symbol)
        ///</summary>
        public CT_MarkerStyle Symbol
        {
            get
            {
                return this.symbolField;
            }
            set
            {
                this.symbolField = value;
            }
        }
        
        /// <summary>
        /// Size
        ///<para />(Marker Size)
        ///</summary>
        public CT_MarkerSize Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }
        
        /// <summary>
        /// Shape Properties
        ///<para />(Shape Properties)
        ///</summary>
        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }
        
        /// <summary>
        /// Extension List
        ///<para />(Extension List)
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        
        /// <summary>
        /// Used to set a property value on this object, (caller will not know the name of the property being set.)
        /// </summary>
        /// <param name="propId">Element/Attribute identifier</param>
        /// <param name="value">Property value</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each assignment uses "as", so a value of the wrong type clears the property to null.
            // Ids with no case are ignored.
            switch(propId)
            {
                case ElementPropertyIds.Symbol:
                    this.Symbol = value as CT_MarkerStyle;
                    return;
                    
                case ElementPropertyIds.Size:
                    this.Size = value as CT_MarkerSize;
                    return;

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    return;

                case ElementPropertyIds.ExtLst:
                    // Stores the wrapper's inner list, or null if value is not a CT_ExtensionList.
                    this.ExtLst = (value as CT_ExtensionList)?.List;
                    return;
            
            }
        }
        
        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            System.Type t = this.GetType();
            if (null == t) 
                return base.ToString();
            
            return t.Name;
		}

        /// <summary>
        /// Val
        /// </summary>
        public bool? Val { get; set; }

        /// <summary>
        /// Returns true only when a val attribute was present and parsed. In every other case it
        /// returns false, with val set to false.
        /// </summary>
        internal static bool ReadBoolean(XmlPartManagerBase partManager, out bool val)
        {
            // Null means nothing usable was read, which separates an absent or invalid value from
            // an explicit false.
            bool? tempVal = null;

            val = false;

            // Reads the element the read manager is currently positioned on.
            List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();

            while (attrEnumerator.MoveNext())
            {
                AttributeValue attr = attrEnumerator.Current;

                QualifiedNameInfo qnInfo = attr.AttributeName;

                string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQN)
                {
                    #region val

                    case "val":
                        // Parse failures are swallowed, so an unparsable value is treated the same
                        // as a missing attribute.
                        try
                        {
                            tempVal = ST_OnOff.ParseBool(attr.Value);
                        }
                        catch
                        {
                        }
                        break;

                    #endregion //val
                }
            }

            // No usable value: report failure with val left false.
            if (tempVal == null)
                return false;

            #region Assign Return Values

            val = tempVal.Value;

            #endregion //Assign Return Values

            return true;
        }

        internal static void WriteBoolean(XmlPartManagerBase partManager, string elementName, bool value)
        {
            // Starts the element and leaves it open for the caller to close.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attributeValue = null;

            #region val
            {
                string attributeName = null;

                attributeName = "val";

                // Converts the bool to on/off attribute text, the inverse of ST_OnOff.ParseBool in
                // ReadBoolean.
                attributeValue = ST_OnOff.ToString(value);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            #endregion //val			
        }
    }
}
