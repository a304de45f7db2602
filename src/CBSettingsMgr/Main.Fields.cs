using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel.ConfigSettings;

namespace CBSettingsMgr
{
partial class Main
{
    //****************************************************************************************************
    //
    //      The customers' settings rows the grid shows: customer, SAP system and the settings object
    //

    private DataSet mDataSet;
    private clsCBSetting mCBSettingsObj;
    private string mCustomer;
    private Timer mHourlyReportTimer;

    /// <summary>
    /// Set while rows are added or re-sorted, so entering a row does not overwrite the form.
    /// </summary>
    public bool IgnoreRowEnter;

    public Main()
    {
        InitializeComponent();

        mHourlyReportTimer = new Timer(this.components);

        mDataSet = new DataSet();
        DataTable CBSettingsTable = mDataSet.Tables.Add("CBSettings");
        CBSettingsTable.Columns.Add("CustomerName", typeof(string));
        CBSettingsTable.Columns.Add("SAPSystem", typeof(string));
        CBSettingsTable.Columns.Add("CBSetting", typeof(clsCBSetting));
        this.dgCloudBridgeSettings.DataSource = CBSettingsTable;
    }

    private void Hourglass(bool On)
    {
        this.Cursor = On ? Cursors.WaitCursor : Cursors.Default;
    }

    /// <summary>
    /// Marks a required field that the loaded settings leave empty.
    /// </summary>
    private void SetToWarningColor(Control Ctl)
    {
        Ctl.BackColor = Color.Yellow;
    }

    private void SetToNormalColor(Control Ctl)
    {
        Ctl.BackColor = SystemColors.Window;
    }
}

}
