using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Shared settings for data label elements; derived types call SetPropertyCore first and handle
    /// only their own children when it returns false.
    /// </summary>
    internal class ChartExDataLabelBase
    {        
        #region Constructors
        
        public ChartExDataLabelBase()
		{
            // ExtLst has a private setter and starts empty so SetPropertyCore can always append to
            // it.
            this.ExtLst = new List<CT_Extension>();
		}
		#endregion //Constructors

        #region Public Properties
        
        public CT_NumberFormat NumFmt
        {
            get;
            set;
        }
        
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }
        
        public CT_TextBody_DML TxPr
        {
            get;
            set;
        }
        
        public CT_DataLabelVisibilities Visibility
        {
            get;
            set;
        }
        
        public String Separator
        {
            get;
            set;
        }
        
        public List<CT_Extension> ExtLst
        {
            get;
            private set;
        }
        
        /// <summary>
		/// (Data Label Position) Specifies the position of the data label for the whole chart. This position value is only valid for specific chart types. If the data label position is invalid for this chart type, the application should use some default value on interpretation. The possible values for this attribute are defined by the ST_DataLabelPos simple type (§21.2.2.46).
        /// </summary>
        public ST_DataLabelPos? Pos
        {
            get;
            set;
        }

        #endregion //Public Properties	

        #region ISupportSetProperty Members

        /// <summary>
        /// Returns true only for the ids handled here, so a derived SetProperty can stop; any other
        /// id returns false and nothing changes.
        /// </summary>
        public bool SetPropertyCore(ElementPropertyIds propId, object value)
        {
            bool overrideHandled = false;
            switch (propId)
            {
                case ElementPropertyIds.NumFmt:
                    this.NumFmt = value as CT_NumberFormat;
                    overrideHandled = true;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    overrideHandled = true;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    overrideHandled = true;
                    break;
                case ElementPropertyIds.Visibility:
                    this.Visibility = value as CT_DataLabelVisibilities;
                    overrideHandled = true;
                    break;
                case ElementPropertyIds.Separator:
                    // A value that is not a string stores null instead of throwing.
                    this.Separator = value as string;
                    overrideHandled = true;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
                    overrideHandled = true;
                    break;
                default:
                    break;
            }
            return overrideHandled;
        }
		#endregion //ISupportSetProperty Members
		
        
    }
}
