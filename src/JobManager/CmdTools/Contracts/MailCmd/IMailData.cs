/*
 * Contract for building a MailData_cls: sender, recipients, subject and body, plus loading from,
 * writing to and clearing via XML files. Most operations come as two overloads, one taking a
 * MailData_cls by ref and one without it, for which the implementation picks the target.
 * MailData_Obj exposes the instance held, and Result_LastAction the last outcome.
 */
namespace JobManager.CmdTools.Contracts.MailCmd
{
    using VALSALOR.Tools;
    using Microsoft.VisualBasic;
    using JobManager.CmdTools.DomainModel.MailCmd;
    using JobManager.CmdTools.DomainModel.MailCmd.Recipients;


    public interface IMailData
    {
        void MailData_LoadFromXMLFile(ref MailData_cls MailData_Obj, string XMLFile_DPNE);

        void MailData_LoadFromXMLFile(string XMLFile_DPNE);

        void MailData_WriteToXML_DPNE(ref MailData_cls MailData_Obj, string XMLFile_DPNE);

        void MailData_WriteToXML_DPNE(string XMLFile_DPNE);

        void MailData_Clear(ref MailData_cls MailData_Obj);

        void MailData_Clear();

        void SenderSet(ref MailData_cls MailData_Obj, string SenderMailAddress, string SenderRealName);

        void SenderSet(string SenderMailAddress, string SenderRealName);

        /// <summary>
        /// Recipients can be given as address, name and RecipientType, or as a ready Recipient_cls.
        /// </summary>
        void RecipientAdd(ref MailData_cls MailData_Obj, string MailAddress, string RealName, RecipientType RecipientType);

        void RecipientAdd(string MailAddress, string RealName, RecipientType RecipientType);

        void RecipientAdd(ref MailData_cls MailData_Obj, Recipient_cls Recipient);

        void RecipientAdd(Recipient_cls Recipient);

        void ContentSet(ref MailData_cls MailData_Obj, string Subject, string BodyText);

        void ContentSet(string Subject, string BodyText);

        /// <summary>
        /// This and BodyTextReadFromFile have no by-ref overload; Append chooses between adding and
        /// replacing.
        /// </summary>
        void BodyTextAppendNewLine(string BodyTextLine);

        void BodyTextReadFromFile(string BodyTextReadFromFile_DPNE, bool Append);

        JF_Return_cls Result_LastAction { get; set; }

        MailData_cls MailData_Obj { get; set; }
    }
}
