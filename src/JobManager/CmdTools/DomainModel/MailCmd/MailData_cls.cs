using System.Collections.Generic;
using JobManager.CmdTools.DomainModel.MailCmd.Recipients;

namespace JobManager.CmdTools.DomainModel.MailCmd
{
    /// <summary>
    /// One mail: sender, recipients, subject and body. MailCmd keeps it in a MailData XML file
    /// (-MailDataXMLFile), so each member is a plain read/write value of the XML serializer.
    /// </summary>
    public class MailData_cls
    {
        public MailData_cls()
        {
            Sender = new Sender_cls();
            Recipients = new List<Recipient_cls>();
            Content = new Contents_cls();
        }

        public Sender_cls Sender { get; set; }

        public List<Recipient_cls> Recipients { get; set; }

        public Contents_cls Content { get; set; }

        public bool MailBodyIsHTML { get; set; }
    }

    /// <summary>
    /// The sender of a mail: address and the name shown beside it.
    /// </summary>
    public class Sender_cls
    {
        public Sender_cls()
        {
            MailAddress = "";
            RealName = "";
        }

        public string MailAddress { get; set; }

        public string RealName { get; set; }
    }

    /// <summary>
    /// Subject and body text of a mail.
    /// </summary>
    public class Contents_cls
    {
        public Contents_cls()
        {
            Subject = "";
            BodyText = "";
        }

        public string Subject { get; set; }

        public string BodyText { get; set; }
    }

    /// <summary>
    /// The list a recipient is put on.
    /// </summary>
    public enum RecipientType
    {
        TO,
        CC,
        BCC
    }
}
