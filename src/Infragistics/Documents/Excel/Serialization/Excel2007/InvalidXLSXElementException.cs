/*
 * Exception for an unexpected XLSX element; the element name serves as both the message and
 * ElementName.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal class InvalidXLSXElementException : Exception
    {
        internal InvalidXLSXElementException(string elementName)
            : base(elementName)
        {
            this.ElementName = elementName;
        }
        public string ElementName { get; private set; }
    }
}
