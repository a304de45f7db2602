using System;
using System.Data;
using System.Text;
using System.Xml.Serialization;

namespace VALSALOR.Tools
{
    /// <summary>
    /// The result of a tool call. The callers read it as "everything ok" unless an error was
    /// raised (ErrUp, ErrMsg, ErrMsg_enum), an exception was stored (Ex, ExUp) or a result code
    /// other than 0 was set. Result and exit messages collect text for the job log; the Return*
    /// members carry the values the call hands back.
    /// </summary>
    public class JF_Return_cls
    {
        private bool _ErrUp;
        private bool _ExUp;
        private Exception _Ex;
        private string _ErrMsg;
        private JF_ErrHandler_cls.Appl_ErrMsg_Enum _ErrMsg_enum;
        private string _ExMsg;
        private int _ResultCode;
        private string _ResultCodeAsString;
        private string _ResultMsg;
        private string _ResultMsgLast;
        private string _ExitMsg;

        public JF_Return_cls()
        {
            DurationStopWatch = new JF_Stopwatch_cls("Duration");
            ResetToDefaultValues();
        }

        /// <summary>
        /// Starts with the given state: false gives a result that is not ok until it is reset,
        /// e.g. a load result before anything was loaded.
        /// </summary>
        public JF_Return_cls(bool ResultIsEverythingOk_p) : this()
        {
            ErrUp = !ResultIsEverythingOk_p;
        }

        #region reset

        /// <summary>
        /// Clears the error state (flags, messages, exception, code); result messages and return
        /// values stay.
        /// </summary>
        public void ResetResultValuesToOk()
        {
            _ErrUp = false;
            _ExUp = false;
            _Ex = null;
            _ErrMsg = "";
            _ExMsg = "";
            _ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0000_NoErrorUp;
            ResultCode = 0;
        }

        public void ResetToDefaultValues()
        {
            ResetResultValuesToOk();
            _ResultMsg = "";
            _ResultMsgLast = "";
            _ExitMsg = "";
            ResultHasWarning = false;
            ResultBol = false;
            ReturnBol = false;
            ReturnString = "";
            ReturnLong = 0;
            ReturnDataTable = null;
            ReturnDataSet = null;
            ReturnDataRow = null;
        }

        #endregion

        #region state

        /// <summary>
        /// True while no error, no exception and no result code other than "0" (or empty) is set.
        /// </summary>
        public bool ResultIsEverythingOk
        {
            get
            {
                return !ErrUp && !ExUp && (string.IsNullOrEmpty(_ResultCodeAsString) || _ResultCodeAsString == "0");
            }
        }

        public bool ErrUp
        {
            get { return _ErrUp; }
            set { _ErrUp = value; }
        }

        /// <summary>
        /// Setting a text raises the error flag; an empty text leaves the flag as it is.
        /// </summary>
        public string ErrMsg
        {
            get { return _ErrMsg; }
            set
            {
                _ErrMsg = value ?? "";
                if (_ErrMsg != "")
                {
                    _ErrUp = true;
                }
            }
        }

        /// <summary>
        /// Setting a code other than err0000_NoErrorUp raises the error flag.
        /// </summary>
        public JF_ErrHandler_cls.Appl_ErrMsg_Enum ErrMsg_enum
        {
            get { return _ErrMsg_enum; }
            set
            {
                _ErrMsg_enum = value;
                if (value != JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0000_NoErrorUp)
                {
                    _ErrUp = true;
                }
            }
        }

        public bool ExUp
        {
            get { return _ExUp; }
            set { _ExUp = value; }
        }

        /// <summary>
        /// Storing an exception raises ExUp; storing null clears it.
        /// </summary>
        [XmlIgnore]
        public Exception Ex
        {
            get { return _Ex; }
            set
            {
                _Ex = value;
                _ExUp = value != null;
            }
        }

        /// <summary>
        /// What was being done when the exception came, e.g. "reading XML File:...".
        /// </summary>
        public string ExMsg
        {
            get { return _ExMsg; }
            set { _ExMsg = value ?? ""; }
        }

        public bool ResultHasWarning { get; set; }

        /// <summary>
        /// The numeric result code; 0 is ok. A text code that is not a number reads as -1.
        /// </summary>
        public int ResultCode
        {
            get { return _ResultCode; }
            set
            {
                _ResultCode = value;
                _ResultCodeAsString = value.ToString();
            }
        }

        /// <summary>
        /// The result code as text, e.g. "0" or "CBTif-101"; "0" and "" are ok.
        /// </summary>
        public string ResultCodeAsString
        {
            get { return _ResultCodeAsString; }
            set
            {
                _ResultCodeAsString = value ?? "";
                int code_l;
                if (int.TryParse(_ResultCodeAsString, out code_l))
                {
                    _ResultCode = code_l;
                }
                else
                {
                    _ResultCode = _ResultCodeAsString == "" ? 0 : -1;
                }
            }
        }

        #endregion

        #region messages

        public string ResultMsg
        {
            get { return _ResultMsg; }
            set { _ResultMsg = value ?? ""; }
        }

        /// <summary>
        /// The text given to the last ResultMsgAdd.
        /// </summary>
        public string ResultMsgLast
        {
            get { return _ResultMsgLast; }
        }

        /// <summary>
        /// Appends a text to ResultMsg; the separator goes only between texts.
        /// </summary>
        public void ResultMsgAdd(string Msg_p, string Separator_p = "\r\n")
        {
            _ResultMsgLast = Msg_p ?? "";
            if (_ResultMsg == "")
            {
                _ResultMsg = _ResultMsgLast;
            }
            else
            {
                _ResultMsg = _ResultMsg + (Separator_p ?? "") + _ResultMsgLast;
            }
        }

        /// <summary>
        /// The result message followed by the error and the exception parts, as far as they
        /// are set: the text a caller logs or shows for this result.
        /// </summary>
        public string ResultMsgEvaluate
        {
            get
            {
                var SB = new StringBuilder(ResultMsg);
                if (ErrUp)
                {
                    if (SB.Length > 0)
                    {
                        SB.Append(" ");
                    }
                    SB.Append(JF_ErrHandler_cls.MyAppl_ErrToStr(ErrMsg_enum, ErrMsg));
                }
                if (ExUp)
                {
                    if (SB.Length > 0)
                    {
                        SB.Append(" ");
                    }
                    SB.Append("--- Ex:");
                    if (ExMsg != "")
                    {
                        SB.Append(" [" + ExMsg + "]");
                    }
                    if (Ex != null)
                    {
                        SB.Append(" " + Ex.Message);
                    }
                }
                return SB.ToString();
            }
        }

        /// <summary>
        /// A message kept for the caller's exit/debug output, e.g. the SQL text that ran.
        /// </summary>
        public string ExitMsg
        {
            get { return _ExitMsg; }
            set { _ExitMsg = value ?? ""; }
        }

        public bool ExitMsgExist
        {
            get { return !string.IsNullOrEmpty(_ExitMsg); }
        }

        #endregion

        #region return values

        public bool ResultBol { get; set; }

        public bool ReturnBol { get; set; }

        public string ReturnString { get; set; }

        public long ReturnLong { get; set; }

        public DataTable ReturnDataTable { get; set; }

        public DataSet ReturnDataSet { get; set; }

        [XmlIgnore]
        public DataRow ReturnDataRow { get; set; }

        /// <summary>
        /// Times the call that fills this result (StartReset/Stop, TimeUsed_str).
        /// </summary>
        [XmlIgnore]
        public JF_Stopwatch_cls DurationStopWatch { get; }

        #endregion
    }
}
