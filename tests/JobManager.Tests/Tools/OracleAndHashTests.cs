/*
 * Parses a tnsnames.ora-style file into named entries and computes a file hash with the default or
 * a chosen algorithm. Each test gets a GUID temporary folder that the constructor creates and
 * Dispose deletes.
 */
using System;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.Tools.JF_Ora;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// Reading the Oracle tnsnames.ora (for the Teamcenter database tools) and hashing a file.
    /// </summary>
    public class OracleAndHashTests : IDisposable
    {
        private readonly string dir;

        public OracleAndHashTests()
        {
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TnsEntriesAreReadWithTheirConnectDescriptor()
        {
            string file = Path.Combine(dir, "tnsnames.ora");
            // Two entries: the first is preceded by a comment line and spans several lines, and a
            // blank line separates it from the second. The parser has to join lines until the
            // brackets close.
            File.WriteAllText(file,
                "# site databases\r\n" +
                "TC8WX =\r\n" +
                "  (DESCRIPTION =\r\n" +
                "    (ADDRESS = (PROTOCOL = TCP)(HOST = 127.0.0.1)(PORT = 1521))\r\n" +
                "    (CONNECT_DATA = (SERVICE_NAME = tc8wx))\r\n" +
                "  )\r\n" +
                "\r\n" +
                "OTHER =\r\n" +
                "  (DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = 127.0.0.1)(PORT = 1522)))\r\n");

            var tns = new TnsNamesOra_cls(file);

            Assert.Equal(2, tns.TnsItems.Count);
            // The entry is declared as "TC8WX" but is found by "tc8wx", so lookup ignores case.
            TnsItem_cls item = tns.TnsItem("tc8wx");
            Assert.True(item.TnsItemParseOK);
            // The connection string is the whole descriptor with all blanks and line breaks
            // removed.
            Assert.Equal("(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=127.0.0.1)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=tc8wx)))", item.TnsConnection);
            // An unknown name returns an item with TnsItemParseOK false, not null.
            Assert.False(tns.TnsItem("missing").TnsItemParseOK);
        }

        [Fact]
        public void AFileHashIsSha1UnlessMd5IsAsked()
        {
            string file = Path.Combine(dir, "part.prt");
            File.WriteAllText(file, "abc");

            // The expected strings are hex digests of the file's three bytes.
            // BitConverter.ToString puts hyphens between bytes, which Replace strips. The default
            // call returns 20 bytes (40 hex digits), the length of SHA-1, and the MD5 call returns
            // 16 bytes.
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", BitConverter.ToString(JF_HashCodes_Rev2015_01.ComputeHashcode(file)).Replace("-", ""));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", BitConverter.ToString(JF_HashCodes_Rev2015_01.ComputeHashcode(file, JF_HashCodes_Rev2015_01.HashcodeAlgorithm.MD5)).Replace("-", ""));
        }
    }
}
