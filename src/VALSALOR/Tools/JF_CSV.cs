namespace VALSALOR.Tools
{
    /// <summary>
    /// Helpers for the ';'-separated CSV files of the job manager.
    /// </summary>
    public static class JF_CSV
    {
        /// <summary>
        /// Turns a ';' that a CSV writer encoded inside a value ("#Chr59#", see CsvLogFile_cls) back into ';'.
        /// </summary>
        public static string Semik_Revers(string Value_p)
        {
            if (string.IsNullOrEmpty(Value_p))
            {
                return Value_p;
            }
            return Value_p.Replace("#Chr59#", ";");
        }
    }
}
