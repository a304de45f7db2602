/*
 * Builds and optionally sends one e-mail from parsed command-line arguments, keeping the message
 * in an injected mail-data service and the server settings in an injected config service.
 * MainExecute first loads any existing XML mail file, then applies clearing, sender, subject,
 * body, HTML flag and recipients, writes the result back to that same file, configures SMTP, and
 * finally sends through the mail-action service. The order matters: loading must precede edits so
 * arguments modify the loaded message, and the write-back captures those edits before sending.
 * Recipient strings are turned into recipient objects by RecipentParse.
 */
using Microsoft.VisualBasic;
using System;
using System.Linq;
using System.IO.Ports;

using JobManager.CmdTools.Controller;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Contracts.MailCmd;
using JobManager.CmdTools.DomainModel.MailCmd;
using JobManager.CmdTools.DomainModel.MailCmd.Recipients;

namespace JobManager.CmdTools.MailCmd
{
    public class Main_cls : ICmdTool
    {
        /// <summary>
        /// Collaborators injected through the constructor; MainExecute reads and replaces the
        /// objects they hold rather than keeping its own copies.
        /// </summary>
        readonly IMailData MailData_Interf;
        readonly IMailServerConfig MailServerConfig_Interf;
        readonly IMailAction MailAction_Interf;
        readonly CLAs_cls CLAs_Obj;
        readonly ICLAGlobal CLAGlobal;

        public string VersionStamp { get { return "(V2013-28-01.01/K.Dev)"; } }
        public string CmdToolName { get { return "MailCmd"; } }

        /// <summary>
        /// Exposes the same argument object through its base type.
        /// </summary>
        public VALSALOR.Tools.CLA.CLA_Base_cls LocalCLAs => CLAs_Obj;

        public Main_cls(CLAs_cls CLAs_Obj_p, ICLAGlobal claGlobal_p,
            IMailData MailData_Interf_p, IMailServerConfig MailServerConfig_Interf_p,
            IMailAction MailAction_Interf_p) : base()
        {
            this.CLAs_Obj = CLAs_Obj_p;
            this.CLAGlobal = claGlobal_p;
            this.MailData_Interf = MailData_Interf_p;
            this.MailServerConfig_Interf = MailServerConfig_Interf_p;
            this.MailAction_Interf = MailAction_Interf_p;
        }
        /// <summary>
        /// Leaves every field null, so MainExecute dereferences a null argument object unless the
        /// other constructor was used.
        /// </summary>
        public Main_cls() : base() { }

        public VALSALOR.Tools.JF_Return_cls MainExecute()
        {
            CLAs_cls _CLAs = this.CLAs_Obj;
            if (!String.IsNullOrEmpty(_CLAs.MailDataXMLFile))
            {
                this.MailData_Interf.MailData_LoadFromXMLFile(_CLAs.MailDataXMLFile);
            }

            // Runs after the XML load and before all edits, so it empties loaded data while
            // keeping values set later in this run.
            if (_CLAs.Clear)
            {
                MailData_Interf.MailData_Clear();
            }

            // Only the parsed address and real name are passed on.
            if (!String.IsNullOrEmpty(_CLAs.Sender))
            {
                var _rec = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();
                _rec = RecipentParse(_CLAs.Sender, JobManager.CmdTools.DomainModel.MailCmd.RecipientType.BCC);
                MailData_Interf.SenderSet(_rec.MailAddress, _rec.RealName);
                _rec = null;
            }
            if (!String.IsNullOrEmpty(_CLAs.Subject))
            {
                MailData_Interf.ContentSet(_CLAs.Subject, "");
            }

            if (!String.IsNullOrEmpty(_CLAs.BodyTextAppendNewLine))
            {
                MailData_Interf.BodyTextAppendNewLine(_CLAs.BodyTextAppendNewLine);
            }
            // Both file options may be given; the read with false runs before the read with true.
            if (!String.IsNullOrEmpty(_CLAs.BodyTextReadFromFile))
            {
                MailData_Interf.BodyTextReadFromFile(_CLAs.BodyTextReadFromFile, false);
            }
            if (!String.IsNullOrEmpty(_CLAs.BodyTextReadFromFileAppendToBodyText))
            {
                MailData_Interf.BodyTextReadFromFile(_CLAs.BodyTextReadFromFileAppendToBodyText, true);
            }
            // Assigned unconditionally, so the argument value replaces any HTML flag loaded from
            // XML.
            MailData_Interf.MailData_Obj.MailBodyIsHTML = _CLAs.MailBodyIsHTML;

            if (!String.IsNullOrEmpty(_CLAs.RecToAdd))
            {
                string[] _tmp_p = _CLAs.RecToAdd.Split(';');
                foreach (string _rec_p in _tmp_p)
                {
                    MailData_Interf.RecipientAdd(RecipentParse(_rec_p, RecipientType.TO));
                }
            }
            if (!String.IsNullOrEmpty(_CLAs.RecCcAdd))
            {
                string[] _tmp_p = _CLAs.RecCcAdd.Split(';');
                foreach (string _rec_p in _tmp_p)
                {
                    MailData_Interf.RecipientAdd(RecipentParse(_rec_p, RecipientType.CC));
                }
            }
            if (!String.IsNullOrEmpty(_CLAs.RecBcAdd))
            {
                string[] _tmp_p = _CLAs.RecBcAdd.Split(';');
                foreach (string _rec_p in _tmp_p)
                {
                    MailData_Interf.RecipientAdd(RecipentParse(_rec_p, RecipientType.BCC));
                }
            }

            // Persists the edited message to the same file it was loaded from, so later runs can
            // build on it.
            if (!String.IsNullOrEmpty(_CLAs.MailDataXMLFile))
            {
                MailData_Interf.MailData_WriteToXML_DPNE(_CLAs.MailDataXMLFile);
            }

            // Port and SSL are always copied once a server is given, while user and password are
            // set only when non-empty, so loaded credentials survive.
            if (!String.IsNullOrEmpty(_CLAs.SmtpServer))
            {
                MailServerConfig_Interf.MailServerConfig_Obj.MailServerType = JobManager.CmdTools.DomainModel.MailCmd.MailServerConfig_cls.MailServerType_Enum.SMTP;
                MailServerConfig_Interf.MailServerConfig_Obj.Smtp.Server = _CLAs.SmtpServer;
                if (!String.IsNullOrEmpty(_CLAs.SmtpUser)) MailServerConfig_Interf.MailServerConfig_Obj.Smtp.User = _CLAs.SmtpUser;
                if (!String.IsNullOrEmpty(_CLAs.SmtpPassword)) MailServerConfig_Interf.MailServerConfig_Obj.Smtp.Password = _CLAs.SmtpPassword;
                MailServerConfig_Interf.MailServerConfig_Obj.Smtp.Port = _CLAs.SmtpPort;
                MailServerConfig_Interf.MailServerConfig_Obj.Smtp.EnableSSL = _CLAs.SmtpEnableSSl;
            }


            // A non-empty SmtpUser argument selects the authenticated send. The locals exist
            // because properties cannot be passed by ref; whatever the action returns through them
            // is written back to both services.
            if (_CLAs.MailSend)
            {
                if (String.IsNullOrEmpty(CLAs_Obj.SmtpUser))
                {
                    MailData_cls _mailData = MailData_Interf.MailData_Obj;
                    MailServerConfig_cls _mailServerConfig = MailServerConfig_Interf.MailServerConfig_Obj;
                    MailAction_Interf.MailSend(ref _mailData, ref _mailServerConfig);
                    MailServerConfig_Interf.MailServerConfig_Obj = _mailServerConfig;
                    MailData_Interf.MailData_Obj = _mailData;
                }
                else
                {
                    MailData_cls _mailData = MailData_Interf.MailData_Obj;
                    MailServerConfig_cls _mailServerConfig = MailServerConfig_Interf.MailServerConfig_Obj;
                    MailAction_Interf.MailSendWithAuthentication(ref _mailData, ref _mailServerConfig);
                    MailServerConfig_Interf.MailServerConfig_Obj = _mailServerConfig;
                    MailData_Interf.MailData_Obj = _mailData;
                }
            }
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Result MailData....: {MailData_Interf.Result_LastAction.ResultMsgEvaluate}", true, "");
            Tools.PrintMsg(Tools.PrintType_enum.Verbose, $"Result MailAction..: {MailAction_Interf.Result_Last_MailAction.ResultMsgEvaluate}", true, "");

            if (this.CLAGlobal.Pause)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Pause is aktive continue after pressing 'any key'", true, "");
                Console.ReadKey();
            }


            _CLAs = null;
            // Returned even when no send was requested, giving whatever result the action service
            // currently holds.
            return MailAction_Interf.Result_Last_MailAction;
        }


        public JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls RecipentParse(string RecipentStringToParse_p, JobManager.CmdTools.DomainModel.MailCmd.RecipientType RecipientType_p)
        {
            var _rec_ret = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();

            string[] _tmp_p = RecipentStringToParse_p.Split(new string[] { "##", "#" }, StringSplitOptions.None);

            _rec_ret.RecipentType = RecipientType_p;
            if (_tmp_p.Length > 1)
            {
                if (_tmp_p[0].Contains("@"))
                {
                    _rec_ret.MailAddress = _tmp_p[0];
                    _rec_ret.RealName = _tmp_p[1];
                }
                else
                {
                    _rec_ret.MailAddress = _tmp_p[1];
                    _rec_ret.RealName = _tmp_p[0];
                }
            }
            else
            {
                _rec_ret.MailAddress = RecipentStringToParse_p;
                _rec_ret.RealName = "";
            }

            return _rec_ret;
        }

    }

}
