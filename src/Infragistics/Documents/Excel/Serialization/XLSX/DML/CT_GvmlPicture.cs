namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.14 CT_GvmlPicture (Instance of Diagram Picture) 
    /// This element specifies the existence of a picture within the diagram drawing. A picture can
    /// be used to add visual interest to a diagram by inserting a graphic into it.
    /// </summary>
    internal class CT_GvmlPicture : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Non-Visual Diagram Picture Properties
        /// This element specifies the non-visual properties for the diagram picture. These properties are to be used by the
        /// generating application to determine how certain properties are to be altered for this diagram picture. These
        /// properties include non-visual shape properties such as an id and name for the chart, an identification of its purpose
        /// so a custom application such as a search engine could determine the purpose of this picture, etc.
        /// </summary>
        private CT_GvmlPictureNonVisual nvPicPrField;

        /// <summary>
        /// Diagram Picture Blip Fill
        /// This element specifies the graphical picture to be filled into this diagram picture.
        /// </summary>
        private CT_BlipFillProperties_DML blipFillField;

        /// <summary>
        /// Diagram Picture Shape Properties
        /// This element specifies the visual shape properties that can be to this diagram picture. These visual shape
        /// properties include the size, location, shape rendering, and fill attributes to be applied to this diagram picture.
        /// </summary>
        private CT_ShapeProperties_DML spPrField;

        /// <summary>
        /// Diagram Picture Style
        /// This element specifies the set of shader preset properties that are applied to this diagram picture when it is rendered.
        /// These shader preset properties maps to a set of default properties which are applied to the picture in place of any defined
        /// properties. This set of default properties is determined by the generating application.
        /// </summary>
        private Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle styleField;

        /// <summary>
        /// Future Feature ExtensionList
        /// This element specifies the extension list extensibility mechanism to allow for future extensions of this format without
        /// breaking compatibility.
        /// </summary>
        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// Every child starts null; nothing checks that the non-visual or blip parts were present
        /// after reading.
        /// </summary>
        public CT_GvmlPicture()
        {
        }

        public CT_GvmlPictureNonVisual NvPicPr
        {
            get { return nvPicPrField; }
            set { nvPicPrField = value; }
        }

        public CT_BlipFillProperties_DML BlipFill
        {
            get { return blipFillField; }
            set { blipFillField = value; }
        }

        public CT_ShapeProperties_DML SpPr
        {
            get { return spPrField; }
            set { spPrField = value; }
        }

        public Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle Style
        {
            get { return styleField; }
            set { styleField = value; }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get { return extLstField; }
            set { extLstField = value; }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// Maps each child id to its property. A mismatched value type stores null through the "as"
        /// cast, a repeated id overwrites the earlier value, and unlisted ids are dropped without
        /// an error.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.NvPicPr:
                    this.NvPicPr = value as CT_GvmlPictureNonVisual;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BlipFill:
                    this.BlipFill = value as CT_BlipFillProperties_DML;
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
