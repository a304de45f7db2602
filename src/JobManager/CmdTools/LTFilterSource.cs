/*
 * Fields an LT filter can read; unknown is last, so inserting members before it changes its
 * implicit number.
 */
namespace JobManager.CmdTools
{

    public enum LTFilterSource
    {
        O_Type,
        O_UGMasterType,
        Ir_Type,
        O_Prj_Info,
        O_Rel_Date,
        Ir_Rel_State_Start,
        Ir_Rel_State_Ingest,
        Parttype,
        PM0Documentname,
        PM0Type,
        PM0Sheetnr,
        PM0Issue,
        PM0Revision,
        PM0Planusage,
        PM0Language,
        PM0Orgparticipantname,
        LT_Supplement,
        unknown,
    }
}
