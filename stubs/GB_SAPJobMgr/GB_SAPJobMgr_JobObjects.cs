// Stand-in for the job objects library GB_SAPJobMgr_JobObjects (a customer's private library, not to be had here).
// The CheckBox settings' script editor (CB_SettingsManager/PropertyControl/CB_VBA_Editor_NEW) names only its
// namespaces and its BaseClasses_Module, in its using directives.
namespace GB_SAPJobMgr_JobObjects.BaseClasses
{
    public static class BaseClasses_Module
    {
    }
}

namespace GB_SAPJobMgr_JobObjects.standAloneCalcClasses.accessClasses
{
}

namespace GB_SAPJobMgr_JobObjects.ExcelWorkbookObjects
{
}
