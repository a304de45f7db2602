/*
 * Holds a fixed version stamp, returned as stored or without its enclosing parentheses for
 * printing.
 */
namespace JobManager.CmdTools.CheckBox
{
    public class CBTools_2012_05_Main_VersionStamp
    {
        public CBTools_2012_05_Main_VersionStamp()
        {

        }
        public static string VersionStampStatic
        {
            get { return "(V2019-11-13.1/#LUp:A.Muster)"; }
        }
        public static string VersionStampStaticForPrint
        {
            // Each Trim strips that bracket only from both ends, so the text inside stays
            // untouched.
            get { return VersionStampStatic.Trim(new char[] { '(' }).Trim(new char[] { ')' }); }
        }
}
}
