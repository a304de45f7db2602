// ====================================================================================================
using System;

namespace VALSALOR.Tools
{

    /// <summary>
    /// Die JF_Math enthält div. statische math. Funktionen, evtl. zu Rundungen etc.
    /// </summary>
    public class JF_Math
    {

        public JF_Math() : base()
        {
        }

        public static double lengthDif(double length1, double length2, double DeviationMax)
        {
            double Dif;
            // Differences within DeviationMax count as zero. Example: (10.0, 10.004, 0.01) gives
            // 0, and (10.0, 10.02, 0.01) gives 0.02.
            if (Math.Abs(length1 - length2) > DeviationMax) // Gegebenenfalls auftretende Rundungsfehler bei der Berechnung werden weggebügelt
            {
                Dif = Math.Abs(length1 - length2);
            }
            else
            {
                Dif = 0.0;
            }
            return Dif;
        }

        public static bool lengthDifBool(double length1, double length2, double DeviationMax)
        {
            double diff = lengthDif(length1, length2, DeviationMax);
            // True only when the difference exceeds the tolerance.
            return diff > 0D;
        }

        /// <summary>' Ermittle Max-Value aus zwei Werten, wobei man konstant exlclude-Values setzen kan
        /// </summary>
        /// <param name="Value1"></param>
        /// <param name="Value2"></param>
        /// <param name="ValueExcept_ParamArra"></param>
        /// <returns></returns>
        public static int MaxValue_ExceptOnValue(int Value1, int Value2, params int[] ValueExcept_ParamArra)
        {
            int[] A = ValueExcept_ParamArra;
            // When either value is in the exclude list, that value is returned instead of the max.
            // Example: (3, 7, 3) returns 3. The first listed match wins.
            for (int i = 0, loopTo = A.Length - 1; i <= loopTo; i++)
            {
                int dd = A[i];
                if ((dd == Value1) | (dd == Value2))
                {
                    return dd;
                }
            }
            return Math.Max(Value1, Value2);
        }
    }
}
