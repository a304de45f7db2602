namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.2.7.3 CT_AnimationGraphicalObjectBuildProperties (Animation Graphical Build Properties) 
    /// This element specifies the properties used to represent a build for a graphical object.
    /// </summary>
    internal partial class CT_AnimationGraphicalObjectBuildProperties : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Holds whichever build-type element was read, so its runtime type shows which choice was
        /// present; null means the shape animates all at once.
        /// </summary>
        private object itemField;

        /// <summary>
        /// This element specifies the build type for this animation. If this element is omitted, then the shape is animated all
        /// at once.
        /// </summary>
        public object Item
        {
            get { return itemField; }
            set { itemField = value; }
        }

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
