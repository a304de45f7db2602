/*
 * Maps a number format element with two optional attributes, formatCode and sourceLinked, and no
 * child content. The static Read returns both attributes through out parameters, using null when
 * an attribute is absent. The static Write starts the element and emits only the attributes that
 * are not null, sourceLinked first. A caller copies Read's results into FormatCode and
 * SourceLinked and passes them back into Write.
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
    /// Nothing in this class fills its properties from XML; they are set from Read's out values by
    /// the caller.
    /// </summary>
    internal class CT_NumberFormat
    {
        #region Member Vars
        /// <summary>
        /// Null means the attribute was absent. An empty string is a present attribute and is
        /// written back as formatCode="".
        /// </summary>
        private string formatCodeField;
        /// <summary>
        /// There are three states: null when the attribute is absent, or true or false as parsed.
        /// </summary>
        private System.Nullable<bool> sourceLinkedField;
        #endregion // Member Vars

        #region Constructor
            public CT_NumberFormat()
          {
          }
        #endregion // Constructor

        #region Properties
            public string FormatCode
            {
                get
                {
                    return this.formatCodeField;
                }
                set
                {
                    this.formatCodeField = value;
                }
            }
            public System.Nullable<bool> SourceLinked
            {
                get
                {
                    return this.sourceLinkedField;
                }
                set
                {
                    this.sourceLinkedField = value;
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
                    /// This reads the attributes of the element the read manager is currently on.
                    /// Both out parameters are always assigned.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out string formatCode,
                        out System.Nullable<bool> sourceLinked )
                    {
                        // Both values start as null, so a missing attribute shows up as null
                        // rather than as an empty string or false.
                        formatCode = null;
                        sourceLinked = null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();

                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                if (strictQualifiedName == "formatCode")
                                {
                                    // The format code is kept as the raw attribute text, with no
                                    // parsing or trimming.
                                    formatCode = attributeValue.Value;
                                }
                                else if (strictQualifiedName == "sourceLinked")
                                {
                                    // The Nullable wrapper ensures a present sourceLinked always
                                    // has a value, even when it parses to false.
                                    sourceLinked = new System.Nullable<bool>(ST_OnOff.ParseBool(attributeValue.Value));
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
                    /// The parameter order, sourceLinked then formatCode, is the reverse of Read's
                    /// out parameters, so the arguments must be matched by name or position with
                    /// care. The element is started but not ended.
                    /// </summary>
                    internal static void Write(
                        XmlPartManagerBase partManager,
                        string elementName,
                        Nullable<bool> sourceLinked,
                        string formatCode                        )
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        
                        // A null sourceLinked writes nothing.
                        if (sourceLinked.HasValue)
                        {
                            attributeName = "sourceLinked";
                            item = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(sourceLinked.Value);
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                        // Only null is skipped. For example, formatCode "0.00" writes
                        // formatCode="0.00", and "" still writes formatCode="".
                        if (formatCode != null)
                        {
                            attributeName = "formatCode";
                            item = formatCode;
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }
                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
