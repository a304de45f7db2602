namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.6.7 CT_GvmlUseShapeRectangle (Instance of Use Shape Rectangle) 
    /// This element specifies that a rectangle full of the specified text should be present on
    /// the slide. The rectangle is anchored to return the full string in the dimensions specified
    /// in its placement properties. If no ST_PlaceholderType attribute is specified, the rectangle is
    /// created using the coordinates space specified in its placement properties. Otherwise, the
    /// type, size, and position are to be inherited from the object it is anchored to.
    /// </summary>
    internal class CT_GvmlUseShapeRectangle
    {
        /// <summary>
        /// The element has no content kept here; only its presence is modelled, and ToString gives
        /// the type name.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
    }

}
