using System.Collections.Generic;
using Nest;

namespace ElasticClientLib
{
    /// <summary>
    /// Reads the records of one index whose field holds a given value, through the client handed in.
    /// </summary>
    public class Nest
    {
        /// <summary>
        /// Exact compares the field's whole value (a term query on its keyword form); FullText matches the
        /// value's words against the field's words (a match query).
        /// </summary>
        public enum MatchType
        {
            Exact,
            FullText
        }

        /// <summary>
        /// The most records one search returns.
        /// </summary>
        private const int MaxRecords = 1000;

        /// <summary>
        /// The records of indexName whose fieldName matches value; none when the index is missing or the search
        /// fails.
        /// </summary>
        public IReadOnlyCollection<T> GetRecordTs<T>(ElasticClient client, string indexName, string fieldName,
            string value, MatchType matchType) where T : class
        {
            var response = client.Search<T>(s => s
                .Index(indexName)
                .Size(MaxRecords)
                .Query(q => matchType == MatchType.Exact
                    ? q.Term(t => t.Field(fieldName + ".keyword").Value(value))
                    : q.Match(m => m.Field(fieldName).Query(value))));
            return response.Documents;
        }
    }
}
