using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using JobManagerResultClassification;
using JobmanagerResultClassManager;
using Xunit;

namespace JobManager.Tests.Forms
{
    /// <summary>
    /// The result class manager (JobmanagerResultClassManager): new, save, load and delete of a result
    /// classification file, through the engine its form calls (ResultClassFileNew/Save, ActResultClassFileLoad,
    /// ResultClassFileDelete). The form itself creates UltraPanel and the toolbars manager, which the licence rule refuses.
    /// </summary>
    public class ResultClassManagerTests : IDisposable
    {
        private readonly string Dir_DP = Path.Combine(Path.GetTempPath(), "JobManagerTests_RC_" + Guid.NewGuid().ToString("N"));

        public ResultClassManagerTests()
        {
            Directory.CreateDirectory(Dir_DP);
        }

        public void Dispose()
        {
            Directory.Delete(Dir_DP, true);
        }

        [Fact]
        public void AClassificationIsMadeNewSavedLoadedAndDeleted()
        {
            string file = Path.Combine(Dir_DP, "CBResultClassification.xml");

            // New: an empty rule list, edited in the collection editor
            List<ResultClassiRule_cls> rules = new ResultClassificationEngine_cls().ResultClassi_Obj.ResultClassiRules_Obj;
            Assert.Empty(rules);
            rules.Add(new ResultClassiRule_cls { Key = "Volume", ConditionTextContainsKey = "not found", ResultCode = "100", ResultMsg = "File not found" });

            // Save
            var saver = new ResultClassificationEngine_cls();
            saver.ResultClassi_Obj.ResultClassiRules_Obj = rules;
            saver.WriteXml(file);
            Assert.Null(saver.DataWriteStatus.Ex);

            // Load
            var loaded = new ResultClassificationEngine_cls(file);
            Assert.Null(loaded.ReadStatus.Ex);
            ResultClassiRule_cls rule = Assert.Single(loaded.ResultClassi_Obj.ResultClassiRules_Obj);
            Assert.Equal("Volume", rule.Key);
            Assert.Equal("100", rule.ResultCode);
            Assert.Equal("File not found", rule.ResultMsg);
            Assert.Equal("100", ResultClassificationEngine_cls.StringMatch(loaded.ResultClassi_Obj, "file not found on disk", ResultStatus_enum.OK).ResultCode);

            // Delete: the file goes, and the form loads the empty classification
            File.Delete(file);
            Assert.False(File.Exists(file));
            Assert.Empty(new ResultClassificationEngine_cls("").ResultClassi_Obj.ResultClassiRules_Obj);
        }

        [Fact]
        public void TheSettingsPropertyGridOpensTheClassificationEditorWhoseFormIsRefused()
        {
            // the classification file of the CheckBox config settings and a rule list of the CheckBox settings
            PropertyDescriptor file = TypeDescriptor.GetProperties(typeof(CheckBoxConfigSettings.CBConfig_Settings_cls))["CBExtractionResultClassification_DPNE"];
            PropertyDescriptor rules = TypeDescriptor.GetProperties(typeof(JobManager.CmdTools.CheckBox.Settings_cls))["BOMLineProp_ResRules"];
            var editor = Assert.IsType<ResultClassification_Editor_cls>(file.GetEditor(typeof(UITypeEditor)));
            Assert.IsType<ResultClassification_Editor_cls>(rules.GetEditor(typeof(UITypeEditor)));
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));

            // the dialog it opens is the result class manager's form, refused at its panel (UltraPanel)
            LicenseException refused = Assert.Throws<LicenseException>(() => editor.EditValue(null, null, Path.Combine(Dir_DP, "CBResultClassification.xml")));
            Assert.Equal(typeof(Infragistics.Win.Misc.UltraPanel), refused.LicensedType);
            Assert.Throws<LicenseException>(() => editor.EditValue(null, null, new List<ResultClassiRule_cls>()));
        }

        [Fact]
        public void AFileThatIsNoClassificationGivesTheReadError()
        {
            string file = Path.Combine(Dir_DP, "NoClassification.xml");
            File.WriteAllText(file, "<Settings_cls><Attribute_DoCompare>true</Attribute_DoCompare></Settings_cls>");

            var loaded = new ResultClassificationEngine_cls(file);

            // the form rethrows it and shows "Load ERR", keeping the file it had
            Assert.NotNull(loaded.ReadStatus.Ex);
            Assert.Empty(loaded.ResultClassi_Obj.ResultClassiRules_Obj);
        }
    }
}
