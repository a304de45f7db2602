namespace JobManager.CmdTools.DomainModel.MailCmd
{
    /// <summary>
    /// The server a mail is sent through. MailCmd sets it from -SmtpServer, -SmtpPort, -SmtpUser,
    /// -SmtpPassword and -SmtpEnableSSl; without a server the type stays NotSet and nothing is sent.
    /// </summary>
    public class MailServerConfig_cls
    {
        public enum MailServerType_Enum
        {
            NotSet,
            SMTP
        }

        public MailServerConfig_cls()
        {
            MailServerType = MailServerType_Enum.NotSet;
            Smtp = new Smtp_cls();
        }

        public MailServerType_Enum MailServerType { get; set; }

        public Smtp_cls Smtp { get; set; }

        /// <summary>
        /// Host name or address, port, login and SSL of an SMTP server.
        /// </summary>
        public class Smtp_cls
        {
            public Smtp_cls()
            {
                Server = "";
                User = "";
                Password = "";
                Port = 25;
            }

            public string Server { get; set; }

            public int Port { get; set; }

            public string User { get; set; }

            public string Password { get; set; }

            public bool EnableSSL { get; set; }
        }
    }
}
