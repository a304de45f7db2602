#region Using directives


using Infragistics.Documents.Excel;
using System.Diagnostics.Contracts;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// This CLR type represents a cross reference (XREF) to an actual named formula reference (or gd element). In essence, two guides with the same name is not allowed but there is nothing preventing guides with the same value.
    /// </summary>
    internal struct ST_GeomGuideName
    {
        /// <summary>
        /// Stored as given; no check for null, empty or valid name syntax is made.
        /// </summary>
        public readonly string Value;

        /// <summary>
        /// Does not check for duplicates; keeping guide names unique is left to the caller.
        /// </summary>
        public ST_GeomGuideName( string value )
        {
            Value = value;
        }
    }
}
