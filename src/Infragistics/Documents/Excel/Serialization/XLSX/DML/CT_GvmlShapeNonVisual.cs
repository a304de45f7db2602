namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.9 CT_GvmlShapeNonVisual (Diagram Shape Non-Visual Properties) 
    /// This element specifies the existence of a single shape within a diagram drawing. A shape can
    /// be something visual such as a sphere, or can be a fake shape which has a function but no
    /// appearance.
    /// </summary>
    internal class CT_GvmlShapeNonVisual :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Both fields start null and are filled only through SetProperty or the setters while
        /// reading.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps cNvPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingShapeProps cNvSpPrField;

        #region Constructor

        public CT_GvmlShapeNonVisual()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Non-Visual Shape Properties
        /// This element specifies non-visual, non-group, and non-picture shape properties for a particular DrawingML object.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps CNvPr
        {
            get { return cNvPrField; }
            set { cNvPrField = value; }
        }

        /// <summary>
        /// Non Visual Drawing Shape Properties
        /// This element specifies the non-visual properties which are to be specified for a shape
        /// within a diagram. These properties are to be used by the generating application to
        /// determine how certain properties are to be altered for this shape, and to specify
        /// metadata about this particular drawing object.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingShapeProps CNvSpPr
        {
            get { return cNvSpPrField; }
            set { cNvSpPrField = value; }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// Each id maps to exactly one property. A value of the wrong type is stored as null
        /// through the "as" cast, and any other id is silently ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvPr:
                    this.CNvPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvSpPr:
                    this.CNvSpPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingShapeProps;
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
