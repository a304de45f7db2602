using System;

namespace VALSALOR.Tools.JF_NullValues_NZ
{
    /// <summary>
    /// The VB/Access "Nz": a value that may be null (or DBNull) replaced by a default.
    /// </summary>
    public static class NullValues
    {
        /// <summary>
        /// Returns the value as t, or the default when it is null, DBNull or not a t.
        /// </summary>
        public static t Nz<t>(object Value_p, t Default_p)
        {
            if (Value_p == null || Value_p is DBNull)
            {
                return Default_p;
            }
            if (Value_p is t)
            {
                return (t)Value_p;
            }
            return JF_Tools.CTypeTryDefault<t>(Value_p, ref Default_p);
        }
    }
}
