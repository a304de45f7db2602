using System.Runtime.CompilerServices;

// the settings manager's start (build/CheckBoxSettingsManager) runs Main.RunSettingsManager and shows the form's default instance
[assembly: InternalsVisibleTo("CheckBoxSettingsManager")]

namespace JobManager.CmdTools.CheckBox.SettingsManager.My
{
    internal static partial class MyProject
    {
        /// <summary>
        /// The default instance of each form, made on first use and made again once it was disposed.
        /// </summary>
        internal static class Forms
        {
            private static CheckBoxSettingsManager_frm CheckBoxSettingsManager_frm_Obj;

            internal static CheckBoxSettingsManager_frm CheckBoxSettingsManager_frm
            {
                get
                {
                    if (CheckBoxSettingsManager_frm_Obj == null || CheckBoxSettingsManager_frm_Obj.IsDisposed)
                    {
                        CheckBoxSettingsManager_frm_Obj = new CheckBoxSettingsManager_frm();
                    }
                    return CheckBoxSettingsManager_frm_Obj;
                }
            }
        }
    }
}
