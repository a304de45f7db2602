/*
 * Turns user filters written with Windows wildcards into SQL Server conditions: a LIKE with an
 * ESCAPE clause when wildcards remain, an equality otherwise, and mixed IN lists for values
 * separated by ';'.
 */
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// User filters with Windows wildcards turned into SQL Server conditions.
    /// </summary>
    public class SqlWildcardTests
    {
        [Fact]
        public void WindowsWildcardsBecomeALikeCondition()
        {
            var result = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext("AB*_0?");

            Assert.True(result.ContainsWildcards);
            // Trace: '*' becomes '%' and '?' becomes '_'. The literal '_' is a LIKE wildcard, so
            // it is escaped as "\_", and ESCAPE '\' declares that escape character.
            Assert.Equal("AB%\\_0_", result.AsString);
            Assert.Equal("ObjectName LIKE 'AB%\\_0_' ESCAPE '\\'", result.FormatSqlComparison("ObjectName"));
        }

        [Fact]
        public void AValueWithoutWildcardsIsComparedForEqualityWithQuotesDoubled()
        {
            var result = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext("O'Neil_1");

            Assert.False(result.ContainsWildcards);
            // Without wildcards an equality test is built; the false argument turns it into <>.
            // The apostrophe is doubled as SQL string literals need, and '_' stays unescaped
            // because no LIKE is used.
            Assert.Equal("ObjectOwner<>'O''Neil_1'", result.FormatSqlComparison("ObjectOwner", false));
        }

        [Fact]
        public void AnEscapedWildcardIsMatchedLiterally()
        {
            var result = JF_ToolsSql.Sql_WildcardConvert_fromWindowsToSql_ext("A\\*B");

            Assert.False(result.ContainsWildcards);
            // The backslash makes '*' literal. No wildcard is left, so AsString holds the plain
            // text.
            Assert.Equal("A*B", result.AsString);
        }

        [Fact]
        public void AnInListMixesExactValuesAndLikeConditions()
        {
            // Values are split at ';'. The one with a wildcard becomes a LIKE condition, and the
            // exact one is kept as a quoted value.
            string sql = JF_ToolsSql.Filter_AddFilter_GenericSqlGen("ObjectType", "IN", "UGMASTER;UGPART*").ToString();

            Assert.Contains("ObjectType LIKE 'UGPART%'", sql);
            Assert.Contains("'UGMASTER'", sql);
        }

        [Fact]
        public void AnInFilterValueWithAnApostropheHasItsQuoteDoubledOnce()
        {
            var sql = new System.Text.StringBuilder();

            JF_ToolsSql.Filter_AddFilter_GenericSql(sql, "[ProcessOwner]", "IN", "O'Neil;", false);

            // The trailing ';' leaves an empty item, which does not appear in the list. The
            // apostrophe is doubled exactly once, not once per processing step.
            Assert.Equal("[ProcessOwner] IN ('O''Neil')", sql.ToString());
        }
    }
}
