/*
 * Represents a formula element: a text value plus a direction that defaults to col. Read takes the
 * direction from the element's dir attribute and the text from the element's value, and returns a
 * new instance. Write starts the element and emits dir only for the row direction, so the default
 * col never appears in the output and is restored by Read's own col default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Dir defaults to col through the constructor and Value starts null. Both properties are set
    /// by Read.
    /// </summary>
    internal class CT_Formula
    {
        #region Constructor
            public CT_Formula()
          {
              // This matches the default Read uses when dir is absent, so a new instance and a
              // parsed element without dir agree.
              this.Dir = ST_FormulaDirection.col;
          }
        #endregion // Constructor

        #region Properties
              public ST_FormulaDirection Dir { get; set; }
              /// <summary>
              /// This holds the element's text content, as taken from CurrentElementValue in Read.
              /// </summary>
              public string Value { get; set; }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
            #endregion // Public Methods

            #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // Only the row direction adds a suffix. With col, DirStr stays null and
                    // string.Format prints nothing for it. For example, Value "A1" with row gives
                    // "Value='A1'; (row)", and with col it gives "Value='A1'".
                    string DirStr = null;

                    if ( this.Dir == ST_FormulaDirection.row )
                        DirStr = "; (row)";

                    return string.Format("Value='{0}'{1}", this.Value, DirStr);
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
                #region Read

                    /// <summary>
                    /// Reads the formula's attributes and value from the current element.
                    /// </summary>
                    internal static CT_Formula Read(XmlPartManagerBase partManager)
                    {
                        ST_FormulaDirection dir;
                        // The attributes and the text both come from the current element of the
                        // read manager, so the reader must be positioned on the formula element
                        // for both calls.
                        CT_Formula.Read(partManager, out dir);

                        string sVal = partManager.XmlReadManager.CurrentElementValue;

                        CT_Formula formula = new CT_Formula();
                        formula.Dir = dir;
                        formula.Value = sVal;

                        return formula;
                    }
                #endregion // Read

                #region Read (various overloads :)
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out ST_FormulaDirection dir)
                    {
                        // The direction starts as col, so an element without dir is read as col.
                        dir = ST_FormulaDirection.col;

                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                // Any other attribute is skipped, and if dir appears more than
                                // once, the later value wins.
                                if (strictQualifiedName == "dir")
                                {
                                    dir = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FormulaDirection>(attributeValue.Value, ST_FormulaDirection.col);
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
                    /// Unlike the other Write methods here, the direction comes before the element
                    /// name. This starts the element and may add dir, but it does not write Value
                    /// and does not end the element.
                    /// </summary>
                    internal static void Write(
                      XmlPartManagerBase partManager,
                      ST_FormulaDirection dir,
                      string elementName)
                    {
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;
                        // Only row is written. Col is omitted because Read falls back to col when
                        // dir is missing, so both directions round-trip.
                        if (dir == ST_FormulaDirection.row)
                        {
                            attributeName = "dir";
                            // The name comes from the enum's ToString, so the written text is the
                            // member name "row".
                            item = dir.ToString();
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
