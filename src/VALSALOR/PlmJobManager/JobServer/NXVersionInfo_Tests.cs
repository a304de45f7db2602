/*
 * Fills one NXVersionInfo_cls with sample NX version strings in two passes, each pass overwriting
 * the values of the one before.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    public class NXVersionInfo_Tests
    {
        public NXVersionInfo_Tests() { }

        public static void RunTest()
        {
            NXVersionInfo_cls NXVersionInfo = new NXVersionInfo_cls();
            NXVersionInfo.UGII_FULL_VERSION_AllDetails = "NX 10.0.3.5 MP4 Revised, 08Aug16.  See Hotfix letter for detailed list of fixes.";
            NXVersionInfo.UGII_FULL_VERSION = "v10.0.3.5";
            NXVersionInfo.UGII_FULL_VERSION_AllDetails = "NX 10.0.3.5 MP4 Revised, 08Aug16  See Hotfix letter for detailed list of fixes.";
            NXVersionInfo.UGII_FULL_VERSION = "v10.0.3.5";
        }
    }
}
