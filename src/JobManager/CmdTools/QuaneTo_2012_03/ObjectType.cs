/*
 * Two object kinds, UGMASTER and UGPART, numbered 0 and 1.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{

    public enum ObjectType
    {
        UGMASTER,
        UGPART
    }

}
