using System;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Stores the validation results for AxisGroup validation.
    /// </summary>
    internal class AxisGroupValidationResult
    {
        #region Properties 

        /// <summary>
        /// Gets or sets the existing chart type that conflicts with the series' chart type.
        /// </summary>
        /// <value>
        /// A nullable ChartType Enumeration member 
        /// defining the existing ChartType found on the axis group.
        /// </value>
        public Infragistics.Documents.Excel.Charts.ChartType? ExistingChartType { get; set; }

        /// <summary>
        /// Gets or sets the exception indicating an error with the ChartType evaluation. 
        /// </summary>
        /// <value>
        /// A <see cref="NotSupportedException"/> exception with a message
        /// indicating why the change to the axis group on the series caused a conflict.
        /// </value>
        public Exception Exception {get;set;}

        /// <summary>
        /// Gets a value indicating if this validation result is valid.
        /// </summary>
        /// <value>
        /// True if valid; else false.
        /// </value>
        public bool IsValid
        {
            get
            {
                // A result created with no exception counts as valid, so the default instance
                // means the axis group can be assigned as requested.
                return this.Exception == null;
            }
        } 
        #endregion //Properties
    }
}
