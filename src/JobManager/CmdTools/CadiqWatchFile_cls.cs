/*
 * Holds the result of one watch file: the IqwFileExists flag, a list of levels, and run-wide
 * status, timing and LogFileException values. The constructor fixes the type and gives the status
 * strings and LogFileException the placeholder "na", so a value that was never filled in can be
 * told apart from one set to an empty string. Levels starts as an empty list that callers fill in
 * place.
 */
using System;
using System.Collections.Generic;
using JobManager.CmdTools;

namespace JobManager.CmdTools
{

    public class CadiqWatchFile_cls
    {

        private bool _IqwFileExists;
        private List<CadiqLevel_cls> _Levels;  
        private CadiqWatchFileTypeEnum _Type;
        
        // Cadiq results
        private double _CommandTime;
        private string _Status;
        private string _StatusExit;
        private string _StatusPercent;
        private double _ExecTime;
        private string _LogFileException;
        private string _WatchFile_DPNE;

        /// <summary>
        /// IqwFileExists, Levels and Type are assigned through their properties rather than their
        /// fields; those setters only store the value, so the effect is the same.
        /// </summary>
        public CadiqWatchFile_cls(CadiqWatchFileTypeEnum CadiqWatchFileType_p)
        {   
            IqwFileExists = false;
            Levels = new List<CadiqLevel_cls>();
            _CommandTime = 0;
            _Status = "na";
            _StatusExit = "na";
            _StatusPercent = "na";
            _ExecTime = 0;
            _LogFileException = "na";
            _WatchFile_DPNE = "";
            // Type is the only value taken from the caller, and its public setter lets it be
            // changed after construction.
            Type = CadiqWatchFileType_p;
        }

        public bool IqwFileExists
        {
            get
            {
                return _IqwFileExists;
            }

            set
            {
                _IqwFileExists = value;
            }
        }

        /// <summary>
        /// Returns the live list, so callers add levels directly; assigning through the setter
        /// replaces the list, and null is accepted.
        /// </summary>
        public List<CadiqLevel_cls> Levels
        {
            get
            {
                return _Levels;
            }

            set
            {
                _Levels = value;
            }
        }

        public CadiqWatchFileTypeEnum Type
        {
            get
            {
                return _Type;
            }

            set
            {
                _Type = value;
            }
        }
        // Cadiq results
        public double CommandTime
        {
            get
            {
                return _CommandTime;
            }

            set
            {
                _CommandTime = value;
            }
        }
        public string Status
        {
            get
            {
                return _Status;
            }

            set
            {
                _Status = value;
            }
        }
        public string StatusExit
        {
            get
            {
                return _StatusExit;
            }

            set
            {
                _StatusExit = value;
            }
        }
        public string StatusPercent
        {
            get
            {
                return _StatusPercent;
            }

            set
            {
                _StatusPercent = value;
            }
        }
        public double ExecTime
        {
            get
            {
                return _ExecTime;
            }

            set
            {
                _ExecTime = value;
            }
        }
        public string LogFileException
        {
            get
            {
                return _LogFileException;
            }

            set
            {
                _LogFileException = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, unlike the "na" placeholder used by the other string fields,
        /// so a check for an unset value must test for empty here.
        /// </summary>
        public string WatchFile_DPNE
        {
            get
            {
                return _WatchFile_DPNE;
            }

            set
            {
                _WatchFile_DPNE = value;
            }
        }

    }

}
