using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.Tools
{
    public class JF_ToolsList
    {
        public JF_ToolsList() { }

        /// <summary>
        /// Appends each item followed by the separator, then cuts off the final separator, so
        /// ["a","b"] with ", " gives "a, b". A null or empty list returns "". With a non-empty
        /// list, a null separator fails when its Length is read.
        /// </summary>
        public static string ListOfStringAsString(List<string> StringList, string SepString)
        {
            string ListOfStringAsString_R = "";
            if (StringList != null && StringList.Count > 0)
            {
                foreach (string _str in StringList)
                {
                    ListOfStringAsString_R = ListOfStringAsString_R + _str + SepString;
                }
                ListOfStringAsString_R = ListOfStringAsString_R.Substring(0, ListOfStringAsString_R.Length - SepString.Length);
            }
            return ListOfStringAsString_R;
        }
        public class INC_cls
        {
            /// <summary>
            /// The current position is a public field, changed directly or through Iincr, and it is
            /// not checked against N.
            /// </summary>
            public int I;

            private int N_lp;
            /// <summary>
            /// Holds the width of N's decimal text and is refreshed only when N changes value. N
            /// starts at 0 and resetting it to 0 is not a change, so the width stays 0 until N is
            /// first set to another value.
            /// </summary>
            private int NStrLength_lp;
            private int _N_Ok;
            private int _N_WRN;
            private int _N_ERR;

            public INC_cls()
            {
                ResetToDefaultValue();
            }

            public INC_cls(int N_p)
            {
                ResetToDefaultValue();
                N = N_p;
            }

            public INC_cls(int N_p, int I_p)
            {
                ResetToDefaultValue();
                N = N_p;
                I = I_p;
            }

            public void ResetToDefaultValue()
            {
                I = 0;
                N = 0;
            }

            public int N
            {
                get
                {
                    return N_lp;
                }

                set
                {
                    if (N_lp != value)
                    {
                        NStrLength_lp = value.ToString().Length;
                    }

                    N_lp = value;
                }
            }

            public void Iincr(int Iincr_P = 1)
            {
                I += Iincr_P;
            }

            public int N_Ok
            {
                get
                {
                    return _N_Ok;
                }
                set
                {
                    _N_Ok = value;
                }
            }
            public int N_WRN
            {
                get
                {
                    return _N_WRN;
                }
                set
                {
                    _N_WRN = value;
                }
            }

            public int N_ERR
            {
                get
                {
                    return _N_ERR;
                }
                set
                {
                    _N_ERR = value;
                }
            }
            public string StatMsg(char Brakets_L_p)
            {
                return StatMsg(Brakets_L_p, false);
            }
            public string StatMsg(bool PercentagesInfo_p)
            {
                return StatMsg('(', PercentagesInfo_p);
            }
            public string StatMsg()
            {
                return StatMsg('(', false);
            }
            public string StatMsg(char Brakets_L_p, bool PercentagesInfo_p)
            {
                char Brakets_R = '\0';

                switch (Brakets_L_p)
                {
                    case '(':

                    {
                        Brakets_R = ')';
                        break;
                    }
                    case '{':

                    {
                        Brakets_R = '}';
                        break;
                    }
                    case '[':

                    {
                        Brakets_R = ']';
                        break;
                    }
                    case '\'':

                    {
                        Brakets_R = '\'';
                        break;
                    }
                    case '"':

                    {
                        Brakets_R = '"';
                        break;
                    }

                    default:
                        {
                            Brakets_L_p = '\0';
                            Brakets_R = '\0';
                            break;
                        }
                }
                string StatMsg_R = Conversions.ToString(Brakets_L_p);
                StatMsg_R = StatMsg_R + I.ToString().PadLeft(NStrLength_lp) + "/";
                StatMsg_R += N.ToString().PadLeft(NStrLength_lp);
                if (PercentagesInfo_p)
                {
                    // N is cast to double, so an N of 0 yields infinity or NaN in the text rather
                    // than an exception. The decimal separator follows the current culture.
                    StatMsg_R = StatMsg_R + string.Format("/{0,5:F1}%", I / (double)N * 100.0);
                }
                StatMsg_R += Conversions.ToString(Brakets_R);
                return StatMsg_R;
            }
            /// <summary>
            /// Same as StatMsg() with round brackets and no percentage.
            /// </summary>
            public override string ToString()
            {
                return StatMsg();
            }
        }
    }
}
