/*
 * Holds the label shown for axis units: its text, its shape and text formatting, and extensions.
 * All of this is filled through SetProperty, one call per child element. The class has no
 * attributes and no static Read or Write.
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
    /// Every property starts null except ExtLst, which starts as an empty list.
    /// </summary>
    internal class CT_AxisUnitsLabel : ISupportSetProperty
    {
        #region Constructor
            public CT_AxisUnitsLabel()
          {
              // The list is created up front so the ExtLst case in SetProperty never finds it
              // null.
              this.ExtLst = new List<CT_Extension>();
          }
        #endregion // Constructor

        #region Properties
              /// <summary>
              /// The text content is a CT_Text, which may hold data or rich text.
              /// </summary>
              public CT_Text Tx { get; set; }
              public CT_ShapeProperties_DML SpPr { get; set; }
              public CT_TextBody_DML TxPr { get; set; }
              public List<CT_Extension> ExtLst { get; private set; }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                          public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // There are four cases. Unlisted ids are ignored, and a value of the
                              // wrong type sets the slot to null through the "as" cast.
                              switch ( propId )
                              {
                                case ElementPropertyIds.Tx:
                                      {
                                          this.Tx = value as CT_Text;
                                          break;
                                      }

                                case ElementPropertyIds.ExtLst:
                                      {
                                          // This appends rather than replaces, so several
                                          // extension elements are all kept, in arrival order.
                                          this.ExtLst.Add( value as CT_Extension );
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
                              }
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type name, "CT_AxisUnitsLabel".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
