/*
 * Maps a statistics element whose only content is an optional quartileMethod attribute. The static
 * Read returns the method through an out parameter, or null when the attribute is absent. The
 * static Write starts the element and emits quartileMethod only when a value is given. The class
 * does not take child content through SetProperty.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// The single property is set from Read's out value by the caller, not by this class.
    /// </summary>
    internal class CT_Statistics
    {
        #region Member Vars
        /// <summary>
        /// Null stands for an absent quartileMethod attribute, on both the read and the write side.
        /// </summary>
        private System.Nullable<ST_QuartileMethod> quartileMethodField;
        #endregion // Member Vars

        #region Constructor
            public CT_Statistics()
          {
          }
        #endregion // Constructor

        #region Properties
            public System.Nullable<ST_QuartileMethod> QuartileMethod
            {
                get
                {
                    return this.quartileMethodField;
                }
                set
                {
                    this.quartileMethodField = value;
                }
            }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
            #endregion // Public Methods

            #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
                #region Read
                    /// <summary>
                    /// Only quartileMethod is looked at among the current element's attributes.
                    /// Others are skipped.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out System.Nullable<ST_QuartileMethod> quartileMethod )
                    {
                        // The out value starts as null, so an element without the attribute
                        // reports no quartile method.
                        quartileMethod = null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                if (strictQualifiedName == "quartileMethod")
                                {
                                    // The parsed value is wrapped in a Nullable, so a present
                                    // attribute always gives a value. A repeated attribute is
                                    // overwritten by its later occurrence.
                                    quartileMethod = new System.Nullable<ST_QuartileMethod>(XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_QuartileMethod>(attributeValue.Value, ST_QuartileMethod.inclusive));
                                }
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }
                    }
                #endregion // Read

                #region Write
                    /// <summary>
                    /// The parameter defaults to null, which writes a bare element. The element is
                    /// left open for the caller to finish.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      string elementName,
                      ST_QuartileMethod? quartileMethod = null)
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // A null value skips the attribute, matching Read's null for an absent
                        // attribute.
                        if (quartileMethod.HasValue)
                        {
                            attributeName = "quartileMethod";
                            // GetEnumAttributeString produces the attribute text and is the
                            // counterpart of the parse call in Read.
                            item = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_QuartileMethod>(quartileMethod.Value);
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
