// Stand-in for the GB SAP connector library GB_SAPJobMgr (a customer's private library, not to be had here):
// only the action enum, with the members its callers name (RefileNative_2016_02 RfJobFile_Org, GB_SAPIntegration_2017_01).
namespace GB_SAPJobMgr.JobObjects
{
    public enum Action_enum
    {
        SKIP,
        CI,
        COLoc,
        CheckinGB,
        CheckinNotGB,
        CheckoutLock,
        CheckoutNotLock,
        Expo,
        ExportOnly,
        JobUnlock,
        SAP_GETDATA,
        SAP_OLE_PRT_CHECKIN,
        SAP_OLE_PRT_COPY,
        SAP_OLE_PRT_UNLOCK
    }
}
