/*
 * Decides the process state of a job's object. It first uses the object's result code and warning
 * flag, then an optional multi-line rule text from the job data. Each rule line is a run of
 * bracketed items such as [P.Stat=D.OK] [J.ResCode=0]. Every item is offered to a set of
 * Condition_cls instances; each instance takes the first item that starts with its key and an
 * operator, and checks it against a value taken from the object. The first line whose job and
 * object conditions all hold sets the state, may overwrite the result code, message, warning and
 * link, collects extra state-column assignments in ProcessStateExtendetEdit_SQL, and ends the
 * scan. The caller passes the object data by reference and reads back the returned state, the
 * changed object fields and Result_Obj.
 */
using System;
using NLog;
using System.Xml.Serialization;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace VALSALOR.PlmJobManager.JobServer
{

    /// <summary>
    /// Result_Obj is reset at the start of every ProcessStateInterpreted call, so after a call it
    /// describes that call only.
    /// </summary>
    public class ProcessStateInterpreted_cls
    {

        private JF_Return_cls _Result_Obj;

        //personale Logengenerieung
        [XmlIgnore()]
        static NLog.Logger Debug_NLog = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Creating Result_Obj here lets ProcessStateInterpreted reset it on the first call without
        /// a null check.
        /// </summary>
        public ProcessStateInterpreted_cls()
        {
            Result_Obj = new JF_Return_cls();

        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing or reading Result_Obj.
        /// </summary>
        [XmlIgnore()]

        public JF_Return_cls Result_Obj
        {
            get
            {
                return _Result_Obj;
            }
            set
            {
                _Result_Obj = value;
            }
        }


        /// <summary>
        /// Works in place on ObjectData_Obj_p.ProcessData_Obj and returns its ProcessState. It
        /// returns that state even when an exception stops the rule scan part way, so the caller
        /// gets whatever state was reached by then.
        /// </summary>
        public string ProcessStateInterpreted(ref ObjectData_cls ObjectData_Obj_p //ProcessRelevant Daten von Job 
                                                 , JobData_cls JobData_Obj_p // Job Daten des aufgerufenen Jobs
            )
        {
            string ProcStateValueRuleItems_x;
            string[] sa;
            string[] sa1;
            string StrParams2;



            // ask  Condition_cls(Keyexpress,
            // .....ProcessResultCur
            // .....ValueToCompairWith_ProcessResultCur)
            //  AllDefsFound für alle MatchKey
            // ....MatchOperator
            // ....OperatorFound

            Condition_cls Condition_Stat_Obj;
            Condition_cls Condition_ResCode_Obj;
            Condition_cls Condition_ResMsg_Obj;
            Condition_cls Condition_ResWarn_Obj;
            Condition_cls Condition_ReslLnk_Obj;
            Condition_cls Condition_RuleID_Obj;
            Condition_cls Condition_JobResCode_Obj;
            Condition_cls Condition_ObjType_Obj;
            Condition_cls Condition_ObjClass_Obj;
            Condition_cls Condition_JobResMsg_Obj;
            Condition_cls Condition_JobResWarn_Obj;



            try
            {
                // Result_Obj only switches to OK values when a rule line fully matches; otherwise
                // it keeps these defaults.
                Result_Obj.ResetToDefaultValues();

                // Cleared first so that the field holds only the column assignments from the
                // matching line, and stays empty when no line matches.
                ObjectData_Obj_p.ProcessData_Obj.ProcessStateExtendetEdit_SQL = "";// wird weiter unten schon gesetzt




                //erzeuge einfachen Std process State für einen Ded der Regel nicht Matcht
                if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode == "0" & !ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning)
                {
                    // Default state before any rule is applied: result code "0" without warning
                    // gives "D.OK", and "0" with warning gives "D.WRN".
                    ObjectData_Obj_p.ProcessData_Obj.ProcessState =  "D.OK";
                }

                if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode == "0" & ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning)
                {
                    ObjectData_Obj_p.ProcessData_Obj.ProcessState = "D.WRN";
                }

                // Any other code, including an empty one, gives "D.ERR". The three checks exclude
                // each other, so exactly one default is set.
                if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode != "0")
                {

                    ObjectData_Obj_p.ProcessData_Obj.ProcessState = "D.ERR";
                }


                // An empty or whitespace-only rule keeps the default state. A null rule throws
                // here and ends in the catch, which also returns the default state.
                if (JobData_Obj_p.ProcStateValueRule.Trim() != "")
                {
                    // The P.* conditions are built without a current value; they only carry values
                    // to write back when a line matches. Passing false as the third argument makes
                    // them count as not valid while their item is absent from a line.
                    Condition_Stat_Obj = new Condition_cls("P.Stat", "", false);
                    Condition_ResCode_Obj = new Condition_cls("P.ResCode", "", false);
                    Condition_ResMsg_Obj = new Condition_cls("P.ResMsg", "", false);
                    Condition_ResWarn_Obj = new Condition_cls("P.ResWarn", "", false);
                    Condition_ReslLnk_Obj = new Condition_cls("P.ResLink", "", false);
                    Condition_RuleID_Obj = new Condition_cls("RuleID", "", false);
                    // J.ResCode, J.ResMsg and J.ResWarn compare against the object's result code,
                    // message and warning flag. Because they are not valid when absent, a line
                    // must name and satisfy all three to fully match.
                    Condition_JobResCode_Obj = new Condition_cls("J.ResCode", ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode, false);
                    // O.Type is valid when absent, so a line without an O.Type item does not
                    // restrict the object type.
                    Condition_ObjType_Obj = new Condition_cls("O.Type", ObjectData_Obj_p.ObjectType, true);
                    Condition_ObjClass_Obj = new Condition_cls("O.Class", ObjectData_Obj_p.ObjectClass, true);
                    Condition_JobResMsg_Obj = new Condition_cls("J.ResMsg", ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg, false);
                    // The warning flag is passed through JF_Tools.IIfG with 1 and 0 as the two
                    // outcomes.
                    Condition_JobResWarn_Obj = new Condition_cls("J.ResWarn", JF_Tools.IIfG(ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning, 1, 0), false);
                    // A numeric code is stored as an int, so ">", "<", ">=", "<=" and "<>" compare
                    // numerically. "=" still compares as text, because rule values are always
                    // strings. For example, code "7" with item J.ResCode>5 gives 7 > 5, which is
                    // true.
                    if (Microsoft.VisualBasic.Information.IsNumeric(ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode))
                    {
                        Condition_JobResCode_Obj.ProcessResultCur = Conversions.ToInteger(ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode);
                    }



                    ProcStateValueRuleItems_x = JobData_Obj_p.ProcStateValueRule.Trim();



                    // Lines are split on "\n" with empty entries dropped; a "\r" left by CRLF text
                    // is trimmed per line below.
                    sa = ProcStateValueRuleItems_x.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (sa.Length > 0)
                    {
                        foreach (string StrParams in sa)
                        {
                            // The trailing space turns the last "]" of the line into "] ", so the
                            // split below also strips that closing bracket.
                            StrParams2 = StrParams.TrimEnd('\r') + " ";

                            // Reset at each line so that no operator, value or found flag carries
                            // over from the previous line. Key, ProcessResultCur and
                            // IsValid_if_Alldef_NotFound survive the reset, so the object values
                            // are still compared on each line.
                            Condition_Stat_Obj.ResetToDefaultValue();
                            Condition_ResCode_Obj.ResetToDefaultValue();
                            Condition_ResMsg_Obj.ResetToDefaultValue();
                            Condition_ResWarn_Obj.ResetToDefaultValue();
                            Condition_ReslLnk_Obj.ResetToDefaultValue();
                            Condition_RuleID_Obj.ResetToDefaultValue();
                            Condition_JobResCode_Obj.ResetToDefaultValue();
                            Condition_JobResMsg_Obj.ResetToDefaultValue();
                            Condition_JobResWarn_Obj.ResetToDefaultValue();
                            Condition_ObjType_Obj.ResetToDefaultValue();

                            // Blank lines and lines that JF_ToolsString.StringIsStringRemarked
                            // reports as remarked are skipped.
                            if (StrParams2.Trim() != "" && JF_ToolsString.StringIsStringRemarked(StrParams2.Trim()) == false)
                            {
                                StrParams2 = StrParams2.Trim() + " ";
                                // Example: "[P.Stat=D.OK] [J.ResCode=0] " splits on "[" and "] "
                                // into "P.Stat=D.OK" and "J.ResCode=0". The empty pieces between
                                // brackets are dropped.
                                sa1 = StrParams2.Split(new string[] { "[", "] " }, StringSplitOptions.RemoveEmptyEntries);



                                if (sa1.Length > 0)
                                {
                                    foreach (string StrParams1 in sa1)
                                    {
                                        if (StrParams1.Trim() != "")
                                        {
                                            // Every item is offered to every condition; each
                                            // condition takes only the first item on the line that
                                            // starts with its key and an operator. Items that fit
                                            // no key are ignored here, but they are still scanned
                                            // for P..Stat assignments after a match.
                                            Condition_RuleID_Obj.ParseValues(StrParams1);
                                            Condition_Stat_Obj.ParseValues(StrParams1);
                                            Condition_ResCode_Obj.ParseValues(StrParams1);
                                            Condition_ResMsg_Obj.ParseValues(StrParams1);
                                            Condition_ResWarn_Obj.ParseValues(StrParams1);
                                            Condition_ReslLnk_Obj.ParseValues(StrParams1);
                                            Condition_JobResCode_Obj.ParseValues(StrParams1);
                                            Condition_JobResMsg_Obj.ParseValues(StrParams1);
                                            Condition_JobResWarn_Obj.ParseValues(StrParams1);
                                            Condition_ObjType_Obj.ParseValues(StrParams1);
                                        }
                                    }
                                }

                                // A line without a P.Stat item has no state to set and is passed
                                // over.
                                if (Condition_Stat_Obj.AllDefsFound)
                                {
                                    // A line whose three job conditions all fail or are absent,
                                    // while O.Type holds or is absent, sets the state but does not
                                    // stop the scan. A later line can still override it.
                                    if (Condition_JobResCode_Obj.IsValid == false &
                                        Condition_JobResMsg_Obj.IsValid == false &
                                        Condition_JobResWarn_Obj.IsValid == false &
                                        Condition_ObjType_Obj.IsValid)
                                    {
                                        ObjectData_Obj_p.ProcessData_Obj.ProcessState = Condition_Stat_Obj.ValueToCompairWith_ProcessResultCur.ToString();
                                    }


                                    //Resultate aufbauen           
                                    if (Condition_JobResCode_Obj.IsValid & Condition_JobResMsg_Obj.IsValid & Condition_JobResWarn_Obj.IsValid & Condition_ObjType_Obj.IsValid)

                                    {

                                        // Reached only when all three job conditions hold and
                                        // O.Type holds or is absent. A P.Stat value of {PRESTATE},
                                        // in any case, restores the state from the object property
                                        // named by ProcessProcStateCol, when that name is set.
                                        if (Condition_Stat_Obj.ValueToCompairWith_ProcessResultCur.ToString().ToUpper().Equals("{PRESTATE}") & JobData_Obj_p.ProcessProcStateCol != null && !JobData_Obj_p.ProcessProcStateCol.Equals(""))
                                        {
                                            // The property is looked up by name on the object
                                            // data's runtime type. If no such property exists,
                                            // GetProperty returns null, the next line throws, and
                                            // the catch ends the scan with the state reached so
                                            // far.
                                            System.Reflection.PropertyInfo PropProcState = ObjectData_Obj_p.GetType().GetProperty(JobData_Obj_p.ProcessProcStateCol);
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessState = PropProcState.GetValue(ObjectData_Obj_p, null).ToString();
                                            if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode.Equals(""))
                                            {
                                                // An empty result code is filled with
                                                // "JM-01:Reset.To.PreState" so that the reset leaves
                                                // a visible code.
                                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = "JM-01:Reset.To.PreState";

                                            }


                                            // Example: a restored state "D.OK" with an existing
                                            // message "x" becomes "[#I:Reset to PreState:D.OK] //
                                            // x".
                                            String fmtString = String.Format("[#I:Reset to PreState:{0}]", ObjectData_Obj_p.ProcessData_Obj.ProcessState);

                                            if (ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg.Equals(""))
                                            {
                                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = String.Format("{0}", fmtString);
                                            }
                                            else
                                            {
                                                ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = String.Format("{0} // {1}", fmtString, ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg);
                                            }

                                        }
                                        else
                                        {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessState = Condition_Stat_Obj.ValueToCompairWith_ProcessResultCur.ToString();
                                        }

                                        // Called only on a full match; this is the sole place
                                        // where Result_Obj leaves its reset defaults.
                                        Result_Obj.ResetResultValuesToOk();


                                        // The P.* items are only written back when their operator
                                        // is "="; items with any other operator are ignored. Since
                                        // this runs after the {PRESTATE} branch, a P.ResMsg= item
                                        // replaces the message built there.
                                        if (Condition_ResMsg_Obj.Operator == "=")
                                        {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultMsg = Condition_ResMsg_Obj.ValueToCompairWith_ProcessResultCur.ToString();


                                        }
                                        if (Condition_ResCode_Obj.Operator == "=")
                                        {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultCode = Condition_ResCode_Obj.ValueToCompairWith_ProcessResultCur.ToString();
                                        }

                                        if (Condition_ResWarn_Obj.Operator == "=")
                                        {
                                            Boolean DefaultWarn_x = false;
                                            // JF_Tools.CTypeTryDefault is given false as its
                                            // default for the P.ResWarn value.
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultHasWarning = JF_Tools.CTypeTryDefault<bool>(Condition_ResWarn_Obj.ValueToCompairWith_ProcessResultCur, ref DefaultWarn_x);

                                        }
                                        if (Condition_ReslLnk_Obj.Operator == "=")
                                        {
                                            ObjectData_Obj_p.ProcessData_Obj.ProcessResultLink = Condition_ReslLnk_Obj.ValueToCompairWith_ProcessResultCur.ToString();

                                        }

                                        //Scanne After match auf externe Ausdrücke "P[0-9,R][0-9,f].Stat=" + ..={External Value (z.B.{P10.Stat} }includiert in TicketData_Obj_p.ProcessState.ProcessStateExtendetEdit_SQL
                                        string StrParamsToPars;
                                        // The brackets are character classes that also admit a
                                        // literal comma, and the unescaped dot matches any
                                        // character. So "P10.Stat=" and "PR1.Stat=" both match,
                                        // while "P.Stat=" does not.
                                        string strPattern = "P[0-9,R][0-9,f].Stat=";
                                        System.Text.RegularExpressions.Regex objExp = new System.Text.RegularExpressions.Regex(strPattern);
                                        // The whole line is tested first, so the per-item loop
                                        // only runs on lines that hold such an assignment.
                                        if ((objExp.Match(StrParams2).Success))
                                        {
                                            foreach (string StrParams1 in sa1)
                                            {
                                                StrParamsToPars = StrParams1;
                                                StrParamsToPars = StrParamsToPars.Trim();
                                                if (objExp.Match(StrParamsToPars).Success)
                                                {
                                                    // Example: item "P10.Stat=Don't" appends
                                                    // ",ProcStateCol10='Don''t'". Characters 1–2 give
                                                    // the column suffix, the text after the 9-character
                                                    // prefix is the value, and single quotes are
                                                    // doubled.
                                                    ObjectData_Obj_p.ProcessData_Obj.ProcessStateExtendetEdit_SQL = ObjectData_Obj_p.ProcessData_Obj.ProcessStateExtendetEdit_SQL + ",ProcStateCol" + StrParamsToPars.Substring(1, 2) + "='" + StrParamsToPars.Substring(9).Replace("'", "''") + "'";
                                                }
                                            }
                                        }

                                        // Removes the comma in front of the first assignment,
                                        // giving e.g. "ProcStateCol10='A',ProcStateCol11='B'".
                                        ObjectData_Obj_p.ProcessData_Obj.ProcessStateExtendetEdit_SQL = ObjectData_Obj_p.ProcessData_Obj.ProcessStateExtendetEdit_SQL.TrimStart(',');
                                        // The first fully matching line wins; later lines are not
                                        // evaluated.
                                        break;

                                    }
                                }
                            }
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                // Any exception is written to the console through JF_ErrHandler_cls. The state,
                // object fields and Result_Obj stay as far as the scan had changed them.
                Console.WriteLine(JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0002_GeneralException, ex, "ProcessStateInterpreted"));
            }

            // Returns the state from the default mapping, from a rule line, or from the point
            // where an exception stopped the scan.
            return ObjectData_Obj_p.ProcessData_Obj.ProcessState;

        }


        /// <summary>
        /// One keyed term of a rule line. It holds the object value to test (ProcessResultCur), and
        /// after ParseValues the operator and comparison value from the first item that starts with
        /// its key. IsValid reports whether that comparison held.
        /// </summary>
        public class Condition_cls
        {

            private string _Key;
            /// <summary>
            /// Set once by the constructor or the caller and not cleared by ResetToDefaultValue.
            /// </summary>
            private object _ProcessResultCur;
            private object _ValueToCompairWith_ProcessResultCur;
            private string _Operator;

            private Boolean _OperatorFound;            //OperatorFound
            private Boolean _AllDefsFound;

            private string _RuleSection;               //Sectio der Rule welche den MatchDatensatz definiert 

            /// <summary>
            /// Order matters for the prefix search in ParseValues: "&gt;=" is tried before "&gt;",
            /// and "&lt;&gt;" and "&lt;=" before "&lt;", so two-character operators are not cut to
            /// one.
            /// </summary>
            private string[] _Operatoren;


            /// <summary>
            /// Key, ProcessResultCur and IsValid_if_Alldef_NotFound are assigned after the reset,
            /// so they are the values the instance keeps across later resets.
            /// </summary>
            public Condition_cls(string Key_p
                                      , object ProcessResultCur_p
                                      , Boolean IsValid_if_Alldef_NotFound_p
                                      )
            {
                _Operatoren = new string[6] { "=", "<>", ">=", "<=", ">", "<" };

                Key = "";                               //KeyExpress as ObjP's DataNAme {#JRe] &JobData_Obj_p.ProcessRule [{$JRe]
                Operator = "";                          //die zeichen ketten hinter Name [<key>] nur bei Entsprechenden Operatoren als Operatoren angerechent
                RuleSection = "";                          //Sectio der Rule welche den MatchDatensatz definiert           
                ResetToDefaultValue();
                Key = Key_p;
                ProcessResultCur = ProcessResultCur_p;
                IsValid_if_Alldef_NotFound = IsValid_if_Alldef_NotFound_p;
            }

            /// <summary>
            /// Clears only what one rule line sets, leaving Key, ProcessResultCur and
            /// IsValid_if_Alldef_NotFound in place for the next line.
            /// </summary>
            public void ResetToDefaultValue()
            {
                Operator = "";
                ValueToCompairWith_ProcessResultCur = "";
                RuleSection = "";                          //Sectio der Rule welche den MatchDatensatz definiert 
                OperatorFound = false;           //OperatorFound
                AllDefsFound = false;
                IsValid = false;
            }

            public string Key
            {
                get
                {
                    return _Key;
                }
                set
                {
                    _Key = value;
                }
            }

            public object ProcessResultCur //der Key im Objekt(Akt Stand) i.e "{#JobErrCode}"
            {
                get
                {
                    return _ProcessResultCur;
                }

                set
                {
                    _ProcessResultCur = value;
                }
            }

            public object ValueToCompairWith_ProcessResultCur //der Vergleichswert
            {
                get
                {
                    return _ValueToCompairWith_ProcessResultCur;
                }

                set
                {
                    _ValueToCompairWith_ProcessResultCur = value;
                }
            }

            public string Operator
            {
                get
                {
                    return _Operator;
                }

                set
                {
                    _Operator = value;
                }
            }

            public Boolean OperatorFound
            {
                get
                {
                    return _OperatorFound;
                }

                set
                {
                    _OperatorFound = value;
                }
            }

            /// <summary>
            /// Once true, ParseValues ignores further items with the same key until the next reset,
            /// so the first matching item on a line wins.
            /// </summary>
            public Boolean AllDefsFound
            {
                get
                {
                    return _AllDefsFound;
                }

                set
                {
                    _AllDefsFound = value;
                }
            }

            public string RuleSection
            {
                get
                {
                    return _RuleSection;
                }

                set
                {
                    _RuleSection = value;
                }
            }

            //findet den ergebniswert {P[R]100.<Key>} , prüft operator
            public void ParseValues(string ProcStateValueRuleItem_p)
            {
                JF_ToolsString.StringParamParseValue(ProcStateValueRuleItem_p, this.Key, "", false);
                OperatorFound = false;

                // The item must begin with the key itself. Text in front of the key, even a space,
                // means the item is not taken.
                if (ProcStateValueRuleItem_p.StartsWith(this.Key) && !AllDefsFound)
                {

                    foreach (string c in _Operatoren)
                    {
                        if (ProcStateValueRuleItem_p.StartsWith(this.Key + c))
                        {
                            Operator = c;
                            OperatorFound = true;
                            break;
                        }
                    }

                    if (OperatorFound)
                    {
                        // The text after key and operator becomes the comparison value, as a
                        // string. Example: "J.ResCode>=4" gives Operator ">=" and value "4". If
                        // key and operator occur again later in the item, the value stops there.
                        string[] s = ProcStateValueRuleItem_p.Split(new string[] { this.Key + this.Operator }, StringSplitOptions.None);
                        if (s.Length > 0)
                        {
                            ValueToCompairWith_ProcessResultCur = s[1];
                            AllDefsFound = true;
                            RuleSection = ProcStateValueRuleItem_p;
                            // The comparison runs once here and is stored. Changing
                            // ProcessResultCur afterwards does not update IsValid until the next
                            // ParseValues.
                            IsValid = IsVaild_eval;
                        }
                    }

                }
            }


            private Boolean _IsValid_if_Alldef_NotFound;

            /// <summary>
            /// Decides IsValid while no item for this key has been parsed: true makes an absent
            /// term neutral, and false makes it fail.
            /// </summary>
            public Boolean IsValid_if_Alldef_NotFound
            {
                get
                {
                    return _IsValid_if_Alldef_NotFound;
                }
                set
                {
                    _IsValid_if_Alldef_NotFound = value;
                }
            }

            Boolean IsValid_lp;
            public Boolean IsValid
            {
                get
                {
                    // Returns the stored comparison result only after an item was found; before
                    // that it returns the absent-term default.
                    return !AllDefsFound ? IsValid_if_Alldef_NotFound : IsValid_lp;
                }

                set
                {
                    IsValid_lp = value;
                }
            }


            /// <summary>
            /// Compares ProcessResultCur with the parsed value using Operator, and returns false
            /// while no item has been parsed.
            /// </summary>
            private Boolean IsVaild_eval
            {
                get
                {
                    // The local variable hides the field of the same name, so this getter has no
                    // side effect; ParseValues stores its result through the IsValid setter.
                    Boolean IsValid_lp = false;
                    if (this.AllDefsFound == false)
                    {
                        IsValid_lp = false;
                    }
                    else
                    {
                        try
                        {
                            switch (Operator.ToUpper().Trim())
                            {
                                case "=":
                                    // "*" as a value makes "=" hold for any current value.
                                    if (ValueToCompairWith_ProcessResultCur.ToString() == "*")
                                    {
                                        IsValid_lp = true;
                                    }
                                    else if (ProcessResultCur is int & ValueToCompairWith_ProcessResultCur is int)

                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) == Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }
                                    else if (JF_ToolsSql.StringContainsWildcard(this.ValueToCompairWith_ProcessResultCur.ToString()))
                                    {
                                        // A value that JF_ToolsSql.StringContainsWildcard flags is
                                        // used as a pattern for JF_ToolsString.StringIsLikeString
                                        // against the current value.
                                        IsValid_lp = JF_ToolsString.StringIsLikeString(this.ValueToCompairWith_ProcessResultCur.ToString(), this.ProcessResultCur.ToString()).ResultBol;
                                    }
                                    else
                                    {
                                        // Otherwise "=" is a case-insensitive text comparison. For
                                        // example, "d.ok" equals "D.OK", and "0" equals the int 0
                                        // through its text.
                                        IsValid_lp = Operators.CompareString(this.ValueToCompairWith_ProcessResultCur.ToString(), this.ProcessResultCur.ToString(), true) == 0;
                                    }
                                    break;
                                case ">":
                                    // ">" and "<" compare only numerically, when at least one side
                                    // is an int. With text on both sides they stay false, and text
                                    // that cannot be converted throws and becomes false.
                                    if (ProcessResultCur is int | ValueToCompairWith_ProcessResultCur is int)
                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) > Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }

                                    break;
                                case "<":
                                    if (ProcessResultCur is int | ValueToCompairWith_ProcessResultCur is int)
                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) < Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }

                                    break;
                                case "<>":
                                    if (ProcessResultCur is int | ValueToCompairWith_ProcessResultCur is int)
                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) != Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }
                                    else
                                    {
                                        // "<>" falls back to a case-insensitive text comparison
                                        // when neither side is an int.
                                        IsValid_lp = Operators.CompareString(ValueToCompairWith_ProcessResultCur.ToString(), ProcessResultCur.ToString(), true) != 0;
                                    }
                                    break;
                                case ">=":
                                    if (ProcessResultCur is int | ValueToCompairWith_ProcessResultCur is int)
                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) >= Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }
                                    else
                                    {
                                        // The text fallback compares the current value to the rule
                                        // value in the same direction as the numeric branch, so
                                        // "B>=a" holds.
                                        IsValid_lp = Operators.CompareString(ProcessResultCur.ToString(), ValueToCompairWith_ProcessResultCur.ToString(), true) >= 0;
                                    }
                                    break;
                                case "<=":
                                    if (ProcessResultCur is int | ValueToCompairWith_ProcessResultCur is int)
                                    {
                                        IsValid_lp = Conversions.ToInteger(ProcessResultCur) <= Conversions.ToInteger(ValueToCompairWith_ProcessResultCur);
                                    }
                                    else
                                    {
                                        IsValid_lp = Operators.CompareString(ProcessResultCur.ToString(), ValueToCompairWith_ProcessResultCur.ToString(), true) <= 0;
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {

                            // A failed conversion, or a null value reaching ToString, makes the
                            // term not valid instead of ending the rule scan.
                            IsValid_lp = false;
                        }
                    }

                    return IsValid_lp;
                }

            }

            /// <summary>
            /// Example for key J.ResCode, current 0, operator "&gt;" and value "5":
            /// "Formular:0&gt;5:False". The formula part shows current value, operator and rule
            /// value, the same order the comparisons use.
            /// </summary>
            public override string ToString()
            {
                return string.Format("RuleSection:["
                          +                               "{6,-21}"
                          +                               "]"
                          +              " IsValid:["
                          +                               "{5,-5}"
                          +                               "]"
                          +              " Key:["
                          +                               "{0,-9}"
                          +                               "]"
                          +              " AllDefsFound:["
                          +                               "{1,-5}"
                          +                               "]"
                          +              " Formular:"
                          +                               "{4}"
                          +                               "{3}"
                          +                               "{2}"
                          +                               ":"
                          +                               "{5}"
                          , Key
                          , AllDefsFound
                          , ValueToCompairWith_ProcessResultCur
                          , Operator
                          , ProcessResultCur
                          , IsValid
                          , RuleSection
                      );
            }


            /// <summary>
            /// Writes the rule value first and the current value last, the reverse of the ToString
            /// formula. For example, value "5", operator "&gt;" and current 0 give "5&gt;0:False".
            /// </summary>
            public string CalcFormel()
            {
                return string.Format("{0}{1}{2}{3}{4}"
               , ValueToCompairWith_ProcessResultCur
               , Operator
               , ProcessResultCur
               , ":"
               , IsValid
               );
            }
        }





    }



}
