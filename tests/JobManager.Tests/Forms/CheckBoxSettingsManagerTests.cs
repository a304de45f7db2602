using System.Collections.Generic;
using JobManager.CmdTools.CheckBox;
using JobManager.CmdTools.CheckBox.SettingsManager;
using JobManager.Tests.CheckBox;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The CheckBox settings manager (CheckBox/SettingsManager): its command line, and the compare of two
    /// extraction files that its Compare2XmlFiles runs (the settings shown in its property grid, the report text).
    /// </summary>
    [Collection("CmdTools")]
    public class CheckBoxSettingsManagerTests
    {
        [Fact]
        public void TwoFilesOfTheCommandLineAreComparedByCheckGroup()
        {
            using (var cb = new CBFiles())
            {
                string file1 = cb.Extraction("4711_A_#NX40.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL");
                string file2 = cb.Extraction("4711_A_#NX80.xml", "@DB/4711/A", 1000m, "MATERIAL=ALU");

                object cla = new CommandLineArguments_cls();
                VALSALOR.Tools.CLA.Tools.ApplCLAs_Parse(new List<string> { "-CBXmlFile1", file1, "-CBXmlFile2", file2, "-Compare" }.AsReadOnly(), ref cla);
                var args = (CommandLineArguments_cls)cla;
                Assert.True(args.Compare);

                // the settings the manager shows when no settings file is picked, compared as its Compare2XmlFiles
                // compares them past the form (whose toolbars manager the licence rule refuses), with its own config
                var settings = new Settings_cls();
                settings.CheckUpdateAndStandards();
                var config = JobManager.CmdTools.CheckBox.SettingsManager.Tools_cls.GetTools_Obj().CBconfig_Obj;
                string report = new JobManager.CmdTools.CheckBox.Tools_cls(settings, new CBReportSettings_cls())
                    .CompairAndReturnResultString(args.CBXmlFile1, args.CBXmlFile2, null, config);

                // the attribute difference under the part header's group, with both values
                Assert.Contains("Section:PH:[Partheader Data] Result:[PH:ERR:Attr]", report);
                Assert.Contains("Attr:[MATERIAL]: Val.Dif:[Is not equal]", report);
                Assert.Contains("[MD:OK]", report);
                Assert.Matches(@"STEEL\s*\r?\n.*ALU", report);
            }
        }
    }
}
