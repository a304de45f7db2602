using System;
using System.Data;
using System.Data.Common;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Adds parameters to a command of any provider (the data source builds its commands through its DbProviderFactory).
    /// </summary>
    public static class DbCommandExtensions
    {
        /// <summary>
        /// Adds a new parameter and returns it; a null value is sent as DBNull. Without a type (or size) the provider takes it from the value.
        /// </summary>
        public static DbParameter ParameterAddNew(this DbCommand cmd, string parameterName, object value, DbType? dbType = null, int? size = null, ParameterDirection direction = ParameterDirection.Input, bool isNullAllowed = false)
        {
            DbParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = parameterName;
            if (dbType.HasValue)
                parameter.DbType = dbType.Value;
            if (size.HasValue)
                parameter.Size = size.Value;
            parameter.Direction = direction;
            parameter.IsNullable = isNullAllowed;
            parameter.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(parameter);
            return parameter;
        }
    }
}
