using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Stores the validation results for ChartType validation.
    /// </summary>
    internal class ChartTypeValidationResult
    {
        #region Properties 

        /// <summary>
        /// Gets the axis group that should be adjusted to to prevent exceptions
        /// </summary>
        /// <value>
        /// A nullable AxisGroup Enumeration member indicating the 
        /// Axis Group that should be assigned to on the Series to prevent exceptions.
        /// </value>
        public Infragistics.Documents.Excel.Charts.AxisGroup? AdjustedAxisGroup { get; set; }

        /// <summary>
        /// Gets or sets the exception indicating an error with the ChartType evaluation. 
        /// </summary>
        /// <value>
        /// A <see cref="NotSupportedException"/> exception with a message
        /// indicating why the change to the series caused a conflict.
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
                // Validity depends only on the exception; a result can be valid and still carry
                // AdjustedAxisGroup or Affected, which the caller must apply.
                return this.Exception == null;
            }
        } 

        #endregion //Properties

        #region Affected
        /// <summary>
        /// Gets or sets a list of series that are affected by a stacking change.
        /// </summary>
        public List<Infragistics.Documents.Excel.Charts.Series> Affected { get; set; } 
        #endregion //Affected

    }
}
