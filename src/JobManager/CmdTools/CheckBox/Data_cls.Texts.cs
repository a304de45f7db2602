/*
 * Wraps one or more texts read from XML and derives normalized forms of them for comparing.
 * Reading TextValues_forCompair builds and caches one entry per original text. In that entry
 * "<W...@...>" references are removed or rewritten, a leading "<W@?" is shortened to "<W@", and
 * bare "$x" symbols are bracketed as "<$x>". Under the RemoveLeadingTrailingZeros method, numeric
 * runs are also passed through LTZCleanUp. Most rewrite steps append a message to
 * TextParsingProcessInfos. The static CBCompairSettings_Obj and TextCompairMethode are shared by
 * all instances and are read only when that cache is first built, so they must be set beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {
        public class Texts_cls
        {
            private bool _Res_Processed = false;
            /// <summary>
            /// The run results are marked XmlIgnore, so they are kept out of the XML and only hold
            /// state for the current run.
            /// </summary>
            [XmlIgnore]
            public bool Res_Processed { get { return _Res_Processed; } set { _Res_Processed = value; } }
            private bool _Res_Ok = false;
            [XmlIgnore]
            public bool Res_Ok { get { return _Res_Ok; } set { _Res_Ok = value; } }

            private List<string> _TextValues_OrigXml = null;
            /// <summary>
            /// Each string in the list is read and written as its own repeated &lt;Text&gt;
            /// element.
            /// </summary>
            [XmlElement("Text")]
            public List<string> TextValues_OrigXml { get { return _TextValues_OrigXml; } set { _TextValues_OrigXml = value; } }
            /// <summary>
            /// Returns "" when the list is null. Otherwise the list is joined by
            /// ListOfStringAsString with the separator "'//'", and the outer single quotes for the
            /// first and last values are added here.
            /// </summary>
            public string TextValuesOrig_Xml_as_String()
            {
                if (TextValues_OrigXml == null)
                    return "";
                else
                    return "'" + VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(TextValues_OrigXml, @"'//'") + @"'";
            }

            /// <summary>
            /// There is no null check here. Reading this builds the TextValues_forCompair cache if
            /// it does not exist yet, with every precondition that build has.
            /// </summary>
            [XmlIgnore]
            public string TextValues_forCompair_as_String
            {
                get
                {
                    return @"'" + VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(TextValues_forCompair, @"'//'") + @"'";
                }
            }
            /// <summary>
            /// This is a cached print form. It is built once, so values added to TextValues_OrigXml
            /// afterwards do not show in it.
            /// </summary>
            private string _TextValues_OrigXml_as_String_forPrint = null;
            public string TextValues_OrigXml_as_String_forPrint()
            {
                if (_TextValues_OrigXml_as_String_forPrint == null)
                {
                    int m = 0;
                    foreach (var mTextValue in TextValues_OrigXml)
                    {
                        m = m + 1;
                        // Concatenating onto the null cache yields just the new part on the first
                        // pass. For ["a","b"] the loop builds "'a'//'b'//" before the result is
                        // passed to StringTrimRNChars with 2.
                        _TextValues_OrigXml_as_String_forPrint = _TextValues_OrigXml_as_String_forPrint + string.Format("'{1}'//", m, mTextValue);
                    }
                    _TextValues_OrigXml_as_String_forPrint = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(_TextValues_OrigXml_as_String_forPrint, 2);
                }
                return _TextValues_OrigXml_as_String_forPrint;
            }
            private bool _TextChangedByReplaceRefId = false;
            public bool TextChangedByReplaceRefId { get { return _TextChangedByReplaceRefId; } set { _TextChangedByReplaceRefId = value; } }

            /// <summary>
            /// Shared by every instance. Its Entity_Type25_TextReference_DoRemove flag is read
            /// while TextValues_forCompair is built, so it must be assigned before that property is
            /// first read for any text that holds a "&lt;W...@...&gt;" reference.
            /// </summary>
            private static Settings_cls _CBCompairSettings_Obj = null;
            public static Settings_cls CBCompairSettings_Obj { get { return _CBCompairSettings_Obj; } set { _CBCompairSettings_Obj = value; } }

            [XmlIgnore]
            public List<string> TextValues_forCompair
            {
                get
                {
                    // The list is built once per instance. Later changes to TextValues_OrigXml,
                    // CBCompairSettings_Obj or TextCompairMethode do not alter an already built
                    // list.
                    if (_TextValues_forCompair == null)
                    {
                        _TextValues_forCompair = new List<string>();
                        string TextWork = "";
                        foreach (var mText_OrigXml in TextValues_OrigXml)
                        {
                            TextWork = "";
                            // Only texts containing "<W", "@" and ">" but not "<W@" are treated as
                            // holding references. All others, including already converted "<W@"
                            // forms, are copied unchanged into TextWork.
                            if ((mText_OrigXml.Contains("<W") & mText_OrigXml.Contains("@") & mText_OrigXml.Contains(">")) == true & mText_OrigXml.Contains("<W@") == false)
                            {
                                if (CBCompairSettings_Obj.Entity_Type25_TextReference_DoRemove == true)
                                {
                                    bool DoItAgain;
                                    TextWork = mText_OrigXml;
                                    // Each pass scans from the left and remembers the latest '<',
                                    // '@' and '>' positions. As soon as they appear in that order,
                                    // the span from '<' to '>' inclusive is cut out and the scan
                                    // restarts on the shorter text. Example: "ab<Wx@y>cd" finds
                                    // '<' at 2, '@' at 5 and '>' at 7, removes 6 characters and
                                    // gives "abcd".
                                    do
                                    {
                                        DoItAgain = false;
                                        int posStart_lp = 0;
                                        int posEndAt_lp = 0;
                                        int posEndPos_lp = 0;
                                        int mCnt1 = TextWork.Length - 1;
                                        for (int mPos2Rem = 0; mPos2Rem <= mCnt1; mPos2Rem = mPos2Rem + 1)
                                        {
                                            if (TextWork[mPos2Rem] == '<')
                                                posStart_lp = mPos2Rem;
                                            if (TextWork[mPos2Rem] == '@')
                                                posEndAt_lp = mPos2Rem;
                                            if (TextWork[mPos2Rem] == '>')
                                                posEndPos_lp = mPos2Rem;
                                            if (posStart_lp < posEndAt_lp & posEndAt_lp < posEndPos_lp)
                                            {
                                                TextWork = TextWork.Remove(posStart_lp, posEndPos_lp - posStart_lp + 1);
                                                DoItAgain = true;
                                                break;
                                            }
                                        }
                                    } while (DoItAgain == true);
                                }
                                else
                                {
                                    // In this branch each "<W" piece holding "@" is rewritten as
                                    // "<W@" followed by StringTrimOnWordL of the piece with "@".
                                    // Pieces without "@" are rejoined with their "<W", and empty
                                    // pieces are dropped by the split.
                                    string[] mTextSplitA = mText_OrigXml.Split(new string[] { "<W" }, StringSplitOptions.RemoveEmptyEntries);
                                    string TextWorkNew;
                                    for (int mPos1 = 0; mPos1 < mTextSplitA.Length; mPos1++)
                                    {
                                        string mText = mTextSplitA[mPos1];
                                        if (mText.Contains("@"))
                                        {
                                            TextWorkNew = "<W@" + VALSALOR.Tools.JF_ToolsString.StringTrimOnWordL(mText, "@", "");
                                            TextWork = TextWork + TextWorkNew;
                                            TextChangedByReplaceRefId = true;
                                            TextParsingProcessInfos.Add(string.Format("I: Text with relationships converted from:[{0}] to:[{1}]", @"<W" + mText, TextWorkNew));
                                        }
                                        else
                                            TextWork = TextWork + ((mPos1 > 0 || mText_OrigXml.StartsWith("<W")) ? "<W" : "") + mText;
                                    }
                                }
                            }
                            else
                                TextWork = mText_OrigXml;
                            string TextWorkTmpStore;
                            // This applies to results from both branches above and to texts copied
                            // unchanged. StringTrimLNChars is given 4, the length of the "<W@?"
                            // prefix.
                            if (TextWork.StartsWith("<W@?"))
                            {
                                TextWorkTmpStore = TextWork;
                                TextWork = "<W@" + VALSALOR.Tools.JF_ToolsString.StringTrimLNChars(TextWork, 4);
                                TextChangedByReplaceRefId = true;
                                TextParsingProcessInfos.Add(string.Format("I: Text with relationships converted via '<W@?' '<W@' from:[{0}] to:[{1}]", "<W" + TextWorkTmpStore, TextWork));
                            }
                            if (TextWork.Length > 1 && TextWork.Contains("$"))
                            {
                                // Two spaces are appended so the look-ahead reads at mCnt + 1 and
                                // mCnt + 2 stay inside the string up to the last real character.
                                string mStr = (TextWork + "  ");
                                string tmpResStr_lp = "";
                                int mCnt1 = (TextWork.Length - 1);
                                for (int mCnt = 0; mCnt <= mCnt1; mCnt++)
                                {
                                    string mCharAct = mStr.Substring(mCnt, 1);
                                    string mCharNext = mStr.Substring(mCnt + 1, 1);
                                    string mCharNext1 = mStr.Substring(mCnt + 2, 1);
                                    // A '$' is bracketed together with its next character unless
                                    // the character two places on is '>', which marks an already
                                    // bracketed "<$x>". Example: "A$1B" becomes "A<$1>B", and
                                    // mCnt++ skips the '1' so it is not copied twice.
                                    if ((String.Compare(mCharAct, "$", true) == 0 && String.Compare(mCharNext1, ">", true) != 0))   // Ist ein Parameter!
                                    {
                                        tmpResStr_lp = tmpResStr_lp + "<" + mStr.Substring(mCnt, 2) + ">";
                                        mCnt++;
                                    }
                                    else
                                        tmpResStr_lp = tmpResStr_lp + mCharAct;
                                }
                                TextWork = tmpResStr_lp;
                                // The result is compared with the original XML text, ignoring
                                // case. A difference left by the earlier reference steps therefore
                                // also sets the flag and logs a message here.
                                if (String.Compare(TextWork, mText_OrigXml, true) != 0)
                                {
                                    TextChangedByReplaceRefId = true;
                                    TextParsingProcessInfos.Add(string.Format("I: Text containing old symbol '$*' syntax converted to new syntax from:[{0}] to:[{1}]", mText_OrigXml, TextWork));
                                }
                            }
                            // Reads the static method, so all instances follow the same setting.
                            // AsText leaves TextWork as it is.
                            switch (TextCompairMethode)
                            {
                                case JobManager.CmdTools.CheckBox.Settings_cls.TextCompairMethod_enum.AsText:
                                    {
                                        break;
                                    }
                                case JobManager.CmdTools.CheckBox.Settings_cls.TextCompairMethod_enum.RemoveLeadingTrailingZeros:
                                    {
                                        TextWork = TextValues_forCompair_LTZerosRemove(TextWork);
                                        break;
                                    }
                            }
                            _TextValues_forCompair.Add(TextWork);
                        }
                    }
                    return _TextValues_forCompair;
                }
            }
            /// <summary>
            /// Splits the text into runs of digits and '.' separated by other characters, passes
            /// each run through LTZCleanUp and rejoins everything in order. Null gives "", and
            /// empty or one-character texts are returned unchanged.
            /// </summary>
            public string TextValues_forCompair_LTZerosRemove(string TextCur_p)
            {
                string StringIsNumeric_lp_TextPrep = TextCur_p; // "Äp01.015@W.lo.+34.up#oben";
                if (StringIsNumeric_lp_TextPrep == null)
                {
                    return "";
                }
                else if (String.Compare(StringIsNumeric_lp_TextPrep, "", true) == 0 | StringIsNumeric_lp_TextPrep.Length == 1)
                {
                    return StringIsNumeric_lp_TextPrep;
                }
                else
                {
                    List<char> StringIsNumeric_lp_CharTyp_Num = new List<char>();
                    StringIsNumeric_lp_CharTyp_Num.AddRange(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    List<char> StringIsNumeric_lp_CharTyp_Sign = new List<char>();
                    StringIsNumeric_lp_CharTyp_Sign.AddRange(new[] { '.' });
                    List<TextCharType> StringIsNumeric_lp_Data = new List<TextCharType>();
                    string StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp = "";
                    // A text shaped "<T...!...>" first has both values around '!' cleaned, and the
                    // rest of the original after the tag is appended. Tags that do not split into
                    // exactly two parts are left to the general pass below.
                    if (StringIsNumeric_lp_TextPrep.StartsWith("<T") && StringIsNumeric_lp_TextPrep.EndsWith(">")) // Parameter
                    {
                        string mFeature_String_Cur_Work1_lp_cm = VALSALOR.Tools.JF_ToolsString.StringFindNextWordBetweenWord(StringIsNumeric_lp_TextPrep, "<T", ">", 1, 0, "");
                        string[] TextWork1_lp = mFeature_String_Cur_Work1_lp_cm.Split('!');
                        if (TextWork1_lp.Length == 2)
                        {
                            StringIsNumeric_lp_TextPrep = "<T" +
                                                        LTZCleanUp(TextWork1_lp[0].TrimStart()) + //"010.304","7.654"
                                                        "!" + LTZCleanUp(TextWork1_lp[1].TrimStart()) + ">";
                            StringIsNumeric_lp_TextPrep = StringIsNumeric_lp_TextPrep + TextCur_p.Substring(Math.Min((mFeature_String_Cur_Work1_lp_cm.Length + ("<T".Length + ">".Length)), TextCur_p.Length));
                        }
                    }
                    // Every character is classed as Num (digit), Sign ('.') or NonNum. The text is
                    // non-empty here, so the entry at Count - 1 exists and is flagged as last,
                    // which makes a run at the end of the text still get flushed.
                    string mStr = StringIsNumeric_lp_TextPrep;
                    for (int mCnt = 0; mCnt < mStr.Length; mCnt++)
                    {
                        char mChr = mStr[mCnt];
                        var mPrepText = new TextCharType();
                        mPrepText.CharVal = mChr;
                        mPrepText.isCharType = TextCharType.CharType_enum.NonNum;
                        if (StringIsNumeric_lp_CharTyp_Num.Contains(mChr))
                            mPrepText.isCharType = TextCharType.CharType_enum.Num;
                        if (StringIsNumeric_lp_CharTyp_Sign.Contains(mChr))
                            mPrepText.isCharType = TextCharType.CharType_enum.Sign;
                        mPrepText.isLast = false;
                        StringIsNumeric_lp_Data.Add(mPrepText);
                    }
                    StringIsNumeric_lp_Data[StringIsNumeric_lp_Data.Count - 1].isLast = true;
                    string StringIsNumeric_Num_lp = "";
                    var mCnt1 = StringIsNumeric_lp_Data.Count - 1;
                    // Digits and dots accumulate until a NonNum character or the end of the text.
                    // The run is then cleaned, and the NonNum character is appended after it.
                    // Example: "P010.50x" collects "010.50" at 'x', LTZCleanUp gives "10.5", and
                    // the result is "P10.5x". A run such as "1.2.3" does not parse and stays as it
                    // is.
                    for (int mCnt = 0; mCnt <= mCnt1; mCnt++)
                    {
                        var mChr = StringIsNumeric_lp_Data[mCnt];
                        bool DoProcNonNum_lp = false;
                        if (mChr.isCharType != TextCharType.CharType_enum.NonNum)
                        {
                            StringIsNumeric_Num_lp = StringIsNumeric_Num_lp + mChr.CharVal;
                        }
                        else
                        {
                            DoProcNonNum_lp = true;
                        }
                        if ((DoProcNonNum_lp == true) | (mChr.isLast == true))
                        {
                            if (StringIsNumeric_Num_lp.Length > 0)
                            {
                                StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp = StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp + LTZCleanUp(StringIsNumeric_Num_lp);
                                StringIsNumeric_Num_lp = "";
                            }
                            if (DoProcNonNum_lp == true)
                            {
                                StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp = StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp + mChr.CharVal;
                            }
                        }
                    }
                    // A message is logged only when the result differs ignoring case. The
                    // comparison uses the argument, not the rebuilt "<T" form.
                    if (String.Compare(TextCur_p, StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp, true) != 0)
                    {
                        TextParsingProcessInfos.Add(string.Format("LTZeros processed form:[{0}] to:[{1}]", TextCur_p, StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp));
                    }
                    return StringIsNumeric_lp_NumPart_o_NonNumPart_as_String_lp;
                }
            }
            /// <summary>
            /// Holds one character under leading/trailing zero processing, together with its class
            /// and whether it is the last one. ToString formats all three for display.
            /// </summary>
            public class TextCharType
            {
                public enum CharType_enum { NonNum, Num, Sign };
                private char _CharVal;
                public char CharVal { get { return _CharVal; } set { _CharVal = value; } }
                private TextCharType.CharType_enum _isCharType;
                public CharType_enum isCharType { get { return _isCharType; } set { _isCharType = value; } }
                private bool _isLast;
                public bool isLast { get { return _isLast; } set { _isLast = value; } }
                public override string ToString()
                {
                    return string.Format("Chr:[{0}] Type:[{1}] isLast:[{2}]", CharVal, isCharType.ToString(), isLast);
                }
            }

            /// <summary>
            /// The text is read and written with the invariant culture, whose decimal separator is
            /// '.', e.g. "010.304" to "10.304" and "7.6540" to "7.654". Non-numeric input, and any
            /// exception, returns the input unchanged.
            /// </summary>
            public string LTZCleanUp(string ConVertMeToDblTostr_p)
            {
                try
                {
                    // NumberStyles.Float accepts surrounding white space, a leading sign, a
                    // decimal point and an exponent, but no thousands separator, so "1,5" comes
                    // back unchanged. A long digit run such as "12345678901234567890" exceeds
                    // double precision and comes back in exponent notation.
                    if (double.TryParse(ConVertMeToDblTostr_p, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mWork_lp))
                    {
                        return mWork_lp.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        return ConVertMeToDblTostr_p;
                    }
                }
                catch (Exception ex)
                {
                    return ConVertMeToDblTostr_p;
                }
            }
            private List<string> _TextParsingProcessInfos = null;
            /// <summary>
            /// The default method for the whole class is RemoveLeadingTrailingZeros. Because it is
            /// static, setting TextCompairMethode changes it for every instance.
            /// </summary>
            private static Settings_cls.TextCompairMethod_enum TextCompairMethode_lp = Settings_cls.TextCompairMethod_enum.RemoveLeadingTrailingZeros;
            public List<string> TextParsingProcessInfos { get { return _TextParsingProcessInfos; } set { _TextParsingProcessInfos = value; } }
            /// <summary>
            /// Joins the collected messages with "#;#", or returns "" when the list is null.
            /// </summary>
            public string TextParsingProcessInfos_as_String
            {
                get
                {
                    if (TextParsingProcessInfos == null)
                        return "";
                    else
                        return VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(TextParsingProcessInfos, "#;#");
                }
            }
            public override string ToString()
            {
                return string.Format("{0} // Res_Processed:{1}", TextValues_OrigXml_as_String_forPrint(), Res_Processed);
            }
            /// <summary>
            /// Exposed without a setter. The constructors set it to an empty list.
            /// </summary>
            [XmlIgnore]
            public List<double> TextValuesAsDouble { get { return _TextValueAsDouble_lp; } }

            /// <summary>
            /// Both operators pass the class-wide TextCompairMethode to OperatorCompareIsEqual.
            /// </summary>
            public static bool operator ==(Texts_cls Texts1_Obj_p, Texts_cls Texts2_Obj_p)
            {
                return OperatorCompareIsEqual(Texts1_Obj_p, Texts2_Obj_p, TextCompairMethode);
            }
            public static bool operator !=(Texts_cls Texts1_Obj_p, Texts_cls Texts2_Obj_p)
            {
                return !OperatorCompareIsEqual(Texts1_Obj_p, Texts2_Obj_p, TextCompairMethode);
            }
            public static bool OperatorCompareIsEqual(Texts_cls Texts1_Obj_p, Texts_cls Texts2_Obj_p, Settings_cls.TextCompairMethod_enum TextCompairMethode)
            {
                switch (TextCompairMethode)
                {
                    case JobManager.CmdTools.CheckBox.Settings_cls.TextCompairMethod_enum.AsText:
                        {
                            break;
                        }
                    case JobManager.CmdTools.CheckBox.Settings_cls.TextCompairMethod_enum.RemoveLeadingTrailingZeros:
                        {
                            break;
                        }
                }
                return true;
            }
            public static Settings_cls.TextCompairMethod_enum TextCompairMethode
            {
                get
                {
                    return TextCompairMethode_lp;
                }
                set
                {
                    TextCompairMethode_lp = value;
                }
            }
            private List<double> _TextValueAsDouble_lp = null;
            private List<string> _TextValues_forCompair = null;
            /// <summary>
            /// Empty-Const
            /// </summary>
            public Texts_cls()
            {
                this.Res_Processed = false;
                this.Res_Ok = false;
                this.TextValues_OrigXml = new List<string>();
                this.TextChangedByReplaceRefId = false;
                this.TextParsingProcessInfos = new List<string>();
                this._TextValueAsDouble_lp = new List<double>();
            }

            /// <summary>
            /// Texts_Mstr_Const
            /// </summary>
            public Texts_cls(string TextValue)
            {
                this.Res_Processed = false;
                this.Res_Ok = false;
                this.TextValues_OrigXml = new List<string>();
                this.TextChangedByReplaceRefId = false;
                this.TextParsingProcessInfos = new List<string>();
                this._TextValueAsDouble_lp = new List<double>();
                this.TextValues_OrigXml.Add(TextValue);
            }
        }
    }
}
