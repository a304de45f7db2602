using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Holds no state; only the presence of the aggregation element is recorded on the parent
    /// layout properties.
    /// </summary>
    internal class CT_Aggregation
    {
        #region Base Override Methods

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            Type type = this.GetType();
            return type == null ? base.ToString() : type.Name;
        }

        #endregion //Base Override Methods
    }
}
