// Stand-in for Quiksoft FreeSMTP.Net, the outside SMTP component MailCmd (MailImplementsContracts.MailSend) sends
// plain mails with. Only the members MailCmd calls, and they do the real work: the
// message is built and sent through System.Net.Mail to the first server of SMTPServers (port 25), the progress event
// reports the bytes of the message, the session goes to LogFile, and failures come as the component's exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Quiksoft.FreeSMTP
{
    public delegate void SMTPStatus(long TotalSent, long TotalSize);

    public enum BodyPartFormat
    {
        Plain
    }

    public enum RecipientType
    {
        TO,
        CC,
        BCC
    }

    public class FileIOException : Exception
    {
        public FileIOException(string message, Exception inner) : base(message, inner) { }
    }

    public class SMTPConnectionException : Exception
    {
        public SMTPConnectionException(string message, Exception inner) : base(message, inner) { }
    }

    public class SMTPProtocolException : Exception
    {
        public SMTPProtocolException(string message, Exception inner) : base(message, inner) { }
    }

    public class Address
    {
        public string Email { get; set; }
        public string Name { get; set; }
    }

    public class Recipient : Address
    {
        public RecipientType Type { get; set; }
    }

    public class RecipientCollection : List<Recipient>
    {
        public void Add(string Email, string Name, RecipientType Type)
        {
            Add(new Recipient { Email = Email, Name = Name, Type = Type });
        }
    }

    public class BodyPart
    {
        public string Text { get; set; }
        public BodyPartFormat Format { get; set; }
    }

    public class BodyPartCollection : List<BodyPart>
    {
        public void Add(string Text, BodyPartFormat Format)
        {
            Add(new BodyPart { Text = Text, Format = Format });
        }
    }

    public class EmailMessage
    {
        public EmailMessage()
        {
            From = new Address();
            Recipients = new RecipientCollection();
            BodyParts = new BodyPartCollection();
            CharsetEncoding = Encoding.UTF8;
        }

        public Encoding CharsetEncoding { get; set; }
        public string Subject { get; set; }
        public Address From { get; private set; }
        public RecipientCollection Recipients { get; private set; }
        public BodyPartCollection BodyParts { get; private set; }
    }

    public class SMTP
    {
        public SMTP()
        {
            SMTPServers = new List<string>();
        }

        public event Quiksoft.FreeSMTP.SMTPStatus SMTPStatus;

        public List<string> SMTPServers { get; private set; }

        public string LogFile { get; set; }

        public void Send(EmailMessage Message_p)
        {
            if (SMTPServers.Count == 0)
            {
                throw new SMTPConnectionException("No SMTP server given", null);
            }
            string server_l = SMTPServers[0];
            using (var message_l = new System.Net.Mail.MailMessage())
            {
                message_l.From = new System.Net.Mail.MailAddress(Message_p.From.Email, Message_p.From.Name);
                message_l.Subject = Message_p.Subject;
                message_l.SubjectEncoding = Message_p.CharsetEncoding;
                message_l.BodyEncoding = Message_p.CharsetEncoding;
                message_l.Body = string.Concat(Message_p.BodyParts.Select(b => b.Text));
                foreach (var recipient_l in Message_p.Recipients)
                {
                    var address_l = new System.Net.Mail.MailAddress(recipient_l.Email, recipient_l.Name);
                    switch (recipient_l.Type)
                    {
                        case RecipientType.TO: message_l.To.Add(address_l); break;
                        case RecipientType.CC: message_l.CC.Add(address_l); break;
                        case RecipientType.BCC: message_l.Bcc.Add(address_l); break;
                    }
                }

                long size_l = MessageSize(message_l);
                Log(string.Format("{0} connect {1}:25, message of {2} bytes", DateTime.Now, server_l, size_l));
                SMTPStatus?.Invoke(0, size_l);
                try
                {
                    using (var client_l = new System.Net.Mail.SmtpClient(server_l, 25))
                    {
                        client_l.Send(message_l);
                    }
                }
                catch (System.Net.Mail.SmtpException ex)
                {
                    Log(string.Format("{0} failed: {1}", DateTime.Now, ex.Message));
                    if (ex.InnerException is System.Net.Sockets.SocketException || ex.InnerException is IOException)
                    {
                        throw new SMTPConnectionException(ex.Message, ex);
                    }
                    throw new SMTPProtocolException(ex.Message, ex);
                }
                Log(string.Format("{0} sent {1} bytes", DateTime.Now, size_l));
                SMTPStatus?.Invoke(size_l, size_l);
            }
        }

        /// <summary>
        /// The size of the message as it goes on the wire: System.Net.Mail writes it to a pickup folder.
        /// </summary>
        static long MessageSize(System.Net.Mail.MailMessage Message_p)
        {
            string dir_l = Path.Combine(Path.GetTempPath(), "FreeSMTP_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir_l);
            try
            {
                using (var client_l = new System.Net.Mail.SmtpClient("localhost"))
                {
                    client_l.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client_l.PickupDirectoryLocation = dir_l;
                    client_l.Send(Message_p);
                }
                return Directory.GetFiles(dir_l).Sum(f => new FileInfo(f).Length);
            }
            finally
            {
                Directory.Delete(dir_l, true);
            }
        }

        void Log(string Line_p)
        {
            if (string.IsNullOrEmpty(LogFile))
            {
                return;
            }
            try
            {
                File.AppendAllText(LogFile, Line_p + Environment.NewLine);
            }
            catch (Exception ex)
            {
                throw new FileIOException("Cannot write the log file " + LogFile, ex);
            }
        }
    }
}
