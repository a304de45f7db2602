/*
 * Holds one checker's identity and result values as plain mutable properties, with no validation
 * or computation except in the Code setter, which derives three table names from the code string.
 * Instances start with every string empty, every number zero and JobMgrStatus set to pass, so no
 * field reads as null unless a caller assigns one. Callers set Code before reading
 * status_tableName, totalSetCount_tableName or maxError_tableName, because those names stay empty
 * until Code is assigned.
 */
using JobManager.CmdTools;

namespace JobManager.CmdTools
{
    public class CadiqChecker_cls
    {
        private string _CadiqName;  
        private string _Label;
        private string _Level;
        private string _Status;
        
        // Cadiq results
        private string code_lp;
        private string _Name;
        private double _Time;
        private string _Units;
        private int _Hot;
        private int _Warm;
        private int _CadiqError;
        private int _Total;
        private string _Extreme;
        private CadiqStatusEnum _JobMgrStatus;

        /// <summary>
        /// These three names are derived from Code but also have public setters, so a direct
        /// assignment overrides the derived name until Code is set again.
        /// </summary>
        private string _status_tableName;
        private string _maxError_tableName;
        private string _totalSetCount_tableName;
        

        /// <summary>
        /// Leaves every field in a known non-null state; JobMgrStatus begins as pass, so a checker
        /// whose results are never filled in still reads as passing.
        /// </summary>
        public CadiqChecker_cls()
        {
           
            _CadiqName = "";
            _Label = "";
            _Level = "";
            _Status = "";
            code_lp = "";
            _Name = "";
            _Time = 0;
            _Units = "";
            _Hot = 0;
            _Warm = 0;
            _CadiqError = 0;
            _Total = 0;
            _Extreme = "";
            _JobMgrStatus = CadiqStatusEnum.pass;
            _status_tableName = "";
            _maxError_tableName = "";
            _totalSetCount_tableName = "";
        }

        

        public string CadiqName
        {
            get
            {
                return _CadiqName;
            }

            set
            {
                _CadiqName = value;
            }
        }
        // Cadiq results
        public string Label
        {
            get
            {
                return _Label;
            }

            set
            {
                _Label = value;
            }
        }
        public string Level
        {
            get
            {
                return _Level;
            }

            set
            {
                _Level = value;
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
        public string Code
        {
            get
            {
                return code_lp;
            }

            // Rebuilds all three table names on every assignment, each as the code plus a fixed
            // suffix: setting Code to "ABC" yields "ABC_Status", "ABC_Count" and "ABC_Max". A null
            // value formats as an empty string, giving "_Status", "_Count" and "_Max", while Code
            // itself returns null.
            set
            {
                status_tableName = string.Format("{0}_Status", value);
                totalSetCount_tableName = string.Format("{0}_Count", value);
                maxError_tableName = string.Format("{0}_Max", value);
                code_lp = value;
            }
        }
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public double Time
        {
           get
            {
                return _Time;
            }
            set
            {
                _Time = value;
            }
        }

        public string Units
        {
            get
            {
                return _Units;
            }
            set
            {
                _Units = value;
            }
        }
        /// <summary>
        /// Time and the four counts are stored exactly as given, with no range check; nothing here
        /// keeps Total in step with Hot, Warm or CadiqError.
        /// </summary>
        public int Hot
        {
            get
            {
                return _Hot;
            }
            set
            {
                _Hot = value;
            }
        }

        public int Warm
        {
            get
            {
                return _Warm;
            }
            set
            {
                _Warm = value;
            }
        }

        public int CadiqError
        {
            get
            {
                return _CadiqError;
            }
            set
            {
                _CadiqError = value;
            }
        }

        public int Total
        {
            get
            {
                return _Total;
            }
            set
            {
                _Total = value;
            }
        }

        public string Extreme
        {
            get
            {
                return _Extreme;
            }
            set
            {
                _Extreme = value;
            }
        }

        /// <summary>
        /// Kept apart from the string Status property; the class never derives one from the other,
        /// so callers set each themselves.
        /// </summary>
        public CadiqStatusEnum JobMgrStatus
        {
            get
            {
                return _JobMgrStatus;
            }

            set
            {
                _JobMgrStatus = value;
            }
        }

        public string status_tableName
        {
            get
            {
                return _status_tableName;
            }

            set
            {
                _status_tableName = value;
            }
        }

        public string maxError_tableName
        {
            get
            {
                return _maxError_tableName;
            }

            set
            {
                _maxError_tableName = value;
            }
        }

        public string totalSetCount_tableName
        {
            get
            {
                return _totalSetCount_tableName;
            }

            set
            {
                _totalSetCount_tableName = value;
            }
        }

    }

}
