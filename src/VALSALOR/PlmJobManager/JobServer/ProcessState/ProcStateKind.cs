/*
 * Kinds of process state: normal, query-only, or a visual separator entry.
 */
namespace VALSALOR.PlmJobManager.JobServer.ProcessState
{
    public enum ProcStateKind
    {
        Normal,
        QueryOnly,
        VisualSeparator
    }
}
