namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.6 CT_GvmlShape (Instance of Shape) 
    /// This element specifies the list of shapes that are used to construct the drawing surface.
    /// </summary>
    internal class CT_GvmlShape : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Non Visual Drawing Shape Properties
        /// This element specifies the non-visual properties for the shape. These properties are to be used by the generating
        /// application to determine how certain properties are to be altered for this shape.
        /// </summary>
        private CT_GvmlShapeNonVisual nvSpPrField;

        /// <summary>
        /// Shape Properties
        /// This element specifies the visual shape properties that can be applied to a shape. These properties include
        /// the transform, geometry, losses, etc.
        /// </summary>
        private CT_ShapeProperties_DML spPrField;

        /// <summary>
        /// Shape Text
        /// This element specifies text body properties associated with a particular shape on the drawing canvas. It consists of
        /// text to be displayed on that shape with a set of properties and, an ST_PresetTextShape shape into which to fit the
        /// text.
        /// </summary>
        private CT_GvmlTextShape txSpField;

        /// <summary>
        /// Shape Style
        /// This element specifies the style information to be applied to this shape. 16.1.32 provides DrawingML guidance to processed shape styles.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle styleField;

        /// <summary>
        /// Future Feature ExtensionList
        /// This element specifies the extension list extensibility mechanism to allow for future extensions of this format without
        /// breaking compatibility.
        /// </summary>
        private CT_OfficeArtExtensionList extLstField;

        public CT_GvmlShape()
        {
        }

        /// <summary>
        /// Null until the non-visual element is read; nothing here enforces that it is present.
        /// </summary>
        public CT_GvmlShapeNonVisual NvSpPr
        {
            get { return nvSpPrField; }
            set { nvSpPrField = value; }
        }

        public CT_ShapeProperties_DML SpPr
        {
            get { return spPrField; }
            set { spPrField = value; }
        }

        public CT_GvmlTextShape TxSp
        {
            get { return txSpField; }
            set { txSpField = value; }
        }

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
        /// Dispatches a parsed child to its property by element id. The "as" casts turn a
        /// mismatched value into null, replacing any earlier value, and ids not listed leave the
        /// shape unchanged. A repeated id overwrites the earlier value.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NvSpPr:
                    this.NvSpPr = value as CT_GvmlShapeNonVisual;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TxSp:
                    this.TxSp = value as CT_GvmlTextShape;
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
