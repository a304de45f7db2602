// Stand-in for the SMTP mail server that MailCmd (-SmtpServer/-SmtpPort) sends its mails to. It listens on
// 127.0.0.1 (port given, or 0 for a free one), prints "port <n>" on its first output line, takes the given number of
// mails through a plain SMTP dialogue (EHLO/HELO, AUTH LOGIN or PLAIN, MAIL FROM, RCPT TO, DATA, QUIT) and writes
// each as mail<k>.eml into the output folder: the envelope and the login as X-Envelope-From, X-Envelope-To and
// X-Auth-User lines, then the message as received. It ends after the last mail, or after 120 s.
//   SmtpReceiver.exe <output folder> [mail count, default 1] [port, default 0]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpReceiver
{
    /// <summary>
    /// Main serves connections one after another on the loopback listener and hands each to
    /// Session, which runs the command dialogue and returns how many mails it stored; Main stops
    /// once the running total reaches the requested count, and receivedBefore keeps the file
    /// numbers running on across connections.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SmtpReceiver.exe <output folder> [mail count] [port]");
                return 2;
            }
            string outDir = args[0];
            int count = args.Length > 1 ? int.Parse(args[1]) : 1;
            int port = args.Length > 2 ? int.Parse(args[2]) : 0;
            Directory.CreateDirectory(outDir);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("port " + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            new Timer(_ => Environment.Exit(3), null, 120000, Timeout.Infinite);

            int received = 0;
            while (received < count)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    received += Session(client.GetStream(), outDir, received);
                }
            }
            listener.Stop();
            return 0;
        }

        /// <summary>One connection; returns the number of mails taken.</summary>
        private static int Session(NetworkStream stream, string outDir, int receivedBefore)
        {
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 127.0.0.1 SmtpReceiver ready");

            int taken = 0;
            string from = null, authUser = null;
            var to = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                switch (verb)
                {
                    // EHLO leaves the sender and recipients as they are, whereas RFC 5321 has it
                    // clear any transaction already begun, as RSET does.
                    case "EHLO":
                        writer.WriteLine("250-127.0.0.1");
                        writer.WriteLine("250-AUTH LOGIN PLAIN");
                        writer.WriteLine("250 8BITMIME");
                        break;
                    case "HELO":
                    case "NOOP":
                        writer.WriteLine("250 OK");
                        break;
                    case "RSET":
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "AUTH":
                        authUser = Authenticate(line, reader, writer);
                        break;
                    case "MAIL":
                        from = Address(line);
                        writer.WriteLine("250 OK");
                        break;
                    case "RCPT":
                        if (from == null)
                        {
                            writer.WriteLine("503 MAIL first");
                            break;
                        }
                        to.Add(Address(line));
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        if (to.Count == 0)
                        {
                            writer.WriteLine("503 RCPT first");
                            break;
                        }
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var mail = new StringBuilder();
                        mail.Append("X-Envelope-From: ").Append(from).Append("\r\n");
                        mail.Append("X-Envelope-To: ").Append(string.Join(", ", to)).Append("\r\n");
                        mail.Append("X-Auth-User: ").Append(authUser ?? "").Append("\r\n");
                        // If the connection closes before the lone dot line, the part received is
                        // still written to a file, whereas a real server does not deliver a
                        // message whose data never ended.
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        }
                        taken++;
                        File.WriteAllText(Path.Combine(outDir, "mail" + (receivedBefore + taken) + ".eml"), mail.ToString());
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 OK queued");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        return taken;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
            return taken;
        }

        /// <summary>AUTH PLAIN [initial response] or AUTH LOGIN; every login is accepted and its user returned.</summary>
        private static string Authenticate(string line, StreamReader reader, StreamWriter writer)
        {
            string[] parts = line.Split(' ');
            string mech = parts.Length > 1 ? parts[1].ToUpperInvariant() : "";
            string user = null;
            if (mech == "PLAIN")
            {
                string response = parts.Length > 2 ? parts[2] : null;
                if (response == null)
                {
                    writer.WriteLine("334 ");
                    response = reader.ReadLine();
                }
                string[] fields = Decode(response).Split('\0');
                user = fields.Length > 1 ? fields[1] : "";
            }
            else if (mech == "LOGIN")
            {
                if (parts.Length > 2)
                {
                    user = Decode(parts[2]);
                }
                else
                {
                    writer.WriteLine("334 " + Convert.ToBase64String(Encoding.ASCII.GetBytes("Username:")));
                    user = Decode(reader.ReadLine());
                }
                writer.WriteLine("334 " + Convert.ToBase64String(Encoding.ASCII.GetBytes("Password:")));
                reader.ReadLine();
            }
            else
            {
                writer.WriteLine("504 Unrecognized authentication type");
                return null;
            }
            // Any user and password pass, and the password is read and dropped, whereas a real
            // server checks the credentials and answers 535 when they are wrong.
            writer.WriteLine("235 Authentication successful");
            return user;
        }

        private static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String((base64 ?? "").Trim()));
        }

        /// <summary>The address of "MAIL FROM:&lt;a@b&gt; ..." or "RCPT TO:&lt;a@b&gt;".</summary>
        private static string Address(string line)
        {
            int start = line.IndexOf('<');
            int end = line.IndexOf('>', start + 1);
            if (start >= 0 && end > start)
            {
                return line.Substring(start + 1, end - start - 1);
            }
            int colon = line.IndexOf(':');
            return line.Substring(colon + 1).Trim();
        }
    }
}
