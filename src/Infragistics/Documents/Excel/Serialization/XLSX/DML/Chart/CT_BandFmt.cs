using System;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_BandFmt
    /// </summary>
    internal class CT_BandFmt : ISupportSetProperty
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_BandFmt()
        {
        }
        #endregion Constructors

        #region Public Properties

        #region Idx

        private CT_UnsignedInt idxField;

        public CT_UnsignedInt Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }

        #endregion


        #region SpPr

        private CT_ShapeProperties_DML spPrField;

        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }

        #endregion



        #endregion Public Properties
        #region ISupportSetProperty Members

        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="propId">The prop id.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids other than Idx and SpPr are ignored.
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
            }
        }
        
	    #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type me = this.GetType();
            if (me == null) return base.ToString();
            return me.Name;
        }

        #endregion
    }
}
