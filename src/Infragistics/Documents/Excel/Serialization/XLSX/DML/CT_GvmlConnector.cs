namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.12 CT_GvmlConnector (Instance of Diagram Connector) 
    /// This element specifies the location and settings of the connectors within diagram drawing.
    /// </summary>
    internal class CT_GvmlConnector :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// All children start null; the reader fills only those present in the file.
        /// </summary>
        private CT_GvmlConnectorNonVisual nvCxnSpPrField;

        private CT_ShapeProperties_DML spPrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle styleField;

        private CT_OfficeArtExtensionList extLstField;

        #region Constructor

        public CT_GvmlConnector()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Diagram Connector Non-Visual Properties
        /// This element specifies the existence of a single connector within a diagram. The connector
        /// points towards other parts of the diagram which control the connector's position,
        /// appearance, and function.
        /// </summary>
        public CT_GvmlConnectorNonVisual NvCxnSpPr
        {
            get { return nvCxnSpPrField; }
            set { nvCxnSpPrField = value; }
        }

        /// <summary>
        /// Connector Shape Properties
        /// This element specifies the shape properties that are to be applied to this connector. This
        /// includes positioning, shape effects, colors, etc.
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get { return spPrField; }
            set { spPrField = value; }
        }

        /// <summary>
        /// Connector Shape Style
        /// This element specifies the color values to apply to a shape within a diagram. 21.4.6.1 provides guidance
        /// to processed connector shape styles.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle Style
        {
            get { return styleField; }
            set { styleField = value; }
        }

        /// <summary>
        /// Future Feature ExtensionList
        /// This element specifies the extension list extensibility mechanism to allow for future extensions of this format without
        /// breaking compatibility.
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// A repeated id overwrites the earlier value, and a mismatched value type stores null. Ids
        /// with no case, TxSp among them, are ignored because connectors carry no text.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NvCxnSpPr:
                    this.NvCxnSpPr = value as CT_GvmlConnectorNonVisual;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Style:
                    this.Style = value as Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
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
