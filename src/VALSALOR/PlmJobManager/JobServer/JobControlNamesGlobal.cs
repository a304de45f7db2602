/*
 * Supplies the fixed marker text JobLog_lnk through a static read-only property.
 */
namespace VALSALOR.PlmJobManager.JobServer
{

    public class JobControlNamesGlobal
    {

        public JobControlNamesGlobal()
        {
        }

        public static string JobLog_lnk
        {
            get => "#JobLog_lnk#";
        }

    }
}
