/*
 * Maps a value axis scaling element with four optional attributes: max, min, majorUnit and
 * minorUnit. The parameterless-style Read calls the out-parameter overload and copies its four
 * results into a new instance, so callers can get either a finished object or the raw values.
 * Write starts the element and emits each attribute only when it is not null, in the order
 * majorUnit, max, min, minorUnit. A null property means the attribute was absent, and nothing is
 * written for it.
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
    /// The class has no SetProperty, and its four properties come only from the Read methods or
    /// from direct assignment.
    /// </summary>
    internal class CT_ValueAxisScaling
    {
        #region Member Vars
        /// <summary>
        /// Read assigns null to these fields, so they are reference types. Null stands for an
        /// absent attribute, and a present one holds whatever ST_DoubleOrAutomatic.Parse produced.
        /// </summary>
        private ST_DoubleOrAutomatic maxField;
        private ST_DoubleOrAutomatic minField;
        /// <summary>
        /// The major and minor units follow the same rule: null when the attribute is absent.
        /// </summary>
        private ST_ValueAxisUnit majorUnitField;
        private ST_ValueAxisUnit minorUnitField;
        #endregion // Member Vars

        #region Constructor
            public CT_ValueAxisScaling()
          {
          }
        #endregion // Constructor

        #region Properties
              public ST_DoubleOrAutomatic Max
              { 
                  get
                  {
                      return this.maxField;
                  }
                  set
                  {
                      this.maxField = value;
                  }
              }

              public ST_DoubleOrAutomatic Min
              { 
                  get
                  {
                      return this.minField;
                  }
                  set
                  {
                      this.minField = value;
                  }
              }

              public ST_ValueAxisUnit MajorUnit
              { 
                  get
                  {
                      return this.majorUnitField;
                  }
                  set
                  {
                      this.majorUnitField = value;
                  }
              }

              public ST_ValueAxisUnit MinorUnit
              { 
                  get
                  {
                      return this.minorUnitField;
                  }
                  set
                  {
                      this.minorUnitField = value;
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
                    /// Reads the scaling attributes of the current element into a new instance.
                    /// </summary>
                    internal static CT_ValueAxisScaling Read(XmlPartManagerBase partManager)
                    {
                        // The locals receive the overload's out values before the object exists.
                        ST_DoubleOrAutomatic max;
                        ST_DoubleOrAutomatic min;
                        ST_ValueAxisUnit majorUnit;
                        ST_ValueAxisUnit minorUnit;
                        // This overload always assigns all four outputs, so every local is set
                        // even for an element with no attributes.
                        CT_ValueAxisScaling.Read(partManager, out max, out min, out majorUnit, out minorUnit);

                        // The new object takes all four values, including nulls, so absent
                        // attributes remain null on the result.
                        CT_ValueAxisScaling obj = new CT_ValueAxisScaling();
                        obj.Max = max;
                        obj.Min = min;
                        obj.MajorUnit = majorUnit;
                        obj.MinorUnit = minorUnit;

                        return obj;
                    }
                #endregion // Read

                #region Read (various overloads :)
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out ST_DoubleOrAutomatic max,
                        out ST_DoubleOrAutomatic min,
                        out ST_ValueAxisUnit majorUnit,
                        out ST_ValueAxisUnit minorUnit )
                    {
                        // All four start as null, so any attribute that does not appear stays
                        // null.
                        max = null;
                        min = null;
                        majorUnit= null;
                        minorUnit= null;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                // Each attribute is matched against the four names in turn.
                                // Unknown names are skipped, and a repeated name keeps its later
                                // value.
                                if (strictQualifiedName == "max")
                                {
                                    // Max and min both go through ST_DoubleOrAutomatic.Parse, and
                                    // how the text is interpreted is decided there.
                                    max = ST_DoubleOrAutomatic.Parse(attributeValue.Value);
                                }
                                else if (strictQualifiedName == "min")
                                {
                                    min = ST_DoubleOrAutomatic.Parse(attributeValue.Value);
                                }
                                else if (strictQualifiedName == "majorUnit")
                                {
                                    // Major and minor units both go through
                                    // ST_ValueAxisUnit.Parse.
                                    majorUnit = ST_ValueAxisUnit.Parse(attributeValue.Value);
                                }
                                else if (strictQualifiedName == "minorUnit")
                                {
                                    minorUnit = ST_ValueAxisUnit.Parse(attributeValue.Value);
                                }
                            }
                        }
                        finally
                        {
                            // The enumerator is disposed in finally, so it is released even if one
                            // of the Parse calls throws.
                            enumerator.Dispose();
                        }
                    }
                #endregion // Read

                #region Write
                    /// <summary>
                    /// Every value is optional, so callers can pass only the ones they have by
                    /// name. The parameter order matches the order in which attributes are written.
                    /// The element is started but not ended here.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      string elementName,
                      ST_ValueAxisUnit majorUnit = null,
                      ST_DoubleOrAutomatic max = null,
                      ST_DoubleOrAutomatic min = null,
                      ST_ValueAxisUnit minorUnit = null)
                    {
                        // The element name is supplied by the caller. The attributes that follow
                        // belong to this element.
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // Each attribute is written only when its value is not null. For example,
                        // passing only max and min writes those two attributes, in that order, and
                        // nothing else.
                        if (majorUnit != null)
                        {
                            attributeName = "majorUnit";
                            // ToXLSX produces the attribute text, the counterpart of
                            // ST_ValueAxisUnit.Parse in Read.
                            item = majorUnit.ToXLSX();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }
                        if (max != null)
                        {
                            attributeName = "max";
                            // ToXLSX on ST_DoubleOrAutomatic is the counterpart of its Parse in
                            // Read.
                            item = max.ToXLSX();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }
                        if (min != null)
                        {
                            attributeName = "min";
                            item = min.ToXLSX();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }
                        // Minor unit is written last, after min, following the parameter order.
                        if (minorUnit != null)
                        {
                            attributeName = "minorUnit";
                            item = minorUnit.ToXLSX();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
