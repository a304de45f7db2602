/*
 * Pre, Post, or a comparison of the two.
 */
namespace JobManager.CmdTools
{

    public enum PrePostEnum
    {
        Pre,
        Post,
        PrePost_compare,
    }
}
