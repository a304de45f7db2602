namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.2.2.2 CT_BackgroundFormatting (Background Formatting Properties) 
    /// This element specifies all common visual formatting properties to be applied
    /// to the background of an element. The background of an element is defined by 
    /// the area encompassed by the implied rectangle surrounding it. The fill 
    /// defines the extents of the drawing area including all internal empty space.
    /// The effects can exist over the drawing area or extend beyond the drawing area.
    ///
    /// If no properties are included, then no information about background shall be
    /// included, such that no values are applied.
    /// </summary>
    internal class CT_BackgroundFormatting :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private EG_FillProperties _group1;

        private EG_EffectProperties _group2;

        #region Constructor

        public CT_BackgroundFormatting()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Created on first access, so reading this property never returns null. It also means
        /// touching it makes an empty fill group exist.
        /// </summary>
        public EG_FillProperties Group1
        {
            get
            {
                if (_group1 == null)
                    _group1 = new EG_FillProperties();
                return _group1;
            }
        }
        /// <summary>
        /// Created on first access in the same way as Group1.
        /// </summary>
        public EG_EffectProperties Group2
        {
            get
            {
                if (_group2 == null)
                    _group2 = new EG_EffectProperties();
                return _group2;
            }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// The fill group is asked first, so an id claimed by both groups goes to the fill
        /// properties. Ids known to neither group are ignored. The HasProperty checks create both
        /// groups even when nothing is stored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (Group1.HasProperty(propId))
                this.Group1.SetProperty(propId, value);
            else if (Group2.HasProperty(propId))
                this.Group2.SetProperty(propId, value);
        }
        #endregion // ISupportSetProperty members

        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }
}
