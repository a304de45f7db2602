/*
 * Holds the settings of the MailCmd tool: SMTP connection, sender, To/Cc/Bcc recipients, subject,
 * body sources, the MailData XML file and on/off switches, each exposed as a property tagged with
 * a Param attribute. The constructor passes the instance to Tools.ApplCLAs_Parse with the command
 * line arguments and keeps the returned flag. GetByXml builds the same object from a stored
 * sub-action settings XML by turning its parameter list into command line arguments first. Derived
 * getters turn the raw text values into an enum or bools, and Determined_Get writes the non-empty
 * values into a log string.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using VALSALOR.Tools.CLA;
using System.ComponentModel;
using VALSALOR.Tools;
using System.Drawing.Design;
using VALSALOR.PlmJobManager.JobServer.SubActions;
using Param = VALSALOR.Tools.CLA.Tools.ParamAttribute;

namespace JobManager.CmdTools.MailCmd
{
    /// <summary>
    /// Each argument value is a property with a Param attribute. Some setters are private, so
    /// callers outside the class can only read them.
    /// </summary>
    public class CLAs_cls : CLA_Base_cls
    {

        #region Constructors
        /// <summary>
        /// The CommandLineArguments object is the only input. Object creation and argument parsing
        /// happen in this one step.
        /// </summary>
        public CLAs_cls(JobManager.CmdTools.DomainModel.CommandLineArguments commandlineArguments)
        {
            object self = this;
            // The instance is boxed into a local object so it can go to the ref object parameter.
            // The bool result is stored in hasAnyValideArguments.
            this.hasAnyValideArguments = Tools.ApplCLAs_Parse(commandlineArguments, ref self);
        }
        #endregion Constructors

        #region "Constants"
        #endregion Constants
        #region "Properties"
        private string _SubAction;
        /// <summary>
        /// Raw sub action text. Code that needs the parsed value uses SubAction_Enum instead.
        /// </summary>
        [Param("", "sendmail", "defines the sub action of 'MailCmd'", null)]
        public string SubAction
        {
            get { return this._SubAction; }
            set { this._SubAction = value; }
        }
        public SubAction_Enums SubAction_Enum
        {
            get
            {
                // default(SubAction_Enums) is UnKown, the first member with value 0.
                SubAction_Enums functionReturnValue = default(SubAction_Enums);
                try
                {
                    // Enum.Parse ignores case here, so SubAction must match a member name apart
                    // from letter case. A null or unmatched value throws, and the catch maps it
                    // to UnKown, so this getter never throws.
                    functionReturnValue = (SubAction_Enums)Conversions.ToInteger(Enum.Parse(typeof(SubAction_Enums), this.SubAction, true));
                }
                catch (Exception e)
                {
                    // The VB runtime error state is set and then cleared around the fallback, so
                    // nothing remains in Err after the getter returns. For example, "SENDMAIL"
                    // gives SendMail, while "", null or "mail" give UnKown.
                    ProjectData.SetProjectError(e);
                    functionReturnValue = SubAction_Enums.UnKown;
                    ProjectData.ClearProjectError();
                }

                return functionReturnValue;
            }
        }

        //#######################################################
        private string Sender_lp;
        /// <summary>
        /// The example shows the format "address##display name": the address and display name are
        /// joined by two hash signs.
        /// </summary>
        [Param("", "\"SenderFirstname.SenderName@Company.com##Sender Firstname Name\"", "Add the sender Name", null, DisplayName = "11-Sending Mail Address")]
        public string Sender
        {
            get
            {
                return this.Sender_lp;
            }
            private set
            {
                this.Sender_lp = value;
            }
        }
        //#######################################################
        private string SmtpServer_lp;
        /// <summary>
        /// Host name or IP address of the SMTP server.
        /// </summary>
        [Param("", "\"mySmtpServer.com\"", "sets the smtp mail server name or ip adress (replaces Parameter -SmptServer)", null, DisplayName = "01-SMTP Server")]
        public string SmtpServer
        {
            get
            {
                return this.SmtpServer_lp;
            }
            private set
            {
                this.SmtpServer_lp = value;
            }
        }
        //#######################################################
        private string _SmtpUser;
        /// <summary>
        /// Optional. With no value the user stays null, like the password below.
        /// </summary>
        [Param("", "username", "optional: sets the smtp username, if required", null, DisplayName = "02-SMTP User")]
        public string SmtpUser
        {
            get { return this._SmtpUser; }
            set { this._SmtpUser = value; }
        }
        //#######################################################
        private string _SmtpPassword;
        [Param("", "password", "optional: sets the smtp password, if required", null, DisplayName = "03-SMTP Password")]
        public string SmtpPassword
        {
            get { return this._SmtpPassword; }
            set { this._SmtpPassword = value; }
        }
        //#######################################################
        private int _SmtpPort;
        /// <summary>
        /// The first Param value, 25, matches the default in the help text. The backing int is 0
        /// until a value is assigned.
        /// </summary>
        [Param(25, "587", "optional: sets the smtp port, if required (default is 25)", null, DisplayName = "04-SMTP Port")]
        public int SmtpPort
        {
            get { return this._SmtpPort; }
            set { this._SmtpPort = value; }
        }
        //#######################################################
        private bool _SmtpEnableSSl;
        /// <summary>
        /// The Editor attribute attaches a true/false selector for property-grid editing, and the
        /// same selector is used for MailBodyIsHTML.
        /// </summary>
        [Param(false, "true|false", "optional: enables ssl on smtp, if required (default is false)", null, DisplayName = "05-SMTP Enable SSL")]
        [Editor(typeof(TRUE_FALSE_Selector_cls), typeof(UITypeEditor))]
        public bool SmtpEnableSSl
        {
            get { return this._SmtpEnableSSl; }
            set { this._SmtpEnableSSl = value; }
        }
        //#######################################################
        private bool _MailBodyIsHTML;
        [Param(false, "true|false", "optional: sets mail body text to html, if required (default is false)", null)]
        [Editor(typeof(TRUE_FALSE_Selector_cls), typeof(UITypeEditor))]
        public bool MailBodyIsHTML
        {
            get { return this._MailBodyIsHTML; }
            set { this._MailBodyIsHTML = value; }
        }
        //#######################################################
        private string _MailSend_Set;
        /// <summary>
        /// Stored as on/off text, not as a bool. Read MailSend for the bool.
        /// </summary>
        [Param("ON", "", "optional: start sending mail to recipents", null, DisplayName = "20-Active")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string MailSend_Set
        {
            get { return this._MailSend_Set; }
            set { this._MailSend_Set = value; }
        }
        /// <summary>
        /// Converts MailSend_Set through JF_Tools.TxtToBool in OnOff mode with true as the last
        /// argument. sendMailToLastMod_isOn makes the same call with false, matching their Param
        /// defaults ON and OFF.
        /// </summary>
        public bool MailSend { get { return JF_Tools.TxtToBool(MailSend_Set, JF_Tools.BoolToTxtType_enum.OnOff, true); } }
        //#######################################################
        private string _sendMailToLastMod;
        [Param("OFF", "", "optional: Add LastModUser and Owner to recipient", null, DisplayName = "50-Add LastModUser and Owner to rec.")]
        [Editor(typeof(ON_OFF_Selector_cls), typeof(UITypeEditor))]
        public string sendMailToLastMod
        {
            get { return this._sendMailToLastMod; }
            set { this._sendMailToLastMod = value; }
        }
        /// <summary>
        /// Reads sendMailToLastMod as on/off text, with false as the last argument of TxtToBool.
        /// </summary>
        public bool sendMailToLastMod_isOn { get { return JF_Tools.TxtToBool(sendMailToLastMod, JF_Tools.BoolToTxtType_enum.OnOff, false); } }
        //#######################################################
        private string _Domain;
        /// <summary>
        /// Active Directory domain. The help text says an empty value means the current AD.
        /// </summary>
        [Param("", "DomainName", "DomainName, if empty the current AD will be used", null, DisplayName = "30-AD Domain")]
        public string Domain
        {
            get { return this._Domain; }
            set { this._Domain = value; }
        }
        //#######################################################
        //#######################################################
        //#######################################################
        private string RecToAdd_lp;
        /// <summary>
        /// The example shows several recipients separated by ";", each written as "address##display
        /// name". Cc and Bcc below use the same format.
        /// </summary>
        [Param("", "\"Firstname1.Name1@Company.com##Firstname1 Name1;Firstname2.Name2@Company.com##Firstname2 Name2\"", "Add's reciver to the 'To' Reciver List", null, DisplayName = "10-To-Recipients")]
        public string RecToAdd
        {
            get
            {
                return this.RecToAdd_lp;
            }
            private set
            {
                this.RecToAdd_lp = value;
            }
        }
        //#######################################################
        private string RecCcAdd_lp;
        [Param("", "\"Firstname1.Name1@Company.com##Firstname1 Name1;Firstname2.Name2@Company.com##Firstname2 Name2\"", "Add's reciver to the 'Cc' Reciver List", null, DisplayName = "11-CC-Recipients")]
        public string RecCcAdd
        {
            get
            {
                return this.RecCcAdd_lp;
            }
            private set
            {
                this.RecCcAdd_lp = value;
            }
        }
        //#######################################################
        private string RecBcAdd_lp;
        /// <summary>
        /// Bcc recipients, in the same format as RecToAdd.
        /// </summary>
        [Param("", "\"Firstname1.Name1@Company.com##Firstname1 Name1;Firstname2.Name2@Company.com##Firstname2 Name2\"", "Add's reciver to the 'Bc' Reciver List", null)]
        public string RecBcAdd
        {
            get
            {
                return this.RecBcAdd_lp;
            }
            private set
            {
                this.RecBcAdd_lp = value;
            }
        }
        //#######################################################
        private string Subject_lp;
        [Param("", "\"Mail subject text\"", "set's the mail subject text", null)]
        public string Subject
        {
            get
            {
                return Subject_lp;
            }
            set
            {
                Subject_lp = value;
            }
        }

        /// <summary>
        /// Holds one line of body text.
        /// </summary>
        private string BodyTextAddLine_lp;
        [Param("", "\"new Line in Mail body text\"", "add's a new line to the mail MailBodyText", null)]
        public string BodyTextAppendNewLine
        {
            get
            {
                return this.BodyTextAddLine_lp;
            }
            private set
            {
                this.BodyTextAddLine_lp = value;
            }
        }

        private string BodyTextReadFromFile_lp;
        [Param("", @"""C:\temp\MyMailDataBodyText.txt""", "read's the the content of Textfile:[C:\\temp\\MyMailDataBodyText.txt] into the MailBodyText", null)]
        public string BodyTextReadFromFile
        {
            get { return this.BodyTextReadFromFile_lp; }
            // Environment values in the path are resolved by JF_ToolsString.StringEnvironValuesGet
            // before the result is trimmed. The stored path therefore differs from the raw
            // argument text.
            private set { this.BodyTextReadFromFile_lp = JF_ToolsString.StringEnvironValuesGet(value).Trim(); }
        }

        private string BodyTextReadFromFileAppendToBodyText_lp;
        [Param("", @"""C:\temp\MyMailDataBodyTextToAppend.txt""", "appends the content of Textfile:[C:\\temp\\MyMailDataBodyTextToAppend.txt] to current MailBodyText (Trims Textfile Content on End)", null)]
        public string BodyTextReadFromFileAppendToBodyText
        {
            get { return this.BodyTextReadFromFileAppendToBodyText_lp; }
            // Resolved and trimmed the same way as BodyTextReadFromFile.
            private set { this.BodyTextReadFromFileAppendToBodyText_lp = JF_ToolsString.StringEnvironValuesGet(value).Trim(); }
        }

        private string MailDataXMLFile_lp;
        [Param("", @"""C:\temp\MyMailData.xml""", "defines the MailData Xml file. Info:This file stores the mail data", null)]
        public string MailDataXMLFile
        {
            get
            {
                return this.MailDataXMLFile_lp;
            }
            set
            {
                // Unlike the other path setters this one is public, and it applies the same
                // environment resolution and trim.
                this.MailDataXMLFile_lp = JF_ToolsString.StringEnvironValuesGet(value).Trim();
            }
        }

        private bool Clear_lp;
        /// <summary>
        /// The first Param value, false, matches the help text: the flag is set only when the
        /// argument is given.
        /// </summary>
        [Param(false, "", "if this Argument exists all MailData will be cleared", null)]
        public bool Clear
        {
            get
            {
                return this.Clear_lp;
            }
            private set
            {
                this.Clear_lp = value;
            }
        }
        /// <summary>
        /// determines all CLA s which have set by
        /// </summary>
        public string Determined_Get
        {
            // Builds a log text of the values that are set. Empty or null strings are skipped, and
            // MailSend is included only when true.
            get
            {
                // The header has no line break, so the first entry follows it on the same line.
                // For example, MailDataXMLFile "a.xml" with MailSend on gives "CommandLineArgs
                // determined: -MailDataXMLFile=[a.xml]", a line break, then " -MailSend=[True]"
                // and a final line break.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("CommandLineArgs determined:");

                if (!string.IsNullOrEmpty(this.MailDataXMLFile))
                {
                    sb.AppendLine(" -MailDataXMLFile=[" + this.MailDataXMLFile + "]");
                }
                if (!string.IsNullOrEmpty(this.RecToAdd))
                {
                    sb.AppendLine(" -RecToAdd=[" + this.RecToAdd + "]");
                }
                if (!string.IsNullOrEmpty(this.RecCcAdd))
                {
                    sb.AppendLine(" -RecCcAdd=[" + this.RecCcAdd + "]");
                }
                if (!string.IsNullOrEmpty(this.RecBcAdd))
                {
                    sb.AppendLine(" -RecBcAdd=[" + this.RecBcAdd + "]");
                }
                if (!string.IsNullOrEmpty(this.Subject))
                {
                    sb.AppendLine(" -Subject=[" + this.Subject + "]");
                }
                if (!string.IsNullOrEmpty(this.BodyTextAppendNewLine))
                {
                    sb.AppendLine(" -BodyTextAddLine=[" + this.BodyTextAppendNewLine + "]");
                }
                if (!string.IsNullOrEmpty(this.BodyTextReadFromFile))
                {
                    sb.AppendLine(" -BodyTextAddLine=[" + this.BodyTextReadFromFile + "]");
                }
                if (!string.IsNullOrEmpty(this.BodyTextReadFromFileAppendToBodyText))
                {
                    sb.AppendLine(" -BodyTextAddLine=[" + this.BodyTextReadFromFileAppendToBodyText + "]");
                }
                if (!string.IsNullOrEmpty(this.Sender))
                {
                    sb.AppendLine(" -Sender=[" + this.Sender + "]");
                }
                // Subject is checked a second time here, so a set subject appears twice in the
                // output.
                if (!string.IsNullOrEmpty(this.Subject))
                {
                    sb.AppendLine(" -Subject=[" + this.Subject + "]");
                }
                if (!string.IsNullOrEmpty(this.SmtpServer))
                {
                    sb.AppendLine(" -SmtpServer=[" + this.SmtpServer + "]");
                }
                // The bool's ToString produces "True", the only value that reaches this line.
                if (this.MailSend)
                {
                    sb.AppendLine(" -MailSend=[" + this.MailSend + "]");
                }

                return sb.ToString();
            }
        }
        #endregion Properties


        #region "Methods"


        /// <summary>
        /// The settings file path is resolved from the argument against
        /// CLAGlobal.Instance.JobRoot_DP and read with false as the second flag. The stored
        /// parameter list then goes through the same parsing path as a real command line.
        /// </summary>
        public static CLAs_cls GetByXml(string SubActionSettingsXml_p)
        {

            //Get from an Input XML
            SubActionSettings_cls TmpSubAction = SubActionSettings_cls.ReadFromXml(SubActionSettings_cls.SettingsXmlFileDPNEGet(SubActionSettingsXml_p, CLAGlobal.Instance.JobRoot_DP), false);
            // The parameter list is wrapped read-only before it becomes the CommandLineArguments
            // input.
            var tmpCLA = new JobManager.CmdTools.DomainModel.CommandLineArguments(TmpSubAction.ParamListOfStringGet().AsReadOnly());
            return new CLAs_cls(tmpCLA);
        }
        //#####################################################
        //#####################################################
        #endregion "Methods"

        #region Enums
        public enum SubAction_Enums
        {
            /// <summary>
            /// The fallback used when SubAction cannot be parsed. As the first member it is also
            /// the enum default.
            /// </summary>
            UnKown,
            SendMail
        }
        #endregion Enums

        #region "CLAs Parameter Infos"
        /// <summary>
        /// Lists the parameter infos for a sub action, looked up by property name. For SendMail
        /// there are eleven: the SMTP settings, To and Cc recipients, MailSend_Set, Sender, Domain
        /// and sendMailToLastMod. RecBcAdd, Subject and the body properties are not included.
        /// </summary>
        private static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGet(SubAction_Enums SubAction_p)
        {

            // This is an iterator, so ClaParamInfo_cls.Get runs only while the caller enumerates.
            // UnKown matches no case and yields an empty sequence.
            switch (SubAction_p)
            {
                case SubAction_Enums.SendMail:
                    yield return ClaParamInfo_cls.Get("SmtpServer");
                    yield return ClaParamInfo_cls.Get("SmtpPort");
                    yield return ClaParamInfo_cls.Get("SmtpUser");
                    yield return ClaParamInfo_cls.Get("SmtpPassword");
                    yield return ClaParamInfo_cls.Get("RecToAdd");
                    yield return ClaParamInfo_cls.Get("RecCcAdd");
                    yield return ClaParamInfo_cls.Get("MailSend_Set");
                    yield return ClaParamInfo_cls.Get("Sender");
                    yield return ClaParamInfo_cls.Get("Domain");
                    yield return ClaParamInfo_cls.Get("SmtpEnableSSl");
                    yield return ClaParamInfo_cls.Get("sendMailToLastMod");
                    // Ends the iterator after the last SendMail entry.
                    break;
            }
        }

        #endregion


    }

}
