/*
 * Keeps three combo boxes flagged when their setting is missing. Each SelectedIndexChanged handler
 * looks at the stored value on mCBSettingsObj, the object RowEnter last loaded, rather than at the
 * combo's new selection. A null or empty value paints the combo in the warning color, and anything
 * else restores the normal color.
 */
using System;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel.ConfigSettings;


namespace CBSettingsMgr
{
partial class Main
{

    private void cboPriority_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        clsCBSetting CBSettingsObj;
        CBSettingsObj = (clsCBSetting)this.mCBSettingsObj;
        // mCBSettingsObj must already be set by a row entry, because the setting is read straight
        // from it.
        if (string.IsNullOrEmpty(CBSettingsObj.Priority))
        {
            SetToWarningColor(cboPriority);
            return;
        }
        SetToNormalColor(cboPriority);

    }
    private void cboReportChangesInRunningJobToOpcon_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        clsCBSetting CBSettingsObj;
        CBSettingsObj = (clsCBSetting)this.mCBSettingsObj;
        if (string.IsNullOrEmpty(CBSettingsObj.ReportChangesInRunningJobToOpcon))
        {
            SetToWarningColor(cboReportChangesInRunningJobToOpcon);
            return;
        }
        SetToNormalColor(cboReportChangesInRunningJobToOpcon);

    }
    private void cboSpoolJobToPrinter_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        clsCBSetting CBSettingsObj;
        CBSettingsObj = (clsCBSetting)this.mCBSettingsObj;
        if (string.IsNullOrEmpty(CBSettingsObj.SpoolJobToPrinter))
        {
            SetToWarningColor(cboSpoolJobToPrinter);
            return;
        }
        SetToNormalColor(cboSpoolJobToPrinter);

    }
}

}
