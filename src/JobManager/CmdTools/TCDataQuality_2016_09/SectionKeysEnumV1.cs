/*
 * Check section keys; values are implicit, so inserting or reordering members changes any stored
 * number.
 */
namespace JobManager.CmdTools.TCDataQuality_2016_09
{
    public enum SectionKeysEnumV1
    {

        StatLi,

        ReleasedState,

        CreationDate,

        ReleaseDate,

        OwnUsr,

        IName,

        DSVer,

        MissingNamedRef,

        MultiRefIR,

        MultiNamedRefs,

        RevName,

        DSName,

        IrBomEmpty,

        PFCheck,

        DSVerRefByFolder,
    }
}
