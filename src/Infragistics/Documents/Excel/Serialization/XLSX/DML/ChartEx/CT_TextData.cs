/*
 * Holds text data made of a formula part F and a plain value part V, each filled through
 * SetProperty from its own child element.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Both properties start null and are independent of each other, so either, both or neither may
    /// be set.
    /// </summary>
    internal class CT_TextData : ISupportSetProperty
    {
        #region Constructor
            public CT_TextData()
          {
          }
        #endregion // Constructor

        #region Properties
              /// <summary>
              /// F is a CT_Formula, whose own Read builds it from an element's dir attribute and
              /// text.
              /// </summary>
              public CT_Formula F { get; set; }
              public string V { get; set; }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                          public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // There are two cases, and any other id is ignored silently.
                              switch ( propId )
                              {
                                case ElementPropertyIds.F:
                                      {
                                          this.F = value as CT_Formula;
                                          break;
                                      }

                                case ElementPropertyIds.V:
                                      {
                                          // The "as string" cast gives null for a non-string
                                          // value, so passing anything other than a string clears
                                          // V.
                                          this.V = value as string;
                                          break;
                                      }
                              }
                          }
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
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
