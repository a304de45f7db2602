/*
 * Contract for loading mail content from XML and sending it, with or without authentication;
 * outcome kept in Result_Last_MailAction.
 */
namespace JobManager.CmdTools.Contracts.MailCmd
{
    using VALSALOR.Tools;
    using JobManager.CmdTools.DomainModel.MailCmd;


    public interface IMailAction
    {
        void MailContent_MailData_LoadFromXMLFile(MailData_cls MailData_Obj, string XMLFile_DPNE);

        void MailContent_MailData_LoadFromXMLFile(string XMLFile_DPNE);

        /// <summary>
        /// By-ref arguments let implementations replace the caller's data and config objects.
        /// </summary>
        void MailSend(ref MailData_cls MailData_Obj, ref MailServerConfig_cls MailServerConfig_Obj);

        void MailSendWithAuthentication(ref MailData_cls MailData_Obj, ref MailServerConfig_cls MailServerConfig_Obj);

        JF_Return_cls Result_Last_MailAction { get; set; }
    }
}
