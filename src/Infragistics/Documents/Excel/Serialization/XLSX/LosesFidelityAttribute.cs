using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
    /// <summary>
    /// Indicates that given class or property serialization loses fidelity.
    /// </summary>
    internal class LosesFidelityAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LosesFidelityAttribute"/> class.
        /// </summary>
        public LosesFidelityAttribute()
            : base()
        {
        }
    }
}
