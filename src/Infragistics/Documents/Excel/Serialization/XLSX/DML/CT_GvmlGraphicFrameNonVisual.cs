namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.21 CT_GvmlGraphicFrameNonVisual (Diagram Graphic Frame Non-Visual Properties) 
    /// This element specifies the non-visual properties for the diagram graphic frame. These properties are to be used by the
    /// generating application to determine how certain properties are to be altered for this diagram graphic frame. These
    /// properties include non-visual shape properties such as an id and name for the graphic frame, an identification of its
    /// purpose so a custom application such as a search engine could determine the purpose of this graphic frame, etc.
    /// </summary>
    internal class CT_GvmlGraphicFrameNonVisual :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps cNvPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGraphicFrameProperties cNvGraphicFramePrField;

        #region Constructor

        /// <summary>
        /// Both fields start null until SetProperty or the setters fill them.
        /// </summary>
        public CT_GvmlGraphicFrameNonVisual()
        {
        }

        #endregion // Constructor

        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps CNvPr
        {
            get { return cNvPrField; }
            set { cNvPrField = value; }
        }

        /// <summary>
        /// Non Visual Graphic Frame Drawing Properties
        /// This element specifies the non-visual drawing properties of the graphic frame.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGraphicFrameProperties CNvGraphicFramePr
        {
            get { return cNvGraphicFramePrField; }
            set { cNvGraphicFramePrField = value; }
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
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvGraphicFramePr:
                    this.CNvGraphicFramePr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGraphicFrameProperties;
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
