namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.15 CT_GvmlPictureNonVisual (Diagram Picture Non-Visual Properties) 
    /// This element specifies the non-visual properties which are associated with a picture
    /// within a drawing on the slide.
    /// </summary>
    internal class CT_GvmlPictureNonVisual : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Non-Visual Diagram Drawing Properties
        /// This element specifies the set of non-visual diagram drawing properties which are applied to this diagram. These
        /// properties can involve metadata about the drawing, identification of the shape for external functions, etc.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps cNvPrField;

        /// <summary>
        /// Non-Visual Picture Drawing Properties
        /// This element specifies the set of non-visual picture drawing properties which are applied to this picture. These
        /// consist of properties such as locked aspect ratio, etc.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualPictureProperties cNvPicPrField;

        /// <summary>
        /// Both fields start null until SetProperty or the setters fill them.
        /// </summary>
        public CT_GvmlPictureNonVisual()
        {
        }

        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps CNvPr
        {
            get { return cNvPrField; }
            set { cNvPrField = value; }
        }

        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualPictureProperties CNvPicPr
        {
            get { return cNvPicPrField; }
            set { cNvPicPrField = value; }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// Each id maps to one property. A wrong-typed value becomes null through the "as" cast,
        /// and other ids are ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvPr:
                    this.CNvPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvPicPr:
                    this.CNvPicPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualPictureProperties;
                    break;
            }
        }
        #endregion // ISupportSetProperty members

        /// <summary>
        /// Returns the runtime type name for debugging.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }
}
