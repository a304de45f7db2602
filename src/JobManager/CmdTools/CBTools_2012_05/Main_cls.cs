/*
 * Classifies the check results that a log parser found for one object and saves them as a record
 * in a per-object results XML file. CBResultAnalyse builds a classification rule engine from a
 * configured file, and a section parser from the log named in CLAs_Obj, on first use. It keeps
 * both in fields so that later calls reuse them. For each parsed object section that refers to the
 * given object under the configured file-name schema, it walks the classified sub-sections, tries
 * the rules in order against each error text, and appends one bracketed status tag per sub-section
 * to the section's message. The final result code and message go into the object's process data
 * and into a new result record, which is added to the records already in the XML file and written
 * back.
 */
using System;
using VALSALOR.PlmJobManager.JobServer;
using System.Text.RegularExpressions;
using System.IO;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.Controller;
using CheckBoxConfigSettings;
using VALSALOR.Tools;

namespace JobManager.CmdTools.CBTools_2012_05 {
    public partial class Main_cls : ICmdTool
    {
        /// <summary>
        /// Rule engine built on first use from the configured classification file. It stays null
        /// while that path is empty or the file is absent, and then no rule is tried for any
        /// sub-section.
        /// </summary>
        private JobManagerResultClassification.ResultClassificationEngine_cls bjq;
        /// <summary>
        /// Holds the Match from the most recent rule pattern test; only its Success flag is read.
        /// </summary>
        private Match bjr;
        /// <summary>
        /// Section parser created once from the log named in CLAs_Obj.CBPara_log and reused by
        /// every later call, because it is only built while the field is still null.
        /// </summary>
        private NXSyslogObjectSectionParser_cls bjs;

        public JF_Return_cls Result_CBxmlAnlayseAndMoveToCBArchiv_r
        {
            get { return _Result_CBxmlAnlayseAndMoveToCBArchiv_r; }
            set { _Result_CBxmlAnlayseAndMoveToCBArchiv_r = value; }
        }


         
        #region  res Analyse 
        /// <summary>
        /// Takes one object's data set and sets its ProcessData_Obj result code, warning flag and
        /// message from the log sections that belong to it, then persists a result record.
        /// Exceptions anywhere are only written to the console and not rethrown, so the caller gets
        /// no signal, and the results file is not updated if the failure comes before the final
        /// write.
        /// </summary>
        private void CBResultAnalyse(ObjectData_cls ObjectDataSetCur_Obj_p)
        {
            try
            {
            

                // All three conditions must hold: no engine yet, a non-empty path and an existing
                // file. A missing file therefore turns classification off instead of failing.
                if (bjq == null && CLAGlobal.Instance.ResultClassification_DPNE != "" && File.Exists(CLAGlobal.Instance.ResultClassification_DPNE))
                    // CBResultClassificationParameter_DPNE ( params opened )
                    bjq = new JobManagerResultClassification.ResultClassificationEngine_cls(CLAGlobal.Instance.ResultClassification_DPNE);

                // These flags live outside the loops so their values reach the checks after the
                // inner loop. They are reset for every sub-section at the top of that loop.
                bool CheckMatch = false;
                bool CheckContains = false;
                bool ProofString_Contained = false;
                if (bjs == null && CLAs_Obj != null)
                {
                    bjs = new NXSyslogObjectSectionParser_cls(CLAs_Obj.CBPara_log);
                }
                // One record per call. It is appended to the results file at the end even when no
                // section matched, with only its fixed source labels and the program version
                // filled in.
                ObjectResult_cls ObjectResultCur_Obj = new ObjectResult_cls();
                ObjectResultCur_Obj.SourceAction = "NXCBExtract";
                ObjectResultCur_Obj.SourceType = "CBLog";
                foreach (ObjectSection_cls ObjectSection_Cur_Obj in bjs.ObjectsSections)
                {
                    // Sections without an object reference are skipped entirely and produce no tag
                    // and no code change.
                    if (!string.IsNullOrEmpty(ObjectSection_Cur_Obj.ObjectCli))
                    {
                        Tools.PrintObjectValue(Tools.PrintType_enum.Verbose, "CBLogObjectsSection.ObjectCli", ObjectSection_Cur_Obj.ObjectCli, true);

                        // The database prefix is stripped before matching. For example,
                        // "@DB/123/master/A" becomes "123/master/A".
                        string objectCliNameOrg = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.DefaultObjectCliName.Replace("@DB/", "");
                        string uGMasterCliNameOrg = objectCliNameOrg;
                        if (objectCliNameOrg.ToUpper().Contains("/master/".ToUpper()))
                        {
                            // Both cuts use the index of "/master/" found case-insensitively. For
                            // "123/master/A" that index is 3, so the master name is "123" and the
                            // object name is cut to 3+7 characters, "123/master", which drops the
                            // trailing slash and the revision part.
                            uGMasterCliNameOrg = objectCliNameOrg.Substring(0, objectCliNameOrg.ToUpper().IndexOf("/master/".ToUpper()));
                            objectCliNameOrg = objectCliNameOrg.Substring(0, objectCliNameOrg.ToUpper().IndexOf("/master/".ToUpper()) + 7); // the RevString may be wring if /
                        }

                        string objectCliRev = ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.Rev;

                        bool objectNXPartFileContained = false;
                        // The schema decides how a section's object reference is compared with the
                        // current object; only a section judged to match contributes tags and
                        // codes.
                        switch (CBConfig_Settings_Obj.JobMgrDataOrg_FileNameSchema)
                        {
                            case IntegrationType_enum.NATIV:
                                // Full path plus name and extension must match, ignoring case.
                                objectNXPartFileContained = ObjectSection_Cur_Obj.ObjectCli.ToUpper() == ObjectDataSetCur_Obj_p.ObjectFs_DPNE.ToUpper();
                                break;
                            case IntegrationType_enum.SAP:
                                // Only file name plus extension is compared, so a reference with
                                // the same name in a different folder also counts as a match.
                                objectNXPartFileContained = JF_ToolsFile.ParsePath_NE(ObjectSection_Cur_Obj.ObjectCli).ToUpper() == ObjectDataSetCur_Obj_p.ObjectFs_NE.ToUpper();
                                break;
                            default:
                                // When a native parts folder is configured, the default case falls
                                // back to the same full-path comparison as the first case.
                                if (!string.IsNullOrEmpty(CLAs_Obj.NXNativParts_DP))
                                {
                                    objectNXPartFileContained = ObjectSection_Cur_Obj.ObjectCli.ToUpper() == ObjectDataSetCur_Obj_p.ObjectFs_DPNE.ToUpper();
                                }
                                else
                                {
                                    // Otherwise it uses a case-sensitive substring test on the cut
                                    // name. For objects of type UGMASTER, the reference may
                                    // instead contain just the part before "/master". The
                                    // non-short-circuit | evaluates both sides, and the right side
                                    // is false for every other type.
                                    objectNXPartFileContained = ObjectSection_Cur_Obj.ObjectCli.Contains(objectCliNameOrg) | (ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectTypeTC.Equals("UGMASTER") ? ObjectSection_Cur_Obj.ObjectCli.Contains(uGMasterCliNameOrg) : false);
                                }
                                //if objectNXPartFileContained, then we alus have to Check LWPArt is exportede
                                //CB_LWPart.prt_1_2_3_Rev_2016_10_27_15_13_21_12898
                                //lwpart.prt_1_2_2_2_2_2_2_2_3_Rev_2016_10_11_08_07_48_5086
                                //in LW-Part Path /master ist NOT Set --> in first Condition Switch
                                //need Path Without Rev. Not in CliSring ... Ok, check Path Without Rev.
                                //ATTENTION : This Cl_Name must alsways contain a "/master" at the End!
                                if (objectNXPartFileContained && ObjectSection_Cur_Obj.WriteXmlOK)
                                {
                                    // This applies in the default case only. A match whose XML was
                                    // written is kept only if the object type string is non-empty
                                    // and appears in the section's reference. A match whose XML
                                    // was not written stays as it is.
                                    if (!ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI.Equals("") && ObjectSection_Cur_Obj.ObjectCli.Contains(ObjectDataSetCur_Obj_p.ObjectCliNameParse_Obj.ObjectTypeCLI))
                                    {
                                        objectNXPartFileContained = true;
                                    }
                                    else
                                    {
                                        objectNXPartFileContained = false;

                                    }
                                }
                                break;
                        }

                        if (objectNXPartFileContained)
                        {
                            {
                                // Each classified sub-section yields at most one tag, appended to
                                // the section's ResultMsg in the order the parser lists them.
                                foreach (ObjectSectionCBLog_cls ObjectSectionCBLog_Cur_Obj in ObjectSection_Cur_Obj.ClassificatedSections)
                                {
                                    ProofString_Contained = false;
                                    CheckMatch = false;
                                    CheckContains = false;
                                    // Sub-sections that never started add no tag and leave the
                                    // result code untouched.
                                    if (ObjectSectionCBLog_Cur_Obj.SectionHasStart)
                                    {
                                        string sectionResultTxtCur = "";
                                        string resultStatusCur = "";

                                        // Rules are tried only when an engine exists and the
                                        // sub-section has error text. A clean sub-section goes
                                        // straight to the tag logic below.
                                        if (bjq != null && !ObjectSectionCBLog_Cur_Obj.SectionErrorText.Equals(""))
                                        {
                                            foreach (JobManagerResultClassification.ResultClassiRule_cls ResultClassi_Cur_Obj in bjq.ResultClassi_Obj.ResultClassiRules_Obj)
                                            {
                                                if ((ResultClassi_Cur_Obj.ConditionTextMatchesKey ?? "") != "")
                                                {
                                                    try
                                                    {
                                                        // The pattern is matched ignoring case. An invalid
                                                        // pattern throws, which is caught and counted as no
                                                        // match rather than aborting the whole analysis.
                                                        bjr = Regex.Match(ObjectSectionCBLog_Cur_Obj.SectionErrorText, ResultClassi_Cur_Obj.ConditionTextMatchesKey, RegexOptions.IgnoreCase);
                                                        CheckMatch = bjr.Success;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        CheckMatch = false;
                                                    }
                                                }

                                                if ((ResultClassi_Cur_Obj.ConditionTextContainsKey ?? "") != "")
                                                {
                                                    // A case-insensitive substring test done by
                                                    // upper-casing both sides.
                                                    CheckContains = ObjectSectionCBLog_Cur_Obj.SectionErrorText.ToUpper().Contains(ResultClassi_Cur_Obj.ConditionTextContainsKey.ToUpper());
                                                }

                                                // Either test is enough. The break makes the first
                                                // matching rule in list order the only one applied,
                                                // so rule order sets priority.
                                                if (CheckContains || CheckMatch)
                                                {
                                                    ProofString_Contained = true;
                                                    // The rule's code and warning flag go straight into
                                                    // the process data, replacing any code set by an
                                                    // earlier sub-section.
                                                    ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = ResultClassi_Cur_Obj.ResultCode;
                                                    ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultHasWarning = ResultClassi_Cur_Obj.ResultHasWaring;
                                                    resultStatusCur = ResultClassi_Cur_Obj.ResultStatus.ToString();
                                                    ObjectResultCur_Obj.ResultCode = ResultClassi_Cur_Obj.ResultCode;
                                                    // A null rule message falls back to the contains-key
                                                    // text. An empty message leaves the tag text empty,
                                                    // and any other message is used as it stands.
                                                    if (ResultClassi_Cur_Obj.ResultMsg == null)
                                                    {
                                                        sectionResultTxtCur = ResultClassi_Cur_Obj.ConditionTextContainsKey;
                                                    }
                                                    else if (!ResultClassi_Cur_Obj.ResultMsg.Equals(""))
                                                    {
                                                        sectionResultTxtCur = ResultClassi_Cur_Obj.ResultMsg;
                                                    }

                                                    break;
                                                }
                                            }
                                        }

                                        if (ProofString_Contained)
                                        {
                                            // The rule's status, compared case-insensitively,
                                            // picks the tag. For example, status ERR with message
                                            // "timeout" on sub-section "Geo" appends
                                            // [Geo:ERR:timeout], while status OK appends [Geo:OK].
                                            if (resultStatusCur.ToUpper().Equals("OK"))
                                            {
                                                ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":OK]";
                                            }
                                            else
                                            {
                                                ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":" + resultStatusCur + ":" + sectionResultTxtCur + "]";
                                            }
                                        }
                                        else
                                        {
                                            // With no rule match the tag text is always still
                                            // empty here, so this builds a short text whenever the
                                            // sub-section has error text.
                                            if (sectionResultTxtCur.Equals("") & !ObjectSectionCBLog_Cur_Obj.SectionErrorText.Equals(""))
                                            {
                                                // a) cb-error shorten to 35 char (
                                                if (ObjectSectionCBLog_Cur_Obj.SectionErrorText.Length > 35)
                                                {

                                                    // LastIndexOf makes the text between the last "("
                                                    // and the last ")" the candidate; -1 means the
                                                    // character is absent.
                                                    int startParentheses = ObjectSectionCBLog_Cur_Obj.SectionErrorText.LastIndexOf('(');
                                                    int stopParentheses = ObjectSectionCBLog_Cur_Obj.SectionErrorText.LastIndexOf(')');
                                                    if ((ObjectSectionCBLog_Cur_Obj.SectionErrorText.Contains("-> in line")) && (ObjectSectionCBLog_Cur_Obj.SectionErrorText.Contains("("))
                                                        && (ObjectSectionCBLog_Cur_Obj.SectionErrorText.Contains("(")) && (startParentheses < stopParentheses))
                                                    {
                                                        try
                                                        {
                                                            sectionResultTxtCur = ObjectSectionCBLog_Cur_Obj.SectionErrorText.Substring((startParentheses + 1), (stopParentheses - (startParentheses + 1)));
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            sectionResultTxtCur = ObjectSectionCBLog_Cur_Obj.SectionErrorText.Substring(0, 35) + "..";
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // Long texts without a usable bracket pair are cut
                                                        // to their first 35 characters followed by "..", so
                                                        // a 50-character error becomes a 37-character tag
                                                        // text.
                                                        sectionResultTxtCur = ObjectSectionCBLog_Cur_Obj.SectionErrorText.Substring(0, 35) + "..";

                                                    }
                                                }
                                                else
                                                {
                                                    sectionResultTxtCur = ObjectSectionCBLog_Cur_Obj.SectionErrorText;

                                                }

                                                // Line breaks become spaces so the tag stays on one
                                                // line inside the combined message.
                                                sectionResultTxtCur = sectionResultTxtCur.Replace("\r\n", " ");


                                            }


                                            // A sub-section that reached its end is OK if it has
                                            // no error text, and otherwise only a warning carrying
                                            // the text.
                                            if (ObjectSectionCBLog_Cur_Obj.SectionHasEnd)
                                            {
                                                if (ObjectSectionCBLog_Cur_Obj.SectionErrorText.Equals(""))
                                                {
                                                    ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":OK]";
                                                }
                                                else
                                                {
                                                    ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":WRN:" + sectionResultTxtCur + "]";
                                                }

                                            }
                                            else
                                            {
                                                // A sub-section that started but never ended is a
                                                // warning if the XML was still written and an error
                                                // if not. The short error text is added when there
                                                // is one.
                                                if (ObjectSectionCBLog_Cur_Obj.SectionErrorText.Equals(""))
                                                {
                                                    if (ObjectSection_Cur_Obj.WriteXmlOK)
                                                    {
                                                        ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":WRN]";
                                                    }
                                                    else
                                                    {
                                                        ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":ERR]";
                                                    }
                                                }
                                                else
                                                {
                                                    if (ObjectSection_Cur_Obj.WriteXmlOK)
                                                    {
                                                        ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":WRN:" + sectionResultTxtCur + "]";
                                                    }
                                                    else
                                                    {
                                                        ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg + "[" + ObjectSectionCBLog_Cur_Obj.SectionNameShort + ":ERR:" + sectionResultTxtCur + "]";
                                                    }
                                                }

                                                // The sub-section's own error code is taken only
                                                // while the code is empty or "0", so the first
                                                // unfinished sub-section's code wins over later
                                                // ones.
                                                if (ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode.Trim().Equals("") | ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode.Trim().Equals("0"))
                                                {
                                                    ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = ObjectSectionCBLog_Cur_Obj.SectionErrorCode;
                                                    ObjectResultCur_Obj.ResultCode = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode;

                                                }

                                            }

                                        }

                                    }
                                }
                                // This flag reflects only the last sub-section of this section,
                                // because it is reset for each one.
                                if (!ProofString_Contained)
                                {
                                    // A section with error text and no written XML is marked
                                    // "CB-102", but only while no other code has been set.
                                    if (ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode.Equals("0") && !ObjectSection_Cur_Obj.ErrTxt.Equals("") && !ObjectSection_Cur_Obj.WriteXmlOK)
                                    {
                                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = "CB-102";
                                        ObjectResultCur_Obj.ResultCode = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode;
                                    }

                                    // Error text but a written XML counts as success: the code is
                                    // forced to "0" and the process data is flagged with a
                                    // warning.
                                    if (!ObjectSection_Cur_Obj.ErrTxt.Equals("") && ObjectSection_Cur_Obj.WriteXmlOK)
                                    {
                                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
                                        ObjectResultCur_Obj.ResultCode = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode;
                                        ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultHasWarning = true;
                                        ObjectResultCur_Obj.ResultHasWaring = 0;
                                    }
                                }

                                // The check is case-sensitive. A section message that claims
                                // "CBXml:OK" although the XML write failed is relabeled ERR and
                                // the code becomes "4".
                                if (ObjectSection_Cur_Obj.ResultMsg.Contains("CBXml:OK") & !ObjectSection_Cur_Obj.WriteXmlOK)
                                {
                                    ObjectSection_Cur_Obj.ResultMsg = ObjectSection_Cur_Obj.ResultMsg.Replace("CBXml:OK", "CBXml:ERR");
                                    //and i give up !!!!
                                    ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = "4";
                                }

                                // This check is case-insensitive. A message with an XML OK tag and
                                // no "ERR" anywhere resets the code to "0", overriding codes set
                                // above. This includes "4" only if the relabeling did not happen.
                                if (!ObjectSection_Cur_Obj.ResultMsg.ToUpper().Contains("ERR") & ObjectSection_Cur_Obj.ResultMsg.ToUpper().Contains(("CBXml:OK").ToUpper()))
                                {
                                    ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultCode = "0";
                                }

                                // The message is overwritten for each matching section, so when
                                // several sections match, the last one's message is the one
                                // stored.
                                ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultMsg = ObjectSection_Cur_Obj.ResultMsg;
                                ObjectResultCur_Obj.ResultMsg = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessResultMsg;

                            }

                        }

                    }
                }
                ObjectResults_cls ObjectResults_Obj = new ObjectResults_cls();
                // The results file path is derived from the object data by the archive organiser,
                // with base name "ObjectResults" and extension ".xml".
                string ObjectResultXmlFile_DPNE = this.CBDataArchivOrg_Obj.CBDataOrg_DPNE(ObjectDataSetCur_Obj_p, "ObjectResults", ".xml");
                if (Directory.Exists(JF_ToolsFile.ParsePath_DP(ObjectResultXmlFile_DPNE)) == false & JF_ToolsFile.DirCreate(JF_ToolsFile.ParsePath_DP(ObjectResultXmlFile_DPNE)).ResultIsEverythingOk)
                {
                    JF_ToolsFile.DirCreate(JF_ToolsFile.ParsePath_DP(ObjectResultXmlFile_DPNE)); 
                }
                // Existing records are loaded first, so each call appends one record instead of
                // replacing the file's contents.
                if (File.Exists(ObjectResultXmlFile_DPNE))
                {
                    ObjectResults_Obj.ReadXML(ObjectResultXmlFile_DPNE);
                }
                // The program version is copied just before saving so the record names the version
                // that produced the result.
                ObjectResultCur_Obj.ProcessPrgUsedVer = ObjectDataSetCur_Obj_p.ProcessData_Obj.ProcessPrgUsedVer;
                ObjectResults_Obj.ObjectResultList.Add(ObjectResultCur_Obj);
                ObjectResults_Obj.WriteXML(ObjectResultXmlFile_DPNE);
            }
            catch (Exception ex)
            {

                // The error is formatted as a general exception tagged with this method's name and
                // printed. Nothing is rethrown, so processing continues with the codes set so far.
                Console.WriteLine(JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "CBResultAnalyse"));
            }

        }
        #endregion
    }
}
