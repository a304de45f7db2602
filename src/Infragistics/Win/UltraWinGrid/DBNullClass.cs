using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    ///   Absence of any data in a cell. Special framework marker.
    /// </summary>
    internal class DBNullClass
    {
        private static DBNullClass val;

        internal DBNullClass() { }

        public static DBNullClass Value
        {
            get
            {
                if (val == null)
                    val = new DBNullClass();

                return val;
            }
        }

        public override String ToString()
        {
            // Display text only; unlike the Blanks markers this class does not override Equals, so
            // only the same instance compares equal.
            return ResourceStrings.GetString("RowFilterDialogDBNullItem");
        }
    }
}
