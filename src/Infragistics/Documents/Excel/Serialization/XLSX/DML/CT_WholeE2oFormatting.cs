namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// CT_WholeE2oFormatting (Whole E2O Formatting) 
    /// This element describes the outline formatting for the chart or group of chart as well
    /// as the visual effects to be applied.
    /// </summary>
    internal class CT_WholeE2oFormatting :
        Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Set only through SetProperty or the setter; stays null when the outline element is
        /// absent.
        /// </summary>
        private CT_LineProperties_DML lnField;

        private EG_EffectProperties _group;

        #region Constructor

        public CT_WholeE2oFormatting()
        {
        }

        #endregion // Constructor

        /// <summary>
        /// Outline
        /// </summary>
        public CT_LineProperties_DML Ln
        {
            get { return lnField; }
            set { lnField = value; }
        }

        /// <summary>
        /// Created on first access, so callers never get null.
        /// </summary>
        public EG_EffectProperties Group
        {
            get
            {
                if (_group == null)
                    _group = new EG_EffectProperties();
                return _group;
            }
        }

        #region ISupportSetProperty members

        /// <summary>
        /// Ln is matched before the effect group, so the outline never goes to effects. A value of
        /// the wrong type becomes null through the "as" cast instead of throwing. Unknown ids are
        /// ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            if (propId == Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Ln)
                this.Ln = value as CT_LineProperties_DML;
            else if (Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        }
        #endregion // ISupportSetProperty members

        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }
}
