/*
 * Holds the parsed properties of a chart surface element: thickness, shape properties, picture
 * options and extensions. Each is filled in as the reader passes child elements to SetProperty.
 * There is no shared group, so nothing is forwarded and unknown ids are simply ignored.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal class CT_Surface : ISupportSetProperty
    {
        #region Private members

        /// <summary>
        /// Thickness is held as a CT_UnsignedInt element object, not a number; it stays null until
        /// SetProperty receives a Thickness id.
        /// </summary>
        private CT_UnsignedInt thicknessField;
        private CT_ShapeProperties_DML spPrField;
        private CT_PictureOptions pictureOptionsField;
        private List<CT_Extension> extLstField;
        #endregion //Private members

        #region Construction

        public CT_Surface()
        {
        }
        #endregion //Construction

        #region Properties (public)

        public CT_UnsignedInt Thickness
        {
            get { return thicknessField; }
            set { thicknessField = value; }
        }		
        
        public CT_ShapeProperties_DML SpPr
        {
            get { return spPrField; }
            set { spPrField = value; }
        }		
        
        public CT_PictureOptions PictureOptions
        {
            get { return pictureOptionsField; }
            set { pictureOptionsField = value; }
        }		
        
        public List<CT_Extension> ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }
        #endregion //Properties (public)

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids other than the four handled here match no case and are ignored without error.
            switch (propId)
            {
                // Each element is single-valued, so a repeated one overwrites the earlier value,
                // and a value of another type is stored as null because of the as casts.
                case ElementPropertyIds.Thickness:
                    this.Thickness = value as CT_UnsignedInt;
                    break;
                    
                    
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                    
                    
                case ElementPropertyIds.PictureOptions:
                    this.PictureOptions = value as CT_PictureOptions;
                    break;
                    
                    
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
                    break;
            }
        }
        #endregion // ISupportSetProperty Members

        #region Override Methods

        public override string ToString()
        {
            Type thisType = this.GetType();
            // Returns the runtime type name, for example "CT_Surface".
            return thisType != null ? thisType.Name : base.ToString();
        }
        #endregion // Override Methods
    }
}
