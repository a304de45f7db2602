using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Adds the per-label and hidden-label lists on top of the shared data label settings.
    /// </summary>
    internal class CT_DataLabels : ChartExDataLabelBase, ISupportSetProperty
    {
        #region Constructors
        
        public CT_DataLabels()
		{
            // Both lists are created here and have private setters, so SetProperty can append
            // without null checks.
            this.DataLabels = new List<CT_DataLabel>();
            this.HiddenDataLabels = new List<CT_DataLabelHidden>();
		}

		#endregion //Constructors

        #region Public Properties

        /// <summary>
        /// (Data Label) Represents the labels visualized in the target plot.
        /// </summary>
        public List<CT_DataLabel> DataLabels
        {
            get;
            private set;
        }

        /// <summary>
        /// (Hidden Data Labels) Represents a collection of hidden data labels for the target plot. This flag is used to suppress individual data labels.
        /// </summary>
        public List<CT_DataLabelHidden> HiddenDataLabels
        {
            get;
            private set;
        }
		#endregion //Public Properties	

        #region Read/Write

        /// <summary>
        /// Returns a value indicating whether the reader is on an element whose name matches that of the
        /// serialized element for the type in which this is called. 
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_DataLabelPos? pos)
        {
            // pos stays null when the attribute is absent, so Write omits it on a round trip.
            pos = null;
            
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedAttributeName = attributeValue.AttributeName;
                
                switch (qualifiedAttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // (Data Label Position) Specifies the position of the data label for the whole chart. This position value is only valid for specific chart types. If the data label position is invalid for this chart type, the application should use some default value on interpretation. The possible values for this attribute are defined by the ST_DataLabelPos simple type (§21.2.2.46).
                    case "pos":
                        // An unrecognised position falls back to bestFit rather than throwing.
                        pos = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataLabelPos>(attributeValue.Value, ST_DataLabelPos.bestFit);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the properties of this element as attributes of the current element.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName
            ,ST_DataLabelPos? pos = null
            )
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
            
            string attributeStringValue = null;
            string attributeName = null;
            // (Data Label Position) Specifies the position of the data label for the whole chart. This position value is only valid for specific chart types. If the data label position is invalid for this chart type, the application should use some default value on interpretation. The possible values for this attribute are defined by the ST_DataLabelPos simple type (§21.2.2.46).
            if (pos.HasValue)
            {
                attributeName = "pos";
                attributeStringValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataLabelPos>(pos.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeStringValue);
            }

        }
        #endregion
        
        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Shared ids such as Visibility and ExtLst are consumed by the base class first, so
            // the cases below never see them.
            if (this.SetPropertyCore(propId, value))
            {
                // overrideHandled
                return;
            }
                                    
            switch (propId)
            {
            case ElementPropertyIds.DataLabel:
                // Labels are appended in document order; a value of the wrong type adds a null
                // entry.
                this.DataLabels.Add(value as CT_DataLabel);
                break;
            case ElementPropertyIds.DataLabelHidden:
                this.HiddenDataLabels.Add(value as CT_DataLabelHidden);
                break;
            default:
                break;
            }
        }
		#endregion //ISupportSetProperty Members
		
        #region Base Override Methods

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Override Methods
    }
}
