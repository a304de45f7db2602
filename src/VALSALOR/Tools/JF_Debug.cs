using System.Data;
using System.Linq;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Texts for the debug log.
    /// </summary>
    public static class JF_Debug
    {
        /// <summary>
        /// The table name and its columns with their types, e.g. "Objects_tbl: Id (Guid), ObjectName (String)".
        /// </summary>
        public static string DataDataColumnCollectionAsString(string TableName_p, DataColumnCollection Columns_p)
        {
            return TableName_p + ": " + string.Join(", ", Columns_p.Cast<DataColumn>().Select(c => c.ColumnName + " (" + c.DataType.Name + ")").ToArray());
        }
    }
}
