/*
 * Groups the checkers of one level with that level's name, color, time and counts, as a plain
 * container with no logic of its own. The level's Hot, Warm, CadiqError and Total are separate
 * fields rather than sums over CadiqCheckers, so a caller that fills the list must also set these
 * totals itself.
 */
using System.Collections.Generic;
using JobManager.CmdTools;

namespace JobManager.CmdTools
{
    public class CadiqLevel_cls
    {

        private string _Level;  
        private string _Name;
        /// <summary>
        /// The constructor does not set this, so it starts as default(Color), which equals
        /// Color.Empty, until a caller assigns one.
        /// </summary>
        private System.Drawing.Color _Color;
        private double _Time;
        private int _Hot;
        private int _Warm;
        private int _CadiqError;
        private int _Total;
        private List<CadiqChecker_cls> _CadiqCheckers;
       

        private CadiqStatusEnum _JobMgrStatus;
        

        public CadiqLevel_cls()
        {
           
            _Level = "";
            _Name = "";
            _Time = 0;
            _Hot = 0;
            _Warm = 0;
            _CadiqError = 0;
            _Total = 0;
            // Each instance gets its own empty list, so CadiqCheckers is not null unless a caller
            // assigns null through the setter.
            _CadiqCheckers = new List<CadiqChecker_cls>();
            _JobMgrStatus = CadiqStatusEnum.pass;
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
        public System.Drawing.Color Color
        {
            get
            {
                return _Color;
            }

            set
            {
                _Color = value;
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



        /// <summary>
        /// Returns the live list rather than a copy, so callers add checkers straight into it; the
        /// setter swaps the whole list reference.
        /// </summary>
        public List<CadiqChecker_cls> CadiqCheckers
        {
            get
            {
                return _CadiqCheckers;
            }

            set
            {
                _CadiqCheckers = value;
            }
        }

        

        /// <summary>
        /// Starts as pass and is never recalculated here from the JobMgrStatus values of the
        /// checkers in the list.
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

    }

}
