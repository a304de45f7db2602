/*
 * Exposes the MailServerConfig_cls that IMailAction's send methods take.
 */
namespace JobManager.CmdTools.Contracts.MailCmd
{

    public interface IMailServerConfig
    {
        DomainModel.MailCmd.MailServerConfig_cls MailServerConfig_Obj { get; set; }
    }
}
