/*
 * Holds one section of text: a name, start and end flags, the text both as a builder and as a line
 * list, and start and end times. Every member is a public get/set with no checks.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JobManager.CmdTools
{
    public class NxSysLogSection_cls
    {

        /// <summary>
        /// Strings and collections start empty, so callers can append right away. StartDate and
        /// EndDate keep DateTime.MinValue until they are set.
        /// </summary>
        public NxSysLogSection_cls()
        {
            cliName = "";
            hasStart = false;
            hasEnd = false;
            // Text and TextLines are separate objects, and nothing here keeps them in step.
            Text = new StringBuilder();
            TextLines = new List<string>();
        }

        private string _cliName;
        public string cliName
        {
            get { return _cliName; }
            set { _cliName = value; }
        }

        private bool _hasStart;
        public bool hasStart
        {
            get { return _hasStart; }
            set { _hasStart = value; }
        }

        private bool _hasEnd;
        public bool hasEnd
        {
            get { return _hasEnd; }
            set { _hasEnd = value; }
        }

        private StringBuilder _Text;
        public StringBuilder Text
        {
            get { return _Text; }
            set { _Text = value; }
        }


        private List<string> _TextLines;
        public List<string> TextLines
        {
            get { return _TextLines; }
            set { _TextLines = value; }
        }


        private DateTime  _StartDate;
        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        private DateTime  _EndDate;
        public DateTime EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }




    }
}
