/*
 * Maps a gridlines element whose content is only shape properties and extensions, both filled
 * through SetProperty. The class has no attributes and no static Read or Write.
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
    /// SpPr starts null and ExtLst starts as an empty list.
    /// </summary>
    internal class CT_Gridlines : ISupportSetProperty
    {
        #region Constructor
            public CT_Gridlines()
          {
              // The list is created up front and has a private setter, so SetProperty can always
              // append to it.
              this.ExtLst = new List<CT_Extension>();
          }
        #endregion // Constructor

        #region Properties
              public CT_ShapeProperties_DML SpPr { get; set; }
              public List<CT_Extension> ExtLst { get; private set; }
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                          public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                              // There are two cases. ExtLst appends one entry per call and SpPr
                              // replaces the previous value; any other id is ignored silently.
                              switch ( propId )
                              {

                                case ElementPropertyIds.ExtLst:
                                      {
                                          this.ExtLst.Add( value as CT_Extension );
                                          break;
                                      }

                                case ElementPropertyIds.SpPr:
                                      {
                                          this.SpPr = value as CT_ShapeProperties_DML;
                                          break;
                                      }
                              }
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type name, "CT_Gridlines".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
