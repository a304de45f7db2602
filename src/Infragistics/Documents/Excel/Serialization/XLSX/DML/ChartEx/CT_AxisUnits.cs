/*
 * Maps an axis units element. Its optional label child and its extensions arrive through
 * SetProperty, while its single unit attribute goes through the static Read and Write. Read
 * returns the unit through an out parameter instead of storing it, so the caller must assign it to
 * Unit. Write starts the element and emits the unit only when one is given.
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
    /// UnitsLabel and ExtLst are filled by SetProperty. Unit is filled only by whoever copies
    /// Read's out value into it.
    /// </summary>
    internal class CT_AxisUnits : ISupportSetProperty
    {
        #region Member Vars
        private CT_AxisUnitsLabel unitsLabelField;
        /// <summary>
        /// A null value means the unit attribute was absent. Read and Write both use null for that
        /// case.
        /// </summary>
        private System.Nullable<ST_AxisUnit> unitField;
        #endregion // Member Vars

        #region Constructor
            public CT_AxisUnits()
          {
              // The list exists from construction and has a private setter, so SetProperty can
              // append at any time.
              this.ExtLst = new List<CT_Extension>();
          }
        #endregion // Constructor

        #region Properties
            public CT_AxisUnitsLabel UnitsLabel
            {
                get
                {
                    return this.unitsLabelField;
                }
                set
                {
                    this.unitsLabelField = value;
                }
            }
              public List<CT_Extension> ExtLst { get; private set; }
            /// <summary>
            /// SetProperty has no case for this property. It is populated only from Read's out
            /// value.
            /// </summary>
            public System.Nullable<ST_AxisUnit> Unit
            {
                get
                {
                    return this.unitField;
                }
                set
                {
                    this.unitField = value;
                }
            }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                    public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // There are two cases. Any other id is ignored silently, and a value
                              // of the wrong type becomes null through the "as" cast.
                              switch ( propId )
                              {
                                case ElementPropertyIds.UnitsLabel:
                                      {
                                          this.UnitsLabel = value as CT_AxisUnitsLabel;
                                          break;
                                      }

                                case ElementPropertyIds.ExtLst:
                                      {
                                          // Each call appends one entry, in arrival order; a
                                          // non-extension value is appended as null.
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
                    // This returns the runtime type name, "CT_AxisUnits".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods

                #region Read
                    /// <summary>
                    /// This reads only the unit attribute of the element the read manager currently
                    /// sits on. Other attributes are ignored.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out System.Nullable<ST_AxisUnit> unit )
                    {
                        // The out value starts as null, so an element without a unit attribute
                        // reports no unit.
                        unit = null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                // If unit appears more than once, the later value overwrites the
                                // earlier one.
                                if (strictQualifiedName == "unit")
                                {
                                    // The parsed enum is wrapped in a Nullable, so a present
                                    // attribute always yields a value and only an absent attribute
                                    // yields null.
                                    unit = new System.Nullable<ST_AxisUnit>(XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AxisUnit>(attributeValue.Value, ST_AxisUnit.hundreds));
                                }
                            }
                        }
                        finally
                        {
                            // Disposing in finally releases the enumerator even when parsing
                            // throws.
                            enumerator.Dispose();
                        }
                    }
                #endregion // Read

                #region Write
                    /// <summary>
                    /// The unit parameter defaults to null, so calling with just the part manager
                    /// and a name writes a bare element. The element is started here but not ended.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      string elementName,
                      ST_AxisUnit? unit = null)
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // A null unit means the attribute is omitted, mirroring how Read reports
                        // an absent attribute as null.
                        if (unit.HasValue)
                        {
                            attributeName = "unit";
                            // The enum value is turned into attribute text by
                            // GetEnumAttributeString, the counterpart of the parse call in Read.
                            item = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AxisUnit>(unit.Value);
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
