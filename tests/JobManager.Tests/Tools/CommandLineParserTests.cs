/*
 * Drives ApplCLAs_Parse and HelpAutoDocu_Get with a small CLA_Base_cls subclass whose Param
 * attributes give each property's default and usage example, and checks the parsed values, the
 * returned flag and the help text.
 */
using System.Collections.ObjectModel;
using VALSALOR.Tools.CLA;
using Xunit;
using static VALSALOR.Tools.CLA.Tools;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// The command-line parser every tool's CLAs class goes through (CLA.Tools.ApplCLAs_Parse).
    /// </summary>
    public class CommandLineParserTests
    {
        /// <summary>A tool's argument class as the CmdTools write them.</summary>
        public class ToolCLAs : CLA_Base_cls
        {
            [Param("", "C:\\jobs\\0815", "job folder")]
            public string JobRoot_DP { get; set; }

            [Param("DE", "EN", "language")]
            public string Language { get; set; }

            [Param(3, "5", "retries")]
            public int Retries { get; set; }

            [Param(false, "", "pause at the end")]
            public bool PauseOnEnd { get; set; }

            /// <summary>
            /// The default holds #JobRoot_DP# and #Language#, which parsing replaces with those
            /// properties' values; a failed parse leaves the text exactly as written.
            /// </summary>
            [Param("#JobRoot_DP#\\log_#Language#.txt", "C:\\x.txt", "log file")]
            public string LogFile { get; set; }
        }

        private static bool Parse(ToolCLAs cla, params string[] args)
        {
            // ApplCLAs_Parse takes a ref object, so cla is put in an object variable; the tests
            // read cla afterwards and rely on the parser filling that same instance.
            object obj = cla;
            return ApplCLAs_Parse(new ReadOnlyCollection<string>(args), ref obj);
        }

        [Fact]
        public void NameValuePairsAndSwitchesAreParsed()
        {
            var cla = new ToolCLAs();

            // Lower-case -retries still sets Retries, so names are matched without regard to case;
            // the bool switch is set by its presence alone.
            bool valid = Parse(cla, "-JobRoot_DP", "C:\\jobs\\0815", "-retries", "7", "-PauseOnEnd");

            Assert.True(valid);
            Assert.Equal("C:\\jobs\\0815", cla.JobRoot_DP);
            Assert.Equal(7, cla.Retries);
            Assert.True(cla.PauseOnEnd);
        }

        [Fact]
        public void ABoolSwitchTakesNoValueSoTheNextPairStillParses()
        {
            var cla = new ToolCLAs();

            Parse(cla, "-PauseOnEnd", "-Language", "EN");

            Assert.True(cla.PauseOnEnd);
            Assert.Equal("EN", cla.Language);
        }

        [Fact]
        public void HashNamesAreFilledFromTheGivenArguments()
        {
            var cla = new ToolCLAs();

            Parse(cla, "-JobRoot_DP", "C:\\jobs\\0815", "-Language", "EN");

            Assert.Equal("C:\\jobs\\0815\\log_EN.txt", cla.LogFile);
        }

        [Fact]
        public void EachParseStartsFromTheDefaults()
        {
            var cla = new ToolCLAs();
            Parse(cla, "-Language", "EN", "-Retries", "9", "-PauseOnEnd");

            // An unknown name makes the parse return false, and every value the first parse set is
            // back at its default.
            bool valid = Parse(cla, "-Unknown", "x");

            Assert.False(valid);
            Assert.Equal("DE", cla.Language);
            Assert.Equal(3, cla.Retries);
            Assert.False(cla.PauseOnEnd);
            Assert.Equal("#JobRoot_DP#\\log_#Language#.txt", cla.LogFile);
        }

        [Fact]
        public void AValueThatDoesNotConvertKeepsTheDefault()
        {
            var cla = new ToolCLAs();

            // The string many is not an int; the return value is not checked, only that Retries
            // stays 3.
            Parse(cla, "-Retries", "many");

            Assert.Equal(3, cla.Retries);
        }

        [Fact]
        public void HelpListsEveryParameterWithItsExample()
        {
            string help = HelpAutoDocu_Get(new ToolCLAs());

            Assert.Contains(" Parameter...: -Retries", help);
            Assert.Contains(" UsageExample: -Language EN", help);
        }
    }
}
