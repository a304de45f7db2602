/*
 * Maps a tick marks element with an optional type attribute and a list of extensions. Extensions
 * arrive through SetProperty, while the type goes through the static Read, which returns it
 * through an out parameter. The caller must copy that value into Type. The static Write starts the
 * element and emits type only when it has a value.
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
    /// Type starts null and ExtLst starts as an empty list.
    /// </summary>
    internal class CT_TickMarks : ISupportSetProperty
    {
        #region Member Vars
        /// <summary>
        /// Null means the type attribute was absent. Read and Write use the same convention.
        /// </summary>
        private ST_TickMarksType? typeField;
        #endregion // Member Vars

        #region Constructor
            public CT_TickMarks()
          {
              // The list is created here and has a private setter, so it is never null.
              this.ExtLst = new List<CT_Extension>();
          }
        #endregion // Constructor

        #region Properties
            public List<CT_Extension> ExtLst { get; private set; }
            /// <summary>
            /// SetProperty has no case for this property. It is populated only from Read's out
            /// value.
            /// </summary>
            public ST_TickMarksType? Type
            {
                get
                {
                    return this.typeField;
                }
                set
                {
                    this.typeField = value;
                }
            }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                    public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // ExtLst is the only handled id: each call appends one entry, or
                              // null for a non-extension value. Every other id is ignored
                              // silently.
                              switch ( propId )
                              {

                                case ElementPropertyIds.ExtLst:
                                      {
                                          this.ExtLst.Add( value as CT_Extension );
                                          break;
                                      }
                              }
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type name, "CT_TickMarks".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods

                #region Read
                    /// <summary>
                    /// This reads only the type attribute of the element the read manager is
                    /// currently on.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out ST_TickMarksType? type )
                    {
                        // The out value starts as null, so a missing type attribute yields null.
                        type = null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                if (strictQualifiedName == "type")
                                {
                                    // A present attribute always yields a value, because the parse
                                    // result is wrapped in a Nullable. If the attribute repeats,
                                    // the later value overwrites the earlier one.
                                    type = new ST_TickMarksType?(XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TickMarksType>(attributeValue.Value, ST_TickMarksType._in));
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
                    /// Type is optional and defaults to null, which gives a bare element. The
                    /// element is started but not ended here.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      string elementName,
                      ST_TickMarksType? type = null)
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // A null type omits the attribute, mirroring Read's null for an absent
                        // attribute.
                        if (type.HasValue)
                        {
                            attributeName = "type";
                            item = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TickMarksType>(type.Value);
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
