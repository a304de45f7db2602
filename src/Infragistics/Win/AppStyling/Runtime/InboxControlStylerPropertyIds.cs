/*
 * Assigns the integer ids 0, 1 and 2 to three styling properties.
 */
using System;

namespace Infragistics.Win.AppStyling.Runtime
{
    public enum InboxControlStylerPropertyIds : int
    {
        StyleSetName = 0,
        UseAppStyling = 1,
        StyleLibraryName = 2,
    }
}
