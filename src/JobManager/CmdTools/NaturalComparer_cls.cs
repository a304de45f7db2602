/*
 * Compares strings in natural order, so that embedded numbers compare by value and "file9" sorts
 * before "file10". Each string is split once into text runs and digit runs. The split is cached
 * per string until Dispose clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
    public class NaturalComparer_cls : System.Collections.Generic.Comparer<string>, IDisposable
    {
        Dictionary<string, string[]> table;

        public NaturalComparer_cls()
        {
            table = new Dictionary<string, string[]>();
        }

        public void Dispose()
        {
            table.Clear();
            table = null;
        }

        public override int Compare(string x, string y)
        {
            if (Operators.CompareString(x, y, false) == 0)
                return 0;

            string[] x1, y1;
            if (!table.TryGetValue(x, out x1))
            {
                // Spaces are dropped first, and the capture group keeps each digit run as its own
                // element, so "ab12c" gives ab, 12 and c.
                x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, x1);
            }
            if (!table.TryGetValue(y, out y1))
            {
                y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, y1);
            }

            for (int i = 0; i < x1.Length && i < y1.Length; i++)
            {
                if (Operators.CompareString(x1[i], y1[i], false) != 0)
                {
                    return PartCompare(x1[i], y1[i]);
                }
            }
            // When all shared parts are equal, the string with more parts sorts first. "a b" and
            // "ab" compare equal because both split to the same single part.
            if (y1.Length > x1.Length)
            {
                return 1;
            }
            else if (x1.Length > y1.Length)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Compares as numbers only when both parts parse as int. Digit runs beyond the int range
        /// fall back to string comparison.
        /// </summary>
        static int PartCompare(string left, string right)
        {
            int x, y;
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }
    }
}
