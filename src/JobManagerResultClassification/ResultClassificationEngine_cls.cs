/*
 * Classifies numeric and text results against an ordered list of rules and returns the first
 * active rule whose condition fits. Most matchers return a copy of that rule, with the placeholder
 * tokens in its messages filled from the input; when nothing fits they return a fresh "not found"
 * rule with code -1 and status UNK. An engine instance holds one rule set and loads or saves it as
 * XML through a JF_ObjectSerialization_cls helper. After each read it stores the helper's
 * ReturnValues in ReadStatus, and after each write in DataWriteStatus. The static matchers take
 * the rules as a parameter and share no state; NumberMatchesFor2Values and the status fallback in
 * StringMatch return stored rule objects without copying or filling them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO;
using System.Management;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;


namespace JobManagerResultClassification
{
    /// <summary>
    /// The instance side holds one rule set. Both constructors create the serializer helper before
    /// any read or write, because ReadXml, WriteXml and WriteXmlTemplate all call through it.
    /// </summary>
    [Serializable()]
    public class ResultClassificationEngine_cls
    {

        #region "Con-Destructor"


        /// <summary>
        /// Starts with an empty rule container and calls ResetResultValuesToOk on ReadStatus. The
        /// path constructor does not make that call; its ReadStatus comes from the read instead.
        /// </summary>
        public ResultClassificationEngine_cls()
        {
            ResultClassi_Obj = new ResultClassiRules_cls();
            ReadStatus = new JF_Return_cls();
            DataWriteStatus = new JF_Return_cls();
            ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
            ReadStatus.ResetResultValuesToOk();
        }


        /// <summary>
        /// All four members must exist before ReadXml runs. ReadXml uses ObjectSerialization_Obj,
        /// and with a null or empty path it clears the existing ResultClassi_Obj, which would fail
        /// if that were still null.
        /// </summary>
        public ResultClassificationEngine_cls(string ResultClassification_DPNE_p)
        {
            ResultClassi_Obj = new ResultClassiRules_cls();
            ReadStatus = new JF_Return_cls();
            DataWriteStatus = new JF_Return_cls();
            ObjectSerialization_Obj = new JF_ObjectSerialization_cls();
            ReadXml(ResultClassification_DPNE_p);
        }


        #endregion


        #region "PUBLIC PROPERTIES"


        private ResultClassiRules_cls _ResultClassi_Obj;
        /// <summary>
        /// Rule container used by the instance methods. ReadXml leaves it non-null, but this setter
        /// accepts null.
        /// </summary>
        public ResultClassiRules_cls ResultClassi_Obj
        {
            get { return _ResultClassi_Obj; }
            set { _ResultClassi_Obj = value; }
        }
        private JF_Return_cls _ReadStatus;
        /// <summary>
        /// Replaced by the serializer's ReturnValues after every read with a non-empty path, so it
        /// describes the last attempted read, including the array fallback.
        /// </summary>
        public JF_Return_cls ReadStatus
        {
            get { return _ReadStatus; }
            set { _ReadStatus = value; }
        }
        private JF_Return_cls _DataWriteStatus;
        /// <summary>
        /// Set from the serializer's ReturnValues after each WriteXml.
        /// </summary>
        public JF_Return_cls DataWriteStatus
        {
            get { return _DataWriteStatus; }
            set { _DataWriteStatus = value; }
        }
        /// <summary>
        /// To be not included to serializer 
        /// and so not show up in XML
        /// </summary>
        [XmlIgnore()]
        private JF_ObjectSerialization_cls ObjectSerialization_Obj;


        #endregion


        #region "PUBLIC METHODS"


        /// <summary>
        /// Throws away the current rule set and writes a two-rule sample file as a starting point
        /// for hand editing. The first sample shows a contains key plus a matches key, the second a
        /// contains key alone. Afterwards ResultClassi_Obj holds only these two samples.
        /// </summary>
        public void WriteXmlTemplate(string xml_DPNE_p)
        {
            ResultClassi_Obj = new ResultClassiRules_cls();

            ResultClassiRule_cls ResultClassiRule_Tmp_Obj;

            ResultClassiRule_Tmp_Obj = new ResultClassiRule_cls();
            ResultClassiRule_Tmp_Obj.ConditionTextContainsKey = "f.not found";
            ResultClassiRule_Tmp_Obj.ConditionTextMatchesKey = "not found";
            ResultClassiRule_Tmp_Obj.ResultCode = "100";
            ResultClassiRule_Tmp_Obj.ResultMsg = "File not found";
            ResultClassi_Obj.ResultClassiRules_Obj.Add(ResultClassiRule_Tmp_Obj);
            

            ResultClassiRule_Tmp_Obj = new ResultClassiRule_cls();
            ResultClassiRule_Tmp_Obj.ConditionTextContainsKey = "Exception";
            ResultClassiRule_Tmp_Obj.ConditionTextMatchesKey = "";
            ResultClassiRule_Tmp_Obj.ResultCode = "110";
            ResultClassiRule_Tmp_Obj.ResultMsg = "Exception happend on reading data";
            ResultClassi_Obj.ResultClassiRules_Obj.Add(ResultClassiRule_Tmp_Obj);


            WriteXml(xml_DPNE_p);
        }

        public void WriteXml(string xml_DPNE_p)
        {
            // Serializes the whole ResultClassiRules_cls container, which is the shape that
            // ReadXml's first attempt expects back.
            ObjectSerialization_Obj.WriteToXML_DPNE(ResultClassi_Obj, xml_DPNE_p);
            DataWriteStatus = ObjectSerialization_Obj.ReturnValues;
        }
        public void ReadXml(string ResultClassification_DPNE_p)
        {

            if (ResultClassification_DPNE_p != null && !ResultClassification_DPNE_p.Equals(""))
            {

                // First attempt reads the container shape that WriteXml produces.
                ResultClassi_Obj = ObjectSerialization_Obj.ReadFromXML_DPNE<ResultClassiRules_cls>(ResultClassification_DPNE_p);
                // Falls back when the helper reports failure or the result is null. The
                // non-short-circuit | evaluates both sides, which is harmless here because both
                // are plain checks.
                if (ObjectSerialization_Obj.ReturnValues.ResultIsEverythingOk == false | ResultClassi_Obj == null)
                {
                    // The fallback accepts a file whose root is a bare array of rules and wraps it
                    // in a new container, so both file shapes load.
                    ResultClassiRule_cls[] ResultClassi_TestObj = ObjectSerialization_Obj.ReadFromXML_DPNE<ResultClassiRule_cls[]>(ResultClassification_DPNE_p);
                    if (ObjectSerialization_Obj.ReturnValues.ResultIsEverythingOk == true && ResultClassi_TestObj != null)
                    {
                        ResultClassi_Obj = new ResultClassiRules_cls();
                        // Clearing the new container's list first means the result holds exactly
                        // the rules from the file.
                        ResultClassi_Obj.ResultClassiRules_Obj.Clear();
                        ResultClassi_Obj.ResultClassiRules_Obj.AddRange(ResultClassi_TestObj);
                    }
                }

                // Read after the fallback, so when the fallback ran this is its status, not the
                // first attempt's.
                ReadStatus = ObjectSerialization_Obj.ReturnValues;
            }
            else
            {
                // A null or empty path empties the current rules instead of loading anything, and
                // leaves ReadStatus untouched.
                ResultClassi_Obj.ResultClassiRules_Obj.Clear();
            }
            // Keeps the container non-null when both reads fail; ReadStatus still reports the
            // failure.
            if (ResultClassi_Obj == null)
            {
                ResultClassi_Obj = new ResultClassiRules_cls();
            }
        }

        #endregion


        #region "STATIC METHODS public"


        /// <summary>
        /// Returns the found rule to the number compare
        /// 
        /// - Parameter ResultClassiRuleKey_p for 
        ///   limiting rules evaluated to one specific
        ///   of the rules themselves
        ///   null or String.Empty means all.
        ///   Does not make sense with ignoreConditions 
        ///   option on a rule!!!
        /// </summary>
        /// <param name="ResultClassiRules_Obj_p"></param>
        /// <param name="value_p"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static ResultClassiRule_cls ValueInDeltaRange(List<ResultClassiRule_cls> ResultClassiRules_Obj_p, double value_p, string ResultClassiRuleKey_p = null)
        {
            
            // Rules are scanned in list order and the first active hit wins, so rule order in the
            // file sets precedence.
            ResultClassiRule_cls ret = null;

            List<ResultClassiRule_cls> ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p;
            // The key comparison is case-insensitive because both sides go through ToUpper.
            // Filtering builds a new list and leaves the caller's list untouched.
            if (!String.IsNullOrEmpty(ResultClassiRuleKey_p))
            {
                // do filtering out all not targeted rules
                ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p.Where(resRule => resRule.Key.ToUpper().Equals(ResultClassiRuleKey_p.ToUpper())).ToList();
            }

            foreach (ResultClassiRule_cls ResultClassiRule_Tmp_Obj in ResultClassiRules_Obj_Tmp_p)
            {
                if (ResultClassiRule_Tmp_Obj.Activ)
                {
                    // An active rule with IngonreConditions matches any value, so rules after it
                    // are never reached.
                    if (ResultClassiRule_Tmp_Obj.IngonreConditions)
                    {
                        ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                        ResultMsgInterprete(ref ret, value_p);
                        return ret;
                    }

                    Nullable<double> ConditionNumber_Min_Tmp = ResultClassiRule_Tmp_Obj.ConditionNumber_Min;
                    Nullable<double> ConditionNumber_Max_Tmp = ResultClassiRule_Tmp_Obj.ConditionNumber_MaxDoub;
                    // A rule with neither bound is skipped rather than matching everything.
                    if (ConditionNumber_Min_Tmp != null | ConditionNumber_Max_Tmp != null)
                    {

                        // A missing bound becomes open-ended. Example: Min 10, Max null, value
                        // 12.5 gives 10 <= 12.5 <= double.MaxValue, a match. With Min null, Max 5,
                        // value 7 fails 7 <= 5.
                        if (ConditionNumber_Min_Tmp == null)
                        {
                            ConditionNumber_Min_Tmp = double.MinValue;
                        }
                        if (ConditionNumber_Max_Tmp == null)
                        {
                            ConditionNumber_Max_Tmp = double.MaxValue;
                        }



                        // Both bounds are inclusive, so with Min 0 and Max 100 the values 0 and
                        // 100 both match. A NaN value fails every comparison, so only an
                        // ignore-conditions rule can catch it.
                        if (value_p >= ConditionNumber_Min_Tmp && value_p <= ConditionNumber_Max_Tmp)
                        {
                            // Copying keeps the stored rule unchanged while its messages are
                            // filled with the value.
                            ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                            ResultMsgInterprete(ref ret, value_p);
                            return ret;
                        }
                    }

                }
            }
            // A new object is built on each call, so changing the result does not affect later
            // calls.
            ret = ResultClassiRuleNotFound;
            return ret;
        }

        /// <summary>
        /// RETURNS teh new found match
        /// 
        /// </summary>
        /// <param name="ResultClasses_Cl_p"></param>
        /// <param name="value_p"></param>
        /// <param name="IfNotMatched_fifiRule_via_ResultStatus_p">IF DEFAULT, RETURNS string.Empty!</param>
        /// <returns></returns>
        /// <remarks>RETURNS teh new found match
        ///
        /// - Since this string matcher is mainly intended to
        ///   evaluate md5 hashesh in a file, the keys defenition
        ///   has changed from ContainsText to MatchesText
        ///   since there all keys are unique and no 
        ///   true positives can occur due to Contains
        /// </remarks>
        public static ResultClassiRule_cls StringMatch(ResultClassiRules_cls ResultClassiRules_Obj_p, string value_p, ResultStatus_enum IfNotMatched_fifiRule_via_ResultStatus_p)
        {

            ResultClassiRule_cls ret = null;


            // No key filter here: every rule in the container is considered, in order.
            foreach (ResultClassiRule_cls ResultClassiRule_Cl_Tmp in ResultClassiRules_Obj_p.ResultClassiRules_Obj)
            {
                if (ResultClassiRule_Cl_Tmp.Activ)
                {
                    if (ResultClassiRule_Cl_Tmp.IngonreConditions)
                    {
                        ret = ResultClassiRule_cls.copy(ResultClassiRule_Cl_Tmp);
                        ResultMsgInterprete(ref ret, default(Nullable<double>), value_p);
                        return ret;
                    }
                    else
                    {
                        // The contains check is case-insensitive through ToUpper. If the contains
                        // key is set but absent, the same rule's matches key is still tried below.
                        if (!String.IsNullOrEmpty(ResultClassiRule_Cl_Tmp.ConditionTextContainsKey) && value_p.ToUpper().Contains(ResultClassiRule_Cl_Tmp.ConditionTextContainsKey.ToUpper()))
                        {
                            ret = ResultClassiRule_cls.copy(ResultClassiRule_Cl_Tmp);
                            ResultMsgInterprete(ref ret, default(Nullable<double>), value_p);
                            return ret;
                        }
                        else if (!String.IsNullOrEmpty(ResultClassiRule_Cl_Tmp.ConditionTextMatchesKey))
                        {
                            // An invalid pattern makes the regex call throw; the catch moves on to
                            // the next rule instead of ending the classification.
                            try
                            {
                                // One key can be read in two pattern languages: as a VB Like
                                // pattern against the uppercased text, or as a case-insensitive
                                // regex. Example: key "not found" against "file not found here"
                                // fails Like, which compares the whole string and has no wildcards
                                // here, but passes as a regex that finds the substring.
                                if (LikeOperator.LikeString(value_p.ToUpper(), ResultClassiRule_Cl_Tmp.ConditionTextMatchesKey.ToUpper(), Microsoft.VisualBasic.CompareMethod.Binary) == true || System.Text.RegularExpressions.Regex.IsMatch(value_p, ResultClassiRule_Cl_Tmp.ConditionTextMatchesKey, RegexOptions.IgnoreCase) == true)
                                {
                                    ret = ResultClassiRule_cls.copy(ResultClassiRule_Cl_Tmp);
                                    ResultMsgInterprete(ref ret, default(Nullable<double>), value_p);
                                    return ret;
                                }
                            }
                            catch (Exception)
                            {
                                // ignore and move on
                            }
                        }
                    }
                }
            }

            // When nothing matched and a status other than UNK was passed, the first rule with
            // that status is returned as stored. It is not copied or filled, and it is returned
            // whether or not it is active.
            if (IfNotMatched_fifiRule_via_ResultStatus_p != ResultStatus_enum.UNK)
            {
                ret = get_ResultClassi_GetFirstByResStat(ResultClassiRules_Obj_p, IfNotMatched_fifiRule_via_ResultStatus_p);
            }

            // ret is still null when UNK was passed or no rule has the requested status.
            if (ret == null)
            {
                ret = ResultClassiRuleNotFound;
            }

            return ret;
        }

        /// <summary>
        /// 
        /// 
        /// - Parameter ResultClassiRuleKey_p for 
        ///   limiting rules evaluated to one specific
        ///   of the rules themselves
        ///   null or String.Empty means all.
        ///   Does not make sense with ignoreConditions 
        ///   option on a rule!!!
        /// </summary>
        /// <param name="ResultClasses_Cl_p"></param>
        /// <param name="value1_p"></param>
        /// <param name="value2_p"></param>
        /// <returns></returns>
        /// <remarks>
        /// </remarks>
        public static ResultClassiRule_cls NumberMatchesFor2Values(ResultClassiRules_cls ResultClassiRules_Obj_p, double value1_p, double value2_p, string ResultClassiRuleKey_p = null)
        {
            
            // Uses the same key filter and first-active-hit order as ValueInDeltaRange.
            ResultClassiRule_cls ret = null;


            List<ResultClassiRule_cls> ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p.ResultClassiRules_Obj;
            if (!String.IsNullOrEmpty(ResultClassiRuleKey_p))
            {
                // do filtering out all not targeted rules
                ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p.ResultClassiRules_Obj.Where(resRule => resRule.Key.ToUpper().Equals(ResultClassiRuleKey_p.ToUpper())).ToList();
            }

            foreach (ResultClassiRule_cls ResultClassiRule_Cl_Tmp in ResultClassiRules_Obj_Tmp_p)
            {
                if (ResultClassiRule_Cl_Tmp.Activ)
                {
                    if (ResultClassiRule_Cl_Tmp.IngonreConditions)
                    {
                        // Returns the stored rule itself, not a copy, and fills no placeholders; a
                        // caller that edits the result edits the rule set.
                        ret = (ResultClassiRule_Cl_Tmp);
                        return ret;
                    }
                    else
                    {
                        // Exact equality, and order matters: FirstNumber must equal value1 and
                        // SecondNumber value2, so the pair (3,5) does not match a rule written for
                        // (5,3).
                        if ((ResultClassiRule_Cl_Tmp.ConditionNumCompareFor2Values != null && (value1_p == ResultClassiRule_Cl_Tmp.ConditionNumCompareFor2Values.FirstNumber && value2_p == ResultClassiRule_Cl_Tmp.ConditionNumCompareFor2Values.SecondNumber)))
                        {
                            ret = (ResultClassiRule_Cl_Tmp);
                            return ret;
                        }
                    }
                }
            }

            // Always true here, because every hit returns from inside the loop.
            if (ret == null)
            {
                ret = ResultClassiRuleNotFound;
            }

            return ret;
        }

        
        
        /// <summary>
        /// 
        /// 
        /// - Parameter ResultClassiRuleKey_p for 
        ///   limiting rules evaluated to one specific
        ///   of the rules themselves
        ///   null or String.Empty means all.
        ///   Does not make sense with ignoreConditions 
        ///   option on a rule!!!
        /// </summary>
        /// <param name="ResultClasses_Cl_p"></param>
        /// <param name="value1_p"></param>
        /// <param name="value2_p"></param>
        /// <returns></returns>
        /// <remarks>
        /// </remarks>
        public static ResultClassiRule_cls StringMatchesFor2Values(ResultClassiRules_cls ResultClassiRules_Obj_p, string value1_p, string value2_p, string ResultClassiRuleKey_p = null)
        {
            
            // Each rule is checked against four conditions in a fixed order, and each condition
            // needs both values to fit.
            ResultClassiRule_cls ret = null;
            

            List<ResultClassiRule_cls> ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p.ResultClassiRules_Obj;
            if (!String.IsNullOrEmpty(ResultClassiRuleKey_p))
            {
                // do filtering out all not targeted rules
                ResultClassiRules_Obj_Tmp_p = ResultClassiRules_Obj_p.ResultClassiRules_Obj.Where(resRule => resRule.Key.ToUpper().Equals(ResultClassiRuleKey_p.ToUpper())).ToList();
            }

            foreach (ResultClassiRule_cls ResultClassiRule_Tmp_Obj in ResultClassiRules_Obj_Tmp_p)
            {
                if (ResultClassiRule_Tmp_Obj.Activ)
                {
                    if (ResultClassiRule_Tmp_Obj.IngonreConditions)
                    {
                        ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                        // The filled text joins both inputs; for example "a" and "b" give
                        // "Val1:a;Val2:b", which is what #Value# and #Txt.Line# receive.
                        ResultMsgInterprete(ref ret, default(Nullable<double>), String.Format("Val1:{0};Val2:{1}", value1_p, value2_p));
                        return ret;
                    }
                    else if (!String.IsNullOrEmpty(ResultClassiRule_Tmp_Obj.ConditionTextContainsKey) && value1_p.ToUpper().Contains(ResultClassiRule_Tmp_Obj.ConditionTextContainsKey.ToUpper()) && value2_p.ToUpper().Contains(ResultClassiRule_Tmp_Obj.ConditionTextContainsKey.ToUpper()))
                    {
                        // Reached only when ConditionTextContainsKey occurs, case-insensitively,
                        // in both values; a hit in one value is not enough.
                        ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                        ResultMsgInterprete(ref ret, default(Nullable<double>), String.Format("Val1:{0};Val2:{1}", value1_p, value2_p));
                        return ret;
                    }
                    else if (!String.IsNullOrEmpty(ResultClassiRule_Tmp_Obj.ConditionTextMatchesKey) && Regex.IsMatch(value1_p.ToUpper(), ResultClassiRule_Tmp_Obj.ConditionTextMatchesKey, RegexOptions.IgnoreCase) && Regex.IsMatch(value2_p.ToUpper(), ResultClassiRule_Tmp_Obj.ConditionTextMatchesKey, RegexOptions.IgnoreCase))
                    {
                        // Reached only when ConditionTextMatchesKey matches both values. Unlike
                        // StringMatch there is no Like alternative and no catch, so an invalid
                        // pattern throws to the caller.
                        ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                        ResultMsgInterprete(ref ret, default(Nullable<double>), String.Format("Val1:{0};Val2:{1}", value1_p, value2_p));
                        return ret;
                    }
                    else if (ResultClassiRule_Tmp_Obj.ConditionTextCompareFor2ValuesRegEx != null && !String.IsNullOrEmpty(ResultClassiRule_Tmp_Obj.ConditionTextCompareFor2ValuesRegEx.RegEx1) && !String.IsNullOrEmpty(ResultClassiRule_Tmp_Obj.ConditionTextCompareFor2ValuesRegEx.RegEx2))
                    {
                        // Pair mode: RegEx1 and RegEx2 each need a capture group. The rule matches
                        // when the two values fit the two patterns in either pairing and their
                        // first captured groups are equal.
                        ResultClassiRule_cls.ConditionTextCompareFor2Values_cls RegEx = ResultClassiRule_Tmp_Obj.ConditionTextCompareFor2ValuesRegEx;
                        List<KeyValuePair<string, string>> Matches = new List<KeyValuePair<string, string>>();
                        // Tries value1 with RegEx1 first, and the swapped pairing only if that
                        // fails. Matches records which pattern belongs to which value so the
                        // captures can be taken below.
                        if (Regex.IsMatch(value1_p.ToUpper(), RegEx.RegEx1, RegexOptions.IgnoreCase) && Regex.IsMatch(value2_p.ToUpper(), RegEx.RegEx2, RegexOptions.IgnoreCase))
                        {
                            Matches.Add(new KeyValuePair<string, string>(RegEx.RegEx1, value1_p.ToUpper()));
                            Matches.Add(new KeyValuePair<string, string>(RegEx.RegEx2, value2_p.ToUpper()));
                        }
                        else if (Regex.IsMatch(value2_p.ToUpper(), RegEx.RegEx1, RegexOptions.IgnoreCase) && Regex.IsMatch(value1_p.ToUpper(), RegEx.RegEx2, RegexOptions.IgnoreCase))
                        {
                            Matches.Add(new KeyValuePair<string, string>(RegEx.RegEx2, value1_p.ToUpper()));
                            Matches.Add(new KeyValuePair<string, string>(RegEx.RegEx1, value2_p.ToUpper()));
                        }
                        // Fewer than two entries means neither pairing fit, so this rule is
                        // skipped.
                        if (Matches.Count > 1)
                        {
                            Match match1 = Regex.Match(Matches.First().Value, Matches.First().Key, RegexOptions.IgnoreCase);
                            Match match2 = Regex.Match(Matches.Last().Value, Matches.Last().Key, RegexOptions.IgnoreCase);
                            // Groups.Count includes group 0, the whole match, so a count above 1
                            // requires a capture group in each pattern.
                            if (match1.Groups.Count > 1 && match2.Groups.Count > 1)
                            {
                                string val1_tmp = match1.Groups[1].Value;
                                string val2_tmp = match2.Groups[1].Value;
                                // Example: RegEx1 "ID=(\d+)", RegEx2 "REF:(\d+)", value1 "id=42",
                                // value2 "ref:42". The uppercased texts "ID=42" and "REF:42" both
                                // fit, both groups are "42", so the rule matches. Captures come
                                // from uppercased text, so case differences in the inputs do not
                                // break the equality.
                                if (val1_tmp.Equals(val2_tmp))
                                {
                                    ret = ResultClassiRule_cls.copy(ResultClassiRule_Tmp_Obj);
                                    ResultMsgInterprete(ref ret, default(Nullable<double>), String.Format("Val1:{0};Val2:{1}", value1_p, value2_p));
                                    return ret;
                                }
                            }
                        }
                    }
                }
            }

            if (ret == null)
            {
                ret = ResultClassiRuleNotFound;
            }

            return ret;
        }

        #endregion


        #region "STATIC METHODS private"


        /// <summary>
        /// Built anew on every get, so callers can change the returned rule freely. Code -1 and
        /// status UNK mark that no rule matched.
        /// </summary>
        public static ResultClassiRule_cls ResultClassiRuleNotFound
        {
            get
            {
                var ret = new ResultClassiRule_cls();
                ret.ResultCode = "-1";
                ret.ResultMsg = "ResCLR.n.f";
                ret.ResultMsgExtData = "NON of the Result Classification Rules did match!";
                ret.ResultStatus = ResultStatus_enum.UNK;
                return ret;
            }
        }

        /// <summary>
        /// Returns the first rule in list order whose ResultStatus equals the argument, regardless
        /// of Activ, as the stored object. Returns null when the container is null or no rule has
        /// that status.
        /// </summary>
        public static ResultClassiRule_cls get_ResultClassi_GetFirstByResStat(ResultClassiRules_cls ResultClassiRules_Obj_p, ResultStatus_enum fifiBy_ResultStatus_p)
        {
            if (ResultClassiRules_Obj_p != null)
            {
                foreach (ResultClassiRule_cls ResultClassiRule_Cl_Tmp in ResultClassiRules_Obj_p.ResultClassiRules_Obj)
                {
                    if (ResultClassiRule_Cl_Tmp.ResultStatus == fifiBy_ResultStatus_p)
                    {
                        return ResultClassiRule_Cl_Tmp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ResultMsgInterprete
        /// </summary>
        /// <param name="ResultClasses_Cl_p"></param>
        /// <returns></returns>
        /// <remarks>
        /// If double related parse
        /// </remarks>
        public static void ResultMsgInterprete(ref ResultClassiRule_cls ResultClassiRule_pr, Nullable<double> valueDouble_p = default(Nullable<double>), string valueString_p = null)
        {
            // Both message fields go through the same placeholder pipeline. The rule is changed in
            // place, which is why the matchers pass a copy.
            ResultClassiRule_pr.ResultMsg = ResultMsgInterpreteMsg(ResultClassiRule_pr.ResultMsg, valueDouble_p, valueString_p, ref ResultClassiRule_pr);
            ResultClassiRule_pr.ResultMsgExtData = ResultMsgInterpreteMsg(ResultClassiRule_pr.ResultMsgExtData, valueDouble_p, valueString_p, ref ResultClassiRule_pr);
        }

        /// <summary>
        /// ResultMsgInterpreteMsg
        /// </summary>
        /// <param name="ResultMsg_pr"></param>
        /// <param name="valueDouble_p"></param>
        /// <param name="TextLine_Source_ToParseResultsFrom_p"></param>
        /// <param name="ResultClassiRule_p"></param>
        /// <returns></returns>
        /// <remarks>
        /// Do TEXT RELATED Parsing
        /// - Copy parsed field into result
        /// </remarks>
        private static string ResultMsgInterpreteMsg(string ResultMsg_pr, Nullable<double> valueDouble_p, string TextLine_Source_ToParseResultsFrom_p, ref ResultClassiRule_cls ResultClassiRule_p)
        {
            
            // Numeric tokens are filled first, using six decimals in the current culture; for
            // example 3.5 becomes "3.500000". The width of 6 never pads, because F6 output is
            // always longer.
            if (valueDouble_p != null)
            {
                ResultMsg_pr = ResultMsg_pr.Replace("#Value#", String.Format("{0,6:F6}", valueDouble_p));
                ResultMsg_pr = ResultMsg_pr.Replace("#Num.Value#", String.Format("{0,6:F6}", valueDouble_p));
            }


            if (!String.IsNullOrEmpty(TextLine_Source_ToParseResultsFrom_p))
            {

                // Text fills #Value# only if the numeric step has not already used it up; the
                // matchers pass either a number or a text, never both.
                ResultMsg_pr = ResultMsg_pr.Replace("#Value#", TextLine_Source_ToParseResultsFrom_p);
                ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Line#", TextLine_Source_ToParseResultsFrom_p); // source text from which the result has been parsed


                // try to parse the value first
                try
                {
                    // When the matches key fits the source line, the message becomes that line
                    // with the matched part replaced, using the message as the replacement
                    // pattern, so $1-style references pull in captures. Example: source "Size: 42
                    // MB", key "Size: (\d+)", message "Got $1" yields "Got 42 MB", and the
                    // unmatched tail stays.
                    if (!String.IsNullOrEmpty(ResultClassiRule_p.ConditionTextMatchesKey) && Regex.IsMatch(TextLine_Source_ToParseResultsFrom_p, ResultClassiRule_p.ConditionTextMatchesKey, RegexOptions.IgnoreCase))
                    {
                        ResultMsg_pr = Regex.Replace(TextLine_Source_ToParseResultsFrom_p, ResultClassiRule_p.ConditionTextMatchesKey, ResultMsg_pr, RegexOptions.IgnoreCase);
                    }
                }
                catch (Exception)

                {
                    // oh well.. ignore and move on
                }
            }

            // String.Replace with a null replacement removes the token, so a rule without a Name
            // leaves no "#Name#" text behind.
            ResultMsg_pr = ResultMsg_pr.Replace("#Key#", ResultClassiRule_p.Key);
            ResultMsg_pr = ResultMsg_pr.Replace("#Name#", ResultClassiRule_p.Name);
            ResultMsg_pr = ResultMsg_pr.Replace("#Description#", ResultClassiRule_p.Description);

            // A bound token stays in the text unchanged when the rule has no such bound.
            if (ResultClassiRule_p.ConditionNumber_Min != null)
            {
                ResultMsg_pr = ResultMsg_pr.Replace("#Num.Min#", Conversions.ToString(ResultClassiRule_p.ConditionNumber_Min.Value));
            }
            if (ResultClassiRule_p.ConditionNumber_MaxDoub != null)
            {
                ResultMsg_pr = ResultMsg_pr.Replace("#Num.Max#", Conversions.ToString(ResultClassiRule_p.ConditionNumber_MaxDoub.Value));
            }


            // #Txt.Contains# prefers the contains key and falls back to the matches key;
            // #Txt.Matches# below prefers the opposite order.
            if (ResultMsg_pr.Contains("#Txt.Contains#"))
            {

                // could be number or string
                if (!String.IsNullOrEmpty(ResultClassiRule_p.ConditionTextContainsKey))
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Contains#", ResultClassiRule_p.ConditionTextContainsKey);
                }
                else if (!String.IsNullOrEmpty(ResultClassiRule_p.ConditionTextMatchesKey))
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Contains#", ResultClassiRule_p.ConditionTextMatchesKey);
                }
                else
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Contains#", "");
                }

            }

            if (ResultMsg_pr.Contains("#Txt.Contains.Value#"))
            {
                // Filled with whatever JF_ToolsString.StringFindNextWordBetweenWord returns for
                // the source line and the contains key.
                ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Contains.Value#", JF_ToolsString.StringFindNextWordBetweenWord(TextLine_Source_ToParseResultsFrom_p, ResultClassiRule_p.ConditionTextContainsKey));
            }

            if (ResultMsg_pr.Contains("#Txt.Matches#"))
            {
                // could be number or string
                if (!String.IsNullOrEmpty(ResultClassiRule_p.ConditionTextMatchesKey))
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Matches#", ResultClassiRule_p.ConditionTextMatchesKey);
                }
                else if (!String.IsNullOrEmpty(ResultClassiRule_p.ConditionTextContainsKey))
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Matches#", ResultClassiRule_p.ConditionTextContainsKey);
                }
                else
                {
                    ResultMsg_pr = ResultMsg_pr.Replace("#Txt.Matches#", "");
                }
            }


            // Markers for a parse directive written inside the message as #Txt.ParseLeft#=#left#,
            // optionally followed by #Txt.ParseRight#=#right#.
            string ATxt_start = "#Txt.ParseLeft#=#";
            string ATxt_end = "#Txt.ParseRight#=#"; 
            string val1_tmp = "";
            string val2_tmp = "";

            if (ResultMsg_pr.Contains(ATxt_start))
            {
                // The delimiter texts are read from the message itself with the same helper,
                // ending at the next "#".
                val1_tmp = JF_ToolsString.StringFindNextWordBetweenWord(ResultMsg_pr, ATxt_start, "#");
                if (ResultMsg_pr.Contains(ATxt_end))
                {
                    val2_tmp = JF_ToolsString.StringFindNextWordBetweenWord(ResultMsg_pr, ATxt_end, "#");
                }
                if (!String.IsNullOrEmpty(val1_tmp))
                {
                    if (!String.IsNullOrEmpty(val2_tmp))
                    {
                        // Once the left delimiter is found, the whole message so far is replaced
                        // by the helper's result on the source line. Earlier substitutions in this
                        // message are therefore dropped, and only the date, time and environment
                        // steps below still apply.
                        ResultMsg_pr = JF_ToolsString.StringFindNextWordBetweenWord(TextLine_Source_ToParseResultsFrom_p, val1_tmp, val2_tmp);
                        
                    }
                    else
                    {
                        ResultMsg_pr = JF_ToolsString.StringFindNextWordBetweenWord(TextLine_Source_ToParseResultsFrom_p, val1_tmp);
                    }
                }
            }

            // Date and Time replacing
            ResultMsg_pr = ResultMsg_pr.Replace("#Date#", DateAndTime.Now.ToString("yyyy-MM-dd"));
            // Each token reads the clock separately, so parts filled across a second or day
            // boundary can come from different moments.
            ResultMsg_pr = ResultMsg_pr.Replace("#Date_yyyy#", DateAndTime.Now.ToString("yyyy"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Date_MM#", DateAndTime.Now.ToString("MM"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Date_dd#", DateAndTime.Now.ToString("dd"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Time#", DateAndTime.Now.ToString("HH:mm:ss"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Time_HH#", DateAndTime.Now.ToString("HH"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Time_mm#", DateAndTime.Now.ToString("mm"));
            ResultMsg_pr = ResultMsg_pr.Replace("#Time_ss#", DateAndTime.Now.ToString("ss"));


            // replace all env temp paths
            ResultMsg_pr = JF_ToolsString.StringEnvironValuesGet(ResultMsg_pr);


            // Environment-value expansion runs last, so it also applies to text brought in from
            // the source line and the rule's fields.
            return ResultMsg_pr;
        }


        #endregion
        
    }
}
