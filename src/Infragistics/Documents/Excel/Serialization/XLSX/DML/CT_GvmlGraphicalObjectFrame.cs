namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.20 CT_GvmlGraphicalObjectFrame (Instance of Diagram Graphic Frame) 
    /// This element specifies the existence of a single diagram graphic within the overall diagram
    /// drawing.
    /// </summary>
    internal class CT_GvmlGraphicalObjectFrame :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Every child starts null and is set only for elements present in the file.
        /// </summary>
        private CT_GvmlGraphicFrameNonVisual nvGraphicFramePrField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_GraphicalObject graphicField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_Transform2D xfrmField;

        private CT_OfficeArtExtensionList extLstField;

        #region Constructor

        public CT_GvmlGraphicalObjectFrame()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Non Visual Graphic Frame Properties
        /// This element specifies the non-visual properties of the diagram graphic frame.
        /// </summary>
        public CT_GvmlGraphicFrameNonVisual NvGraphicFramePr
        {
            get { return nvGraphicFramePrField; }
            set { nvGraphicFramePrField = value; }
        }

        /// <summary>
        /// Diagram Graphic Content
        /// This element specifies the graphical content (in this case, another diagram) contained within this diagram. This
        /// diagram insertion is often used to support shape small multiples within a diagram.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_GraphicalObject Graphic
        {
            get { return graphicField; }
            set { graphicField = value; }
        }

        /// <summary>
        /// Diagram Graphic Frame Transform
        /// This element defines the size and location of the diagram graphic frame within the diagram. A set of points is
        /// defined to determine the width and height of the graphic frame.
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_Transform2D Xfrm
        {
            get { return xfrmField; }
            set { xfrmField = value; }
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
        /// The Xfrm case keeps the frame's own transform, which carries its position and size. A
        /// mismatched value type becomes null through the "as" cast, and unlisted ids are ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NvGraphicFramePr:
                    this.NvGraphicFramePr = value as CT_GvmlGraphicFrameNonVisual;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Graphic:
                    this.Graphic = value as Infragistics.Documents.OfficeOpenXml.Core.CT_GraphicalObject;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Xfrm:
                    this.Xfrm = value as Infragistics.Documents.OfficeOpenXml.Core.CT_Transform2D;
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
