/*
 * Describes one result record: where it came from, a code, short and detailed messages, a link, a
 * warning value, a note and a timestamp. The constructor calls ResetToDefaultValues, so a new
 * instance and a reset instance start in the same state. All properties are plain get/set with no
 * checks.
 */
using System;

namespace JobManager.CmdTools
{
    public class ObjectResult_cls
    {

        public ObjectResult_cls()
        {
            ResetToDefaultValues();
        }


        /// <summary>
        /// Sets each property again. Strings become empty, except ResultCode, which becomes "0".
        /// ResultHasWaring becomes -1, and ResultDateTime takes the local time of the call. Calling
        /// this on an existing object also replaces its original timestamp.
        /// </summary>
        public void ResetToDefaultValues()
        {
            //string 
            SourceAction = "";
            
            //string 
            SourceType = "";

            //string
            ProcessPrgUsedVer = "";

            
            //string  
            ResultTargetKey = "";
            
            //string 
            ResultCode = "0";
            
            //string 
            ResultMsg = "";
            
            //string 
            ResultMsgDetailed = "";
            
            //string 
            ResultLink = "";
            
            //int
            ResultHasWaring = -1;

            //string  
            ResultNote = "";

            //Date 
            ResultDateTime = System.DateTime.Now;
        }

        private string _SourceAction;
        public string SourceAction
        {
            get { return _SourceAction; }
            set { _SourceAction = value; }
        }

        private string _SourceType;
        public string SourceType
        {
            get { return _SourceType; }
            set { _SourceType = value; }
        }

        private string _ProcessPrgUsedVer;
        public string ProcessPrgUsedVer
        {
            get { return _ProcessPrgUsedVer; }
            set { _ProcessPrgUsedVer = value; }
        }



        private string _ResultTargetKey;
        public string ResultTargetKey
        {
            get { return _ResultTargetKey; }
            set { _ResultTargetKey = value; }
        }

        /// <summary>
        /// Stored as text, so callers compare it as a string. The reset value is "0", not an empty
        /// string.
        /// </summary>
        private string _ResultCode;
        public string ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        private string _ResultMsg;
        public string ResultMsg
        {
            get { return _ResultMsg; }
            set { _ResultMsg = value; }
        }

        private string _ResultMsgDetailed;
        public string ResultMsgDetailed
        {
            get { return _ResultMsgDetailed; }
            set { _ResultMsgDetailed = value; }
        }


        private string _ResultLink;
        public string ResultLink
        {
            get { return _ResultLink; }
            set { _ResultLink = value; }
        }


        /// <summary>
        /// This is an int, not a bool, and its reset value is -1.
        /// </summary>
        private int _ResultHasWaring ;
        public int ResultHasWaring
        {
            get { return _ResultHasWaring; }
            set { _ResultHasWaring = value; }
        }

        private string _ResultNote;
        public string ResultNote
        {
            get { return _ResultNote; }
            set { _ResultNote = value; }
        }

        /// <summary>
        /// Holds the time of construction or the last reset, unless a caller sets it.
        /// </summary>
        private DateTime _ResultDateTime;
        public DateTime ResultDateTime
        {
            get { return _ResultDateTime; }
            set { _ResultDateTime = value; }
        }


    }
}
