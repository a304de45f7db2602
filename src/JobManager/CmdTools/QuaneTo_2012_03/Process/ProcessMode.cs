/*
 * Test or Work run mode; Test is 0 and therefore the default.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03.Process
{

    public enum ProcessMode
    {
        Test,
        Work
    }
}
