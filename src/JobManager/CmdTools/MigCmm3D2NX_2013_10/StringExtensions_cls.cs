namespace JobManager.CmdTools.MigCmm3D2NX_2013_10
{
    /// <summary>
    /// String checks the status evaluations use on release states.
    /// </summary>
    public static class StringExtensions_cls
    {
        /// <summary>True when the text has a value and that value differs (case-sensitive) from the one given.</summary>
        public static bool StringIsNotEmptyAndisNotEqualTo(this string Text_p, string Compare_p)
        {
            return !string.IsNullOrEmpty(Text_p) && !string.Equals(Text_p, Compare_p);
        }
    }
}
