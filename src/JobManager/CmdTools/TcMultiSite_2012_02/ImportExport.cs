/*
 * Marks an item as imported (0) or exported (1).
 */
namespace JobManager.CmdTools.TcMultiSite_2012_02
{

    internal enum ImportExport
    {
        imported,
        exported
    }
}
