/*
 * Gathers result sections under one group key and reduces them to overall verdicts, code lists and
 * message strings. Sections enter ResultSec_Objs through the chained AddNewResultSection overloads
 * or through AddResultSection, and every aggregate method walks that list in insertion order.
 * EntireResOK, EntireResCodes and EntireResMsg skip sections flagged NotInEntireResults, while
 * EntireResHasWRN, EntireResMsgExt and ResultEntire look only at sections marked Activ. ToString
 * returns ResultEntire, which appends the overall OK and warning flags to EntireResMsg.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace JobManagerResultSections
{
    [Serializable()]
    public class ResultSecs_cls
    {

        private string _Key;

        public string Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                this._Key = value;
            }
        }



        private ResultSec_cls _EntireResult_Obj;

        /// <summary>
        /// XmlIgnore keeps this object out of XML serialization, so it is not restored when an
        /// instance is deserialized.
        /// </summary>
        [XmlIgnore()]
        public ResultSec_cls EntireResult_Obj
        {
            get
            {
                return _EntireResult_Obj;
            }
            set
            {
                this._EntireResult_Obj = value;
            }
        }

        private List<ResultSec_cls> _ResultSec_Objs;

        /// <summary>
        /// Only this list is written to XML, with each section as a ResSecs element.
        /// </summary>
        [XmlElement("ResSecs")]
        public List<ResultSec_cls> ResultSec_Objs
        {
            get
            {
                return _ResultSec_Objs;
            }
            set
            {
                _ResultSec_Objs = value;
            }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; the list was just created empty, so
        /// the reset loop runs zero times here.
        /// </summary>
        public ResultSecs_cls()
        {
            ResultSec_Objs = new List<ResultSec_cls>();
            ResultSecs_ResetAllToDefaultValues();

        }

        /// <summary>
        /// Sets only the key and an empty list; no section exists until one of the Add methods is
        /// called.
        /// </summary>
        public ResultSecs_cls(string Key_p, string EntireResultCodeOnError_p)
        {
            ResultSec_Objs = new List<ResultSec_cls>();
            Key = Key_p;

        }

        public void ResultSecs_ResetAllToDefaultValues()
        {
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
                resultSec_cls.ResetToDefaultValues();
        }

        /// <summary>
        /// Sections are excluded by key, not by instance, using a case-sensitive binary comparison,
        /// so every section sharing an excluded key is left untouched.
        /// </summary>
        public void ResultSecs_ResetAllToResCode(ref string ResCode_p, params ResultSec_cls[] butNotResultSecs)
        {
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
            {
                bool flag = true;
                if (butNotResultSecs.Length > 0)
                {
                    ResultSec_cls[] resultSec_clsArray = butNotResultSecs;
                    checked
                    {
                        for (int index = 0; index < resultSec_clsArray.Length; ++index)
                        {
                            if (Operators.CompareString(resultSec_clsArray[index].Key, resultSec_cls.Key, false) == 0)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                if (flag)
                    resultSec_cls.ResetToDefaultValues(ResCode_p);
            }
        }


        /// <summary>
        /// With grouping, section messages "[A:x]" and "[B:y]" become "[A:x][B:y]", then
        /// "[A:x,B:y]" after the replace, "A:x,B:y" after the trim and "[Key:A:x,B:y]" at the end;
        /// the trim also strips any brackets or spaces that end a message itself.
        /// </summary>
        public string EntireResMsg(bool GroupAsOneSection = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
            {
                if (!resultSec_cls.NotInEntireResults)
                    stringBuilder.Append(resultSec_cls.ResMsgEvaluated);
            }
            string str;
            if (GroupAsOneSection)
            {
                str = stringBuilder.Replace("][", ",").ToString().Trim(new char[] { ' ', '[', ']' });
                str = string.Format("[{0}:{1}]", Key, str);
            }
            else
                str = stringBuilder.ToString();
            return str;
        }

        /// <summary>
        /// Each active section gives "[Sec:msg]", or "[Group.Sec:msg]" when GroupKeyAdd_p is set;
        /// sections flagged isExtMsg use ResMsg, the others use ResMsgExtendet.
        /// </summary>
        public string EntireResMsgExt(bool GroupKeyAdd_p = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
            {
                if (resultSec_cls.Activ)
                {
                    StringBuilder stringBuilder1 = new StringBuilder();
                    if (resultSec_cls.isExtMsg)
                    {
                        stringBuilder1.Append(resultSec_cls.ResMsg);
                    }
                    else
                    {
                        // A non-extended section with no extended text adds nothing, not even an
                        // empty bracket pair.
                        if (resultSec_cls.ResMsgExtendet == null || resultSec_cls.ResMsgExtendet.Length == 0)
                            continue;
                        stringBuilder1.Append(VALSALOR.Tools.JF_ToolsString.StringTrimEndBlankCrLf(resultSec_cls.ResMsgExtendet.ToString()));
                    }
                    if (GroupKeyAdd_p)
                        stringBuilder.Append(string.Format("[{0}.{1}:{2}]", Key, resultSec_cls.Key, stringBuilder1));
                    else
                        stringBuilder.Append(string.Format("[{0}:{1}]", resultSec_cls.Key, stringBuilder1));
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns "0" when EntireResOK holds; otherwise the distinct failing codes in list order,
        /// for example failing codes E1, E2, E1 give "E1,E2".
        /// </summary>
        public string EntireResCodes(bool UseResCodeWithSecKey = false, char SpeChar_p = ':')
        {
            string str;
            if (EntireResOK())
                str = "0";
            else
            {
                string Left = "";
                foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
                {
                    ResultSec_cls secCls = resultSec_cls;
                    // The non-short-circuit | evaluates both flags; a section counts only when it
                    // is included and not OK.
                    if (!(secCls.NotInEntireResults | secCls.ResOk))
                    {
                        string str2 = !UseResCodeWithSecKey ? secCls.ResCode : secCls.ResCodeWithSecKey(SpeChar_p);
                        // Splitting an empty Left yields one empty entry, so an empty code is
                        // never added; if every failing code is empty, the result falls back to
                        // "0".
                        if (!Left.Split(new char[1] { ',' }).Contains<string>(str2))
                            Left = Left + str2 + ",";
                    }
                }
                if (Operators.CompareString(Left, "", false) == 0)
                    Left = "0";
                str = Left.TrimEnd(new char[1] { ',' });
            }
            return str;
        }

        /// <summary>
        /// An empty list, or one whose sections are all excluded, counts as OK.
        /// </summary>
        public bool EntireResOK()
        {
            bool flag = true;
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
            {
                if (!resultSec_cls.NotInEntireResults && !resultSec_cls.ResOk)
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// An empty list gives false; unlike EntireResOK, this test uses Activ rather than
        /// NotInEntireResults.
        /// </summary>
        public bool EntireResHasWRN()
        {
            bool flag = false;
            foreach (ResultSec_cls resSec in ResultSec_Objs)
            {
                if (resSec.Activ && resSec.ResHasWRN)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// An empty key, and a null one, since the VB comparison treats null as empty, falls back
        /// to the group Key; duplicate keys are not rejected.
        /// </summary>
        public ResultSec_cls AddNewResultSection(string SecKey_p)
        {
            if (Operators.CompareString(SecKey_p, "", false) == 0)
                SecKey_p = Key;
            ResultSec_cls AddNewResultSection1 = new ResultSec_cls(SecKey_p);
            ResultSec_Objs.Add(AddNewResultSection1);
            return AddNewResultSection1;
        }

        /// <summary>
        /// Each longer overload builds on a shorter one, so every overload still goes through the
        /// empty-key fallback and the list append.
        /// </summary>
        public ResultSec_cls AddNewResultSection(string SecKey_p, string ResCode_p)
        {
            ResultSec_cls AddNewResultSection1 = this.AddNewResultSection(SecKey_p);
            AddNewResultSection1.ResCode = ResCode_p;
            return AddNewResultSection1;
        }

        public ResultSec_cls AddNewResultSection(string SecKey_p, string SecDescrFull_p, string ResCodeDefault_p, string ResCodeOnError_p)
        {
            ResultSec_cls AddNewResultSection1 = this.AddNewResultSection(SecKey_p, ResCodeDefault_p);
            AddNewResultSection1.SecDescrFull = SecDescrFull_p;
            AddNewResultSection1.ResCodeOnError = ResCodeOnError_p;
            return AddNewResultSection1;
        }

        public ResultSec_cls AddNewResultSection(string SecKey_p, string SecDescrShort_p, string SecDescrFull_p, string ResCodeDefault_p, string ResCodeOnError_p)
        {
            ResultSec_cls AddNewResultSection1 = this.AddNewResultSection(SecKey_p, SecDescrFull_p, ResCodeDefault_p, ResCodeOnError_p);
            AddNewResultSection1.SecDescShort = SecDescrShort_p;
            return AddNewResultSection1;
        }

        /// <summary>
        /// A call with three strings resolves here because the four-string overload needs a fourth
        /// argument; ResHasWRN then defaults to false.
        /// </summary>
        public ResultSec_cls AddNewResultSection(string SecKey_p, string ResCode_p, string ResMsg_p, bool ResHasWRN_p = false)
        {
            ResultSec_cls AddNewResultSection1 = this.AddNewResultSection(SecKey_p);
            AddNewResultSection1.ResCode = ResCode_p;
            AddNewResultSection1.ResMsg = ResMsg_p;
            AddNewResultSection1.ResHasWRN = ResHasWRN_p;
            return AddNewResultSection1;
        }

        /// <summary>
        /// The given instance is appended as it is, with no key check, and returned so calls can be
        /// chained.
        /// </summary>
        public ResultSec_cls AddResultSection(ResultSec_cls ResultSec_Obj_p)
        {
            ResultSec_Objs.Add(ResultSec_Obj_p);
            return ResultSec_Obj_p;
        }

        public string ResultEntire()
        {
            string str = "";
            foreach (ResultSec_cls resultSec_cls in ResultSec_Objs)
            {
                if (resultSec_cls.Activ)
                    str += resultSec_cls.ToString();
            }
            // The result is EntireResMsg followed by two tags whose values are the BoolToTxt text,
            // upper-cased, for the overall OK state and for the warning state.
            return string.Format("{0}[Res.Entire:{1}][Res.Entire.HasWNR:{2}]", EntireResMsg(), VALSALOR.Tools.JF_Tools.BoolToTxt(this.EntireResOK(), VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.OkErr, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default).ToUpper(), VALSALOR.Tools.JF_Tools.BoolToTxt(this.EntireResHasWRN(), VALSALOR.Tools.JF_Tools.BoolToTxtType_enum.YesNo, VALSALOR.Tools.JF_Tools.BoolTxtFormat_enum.Default).ToUpper());
        }

        /// <summary>
        /// The lookup goes by key, so it may return a different instance that shares the key; a
        /// null argument throws when Key is read.
        /// </summary>
        public ResultSec_cls ResSecGet(ResultSec_cls ResultSec_p)
        {
            return this.ResSecGet(ResultSec_p.Key);
        }

        public ResultSec_cls ResSecGet(string resSecKey_p)
        {
            // Returns the first section in list order whose key matches case-sensitively, or null
            // when none does.
            return this.ResultSec_Objs.Where<ResultSec_cls>(resSec => Operators.CompareString(resSec.Key, resSecKey_p, false) == 0).FirstOrDefault<ResultSec_cls>();
        }

        public override string ToString()
        {
            return this.ResultEntire();
        }
    }
}
