using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Defines the location of a color in the middle of a 3 color gradient
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Defines the location of a color in the middle of a 3 color gradient
    /// </para>
    /// </remarks>
    internal class CT_ValueColorMiddlePosition : ISupportSetProperty
    {
        #region Properties

        #region Number

        /// <summary>
        /// Gets/sets the Number
        /// </summary>
        public CT_NumberColorPosition Number { get; set; } 
        #endregion //Number    

        #region Percent

        /// <summary>
        /// Gets/sets the Percent
        /// </summary>
        public CT_PercentageColorPosition Percent { get; set; } 
        #endregion //Percent    

        #endregion //Properties

        #region ToString

        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
                return type.Name;

            return base.ToString();
        }

        #endregion //ToString

        #region ISupportSetProperty Members

        /// <summary>
        /// A middle color stop is placed either by a number or by a percent. Whichever is set here
        /// is kept, and a value of the wrong type becomes null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Number:
                    this.Number = value as CT_NumberColorPosition;
                    break;
                case ElementPropertyIds.Percent:
                    this.Percent = value as CT_PercentageColorPosition;
                    break;
            }
            
        }

        #endregion
    }
}
