/*
 * Hands out one shared object whose text is the localized resource string
 * RowFilterDialogEmptyTextItem, so a list can show one entry for the empty value.
 */
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    ///   An empty string - a ui framework value in the cbo
    /// </summary>
    internal class EmptyStringClass
    {
        private static EmptyStringClass val;

        internal EmptyStringClass() { }

        public static EmptyStringClass Value
        {
            get
            {
                // Made on first read and kept, so every caller of Value gets the same instance.
                if (val == null)
                    val = new EmptyStringClass();

                return val;
            }
        }

        public override String ToString()
        {
            return ResourceStrings.GetString("RowFilterDialogEmptyTextItem");
        }
    }
}
