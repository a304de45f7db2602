/*
 * Tells whether a status is an ingest status or a check status.
 */
namespace JobManager.CmdTools
{

    internal enum StatusType
    {
        IngestStatus,
        CheckStatus,
    }
}
