/*
 * Runs MailCmd's SendMail through a job run, and checks the message that the SmtpReceiver program
 * stores once it has taken the mail. It also calls the recipient parser and RecipientAdd directly.
 * Receiver starts that program, reads the port it listens on, and later waits for it to exit and
 * reads mail1.eml. Header and Body then pick fields out of the raw message text. The two
 * send-failure tests need no receiver, because they fail before any message is stored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JobManager.Tests.CmdTools;
using Xunit;

namespace JobManager.Tests.Integrations
{
    /// <summary>
    /// MailCmd ("-Action MailCmd") sending to the SMTP stand-in on 127.0.0.1 through the server and port it reads.
    /// </summary>
    [Collection("CmdTools")]
    public class MailTests
    {
        /// <summary>
        /// Owns the receiver process and its output folder for one test. Mail must come after the
        /// job run, and Dispose kills the process if it is still running and removes the folder.
        /// </summary>
        sealed class Receiver : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// A new Guid per instance, so no two receivers ever write into the same folder.
            /// </summary>
            public readonly string Out_DP = Path.Combine(Path.GetTempPath(), "SmtpReceiver_" + Guid.NewGuid().ToString("N"));
            public readonly string Port;

            public Receiver()
            {
                // Stubs.Start does not wait, so the job can run while the receiver keeps
                // listening.
                process = Stubs.Start("SmtpReceiver", "\"" + Out_DP + "\" 1 0");
                // ReadLine blocks until the program writes its first line, and the port is that
                // line's second space-separated word: a line "A B" gives "B". If the program exits
                // first, ReadLine returns null and this line throws.
                Port = process.StandardOutput.ReadLine().Split(' ')[1];
            }

            public string Mail()
            {
                // Waits at most 30 000 ms, and the test fails if the program has not exited by
                // then. Reading mail1.eml only after the exit means the file has been fully
                // written.
                Assert.True(process.WaitForExit(30000));
                return File.ReadAllText(Path.Combine(Out_DP, "mail1.eml"));
            }

            public void Dispose()
            {
                // Kill is needed when a test fails before Mail ran. DirectoryNotFoundException
                // derives from IOException, so a folder that was never made is ignored too.
                if (!process.HasExited) process.Kill();
                try { Directory.Delete(Out_DP, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Splits the raw mail on CRLF and returns the text after "Name: " on the first matching
        /// line. For "Subject: Job 4711 done" and name "Subject" that is Substring(9), which gives
        /// "Job 4711 done". First throws if the header is absent, and folded continuation lines are
        /// not joined.
        /// </summary>
        static string Header(string mail, string name)
        {
            return mail.Split(new[] { "\r\n" }, StringSplitOptions.None).First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        static string Body(string mail)
        {
            // The body starts after the first blank line, which ends the header block.
            string body = mail.Substring(mail.IndexOf("\r\n\r\n") + 4);
            // Base64 bodies are wrapped across lines, so the CRLFs are removed before decoding the
            // result as UTF-8.
            return Header(mail, "Content-Transfer-Encoding") == "base64"
                ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", "")))
                : body;
        }

        [Fact]
        public void AMailBuiltFromArgumentsIsReceivedWithItsRecipientsOnTheirLists()
        {
            using (var receiver = new Receiver())
            using (var job = new JobFolder())
            {
                // The file ends with a blank line, yet the expected body ends at "Objects: 6".
                File.WriteAllText(job.File_DPNE("Body.txt"), "Objects: 6\r\n\r\n");
                var controller = job.Run("-Action", "MailCmd", "-SubAction", "SendMail",
                    "-SmtpServer", "127.0.0.1", "-SmtpPort", receiver.Port, "-SmtpUser", "jobmgr", "-SmtpPassword", "secret",
                    "-Sender", "Job Manager##jobmgr@example.com",
                    "-RecToAdd", "anna@example.com##Anna Muster;bob@example.com", "-RecCcAdd", "carl@example.com##Carl",
                    "-RecBcAdd", "dora@example.com", "-Subject", "Job 4711 done",
                    "-BodyTextAppendNewLine", "All checked", "-BodyTextReadFromFileAppendToBodyText", job.File_DPNE("Body.txt"));

                Assert.Equal(0, controller.ExitCode);
                string mail = receiver.Mail();
                Assert.Equal("jobmgr", Header(mail, "X-Auth-User"));
                Assert.Equal("jobmgr@example.com", Header(mail, "X-Envelope-From"));
                // The envelope lists all four addresses, the BCC one included, in the order TO,
                // CC, BCC.
                Assert.Equal("anna@example.com, bob@example.com, carl@example.com, dora@example.com", Header(mail, "X-Envelope-To"));
                Assert.Equal("\"Job Manager\" <jobmgr@example.com>", Header(mail, "From"));
                Assert.Equal("\"Anna Muster\" <anna@example.com>, bob@example.com", Header(mail, "To"));
                Assert.Equal("\"Carl\" <carl@example.com>", Header(mail, "Cc"));
                // Only the text from "Date:" onward is searched. That skips the X-Envelope-To
                // line, which does name dora, but it relies on the X- lines coming before Date.
                Assert.DoesNotContain("dora", mail.Substring(mail.IndexOf("Date:")));
                Assert.Equal("Job 4711 done", Header(mail, "Subject"));
                // The expected body has a line break before "All checked", and the file's text is
                // joined on the next line.
                Assert.Equal("\r\nAll checked\r\nObjects: 6", Body(mail));
            }
        }

        [Fact]
        public void AMailDataXmlIsSentWithTheArgumentsAddedAndSavedBack()
        {
            using (var receiver = new Receiver())
            using (var job = new JobFolder())
            {
                string xml_DPNE = job.File_DPNE("MailData.xml");
                // Works on a copy, because the run saves the XML back and the shared test data
                // must stay unchanged.
                File.Copy(Stubs.TestData_DP("MailData.xml"), xml_DPNE);
                var controller = job.Run("-Action", "MailCmd", "-SubAction", "SendMail", "-MailDataXMLFile", xml_DPNE,
                    "-SmtpServer", "127.0.0.1", "-SmtpPort", receiver.Port, "-SmtpUser", "jobmgr",
                    "-RecToAdd", "eva@example.com##Eva", "-MailBodyIsHTML");

                Assert.Equal(0, controller.ExitCode);
                string mail = receiver.Mail();
                Assert.Equal("\"Planer\" <planer@example.com>", Header(mail, "From"));
                // The argument's recipient comes after the one already in the XML file.
                Assert.Equal("\"Anna\" <anna@example.com>, \"Eva\" <eva@example.com>", Header(mail, "To"));
                Assert.Equal("Weekly refile report", Header(mail, "Subject"));
                Assert.StartsWith("text/html", Header(mail, "Content-Type"));
                Assert.Equal("<b>12 parts refiled</b>", Body(mail));
                // The saved file now holds the recipient added by the argument.
                Assert.Contains("eva@example.com", File.ReadAllText(xml_DPNE));
            }
        }

        [Fact]
        public void AMailThatCannotBeSentEndsTheRunWithTheSendError()
        {
            using (var job = new JobFolder())
            {
                // a port of this machine where nothing listens
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                // Port 0 lets the system pick a free loopback port. It is stopped again so that
                // nothing listens there when the mail is sent.
                probe.Start();
                string port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port.ToString();
                probe.Stop();

                var controller = job.Run("-Action", "MailCmd", "-SubAction", "SendMail",
                    "-SmtpServer", "127.0.0.1", "-SmtpPort", port, "-SmtpUser", "jobmgr",
                    "-Sender", "jobmgr@example.com", "-RecToAdd", "anna@example.com", "-Subject", "Job 4711 done");

                // The failed connection ends the run with exit code 1, and ErrMsg must start with
                // exactly the program's message text.
                Assert.Equal(1, controller.ExitCode);
                Assert.StartsWith("Mail send unsuccesfull", controller.Result.ErrMsg);
            }
        }

        [Fact]
        public void AMailWithNoSmtpServerEndsTheRunWithTheSettingsError()
        {
            using (var job = new JobFolder())
            {
                // No -SmtpServer is given, so the run stops on its settings before it makes any
                // connection.
                var controller = job.Run("-Action", "MailCmd", "-SubAction", "SendMail",
                    "-Sender", "jobmgr@example.com", "-RecToAdd", "anna@example.com", "-Subject", "Job 4711 done");

                Assert.Equal(1, controller.ExitCode);
                Assert.StartsWith("MailServerType: Not set", controller.Result.ErrMsg);
            }
        }

        [Theory]
        [InlineData("anna@example.com##Anna Muster", "anna@example.com", "Anna Muster")]
        [InlineData("Anna Muster#anna@example.com", "anna@example.com", "Anna Muster")]
        [InlineData("anna@example.com", "anna@example.com", "")]
        [InlineData("a@x.com##A##rest", "a@x.com", "A")]
        public void ARecipientIsAddressAndNameJoinedByHashesInEitherOrder(string text, string address, string name)
        {
            // Called directly, without a job run. The type passed in (CC) is carried through
            // unchanged.
            var recipient = new JobManager.CmdTools.MailCmd.Main_cls().RecipentParse(text, JobManager.CmdTools.DomainModel.MailCmd.RecipientType.CC);

            // All three fields are compared as one array, so a failure shows them together.
            Assert.Equal(new[] { address, name, "CC" }, new[] { recipient.MailAddress, recipient.RealName, recipient.RecipentType.ToString() });
        }

        [Fact]
        public void ARecipientAddedAgainIsUpdatedInPlaceButABccStaysUnlessMadeTo()
        {
            var mail = new JobManager.CmdTools.MailCmd.MailImplementsContracts();
            mail.RecipientAdd("anna@example.com", "Anna", JobManager.CmdTools.DomainModel.MailCmd.RecipientType.TO);
            mail.RecipientAdd("bob@example.com", "Bob", JobManager.CmdTools.DomainModel.MailCmd.RecipientType.BCC);

            // The address matches case-insensitively. The existing TO entry takes the new address
            // casing, name and type, and keeps its place.
            mail.RecipientAdd("ANNA@example.com", "Anna M.", JobManager.CmdTools.DomainModel.MailCmd.RecipientType.CC);
            // Bob is BCC, so this CC update is ignored entirely, and the name stays "Bob".
            mail.RecipientAdd("bob@example.com", "Robert", JobManager.CmdTools.DomainModel.MailCmd.RecipientType.CC);
            Assert.Equal(new[] { "ANNA@example.com Anna M. CC", "bob@example.com Bob BCC" },
                mail.MailData_Obj.Recipients.Select(r => r.MailAddress + " " + r.RealName + " " + r.RecipentType).ToArray());

            // A TO update does change the BCC entry. Last() shows Bob is still second, updated in
            // place rather than added again.
            mail.RecipientAdd("bob@example.com", "Robert", JobManager.CmdTools.DomainModel.MailCmd.RecipientType.TO);
            Assert.Equal("bob@example.com Robert TO", mail.MailData_Obj.Recipients.Select(r => r.MailAddress + " " + r.RealName + " " + r.RecipentType).Last());
        }
    }
}
