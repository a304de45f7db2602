/*
 * Tests the file helpers against a new temporary folder that the constructor creates and Dispose
 * deletes with everything in it. xUnit builds a new instance for each test, so every test starts
 * with its own empty folder. The tests cover how a file definition splits a path, how text files
 * are read with empty and comment lines left out, creating and deleting directories, comparing a
 * file definition with null, and how a recursive copy reports a failure in its result.
 */
using System;
using System.IO;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// File definitions and the text-file helpers the tools read their lists and logs with.
    /// </summary>
    public class FileToolsTests : IDisposable
    {
        private readonly string dir;

        public FileToolsTests()
        {
            // A GUID folder name keeps repeated or parallel runs from sharing files.
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes whatever a failed test left behind.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AFileDefinitionSplitsThePathAndSeesTheFile()
        {
            string file = Path.Combine(dir, "JobData1ToProcess.xml");
            File.WriteAllText(file, "<x/>");

            var fd = new JF_FileDef_cls(file);

            Assert.True(fd.File_Exists);
            Assert.Equal("JobData1ToProcess", fd.File_N);
            Assert.Equal("JobData1ToProcess.xml", fd.File_NE);
            // WriteAllText writes UTF-8 without a byte order mark, so the four characters of
            // "<x/>" are four bytes, and SizeInByte counts bytes on disk.
            Assert.Equal(4, fd.SizeInByte);
            Assert.False(new JF_FileDef_cls(Path.Combine(dir, "missing.xml")).File_Exists);
        }

        [Fact]
        public void ATextFileIsReadWithoutEmptyAndCommentLines()
        {
            string file = Path.Combine(dir, "list.txt");
            // Trace: the first line is all comment, the empty line is dropped, and "  ;B.sql" is a
            // comment after leading blanks, so only "A.sql ; create" and "C.sql" remain. The
            // second list also cuts each line at ';' and trims the blank before it, giving
            // "A.sql".
            File.WriteAllText(file, "; list of scripts\r\nA.sql ; create\r\n\r\n  ;B.sql\r\nC.sql\r\n");
            var fp = new JF_ToolsFile.JF_FileProcessing_cls(file);

            fp.FileReadAllText();

            Assert.True(fp.Result.ResultIsEverythingOk);
            Assert.Equal(new[] { "A.sql ; create", "C.sql" }, fp.ListOfString_LinesWithOutEmptyOrCommentOut_TextLines);
            Assert.Equal(new[] { "A.sql", "C.sql" }, fp.ListOfString_LinesWithOutEmptyOrCommentOutWithOutExtendetCommentOutText_TextLines);
        }

        [Fact]
        public void AMissingTextFileIsReportedInTheResult()
        {
            var fp = new JF_ToolsFile.JF_FileProcessing_cls(Path.Combine(dir, "missing.txt"));

            fp.FileReadAllText();

            Assert.False(fp.Result.ResultIsEverythingOk);
            // After a failed read the list is expected to be empty, not null.
            Assert.Empty(fp.ListOfString);
        }

        [Fact]
        public void ADirectoryIsCreatedAndDeletedWithItsContent()
        {
            string sub = Path.Combine(dir, "a", "b");

            Assert.True(JF_ToolsFile.DirCreate(sub).ReturnBol);
            File.WriteAllText(Path.Combine(sub, "f.txt"), "x");
            // The read-only attribute checks that DirDelete also removes files that are marked
            // read-only.
            File.SetAttributes(Path.Combine(sub, "f.txt"), FileAttributes.ReadOnly);

            // DirDelete is given the top folder "a", so the nested folder "b" and its file must go
            // too.
            var result = JF_ToolsFile.DirDelete(Path.Combine(dir, "a"), Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);

            Assert.True(result.ReturnBol);
            Assert.False(Directory.Exists(Path.Combine(dir, "a")));
        }

        [Fact]
        public void AFileDefinitionThatIsNotSetEqualsNull()
        {
            JF_FileDef_cls none = null;

            // Both operators are checked because a type can overload == and != separately. A null
            // reference must compare as null.
            Assert.True(none == null);
            Assert.False(none != null);
            // A definition of a missing file is still an object, so it is not equal to null.
            Assert.False(new JF_FileDef_cls(Path.Combine(dir, "missing.xml")) == null);
        }

        [Fact]
        public void AFailedCopyInASubfolderIsReported()
        {
            string source = Path.Combine(dir, "src");
            string target = Path.Combine(dir, "dst");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "f.txt"), "x");
            // A file stands where the subfolder is to be made, so its copy fails.
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "sub"), "y");

            // DirCopyUpdate is expected to record the failed subfolder copy in its result rather
            // than throw.
            var result = JF_ToolsFile.DirCopyUpdate(source, target);

            Assert.False(result.ResultIsEverythingOk);
        }
    }
}
