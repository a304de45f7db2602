/*
 * Checks how JF_Return_cls reports the outcome of tool calls. It covers XML reads and writes
 * through JF_ObjectSerialization_cls, an exception caught during a file copy, and messages added
 * one after another. Settings is a minimal public type with one property, so the serializer can
 * round-trip it.
 */
using System;
using System.IO;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// JF_Return_cls as the tools fill and read it.
    /// </summary>
    public class JF_ReturnTests
    {
        /// <summary>
        /// Public, with an implicit parameterless constructor and a settable property, as
        /// XmlSerializer needs.
        /// </summary>
        public class Settings
        {
            public string Name { get; set; }
        }

        [Fact]
        public void AMissingXmlFileIsReportedAsFileNotFound()
        {
            var serializer = new JF_ObjectSerialization_cls();
            var settings = new Settings();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            // The object is passed by ref so the read can replace it. When the file is missing it
            // is set to null, as asserted below.
            JF_Return_cls result = serializer.ReadFromXML_DPNE(file, ref settings);

            Assert.Null(settings);
            Assert.False(result.ResultIsEverythingOk);
            Assert.Equal(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound, result.ErrMsg_enum);
            // The evaluated message contains both the path after "fnf:" and the text of the error
            // code.
            Assert.Contains("fnf:" + file, result.ResultMsgEvaluate);
            Assert.Contains("0101 file not found!!", result.ResultMsgEvaluate);
        }

        [Fact]
        public void ASuccessfulReadResetsAnEarlierError()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "s.xml");
                var serializer = new JF_ObjectSerialization_cls();
                var settings = new Settings();
                // This first read fails because the file does not exist yet, which leaves settings
                // null and an error behind in the serializer. The later read on the same
                // serializer must not report that error.
                serializer.ReadFromXML_DPNE(file, ref settings);
                serializer.WriteToXML_DPNE(new Settings { Name = "CB" }, file);

                JF_Return_cls result = serializer.ReadFromXML_DPNE(file, ref settings);

                Assert.True(result.ResultIsEverythingOk);
                Assert.Equal("CB", settings.Name);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AnExceptionMakesTheResultNotOk()
        {
            // Both names are random, so the source does not exist. The copy does not throw; the
            // result keeps the FileNotFoundException in Ex and sets ExUp.
            var result = JF_ToolsFile.FileCopySnyc(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".src"), Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dst"));

            Assert.False(result.ResultIsEverythingOk);
            Assert.True(result.ExUp);
            Assert.IsType<FileNotFoundException>(result.Ex);
        }

        [Fact]
        public void ResultMessagesAreJoinedWithTheSeparatorAndTheLastIsKept()
        {
            var result = new JF_Return_cls();

            result.ResultMsgAdd("JobRule:Read:Ok: Nr:[1]", "\r\n");
            result.ResultMsgAdd("JobRule:Read:Ok: Nr:[2]", "\r\n");

            // The separator goes only between messages, not after the last one.
            Assert.Equal("JobRule:Read:Ok: Nr:[1]\r\nJobRule:Read:Ok: Nr:[2]", result.ResultMsg);
            Assert.Equal("JobRule:Read:Ok: Nr:[2]", result.ResultMsgLast);
            // Adding messages alone does not mark the result as failed.
            Assert.True(result.ResultIsEverythingOk);
        }

        [Fact]
        public void AControlCharacterInAWrittenTextIsReadBackAsASpace()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var serializer = new JF_ObjectSerialization_cls();
                // The vertical tab is not allowed in XML 1.0 text. The round trip is expected to
                // give back a space in its place.
                serializer.WriteToXML_DPNE(new Settings { Name = "Line 1\vLine 2" }, file);
                var settings = new Settings();

                JF_Return_cls result = serializer.ReadFromXML_DPNE(file, ref settings);

                Assert.True(result.ResultIsEverythingOk);
                Assert.Equal("Line 1 Line 2", settings.Name);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
