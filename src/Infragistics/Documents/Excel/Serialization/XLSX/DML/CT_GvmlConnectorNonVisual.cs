namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.13 CT_GvmlConnectorNonVisual (Diagram Connector Non-Visual Properties) 
    /// This element specifies the existence of a single connector within a diagram. The connector
    /// points towards other parts of the diagram which control the connector's position,
    /// appearance, and function.
    /// </summary>
    internal class CT_GvmlConnectorNonVisual :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Both fields start null and are filled through SetProperty while reading.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps cNvPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualConnectorProperties cNvCxnSpPrField;

        #region Constructor

        public CT_GvmlConnectorNonVisual()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Non Visual Connector Drawing Properties
        /// This element specifies the non-visual properties which are to be specified for a connector
        /// within a diagram. These properties are to be used by the generating application to
        /// determine how certain properties are to be altered for this connector.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps CNvPr
        {
            get { return cNvPrField; }
            set { cNvPrField = value; }
        }

        /// <summary>
        /// Non Visual Connector Drawing Shape Properties
        /// This element specifies Non Visual Connector Drawing Shape Properties
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualConnectorProperties CNvCxnSpPr
        {
            get { return cNvCxnSpPrField; }
            set { cNvCxnSpPrField = value; }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// Each id maps to one property. A value of the wrong type becomes null through the "as"
        /// cast, and any other id is ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvPr:
                    this.CNvPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualDrawingProps;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CNvCxnSpPr:
                    this.CNvCxnSpPr = value as Infragistics.Documents.OfficeOpenXml.Core.CT_NonVisualConnectorProperties;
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
