/*
 * Provides a shared NonBlanksClass instance, created on first use by Value, to mark non-blank
 * cells in row filters. Equals matches any NonBlanksClass by type, and the fixed hash code -1
 * differs from the 0 that BlanksClass returns.
 */
using System;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Singleton value that stands for non-blank cells in row filters.
    /// </summary>
    [Serializable]
    internal class NonBlanksClass
    {
        private static NonBlanksClass val = null;

        internal NonBlanksClass()
        {
        }

        public static NonBlanksClass Value
        {
            get
            {
                if (val == null)
                    val = new NonBlanksClass();

                return val;
            }
        }

        public override string ToString()
        {
            return UltraGridBand.FilterNonBlanks;
        }

        public override int GetHashCode()
        {
            return -1;
        }

        public override bool Equals(object o)
        {
            return o is NonBlanksClass;
        }
    }
}
