namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the label of a chart's display unit.
    /// </summary>
    public class DisplayUnitLabel : ChartTextAreaBase
    {
        /// <summary>
        /// Created with no owner; it is attached to one later.
        /// </summary>
        public DisplayUnitLabel() : base( null ) { }


    }
}
