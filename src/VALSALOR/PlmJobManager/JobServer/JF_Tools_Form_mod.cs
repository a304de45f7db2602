using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    [StandardModule()]
    public sealed class JF_Tools_Form_mod
    {
        /// <summary>
        /// Loads or saves a control's value under the job server's registry key
        /// (GlobalInststances.MyApplSoftwareRegKey), as JF_GUIfrmTools.VarOrg_SaveRestore_Value does:
        /// a load returns the stored value or ValueDefault.
        /// </summary>
        public static string VarOrg_SaveRestore_Value(LoadOrSave_Action doLoadOrSave, string VarName, string ValueToSaveInRegestry, string ValueDefault)
        {
            var guiTools = new JF_GUIfrmTools(GlobalInststances.MyAppl_TitleLong, GlobalInststances.MyAppl_TitleShort, GlobalInststances.MyAppl_WorkInstanceNameFull);
            guiTools.MyApplSoftwareRegKey = GlobalInststances.MyApplSoftwareRegKey;
            return guiTools.VarOrg_SaveRestore_Value(doLoadOrSave, VarName, ValueToSaveInRegestry, ValueDefault);
        }
    }
}
