using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.Tools
{
    /// <summary>
    /// String helpers for log parsing and text output: padding, cutting at words, finding the
    /// text between two words, environment values, wildcard tests.
    /// </summary>
    public static class JF_ToolsString
    {
        #region pad

        /// <summary>
        /// Pads the text on the right to Length_p with PadChar_p and appends Suffix_p; a text longer
        /// than Length_p is cut and ends with CutChar_p, so the suffix always starts in the same
        /// column. Example: ("Date", 8, '.', ": ", '~') gives "Date....: ".
        /// </summary>
        public static string StringPadRight(string Text_p, int Length_p, char PadChar_p = ' ', string Suffix_p = "", char CutChar_p = '~')
        {
            string text_l = Text_p ?? "";
            if (Length_p > 0 && text_l.Length > Length_p)
            {
                text_l = text_l.Substring(0, Length_p - 1) + CutChar_p;
            }
            else
            {
                text_l = text_l.PadRight(Math.Max(Length_p, 0), PadChar_p);
            }
            return text_l + (Suffix_p ?? "");
        }

        /// <summary>
        /// Keeps the text at the left and fills it up to Length_p with the first character of
        /// PadString_p, e.g. "Id".StringPadLeft(6, ".") gives "Id....". A longer text is returned
        /// as it is.
        /// </summary>
        public static string StringPadLeft(this string Text_p, int Length_p, string PadString_p = " ")
        {
            string text_l = Text_p ?? "";
            char pad_l = string.IsNullOrEmpty(PadString_p) ? ' ' : PadString_p[0];
            return text_l.PadRight(Math.Max(Length_p, 0), pad_l);
        }

        #endregion

        #region trim

        /// <summary>
        /// Cuts N characters off the right end; a shorter text gives "".
        /// </summary>
        public static string StringTrimRNChars(string Text_p, int N_p = 1)
        {
            if (Text_p == null)
            {
                return "";
            }
            if (N_p <= 0)
            {
                return Text_p;
            }
            return Text_p.Length <= N_p ? "" : Text_p.Substring(0, Text_p.Length - N_p);
        }

        /// <summary>
        /// Cuts N characters off the left end; a shorter text gives "".
        /// </summary>
        public static string StringTrimLNChars(string Text_p, int N_p = 1)
        {
            if (Text_p == null)
            {
                return "";
            }
            if (N_p <= 0)
            {
                return Text_p;
            }
            return Text_p.Length <= N_p ? "" : Text_p.Substring(N_p);
        }

        /// <summary>
        /// Returns the text after the first occurrence of Word_p, e.g. ("  File Name: a.prt",
        /// "  File Name: ", "") gives "a.prt". Without the word the default is returned.
        /// </summary>
        public static string StringTrimOnWordL(string Text_p, string Word_p, string Default_p = "")
        {
            if (Text_p == null || string.IsNullOrEmpty(Word_p))
            {
                return Default_p;
            }
            int pos_l = Text_p.IndexOf(Word_p, StringComparison.Ordinal);
            if (pos_l < 0)
            {
                return Default_p;
            }
            return Text_p.Substring(pos_l + Word_p.Length);
        }

        /// <summary>
        /// Returns the text before the first occurrence of Word_p, e.g. ("12 constraints",
        /// "constraints", "0") gives "12 ". Without the word the default is returned.
        /// </summary>
        public static string StringTrimOnWordR(string Text_p, string Word_p, string Default_p = "")
        {
            if (Text_p == null || string.IsNullOrEmpty(Word_p))
            {
                return Default_p;
            }
            int pos_l = Text_p.IndexOf(Word_p, StringComparison.Ordinal);
            if (pos_l < 0)
            {
                return Default_p;
            }
            return Text_p.Substring(0, pos_l);
        }

        /// <summary>
        /// Removes Word_p from the start of the text if the text starts with it.
        /// </summary>
        public static string StringTrimLIfWordIstOnFirstPos(string Text_p, string Word_p)
        {
            if (Text_p == null)
            {
                return "";
            }
            if (!string.IsNullOrEmpty(Word_p) && Text_p.StartsWith(Word_p, StringComparison.Ordinal))
            {
                return Text_p.Substring(Word_p.Length);
            }
            return Text_p;
        }

        /// <summary>
        /// Removes blanks and line breaks at the end.
        /// </summary>
        public static string StringTrimEndBlankCrLf(string Text_p)
        {
            return (Text_p ?? "").TrimEnd(' ', '\r', '\n');
        }

        #endregion

        #region find

        /// <summary>
        /// Returns the text between the first WordStart_p (from StartPos_p on) and the next
        /// WordEnd_p after it. An empty start word means the start of the text, an empty end word
        /// the end of the text. IgnoreCase_p 1 (the default) compares without case, 0 with case.
        /// When a word is not found the default is returned.
        /// Example: ("JOBSMAX=3", "JOBSMAX=", "") gives "3".
        /// </summary>
        public static string StringFindNextWordBetweenWord(string Text_p, string WordStart_p, string WordEnd_p = "", int IgnoreCase_p = 1, int StartPos_p = 0, string Default_p = "")
        {
            if (string.IsNullOrEmpty(Text_p) || StartPos_p < 0 || StartPos_p > Text_p.Length)
            {
                return Default_p;
            }
            StringComparison comparison_l = IgnoreCase_p != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            int start_l = StartPos_p;
            if (!string.IsNullOrEmpty(WordStart_p))
            {
                int pos_l = Text_p.IndexOf(WordStart_p, StartPos_p, comparison_l);
                if (pos_l < 0)
                {
                    return Default_p;
                }
                start_l = pos_l + WordStart_p.Length;
            }

            int end_l = Text_p.Length;
            if (!string.IsNullOrEmpty(WordEnd_p))
            {
                int pos_l = Text_p.IndexOf(WordEnd_p, start_l, comparison_l);
                if (pos_l < 0)
                {
                    return Default_p;
                }
                end_l = pos_l;
            }
            return Text_p.Substring(start_l, end_l - start_l);
        }

        /// <summary>
        /// As above, with the case flag given as bool.
        /// </summary>
        public static string StringFindNextWordBetweenWord(string Text_p, string WordStart_p, string WordEnd_p, bool IgnoreCase_p, int StartPos_p = 0, string Default_p = "")
        {
            return StringFindNextWordBetweenWord(Text_p, WordStart_p, WordEnd_p, IgnoreCase_p ? 1 : 0, StartPos_p, Default_p);
        }

        /// <summary>
        /// Returns the text between the first CharStart_p and the next CharEnd_p after it, e.g.
        /// ("&lt;Name&gt;x&lt;/Name&gt;", "&lt;", "&gt;") gives "Name".
        /// </summary>
        public static string StringFindNextWordBetweenChar(string Text_p, string CharStart_p, string CharEnd_p, bool IgnoreCase_p = true, int StartPos_p = 0)
        {
            return StringFindNextWordBetweenWord(Text_p, CharStart_p, CharEnd_p, IgnoreCase_p ? 1 : 0, StartPos_p, "");
        }

        /// <summary>
        /// Returns the text between the first CharLeft_p and the last CharRight_p, e.g. the
        /// quoted path of "Saved \"C:\a b\x.prt\" ok".
        /// </summary>
        public static string StringFindNextWordBetweenCharLR(string Text_p, string CharLeft_p, string CharRight_p)
        {
            if (string.IsNullOrEmpty(Text_p) || string.IsNullOrEmpty(CharLeft_p) || string.IsNullOrEmpty(CharRight_p))
            {
                return "";
            }
            int left_l = Text_p.IndexOf(CharLeft_p, StringComparison.Ordinal);
            if (left_l < 0)
            {
                return "";
            }
            left_l = left_l + CharLeft_p.Length;
            int right_l = Text_p.LastIndexOf(CharRight_p, StringComparison.Ordinal);
            if (right_l < left_l)
            {
                return "";
            }
            return Text_p.Substring(left_l, right_l - left_l);
        }

        /// <summary>
        /// Reads the value of a "Name=value" parameter out of a line of blank-separated
        /// parameters, e.g. ("-keep_volume=yes -x=1", "-keep_volume=", "", false) gives "yes". The
        /// default is returned when the parameter is missing or has no value.
        /// </summary>
        public static string StringParamParseValue(string Text_p, string ParamName_p, string Default_p = "", bool IgnoreCase_p = true)
        {
            string value_l = StringFindNextWordBetweenWord(Text_p, ParamName_p, "", IgnoreCase_p ? 1 : 0, 0, null);
            if (string.IsNullOrEmpty(ParamName_p) || value_l == null)
            {
                return Default_p;
            }
            int end_l = value_l.IndexOfAny(new char[] { ' ', '\t', '\r', '\n' });
            if (end_l >= 0)
            {
                value_l = value_l.Substring(0, end_l);
            }
            return value_l == "" ? Default_p : value_l;
        }

        /// <summary>
        /// Returns the first number in the text, read from the left: the digits after any leading
        /// non-digits, with '.' or ',' kept between digits. Example: "! INFO- ... :   12" gives
        /// "12", "NX7.5_VB" gives "7.5". Without digits the default is returned.
        /// </summary>
        public static string StringFilterNumBeginnL(string Text_p, string Default_p = "")
        {
            if (string.IsNullOrEmpty(Text_p))
            {
                return Default_p;
            }
            int i = 0;
            while (i < Text_p.Length && !char.IsDigit(Text_p[i]))
            {
                i++;
            }
            if (i >= Text_p.Length)
            {
                return Default_p;
            }
            var SB = new StringBuilder();
            while (i < Text_p.Length)
            {
                char c = Text_p[i];
                if (char.IsDigit(c))
                {
                    SB.Append(c);
                }
                else if ((c == '.' || c == ',') && i + 1 < Text_p.Length && char.IsDigit(Text_p[i + 1]))
                {
                    SB.Append(c);
                }
                else
                {
                    break;
                }
                i++;
            }
            return SB.ToString();
        }

        #endregion

        #region add

        /// <summary>
        /// Joins Text_p and Element_p with the separator; an empty element leaves the text as it
        /// is, an empty text gives the element alone.
        /// </summary>
        public static string StringAddWithSepIfElementNotEmpty(string Text_p, string Element_p, string Separator_p = "\r\n")
        {
            string text_l = Text_p ?? "";
            if (string.IsNullOrEmpty(Element_p))
            {
                return text_l;
            }
            if (text_l == "")
            {
                return Element_p;
            }
            return text_l + (Separator_p ?? "") + Element_p;
        }

        /// <summary>
        /// Returns Prefix_p + Value_p + Suffix_p when the value is not empty, else "".
        /// </summary>
        public static string StringAddIfNotEmpty(string Prefix_p, string Value_p, string Suffix_p)
        {
            if (string.IsNullOrEmpty(Value_p))
            {
                return "";
            }
            return (Prefix_p ?? "") + Value_p + (Suffix_p ?? "");
        }

        /// <summary>
        /// Returns TextToAdd_p when Value_p is not empty, else "": a separator that is only
        /// written after an existing text, e.g. msg += StringAddIfNotEmpty(msg, " // ").
        /// </summary>
        public static string StringAddIfNotEmpty(string Value_p, string TextToAdd_p)
        {
            return string.IsNullOrEmpty(Value_p) ? "" : (TextToAdd_p ?? "");
        }

        /// <summary>
        /// Adds Element_p to the separated list Text_p unless the list already holds it.
        /// </summary>
        public static string StringAddIfNotContained(string Text_p, string Element_p, string Separator_p)
        {
            string text_l = Text_p ?? "";
            if (string.IsNullOrEmpty(Element_p))
            {
                return text_l;
            }
            if (text_l.Split(new string[] { Separator_p ?? "" }, StringSplitOptions.None).Contains(Element_p))
            {
                return text_l;
            }
            return StringAddWithSepIfElementNotEmpty(text_l, Element_p, Separator_p);
        }

        #endregion

        #region replace / remove

        /// <summary>
        /// Expands environment values written as %NAME%, e.g. "%UGII_BASE_DIR%\UGII".
        /// </summary>
        public static string StringEnvironValuesGet(string Text_p)
        {
            if (string.IsNullOrEmpty(Text_p))
            {
                return "";
            }
            return Environment.ExpandEnvironmentVariables(Text_p);
        }

        /// <summary>
        /// Replaces every text of the list by Replacement_p.
        /// </summary>
        public static string StringReplaceMultiple(string Text_p, string[] ToReplace_p, string Replacement_p)
        {
            string text_l = Text_p ?? "";
            if (ToReplace_p == null)
            {
                return text_l;
            }
            foreach (string item_l in ToReplace_p)
            {
                if (!string.IsNullOrEmpty(item_l))
                {
                    text_l = text_l.Replace(item_l, Replacement_p ?? "");
                }
            }
            return text_l;
        }

        /// <summary>
        /// Collapses every run of Char_p into one, e.g. ("a   b", ' ') gives "a b".
        /// </summary>
        public static string StringRemoveMultipleChars(string Text_p, char Char_p)
        {
            return StringReplaceMultipleCharsWithOneChar(Text_p, Char_p, Char_p);
        }

        /// <summary>
        /// Replaces every run of Char_p by one NewChar_p, e.g. ("ERR  FAILED X", ' ', ':') gives
        /// "ERR:FAILED:X".
        /// </summary>
        public static string StringReplaceMultipleCharsWithOneChar(string Text_p, char Char_p, char NewChar_p)
        {
            if (string.IsNullOrEmpty(Text_p))
            {
                return "";
            }
            var SB = new StringBuilder(Text_p.Length);
            bool inRun_l = false;
            foreach (char c in Text_p)
            {
                if (c == Char_p)
                {
                    if (!inRun_l)
                    {
                        SB.Append(NewChar_p);
                    }
                    inRun_l = true;
                }
                else
                {
                    SB.Append(c);
                    inRun_l = false;
                }
            }
            return SB.ToString();
        }

        /// <summary>
        /// Collapses double blanks into one.
        /// </summary>
        public static string StringRemoveDoubledBlank(string Text_p)
        {
            return StringRemoveMultipleChars(Text_p, ' ');
        }

        /// <summary>
        /// Replaces every character that is not a letter or a digit by ReplaceChar_p.
        /// </summary>
        public static string StringRemoveSpecialChars(string Text_p, char ReplaceChar_p)
        {
            if (string.IsNullOrEmpty(Text_p))
            {
                return "";
            }
            var SB = new StringBuilder(Text_p.Length);
            foreach (char c in Text_p)
            {
                SB.Append(char.IsLetterOrDigit(c) ? c : ReplaceChar_p);
            }
            return SB.ToString();
        }

        /// <summary>
        /// Translates the easy wildcards of a user filter into T-SQL LIKE wildcards: '*' to '%'
        /// and '?' to '_'.
        /// </summary>
        public static string StringWildCard_GetEasyStr_Tsql(string Text_p)
        {
            return (Text_p ?? "").Replace('*', '%').Replace('?', '_');
        }

        /// <summary>
        /// Splits a text into its lines (CRLF, LF or CR).
        /// </summary>
        public static List<string> StringToListOfString(string Content_p)
        {
            var list_l = new List<string>();
            if (Content_p == null)
            {
                return list_l;
            }
            list_l.AddRange(Content_p.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
            return list_l;
        }

        #endregion

        #region compare

        public static bool StringEqualsIgnoringCase(this string Text_p, string Compare_p)
        {
            return string.Equals(Text_p, Compare_p, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A remark line starts with ';' or "//" (after leading blanks).
        /// </summary>
        public static bool StringIsStringRemarked(string Text_p)
        {
            string text_l = (Text_p ?? "").TrimStart();
            return text_l.StartsWith(";") || text_l.StartsWith("//");
        }

        /// <summary>
        /// Tests Text_p against the wildcard pattern ('*', '?', '#', [set]) without case; the
        /// answer is in ResultBol.
        /// </summary>
        public static JF_Return_cls StringIsLikeString(string Pattern_p, string Text_p)
        {
            var Result = new JF_Return_cls();
            Result.ResultBol = LikeOperator.LikeString(Text_p ?? "", Pattern_p ?? "", CompareMethod.Text);
            return Result;
        }

        /// <summary>
        /// Ok (ResultIsEverythingOk, ResultBol) when Text_p is like one of the patterns, e.g. an
        /// include list {"*"} matches every name. Otherwise the result is not ok.
        /// </summary>
        public static JF_Return_cls StringIsLikeOneElementInStringArray(string[] Patterns_p, string Text_p)
        {
            var Result = new JF_Return_cls();
            if (Patterns_p != null)
            {
                foreach (string pattern_l in Patterns_p)
                {
                    if (pattern_l != null && LikeOperator.LikeString(Text_p ?? "", pattern_l.Trim(), CompareMethod.Text))
                    {
                        Result.ResultBol = true;
                        Result.ReturnString = pattern_l;
                        return Result;
                    }
                }
            }
            Result.ResultBol = false;
            Result.ErrUp = true;
            return Result;
        }

        /// <summary>
        /// As StringIsLikeOneElementInStringArray, with the patterns in one text split at the
        /// separators, e.g. ("adm*;test", {';'}, "admin").
        /// </summary>
        public static JF_Return_cls StringIsLikeOneElementInString(string Patterns_p, char[] Separators_p, string Text_p)
        {
            string[] patterns_l = (Patterns_p ?? "").Split(Separators_p, StringSplitOptions.RemoveEmptyEntries);
            return StringIsLikeOneElementInStringArray(patterns_l, Text_p);
        }

        #endregion
    }
}
