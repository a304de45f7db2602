/*
 * Provides one shared BlanksClass instance, created on first use by Value, to mark blank cells in
 * row filters. Equals compares by type, so any BlanksClass instance equals Value, and every
 * instance returns hash code 0.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Singleton value that stands for blank cells in row filters.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BlanksClass
    {
        private static BlanksClass val = null;

        internal BlanksClass()
        {
        }

        public static BlanksClass Value
        {
            get
            {
                if (val == null)
                    val = new BlanksClass();

                return val;
            }
        }

        public override string ToString()
        {
            return UltraGridBand.FilterBlanks;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        public override bool Equals(object o)
        {
            return o is BlanksClass;
        }
    }
}
