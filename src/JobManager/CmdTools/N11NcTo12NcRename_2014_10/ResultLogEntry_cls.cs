/*
 * Holds the outcome of processing one item: its IDs before and after, its revisions, result code,
 * warning and message, and start and end times. The times are stored as DateTime values marked
 * XmlIgnore, so in XML they appear only through the PStartDateTime and PEndDateTime strings in
 * DateTimeFormat. Those setters turn text back into DateTime, with 1900-01-01 00:00:00 as the
 * default.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools.N11NcTo12NcRename_2014_10
{
    public class ResultLogEntry_cls
    {
        /// <summary>
        /// Day-first with a 24-hour clock; both time string properties use it for reading and
        /// writing.
        /// </summary>
        public const string DateTimeFormat = "dd.MM.yyyy HH:mm:ss";

        private string _ItemIDtoProcess;
        private string _ItemIDProcessed;
        private string _ItemPuidtoProcess;
        private List<RevIdResultLogEntry_cls> _RevIDs;
        private string _ResultCode;
        private string _ResultWRN;
        private string  _ResultMsg;
        private DateTime  _PStartDateTime_obj;
        private DateTime  _PEndDateTime_obj;

        public ResultLogEntry_cls()
        {
            // Starts with an empty list, so revisions can be added to a new entry without a null
            // check.
            this.RevIDs = new List<RevIdResultLogEntry_cls>();
        }

        public string ItemIDtoProcess
        {
            get { return _ItemIDtoProcess; }
            set { _ItemIDtoProcess = value; }
        }
        public string ItemIDProcessed
        {
            get { return _ItemIDProcessed; }
            set { _ItemIDProcessed = value; }
        }
        public string ItemPuidtoProcess
        {
            get { return _ItemPuidtoProcess; }
            set { _ItemPuidtoProcess = value; }
        }
        public List<RevIdResultLogEntry_cls> RevIDs
        {
            get { return _RevIDs; }
            set { _RevIDs = value; }
        }
        public string ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }
        public string ResultWRN
        {
            get { return _ResultWRN; }
            set { _ResultWRN = value; }
        }
        public string ResultMsg
        {
            get { return _ResultMsg; }
            set { _ResultMsg = value; }
        }
        [XmlIgnore()]
        public DateTime PStartDateTime_obj
        {
            get { return _PStartDateTime_obj; }
            set { _PStartDateTime_obj = value; }
        }
        public string PStartDateTime
        {
            get {
                string PStartDateTime_loc;
                // 1900-01-01 00:00:00 is the setter's default and is treated as no start time. In
                // that case the start is reported as five minutes before the end, so an end of
                // 12:00:00 gives a start of 11:55:00 on the same day. An unset field holds
                // DateTime.MinValue instead, so it does not match here.
                if (DateTime.Compare(PStartDateTime_obj, new DateTime(1900, 1, 1, 0, 0, 0)) == 0) {
                    PStartDateTime_loc = this.PEndDateTime_obj.AddMinutes(-5).ToString(DateTimeFormat);
                }
                else {
                    PStartDateTime_loc = PStartDateTime_obj.ToString(DateTimeFormat);
                }
                return PStartDateTime_loc;
            }
            set {
                DateTime DefaultDateTime = new DateTime(1900, 1, 1, 0, 0, 0);
                // The 1900-01-01 default passed here is the value the getter above checks for.
                this.PStartDateTime_obj = VALSALOR.Tools.JF_Tools.CTypeTryDefault<DateTime>(value, ref DefaultDateTime);
            }
        }
        [XmlIgnore()]
        public DateTime PEndDateTime_obj
        {
            get { return _PEndDateTime_obj; }
            set { _PEndDateTime_obj = value; }
        }
        public string PEndDateTime
        {
            // Unlike the start time, no default is substituted here; a 1900-01-01 end is written
            // out as is.
            get { return this.PEndDateTime_obj.ToString(DateTimeFormat); }
            set {
                DateTime DefaultDateTime = new DateTime(1900, 1, 1, 0, 0, 0);
                this.PEndDateTime_obj = VALSALOR.Tools.JF_Tools.CTypeTryDefault<DateTime>(value, ref DefaultDateTime);
            }
        }
    }
}
