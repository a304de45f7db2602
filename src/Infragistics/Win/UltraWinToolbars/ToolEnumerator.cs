using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Shared;
namespace Infragistics.Win.UltraWinToolbars {
    /// <summary>
    ///     Enumerator for collections of type <see cref="ToolBase"/>.
    /// </summary>
    /// <seealso cref="ToolBase"/>
    /// <seealso cref="UltraToolbarsManager"/>
    public class ToolEnumerator : DisposableObjectEnumeratorBase {
        /// <summary>
        ///     Initializes a new <see cref="ToolEnumerator"/>.
        /// </summary>
        /// <param name="tools">The collection to enumerate.</param>
        public ToolEnumerator(ToolsCollectionBase tools) : base(tools) { }
        /// <summary>
        ///     Gets the current element in the collection.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when the enumerator is positioned before the first element of the enumeration or after the last element.</exception>
        public ToolBase Current { get { return (ToolBase)((IEnumerator)this).Current; } }
    }
}
