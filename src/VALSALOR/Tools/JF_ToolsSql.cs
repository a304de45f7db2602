/*
 * Builds pieces of SQL text: a SQL Server connection string, single-quote doubling for literals, a
 * datetime literal and WHERE filters. The filter path starts in Filter_AddFilter_GenericSql, which
 * splits the value text at a !NOT! or !NO! marker. Each half goes to
 * Filter_AddFilter_GenericSqlGen, which splits it on ';' and converts each value with
 * Sql_WildcardConvert_fromWindowsToSql_ext. That conversion turns '*' and '?' into '%' and '_' and
 * escapes literal '%', '_' and the escape character. It returns a Sql_WildcardConvert_Results,
 * whose FormatSqlComparison writes an equality or a LIKE test. The pieces are joined with IN, OR
 * and AND NOT.
 */
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
namespace VALSALOR.Tools
{
    public static class JF_ToolsSql
    {
        // SqlServer

        public static string SqlServerDBConnectionStringGetFromTemplate(string DataSource, string InitialCatalog, string UserId, string Password, string ConnectionTimeout, bool MultipleActiveResultSetsAdd)
        {
            // Writes server, database and timeout first. When UserId is null or empty it adds
            // Windows authentication; otherwise it adds the user and the password, which is passed
            // through JF_Encryption.DecryptIfEncrypted first. Values are inserted as given. For
            // example, ("srv","db","","x","30",true) gives "Data Source=srv;Initial
            // Catalog=db;Connection Timeout=30;Integrated
            // Security=SSPI;MultipleActiveResultSets=True;". Every result ends with ';'.
            string SqlServerDBConnectionStringGetFromTemplate_R = "";
            SqlServerDBConnectionStringGetFromTemplate_R = string.Format("Data Source={0};Initial Catalog={1};Connection Timeout={2}", DataSource, InitialCatalog, ConnectionTimeout);
            if (string.IsNullOrEmpty(UserId))
            { 
                SqlServerDBConnectionStringGetFromTemplate_R = SqlServerDBConnectionStringGetFromTemplate_R + ";Integrated Security=SSPI";
            }
            else
            {
                SqlServerDBConnectionStringGetFromTemplate_R = SqlServerDBConnectionStringGetFromTemplate_R + string.Format(";User ID={0};Password={1}", UserId, JF_Encryption.DecryptIfEncrypted(Password));
            }

            if (MultipleActiveResultSetsAdd)
            {
                SqlServerDBConnectionStringGetFromTemplate_R = SqlServerDBConnectionStringGetFromTemplate_R + ";MultipleActiveResultSets=True";
            }

            return SqlServerDBConnectionStringGetFromTemplate_R + ";";
        }

        // ReSharper disable once InconsistentNaming
        public static string Sql_SelectValueFormat(string SelectValue_p)
        {
            // Null becomes "". A value that contains "''" and whose every quote already belongs to
            // a doubled pair is returned unchanged, so a second call does not double it again.
            // Otherwise every quote is doubled. "it's" gives "it''s", "it''s" stays as it is, and
            // "a''b'c" gives "a''''b''c" because of the lone quote.
            string Sql_SelectValueFormat_R = default;

            if (SelectValue_p == null)
            {
                Sql_SelectValueFormat_R = string.Empty;
            }
            else if (SelectValue_p.Contains("''") && SingleQuotesAreDoubled(SelectValue_p))
            {
                Sql_SelectValueFormat_R = SelectValue_p;
            }
            else
            {
                Sql_SelectValueFormat_R = SelectValue_p.Replace("'", "''");
            }
            return Sql_SelectValueFormat_R;
        }

        /// <summary>
        /// Walks the string, stepping two places over each "''" pair, and fails on any quote not
        /// followed by another. "'''" fails at the third quote. A string without quotes passes,
        /// which is why the caller also requires "''" to be present.
        /// </summary>
        private static bool SingleQuotesAreDoubled(string value)
        {
            int i = 0;
            while (i < value.Length)
            {
                if (value[i] == '\'')
                {
                    if (i + 1 >= value.Length || value[i + 1] != '\'')
                    {
                        return false;
                    }
                    i += 2;
                }
                else
                {
                    i++;
                }
            }
            return true;
        }

        // ReSharper disable once InconsistentNaming
        public class Sql_WildcardConvert_Results
        {
            private readonly string originalString_lp; // the original input string
            private readonly StringBuilder asStringBuilderLp; // the resultant modified string as a StringBuilder object
            private string asString_lp; // the resultant modified string as a string (only assembled upon question) 
            private readonly bool containsWildcards_lp;
            private readonly bool containsEscapedCharacters_lp;
            private readonly char escapeCharacter_lp;

            /// <summary>
            /// Only the conversion implementation builds these results. The builder reference
            /// passed in is kept, and AsString caches its text on the first read, so later changes
            /// to AsStringBuilder are not seen by AsString or FormatSqlComparison. EscapeCharacter
            /// is '\0' when escaping was turned off.
            /// </summary>
            internal Sql_WildcardConvert_Results(string originalString_p, StringBuilder asStringBuilderP,
                bool containsWildcards_p, bool containsEscapedCharacters_p, char escapeCharacter_p)
            {
                this.asString_lp = null;
                this.originalString_lp = originalString_p;
                this.asStringBuilderLp = asStringBuilderP;
                this.containsWildcards_lp = containsWildcards_p;
                this.containsEscapedCharacters_lp = containsEscapedCharacters_p;
                this.escapeCharacter_lp = escapeCharacter_p;
            }

            // ReSharper disable once InconsistentNaming
            public string OriginalString
            {
                get => originalString_lp;
            }

            // ReSharper disable once InconsistentNaming
            public StringBuilder AsStringBuilder
            {
                get => asStringBuilderLp;
            }

            // ReSharper disable once InconsistentNaming
            public string AsString
            {
                get
                {
                    if (asString_lp == null)
                    {
                        // A null builder reads as "".
                        asString_lp = asStringBuilderLp == null ? string.Empty : asStringBuilderLp.ToString();
                    }
                    return asString_lp;
                }
            }
            // ReSharper disable once InconsistentNaming
            public string FormatSqlComparison(string fieldName, bool useEquals = true)
            {
                // ReSharper disable once InconsistentNaming
                string FormatSqlComparison_R;
                // A wildcard result gives "col LIKE 'pat'" or "col NOT LIKE 'pat'", with " ESCAPE
                // 'c'" added only when escaped characters were produced. Otherwise it gives
                // "col='val'" or "col<>'val'", without spaces. For input "ab*" on column N the
                // result is "N LIKE 'ab%'". The value is placed between quotes as it is, so quote
                // doubling must already have happened during conversion.
                if (ContainsWildcards)
                {
                    // ReSharper disable once UseStringInterpolation
                    FormatSqlComparison_R = string.Format("{0} {1}LIKE '{2}'{3}", fieldName, !useEquals ? "NOT " : "", AsString, !ContainsEscapedCharacters ? "" : string.Format(" ESCAPE '{0}'", EscapeCharacter));
                }
                else
                {
                    // ReSharper disable once UseStringInterpolation
                    FormatSqlComparison_R = string.Format("{0}{1}'{2}'", fieldName, !useEquals ? "<>" : "=", AsString);
                }
                return FormatSqlComparison_R;
            }
            // ReSharper disable once InconsistentNaming
            public bool ContainsWildcards
            {
                get => containsWildcards_lp;
            }

            public bool ContainsEscapedCharacters
            {
                get => containsEscapedCharacters_lp;
            }

            // ReSharper disable once InconsistentNaming
            public char EscapeCharacter
            {
                get => escapeCharacter_lp;
            }
        }

        [Obsolete("Use the improved Sql_WildcardConvert_fromWindowsToSql_sb_ext() method instead.")]
        public static string Sql_WildcardConvert_fromWindowsToSql(string SQL_p)
        {
            // ReSharper disable once InconsistentNaming
            string Sql_WildcardConvert_fromWindowsToSql_R = default;

            // Null returns "". Otherwise it converts with escaping and quote doubling both off, so
            // "a*b?" becomes "a%b_", and a literal '%' or '_' in the input passes through and acts
            // as a wildcard.
            if (SQL_p == null)
            {
                Sql_WildcardConvert_fromWindowsToSql_R = string.Empty;
            }
            else
            {
                Sql_WildcardConvert_fromWindowsToSql_R = Sql_WildcardConvert_fromWindowsToSql_ext(SQL_p, null, false).AsString;
            }

            return Sql_WildcardConvert_fromWindowsToSql_R;
        }

        // ReSharper disable once InconsistentNaming
        public static Sql_WildcardConvert_Results Sql_WildcardConvert_fromWindowsToSql_ext(string SQL_p, char? escapeCharacter_p = '\\', bool escapeSingleQuotes_p = true)
        {
            // ReSharper disable once InconsistentNaming
            Sql_WildcardConvert_Results Sql_WildcardConvert_fromWindowsToSql_ext_R;
            // Null input gives a null result, unlike the string wrapper above. The defaults escape
            // with backslash and double quotes; passing null for the escape character turns all
            // escaping off. A fresh builder is made from the string, so the caller's text is not
            // changed.
            if (SQL_p == null)
            {
                Sql_WildcardConvert_fromWindowsToSql_ext_R = null;
            }
            else
            {
                Sql_WildcardConvert_fromWindowsToSql_ext_R = Sql_WildcardConvert_fromWindowsToSql_implementation(new StringBuilder(SQL_p), SQL_p, escapeCharacter_p, escapeSingleQuotes_p);
            }

            return Sql_WildcardConvert_fromWindowsToSql_ext_R;
        }

        [Obsolete("Use the improved Sql_WildcardConvert_fromWindowsToSql_sb_ext() method instead.")]
        public static void Sql_WildcardConvert_fromWindowsToSql_sb(ref StringBuilder SQL_p)
        {
            // A null reference is left as it is. Otherwise the caller's variable is replaced by
            // the result's new builder rather than the original being edited, with escaping and
            // quote doubling off.
            if (SQL_p != null)
            {
                Sql_WildcardConvert_Results Sql_WildcardConvert_Results_P;

                Sql_WildcardConvert_Results_P = Sql_WildcardConvert_fromWindowsToSql_sb_ext(SQL_p, null, false);
                SQL_p = Sql_WildcardConvert_Results_P.AsStringBuilder;
            }
        }

        // ReSharper disable once InconsistentNaming
        public static Sql_WildcardConvert_Results Sql_WildcardConvert_fromWindowsToSql_sb_ext(StringBuilder SQL_p, char? escapeCharacter_p = '\\', bool escapeSingleQuotes_p = true)
        {
            // ReSharper disable once InconsistentNaming
            Sql_WildcardConvert_Results Sql_WildcardConvert_fromWindowsToSql_sb_ext_R;
            // Converts the builder to text and delegates, so the caller's builder is left
            // untouched and the result carries a separate one.
            if (SQL_p == null)
            {
                Sql_WildcardConvert_fromWindowsToSql_sb_ext_R = null;
            }
            else
            {
                Sql_WildcardConvert_fromWindowsToSql_sb_ext_R = Sql_WildcardConvert_fromWindowsToSql_ext(SQL_p.ToString(), escapeCharacter_p, escapeSingleQuotes_p);
            }
            return Sql_WildcardConvert_fromWindowsToSql_sb_ext_R;
        }

        /// <summary>
        /// Converts a string containing Windows or *nix wildcard characters into a SQL form, optionally escaping characters as specified. 
        /// </summary>
        /// <param name="SQL_sb">StringBuilder object containing the characters to be converted.</param>
        /// <param name="SQL_String">Should be the ToString() of the catenated StringBuilder object. Passed so as to avoid conversion twice</param>
        /// <param name="escapeCharacter_p">The character which will be applied to any character already containing wildcard or escape characters.
        /// For SQL Server normally backslash; for Oracle normally percentage; or turn off function by setting to null</param>
        /// <param name="escapeSingleQuotes_p">Switch for Oracle, where single-quote / apostrophe doesn't need to be escaped, since WHERE filters are bounded by single quotes</param>
        /// <returns>The converted string together with whether it contains wildcards and escaped characters</returns>
        /// <remarks>Translations: '*' --> '%', '?' --> '_', '%' --> '\%', '_' --> '\_'</remarks>
        private static Sql_WildcardConvert_Results Sql_WildcardConvert_fromWindowsToSql_implementation(StringBuilder SQL_sb, string SQL_String, char? escapeCharacter_p, bool escapeSingleQuotes_p)
        {
            // A null escape character leaves escapeChar as '\0' and skips every escaping step
            // below.
            bool needsEscape = escapeCharacter_p.HasValue;
            char escapeChar = needsEscape ? escapeCharacter_p.Value : default(char);
            bool escapingSomeChars = false;
            bool SQL_String_HasWildcards = false;

            // Three cases follow. Text with '*', '?' or '[' is treated as a pattern. Text without
            // them that contains the escape character is unescaped so it can be compared with '='.
            // Other text only has its quotes doubled. '[' triggers the pattern path but is never
            // translated, so it reaches LIKE unchanged. For example, "50\%" with a backslash
            // escape takes the second case, becomes "50%", and is compared literally.
            if (SQL_String.Contains("*") | SQL_String.Contains("?") | SQL_String.Contains("["))
            {
                // String contains wildcard characters

                string SQL_String_NoEscapedChars;
                // Removing the escaped forms of '*', '?' and '[' shows whether any unescaped
                // wildcard remains. With a backslash escape, "a\*b" has none and is not a pattern,
                // while "a\*b*" is.
                if (needsEscape)
                {
                    // ReSharper disable once StringIndexOfIsCultureSpecific.1
                    SQL_String_NoEscapedChars = new StringBuilder(SQL_String).Replace(escapeChar + "*", "").Replace(escapeChar + "?", "").Replace(escapeChar + "[", "").ToString();
                    // ReSharper disable once StringIndexOfIsCultureSpecific.1
                    SQL_String_HasWildcards = SQL_String_NoEscapedChars.Contains("*") | SQL_String_NoEscapedChars.Contains("?") | SQL_String_NoEscapedChars.Contains("[");
                }
                else
                {
                    // Without an escape character, every '*', '?' or '[' counts as a wildcard.
                    SQL_String_HasWildcards = true;
                }

                // When no unescaped wildcard remains, the else branch below drops the escape
                // before '*', '?' and '[', so "a\*b" becomes "a*b" and is compared with '='. '%'
                // and '_' are not escaped in that branch.
                if (SQL_String_HasWildcards)
                {
                    // string doesn't only consist of escaped wildcard characters

                    if (needsEscape)
                    {
                        // Already-escaped sequences are swapped for placeholder tokens that
                        // contain no escape character, '*', '?', '%' or '_'. This keeps the escape
                        // doubling and the '*'/'?' translation that follow from altering them.
                        if (SQL_String.Contains(escapeChar))
                        {
                            // string contains characters to be escaped

                            SQL_sb.Replace(escapeChar + "*", "<ASTERIX>").Replace(escapeChar + "?", "<QUESTIONMARK>").Replace(escapeChar + "[", "<ESCAPED-SQUAREBRACE>")
                                  .Replace(escapeChar + "%", "<ESCAPED-PERCENT>").Replace(escapeChar + "_", "<ESCAPED-UNDERSCORE>")
                                  .Replace(escapeChar.ToString() + escapeChar, "<ESCAPED-ESCAPE>");
                        }

                        // The snapshot is taken before the escape character, '%' and '_' are
                        // escaped. escapingSomeChars becomes true when that escaping changes the
                        // text, or when the snapshot holds an "<ESCAPED-" token. Escaped '*' and
                        // '?' use tokens without that prefix because they come back as bare '*'
                        // and '?', which LIKE reads literally and which need no ESCAPE clause.
                        string SQL_String_BeforeReplaceOfConvertibleCharacters = SQL_sb.ToString();

                        // escape characters that will remain unchanged
                        SQL_sb.Replace(Conversions.ToString(escapeChar), escapeChar + Conversions.ToString(escapeChar))
                              .Replace("%", escapeChar + "%")   // not in windows, but necessary for sql, to be converted back to % if needed
                              .Replace("_", escapeChar + "_");   // not in windows, but necessary for sql, to be converted back to _ if needed

                        // determine if any wildcard characters were escaped
                        escapingSomeChars = string.Compare(SQL_String_BeforeReplaceOfConvertibleCharacters, SQL_sb.ToString()) == 0
                            ? SQL_String_BeforeReplaceOfConvertibleCharacters.Contains("<ESCAPED-") : true;
                    }

                    // adjust special windows & *nix characters to sql
                    SQL_sb.Replace("*", "%")
                          .Replace("?", "_");

                    // Translation to '%' and '_' comes after the escaping above, so the new
                    // wildcards are not themselves escaped. The tokens are then turned back. With
                    // backslash, "a\*b*c_d" goes to "a<ASTERIX>b*c_d", then "a<ASTERIX>b*c\_d",
                    // then "a<ASTERIX>b%c\_d", and ends as "a*b%c\_d" with both flags true.
                    if (needsEscape && SQL_String.Contains(escapeChar))
                    {
                        // escapeChar.ToString() is needed where two escape characters are joined,
                        // since adding two chars would give an int rather than a string.
                        SQL_sb.Replace("<ASTERIX>", "*")
                              .Replace("<QUESTIONMARK>", "?")
                              .Replace("<ESCAPED-SQUAREBRACE>", escapeChar + "[")
                              .Replace("<ESCAPED-PERCENT>", escapeChar + "%")
                              .Replace("<ESCAPED-UNDERSCORE>", escapeChar + "_")
                              .Replace("<ESCAPED-ESCAPE>", escapeChar.ToString() + escapeChar);
                    }
                }
                else if (needsEscape)
                {
                    // string contains _only_ escaped wildcard characters
                    // because part of the mechanism is to convert "*" into %, and "*" would otherwise contain obvious "*" wildcard characters,
                    // we have to remove any escape characters and leave the raw "[", "?", "*".  (That is, we consciously choose
                    // to match the pattern of "*" rather than the string "*", although I honestly can't think of a scenario where this would be an issue.)

                    SQL_sb.Replace(escapeChar + "*", "*")
                          .Replace(escapeChar + "?", "?")
                          .Replace(escapeChar + "[", "[");
                }
            }
            else if (needsEscape && SQL_String.Contains(escapeChar))
            {
                // string contains no windows or *nix wildcard characters and needs unescaping in case @querying_wildcard=1
                SQL_sb.Replace(escapeChar + "*", "*")
                      .Replace(escapeChar + "?", "?")
                      .Replace(escapeChar + "%", "%")
                      .Replace(escapeChar + "_", "_")
                      .Replace(escapeChar + "[", "[")
                      .Replace(escapeChar.ToString() + escapeChar, escapeChar.ToString()); // escapeChar + escapeChar --> escapeChar
            }

            // double any single quote characters
            if (escapeSingleQuotes_p)
            {
                // Runs in all three cases and doubles every quote, including quotes that were
                // already doubled; the Sql_SelectValueFormat check is not applied here.
                SQL_sb.Replace("'", "''"); // double any quotes
            }

            // The raw input is kept as OriginalString for callers that test it, such as the "''"
            // check in Filter_AddFilter_GenericSqlGen.
            return new Sql_WildcardConvert_Results(SQL_String, SQL_sb, containsWildcards_p: SQL_String_HasWildcards, containsEscapedCharacters_p: escapingSomeChars, escapeCharacter_p: escapeChar);
        }

        // ReSharper disable once InconsistentNaming
        public static string DateTimeForSqlServer(DateTime DateTime_p)
        {
            // Builds a CONVERT with style 120, SQL Server's yyyy-mm-dd hh:mi:ss form. Month, day
            // and time parts are padded to two digits, and fractions of a second are dropped.
            return "Convert(datetime,'"
                    + Conversions.ToString(DateTime_p.Year) + "-"
                    + DateTime_p.Month.ToString("00") + "-"
                    + DateTime_p.Day.ToString("00") + " "
                    + DateTime_p.Hour.ToString("00") + ":"
                    + DateTime_p.Minute.ToString("00") + ":"
                    + DateTime_p.Second.ToString("00") + "',120)";
        }

        /// <summary>
        /// Tests for both Windows ('*', '?') and SQL ('%', '_') wildcard characters; null counts as
        /// none. Unlike the conversion, it does not count '['.
        /// </summary>
        public static bool StringContainsWildcard(string StringIn)
        {
            bool StringContainsWildcard_r;
            if (StringIn == null)
            {
                StringContainsWildcard_r = false;
            }
            else if (StringIn.Contains("*") | StringIn.Contains("?") | StringIn.Contains("%") | StringIn.Contains("_"))
            {
                StringContainsWildcard_r = true;
            }
            else
            {
                StringContainsWildcard_r = false;
            }

            return StringContainsWildcard_r;
        }

        /// <summary>
        /// Operators starting with "IN", in any case, treat the values as a ';'-separated list.
        /// Every other operator gives "col op 'value'", with quotes doubled through
        /// Sql_SelectValueFormat. A null value becomes "".
        /// </summary>
        public static StringBuilder Filter_AddFilter_GenericSqlGen(string ColumeName_p, string SQLOperator_p, string WhereSelect_Values_p)
        {
            // ReSharper disable once InconsistentNaming
            StringBuilder Filter_AddFilter_GenericSqlGen_R = new StringBuilder();
            var sbSqlGen = new StringBuilder();
            string lcSqlGen = "";
            char[] seps = { ';' };

            if (WhereSelect_Values_p == null)
            {
                WhereSelect_Values_p = string.Empty;
            }

            // first try to parse the passed arg as an "in list" of items, where the argument string contains separated items of valid "IN" format

            if (SQLOperator_p.ToUpper().StartsWith("IN"))
            {
                // attempt to worm our way through the input string as a list of explicit values and values with wildcards
                string[] valueLSL = WhereSelect_Values_p.Split(seps);

                var sbInWildcards = new StringBuilder();

                foreach (var valueEntry in valueLSL)
                {
                    // Each entry uses the default backslash escape and quote doubling, so "ab\*"
                    // is matched literally and "ab*" as a pattern.
                    var sql_result = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext(valueEntry);

                    string seNew = sql_result.AsString;

                    // Pattern entries become LIKE tests joined by OR.
                    if (sql_result.ContainsWildcards)
                    {
                        // deal with wildcards all in a row --> filter with LIKE condition(s)

                        if (sbInWildcards.Length > 0)
                        {
                            sbInWildcards.Append(" OR ");
                        }

                        sbInWildcards.Append(sql_result.FormatSqlComparison(ColumeName_p));
                    }

                    // Plain entries go to the IN list. Empty entries, as from "a;;b" or a trailing
                    // ';', are skipped.
                    if (! sql_result.ContainsWildcards & ! string.IsNullOrEmpty(seNew))
                    {
                        // deal with list options all in a row --> IN (xx,xyz,'zyx')

                        if (sbSqlGen.Length > 0)
                        {
                            sbSqlGen.Append(",");
                        }

                        // An entry of exactly "''" stands for the empty string. Its converted form
                        // would be "''''" after quote doubling, so the raw text is appended
                        // instead of being quoted again.
                        if (string.Compare(sql_result.OriginalString, "''") == 0)
                        {
                            sbSqlGen.Append(sql_result.OriginalString);
                        }
                        else
                        {
                            sbSqlGen.Append("'").Append(seNew).Append("'");
                        }
                    }
                } // end for (each expression in in list)

                lcSqlGen = sbInWildcards.ToString();
                JF_StringBuilder.TrimEndChar(ref sbSqlGen, seps);

                // put the "in list" of expressions and values together
                if (sbSqlGen.Length > 0 & Operators.CompareString(lcSqlGen, "", false) != 0)
                {
                    // Both kinds are present here. For column N and "ab*;x;y" this gives "(N IN
                    // ('x','y') OR N LIKE 'ab%')".
                    Filter_AddFilter_GenericSqlGen_R.Append("(").Append(ColumeName_p).Append(" IN (").Append(sbSqlGen).Append(")").Append(" OR ").Append(lcSqlGen).Append(")");
                }
                else
                {
                    if (sbSqlGen.Length > 0)
                    {
                        // Counts split parts, empty ones included, so "x" gives "N='x'" while "x;"
                        // gives "N IN ('x')". A single "''" also matches NULL: "(N='' OR N IS
                        // NULL)".
                        if (valueLSL.Length == 1)
                        {
                            if (string.Compare(sbSqlGen.ToString(), "''", false) == 0)
                            {
                                Filter_AddFilter_GenericSqlGen_R.AppendFormat("({0}={1} OR {0} IS NULL)", ColumeName_p, sbSqlGen.ToString());
                            }
                            else
                            {
                                Filter_AddFilter_GenericSqlGen_R.AppendFormat("{0}={1}", ColumeName_p, sbSqlGen.ToString());
                            }
                        }
                        else
                        {
                            Filter_AddFilter_GenericSqlGen_R.AppendFormat("{0} IN ({1})", ColumeName_p, sbSqlGen.ToString());
                        }
                    }

                    // When there are only patterns, the OR chain is wrapped in parentheses. If
                    // every entry was empty, the builder stays empty.
                    if (Operators.CompareString(lcSqlGen, "", false) != 0)
                    {
                        Filter_AddFilter_GenericSqlGen_R.Append("(").Append(lcSqlGen).Append(")");
                    }
                }


            }
            else
            {
                // For example, column N, operator "=" and value "it's" give "N = 'it''s'".
                Filter_AddFilter_GenericSqlGen_R.Append(ColumeName_p).Append(" ").Append(SQLOperator_p).Append(" '").Append(Sql_SelectValueFormat(WhereSelect_Values_p)).Append("'");
            }

            return Filter_AddFilter_GenericSqlGen_R;
        }

        /// <summary>
        /// Returns a new builder and leaves SQL_p unchanged. It is empty when there is nothing to
        /// add, holds the addition alone when SQL_p is empty, and otherwise holds SQL_p, the
        /// condition word and the addition, separated by spaces.
        /// </summary>
        public static StringBuilder Filter_AddFilter_GenericSql_remove(StringBuilder SQL_p, string SQLcondition_p, string SQLtoAdd_p)
        {
            if (SQLtoAdd_p == null)
            {
                SQLtoAdd_p = string.Empty;
            }

            var sb = new StringBuilder();

            if (Operators.CompareString(SQLtoAdd_p, "", false) == 0)
            {
                return sb;
            }

            if (SQL_p.Length > 0)
            {
                sb.Append(SQL_p).Append(" ").Append(SQLcondition_p).Append(" ");
            }

            sb.Append(SQLtoAdd_p);

            return sb;
        }

        /// <summary>
        /// Joins the same way as the method above, but appends to the caller's builder in place. A
        /// null or empty addition leaves it unchanged.
        /// </summary>
        public static void Filter_AddFilter_GenericSql(ref StringBuilder SQL_p, string SQLcondition_p, string SQLtoAdd_p)
        {
            if (SQLtoAdd_p == null)
            {
                SQLtoAdd_p = string.Empty;
            }
            if (SQLtoAdd_p.Length >= 1)
            {
                if (SQL_p.Length > 0)
                {
                    SQL_p.Append(" ").Append(SQLcondition_p).Append(" ");
                }

                SQL_p.Append(SQLtoAdd_p);
            }
        }

        /// <summary>
        /// Only the first marker is used, with "!NOT!" searched before "!NO!", both ignoring case.
        /// Text after the marker, including any further marker, forms the second part. Without a
        /// marker the array holds the whole string, so callers tell the cases apart by length. Null
        /// input fails at IndexOf.
        /// </summary>
        public static string[] StringSplitAtNotSeparator(string stringToSplit)
        {
            // I don't know why order of these matters, but it does.
            // test case is: '456935!NOT!900130' must return:
            //               p1 = '456935'
            //               p2 = '900130'
            int notPositionIndex = stringToSplit.IndexOf("!NOT!", StringComparison.InvariantCultureIgnoreCase);

            var stringToSplitLength = default(int);
            if (notPositionIndex >= 0)
            {
                stringToSplitLength = 5;
            }

            if (notPositionIndex < 0)
            {
                notPositionIndex = stringToSplit.IndexOf("!NO!", StringComparison.InvariantCultureIgnoreCase);
                if (notPositionIndex >= 0)
                {
                    stringToSplitLength = 4;
                }
            }

            string[] alreadySplitString;
            if (notPositionIndex >= 0)
            {
                alreadySplitString = new[]
                {
                    stringToSplit.Substring(0,notPositionIndex),
                    stringToSplit.Substring(notPositionIndex + stringToSplitLength)
                };
            }
            else
            {
                alreadySplitString = new[] { stringToSplit };
            }

            return alreadySplitString;
        }

        /// <summary>
        /// Each CRLF becomes a ';' separator and tabs are removed before splitting, so a value
        /// spread over lines works like a ';' list. A lone LF is left as it is.
        /// </summary>
        public static void Filter_AddFilter_GenericSql(StringBuilder SQL_pr, string ColumeName_p, string SQLcondition_p, string WhereSelect_Values_p, bool vbCrLfAdd_p = false)
        {
            var sb = new StringBuilder();
            var sbInclude = new StringBuilder();
            var sbExclude = new StringBuilder();

            if (WhereSelect_Values_p == null)
            {
                WhereSelect_Values_p = string.Empty;
            }

            WhereSelect_Values_p = WhereSelect_Values_p.Replace("\r\n", ";").Replace("\t", "");

            string[] allStrings = StringSplitAtNotSeparator(WhereSelect_Values_p);

            string strInclude, strExclude;

            // With a marker, either half may be empty; "!NOT!x", for example, builds only the
            // exclusion.
            if (allStrings.Length == 2)
            {
                strInclude = allStrings[0];
                strExclude = allStrings[1];
            }
            else
            {
                strExclude = "";
                strInclude = WhereSelect_Values_p;
            }

            if (Operators.CompareString(strInclude, "", false) != 0)
            {
                sbInclude = JF_ToolsSql.Filter_AddFilter_GenericSqlGen(ColumeName_p, SQLcondition_p, strInclude);
            }

            if (Operators.CompareString(strExclude, "", false) != 0)
            {
                sbExclude = JF_ToolsSql.Filter_AddFilter_GenericSqlGen(ColumeName_p, SQLcondition_p, strExclude);
            }

            // Both halves give "((inc) AND NOT (exc))". For column N, operator "IN" and
            // "A*;B!NOT!AB1", the text is "(((N IN ('B') OR N LIKE 'A%')) AND NOT (N='AB1'))". A
            // single half gives either the inclusion alone or "(NOT exc)".
            if (sbInclude.Length > 0 & sbExclude.Length > 0)
            {
                sb.Append("((").Append(sbInclude).Append(") AND NOT (").Append(sbExclude).Append("))");
            }
            else
            {
                if (sbInclude.Length > 0)
                {
                    sb.Length = 0;
                    sb.Append(sbInclude);
                }

                if (sbExclude.Length > 0)
                {
                    sb.Length = 0;
                    sb.Append("(NOT ").Append(sbExclude).Append(")");
                }
            }

            // The new filter is joined to existing text with AND. Nothing is appended when both
            // halves are empty, and the optional CRLF follows only an appended filter.
            if (sb.Length > 0)
            {
                if (SQL_pr.Length > 0)
                {
                    SQL_pr.Append(" AND ");
                }
                SQL_pr.Append(sb);
                if (vbCrLfAdd_p)
                {
                    SQL_pr.Append("\r\n");
                }
            }
        }

        // ReSharper disable once InconsistentNaming
        public static string Filter_AddFilter_LikeSql(string SqlCur_p, string SQLOperator_p, string ColumeName_p, string WhereSelect_Values_p)
        {
            // An empty or null value returns SqlCur_p unchanged. Otherwise any existing text is
            // followed by the operator and two spaces, then "col LIKE '...'". The value is
            // converted by JF_ToolsString.StringWildCard_GetEasyStr_Tsql and then has its quotes
            // doubled.
            string Filter_AddFilter_LikeSql_R = "";

            if (WhereSelect_Values_p == null)
            {
                WhereSelect_Values_p = string.Empty;
            }

            if (Operators.CompareString(WhereSelect_Values_p, "", false) != 0)
            {
                if (Operators.CompareString(SqlCur_p, "", false) != 0)
                {
                    Filter_AddFilter_LikeSql_R = SqlCur_p + " " + SQLOperator_p + "  ";
                }

                Filter_AddFilter_LikeSql_R = Filter_AddFilter_LikeSql_R + ColumeName_p + " LIKE '" + Sql_SelectValueFormat(JF_ToolsString.StringWildCard_GetEasyStr_Tsql(WhereSelect_Values_p)) + "'";
            }
            else
            {
                Filter_AddFilter_LikeSql_R = SqlCur_p;
            }

            return Filter_AddFilter_LikeSql_R;
        }

        private static string Filter_AddFilter_LikeSql(string ColumeName_p, string WhereSelect_Values_p)
        {
            // ReSharper disable once InconsistentNaming
            string Filter_AddFilter_LikeSql_R = "";

            if (WhereSelect_Values_p == null)
            {
                WhereSelect_Values_p = string.Empty;
            }

            // The exact value "''" matches empty or NULL. An empty value returns "", and anything
            // else becomes a LIKE test converted as in the public overload.
            if ( string.Compare(WhereSelect_Values_p, "''") == 0)
            {
                Filter_AddFilter_LikeSql_R += string.Format("({0}='' or {0} IS Null)", ColumeName_p);
            }
            else if (Operators.CompareString(WhereSelect_Values_p, "", false) != 0)
            {
                Filter_AddFilter_LikeSql_R = Filter_AddFilter_LikeSql_R + ColumeName_p + " LIKE '" + Sql_SelectValueFormat(JF_ToolsString.StringWildCard_GetEasyStr_Tsql(WhereSelect_Values_p)) + "'";
            }

            return Filter_AddFilter_LikeSql_R;
        }
    }

}
