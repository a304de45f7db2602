/*
 * Drives the job server's UI helpers without its main form. The info panel prints lines,
 * exceptions and progress into a text box and a status bar, and it archives its log file when
 * cleared. Open-file rules pick a program by site and object type and start it. Value lists and
 * state lookups are built from the global process group settings. Grid helpers cover fonts, layout
 * names and colour rules. Tests that set global statics reset them in finally blocks, because the
 * other tests of the JobServer collection read the same statics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Valsalor.InfoSys;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer.Objects_tbl_AND_TaskSheduler_tbl_UltraGridLayout;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.PlmJobManager.UIControls;
using VALSALOR.PlmJobManager.UIControls.ProcessState;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.JobServer
{
    /// <summary>
    /// The job server's UI parts: its info panel (status bar and log box) with the log file it keeps, the open-file
    /// rules, its value lists of process groups and object types, its process state selectors and its grids.
    /// </summary>
    [Collection("JobServer")]
    public class InfoPanelTests
    {
        /// <summary>
        /// The panel's lines are checked by position: first the title, then a dashed rule, then
        /// each printed line in order.
        /// </summary>
        [Fact]
        public void MessagesOfEachKindAreShownInTheInfoPanelAndTheStatusBar()
        {
            // A fresh temporary folder holds the log files, so repeated runs never read each
            // other's archives; the finally block removes it.
            string log_DP = Path.Combine(Path.GetTempPath(), "infosys-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(log_DP);
            // The configuration is static. Its first function gives the title that becomes the
            // panel's first line. Its second maps a log name to a file in the temporary folder,
            // which is where the archive is read from later.
            JF_InfoSys_Config_cls.CurrentConfiguration = new JF_InfoSys_Config_cls(() => "JobServer ACME", name => Path.Combine(log_DP, name + ".log"));
            var debug = new JF_Appl_DebugSetting_cls(JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOff);
            using (var panel = new InfoSys_uc { SyslogFile_NE = "JobServer_Syslog" })
            {
                var infoSys = new JF_InfoSys(panel, debug);
                try
                {
                    string line = "Import started";
                    infoSys.Print(ref line);
                    infoSys.PrintObject("Objects", 12);
                    string info = "3 objects skipped";
                    infoSys.PrintInfoLine(ref info);
                    Exception ex = new IOException("disk full");
                    var code = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec;
                    // The exception and the message code are passed by reference. The context text
                    // comes out as 'Appl.Msg.: [export]' beside the exception's message, and the
                    // asserts look for both anywhere in the box.
                    infoSys.PrintEx(ref ex, "export", ref code);
                    debug.LogOnOff = JF_Appl_DebugSetting_cls.JF_LogOnOff_Enum.isOn;

                    string[] lines = panel.InfoSys_TextBox.Lines;
                    Assert.Equal("JobServer ACME", lines[0]);
                    Assert.StartsWith("-----", lines[1]);
                    Assert.Equal("Import started", lines[2]);
                    // The label is padded with dots to 34 characters, so 'Objects' (7 letters)
                    // gets 27 dots and is then followed by ': 12'.
                    Assert.Equal("Objects".PadRight(34, '.') + ": 12", lines[3]);
                    // The info line comes after a second dashed rule.
                    Assert.StartsWith("-----", lines[4]);
                    Assert.Equal("3 objects skipped", lines[5]);
                    Assert.Contains(lines, l => l.Contains("Appl.Msg.: [export]"));
                    Assert.Contains(lines, l => l.Contains("disk full"));
                    Assert.Equal(Color.DarkCyan, panel.InfoSys_TextBox.BackColor);

                    var panels = panel.InfoSys_UltraStatusBar.Panels;
                    // Before any action starts, the second panel reads 'idle: ' and the fourth
                    // shows the idle status text.
                    Assert.Equal("idle: ", panels[1].Text);
                    Assert.Equal(JF_InfoSys.StatusActionIdle, panels[3].Text);

                    infoSys.StatusBarProgressBarStart("Export", "rows 1..12");
                    // Starting a progress action puts the action name and a space in the second
                    // panel and the detail in the fourth, which turns GreenYellow.
                    Assert.Equal("Export ", panels[1].Text);
                    Assert.Equal("rows 1..12", panels[3].Text);
                    Assert.Equal(Color.GreenYellow, panels[3].Appearance.BackColor);
                    infoSys.StatusBarProgressSetValue(40);
                    // The progress panel is looked up by its key, not by its index.
                    Assert.Equal(40, panels["Progress"].ProgressBarInfo.Value);

                    infoSys.StopCurActionState = true;
                    // Setting the stop flag changes the panel at once: it reads 'Stopping ...'
                    // followed by the earlier text 'Export ' and one more space, and it turns red.
                    Assert.Equal("Stopping ...Export  ", panels[1].Text);
                    Assert.Equal(Color.Red, panels[1].Appearance.BackColor);
                    Assert.Contains("Stop button was clicked - current action will be stopped ..", panel.InfoSys_TextBox.Lines);

                    // This call writes to the box and also to the fourth panel, where the label
                    // and the value are joined by one space instead of dot padding.
                    infoSys.PrintObject_and_StatusBarSetCurrActionStatusInfo_Panel3("Rows written", 12);
                    Assert.Equal("Rows written 12", panels[3].Text);

                    // a clear starts a new log: the lines so far go to the archived log file
                    string reason = "new job";
                    // The reason is passed by reference and also lands in the archive, after the
                    // lines printed before the clear. The first archive is the panel's
                    // SyslogFile_NE name with _01 added.
                    infoSys.PrintInfoListClear(ref reason);
                    Assert.Equal("", panel.InfoSys_TextBox.Text);
                    string archived = File.ReadAllText(Path.Combine(log_DP, "JobServer_Syslog_01.log"));
                    Assert.Contains("Import started", archived);
                    Assert.Contains("new job", archived);
                }
                finally
                {
                    // This runs even when an assert fails, so the static configuration and the
                    // folder do not carry over into other tests.
                    infoSys.Dispose();
                    JF_InfoSys_Config_cls.CurrentConfiguration = null;
                    Directory.Delete(log_DP, true);
                }
            }
        }

        [Fact]
        public void TheJobServerExamplesOpenFileRuleCopiesThePartIntoAFolderWithASpaceInItsPath()
        {
            // The space in the folder name is the point of the test; the path is passed in quotes
            // as a single argument.
            string work_DP = Path.Combine(Path.GetTempPath(), "job server " + Guid.NewGuid().ToString("N"));
            string copy_DPNE = Path.Combine(work_DP, "Viewer", "4711_A.prt");
            string exe = JobManager.Tests.Refile.RefileJob.Built_DPNE(Path.Combine("examples", "JobServerUI"), "JobServerUI.exe");
            using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exe, "\"" + work_DP + "\"") { UseShellExecute = false }))
            {
                // the rule runs while the form is built; the form is not waited for
                for (int i = 0; i < 600 && !File.Exists(copy_DPNE); i++) System.Threading.Thread.Sleep(100);
                // Polling stops once the copy exists or after 600 waits of 100 ms, about a minute.
                // The process is then killed because its form would stay open.
                process.Kill();
            }
            // If the copy never appeared, this read throws and the test fails.
            Assert.Equal("part 4711 revision A", File.ReadAllText(copy_DPNE));
            Directory.Delete(work_DP, true);
        }

        [Fact]
        public void AnOpenFileRuleOpensTheObjectsFileWithItsProgram()
        {
            string work_DP = Path.Combine(Path.GetTempPath(), "openfile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work_DP);
            string part_DPNE = Path.Combine(work_DP, "4711_A.prt");
            string opened_DPNE = Path.Combine(work_DP, "opened", "4711_A.prt");
            Directory.CreateDirectory(Path.GetDirectoryName(opened_DPNE));
            File.WriteAllText(part_DPNE, "part 4711");
            var rules = new OpenFileRules();
            // This rule comes first and accepts any site, but its type '.tif' does not match the
            // UGMASTER part, so the lookup must pass over it.
            rules.Rules.Add(new OpenFileRule { RuleName = "Tif viewer", SiteIDs = new[] { "*" }, ObjectTypes = new[] { ".tif" }, Program_DPNE = "/bin/false" });
            // the program is an executable named by its path, which is started directly (a document would be
            // handed to the desktop's opener)
            var rule = new OpenFileRule { RuleName = "NX viewer", SiteIDs = new[] { "tc10" }, ObjectTypes = new[] { "UG*" }, Program_DPNE = "/bin/cp", Arguments = "#ObjectFs_DPNE# #Target#" };
            // The custom variable fills the #Target# placeholder with the destination path, while
            // #ObjectFs_DPNE# is filled from the object.
            rule.CustomVariables.Variables.Add(new CustomVariable_cls { Name = "Target", Input = opened_DPNE });
            rules.Rules.Add(rule);
            // The part's site is upper case where the rule's is lower case, and UGMASTER matches
            // the pattern UG*, so the second rule is the one found.
            var part = new Datasets_and_Irs_cls { ObjectFs_DPNE = part_DPNE, ObjectFromSiteID = "TC10", ObjectTypeEmptyRel = "UGMASTER" };

            using (var panel = new InfoSys_uc())
            {
                var infoSys = new JF_InfoSys(panel);
                try
                {
                    // Same type but a different site finds no rule, so the site is part of the
                    // match.
                    Assert.Null(rules.OpenFileRuleByObjectTypeGet("tc11", "UGMASTER"));
                    var found = rules.OpenFileRuleByObjectTypeGet(part.ObjectFromSiteID, part.ObjectTypeEmptyRel);
                    Assert.Same(rule, found);

                    // The program is given the object's ObjectFs_DPNE, not this first argument, as
                    // the Execute line below confirms.
                    found.OpenFileExecute("@FS/4711_A.prt/FS", part, ref infoSys);

                    Assert.Contains(panel.InfoSys_TextBox.Lines, l => l.StartsWith("Open File via Rule") && l.EndsWith("NX viewer"));
                    Assert.Contains(panel.InfoSys_TextBox.Lines, l => l.StartsWith("Execute") && l.EndsWith("/bin/cp " + part_DPNE + " " + opened_DPNE));
                    // the program is not waited for: its copy is awaited here
                    for (int i = 0; i < 600 && !File.Exists(opened_DPNE); i++) System.Threading.Thread.Sleep(100);
                    // The copied content shows that the program really ran on the part file.
                    Assert.Equal("part 4711", File.ReadAllText(opened_DPNE));
                }
                finally
                {
                    infoSys.Dispose();
                    Directory.Delete(work_DP, true);
                }
            }
        }

        [Fact]
        public void TheValueListsHoldTheActiveProcessGroupsAndTheObjectTypes()
        {
            var groups = new ProcessGroups
            {
                new ProcessGroup("ProcStateCol03") { Name = "Print", Active = true, AvailableInJobPlaner = true },
                new ProcessGroup("ProcStateCol04") { Name = "Old", Active = false },
                new ProcessGroup("ProcStateCol06") { Name = "Export", Active = true }
            };
            try
            {
                // The value lists are built from this static setting, and the finally block clears
                // it again.
                GlobalInststances.MyAppl_ProcessGroupSettings = new ProcessGroupSettings(groups);

                var items = GlobalInststances.JobControl_ProcStateCol_ValueList.ValueListItems.Cast<Infragistics.Win.ValueListItem>().ToList();
                // The inactive group ProcStateCol04 is left out of the list, and the other two
                // keep their order.
                Assert.Equal(new[] { "ProcStateCol03", "ProcStateCol06" }, items.Select(i => i.DataValue));
                // The number after 'ProcStateCol' becomes 'P.03', the name goes in brackets, and
                // (JP) marks a group that is available in the job planner.
                Assert.Equal(new[] { "P.03 [Print](JP)", "P.06 [Export]" }, items.Select(i => i.DisplayText));
                Assert.Equal("O.P.06 [Export]", GlobalInststances.JobControl_ProcStateCol_DisplayTextGet("ProcStateCol06"));
                // Display texts put 'O.' before active groups and 'z.' before inactive ones, with
                // '[not in use]' added to inactive ones. A column with no group comes back
                // unchanged.
                Assert.Equal("z.P.04 [Old]  [not in use]", GlobalInststances.JobControl_ProcStateCol_DisplayTextGet("ProcStateCol04"));
                Assert.Equal("ProcStateCol09", GlobalInststances.JobControl_ProcStateCol_DisplayTextGet("ProcStateCol09"));
            }
            finally
            {
                GlobalInststances.MyAppl_ProcessGroupSettings = null;
            }

            // The object type list starts with a '*' entry meaning all types.
            var objectTypes = MyAppl_Shared.UGObjectTypes_As_Infragistics_Win_ValueList();
            Assert.Equal("*", objectTypes.ValueListItems[0].DataValue);
            Assert.Equal("* (all O.Types)", objectTypes.ValueListItems[0].DisplayText);
        }

        [Fact]
        public void AProcessStateSelectorIsRefusedItsEditorFindsThePickedStateAndThePickIsKept()
        {
            var printed = new ProcState("D.PRINTED", "printed") { CustomBackgroundColor = Color.Blue };
            var groups = new ProcessGroups
            {
                new ProcessGroup("ProcStateCol03") { Name = "Print", Active = true, ProcStates = new ProcStates(new[] { printed }) },
                new ProcessGroup("ProcStateCol06") { Name = "Export", Active = true, ProcStates = new ProcStates(new[] { new ProcState("D.SENT") }) }
            };
            // A unique subkey under the current user keeps the saved pick apart from real
            // settings, and the finally block deletes it with its whole tree.
            string subKey = "Software\\JobManagerV3Tests\\" + Guid.NewGuid().ToString("N");
            try
            {
                GlobalInststances.MyAppl_ProcessGroupSettings = new ProcessGroupSettings(groups);
                GlobalInststances.MyApplSoftwareRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey);

                // the grid cell's editor edits with the selector, a combo editor, which the licence refuses
                Assert.Throws<LicenseException>(() => new ProcStateSelectUltraEditorComboBox("ProcStateCol03"));

                // a cell's value is the state of the column's group, with the common states, else of another group
                var column = new ProcStateCol("ProcStateCol03");
                // The state is asked for in lower case and still returns the same instance that
                // the Print group holds, custom colour included.
                ProcState picked = ProcStateTools.GetProcState(column, "d.printed");
                Assert.Same(printed, picked);
                Assert.Equal(Color.Blue, picked.BackgroundColor);
                // N is found even though no group lists it, and it shows as 'N (not.Proc.)'.
                Assert.Equal("N (not.Proc.)", ProcStateTools.GetProcState(column, "N").DisplayText);
                // D.SENT belongs to the Export group, not to the column's group, and is still
                // found.
                Assert.Equal("D.SENT", ProcStateTools.GetProcState(column, "D.SENT").Name);
                // Neither group lists D.NEW, and the state returned shows only its name.
                Assert.Equal("D.NEW", ProcStateTools.GetProcState(column, "D.NEW").DisplayText);
                // A null value gives a state with an empty name, not null.
                Assert.Equal("", ProcStateTools.GetProcState(column, null).Name);

                // the selector keeps the pick under its name in the job server's registry key
                JF_Tools_Form_mod.VarOrg_SaveRestore_Value(LoadOrSave_Action.UserDefaultSave, "StateFilter_ComboBox", picked.Name, "");
                // Loading passes an empty value and N as the fallback, and the saved name comes
                // back.
                Assert.Equal("D.PRINTED", JF_Tools_Form_mod.VarOrg_SaveRestore_Value(LoadOrSave_Action.UserDefaultLoad, "StateFilter_ComboBox", "", "N"));
                // A name that was never saved falls back to N.
                Assert.Equal("N", JF_Tools_Form_mod.VarOrg_SaveRestore_Value(LoadOrSave_Action.UserDefaultLoad, "OtherFilter_ComboBox", "", "N"));
            }
            finally
            {
                GlobalInststances.MyAppl_ProcessGroupSettings = null;
                GlobalInststances.MyApplSoftwareRegKey = null;
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
            }
        }

        [Fact]
        public void TheObjectsGridsLastMessageFontAndLayoutFileNameStandWithoutTheGrid()
        {
            // the objects and task scheduler grids, whose layouts, calculated columns and Excel and CSV export
            // work on the grid, are refused by the licence (LicenceTests)
            // the last message column shows its text in a font of constant width
            var appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.FontData font = appearance.FontData;
            // The result is read from the appearance rather than the local variable, so the
            // helper's change must show through the appearance's FontData.
            JF_Infragistics_UltraWinGrid_Tools_mod.UltraGrid_SetFontData(ref font, FontType_enum.ConstandWith);
            Assert.Equal("Consolas", appearance.FontData.Name);

            // a grid's layout is stored under its friendly name
            Assert.Equal("Objects", JF_Infragistics_UltraWinGrid_Tools_mod.UltraGridFriendlyNameGet("UltraGrid_tbl_Objects"));
        }

        /// <summary>An object of a layout file, written as the grid writes its layouts: its type and entries.</summary>
        [Serializable]
        private class LayoutPart : System.Runtime.Serialization.ISerializable
        {
            /// <summary>
            /// The type the formatter records for this object in place of LayoutPart.
            /// </summary>
            private readonly Type type;
            /// <summary>
            /// Names and values alternate: even indexes hold entry names and odd indexes hold their
            /// values.
            /// </summary>
            private readonly object[] entries;

            public LayoutPart(Type type_p, params object[] entries_p)
            {
                type = type_p;
                entries = entries_p;
            }

            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                // SetType makes the formatter write this object as the given grid type, so it is
                // read back as that type.
                info.SetType(type);
                // Steps over name and value pairs, so the entries must come in pairs.
                for (int i = 0; i < entries.Length; i += 2)
                {
                    var part = entries[i + 1] as LayoutPart;
                    // A nested part is declared as the grid type it carries, so every level of the
                    // file names a grid type; any other value keeps its own type.
                    info.AddValue((string)entries[i], entries[i + 1], part != null ? part.type : entries[i + 1].GetType());
                }
            }
        }

        [Fact]
        public void TheObjectsAndTaskSchedulerLayoutColoursItsStateResultTypeAndStepColumns()
        {
            // a layout file with the band of the objects and task scheduler tables and their columns: a layout that is no
            // grid's keeps the bands it loads in its bands serializer
            var keys = new[] { "ProcStateCol03", "ProcessResultCode", "ProcessProcStateCol", "ObjectUgMaster_Type", "ProcessStepControl", "ObjectName" };
            // Each column is an entry named by its index and carries only its key.
            var columns = new List<object>();
            for (int i = 0; i < keys.Length; i++)
            {
                columns.Add(i.ToString());
                columns.Add(new LayoutPart(typeof(UltraGridColumn), "Key", keys[i]));
            }
            // The band holds its key and its columns, and the layout nests it under Bands as
            // Band0.
            var band = new LayoutPart(typeof(UltraGridBand), "Key", "Objects", "Columns", new LayoutPart(typeof(ColumnsCollection), columns.ToArray()));
            var file = new LayoutPart(typeof(UltraGridLayout), "Bands", new LayoutPart(typeof(BandsCollection), "Band0", band));
            var layout = new UltraGridLayout();
            using (var stream = new MemoryStream())
            {
                new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(stream, file);
                stream.Position = 0;
                // Loading the SOAP stream turns the parts back into the grid types named by
                // SetType.
                layout.LoadFromXml(stream);
            }
            // The band is taken from the bands serializer because this layout belongs to no grid.
            UltraGridBand objects = layout.BandsSerializer[0];
            // The group column is hidden first so the setup's unhiding of it can be seen.
            objects.Columns["ProcStateCol03"].Hidden = true;
            var groups = new ProcessGroups { new ProcessGroup("ProcStateCol03") { Name = "Print", Active = true } };
            try
            {
                GlobalInststances.MyAppl_ProcessGroupSettings = new ProcessGroupSettings(groups);
                // The setup reads a default-constructed settings object.
                Settings_cls.SetToUnity(new Settings_cls());

                // The band is passed by reference with the group column that the setup shows.
                DisplayLayout_Band.SetUp(ref objects, "ProcStateCol03");

                Assert.False(objects.Columns["ProcStateCol03"].Hidden);
                // Resolves only the back colour of a column's value-based appearance for one
                // value, which is the colour a cell with that value would get.
                Func<string, object, Color> backColorOf = (key, value) =>
                {
                    var data = new Infragistics.Win.AppearanceData();
                    var flags = Infragistics.Win.AppearancePropFlags.BackColor;
                    ((Infragistics.Win.ConditionValueAppearance)objects.Columns[key].ValueBasedAppearance).ResolveAppearance(ref data, ref flags, value, null);
                    return data.BackColor;
                };
                // Result code 0 gives GreenYellow, the string '-3' gives orange (255, 128, 0) and
                // 7 gives red, so both numbers and strings are matched.
                Assert.Equal(Color.GreenYellow, backColorOf("ProcessResultCode", 0));
                Assert.Equal(Color.FromArgb(0xff, 0x80, 0x00), backColorOf("ProcessResultCode", "-3"));
                Assert.Equal(Color.Red, backColorOf("ProcessResultCode", 7));
                // Object types SP and NPwB get yellow and light sky blue.
                Assert.Equal(Color.Yellow, backColorOf("ObjectUgMaster_Type", "SP"));
                Assert.Equal(Color.LightSkyBlue, backColorOf("ObjectUgMaster_Type", "NPwB"));
                // The step 'Done' is light green, while another step text such as 'step 1' is
                // light gray.
                Assert.Equal(Color.LightGreen, backColorOf("ProcessStepControl", "Done"));
                Assert.Equal(Color.LightGray, backColorOf("ProcessStepControl", "step 1"));
                int index = -1;
                // The group column shows 'P.03 [Print]' with no (JP), because this group is not
                // marked as available in the job planner.
                Assert.Equal("P.03 [Print]", objects.Columns["ProcessProcStateCol"].ValueList.GetText("ProcStateCol03", ref index));
                // the other columns colour a row of another site's object
                Assert.NotNull(objects.Columns["ObjectName"].ValueBasedAppearance);
            }
            finally
            {
                GlobalInststances.MyAppl_ProcessGroupSettings = null;
            }
        }
    }
}
