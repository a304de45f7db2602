/*
 * Flags choosing which parts of a style library are read or written; All sets every bit.
 */
using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    [Flags]
    public enum StyleLibraryCategories : int
    {
        Resources = 1,
        StyleSets = 2,
        All = -1,
    }
}
