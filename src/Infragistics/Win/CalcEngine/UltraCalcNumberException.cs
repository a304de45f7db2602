/*
 * UltraCalcException subtype that adds no state. Its constructors only pass the message and inner
 * exception to the base, so HasDynamicMessage stays false.
 */
namespace Infragistics.Win.CalcEngine
{
    using System;

    public class UltraCalcNumberException : UltraCalcException
    {
        public UltraCalcNumberException()
        {
        }

        public UltraCalcNumberException(string message) : base(message)
        {
        }

        public UltraCalcNumberException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
