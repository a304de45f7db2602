/*
 * Checks that the settings manager form, started on an XML file of settings rows, lists every row
 * in its grid and loads the first row's values into its fields. The test serializes two settings
 * objects to a temporary file and builds the form with MainCreate on that path. It shows the form,
 * then reads the grid and the controls. The finally block deletes the temporary file even when an
 * assertion fails.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel.ConfigSettings;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The CheckBox settings manager (001 CBSettingsMgr) through its start: the customers' settings rows of a settings
    /// file in the grid, a row's settings loaded into the form's fields when the row is entered.
    /// </summary>
    public class CBSettingsMgrTests
    {
        [Fact]
        public void TheSettingsFilesRowsReachTheGridAndTheFirstIsEnteredWithAnEmptyPriorityMarked()
        {
            var settings = new List<clsCBSetting>
            {
                new clsCBSetting
                {
                    // The first row has an empty Priority, which the form is expected to mark. Its
                    // job queue flag "1" must show as a checked box, and JobLogIDformat must
                    // select the local job stream radio button.
                    ID = "7", CustomerName = "ACME", SAPSystem = "P01", JobserverTableName = "OPCON_JOBS", Priority = "",
                    SpoolJobToPrinter = "1", UseJobQueue = "1", JobLogIDformat = "JobstreamLocal", ProcessOnlyTheseJobsSwitch = "1"
                },
                new clsCBSetting { ID = "8", CustomerName = "Globex", SAPSystem = "Q02", Priority = "3" }
            };
            string settings_DPNE = Path.GetTempFileName();
            try
            {
                new JF_ObjectSerialization_cls().WriteToXML_DPNE(settings, settings_DPNE);
                using (var frm = CBSettingsMgr.Start.Program.MainCreate(settings_DPNE))
                {
                    // The assertions below expect the grid to be filled and the first row to be
                    // entered once the form is shown.
                    frm.Show();

                    // Each grid row is read as its first two cells joined by a space, and the rows
                    // must keep the file's order.
                    Assert.Equal(new[] { "ACME P01", "Globex Q02" }, frm.dgCloudBridgeSettings.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
                    Assert.Equal("7", frm.CBSettingsObj.ID);
                    Assert.Equal("ACME", frm.txtCustomer.Text);
                    Assert.Equal("P01", frm.shTxtColumns[1].Text);
                    Assert.Equal("OPCON_JOBS", frm.txtOSTableName.Text);
                    Assert.True(frm.chkUseJobQueue.Checked);
                    Assert.True(frm.rbJobStreamLocal.Checked);
                    Assert.False(frm.rbJobStreamGlobal.Checked);
                    Assert.True(frm.grpProcessTheseJobs.Visible);
                    // Yellow marks the empty stored Priority. The spool combo's setting is not
                    // empty, so it keeps the normal window colour.
                    Assert.Equal(Color.Yellow, frm.cboPriority.BackColor);
                    Assert.Equal(SystemColors.Window, frm.cboSpoolJobToPrinter.BackColor);

                    // a priority picked on the form: the mark follows the stored setting, still empty
                    frm.cboPriority.SelectedIndex = 2;
                    Assert.Equal(Color.Yellow, frm.cboPriority.BackColor);
                }
            }
            finally
            {
                File.Delete(settings_DPNE);
            }
        }
    }
}
