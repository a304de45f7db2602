/*
 * Exposes, read-only, the clsCBSetting object that the grid's RowEnter handler last loaded into
 * the form, or whatever mCBSettingsObj holds before any row is entered.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Management;


using Microsoft.Win32;
using System.ServiceModel;
using JobManager.CmdTools.DomainModel.ConfigSettings;

namespace CBSettingsMgr
{
partial class Main
{

    //****************************************************************************************************
    //
    //      Function that returns the CBSettings
    //

    public clsCBSetting CBSettingsObj
    {
        get { return this.mCBSettingsObj; }
    } // CBSettingsObj
}

}
