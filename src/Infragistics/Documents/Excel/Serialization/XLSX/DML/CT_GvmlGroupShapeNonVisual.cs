namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
	/// [ISO/IEC 29500-1 1st Edition]
	/// 20.6.18 CT_GvmlGroupShapeNonVisual (Diagram Group Shape Non-Visual Properties) 
	/// This element specifies all non-visual properties for a diagram shape group. This set of
	/// properties includes identifiers, non-visual shape properties such as an id and name for the
	/// chart, an identification of the shape to be associated with this group's non-visual properties,
	/// etc.
    /// </summary>
    internal class CT_GvmlGroupShapeNonVisual :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps cNvPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGroupDrawingShapeProps cNvGrpSpPrField;

        #region Constructor

        /// <summary>
        /// Both fields start null until SetProperty or the setters fill them.
        /// </summary>
        public CT_GvmlGroupShapeNonVisual()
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
        /// Non-Visual Group Shape Properties
        /// This element specifies all non-visual properties for a DiagramML group shape.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGroupDrawingShapeProps CNvGrpSpPr
        {
            get { return cNvGrpSpPrField; }
            set { cNvGrpSpPrField = value; }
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
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvGrpSpPr:
                    this.CNvGrpSpPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualGroupDrawingShapeProps;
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
