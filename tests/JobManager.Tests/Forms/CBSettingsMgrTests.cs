using System.Data;
using System.Drawing;
using JobManager.CmdTools.DomainModel.ConfigSettings;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The CheckBox settings manager (001 CBSettingsMgr): a customer's settings row of the grid loaded into the
    /// form's fields when the row is entered.
    /// </summary>
    public class CBSettingsMgrTests
    {
        [Fact]
        public void AnEnteredRowFillsTheFieldsAndMarksAnEmptyPriority()
        {
            var setting = new clsCBSetting
            {
                ID = "7", CustomerName = "ACME", SAPSystem = "P01", JobserverTableName = "OPCON_JOBS", Priority = "",
                SpoolJobToPrinter = "1", UseJobQueue = "1", JobLogIDformat = "JobstreamLocal", ProcessOnlyTheseJobsSwitch = "1"
            };
            using (var frm = new CBSettingsMgr.Main())
            {
                ((DataTable)frm.dgCloudBridgeSettings.DataSource).Rows.Add(setting.CustomerName, setting.SAPSystem, setting);
                frm.Show();

                Assert.Same(setting, frm.CBSettingsObj);
                Assert.Equal("ACME", frm.txtCustomer.Text);
                Assert.Equal("P01", frm.shTxtColumns[1].Text);
                Assert.Equal("OPCON_JOBS", frm.txtOSTableName.Text);
                Assert.True(frm.chkUseJobQueue.Checked);
                Assert.True(frm.rbJobStreamLocal.Checked);
                Assert.False(frm.rbJobStreamGlobal.Checked);
                Assert.True(frm.grpProcessTheseJobs.Visible);
                Assert.Equal(Color.Yellow, frm.cboPriority.BackColor);
                Assert.Equal(SystemColors.Window, frm.cboSpoolJobToPrinter.BackColor);
            }
        }
    }
}
