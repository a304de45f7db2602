/*
 * Chooses whether a filter check runs at Start or Ingest.
 */
namespace JobManager.CmdTools
{

    public enum FilterCheckType
    {
        Start,
        Ingest,
    }
}
