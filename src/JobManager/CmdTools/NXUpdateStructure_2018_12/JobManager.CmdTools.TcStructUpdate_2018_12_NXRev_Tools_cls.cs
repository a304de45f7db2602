/*
 * Static helpers for one structure-update job on a part: they run a BOM extraction, a
 * named-reference compare and a check-box extraction, compare the pre and post BOM extracts, and
 * mail a summary. Each step reads its settings from an XML file, writes working paths or values
 * into the shared CLAGlobal.Instance singleton, and records its outcome in a result section that
 * it looks up by key in the object's default result group. ExtractTC_BOM is given a pre or post
 * extract method, and ComparePreAndPostTC_BOM later looks up the pre and post XML files for the
 * same item revision, so it needs both files to be present. sendMail derives an overall severity
 * from the process status strings, gathers recipients from the directory, builds the body from
 * fixed text or a Scriban template, and keeps a copy of that body in the job root.
 */
using System;

using System.Collections.Generic;
using System.Text;

using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using Microsoft.VisualBasic;

using JobManager.CmdTools.DomainModel;
using System.Collections.ObjectModel;

namespace JobManager.CmdTools.NXUpdateStructure_2018_12
{
    /// <summary>
    /// Holds the caller's CLAs_cls object; the job steps below are all static and work only on
    /// their parameters and on CLAGlobal.Instance, not on instance state.
    /// </summary>
    public class Tools_cls
    {
        /// <summary>
        /// Reference to the settings object that was passed to the constructor.
        /// </summary>
        private CLAs_cls CLAs_Obj;

        /// <summary>
        /// Empty, read-only argument list that CLA_Args is built from.
        /// </summary>
        ReadOnlyCollection<string> CLA_Collection;

        /// <summary>
        /// Command-line argument wrapper created over the empty CLA_Collection.
        /// </summary>
        JobManager.CmdTools.DomainModel.CommandLineArguments CLA_Args;

        /// <summary>
        /// The ref parameter only gives access to the caller's variable; what is stored is the
        /// object it referred to when the constructor ran.
        /// </summary>
        public Tools_cls(ref CLAs_cls CLAs_Obj_p)
        {
            // Wrapping an empty list means CLA_Args starts with no arguments at all.
            CLA_Collection = new ReadOnlyCollection<string>(new List<string>());
            CLA_Args = new JobManager.CmdTools.DomainModel.CommandLineArguments(CLA_Collection);

            CLAs_Obj = CLAs_Obj_p;
        }

        /// <summary>
        /// Runs one BOM extraction for the object, using the given pre or post method, and writes
        /// the outcome into the default-group section whose key matches TcBOMExtractRSec.
        /// Exceptions are caught here and do not reach the caller.
        /// </summary>
        public static void ExtractTC_BOM(ref CiCo_Obj CiCo_Obj_p, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum ExtractMethod_p,
                                            String TcBOMExtractSubActionSettingsXML_DPNE_p, JobManagerResultSections.ResultSec_cls TcBOMExtractRSec)
        {
            VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

            // Extraction data goes to a folder named after the object under the job root, e.g. job
            // root R and object name P give R\P. Named-reference extracts share that same folder.
            CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, CiCo_Obj_p.ObjectData.ObjectName);
            CLAGlobal.Instance.NamedRefsExtractDir_DP = CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP;

            // The temp directory is pointed at the same per-object folder, so temporary files land
            // beside the extract data.
            GlobalTools_TC.TC_TMP_DIR_SET(Path.Combine(CLAGlobal.Instance.JobRoot_DP, CiCo_Obj_p.ObjectData.ObjectName));

            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '-', "");
            try
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,
                       "TcExtract SubActionSettings", TcBOMExtractSubActionSettingsXML_DPNE_p, true, "");
                // Settings come from the sub-action XML; only the pre/post choice is overridden
                // below, so one settings file can serve both runs.
                JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls TcXtractCLAs_Obj = JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.GetByXml(TcBOMExtractSubActionSettingsXML_DPNE_p);
                // The enum name, e.g. "pre" or "post", is what the extractor receives as its
                // method.
                TcXtractCLAs_Obj.extract_PrePost = ExtractMethod_p.ToString();

                // The using block disposes the extractor before the result is evaluated, and also
                // when Run throws.
                using (JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls TCDataExtract_Obj = new JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls(TcXtractCLAs_Obj))
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,
                        "TcDataExtract Start", CiCo_Obj_p.ObjectCLIName, true, "");

                    JF_Return_Obj = TCDataExtract_Obj.Run();

                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint,
                        "TcDataExtract End", CiCo_Obj_p.ObjectCLIName, true, "");
                }

                // The section is fetched from the object's result group by key, so the stored
                // section is updated, not the TcBOMExtractRSec object that was passed in.
                if (JF_Return_Obj.ResultIsEverythingOk)
                {
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcBOMExtractRSec.Key).SetDefaultOk();
                }
                else
                {
                    // Code 0003 marks a run that returned not-ok; a thrown exception gets 0004 in
                    // the catch below.
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcBOMExtractRSec.Key).ResCode = "0003";
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcBOMExtractRSec.Key).ResMsg = JF_Return_Obj.ErrMsg;
                }

            }
            catch (Exception exc_p)
            {
                // The exception is not rethrown, so the caller can only see the failure in this
                // result section; the closing separator line is still printed.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcBOMExtractRSec.Key).ResCode = "0004";
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TcBOMExtractRSec.Key).ResMsg = exc_p.Message;
            }
            Controller.Tools.PrintLine(Controller.Tools.PrintType_enum.DoPrint, '-', "");
        }

        /// <summary>
        /// Points the extract folders at the object's folder, reads the named-reference flag from
        /// the settings XML and runs the named-reference compare. That compare gets the two result
        /// sections by ref, so it can change or replace them. Nothing is caught here, so exceptions
        /// go to the caller.
        /// </summary>
        public static void CompareNamedRef(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_p, string TcExtractSubActionSettingsXml_p,
                                            ref JobManagerResultSections.ResultSec_cls NxDSSaved_p, ref JobManagerResultSections.ResultSec_cls TSOCheck_p)
        {
            JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls TcXtractCLAs_Obj = JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.GetByXml(TcExtractSubActionSettingsXml_p);

            // Same per-object folder layout as ExtractTC_BOM, so the compare looks where the
            // extract wrote.
            CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP = Path.Combine(CLAGlobal.Instance.JobRoot_DP, objectData_p.ObjectName);
            CLAGlobal.Instance.NamedRefsExtractDir_DP = CLAGlobal.Instance.BOMs_eXtract_IrData_Root_DP;

            bool NamedRefDataExtract_ON = TcXtractCLAs_Obj.NamedRefDataExtract_ON;
            // The compare is always requested from this entry point; the value is passed by ref
            // only because the callee's signature requires it.
            bool CompairExecute_b = true;

            JobManager.CmdTools.TcExtractData_2013_10.TCDataExtract_cls.NamedRefCompairExecute(ref objectData_p, ref NamedRefDataExtract_ON,
                                                                                               ref CompairExecute_b, ref NxDSSaved_p, ref TSOCheck_p);
        }

        /// <summary>
        /// Runs the check-box extraction for one object, then analyses and archives its XML results
        /// into CBResultObjs_pr, and sets the result section from the extraction's return value.
        /// Every exception is logged and rethrown.
        /// </summary>
        public static void CheckBoxStartExtractAndUpdate(ref VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls JobData1ToProcess_pr,
            ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataSet_pr,
            string NXCBExtract_SubActionSettingsXml_DPNE_p, bool UpdateStructue_p, bool saveWorkpart_p,
            JobManagerResultSections.ResultSec_cls CBResultSec_p, string Group_p, ref List<JobManager.CmdTools.CBTools.CB_Result_cls> CBResultObjs_pr)
        {
            try
            {
                VALSALOR.Tools.JF_Return_cls UpdateStructureJF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();
                JobManager.CmdTools.CBTools_2012_05.CLAs_cls cb_applic_clas = JobManager.CmdTools.CBTools_2012_05.CLAs_cls.GetByXml(NXCBExtract_SubActionSettingsXml_DPNE_p);
                // A null or empty Group_p falls back to the object's own group, e.g. Group_p ""
                // and ObjectGroup "G1" set g to "G1".
                if (string.IsNullOrEmpty(Group_p))
                {
                    CLAGlobal.Instance.g = ObjectDataSet_pr.ObjectGroup;
                }
                else
                {
                    CLAGlobal.Instance.g = Group_p;
                }

                // The group is written into the singleton before Main_cls is built with that
                // singleton.
                JobManager.CmdTools.CBTools_2012_05.Main_cls cb_applic = new JobManager.CmdTools.CBTools_2012_05.Main_cls(cb_applic_clas, CLAGlobal.Instance);
                try
                {
                    // No job package is passed, so the run works only from ObjectDataSet_pr and
                    // the result section.
                    VALSALOR.PlmJobManager.JobServer.JobDataObjectsPackage_cls noJobData = null;
                    UpdateStructureJF_Return_Obj = cb_applic.NxCheckBoxExtractRun(ref noJobData, ref ObjectDataSet_pr, CBResultSec_p);
                }
                catch (Exception exc_p)
                {
                    // The exception is logged here and again by the outer catch, so one failure
                    // produces two log entries.
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, exc_p, "Exception in function NxCheckBoxExtractRun", true, "");

                    throw exc_p;
                }

                try
                {

                    // The analysis runs only if the extraction did not throw; it appends its
                    // results to the caller's CBResultObjs_pr list.
                    cb_applic.CBxmlAnlayseAndMoveToCBArchiv(CBResultSec_p, false, ref CBResultObjs_pr, null);

                }
                catch (Exception exc_p)
                {
                    JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, exc_p, "Exception in function CBxmlAnlayseAndMoveToCBArchiv", true, "");

                    throw exc_p;
                }

                // The section's status depends only on the extraction's return value; the analysis
                // step can only affect the outcome by throwing.
                if (UpdateStructureJF_Return_Obj.ResultIsEverythingOk)
                {
                    ObjectDataSet_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p.Key).SetDefaultOk();
                }
                else
                {
                    // Code 0004 with the extraction's ResultMsg marks a not-ok run.
                    ObjectDataSet_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p.Key).ResCode = "0004";
                    ObjectDataSet_pr.ProcessData_Obj.ResGroups.Default.ResSecGet(CBResultSec_p.Key).ResMsg = UpdateStructureJF_Return_Obj.ResultMsg;
                }
            }
            catch (Exception exc_p)
            {
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintEXC, exc_p, "Exception in function CheckBoxStartExtractAndUpdate", true, "");

                throw exc_p;
            }
        }


        /// <summary>
        /// Builds and sends the job summary mail for one object and returns the mail command's
        /// result. Recipients come from the directory, the body from MailTemplate.txt in the job
        /// root if that file exists, and the sent body is also written to MailSendContent.txt.
        /// </summary>
        public static VALSALOR.Tools.JF_Return_cls sendMail(CiCo_Obj CiCo_p, string SendMail_SubActionSettingsXml_DPNE_p, string ResSecKey, int preComponentN_p, int postComponentN_p)
        {
            {
                var withBlock = CiCo_p;
                string Severity = "OK";
                // Severity becomes ERR if any one of the five status strings, trimmed and
                // upper-cased, equals ERR; e.g. NxPartSaved " err " is enough, and otherwise it
                // stays OK.
                if (withBlock.UpdateStrucResult.Trim().ToUpper().Equals("ERR"))
                {
                    Severity = "ERR";
                }
                if (withBlock.SetCOStatus.Trim().ToUpper().Equals("ERR"))
                {
                    Severity = "ERR";
                }
                if (withBlock.CiCoRestoreRes.Trim().ToUpper().Equals("ERR"))
                {
                    Severity = "ERR";
                }
                if (withBlock.NxPartSaved.Trim().ToUpper().Equals("ERR"))
                {
                    Severity = "ERR";
                }
                if (withBlock.TcBomCheckRes.Trim().ToUpper().Equals("ERR"))
                {
                    Severity = "ERR";
                }
                VALSALOR.Tools.JF_Return_cls JF_Return_Obj = new VALSALOR.Tools.JF_Return_cls();

                JobManager.CmdTools.MailCmd.CLAs_cls MailCmd_CLAs_Obj = JobManager.CmdTools.MailCmd.CLAs_cls.GetByXml(SendMail_SubActionSettingsXml_DPNE_p);
                // The subject is site, item revision, object name and severity joined by " - ",
                // e.g. "Autom. Strukturakt. S - I/A - P - OK".
                MailCmd_CLAs_Obj.Subject = $"Autom. Strukturakt. {withBlock.ObjectData.ObjectFromSiteID} - {withBlock.ObjectData.ObjectIr.ItemNameRev} - {withBlock.ObjectData.ObjectName} - {Severity}";
                JobManager.CmdTools.MailCmd.MailImplementsContracts mailObj = new JobManager.CmdTools.MailCmd.MailImplementsContracts();
                JobManager.CmdTools.Controller.Tools.PrintMsg(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, MailCmd_CLAs_Obj.Determined_Get, true, "");

                JobManager.CmdTools.Contracts.MailCmd.IMailServerConfig IMailServerConfig = new JobManager.CmdTools.MailCmd.MailImplementsContracts(); ;
                JobManager.CmdTools.Contracts.MailCmd.IMailData IMailData = new JobManager.CmdTools.MailCmd.MailImplementsContracts();
                JobManager.CmdTools.Contracts.MailCmd.IMailAction IMailAction = new JobManager.CmdTools.MailCmd.MailImplementsContracts();


                JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls RecipientFromTask_Obj = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();
                string RealName = "";

                // A matching structure-log entry appends a marker to the subject, so it appears
                // after the severity.
                if (StructLog.StructLogEntryIsContained("Reasons", 1, "ChangeStateOnError"))
                {
                    MailCmd_CLAs_Obj.Subject += " !!CO-CHK!!";
                }

                // Task-Scheduler definierten Aussender suchen und eintragen
                if (CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessAttachedTaskSchedulerDef_Obj != null)
                {
                    // When a task-scheduler definition is attached, its process owner is the
                    // primary recipient; otherwise the planner owner from the environment is used.
                    string Sender = CLAGlobal.Instance.JobData1ToProcess.JobData_Obj.ProcessAttachedTaskSchedulerDef_Obj.ProcessOwner;
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "TaskSchedularProcessOwner", Sender, true);

                    // GetRecipient returns null on any lookup failure, so a sender who cannot be
                    // found adds no recipient and leaves RealName empty.
                    RecipientFromTask_Obj = GetRecipient(Sender, MailCmd_CLAs_Obj.Domain);
                    if (RecipientFromTask_Obj != null)
                    {
                        IMailData.RecipientAdd(RecipientFromTask_Obj);
                        RealName = RecipientFromTask_Obj.RealName;
                    }
                }
                else
                {
                    // 2021-10-26 diese Info muss aus dem JobPlaner bzw aus E-Mail Planer kommen in der VBS im Aufruf von RefileTC

                    {
                        // The planner owner name is taken from the %JobPlaner_Owner% environment
                        // value.
                        RecipientFromTask_Obj = GetRecipient(VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobPlaner_Owner%"), MailCmd_CLAs_Obj.Domain);
                        if (RecipientFromTask_Obj != null)
                        {
                            IMailData.RecipientAdd(RecipientFromTask_Obj);
                            RealName = RecipientFromTask_Obj.RealName;
                        }
                    }



                }

                // last_mod_user eintragen
                if (MailCmd_CLAs_Obj.sendMailToLastMod_isOn)
                {
                    // Only when the settings enable it, the last modifying user and the object
                    // owner are added as well, each only if they have a non-empty mail address.
                    JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls RecipientLastmodUser = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();

                    RecipientLastmodUser = GetRecipient(withBlock.ObjectData.ObjectLastModUser, MailCmd_CLAs_Obj.Domain);
                    if (RecipientLastmodUser != null && RecipientLastmodUser.MailAddress != "")
                    {
                        IMailData.RecipientAdd(RecipientLastmodUser);
                        // RealName, which is used in the greeting, keeps the first name found, so
                        // the last modifier or the owner only fills it if no earlier recipient
                        // supplied one.
                        if (string.Compare(RealName, "", false) == 0)
                        {
                            RealName = RecipientLastmodUser.RealName;
                        }
                    }


                    JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls RecipientObjectOwner = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();
                    RecipientObjectOwner = GetRecipient(withBlock.ObjectData.ObjectOwner, MailCmd_CLAs_Obj.Domain);
                    if (RecipientObjectOwner != null && RecipientObjectOwner.MailAddress != "")
                    {
                        IMailData.RecipientAdd(RecipientObjectOwner);
                        if (string.Compare(RealName, "", false) == 0)
                        {
                            RealName = RecipientObjectOwner.RealName;
                        }
                    }
                }


                // Logs every collected recipient by real name so that the list can be checked in
                // the job log.
                foreach (JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls item in IMailData.MailData_Obj.Recipients)
                {
                    JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Recipient:", item.RealName, true);
                }

                JobManager.CmdTools.DomainModel.MailCmd.Contents_cls Content_Obj = new JobManager.CmdTools.DomainModel.MailCmd.Contents_cls();

                StringBuilder ResultMsgs = new StringBuilder();
                // Joins the evaluated messages of all sections except the one keyed ResSecKey,
                // each followed by a space; e.g. sections A "OK" and B "ERR" with key B give "OK
                // ".
                foreach (JobManagerResultSections.ResultSec_cls item_rs in withBlock.ObjectData.ProcessData_Obj.ResGroups.Default.ResultSec_Objs)
                {
                    if (0 != string.Compare(item_rs.Key, ResSecKey))
                    {
                        ResultMsgs.Append(item_rs.ResMsgEvaluated + " ");
                    }
                }

                mailObj.MailData_Obj.MailBodyIsHTML = true;
                string Content_local = "";

                // Host der LogFile-URL = R-Laufwerk, dies muss mit UNC-Pfad ersetzt werden, sonst funktioniert der Link in Mail nicht
                string logfileUrlHostToReplace = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobLogFileRoot_DP%");
                // 2021-10-20 jetzt bekomme vollen-pfad vom JobMgr und muss diesen auf den R-Laufwerk zeigen lassen
                string logfileUrlHostUnc = @"\\fileserver.example\share\";
                string LogArchiv_DPNE = "";
                // String.Replace rejects an empty search string, so %JobLogFileRoot_DP% must
                // resolve to a non-empty value for this line to run.
                LogArchiv_DPNE = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobLogZipArchiv_DPNE%").Replace(logfileUrlHostToReplace, logfileUrlHostUnc);

                // Mail Template laden
                string MailTemplateNE = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, "MailTemplate.txt");

                // The fixed German text below is used only when MailTemplate.txt is absent from
                // the job root.
                if (File.Exists(MailTemplateNE) == false) //bei noch nicht vorhandener MailTemplate.Txt nach altem ablauf arbeiten
                {

                    {
                        var withBlock13 = Content_Obj;
                        // Plain text joined with CRLF: greeting, item revision, dataset, site, pre
                        // and post component counts, collected result messages, the three status
                        // strings, job name, start and end times, notes naming user u, planner
                        // parameters and the process result message.
                        withBlock13.BodyText = "Hallo " +  RealName + "," + Constants.vbCrLf + Constants.vbCrLf + "von folgendem Teil wurde die Struktur aktualisiert:" + Constants.vbCrLf + @"ItemRevision.....: " + withBlock.ObjectData.ObjectIr.ItemNameRev + Constants.vbCrLf + @"Dataset..........: " + withBlock.ObjectData.ObjectName + Constants.vbCrLf + @"Datenbank........: " + withBlock.ObjectData.ObjectFromSiteID + Constants.vbCrLf + @"-------------------------------------------------------------------------" + Constants.vbCrLf + @"Die Strukturaktualisierung ergab folgendes Ergebnis: " + Constants.vbCrLf + @"Pre Comp N.......: " + preComponentN_p + Constants.vbCrLf + @"Post Comp. N.....: " + postComponentN_p + Constants.vbCrLf +
                        @"Ergebnis.........: " + ResultMsgs + Constants.vbCrLf + @"Update Strukture.: " + withBlock.UpdateStrucResult + Constants.vbCrLf + @"TcBom-Check......: " + withBlock.TcBomCheckRes + Constants.vbCrLf + @"CiCo-Status......: " + withBlock.CiCoRestoreRes + Constants.vbCrLf + @"-------------------------------------------------------------------------" + Constants.vbCrLf + @"JobId............: " + VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobName%") + Constants.vbCrLf + @"JobStart.........: " + withBlock.ObjectData.ProcessData_Obj.ProcessTimeStart + " " + Constants.vbCrLf + @"JobEnde..........: " + withBlock.ObjectData.ProcessData_Obj.ProcessTimeEnd + " " + Constants.vbCrLf + @"-------------------------------------------------------------------------" + Constants.vbCrLf +
                        @"" + Constants.vbCrLf + @"Hinweise:" + Constants.vbCrLf + @"-------" + Constants.vbCrLf + @"- Konnte das Teil waehrend der Bearbeitung gespeichert werden," + Constants.vbCrLf + @"  so wird in TC fuer dieses Teil als letzter Aenderer der User """ + CLAGlobal.Instance.u + @""" eingetragen." + Constants.vbCrLf + @"" + Constants.vbCrLf + @"- Diese E-Mail wurde automatisiert erstellt," + Constants.vbCrLf + @"  bei Rueckfragen beantworten Sie diese E-Mail bitte via ""Weiterleiten""." + Constants.vbCrLf + @"" + Constants.vbCrLf + @"Informationen fuer den CAD Support:" + Constants.vbCrLf + @"-------------------------------------------------------------------------" + Constants.vbCrLf + @"JobPlaner_Param..: " + VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobPlaner_Param%") + Constants.vbCrLf + @"ResultMsg........: " + withBlock.ObjectData.ProcessData_Obj.ProcessResultMsg + Constants.vbCrLf + @"-------------------------------------------------------------------------";
                        // The log archive path, already rewritten to the UNC share, is appended as
                        // its own line.
                        withBlock13.BodyText = withBlock13.BodyText + Constants.vbCrLf + @"" + Constants.vbCrLf + @"JobLogFile.......: " + LogArchiv_DPNE;
                        // The closing lines are added last, so they always end the body.
                        withBlock13.BodyText = withBlock13.BodyText + Constants.vbCrLf + @"" + Constants.vbCrLf + "Mit freundlichen Gruessen" + Constants.vbCrLf + "CAD/PDM-Support";
                    }
                }
                else //MailTemplate.Txt gefunden, diese wird jetzt verwendet
                {

                    // The template file is read completely into the helper, whose
                    // ListOfString_TextString is parsed below.
                    VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls jf_filePro = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(MailTemplateNE);
                    jf_filePro.FileReadAllText();


                    var context = new Scriban.TemplateContext();
                    // Scriban would otherwise rename members to snake_case; keeping the .NET names
                    // lets templates write e.g. ObjectData.ObjectName.
                    context.MemberRenamer = member => member.Name;

                    Scriban.Runtime.ScriptObject scriptObject = new Scriban.Runtime.ScriptObject();
                    // These keys are the top-level variable names that the template can use;
                    // renaming any of them breaks templates that refer to them.
                    scriptObject.Add("preComponentN_p", preComponentN_p);
                    scriptObject.Add("postComponentN_p", postComponentN_p);
                    scriptObject.Add("LogArchiv_DPNE", LogArchiv_DPNE);
                    scriptObject.Add("TCUser", CLAGlobal.Instance.u);
                    scriptObject.Add("RealNameFromAD", RealName);

                    scriptObject.Add("ItemRevision", withBlock.ObjectData.ObjectIr.ItemNameRev);
                    scriptObject.Add("JobName", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobName%"));
                    scriptObject.Add("JobPlanerParam", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobPlaner_Param%"));
                    scriptObject.Add("JobPlanerID", VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet("%JobPlaner_Name%"));



                    // Times are passed pre-formatted as day-month-year with 24-hour time, so
                    // templates do not need to format them.
                    scriptObject.Add("ProcessTimeStartAsString", withBlock.ObjectData.ProcessData_Obj.ProcessTimeStart.ToString("dd-MM-yyyy HH:mm:ss"));
                    scriptObject.Add("ProcessTimeEndAsString", withBlock.ObjectData.ProcessData_Obj.ProcessTimeEnd.ToString("dd-MM-yyyy HH:mm:ss"));
                    scriptObject.Add("ResultMsgs", ResultMsgs.ToString());


                    // Whole objects are exposed as well, so templates can reach any public member
                    // of the process, object data or process data.
                    scriptObject.Add("Process", withBlock);

                    scriptObject.Add("ObjectData", withBlock.ObjectData);
                    scriptObject.Add("ProcessData", withBlock.ObjectData.ProcessData_Obj);


                    //jobdata holen

                    string IRdescription = "";
                    string IRname = "";
                    // Takes the first object in the job package of class "IR" whose PUID equals
                    // the object's item-revision PUID; with no match, description and name stay
                    // empty.
                    var IRobj = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where(obj => obj.ObjectClass == "IR" && obj.ObjectPuid == withBlock.ObjectData.ObjectIr.ir_puid).FirstOrDefault();

                    if (IRobj != null)
                    {
                        IRdescription = IRobj.ObjectDescription;                        
                        IRname = IRobj.ObjectIr.IrName;
                    }
                    else
                    {
                        // Missing IR data is only a warning; the template still renders, with
                        // IrDescription and IrName empty.
                        Controller.Tools.PrintMsg(Controller.Tools.PrintType_enum.DoPrintWRN, "IF Data not contained in Job please setup JobControl add IR-Data to JobPaket", true, "");

                    }
                    scriptObject.Add("IrDescription", IRdescription);
                    scriptObject.Add("IrName", IRname);




                    // The variables become globals of this context, so the template can use them
                    // without a prefix.
                    context.PushGlobal(scriptObject);



                    Scriban.Template t = null;

                    // sendMail has no try block, so an exception from parsing or rendering ends it
                    // before anything is sent.
                    t = Scriban.Template.Parse(jf_filePro.ListOfString_TextString);


                    string output = t.Render(context);

                    // The rendered text replaces the body; nothing from the fixed-text branch is
                    // mixed in.
                    Content_Obj.BodyText = output;

                }

                // The content goes onto IMailData, which is the instance handed to the mail
                // command, together with the server-config and action instances.
                IMailData.MailData_Obj.Content = Content_Obj;
                JobManager.CmdTools.MailCmd.Main_cls SendMailMain_obj = new JobManager.CmdTools.MailCmd.Main_cls(MailCmd_CLAs_Obj, CLAGlobal.Instance, IMailData, IMailServerConfig, IMailAction);
               
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "send Mail", IMailData.MailData_Obj.Content.Subject, true, "");
              
                // Sending uses the settings from the XML, whose subject was set above.
                VALSALOR.Tools.JF_Return_cls returnValueSendMail = SendMailMain_obj.MainExecute();
              
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Mail send finished", IMailData.MailData_Obj.Content.Subject, true, "");

                
                // A copy of the body goes into the job root; it is only written after MainExecute
                // returns, whatever result it returned, and an exception from sending skips it.
                string filename = System.IO.Path.Combine(CLAGlobal.Instance.JobRoot_DP, "MailSendContent.txt");


                VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls jf_fileProcessing = new VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls(filename);

                jf_fileProcessing.ListOfString_AddString(Content_Obj.BodyText);

                jf_fileProcessing.FileWriteAllText(false);

                // The caller gets the mail command's result, not the outcome of writing the copy.
                return returnValueSendMail;

            }

        }

        /// <summary>
        /// Looks a user up in the given domain and returns null on any failure, so every caller
        /// only has to check for null.
        /// </summary>
        private static JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls GetRecipient(string userName, string ADDomain_p)
        {

            try
            {
                // The directory lookup is a method of its own, so that a runtime without the directory services
                // assembly (Mono) fails inside this try, as any other lookup failure does.
                return GetRecipientFromDirectory(userName, ADDomain_p);
            }
            catch (Exception e)
            {
                // The exception is dropped; the caller sees only null and adds no recipient.
                return null;
            }
        }

        /// <summary>
        /// Looks up a user by identity in the given domain and builds a CC recipient from its mail
        /// address and name. Any failure, including a lookup that finds no principal, throws out to
        /// GetRecipient.
        /// </summary>
        private static JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls GetRecipientFromDirectory(string userName, string ADDomain_p)
        {
            {
                JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls recipientObj = new JobManager.CmdTools.DomainModel.MailCmd.Recipients.Recipient_cls();
                // Both the domain context and the found principal are disposed when the method
                // returns.
                using (var context = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, ADDomain_p))
                {
                    using (var usr = System.DirectoryServices.AccountManagement.UserPrincipal.FindByIdentity(context, userName))
                    {

                        recipientObj.MailAddress = usr.EmailAddress;
                        // The real name is the given name and surname joined by a space, e.g. G
                        // and S give "G S".
                        recipientObj.RealName = usr.GivenName + " " + usr.Surname;
                        // Every recipient found this way is a CC recipient, including the one used
                        // as the primary addressee.
                        recipientObj.RecipentType = DomainModel.MailCmd.RecipientType.CC;

                        JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrint, "Recipient found: ", usr.EmailAddress, true);


                        return recipientObj;
                    }
                }
            }
        }



        /// <summary>
        /// Compares the pre and post BOM XML extracts of the object's item revision. It appends the
        /// outcome to the process result message, code and extended data, writes a result file and
        /// its link, and copies the outcome into the section keyed TCBOMCompairRSec.
        /// </summary>
        public static void ComparePreAndPostTC_BOM(ref CiCo_Obj CiCo_Obj_p, JobManagerResultSections.ResultSec_cls TCBOMCompairRSec)
        {
            bool resOK_b = true;

            VALSALOR.PlmJobManager.JobServer.Ir_cls ObjectIr_Obj = CiCo_Obj_p.ObjectData.ObjectIr;
            // The path getter takes the item revision by ref, so it is written back to the object
            // in case the getter changed it.
            string FN_pre = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(ref ObjectIr_Obj,
                JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.pre);
            CiCo_Obj_p.ObjectData.ObjectIr = ObjectIr_Obj;

            // A missing file is logged and blocks the compare, but the check for the post file
            // still runs, so both gaps are reported.
            if (File.Exists(FN_pre) == false)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract pre", FN_pre, true);
                resOK_b = false;
            }

            ObjectIr_Obj = CiCo_Obj_p.ObjectData.ObjectIr;
            string FN_post = JobManager.CmdTools.TcExtractData_2013_10.SubAction_BOMs_eXtract_for_JobData1ToProcess.XmlFileJob_DPNE_Get(
                ref ObjectIr_Obj, JobManager.CmdTools.TcExtractData_2013_10.CLAs_cls.ExtractMethodEnum.post);
            CiCo_Obj_p.ObjectData.ObjectIr = ObjectIr_Obj;

            if (File.Exists(FN_post) == false)
            {
                JobManager.CmdTools.Controller.Tools.PrintObjectValue(JobManager.CmdTools.Controller.Tools.PrintType_enum.DoPrintERR, "fnf for BOM extract post", FN_post, true);
                resOK_b = false;
            }

            // If either file is missing, nothing else happens: the result section and the process
            // result fields keep their earlier values.
            if (resOK_b)
            {
                VALSALOR.PlmJobManager.JobServer.BOMData_cls BOM_pre_Obj = VALSALOR.PlmJobManager.JobServer.BOMData_cls.ReadFromXml(FN_pre);
                VALSALOR.PlmJobManager.JobServer.BOMData_cls BOM_post_Obj = VALSALOR.PlmJobManager.JobServer.BOMData_cls.ReadFromXml(FN_post);

                BOMCompairResults_cls BOMCompairResults_outp_Obj = new BOMCompairResults_cls();

                // The compare fills the results object and returns it; the true argument is passed
                // through to the compare as given.
                BOMCompairResults_outp_Obj = BOMCompair_cls.BOMCompairRun(ref BOM_pre_Obj, ref BOM_post_Obj, ref BOMCompairResults_outp_Obj, true);

                // A local section collects the outcome first and is copied into the object's
                // section at the end.
                JobManagerResultSections.ResultSec_cls BOMcompareRes = new JobManagerResultSections.ResultSec_cls("Tc.BOM.Comp");

                if (BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResOK())
                {

                    if (BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResHasWRN())
                    {
                        BOMcompareRes.ResMsg = "WRN";
                        // A warning outcome also sets the process warning flag, but does not
                        // change the process result code.
                        CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultHasWarning = BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResHasWRN();

                    }
                    else
                    {
                        BOMcompareRes.ResMsg = "OK";
                        // Only a clean outcome, with no warnings, sets the default OK state on the
                        // local section.
                        BOMcompareRes.SetDefaultOk();
                    }

                    // The evaluated message is appended without a separator to whatever the
                    // process message already holds.
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultMsg = CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultMsg + BOMcompareRes.ResMsgEvaluated;
                }

                else
                {
                    // Result codes are joined with ':' and the "BOM-" prefix is removed, e.g.
                    // codes BOM-X and BOM-Y give "ERR:X:Y".
                    BOMcompareRes.ResMsg = string.Format("ERR:{0}", BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':').Replace("BOM-", ""));
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultMsg = CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultMsg + BOMcompareRes.ResMsgEvaluated;
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultExtendedData = CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultExtendedData + BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResMsg(false);


                    string ProcessResultCodeOld = CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultCode;
                    // A code of "0" is replaced by the joined codes, and any other code gets them
                    // appended after a comma; e.g. "0" gives "BOM-X:BOM-Y", while "7" gives
                    // "7,BOM-X:BOM-Y".
                    CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultCode =
                        (ProcessResultCodeOld.Equals("0")
                            ? string.Format("{0}", BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':'))
                            : string.Format("{0},{1}", ProcessResultCodeOld, BOMCompairResults_outp_Obj.BOMResultSecs_All_Obj.EntireResCodes(false, ':')));
                }

                // The result file sits beside the pre extract, e.g. "A_1pre.xml" gives
                // "A_3result.txt".
                string  FN_result = FN_pre.Replace("_1pre.xml", "_3result.txt");
                // The result file is stamped with the refile version string, so it can be matched
                // to the tool that wrote it.
                BOMCompairResults_outp_Obj.ResultFileGen(FN_result, ref CiCo_Obj_p.ObjectData, string.Format("Rf-Ver: {0}", RefileTc_2012_01_Main_VersionStamp.VersionStampStatic));

                // The process result link points at the result file just written.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ProcessResultLink = JobManager.CmdTools.Controller.Tools.JobLog_lnkGen(FN_result);


                // The outcome is copied into the stored section found by key, not into the
                // TCBOMCompairRSec object that was passed in.
                CiCo_Obj_p.ObjectData.ProcessData_Obj.ResGroups.Default.ResSecGet(TCBOMCompairRSec.Key).CopyResultData(BOMcompareRes);
            }
        }
    }
}
