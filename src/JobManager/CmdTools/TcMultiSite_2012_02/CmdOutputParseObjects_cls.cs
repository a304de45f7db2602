/*
 * Builds a fixed list of output-parsing rules, each bundling a short name and a search text with a
 * result code, an error message and a mail flag. The constructor fills the list once, and the list
 * is exposed through a settable property.
 */
using System.Collections.Generic;

namespace JobManager.CmdTools.TcMultiSite_2012_02
{
    /// <summary>
    /// Constructing an instance is enough to get the rules; assigning a new
    /// CmdOutputParseObject_list drops them.
    /// </summary>
    class CmdOutputParseObjects_cls
    {
        private List<CmdOutputParseObject_cls> _CmdOutputParseObject_list = new List<CmdOutputParseObject_cls>();
        public List<CmdOutputParseObject_cls> CmdOutputParseObject_list
        {
            get { return _CmdOutputParseObject_list; }
            set { _CmdOutputParseObject_list = value; }
        }


        public CmdOutputParseObjects_cls()
        {
            createObjectsAndAddToList();
        }



        /// <summary>
        /// Registers one rule: an IDSM connection failure text mapped to code "DS-Err01" with mail
        /// on error enabled. Further rules would be added here in the same way.
        /// </summary>
        private void createObjectsAndAddToList()
        {
            //Error in DataSync
            var cmdOutputParseObject_IDSM_Connect_Err_01 = 
                new CmdOutputParseObject_cls(
                    "IDSMConnectError", 
                    "The IDSM connection to site Sample Site A on host tcserver01.example failed", 
                    "DS-Err01", 
                    "Err: IDSM Connect Failure",
                    true);
            CmdOutputParseObject_list.Add(cmdOutputParseObject_IDSM_Connect_Err_01);
        }
    }

    /// <summary>
    /// Plain holder for one rule; the constructor sets all five values, and each stays writable
    /// afterwards.
    /// </summary>
    class CmdOutputParseObject_cls
    {
        private string _ShortName;
        private string _SearchKey;
        private string _ErrorResultCode;
        private string _ErrorMsg;
        private bool _SendMailOnError;

        public CmdOutputParseObject_cls(string shortName, string searchKey, string errorResultCode, string errorMsg, bool sendMailOnError)
        {
            ShortName = shortName;
            SearchKey = searchKey;
            ErrorResultCode = errorResultCode;
            SendMailOnError = sendMailOnError;
            ErrorMsg = errorMsg;
        }

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        public string SearchKey
        {
            get { return _SearchKey; }
            set { _SearchKey = value; }
        }

        public string ErrorResultCode
        {
            get { return _ErrorResultCode; }
            set { _ErrorResultCode = value; }
        }

        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

        public bool SendMailOnError
        {
            get { return _SendMailOnError; }
            set { _SendMailOnError = value; }
        }
    }
}
