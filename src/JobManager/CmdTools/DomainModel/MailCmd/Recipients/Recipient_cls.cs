namespace JobManager.CmdTools.DomainModel.MailCmd.Recipients
{
    /// <summary>
    /// One recipient of a mail: address, the name shown beside it and the list (To, Cc, Bcc) it is on.
    /// </summary>
    public class Recipient_cls
    {
        public Recipient_cls()
        {
            MailAddress = "";
            RealName = "";
            RecipentType = RecipientType.TO;
        }

        public Recipient_cls(string MailAddress_p, string RealName_p, RecipientType RecipientType_p)
        {
            MailAddress = MailAddress_p;
            RealName = RealName_p;
            RecipentType = RecipientType_p;
        }

        public string MailAddress { get; set; }

        public string RealName { get; set; }

        public RecipientType RecipentType { get; set; }
    }
}
