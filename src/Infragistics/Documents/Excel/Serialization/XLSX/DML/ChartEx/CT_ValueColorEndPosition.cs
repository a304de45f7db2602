using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Defines the location of a color at the end of a 2 or 3 color gradient
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Defines the location of a color at the end of a 2 or 3 color gradient
    /// </para>
    /// </remarks>
    internal class CT_ValueColorEndPosition : ISupportSetProperty
    {
        #region Properties

        #region ExtremeValue

        /// <summary>
        /// Gets/sets the ExtremeValue
        /// </summary>
        public CT_ExtremeValueColorPosition ExtremeValue { get; set; } 
        #endregion //ExtremeValue    
            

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

        /// <summary>
        /// Only the type name is returned, so the text shows no position values.
        /// </summary>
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
        /// An end position holds one of three kinds: extreme value, number or percent. SetProperty
        /// sets whichever child arrives, and a value of the wrong type becomes null.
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
                case ElementPropertyIds.ExtremeValue:
                    this.ExtremeValue = value as CT_ExtremeValueColorPosition;
                    break;
            }
            
        }

        #endregion
    }
}
