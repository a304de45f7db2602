/*
 * Holds text content that can be given as text data or as a rich text body; SetProperty fills each
 * from its own child element.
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
    /// There is no constructor, so TxData and Rich start null until SetProperty sets them.
    /// </summary>
    internal class CT_Text : ISupportSetProperty
    {
              private object itemField;
              public CT_TextData TxData { get; set; }
              public CT_TextBody_DML Rich { get; set; }

        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                          public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // Each case fills its own property, and nothing clears the other
                              // one. If both child elements arrive, both properties are set. Any
                              // other id is ignored silently.
                              switch ( propId )
                              {
                                case ElementPropertyIds.TxData:
                                      {
                                          this.TxData = value as CT_TextData;
                                          break;
                                      }

                                case ElementPropertyIds.Rich:
                                      {
                                          this.Rich = value as CT_TextBody_DML;
                                          break;
                                      }
                              }
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type name, "CT_Text".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
