/*
 * Round-trip tests for TransportPaket_cls. Each packet is turned into bytes with ToByteArray and
 * read back with FromByteArray. The packets are built from a job file, a command and a keep-alive
 * message. The read packet must equal the sent one and keep its file bytes, file name, packet
 * type, command and message. Bytes that were never a serialized packet must raise
 * TransportPaketDeserializationException.
 */
using System.IO;
using VALSALOR.PlmJobManager.JobServer.ClientCommunication;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class TransportPaketTests
    {
        [Fact]
        public void APacketWithAJobFileComesThroughTheByteStreamWhole()
        {
            using (var root = new JobServerRoot())
            {
                string job_DPNE = root.Path_DPNE("Job_4711.zip");
                File.WriteAllBytes(job_DPNE, new byte[] { 80, 75, 3, 4, 0, 1, 2, 255 });
                var sent = new TransportPaket_cls(new FileInfo(job_DPNE));

                var received = TransportPaket_cls.FromByteArray(sent.ToByteArray());

                // Whole-packet equality comes first; the asserts below pin the file's bytes and
                // name separately, so a failure shows which part was lost.
                Assert.Equal(sent, received);
                Assert.Equal(new byte[] { 80, 75, 3, 4, 0, 1, 2, 255 }, received.GetFile(FileType.JobZip).FileContent);
                Assert.Equal("Job_4711.zip", received.GetFile(FileType.JobZip).File_NE);
            }
        }

        [Fact]
        public void CommandsAndMessagesKeepTheirKind()
        {
            var command = TransportPaket_cls.FromByteArray(new TransportPaket_cls(Command.CMD_NoJobToSendAvailable).ToByteArray());
            var keepAlive = TransportPaket_cls.FromByteArray(TransportPaket_cls.GetKeepAlivePacket("still working").ToByteArray());

            Assert.Equal(PaketTyp.Command, command.PaketType);
            Assert.Equal(Command.CMD_NoJobToSendAvailable, command.Command);
            Assert.Equal(PaketTyp.KeepAlive, keepAlive.PaketType);
            Assert.Equal("still working", keepAlive.Message);
        }

        [Fact]
        public void BytesThatAreNoPacketAreRefused()
        {
            Assert.Throws<TransportPaketDeserializationException>(() => TransportPaket_cls.FromByteArray(new byte[] { 1, 2, 3 }));
        }
    }
}
