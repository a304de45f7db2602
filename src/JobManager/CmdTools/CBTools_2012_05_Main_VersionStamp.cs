/*
 * Supplies a fixed version stamp string, and a print form of it made by trimming '(' and then ')'
 * from both ends, so "(X)" becomes "X".
 */
namespace JobManager.CmdTools
{
    public class CBTools_2012_05_Main_VersionStamp
    {
        public CBTools_2012_05_Main_VersionStamp()
        { }

        public static string VersionStampStatic
        {
            get
            {
                return "(V2019-11-13.1/#LUp:B.Smith)";
            }
        }

        public static string VersionStampStaticForPrint
        {
            get
            {
                return VersionStampStatic.Trim('(').Trim(')');
            }
        }
    }
}
