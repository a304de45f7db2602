/*
 * Converts an unsigned integer into native-numeral text for a locale ID and a DBNum style (1–3),
 * for number formats that ask for native digits. GetNativeDigits picks a ten-entry digit table and
 * GetNativeFactors picks a seven-character string of place factors. TranslateNumber needs both and
 * returns null if either lookup fails. It scans digits from least significant upward and builds
 * the text by inserting at the front, reading the static tables without changing them.
 */
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    class DBNumHelper
    {
        /// <summary>
        /// Indexes 1–3 mark positions 2–4 within a four-digit group, 4 marks positions 5–8, 5 marks
        /// 9–12 and 6 marks 13 onward; index 0 is written only for a group's lowest digit when that
        /// digit is a suppressed 1.
        /// </summary>
        const string kr1Num = "一十百千万億兆";
        const string ch1Num = "一十百千万亿兆";
        const string tc1Num = "一十百千萬億兆";
        const string ja1Num = "一十百千万億兆";
        const string kr2Num = "壹拾百阡萬億兆";
        const string ch2Num = "壹拾佰仟万亿兆";
        const string tc2Num = "壹拾佰仟萬億兆";
        const string ja2Num = "壱拾百阡萬億兆";

        /// <summary>
        /// Each digit table is indexed by the digit value 0–9.
        /// </summary>
        private static string[] kr1 = new string[] { "０", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] ch1 = new string[] { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] tc1 = new string[] { "○", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static string[] ja1 = new string[] { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        private static string[] kr2 = new string[] { "零", "壹", "貳", "參", "四", "伍", "六", "七", "八", "九" };
        private static string[] ch2 = new string[] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖" };
        private static string[] tc2 = new string[] { "零", "壹", "貳", "參", "肆", "伍", "陸", "柒", "捌", "玖" };
        private static string[] ja2 = new string[] { "〇", "壱", "弐", "参", "四", "伍", "六", "七", "八", "九" };

        private static string[] wide = new string[] { "０", "１", "２", "３", "４", "５", "６", "７", "８", "９" };

        /// <summary>
        /// Accepts 4 as well, though both lookups return null for it, so TranslateNumber yields
        /// null for DBNum4.
        /// </summary>
        internal static bool IsValidDBNum(int dbNum)
        {
            return 1 <= dbNum && dbNum <= 4;
        }

        /// <summary>
        /// A locale counts as supported when it has a DBNum1 digit table.
        /// </summary>
        internal static bool IsValidDBNumLocale(int lcid)
        {
            return GetNativeDigits(lcid, 1) != null;
        }

        internal static string[] GetNativeDigits(int lcid, int dbNum)
        {
            // DBNum3 uses the full-width digits for every locale, even one with no DBNum1 or
            // DBNum2 table.
            if (dbNum == 3)
                return wide;
            if (dbNum == 1 || dbNum == 2)
            {
                switch (lcid)
                {
                    case 4: case 2052: case 30724: case 4100: //ch
                        return dbNum == 1 ? ch1 : ch2;
                    case 1028: case 3076: case 31748: case 5124: // tc
                        return dbNum == 1 ? tc1 : tc2;
                    case 1042: case 1041: case 17: case 18: // kr, ja
                        // 17 and 1041 take the ja tables, while 1042 and 18 take the kr tables.
                        return dbNum == 1 ? (lcid == 17 || lcid == 1041 ? ja1 : kr1) : (lcid == 17 || lcid == 1041 ? ja2 : kr2);
                }
            }
            return null;
        }

        internal static string GetNativeFactors(int lcid, int dbNum)
        {
            // DBNum3 takes the locale's DBNum1 factor string, so its text mixes full-width digits
            // with those factors; locale 18 has no case here, so TranslateNumber returns null for
            // it.
            if (dbNum >= 1 && dbNum <= 3)
            {
                switch (lcid)
                {
                    case 4: case 2052: case 30724: case 4100: // ch
                        return dbNum == 2 ? ch2Num : ch1Num;
                    case 1028: case 3076: case 31748: case 5124: // tc
                        return dbNum == 2 ? tc2Num : tc1Num;
                    case 1042: 
                        return dbNum == 2 ? kr2Num : kr1Num;
                    case 17: case 1041:
                        return dbNum == 2 ? ja2Num : kr1Num;
                }
            }
            return null;
        }


        /// <summary>
        /// With ch1 tables, 10 becomes digits[1] then factors[1], and 50000 becomes digits[5] then
        /// factors[4]. With ja1 or full-width digits a 1 above the units is dropped, so 10 becomes
        /// factors[1] alone and 12 becomes factors[1] then digits[2].
        /// </summary>
        internal static string TranslateNumber(int lcid, int dbNum, ulong number, int requiredNumberOfDigits = 0)
        {
            var digits = GetNativeDigits(lcid, dbNum);
            var factors = GetNativeFactors(lcid, dbNum);

            // Checked before the zero case, so an unsupported locale or style returns null even
            // for 0.
            if (factors == null || digits == null) { return null; }

            // When set, a digit 1 above the units position is not written, leaving its factor to
            // stand alone.
            bool ignoreOneIn10 = digits == wide || digits == ja1;
            bool ignoreOneIn5 = dbNum == 2;

            StringBuilder result = new StringBuilder();
            int digitOrder = 1;
            // Index of the last group factor written, so a group's factor is written once rather
            // than once per nonzero digit.
            int lastPrintedFactor = 0; // 0-based
            // The loop would produce empty text for zero, so the zero digit is returned at once
            // and no padding is added.
            if (number == 0)
            {
                return digits[0];
            }
            // Once set, stays set for the rest of the number.
            bool printingOverflow = false;
            while (number != 0)
            {
                var digit = (uint)(number % 10);

                // Overflow begins at position 17, or already at 13 when five or more digits
                // remain, that is when the number has 17 or more digits; positions 13 onward are
                // then written as plain digits after a single factors[6].
                if (digitOrder >= 17 || (digitOrder == 13 && number >= 10000))
                    printingOverflow = true;
                if (printingOverflow)
                {
                    // Zero digits are written too in this mode, unlike below.
                    if (lastPrintedFactor != 6)
                    {
                        lastPrintedFactor = 6;
                        result.Insert(0, factors[6]);
                    }
                    result.Insert(0, digits[digit]);
                }
                else
                {
                    // Zero digits write nothing, and a group holding only zeros gets no group
                    // factor.
                    if (digit > 0)
                    {
                        if (digitOrder >= 5)
                        {
                            // Positions 5–8 give 4, 9–12 give 5 and 13–16 give 6; for position 10,
                            // (10 - 5) / 4 + 4 = 5.
                            int factorOrder = (digitOrder - 5) / 4 + 4;
                            // Insertion runs from the low end, so the factor lands to the right of
                            // the group's highest nonzero digit.
                            if (factorOrder != lastPrintedFactor)
                            {
                                result.Insert(0, factors[factorOrder]);
                                lastPrintedFactor = factorOrder;
                            }
                            // Position within the group: 0 for its lowest digit, up to 3 for its
                            // highest.
                            int localOrder = (digitOrder - 5) % 4;
                            if (localOrder > 0 || (!ignoreOneIn5 && ignoreOneIn10 && digit == 1))
                                result.Insert(0, factors[localOrder]);
                        }
                        else if (digitOrder == 2)
                        {
                            result.Insert(0, factors[1]);
                        }
                        else if (digitOrder == 3)
                        {
                            result.Insert(0, factors[2]);
                        }
                        else if (digitOrder == 4)
                        {
                            result.Insert(0, factors[3]);
                        }

                        // The units digit is always written, even a 1.
                        if (digitOrder == 1 || !ignoreOneIn10 || digit > 1)
                            result.Insert(0, digits[digit]);
                    }
                }

                ++digitOrder;
                // Removes the digit just processed; same as integer division by 10.
                number = (number - digit) / 10;
            }
            // digitOrder is now one past the digit count, so zero digits are added until at least
            // requiredNumberOfDigits digits exist; 5 with 3 required gives digits[0], digits[0],
            // digits[5], and 0 or less adds none.
            for (; digitOrder <= requiredNumberOfDigits; ++digitOrder)
            {
                result.Insert(0, digits[0]);
            }

            return result.ToString();
        }
    }
}
