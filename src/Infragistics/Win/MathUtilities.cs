using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win
{
    public partial class MathUtilities
    {
        /// <summary>
        /// Returns 0 for an empty list, and the first element unchanged, sign included, for a
        /// single one. Stops once the running factor is 1. Example: 12, 18, 8 gives 6, then 2.
        /// </summary>
        public static int GetGreatestCommonFactor(List<int> list)
        {
            int count = list.Count;
            if (count == 0)
            {
                return 0;
            }
            int num = list[0];
            for (int i = 1; i < count; i++)
            {
                num = MathUtilities.GetGreatestCommonFactor(num, list[i]);

                if (num == 1)
                {
                    break;
                }
            }
            return num;
        }

        // Implements Euclid's Algorithm using recursion.
        public static int GetGreatestCommonFactor(int a, int b)
        {
            // Take the absolute values, because it does no good to 
            // get the greatest common factor of a negative number, and it
            // can mess up the algorithm.
            //
            a = Math.Abs(a);
            // Math.Abs throws OverflowException for int.MinValue.
            b = Math.Abs(b);

            // Get the lesser of the two numbers...
            //
            int greaterNumber = Math.Max(a, b);
            int lesserNumber = Math.Min(a, b);

            // If either value is 0 the other is returned, so (0, 0) gives 0. Example: 48 and 18
            // give remainders 12, 6, 0, so 6.
            if (lesserNumber == 0)
            {
                return greaterNumber;
            }

            int remainder = greaterNumber % lesserNumber;
            if ((remainder) > 0)
            {
                return GetGreatestCommonFactor(lesserNumber, remainder);
            }
            else
            {
                return lesserNumber;
            }
        }
    }
}
