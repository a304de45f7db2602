/*
 * Holds one saved set of object filter conditions together with who saved it, where and when. A
 * one-line Overview text is derived whenever conditions are assigned. Properties marked XmlIgnore
 * are not written to XML; a loader fills them after reading a file, including the source path and
 * an optional display formatter.
 */
using System;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using System.IO;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;

namespace VALSALOR.PlmJobManager.JobServer.ObjectFiltering
{
    public class ObjectFilterStore
    {
        private string _Overview;
        private DateTime _SaveDate;
        private string _SavedByUser;
        private string _SavedOnComputername;
        private int _IndexNumber;
        private string _RestoredFromDPNE;
        private Func<ObjectFilterStore, string> _ToStringFormatFunc;

        public ObjectFilterStore()
        {
            // Each new instance, including one created during XML deserialization, starts with the
            // current local time until SaveDate is assigned.
            SaveDate = DateAndTime.Now;
        }

        public string Overview
        {
            get { return _Overview; }
            set { _Overview = value; }
        }

        public DateTime SaveDate
        {
            get { return _SaveDate; }
            set { _SaveDate = value; }
        }

        public string SavedByUser
        {
            get { return _SavedByUser; }
            set { _SavedByUser = value; }
        }

        public string SavedOnComputername
        {
            get { return _SavedOnComputername; }
            set { _SavedOnComputername = value; }
        }

        [XmlIgnore]
        public string DisplayName
        {
            get { return ToString(); }
        }

        [XmlIgnore]
        public int IndexNumber
        {
            get { return _IndexNumber; }
            set { _IndexNumber = value; }
        }

        [XmlIgnore]
        public string RestoredFromDPNE
        {
            get { return _RestoredFromDPNE; }
            set { _RestoredFromDPNE = value; }
        }

        [XmlIgnore]
        public string RestoredFromNE
        {
            // For a source path such as filters/abc.xml this gives abc.xml, and RestoredFromN
            // below gives abc.
            get { return System.IO.Path.GetFileName(RestoredFromDPNE); }
        }

        [XmlIgnore]
        public string RestoredFromN
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(RestoredFromDPNE); }
        }

        /// <summary>
        /// When set, ToString and DisplayName return this function's text instead of the default
        /// format.
        /// </summary>
        [XmlIgnore]
        public Func<ObjectFilterStore, string> ToStringFormatFunc
        {
            get { return _ToStringFormatFunc; }
            set { _ToStringFormatFunc = value; }
        }

        private ObjectFilterConditions objectFilterConditions_lp;
        public ObjectFilterConditions ObjectFilterConditions
        {
            get
            { 
                return objectFilterConditions_lp;
            }

            set
            { 
                objectFilterConditions_lp = value; 

                // Newlines are flattened to semicolons, so "A\r\nB" becomes "A;B"; replacing
                // "\r\n" first stops a Windows line break turning into "\r;".
                if (value != null )
                {
                    Overview = value.ToString().Replace("\r\n", ";").Replace("\n", ";");
                }
                else
                {
                    Overview = string.Empty;
                }
            }
        }

        public override string ToString()
        {
            if (ToStringFormatFunc != null)
            {
                return ToStringFormatFunc(this);
            }
            else
            {
                // Reads ObjectFilterConditions without a null check, so conditions must be
                // assigned when no format function is set.
                return string.Format("{0} - {1}", RestoredFromN, ObjectFilterConditions.ToString());
            }
        }
    }
}
