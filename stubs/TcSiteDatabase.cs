// Shared by the stand-ins for Teamcenter's data_share, change_owner, check-out, data import, set status and export
// utilities (linked into their projects): the site's database named by TCSTUB_DB_PROVIDER and TCSTUB_DB_CONNECTION, and its
// queries with their values as parameters @p0, @p1, ...
using System;
using System.Collections.Generic;
using System.Data.Common;

internal static class TcSiteDatabase
{
    public static DbConnection Open()
    {
        var db = DbProviderFactories.GetFactory(Environment.GetEnvironmentVariable("TCSTUB_DB_PROVIDER")).CreateConnection();
        db.ConnectionString = Environment.GetEnvironmentVariable("TCSTUB_DB_CONNECTION");
        db.Open();
        return db;
    }

    public static List<string[]> Query(DbConnection db, string sql, params string[] p)
    {
        var rows = new List<string[]>();
        using (var command = Command(db, sql, p))
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                var row = new string[reader.FieldCount];
                for (int i = 0; i < row.Length; i++) { row[i] = reader.IsDBNull(i) ? "" : reader.GetValue(i).ToString(); }
                rows.Add(row);
            }
        }
        return rows;
    }

    /// <summary>The puid of the item (no revision given) or of its revision; null when the site does not hold it.</summary>
    public static string ItemOrRevision(DbConnection db, string item, string rev)
    {
        var rows = rev == ""
            ? Query(db, "SELECT puid FROM PITEM WHERE pitem_id = @p0", item)
            : Query(db, "SELECT r.puid FROM PITEM i JOIN PITEMREVISION r ON r.ritems_tagu = i.puid WHERE i.pitem_id = @p0 AND r.pitem_revision_id = @p1", item, rev);
        return rows.Count == 0 ? null : rows[0][0];
    }

    public static void Execute(DbConnection db, string sql, params string[] p)
    {
        using (var command = Command(db, sql, p))
        {
            command.ExecuteNonQuery();
        }
    }

    static DbCommand Command(DbConnection db, string sql, string[] p)
    {
        var command = db.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < p.Length; i++)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + i;
            parameter.Value = p[i];
            command.Parameters.Add(parameter);
        }
        return command;
    }
}
