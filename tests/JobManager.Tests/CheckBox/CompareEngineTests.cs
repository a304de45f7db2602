/*
 * Each comparison test writes a settings file and two extraction files through CBFiles and passes
 * their paths to Compare. It then checks the error and warning flags, the tags in the short
 * message or the result code of the returned result. Other tests read settings files directly with
 * Settings_Obj_ReadFromXML to see which DiffEsimated_As_enum rating older flag-style settings get.
 * The last two tests build data objects in memory and use no files. The class is in the "CmdTools"
 * xUnit collection, so it does not run in parallel with other classes of that collection.
 */
using System.IO;
using JobManager.CmdTools.CheckBox;
using VALSALOR.PlmJobManager.JobServer;
using Xunit;

namespace JobManager.Tests.CheckBox
{
    /// <summary>
    /// The CheckBox compare engine (CheckBox.Tools_cls), as Compair2XmlFiles and CBResultGen call it:
    /// settings file, two extraction files, the report file beside the second one.
    /// </summary>
    [Collection("CmdTools")]
    public class CompareEngineTests
    {
        /// <summary>
        /// Builds the engine on the settings path with default report settings and an empty string.
        /// It then compares the first file with the second. The collection goes in by ref as null
        /// and is not read afterwards; only the returned whole-run result is checked.
        /// </summary>
        static Tools_cls.CheckBoxData_CompairResultEntire_cls Compare(string Settings_DPNE_p, string File1_p, string File2_p)
        {
            var tools_l = new Tools_cls(Settings_DPNE_p, new CBReportSettings_cls(), "");
            CheckBoxDataCollection_cls collection_l = null;
            return tools_l.Compair(File1_p, File2_p, true, ref collection_l, new CheckBoxConfigSettings.CBConfig_Settings_cls());
        }

        [Fact]
        public void TwoMatchingExtractionsGiveAnOkResultAndAReport()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "");
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"),
                    cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"));

                Assert.False(result.EntireResultData.ResultIsErr);
                Assert.False(result.EntireResultData.ResultHasWarning);
                Assert.Contains("[PH:OK][MD:OK]", result.EntireResultData.ResultMsgShort);
                // The report's name is built from the second file's name plus the first file's
                // suffix: for 4711_A_CB2.xml compared with 4711_A_CB1.xml it is
                // 4711_A_CB2_CB1_CBDif.txt, in the same folder.
                Assert.True(File.Exists(cb.File_DPNE("4711_A_CB2_CB1_CBDif.txt")));
            }
        }

        /// <summary>
        /// Only MATERIAL differs (STEEL against ALU). With the rating set to 0 the difference makes
        /// the result an error tagged "[PH:ERR". With 4, which the conversion test reads back as
        /// DiffReport_NO, the result has no error and the tag is "[PH:OK]".
        /// </summary>
        [Theory]
        [InlineData("0", true, "[PH:ERR")]
        [InlineData("4", false, "[PH:OK]")]
        public void TheSettingsRateAnAttributeDifference(string DiffAs_p, bool IsErr_p, string Msg_p)
        {
            using (var cb = new CBFiles())
            {
                // a settings file that already went through the one-time rating conversion
                var settings = cb.Settings("CBSettings.xml",
                    "<Attribute_DiffAs_enum>" + DiffAs_p + "</Attribute_DiffAs_enum>" + MigrationDone);
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"),
                    cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=ALU"));

                Assert.Equal(IsErr_p, result.EntireResultData.ResultIsErr);
                Assert.Contains(Msg_p, result.EntireResultData.ResultMsgShort);
            }
        }

        /// <summary>
        /// MATERIAL differs as in the rating test, but the settings put it in Attribute_IgnorList,
        /// so the PH part still reports OK.
        /// </summary>
        [Fact]
        public void AnIgnoredAttributeIsNotCompared()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "<Attribute_IgnorList><string>MATERIAL</string></Attribute_IgnorList>");
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"),
                    cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=ALU"));

                Assert.Contains("[PH:OK]", result.EntireResultData.ResultMsgShort);
            }
        }

        /// <summary>
        /// An old file holding only flags gets ratings from them: Attribute_Dif_AsErr true gives
        /// DiffReport_as_ERR, and Arrangement_DoCompare false is expected to give
        /// DiffReport_as_WRN. A file that carries the update history entry keeps its enum value 4
        /// (DiffReport_NO), even though it also holds Attribute_Dif_AsErr true.
        /// </summary>
        [Fact]
        public void OldSettingsAreConvertedOnceToTheRatings()
        {
            using (var cb = new CBFiles())
            {
                // Filled by ref by each read; the tests never look at it.
                VALSALOR.Tools.JF_Return_cls read = null;
                var old = Tools_cls.Settings_Obj_ReadFromXML(cb.Settings("Old.xml", "<Attribute_Dif_AsErr>true</Attribute_Dif_AsErr><Arrangement_DoCompare>false</Arrangement_DoCompare>"), ref read);
                Assert.Equal(DiffEsimated_As_enum.DiffReport_as_ERR, old.Attribute_DiffAs_enum);
                Assert.Equal(DiffEsimated_As_enum.DiffReport_as_WRN, old.Arrangement_DiffAs_enum);

                var converted = Tools_cls.Settings_Obj_ReadFromXML(cb.Settings("Converted.xml",
                    "<Attribute_DiffAs_enum>4</Attribute_DiffAs_enum><Attribute_Dif_AsErr>true</Attribute_Dif_AsErr>" + MigrationDone), ref read);
                Assert.Equal(DiffEsimated_As_enum.DiffReport_NO, converted.Attribute_DiffAs_enum);
            }
        }

        [Fact]
        public void AnExtractionThatCannotBeReadGivesCB103()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "");
                // The second file is written by hand with text that is not extraction data, so
                // only the first file goes through Extraction.
                File.WriteAllText(cb.File_DPNE("4711_A_CB2.xml"), "no CheckBox data");
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"),
                    cb.File_DPNE("4711_A_CB2.xml"));

                Assert.Equal("CB-103", result.EntireResultData.ResultCode);
            }
        }

        /// <summary>
        /// LAYER is blank in one extraction and "0" in the other. Because LAYER is in
        /// Attr_value_null_ok_when_compValue_is_0_list, the pair is expected to count as equal.
        /// </summary>
        [Fact]
        public void ABlankAttributeCountsAsTheZeroOfTheOther()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "<Attr_value_null_ok_when_compValue_is_0_list><string>LAYER</string></Attr_value_null_ok_when_compValue_is_0_list>");
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "LAYER="),
                    cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "LAYER=0"));

                Assert.Contains("[PH:OK]", result.EntireResultData.ResultMsgShort);
            }
        }

        /// <summary>
        /// WEIGHT "1.0" and "1" differ as text. Listed in Attr_value_compare_as_number_list, they
        /// are compared as numbers and come out equal.
        /// </summary>
        [Fact]
        public void AttributesComparedAsNumbersAreEqualWithADecimalPoint()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "<Attr_value_compare_as_number_list><string>WEIGHT</string></Attr_value_compare_as_number_list>");
                var result = Compare(settings,
                    cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "WEIGHT=1.0"),
                    cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "WEIGHT=1"));

                Assert.Contains("[PH:OK]", result.EntireResultData.ResultMsgShort);
            }
        }

        /// <summary>
        /// An old settings file with Entity_Type26_AssocEnt_Dif_AsErr true gets DiffReport_as_ERR
        /// for Entity_Type26_AssocEnt_DiffEsimated_As.
        /// </summary>
        [Fact]
        public void AnOldSettingsFileRatesDimensionAssocEntDifferencesByItsFlag()
        {
            using (var cb = new CBFiles())
            {
                VALSALOR.Tools.JF_Return_cls read = null;
                var old = Tools_cls.Settings_Obj_ReadFromXML(cb.Settings("Old.xml", "<Entity_Type26_AssocEnt_Dif_AsErr>true</Entity_Type26_AssocEnt_Dif_AsErr>"), ref read);
                Assert.Equal(DiffEsimated_As_enum.DiffReport_as_ERR, old.Entity_Type26_AssocEnt_DiffEsimated_As);
            }
        }

        [Fact]
        public void ACentreOfGravityOnlyOneExtractionHoldsIsReportedAsADifference()
        {
            using (var cb = new CBFiles())
            {
                var settings = cb.Settings("CBSettings.xml", "");
                string cb2 = cb.Extraction("4711_A_CB2.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL");
                // Adds a CentreOfGravity (5, 5, 5) after the Volume element of the second
                // extraction only. The first extraction has none, so the MD part is expected to
                // name the solid body's centre of gravity as an error.
                File.WriteAllText(cb2, File.ReadAllText(cb2).Replace("</Volume>", "</Volume><CentreOfGravity><X>5</X><Y>5</Y><Z>5</Z></CentreOfGravity>"));
                var result = Compare(settings, cb.Extraction("4711_A_CB1.xml", "@DB/4711/A", 1000m, "MATERIAL=STEEL"), cb2);

                Assert.Contains("[MD:ERR:SolBod.COfGrav.", result.EntireResultData.ResultMsgShort);
            }
        }

        /// <summary>
        /// A volume of 2.5, copied from one instance into a new one, must read back unchanged.
        /// </summary>
        [Fact]
        public void APrototypeVolumeReadsBackAsItWasSet()
        {
            var data = new Data_cls.PrototypeAnalysisData_cls { Volume = 2.5 };
            Assert.Equal(2.5, new Data_cls.PrototypeAnalysisData_cls { Volume = data.Volume }.Volume);
        }

        /// <summary>
        /// The drawing "SHT1" holds the view "SHT1@TOP", and the dimension names that view in
        /// ViewDependent. The located path is expected to be exactly
        /// "Sheet:SHT1@TOP/View:SHT1@TOP".
        /// </summary>
        [Fact]
        public void ADimensionOfAViewOfASheetIsLocatedInThatView()
        {
            var sheet = new Data_cls.Drawing { Name = "SHT1" };
            sheet.Views.Add(new Data_cls.View { Name = "SHT1@TOP" });
            var dimension = new Data_cls.Entity_Type26("dimension") { ViewDependent = "SHT1@TOP" };
            Assert.Equal("Sheet:SHT1@TOP/View:SHT1@TOP", ToolsForData_cls.ViewDependentData(new System.Collections.Generic.List<Data_cls.Drawing> { sheet }, dimension));
        }

        /// <summary>
        /// The update history entry of the one-time rating conversion (Settings_cls.CheckUpdateAndStandards).
        /// </summary>
        const string MigrationDone = "<UpdatedHis_Obj><UpdateDats><UpdateDat_cls><UpdateNo>1</UpdateNo><UpdateDate>2019-11-13T12:13:00</UpdateDate>" +
            "<UpdateText>trans cond. 'PartHistoryCheck/Attribute/Arrangement' -&gt; with: 'DiffEsimated_As_enum'</UpdateText></UpdateDat_cls></UpdateDats></UpdatedHis_Obj>";
    }
}
