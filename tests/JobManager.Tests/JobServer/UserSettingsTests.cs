/*
 * Checks that the static UserSettings, bound to one file by Initialize, writes values with
 * SaveValues and reads them back after a second Initialize, with line breaks and integers intact.
 */
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class UserSettingsTests
    {
        [Fact]
        public void UserSettingsAreSavedAndReadBack()
        {
            using (var root = new JobServerRoot())
            {
                string settings_DPNE = root.Path_DPNE("UserSettings.xml");
                UserSettings.Initialize(settings_DPNE);
                UserSettings.SetValue("LastObjectFilter", "4711*\r\n0815_A");
                UserSettings.SetValue("SelectTopN", 250);
                // The save the timer schedules after the last change, made at once.
                UserSettings.SaveValues();
                UserSettings.Initialize(settings_DPNE);

                Assert.Equal("4711*\r\n0815_A", UserSettings.GetValueString("LastObjectFilter"));
                Assert.Equal(250, UserSettings.GetValueInt("SelectTopN"));
                // "Missing" was never set, so GetValueInt falls back to the given default 7.
                Assert.Equal(7, UserSettings.GetValueInt("Missing", 7));
            }
        }
    }
}
