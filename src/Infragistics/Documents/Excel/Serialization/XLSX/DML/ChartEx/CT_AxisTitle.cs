/*
 * Models an axis title whose content handling lives entirely in ChartExTitleBase. SetProperty adds
 * nothing of its own and passes every call to the base class's SetPropertyCore.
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
    /// This declares no fields or properties of its own, so all state comes from ChartExTitleBase.
    /// </summary>
    internal class CT_AxisTitle : ChartExTitleBase, ISupportSetProperty
    {
        #region Constructor
            public CT_AxisTitle()
          {
          }
        #endregion // Constructor

        #region Properties
        #endregion // Properties
    
        #region Methods
            #region Public Methods
                //  ISupportSetProperty Members.
                            public void SetProperty( ElementPropertyIds propId, Object value )
                          {
                            // Which ids are accepted, and what happens for unknown ones, is
                            // decided by SetPropertyCore in the base class.
                            this.SetPropertyCore( propId, value );
                          }
                      #endregion // Public Methods

                      #region Private Methods
                //  ToString
                override public String ToString( )
                {
                    // This returns the runtime type name, here "CT_AxisTitle".
                    Type thisType = this.GetType();

                    return thisType != null ? thisType.Name : base.ToString();
                }
            #endregion // Private Methods

            #region XmlReader/Writer Methods
            #endregion // XmlReader/Writer Methods
        #endregion // Methods
    }
}
