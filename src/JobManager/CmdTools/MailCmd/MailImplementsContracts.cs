/*
 * Builds, stores, loads and sends one mail message. MailData_Obj holds the sender, recipients and
 * content. Each editing method has one overload that works on a MailData_cls passed by ref and one
 * that applies the same change to MailData_Obj. MailData_Obj can be read from or written to XML
 * through a shared serializer, and the outcome goes into Result_LastAction. Sending takes a
 * MailData_cls and a MailServerConfig_cls and uses either the FreeSMTP client, whose progress
 * events decide success, or System.Net.Mail.SmtpClient with credentials; both write a text report
 * into Result_Last_MailAction.
 */
using System;
using System.Text;
using VALSALOR.Tools;
using JobManager.CmdTools.Contracts.MailCmd;
using System.Windows.Forms;
using JobManager.CmdTools.DomainModel;
using JobManager.CmdTools.DomainModel.MailCmd;
using JobManager.CmdTools.DomainModel.MailCmd.Recipients;
using Microsoft.VisualBasic;

using System.Net.Mail;
using System.Runtime.CompilerServices;




namespace JobManager.CmdTools.MailCmd
{
    /// <summary>
    /// An instance holds the current message, its server settings and two result objects:
    /// Result_LastAction for file reads and XML loads or writes, and Result_Last_MailAction for the
    /// two send methods.
    /// </summary>
    public class MailImplementsContracts:IMailData,IMailAction,IMailServerConfig
    {
        #region Proterties
        MailServerConfig_cls MailServerConfig_Obj_lp;
        public MailServerConfig_cls MailServerConfig_Obj
        {
            get
            {
                return MailServerConfig_Obj_lp;
            }
            set
            {
                MailServerConfig_Obj_lp = value;
            }
        }

        /// <summary>
        /// Result of the latest body-file read or XML load or write; those methods reset it to OK
        /// before they work.
        /// </summary>
        JF_Return_cls ResultLast_MailDataAction_lp;
        public JF_Return_cls Result_LastAction
        {
         get
            {
                return ResultLast_MailDataAction_lp;
            }
         set
            {
                ResultLast_MailDataAction_lp = value;
            }
         }
        #endregion
        /// <summary>
        /// Creates every held object up front, so the properties are non-null after construction
        /// and the serializer exists before any XML method runs.
        /// </summary>
        public MailImplementsContracts()
        {
            MailServerConfig_Obj_lp = new MailServerConfig_cls();
            ResultLast_MailDataAction_lp = new JF_Return_cls();
            MailData_Obj_lp = new MailData_cls();
            JF_ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
            Result_Last_MailAction_lp = new JF_Return_cls();
        }

        #region MailMelding
        /// <summary>
        /// Replaces the caller's reference with a fresh MailData_cls; other references to the old
        /// object still see its old sender, recipients and content.
        /// </summary>
        public void MailData_Clear(ref MailData_cls MailData_Obj_p)
        {
            MailData_Obj_p = null ;
            MailData_Obj_p = new MailData_cls();
        }
        public void MailData_Clear()
        {
            // A property can't be passed by ref in C#, so MailData_Obj is copied into a local,
            // handed to the ref overload, and the possibly replaced reference is written back;
            // every parameterless overload below follows this pattern.
            MailData_cls lDef = this.MailData_Obj;
            this.MailData_Clear(ref lDef);
            this.MailData_Obj = lDef;

        }
        /// <summary>
        /// Overwrites both fields on the existing Sender object; a null MailData_Obj_p or Sender
        /// throws NullReferenceException.
        /// </summary>
        public void SenderSet(ref MailData_cls MailData_Obj_p, string SenderMailAddress,string SenderRealName)
        {
            MailData_Obj_p.Sender.MailAddress = SenderMailAddress;
            MailData_Obj_p.Sender.RealName = SenderRealName;
        }
        public void SenderSet(string SenderMailAddress, string SenderRealName)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.SenderSet(ref lDef, SenderMailAddress , SenderRealName);
            this.MailData_Obj = lDef;
        }
        /// <summary>
        /// Adds a recipient unless one with the same address, compared in lower case, is already
        /// listed; the first match ends the search, so this method never adds a second entry for an
        /// address.
        /// </summary>
        public void RecipientAdd(ref MailData_cls MailData_Obj_p,string MailAddress_p, string RealName_p, RecipientType RecipientType_p)
        {
            Recipient_cls NewRecipient_Lv = new Recipient_cls(MailAddress_p, RealName_p, RecipientType_p);
            bool nweGefunden_Lp = true;
            foreach (Recipient_cls TmpRecipient_Lv in MailData_Obj_p.Recipients)
            {
	             //Update der Empfänger und vorhandene Mail-Adresse wird überschrieben mit neuen Angaben.
                if ((TmpRecipient_Lv.MailAddress.ToLower() == MailAddress_p.ToLower()))
                {
                  // The existing entry is overwritten unless it is BCC and the new type is not TO.
                  // For example, existing BCC plus new CC keeps BCC and the old name, existing BCC
                  // plus new TO becomes TO, and existing TO plus new BCC becomes BCC.
                  if (!(TmpRecipient_Lv.RecipentType == RecipientType.BCC) | RecipientType_p == RecipientType.TO)
                    {
                        TmpRecipient_Lv.MailAddress = MailAddress_p;
                        TmpRecipient_Lv.RealName = RealName_p;
                        TmpRecipient_Lv.RecipentType = RecipientType_p;
                    }
                    
                    // A match never appends, even when the update above was skipped.
                    nweGefunden_Lp = false;
                    break;
                  
                }
            }
            if (nweGefunden_Lp)
            {
                MailData_Obj_p.Recipients.Add(NewRecipient_Lv);
            }
        }
        public void RecipientAdd(string MailAddress, string RealName, RecipientType RecipientType)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.RecipientAdd(ref lDef,MailAddress, RealName, RecipientType);
            this.MailData_Obj = lDef;
        }

        public void RecipientAdd(ref MailData_cls MailData_Obj_p, Recipient_cls Recipient_p)
        {
            // Unpacks the recipient and goes through the address-based overload, so the same merge
            // rules apply; the list gets a new Recipient_cls, not the passed object.
            Recipient_cls Recipient_Lp = Recipient_p;
            this.RecipientAdd(ref MailData_Obj_p, Recipient_Lp.MailAddress, Recipient_Lp.RealName, Recipient_Lp.RecipentType);
            Recipient_Lp = null;
        }
        public void RecipientAdd(Recipient_cls Recipient_p)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.RecipientAdd(ref lDef, Recipient_p);
            this.MailData_Obj = lDef;
        }


        /// <summary>
        /// Null clears a field to an empty string, while an empty string leaves the current value.
        /// For example, ContentSet(ref m, "", "Hi") keeps m's subject and sets the body to "Hi",
        /// and ContentSet(ref m, null, "") blanks the subject and keeps the body.
        /// </summary>
        public void ContentSet(ref MailData_cls MailData_Obj_p,string Subject, string BodyText)
        {
            Contents_cls Content_Lp;
            Content_Lp = MailData_Obj_p.Content;
            if ((Subject == null))
            {
                Content_Lp.Subject = "";
            }
            else
            {
                 if (!(Subject == ""))
                {
                    Content_Lp.Subject = Subject;
                }
            }
            if ((BodyText == null))
            {
                Content_Lp.BodyText = "";

            }
            else
            {
                if (!(BodyText == ""))
                {
                    Content_Lp.BodyText = BodyText;
                }
            }
            Content_Lp = null;
        }

        public void ContentSet(string Subject, string BodyText)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.ContentSet(ref lDef, Subject, BodyText);
            this.MailData_Obj = lDef;
        }

        /// <summary>
        /// Always inserts a CRLF first, so "Hi" plus "Line" gives "Hi\r\nLine" and an empty body
        /// plus "Line" gives "\r\nLine".
        /// </summary>
        public void BodyTextAppendNewLine(string BodyTextLine)
        {
              MailData_Obj.Content.BodyText = MailData_Obj.Content.BodyText + "\r\n" + BodyTextLine;
        }

        /// <summary>
        /// Datei Inhalt wird als Inhalt der Mail gesetzt.
        /// </summary>
        /// <param name="BodyTextReadFromFile_DPNE">Textdatei die als BodyTextbehandelt wird</param>
        /// <param name="Append">Bei True der Nachricht wird die Textdatei angehangen.</param>
        /// <remarks></remarks>  
		public void BodyTextReadFromFile(string BodyTextReadFromFile_DPNE, bool Append)
        {
            try
            {
                // A read failure is stored in Result_LastAction.Ex and doesn't propagate; the body
                // then stays unchanged, because it is assigned only after ReadAllText returns.
                Result_LastAction.ResetResultValuesToOk();
                if (Append)
                {
                    // TrimEnd cuts trailing whitespace, such as the file's final line break,
                    // before the text is joined after a CRLF.
                    MailData_Obj.Content.BodyText = MailData_Obj.Content.BodyText + "\r\n" + My.MyProject.Computer.FileSystem.ReadAllText(BodyTextReadFromFile_DPNE).TrimEnd();
                }
                else
                {
                    MailData_Obj.Content.BodyText = My.MyProject.Computer.FileSystem.ReadAllText(BodyTextReadFromFile_DPNE).TrimEnd();
                }
            }
            catch (Exception ex)
            {
                Result_LastAction.Ex = ex;
            }
        }//BodyTextReadFromFile
        #endregion


        /// <summary>
        /// Serializer shared by the XML load and write methods; after each call its ReturnValues
        /// becomes Result_LastAction.
        /// </summary>
        VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj;
        #region Deserialization
        MailData_cls MailData_Obj_lp;
        public MailData_cls MailData_Obj
        {
            get
            {
                return MailData_Obj_lp;
            }
            set
            {
                MailData_Obj_lp = value;
            }
        }
        /// <summary>
        /// The caller's object is kept when the file is missing and replaced by the deserialized
        /// one otherwise. It is never null on return.
        /// </summary>
        public void MailData_LoadFromXMLFile(ref MailData_cls MailData_Obj_p, string ReadFromXMLFile_DPNE)
        {
           Result_LastAction.ResetResultValuesToOk(); 
           // 'Check if file exists
            if (My.MyProject.Computer.FileSystem.FileExists(ReadFromXMLFile_DPNE))
            {
                MailData_Obj_p = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<MailData_cls>(ReadFromXMLFile_DPNE, default(TimeSpan?));
            }
            // This runs even when no read took place, so after a missing file the result is
            // whatever ReturnValues held from the serializer's last call.
            this.Result_LastAction = JF_ObjectSerialization_Obj.ReturnValues;
            if (MailData_Obj_p == null)
            {
                MailData_Obj_p = new MailData_cls();
            }
        } 

        public void MailData_LoadFromXMLFile(string ReadFromXMLFile_DPNE)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.MailData_LoadFromXMLFile(ref lDef, ReadFromXMLFile_DPNE);
            this.MailData_Obj = lDef;

        }

        /// <summary>
        /// The ref argument isn't reassigned here; only the write outcome is taken from the
        /// serializer.
        /// </summary>
        public void MailData_WriteToXML_DPNE(ref MailData_cls MailData_Obj_p, string WriteToXMLFile_DPNE)
        {
            Result_LastAction.ResetResultValuesToOk();
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(MailData_Obj_p, WriteToXMLFile_DPNE, default(TimeSpan?));
            this.Result_LastAction = JF_ObjectSerialization_Obj.ReturnValues;	
        }
        public void MailData_WriteToXML_DPNE( string WriteToXMLFile_DPNE)
        {
            MailData_cls lDef = this.MailData_Obj;
            this.MailData_WriteToXML_DPNE(ref lDef,WriteToXMLFile_DPNE);
            this.MailData_Obj = lDef;

        }
	#endregion


        #region Action!

        /// <summary>
        /// Report and error state of the latest MailSend or MailSendWithAuthentication call.
        /// </summary>
        VALSALOR.Tools.JF_Return_cls  Result_Last_MailAction_lp;
        public VALSALOR.Tools.JF_Return_cls Result_Last_MailAction
        {
            get
            {
                return Result_Last_MailAction_lp;
            }
            set
            {
                Result_Last_MailAction_lp = value;
            }
        }

        Quiksoft.FreeSMTP.SMTP _SMTPObj;

        /// <summary>
        /// The setter moves the SMTPStatus handler from the old client to the new one, so progress
        /// comes only from the current client. Removing a freshly made delegate works because
        /// delegates compare equal by target and method.
        /// </summary>
        Quiksoft.FreeSMTP.SMTP SMTPObj
        {
            get
            {
                return _SMTPObj;
            }

            // Synchronized makes the setter lock on this instance while it swaps the client and
            // handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                Quiksoft.FreeSMTP.SMTPStatus EventHandler_Lv = new Quiksoft.FreeSMTP.SMTPStatus(smtpObj_SMTPStatus);
                if (_SMTPObj != null)
                {
                    _SMTPObj.SMTPStatus -= EventHandler_Lv;
                }
                _SMTPObj = value;
                if (_SMTPObj != null)
                {
                    _SMTPObj.SMTPStatus += EventHandler_Lv;
                }
            }
        }

        /// <summary>
        /// Progress from the latest SMTPStatus event. MailSend resets all three before sending and
        /// reads the flag in its finally block.
        /// </summary>
        long smtpObjTotalSent;
        long smtpObjTotalSize;
        bool smtpObjAllByteSend;
        /// <summary>
        /// Only the most recent event counts. For example, 2048 of 4096 bytes sets the flag false,
        /// and a later 4096 of 4096 sets it true.
        /// </summary>
        public void smtpObj_SMTPStatus(long TotalSent, long TotalSize)
        {
            smtpObjTotalSent = TotalSent;
            smtpObjTotalSize = TotalSize;
            if (smtpObjTotalSize == smtpObjTotalSent)
            {
                smtpObjAllByteSend = true;
            }
            else
            {
                smtpObjAllByteSend = false;
            }
        }



		/// <summary>
		/// Sends through the FreeSMTP client without credentials, using only the configured server
		/// name. The finally block judges the outcome solely by smtpObjAllByteSend: if all bytes
		/// were reported, it resets the result to OK, which replaces any exception stored by a
		/// catch block.
		/// </summary>
		public void MailSend(ref MailData_cls MailData_Obj_p, ref MailServerConfig_cls MailServerConfig_Obj_p)
        {
            smtpObjTotalSent = 0L;
            smtpObjTotalSize = 0L;
            smtpObjAllByteSend = false;
            //Bootstrap SMTP 
            Quiksoft.FreeSMTP.EmailMessage smtpObj_EmailMessage_Lv = new Quiksoft.FreeSMTP.EmailMessage();
            // Each call makes a new client; assigning it through the property hooks its progress
            // event before Send.
            this.SMTPObj = new Quiksoft.FreeSMTP.SMTP();
            smtpObj_EmailMessage_Lv.CharsetEncoding = System.Text.Encoding.UTF8;

            // Resets the report, then builds it line by line with CRLF separators: a blank line, a
            // timestamp, the subject, the sender and one line per recipient.
            Result_Last_MailAction.ResetResultValuesToOk();
            Result_Last_MailAction.ResultMsgAdd("", "\r\n");
            Result_Last_MailAction.ResultMsgAdd("Send Mail Report:" + Microsoft.VisualBasic.DateAndTime.Now.ToString(), "\r\n");
            smtpObj_EmailMessage_Lv.Subject = MailData_Obj_p.Content.Subject;
            Result_Last_MailAction.ResultMsgAdd("Mail Subject    :" + smtpObj_EmailMessage_Lv.Subject, "\r\n");
            smtpObj_EmailMessage_Lv.BodyParts.Add(MailData_Obj_p.Content.BodyText, Quiksoft.FreeSMTP.BodyPartFormat.Plain);
            smtpObj_EmailMessage_Lv.From.Email = MailData_Obj_p.Sender.MailAddress;
            smtpObj_EmailMessage_Lv.From.Name = MailData_Obj_p.Sender.RealName;
            Result_Last_MailAction.ResultMsgAdd("Mail sender     : '" + smtpObj_EmailMessage_Lv.From.Name + "'<" + smtpObj_EmailMessage_Lv.From.Email + ">", "\r\n");
            foreach (Recipient_cls TmpRecipient_Lv in  MailData_Obj_p.Recipients)
            {
                Result_Last_MailAction.ResultMsgAdd(TmpRecipient_Lv.RecipentType + ": '" + TmpRecipient_Lv.RealName + "' <" + TmpRecipient_Lv.MailAddress + ">", "\r\n");
                // Each recipient type maps to the FreeSMTP type of the same name; any other value
                // is logged but not added to the message.
                switch (TmpRecipient_Lv.RecipentType)
			    {
                    case RecipientType.TO:
                        smtpObj_EmailMessage_Lv.Recipients.Add(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName, Quiksoft.FreeSMTP.RecipientType.TO);
                        break;
                    case RecipientType.CC:
                        smtpObj_EmailMessage_Lv.Recipients.Add(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName, Quiksoft.FreeSMTP.RecipientType.CC);
                        break;
                    case RecipientType.BCC:
                        smtpObj_EmailMessage_Lv.Recipients.Add(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName, Quiksoft.FreeSMTP.RecipientType.BCC);
                        break;
			    }	
            }
            // Only MailServerType_Enum.SMTP can send. For other types the return comes before the
            // try, so the finally check on the progress flag is skipped.
            switch (MailServerConfig_Obj_p.MailServerType)
            {
                case MailServerConfig_cls.MailServerType_Enum.SMTP:
                    this.SMTPObj.SMTPServers.Add(MailServerConfig_Obj_p.Smtp.Server);
                    break;
        
                // Returns before anything is sent, with the error in Result_Last_MailAction.
                default:
                    Result_Last_MailAction.ErrMsg = "MailServerType: Not set (please check settings) \r\nI: used MailServerTye:[" + MailServerConfig_Obj_p.MailServerType + "]" ;
                    return;
            }
            try
            {
                string DebugFile_Lv = JF_ToolsString.StringEnvironValuesGet(@"%temp%\JFMailCmdSendMail##Debug.txt");
                // The path built from the %temp% pattern is set as the client's LogFile before
                // Send.
                SMTPObj.LogFile = DebugFile_Lv;
                SMTPObj.Send(smtpObj_EmailMessage_Lv);
            }
            catch (Quiksoft.FreeSMTP.FileIOException migex)
            {
                Result_Last_MailAction.Ex = migex;
                Result_Last_MailAction.ExitMsg = "File IO error: ";
            }
            catch (Quiksoft.FreeSMTP.SMTPConnectionException migex)
            {
                Result_Last_MailAction.Ex = migex;
                Result_Last_MailAction.ExitMsg = "Connection error: ";
            }
            catch (Quiksoft.FreeSMTP.SMTPProtocolException migex)
            {
                Result_Last_MailAction.Ex = migex;
                Result_Last_MailAction.ExitMsg = "SMTP protocol error: ";
            }
            catch (Exception ex)
            {
                Result_Last_MailAction.Ex = ex;
            }
            finally
            {
                // Example: if events end at 5000 of 5000 bytes, the report says "Mail send
                // succesfull with:5000 Bytes". If no event fired, the flag stays false from the
                // reset at the start and ErrMsg is set.
                if (smtpObjAllByteSend)
                {
                    Result_Last_MailAction.ResetResultValuesToOk();
                    Result_Last_MailAction.ResultMsgAdd("Mail send succesfull with:" + smtpObjTotalSent.ToString("# Bytes"), "\r\n");
                }
                else
                {
                    Result_Last_MailAction.ErrMsg = "Mail send unsuccesfull with:" + smtpObjTotalSent.ToString("# Bytes");
                }
            } 
        }




        /// <summary>
        /// Uses the same report layout as MailSend but sends through System.Net.Mail.SmtpClient,
        /// taking user name, password, port and SSL from MailServerConfig_Obj_p.Smtp. No SMTPStatus
        /// event feeds this path; the outcome depends on Aborted_Lp, which every catch block sets.
        /// </summary>
        public void MailSendWithAuthentication(ref MailData_cls MailData_Obj_p, ref MailServerConfig_cls MailServerConfig_Obj_p)
        {
            smtpObjTotalSent = 0L;
            smtpObjTotalSize = 0L;
            smtpObjAllByteSend = false;
            //Bootstrap SMTP 
            System.Net.Mail.MailMessage Message_Lv = new System.Net.Mail.MailMessage(); ;
            System.Net.Mail.SmtpClient Client_Lp = new System.Net.Mail.SmtpClient();
            Message_Lv.BodyEncoding = System.Text.Encoding.UTF8;
            Result_Last_MailAction.ResetResultValuesToOk();
            Result_Last_MailAction.ResultMsgAdd("", "\r\n");
            Result_Last_MailAction.ResultMsgAdd("Send Mail Report...: " + Microsoft.VisualBasic.DateAndTime.Now.ToString(), "\r\n");
            Message_Lv.Subject = MailData_Obj_p.Content.Subject;
            Result_Last_MailAction.ResultMsgAdd("Mail Subject.......: " + Message_Lv.Subject, "\r\n");
            Message_Lv.IsBodyHtml = false;
            Message_Lv.Body = MailData_Obj_p.Content.BodyText;
            // MailAddress throws on a null, empty or malformed address. This line and the
            // recipient loop run before the try, so those errors reach the caller.
            Message_Lv.From = new System.Net.Mail.MailAddress(MailData_Obj_p.Sender.MailAddress, MailData_Obj_p.Sender.RealName);
            Result_Last_MailAction.ResultMsgAdd("Mail sender........: '" + MailData_Obj_p.Sender.MailAddress + "'<" + MailData_Obj_p.Sender.RealName + ">", "\r\n");
            // Replaces the false set above, so MailBodyIsHTML decides the body format.
            Message_Lv.IsBodyHtml = MailData_Obj_p.MailBodyIsHTML;
            foreach (Recipient_cls TmpRecipient_Lv in  MailData_Obj_p.Recipients)
            {
                Result_Last_MailAction.ResultMsgAdd(TmpRecipient_Lv.RecipentType + "..............: '" + TmpRecipient_Lv.RealName + "' <" + TmpRecipient_Lv.MailAddress + ">", "\r\n");
                switch (TmpRecipient_Lv.RecipentType)
			    {
                    case RecipientType.TO:
                        Message_Lv.To.Add(new System.Net.Mail.MailAddress(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName));
                        break;
                    case RecipientType.CC:
                        Message_Lv.CC.Add(new System.Net.Mail.MailAddress(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName));
                        break;
                    case RecipientType.BCC:
                        Message_Lv.Bcc.Add(new System.Net.Mail.MailAddress(TmpRecipient_Lv.MailAddress, TmpRecipient_Lv.RealName));
                        break;
        		    }	
            }
			 //-- Setze Authentifizierungsinformationen
            switch (MailServerConfig_Obj_p.MailServerType)
            {
                case MailServerConfig_cls.MailServerType_Enum.SMTP:
                    Client_Lp.Host = MailServerConfig_Obj_p.Smtp.Server;
                    // UseDefaultCredentials is cleared before Credentials is assigned, so the
                    // configured user and password are sent, not the process's default network
                    // credentials.
                    Client_Lp.UseDefaultCredentials = false;
                    var Credentials_Lp = new System.Net.NetworkCredential(MailServerConfig_Obj_p.Smtp.User, MailServerConfig_Obj_p.Smtp.Password);
                    Client_Lp.Credentials = Credentials_Lp;
                    Client_Lp.EnableSsl = MailServerConfig_Obj_p.Smtp.EnableSSL;
                    Client_Lp.Port = MailServerConfig_Obj_p.Smtp.Port;
                    break;
        
                default:
                    Result_Last_MailAction.ErrMsg = "MailServerType: Not set (please check settings) \r\nI: used MailServerTye:[" + MailServerConfig_Obj_p.MailServerType + "]" ;
                    return;
            }
            bool Aborted_Lp = false;
            try
            {
                string DebugFile_Lv = JF_ToolsString.StringEnvironValuesGet(@"%temp%\JFMailCmdSendMail##Debug.txt");
                Client_Lp.Send(Message_Lv);
            }
            catch (Quiksoft.FreeSMTP.FileIOException ex)
            {
                Result_Last_MailAction.Ex = ex;
                Result_Last_MailAction.ExitMsg = "File IO error: ";
                Aborted_Lp = true;
            }
            catch (Quiksoft.FreeSMTP.SMTPConnectionException ex)
            {
                Result_Last_MailAction.Ex = ex;
                Result_Last_MailAction.ExitMsg = "Connection error: ";
                Aborted_Lp = true;
            }
            catch (Quiksoft.FreeSMTP.SMTPProtocolException ex)
            {
                Result_Last_MailAction.Ex = ex;
                Result_Last_MailAction.ExitMsg = "SMTP protocol error: ";
                Aborted_Lp = true;
            }
            catch (Exception ex)
            {
                Result_Last_MailAction.Ex = ex;
                Aborted_Lp = true;
            }
            finally
            {
                // When Send returns normally, Aborted_Lp stays false, and after the reset the
                // report holds just the success line.
                if (Aborted_Lp == false)
                {
                    Result_Last_MailAction.ResetResultValuesToOk();
                    Result_Last_MailAction.ResultMsgAdd("Mail was sended succesfully", "\r\n");
                }
                else
                {
                    Result_Last_MailAction.ErrMsg = "Mail send unsuccesfull with:" + smtpObjTotalSent.ToString("# Bytes");
                }
            }
        }
        #endregion

        #region Interface


        /// <summary>
        /// The parameter is passed on by ref, so the loaded object replaces only this method's copy
        /// of the reference; the caller's variable keeps its old object and the outcome shows only
        /// in Result_LastAction.
        /// </summary>
        public void MailContent_MailData_LoadFromXMLFile(JobManager.CmdTools.DomainModel.MailCmd.MailData_cls MailData_inObj, string XMLFile_DPNE)
        {
            this.MailData_LoadFromXMLFile(ref MailData_inObj, XMLFile_DPNE);
        }
        /// <summary>
        /// Loads into MailData_Obj through the parameterless wrapper.
        /// </summary>
        public void MailContent_MailData_LoadFromXMLFile(string XMLFile_DPNE)
        {
            this.MailData_LoadFromXMLFile(XMLFile_DPNE);
        }

        #endregion

    }
}
