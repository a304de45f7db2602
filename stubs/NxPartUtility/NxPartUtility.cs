// Stand-in for NX's part utility program part_utility.exe, which PartUtility_2018_04's PROCESSDATASETS starts
// (-RfProg_DPNE) per Teamcenter dataset:
//   part_utility [options] -part="@DB/<item>/<rev>" -u=<user> -p=<pw> -g=<group>
// It works like the refile_part stand-in on Teamcenter parts (../NxRefilePart/TcPart.cs): the database is the folder
// named by NXSTUB_TC_DB_DP, the part is updated and saved, and the log on standard output reads
// "_Part Utility operation: <item>/<rev>, Type: master. Done." and "Part Utility operation succeed for <part>" (or
// "... Failed.", "Part Utility operation failed for <part>" and "Error explanation: ..."), with the NX syslog in
// %UGII_TMP_DIR%\part_utility_<item>_<rev>.syslog and a failed part in %UGII_TMP_DIR%\part_utility_NxPartUtilFailed.log.
// Exit code 0 when the part passed, 1 when it failed.
namespace NxPartUtility
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (System.Array.IndexOf(args, "-d") >= 0) { return FolderRun.Run(args); }
            return NxRefilePart.TcPart.Run(args, NxRefilePart.TcPart.PartUtility);
        }
    }
}
