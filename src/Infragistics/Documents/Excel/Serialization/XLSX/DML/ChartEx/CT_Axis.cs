/*
 * Maps one chart axis element and its child content between XML and an object graph. A reader
 * fills each child slot by calling SetProperty with an ElementPropertyIds key, one call per child
 * element. The id and hidden attributes are handled separately: the static Read scans the current
 * element's attributes and returns them through out parameters, and the static Write starts an
 * element and emits them. Neither static method touches an instance, so the caller must copy
 * Read's results into Id and Hidden and pass the instance's values into Write.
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
    /// Holds the axis content as plain properties. Child objects arrive through SetProperty and
    /// attribute values through Read, so a freshly built instance has null children, an empty
    /// extension list, Id 0 and Hidden null until both paths have run.
    /// </summary>
    internal class CT_Axis : ISupportSetProperty
    {
        #region Constants
        /// <summary>
        /// Hidden is nullable and starts null, so this constant is never applied to an instance by
        /// this class. A null Hidden means the attribute was absent, and Write then omits it.
        /// </summary>
        internal const bool DefaultHidden = false;
        #endregion // Constants
    
        #region Member Vars
        private object itemField;
        private CT_AxisTitle titleField;
        private CT_AxisUnits unitsField;
        private CT_Gridlines majorGridlinesField;
        private CT_Gridlines minorGridlinesField;
        private CT_TickMarks majorTickMarksField;
        private CT_TickMarks minorTickMarksField;
        private CT_TickLabels tickLabelsField;
        private CT_NumberFormat numFmtField;
        /// <summary>
        /// The default of 0 is also the value Read reports when no id attribute is present, so an
        /// absent id and an explicit id="0" cannot be told apart after reading.
        /// </summary>
        private uint idField;
        /// <summary>
        /// There are three states: null means the hidden attribute was absent, and true or false
        /// means it was present with that parsed value.
        /// </summary>
        private System.Nullable<bool> hiddenField;
        #endregion // Member Vars

        #region Constructor
            public CT_Axis()
          {
              // The list is created here and has a private setter, so ExtLst is never null and
              // keeps the same list object for the instance's lifetime. SetProperty can therefore
              // append without a null check.
              this.ExtLst = new List<CT_Extension>();
          }
        #endregion // Constructor

        #region Properties
              /// <summary>
              /// Category and value scaling are separate properties. SetProperty fills whichever
              /// one matches the id it receives, and nothing here prevents both from being set.
              /// </summary>
              public CT_CategoryAxisScaling CatScaling { get; set; }
              public CT_ValueAxisScaling ValScaling { get; set; }
            public CT_AxisTitle Title
            {
                get
                {
                    return this.titleField;
                }
                set
                {
                    this.titleField = value;
                }
            }
            public CT_AxisUnits Units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }
            public CT_Gridlines MajorGridlines
            {
                get
                {
                    return this.majorGridlinesField;
                }
                set
                {
                    this.majorGridlinesField = value;
                }
            }
            public CT_Gridlines MinorGridlines
            {
                get
                {
                    return this.minorGridlinesField;
                }
                set
                {
                    this.minorGridlinesField = value;
                }
            }
            public CT_TickMarks MajorTickMarks
            {
                get
                {
                    return this.majorTickMarksField;
                }
                set
                {
                    this.majorTickMarksField = value;
                }
            }
            public CT_TickMarks MinorTickMarks
            {
                get
                {
                    return this.minorTickMarksField;
                }
                set
                {
                    this.minorTickMarksField = value;
                }
            }
            public CT_TickLabels TickLabels
            {
                get
                {
                    return this.tickLabelsField;
                }
                set
                {
                    this.tickLabelsField = value;
                }
            }
            public CT_NumberFormat NumFmt
            {
                get
                {
                    return this.numFmtField;
                }
                set
                {
                    this.numFmtField = value;
                }
            }
              /// <summary>
              /// Shape and text properties are filled only through the SpPr and TxPr cases of
              /// SetProperty.
              /// </summary>
              public CT_ShapeProperties_DML SpPr { get; set; }
              public CT_TextBody_DML TxPr { get; set; }
              /// <summary>
              /// Extensions accumulate in the order SetProperty receives them, and there is one
              /// entry per ExtLst call.
              /// </summary>
              public List<CT_Extension> ExtLst { get; private set; }
            /// <summary>
            /// A uint holds 0 to 4294967295, which is the same range uint.Parse accepts in Read.
            /// </summary>
            public uint Id
            {
                get
                {
                    return this.idField;
                }
                set
                {
                    this.idField = value;
                }
            }
            public System.Nullable<bool> Hidden
            {
                get
                {
                    return this.hiddenField;
                }
                set
                {
                    this.hiddenField = value;
                }
            }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                    public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // Each recognised id assigns one property, except ExtLst, which
                              // appends. Ids without a case fall through with no effect and no
                              // error; Id and Hidden have no case here and are set from Read's
                              // output. The "as" casts return null for a value of the wrong type,
                              // so a mismatched value clears the slot instead of throwing.
                              switch ( propId )
                              {
                                case ElementPropertyIds.CatScaling:
                                      {
                                          this.CatScaling = value as CT_CategoryAxisScaling;
                                          break;
                                      }

                                case ElementPropertyIds.Title:
                                      {
                                          this.Title = value as CT_AxisTitle;
                                          break;
                                      }

                                case ElementPropertyIds.ExtLst:
                                      {
                                          // A value that is not a CT_Extension is added as a null
                                          // entry, so the list count still grows by one per call.
                                          this.ExtLst.Add( value as CT_Extension );
                                          break;
                                      }

                                case ElementPropertyIds.Units:
                                      {
                                          this.Units = value as CT_AxisUnits;
                                          break;
                                      }

                                // Major and minor gridlines share the CT_Gridlines type, so only
                                // the property id decides which slot a gridlines object lands in.
                                // The same holds for the two tick-mark cases below.
                                case ElementPropertyIds.MajorGridlines:
                                      {
                                          this.MajorGridlines = value as CT_Gridlines;
                                          break;
                                      }

                                case ElementPropertyIds.MinorGridlines:
                                      {
                                          this.MinorGridlines = value as CT_Gridlines;
                                          break;
                                      }

                                case ElementPropertyIds.MajorTickMarks:
                                      {
                                          this.MajorTickMarks = value as CT_TickMarks;
                                          break;
                                      }

                                case ElementPropertyIds.MinorTickMarks:
                                      {
                                          this.MinorTickMarks = value as CT_TickMarks;
                                          break;
                                      }

                                case ElementPropertyIds.TickLabels:
                                      {
                                          this.TickLabels = value as CT_TickLabels;
                                          break;
                                      }

                                case ElementPropertyIds.NumFmt:
                                      {
                                          this.NumFmt = value as CT_NumberFormat;
                                          break;
                                      }

                                case ElementPropertyIds.SpPr:
                                      {
                                          this.SpPr = value as CT_ShapeProperties_DML;
                                          break;
                                      }

                                case ElementPropertyIds.TxPr:
                                      {
                                          this.TxPr = value as CT_TextBody_DML;
                                          break;
                                      }

                                case ElementPropertyIds.ValScaling:
                                      {
                                          // A repeated id overwrites the previous value for every
                                          // case except ExtLst, so the last child element read
                                          // wins.
                                          this.ValScaling = value as CT_ValueAxisScaling;
                                          break;
                                      }
                              }
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type's name, for example "CT_Axis", which shows the
                    // element type in a debugger without dumping its contents.
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods

                #region Read
                    /// <summary>
                    /// This requires the read manager to be positioned on the axis element, because
                    /// it reads CurrentElementAttributes. Results go only to the out parameters and
                    /// no instance is created.
                    /// </summary>
                    internal static void Read(
                        XmlPartManagerBase partManager,
                        out uint id,
                        out System.Nullable<bool> hidden )
                    {
                       
                        // Both out parameters get their defaults before the loop. An element with
                        // no attributes, or only unrecognised ones, therefore yields id 0 and
                        // hidden null.
                        id = 0U;
                        hidden = null;

                        // The explicit enumerator with Dispose in a finally block behaves like a
                        // foreach over the attribute list.
                        System.Collections.Generic.List<AttributeValue>.Enumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                AttributeValue attributeValue = enumerator.Current;
                                QualifiedNameInfo attributeName = attributeValue.AttributeName;
                                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                                // Names are compared after GetStrictQualifiedName resolves them.
                                // Unmatched names are skipped, and if a name repeats, the later
                                // value overwrites the earlier one.
                                if (strictQualifiedName == "id")
                                {
                                    // Parsing uses the invariant culture. For example, "3" gives
                                    // 3. "abc" throws FormatException, while "-1" or "4294967296"
                                    // throws OverflowException, and the exception leaves Read
                                    // after the finally block runs.
                                    id = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else if (strictQualifiedName == "hidden")
                                {
                                    // Wrapping the parsed value in a Nullable means a present
                                    // attribute always yields a non-null hidden, even when it
                                    // parses to false.
                                    hidden = new System.Nullable<bool>(ST_OnOff.ParseBool(attributeValue.Value));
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
                    /// This starts the element and writes its attributes but makes no end call, so
                    /// content written afterwards lands inside this element. Note that hidden comes
                    /// before id in the parameter list.
                    /// </summary>
                    internal static void Write(
                        XmlPartManagerBase partManager,
                        string elementName,
                        Nullable<bool> hidden,
                        uint id                        )
                    {
                        // The element name comes from the caller, so the same method serves any
                        // element name with this attribute layout.
                        partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

                        string item = null;
                        string attributeName = null;

                        
                        // A null hidden writes nothing, which keeps the round trip with Read:
                        // absent in, null out, absent again.
                        if (hidden.HasValue)
                        {
                            attributeName = "hidden";
                            item = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(hidden.Value);
                            partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                        }

                        // The id is written unconditionally, so a default Id of 0 produces id="0"
                        // rather than omitting the attribute.
                        attributeName = "id";
                        // The invariant culture keeps the digits free of any culture-specific
                        // formatting.
                        item = id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        partManager.XmlWriteManager.WriteAttribute(attributeName, item);
                    }
                #endregion // Write
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
