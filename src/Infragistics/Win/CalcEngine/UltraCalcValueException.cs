/*
 * UltraCalcException subtype with no extra fields. Each constructor forwards to the matching base
 * constructor, so no raw message or location is recorded.
 */
namespace Infragistics.Win.CalcEngine
{
    using System;

    public class UltraCalcValueException : UltraCalcException
    {
        public UltraCalcValueException()
        {
        }

        public UltraCalcValueException(string message) : base(message)
        {
        }

        public UltraCalcValueException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
