/*
 * Defines an exception for failed calculations; each constructor passes its arguments unchanged to
 * System.Exception and adds no state of its own.
 */
using System;


namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Represents an exceptional condition while calculating with UltraCalcManager.
    /// </summary>
    internal class UltraCalcException : System.Exception
    {
        #region Constructors

        public UltraCalcException() : base() { }
        public UltraCalcException(string message) : base(message) { }

        /// <summary>
        /// The wrapped exception stays reachable through InnerException.
        /// </summary>
        public UltraCalcException(string message, System.Exception innerException) : base(message, innerException) { }

        #endregion // Constructors
    }

}
