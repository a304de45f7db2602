/*
 * Holds a file name and two integer counts, LevelsN and ComponentsN, which the constructor sets
 * and read-write properties expose. The class keeps no other state and does not check any of the
 * values.
 */
using System;
using System.Management;

namespace JobManager.CmdTools
{
    public class CYRETIXCache_cls
    {
        string _FileName = "";
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        int _LevelsN = 0;
        public int LevelsN
        {
            get { return _LevelsN; }
            set { _LevelsN = value; }
        }
        int _ComponentsN = 0;
        public int ComponentsN
        {
            get { return _ComponentsN; }
            set { _ComponentsN = value; }
        }

        public CYRETIXCache_cls(String FileName_p, int LevelsN_p, int ComponentsN_p) // ctor
        {
            this.FileName = FileName_p;
            this.LevelsN = LevelsN_p;
            this.ComponentsN = ComponentsN_p;
        }

    }       // public class CYRETIXCache_cls

}
