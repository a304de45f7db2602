/*
 * Maps a category axis scaling element whose only content is an optional gapWidth attribute. The
 * class does not implement ISupportSetProperty, so no child content is routed into it. The static
 * Read returns the gap width through an out parameter, and the static Write starts the element and
 * writes gapWidth only when it is not null.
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
    /// The only state is GapWidth, and nothing in this class fills it from XML, so a caller must
    /// copy Read's out value into it.
    /// </summary>
    internal class CT_CategoryAxisScaling
    {
        #region Member Vars
        /// <summary>
        /// Read assigns null to this type, so it is a reference type. Null stands for an absent
        /// gapWidth attribute.
        /// </summary>
        private ST_GapWidthRatio gapWidthField;
        #endregion // Member Vars

        #region Constructor
            public CT_CategoryAxisScaling()
          {
          }
        #endregion // Constructor

        #region Properties
            public ST_GapWidthRatio GapWidth
            {
                get
                {
                    return this.gapWidthField;
                }
                set
                {
                    this.gapWidthField = value;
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
                    /// This inspects the attributes of the element the read manager is currently
                    /// on. Every attribute except gapWidth is skipped.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out ST_GapWidthRatio gapWidth )
                    {
                        // With no gapWidth attribute, the out value stays null.
                        gapWidth = null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                if (strictQualifiedName == "gapWidth")
                                {
                                    // Converting the text is left to ST_GapWidthRatio.Parse. If
                                    // the attribute appears more than once, the later value wins.
                                    gapWidth = ST_GapWidthRatio.Parse(attributeValue.Value);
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
                    /// The gapWidth parameter is optional, so omitting it writes a bare element.
                    /// The element is left open for the caller.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      string elementName,
                      ST_GapWidthRatio gapWidth = null)
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // A null gap width means no attribute is written, matching Read's null for
                        // an absent attribute.
                        if (gapWidth != null)
                        {
                            attributeName = "gapWidth";
                            // ToXLSX produces the attribute text, the counterpart of
                            // ST_GapWidthRatio.Parse in Read.
                            item = gapWidth.ToXLSX();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
