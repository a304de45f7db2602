

/*
 * Wraps an ExcelCalcErrorValue in an exception so the error value travels with it when thrown;
 * ToString returns the error's own text instead of the usual exception description.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    #region UltraCalcErrorException Class

    /// <summary>
    /// Exception indicating that an error should be returned
    /// </summary>
    internal class UltraCalcErrorException : UltraCalcException
    {
        private ExcelCalcErrorValue value = null;
        public UltraCalcErrorException(ExcelCalcErrorValue errorValue)
        {
            this.value = errorValue;
        }
        public ExcelCalcErrorValue Value
        {
            get { return this.value; }
        }
        public override string ToString()
        {
            return this.value.ToString();
        }
    }

    #endregion // UltraCalcErrorException Class
}
