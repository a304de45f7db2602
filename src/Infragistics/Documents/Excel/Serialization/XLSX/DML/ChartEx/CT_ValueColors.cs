using System;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Specifies the colors to be used in the color gradient
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element contains a set of color definitions which shall be present within an associated color gradient. The color gradient for a
    /// particular set of formatting information, e.g. the color formatting per series may be defined in the parent clrMapOvd element.
    /// </para>
    /// </remarks>
    internal class CT_ValueColors : ISupportSetProperty
    {
        #region Private Members
        /// <summary>
        /// One solid color per gradient stop. The stops line up with Min, Mid and Max in
        /// CT_ValueColorPositions.
        /// </summary>
        private CT_SolidColorFillProperties minColorField;

        private CT_SolidColorFillProperties midColorField;

        private CT_SolidColorFillProperties maxColorField;
        #endregion //Private Members


        #region Properties

        #region MinColor

        /// <summary>
        /// Gets/sets the MinColor
        /// </summary>
        public CT_SolidColorFillProperties MinColor  
        {
            get { return this.minColorField; }

            set { this.minColorField = value; }
        }

        #endregion //MinColor    
            

        #region MidColor

        /// <summary>
        /// Gets/sets the MidColor
        /// </summary>
        public CT_SolidColorFillProperties MidColor  
        {
            get { return this.midColorField; }

            set { this.midColorField = value; }
        }

        #endregion //MidColor    
            

        #region MaxColor

        /// <summary>
        /// Gets/sets the MaxColor
        /// </summary>
        public CT_SolidColorFillProperties MaxColor  
        {
            get { return this.maxColorField; }

            set { this.maxColorField = value; }
        }

        #endregion //MaxColor    
            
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
        /// Each color is replaced by the latest child of that kind. A property id not handled here
        /// is ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.MaxColor:
                    this.MaxColor = value as CT_SolidColorFillProperties;
                    break;
                case ElementPropertyIds.MidColor:
                    this.MidColor = value as CT_SolidColorFillProperties;
                    break;
                case ElementPropertyIds.MinColor:
                    this.MinColor = value as CT_SolidColorFillProperties;
                    break;
            }
            
        }

        #endregion
    }
}
