/*
 * Holds job-level settings and timing for one run, with a reset method that restores placeholder
 * values. Identity rests on three strings: packet name, site ID and state column. Both Equals and
 * GetHashCode use only these, so two instances that differ in times, computer or command line
 * still compare equal.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class JobData_cls : IEquatable<JobData_cls>
    {
        private string ProcessPacketName_lp = null;
        private string ProcessOnSiteID_lp = null;
        private DateTime _ProcessEntireTimeStart = default(DateTime);
        private DateTime _ProcessEntireTimeEnd = default(DateTime);
        private string ProcessProcStateCol_lp = null;
        private string _ProcStateValueRule = null;
        private string _ProcessOnComputer = null;
        private string _ProcessResultLink = null;
        private string _ProcessCMDLine = null;
        private TaskSchedulerDef_cls _ProcessAttachedTaskSchedulerDef_Obj = null;

        /// <summary>
        /// Every default comes from ResetToDefaultValues.
        /// </summary>
        public JobData_cls()
        {
            ResetToDefaultValues();
        }

        /// <summary>
        /// ProcessResultLink and ProcessCMDLine are not reset: they start null and keep earlier
        /// values across a reset. Both times become 1900-01-01, which
        /// JobDataObjectsPackage_cls.WriteToXml reads as an unset end time. The scheduler reference
        /// drops to null.
        /// </summary>
        public void ResetToDefaultValues()
        {
            ProcessOnSiteID = "";

            ProcessPacketName = "";

            ProcessProcStateCol = "";

            ProcessEntireTimeStart = new DateTime(1900, 1, 1);
            ProcessEntireTimeEnd = new DateTime(1900, 1, 1);

            ProcStateValueRule = "";

            ProcessOnComputer = "";

            ProcessAttachedTaskSchedulerDef_Obj = null;
        }

        public string ProcessPacketName
        {
            get { return this.ProcessPacketName_lp; }
            set { this.ProcessPacketName_lp = value; }
        }

        public string ProcessOnSiteID
        {
            get { return this.ProcessOnSiteID_lp; }
            set { this.ProcessOnSiteID_lp = value; }
        }

        public DateTime ProcessEntireTimeStart
        {
            get { return this._ProcessEntireTimeStart; }
            set { this._ProcessEntireTimeStart = value; }
        }

        public DateTime ProcessEntireTimeEnd
        {
            get { return this._ProcessEntireTimeEnd; }
            set { this._ProcessEntireTimeEnd = value; }
        }

        public string ProcessProcStateCol { get => ProcessProcStateCol_lp; set => ProcessProcStateCol_lp = value; }


        public string ProcStateValueRule
        {
            get { return this._ProcStateValueRule; }
            set { this._ProcStateValueRule = value; }
        }

        public string ProcessOnComputer
        {
            get { return this._ProcessOnComputer; }
            set { this._ProcessOnComputer = value; }
        }

        public string ProcessResultLink
        {
            get { return this._ProcessResultLink; }
            set { this._ProcessResultLink = value; }
        }

        public string ProcessCMDLine
        {
            get { return this._ProcessCMDLine; }
            set { this._ProcessCMDLine = value; }
        }

        public TaskSchedulerDef_cls ProcessAttachedTaskSchedulerDef_Obj
        {
            get { return this._ProcessAttachedTaskSchedulerDef_Obj; }
            set { this._ProcessAttachedTaskSchedulerDef_Obj = value; }
        }

        /// <summary>
        /// The static object.Equals compares string text and treats two nulls as equal, so an empty
        /// string and null differ.
        /// </summary>
        public bool Equals(JobData_cls other)
        {
            if (other is null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || (Equals(other.ProcessPacketName_lp, ProcessPacketName_lp) && Equals(other.ProcessOnSiteID_lp, ProcessOnSiteID_lp) && Equals(other.ProcessProcStateCol_lp, ProcessProcStateCol_lp));
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // The exact type check means a derived-class instance never equals a JobData_cls
            // through this overload.
            return ReferenceEquals(this, obj) || (obj.GetType() == typeof(JobData_cls) && Equals((JobData_cls)obj));
        }

        /// <summary>
        /// Combines the same three strings as Equals, so equal objects hash alike; the different
        /// field order does not affect that. Example: packet name hash 10 and state column hash 2
        /// give (0*397)^10=10, then 10*397=3970 and 3970^2=3968. A null site ID is skipped, so the
        /// result is 3968.
        /// </summary>
        public override int GetHashCode()
        {
            long hashCode = 0L;
            AddHashCode(ProcessPacketName_lp, ref hashCode);
            AddHashCode(ProcessProcStateCol_lp, ref hashCode);
            AddHashCode(ProcessOnSiteID_lp, ref hashCode);
            return unchecked((int)(hashCode & 0x7FFFFFFFL));
        }

        /// <summary>
        /// ofObject?.GetHashCode() is a nullable int that is null only when ofObject is null, so a
        /// null field leaves the hash unchanged. The &amp; 0xffffffffL keeps the running value
        /// within 32 bits before the next multiply.
        /// </summary>
        private static void AddHashCode(object ofObject, ref long toHashCode)
        {
            if (ofObject?.GetHashCode() != null)
            {
                toHashCode = unchecked((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xffffffffL;
            }
        }

        private static void AddHashCode<T>(T ofObject, ref long toHashCode) where T : struct
        {
            toHashCode = unchecked((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xffffffffL;
        }
    }
}
