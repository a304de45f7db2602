/*
 * Supplies a constant, parenthesized version stamp text through a static read-only property.
 */
namespace JobManager.CmdTools
{
    public class RefileTc_2012_01_Main_VersionStamp
    {
        /// <summary>
        /// Static, so callers read the stamp without creating an instance.
        /// </summary>
        public static string VersionStampStatic
        {
            get
            {
                return "(V2012-01)";
            }
        }
    } //public class RefileTc_2012_01_Main_VersionStamp
} //namespace JobManager.CmdTools
