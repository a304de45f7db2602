/*
 * Holds one job-client host's status snapshot: identity, client mode, clock readings, running
 * jobs, CPU and RAM figures, rolling load windows, local drives and runtime. Nested SystemLoad_cls
 * and MinMaxAvg_cls carry the min, max and average load for each time window.
 * CPUUtilizationResultGet and MemoryUsageResultGet turn the 60-second, 5-minute and 15-minute
 * windows into an OK, WRN or ERR status plus readable messages. Before either is called, the
 * windows they read must be set. MemoryUsageResultGet also overwrites freeRamMB, so later reads of
 * that property see the 60-second average rather than the value first stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Diagnostics;

using System.Xml;
using System.Xml.Serialization;

using VALSALOR.Tools;

using VALSALOR.PlmJobManager.JobServer.ClientCommunication;

namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
    [Serializable()]
    public class HostInfo_cls
    {

        private string HostName_lp;
        public string HostName
        {
            get { return HostName_lp; }
            set { HostName_lp = value; }
        }


        /// <summary>
        /// Stored as the nested ClientMode enum; Equals compares it, and ToString prints its member
        /// name.
        /// </summary>
        private ClientMode JobClientMode_lp;
        public ClientMode JobClientMode
        {
            get { return JobClientMode_lp; }
            set { JobClientMode_lp = value; }
        }


        /// <summary>
        /// Kept as a string rather than a DateTime, so this string is what Equals compares, not the
        /// parsed value.
        /// </summary>
        private string DateTimeLocal_lp;
        public DateTime DateTimeLocal
        {
            get
            {
                try
                {
                    // When nothing has been set, the field is null and DateTime.Parse throws; the
                    // catch below turns that, and any unparsable text, into tick 0.
                    return DateTime.Parse(DateTimeLocal_lp);
                }
                catch (Exception ex)
                {
                    return new DateTime(0);
                }
            }
            // The "s" pattern writes yyyy-MM-ddTHH:mm:ss. It drops fractional seconds and the
            // DateTimeKind, so the value read back can differ from the value set by under a
            // second.
            set { DateTimeLocal_lp = value.ToString("s"); }
        }

        private DateTime DateTimeUTC_lp;
        public DateTime DateTimeUTC
        {
            get { return DateTimeUTC_lp; }
            set { DateTimeUTC_lp = value; }
        }


        private int JobClientInstanceNumber_lp;
        public int JobClientInstanceNumber
        {
            get { return JobClientInstanceNumber_lp; }
            set { JobClientInstanceNumber_lp = value; }
        }


        /// <summary>
        /// Null until assigned; ExecutingJobsCurrentN and ToString both read its Length and fail if
        /// it was never set.
        /// </summary>
        private VALSALOR.PlmJobManager.JobServer.ClientCommunication.ExecutingJobInfo_cls[] ExecutingJobsCurrent_lp;
        public VALSALOR.PlmJobManager.JobServer.ClientCommunication.ExecutingJobInfo_cls[] ExecutingJobsCurrent
        {
            get { return ExecutingJobsCurrent_lp; }
            set { ExecutingJobsCurrent_lp = value; }
        }


        private List<JobControlActivStatus_cls> _JobControlActivStatusList;
        public List<JobControlActivStatus_cls> JobControlActivStatusList
        {
            get { return _JobControlActivStatusList; }
            set { _JobControlActivStatusList = value; }
        }

        public long ExecutingJobsCurrentN
        {
            get
            {
                // Length is boxed and handed to JF_Tools.CTypeTryDefault with ret as the fallback
                // variable, so the result is the job count as a long, e.g. 3 running jobs give 3.
                object executingJobsN = ExecutingJobsCurrent.Length;
                long ret = 0;
                return VALSALOR.Tools.JF_Tools.CTypeTryDefault<long>(executingJobsN, ref ret);
            }
        }


        private int CpuCoreCountAll_lp;
        public int CpuCoreCountAll
        {
            get { return CpuCoreCountAll_lp; }
            set { CpuCoreCountAll_lp = value; }
        }


        private int CpuMaxClockSpeed_lp;
        public int CpuMaxClockSpeed
        {
            get { return CpuMaxClockSpeed_lp; }
            set { CpuMaxClockSpeed_lp = value; }
        }


        private int CpuCoreCountPhysical_lp;
        public int CpuCoreCountPhysical
        {
            get { return CpuCoreCountPhysical_lp; }
            set { CpuCoreCountPhysical_lp = value; }
        }

        private int PhysicalProcessorCount_lp;
        public int PhysicalProcessorCount
        {
            get { return PhysicalProcessorCount_lp; }
            set { PhysicalProcessorCount_lp = value; }
        }


        private float freeRamMB_lp;
        public float freeRamMB
        {
            get { return freeRamMB_lp; }
            set { freeRamMB_lp = value; }
        }


        private float RamSizeMB_lp;
        public float RamSizeMB
        {
            get { return RamSizeMB_lp; }
            set { RamSizeMB_lp = value; }
        }


        /// <summary>
        /// Min, max and average samples of CPU and free RAM over one time window; HostInfo_cls
        /// keeps one instance per window length.
        /// </summary>
        [Serializable()]
        public class SystemLoad_cls
        {
            [Serializable()]
            public class MinMaxAvg_cls
            {
                /// <summary>
                /// The CPU fields are read as percentages in CPUUtilizationResultGet, and the
                /// FreeRamMB fields as megabytes in MemoryUsageResultGet.
                /// </summary>
                public float Minimum;
                public float Maximum;
                public float Average;

                /// <summary>
                /// Parameterless constructor leaves all three values at 0 and lets XML
                /// serialization create instances.
                /// </summary>
                public MinMaxAvg_cls()
                {
                }

                public MinMaxAvg_cls(float Minimum, float Maximum, float Average)
                {
                    this.Minimum = Minimum;
                    this.Maximum = Maximum;
                    this.Average = Average;
                }

                /// <summary>
                /// Equal only when obj has exactly the same run-time type and all three floats
                /// match through JF_Tools.ObjectsAreEqual; a null argument gives false, and the
                /// same reference gives true.
                /// </summary>
                public override bool Equals(Object obj)
                {
                    //Check for null and compare run-time types.
                    if ((obj == null))
                    {
                        return false;
                    }
                    else if (object.ReferenceEquals(obj, this))
                    {
                        return true;
                    }
                    else if (!(GetType() == obj.GetType()))
                    {
                        return false;
                    }
                    else
                    {
                        MinMaxAvg_cls ItemToCompare_obj;
                        ItemToCompare_obj = (MinMaxAvg_cls)obj;

                        if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.Minimum, ItemToCompare_obj.Minimum)))
                        {
                            return false;
                        }
                        else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.Maximum, ItemToCompare_obj.Maximum)))
                        {
                            return false;
                        }
                        else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.Average, ItemToCompare_obj.Average)))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            /// <summary>
            /// Either member may stay null after the parameterless constructor; the result methods
            /// read .CPU or .FreeRamMB without a check.
            /// </summary>
            public MinMaxAvg_cls CPU;
            public MinMaxAvg_cls FreeRamMB;

            public SystemLoad_cls()
            {
            }

            public SystemLoad_cls(MinMaxAvg_cls CPU, MinMaxAvg_cls FreeRamMB)
            {
                this.CPU = CPU;
                this.FreeRamMB = FreeRamMB;
            }

            /// <summary>
            /// Same pattern as MinMaxAvg_cls.Equals: the two child objects are compared through
            /// JF_Tools.ObjectsAreEqual, CPU first, and the first mismatch returns false.
            /// </summary>
            public override bool Equals(Object obj)
            {
                //Check for null and compare run-time types.
                if ((obj == null))
                {
                    return false;
                }
                else if (object.ReferenceEquals(obj, this))
                {
                    return true;
                }
                else if (!(GetType() == obj.GetType()))
                {
                    return false;
                }
                else
                {
                    SystemLoad_cls ItemToCompare_obj;
                    ItemToCompare_obj = (SystemLoad_cls)obj;

                    if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.CPU, ItemToCompare_obj.CPU)))
                    {
                        return false;
                    }
                    else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.FreeRamMB, ItemToCompare_obj.FreeRamMB)))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }


        /// <summary>
        /// Of the five windows, CPUUtilizationResultGet and MemoryUsageResultGet read the
        /// 60-second, 5-minute and 15-minute ones.
        /// </summary>
        private SystemLoad_cls SystemLoadTotalLast10Seconds_lp;
        public SystemLoad_cls SystemLoadTotalLast10Seconds
        {
            get { return SystemLoadTotalLast10Seconds_lp; }
            set { SystemLoadTotalLast10Seconds_lp = value; }
        }


        private SystemLoad_cls SystemLoadTotalLast60Seconds_lp;
        public SystemLoad_cls SystemLoadTotalLast60Seconds
        {
            get { return SystemLoadTotalLast60Seconds_lp; }
            set { SystemLoadTotalLast60Seconds_lp = value; }
        }


        private SystemLoad_cls SystemLoadTotalLast5Minutes_lp;
        public SystemLoad_cls SystemLoadTotalLast5Minutes
        {
            get { return SystemLoadTotalLast5Minutes_lp; }
            set { SystemLoadTotalLast5Minutes_lp = value; }
        }


        private SystemLoad_cls SystemLoadTotalLast10Minutes_lp;
        public SystemLoad_cls SystemLoadTotalLast10Minutes
        {
            get { return SystemLoadTotalLast10Minutes_lp; }
            set { SystemLoadTotalLast10Minutes_lp = value; }
        }


        private SystemLoad_cls SystemLoadTotalLast15Minutes_lp;
        public SystemLoad_cls SystemLoadTotalLast15Minutes
        {
            get { return SystemLoadTotalLast15Minutes_lp; }
            set { SystemLoadTotalLast15Minutes_lp = value; }
        }


        private JobManagerCSLib.HostDrive.HostDrivesInfo_cls _LocalDrives;
        public JobManagerCSLib.HostDrive.HostDrivesInfo_cls LocalDrives
        {
            get { return _LocalDrives; }
            set { _LocalDrives = value; }
        }



        /// <summary>
        /// XmlIgnore keeps this TimeSpan out of XML; the value travels in
        /// JobClientRuntimeDuration_String instead, as an xsd:duration string such as PT5M for five
        /// minutes.
        /// </summary>
        [XmlIgnore]
        public TimeSpan JobClientRuntimeDuration
        {
            // Parsing happens on every read, so the string property must hold valid duration text
            // before this getter or the result methods run.
            get { return System.Xml.XmlConvert.ToTimeSpan(JobClientRuntimeDuration_String); }
            set { JobClientRuntimeDuration_String = System.Xml.XmlConvert.ToString(value); }
        }


        private string _JobClientRuntimeDuration_String;
        /// <summary>
        /// Hidden from property grids; it exists as the serialized form of
        /// JobClientRuntimeDuration.
        /// </summary>
        [Browsable(false)]
        public string JobClientRuntimeDuration_String
        {
            get { return _JobClientRuntimeDuration_String; }
            set { _JobClientRuntimeDuration_String = value; }
        }


        /// <summary>
        /// Only the job-control list and LocalDrives are created here; the executing-jobs array and
        /// all SystemLoad windows stay null until a caller sets them.
        /// </summary>
        public HostInfo_cls()
        {
            JobControlActivStatusList = new List<JobControlActivStatus_cls>();
            LocalDrives = new JobManagerCSLib.HostDrive.HostDrivesInfo_cls();
        }

        /// <summary>
        /// Checks null, then reference identity, then exact run-time type, then compares fields one
        /// by one through JF_Tools.ObjectsAreEqual and stops at the first difference. Not compared:
        /// clock speed, physical core and processor counts, RAM sizes, free RAM, the job-control
        /// list and LocalDrives. Two snapshots that differ only in those count as equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            //Check for null and compare run-time types.
            if ((obj == null))
            {
                return false;
            }
            else if (object.ReferenceEquals(obj, this))
            {
                return true;
            }
            else if (!(GetType() == obj.GetType()))
            {
                return false;
            }
            else
            {
                HostInfo_cls ItemToCompare_obj;
                ItemToCompare_obj = (HostInfo_cls)obj;

                if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.HostName_lp, ItemToCompare_obj.HostName_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.JobClientMode_lp, ItemToCompare_obj.JobClientMode_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.DateTimeLocal_lp, ItemToCompare_obj.DateTimeLocal_lp)))
                {
                    // Compares the stored "s"-format strings, so times differing only below one
                    // second match.
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.DateTimeUTC_lp, ItemToCompare_obj.DateTimeUTC_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.JobClientInstanceNumber_lp, ItemToCompare_obj.JobClientInstanceNumber_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.ExecutingJobsCurrent_lp, ItemToCompare_obj.ExecutingJobsCurrent_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.CpuCoreCountAll, ItemToCompare_obj.CpuCoreCountAll_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.SystemLoadTotalLast10Seconds_lp, ItemToCompare_obj.SystemLoadTotalLast10Seconds_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.SystemLoadTotalLast60Seconds_lp, ItemToCompare_obj.SystemLoadTotalLast60Seconds_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.SystemLoadTotalLast5Minutes_lp, ItemToCompare_obj.SystemLoadTotalLast5Minutes_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.SystemLoadTotalLast10Minutes_lp, ItemToCompare_obj.SystemLoadTotalLast10Minutes_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.SystemLoadTotalLast15Minutes_lp, ItemToCompare_obj.SystemLoadTotalLast15Minutes_lp)))
                {
                    return false;
                }
                else if (!(VALSALOR.Tools.JF_Tools.ObjectsAreEqual(this.JobClientRuntimeDuration, ItemToCompare_obj.JobClientRuntimeDuration)))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Automatic is 0 and each later member counts up by one, so inserting or reordering
        /// members changes the numbers of the ones that follow.
        /// </summary>
        public enum ClientMode
        {
            Automatic = 0,
            FinishAndQuit,
            FinishAndPause,
            FinishAndReboot,
            Test,
            Pause,
            Debug,
            TestAndDebug,
            Break
        }

        public override string ToString()
        {
            // Builds the job list as the count followed by each job name, e.g. two jobs A and B
            // give "2/A/B".
            System.Text.StringBuilder ExecutingJobsCurrentNames_String = new System.Text.StringBuilder();
            ExecutingJobsCurrentNames_String.Append(ExecutingJobsCurrent.Length);
            foreach (VALSALOR.PlmJobManager.JobServer.ClientCommunication.ExecutingJobInfo_cls Item in ExecutingJobsCurrent)
            {
                ExecutingJobsCurrentNames_String.Append("/").Append(Item.Name);
            }

            System.Text.StringBuilder ret_sb = new System.Text.StringBuilder();

            // Output is a series of Key=value pairs, each ended by a semicolon.
            ret_sb.Append("HostName=").Append(this.HostName).Append(';');
            ret_sb.Append("ClientMode=").Append(this.JobClientMode.ToString()).Append(';');
            ret_sb.Append("DateTimeLocal=").Append(this.DateTimeLocal.ToString()).Append(';');
            ret_sb.Append("DateTimeUTC=").Append(this.DateTimeUTC.ToString()).Append(';');
            ret_sb.Append("CurrentExecutingJobs=").Append(ExecutingJobsCurrentNames_String.ToString()).Append(';');
            ret_sb.Append("CpuCureCount=").Append(this.CpuCoreCountAll.ToString()).Append(';');
            ret_sb.Append("RamSizeMB=").Append(this.RamSizeMB.ToString()).Append(';');

            return ret_sb.ToString();

        }

        /// <summary>
        /// Rounds the CPU averages of three windows to whole percents and grades the 1-minute value
        /// against the settings' OK and ERR limits. With OK=50 and ERR=80: 49 gives OK, both 50 and
        /// 80 give WRN because the middle band includes both ends, and 81 gives ERR.
        /// </summary>
        public JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResult_cls CPUUtilizationResultGet(JobManagerCSLib.HostSystemUsage.HostCPUUtilizationSettings_cls HostCPUUtilizationSettings_Obj_p)
        {
            try
            {

                JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResult_cls ret;
                ret = new JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResult_cls();
                // Math.Round on the float uses round-half-to-even, so an average of 42.5 becomes
                // 42 and 43.5 becomes 44; the second Round has no further effect.
                ret.CPUUtilizationAverage_Last1Min = (int)(Math.Round(Math.Round(this.SystemLoadTotalLast60Seconds.CPU.Average)));
                ret.CPUUtilizationAverage_Last5Min = (int)(Math.Round(Math.Round(this.SystemLoadTotalLast5Minutes.CPU.Average)));
                ret.CPUUtilizationAverage_Last15Min = (int)(Math.Round(Math.Round(this.SystemLoadTotalLast15Minutes.CPU.Average)));

                Int32 ControlValueInPercent_int;
                ControlValueInPercent_int = ret.CPUUtilizationAverage_Last1Min;
                if (ControlValueInPercent_int < HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckOK)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResultEnum.OK;
                    ret.Message_Result = string.Format("{0,2}% Utilization, Result:{1}:<{2,2}%", ret.CPUUtilizationAverage_Last1Min, ret.Status, HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckOK);
                }
                else if (ControlValueInPercent_int >= HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckOK &&
                    ControlValueInPercent_int <= HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckERR)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResultEnum.WRN;
                    ret.Message_Result = string.Format("{0,2}% Utilization, Result:{1}:betw {2,2}%-{3,2}%", ret.CPUUtilizationAverage_Last1Min, ret.Status, HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckOK, HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckERR);
                }
                else if (ControlValueInPercent_int > HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckERR)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostCPUUtilizationResultEnum.ERR;
                    ret.Message_Result = string.Format("{0,2}% Utilization, Result:{1}:>{2,2}%", ret.CPUUtilizationAverage_Last1Min, ret.Status, HostCPUUtilizationSettings_Obj_p.CpuUtilizationCheckERR);
                }


                string CpuAvgLast5Min_string;
                CpuAvgLast5Min_string = ret.CPUUtilizationAverage_Last5Min.ToString();
                // Under five minutes of client runtime the 5-minute average can't cover a full
                // window, so "~" is shown instead of the number.
                if (this.JobClientRuntimeDuration < new TimeSpan(0, 5, 0))
                {
                    CpuAvgLast5Min_string = "~";
                }

                string CpuAvgLast15Min_string;
                CpuAvgLast15Min_string = ret.CPUUtilizationAverage_Last15Min.ToString();
                if (this.JobClientRuntimeDuration < new TimeSpan(0, 15, 0))
                {
                    CpuAvgLast15Min_string = "~";
                }


                // {n,2} right-aligns each value in two characters. A 1-minute value of 7 with
                // three minutes of runtime gives " 7%(1m)  ~%(5m)  ~%(15m)".
                ret.Message_Usage = string.Format("{0,2}%(1m) {1,2}%(5m) {2,2}%(15m)", ret.CPUUtilizationAverage_Last1Min, CpuAvgLast5Min_string, CpuAvgLast15Min_string);

                return ret;

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        /// <summary>
        /// Converts free RAM into percent used against RamSizeMB, e.g. 4000 MB free of 16000 gives
        /// 100 - 25 = 75. It then grades free megabytes, not the percentage, against the settings.
        /// RamSizeMB is expected to be above zero, since every percentage divides by it.
        /// </summary>
        public JobManagerCSLib.HostSystemUsage.HostMemoryUsageResult_cls MemoryUsageResultGet(JobManagerCSLib.HostSystemUsage.HostMemoryUsageSettings_cls HostMemoryUsageSettings_Obj_p)
        {
            try
            {

                JobManagerCSLib.HostSystemUsage.HostMemoryUsageResult_cls ret;
                ret = new JobManagerCSLib.HostSystemUsage.HostMemoryUsageResult_cls();
                // Computed from freeRamMB as it stands on entry, before the possible overwrite
                // below, so this is the instantaneous figure.
                ret.MemoryUsageAverage_Current = (int)(100 - Math.Round(Math.Round(this.freeRamMB * 100 / this.RamSizeMB)));

                // A window average is used only when it lies in (0, RamSizeMB]; anything else,
                // such as an unfilled window at 0, yields -1 as a "no data" marker.
                if (this.SystemLoadTotalLast60Seconds.FreeRamMB.Average > 0 &
                    this.SystemLoadTotalLast60Seconds.FreeRamMB.Average <= this.RamSizeMB)
                {
                    ret.MemoryUsageAverage_Last1Min = (int)(100 - Math.Round(Math.Round(this.SystemLoadTotalLast60Seconds.FreeRamMB.Average * 100 / this.RamSizeMB)));
                }
                else
                {
                    ret.MemoryUsageAverage_Last1Min = -1;
                }

                if (this.SystemLoadTotalLast5Minutes.FreeRamMB.Average > 0 &
                    this.SystemLoadTotalLast5Minutes.FreeRamMB.Average <= this.RamSizeMB)
                {
                    ret.MemoryUsageAverage_Last5Min = (int)(100 - Math.Round(Math.Round(this.SystemLoadTotalLast5Minutes.FreeRamMB.Average * 100 / this.RamSizeMB)));
                }
                else
                {
                    ret.MemoryUsageAverage_Last5Min = -1;
                }

                if (this.SystemLoadTotalLast15Minutes.FreeRamMB.Average > 0 &
                    this.SystemLoadTotalLast15Minutes.FreeRamMB.Average <= this.RamSizeMB)
                {
                    ret.MemoryUsageAverage_Last15Min = (int)(100 - Math.Round(Math.Round(this.SystemLoadTotalLast15Minutes.FreeRamMB.Average * 100 / this.RamSizeMB)));
                }
                else
                {
                    ret.MemoryUsageAverage_Last15Min = -1;
                }


                // A 1-minute figure of -1 fails this check, so freeRamMB keeps its own value. When
                // the check passes, the overwrite is permanent and also changes what later calls
                // and readers see.
                if (ret.MemoryUsageAverage_Last1Min >= 0 &&
                    ret.MemoryUsageAverage_Last1Min <= 100)
                {
                    //if Info about actual used RAM is available (millisecond exact system information),
                    //only then it should be used to control the Remote Job Client (If RAM is free or not)
                    this.freeRamMB = this.SystemLoadTotalLast60Seconds.FreeRamMB.Average;
                }


                float ControlValueFreeRamInMb_fl;
                ControlValueFreeRamInMb_fl = freeRamMB;
                // Higher free RAM is better, so the comparisons run the opposite way from the CPU
                // check. With OK=2000 and ERR=500: 2001 gives OK, 500 to 2000 gives WRN, and 499
                // gives ERR.
                if (ControlValueFreeRamInMb_fl > HostMemoryUsageSettings_Obj_p.MemoryUsageCheckOK)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostMemoryUsageResultEnum.OK;
                    ret.Message_Result = string.Format("{0}mb free memory, Result:{1}:>{2}mb", Math.Round(freeRamMB), ret.Status, HostMemoryUsageSettings_Obj_p.MemoryUsageCheckOK);
                }
                else if (ControlValueFreeRamInMb_fl >= HostMemoryUsageSettings_Obj_p.MemoryUsageCheckERR &&
                     ControlValueFreeRamInMb_fl <= HostMemoryUsageSettings_Obj_p.MemoryUsageCheckOK)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostMemoryUsageResultEnum.WRN;
                    // The WRN message lists the OK limit first and the ERR limit second, e.g.
                    // "betw 2000mb-500mb".
                    ret.Message_Result = string.Format("{0}mb free memory, Result:{1}:betw {2}mb-{3}mb", Math.Round(freeRamMB), ret.Status, HostMemoryUsageSettings_Obj_p.MemoryUsageCheckOK, HostMemoryUsageSettings_Obj_p.MemoryUsageCheckERR);
                }
                else if (ControlValueFreeRamInMb_fl < HostMemoryUsageSettings_Obj_p.MemoryUsageCheckERR)
                {
                    ret.Status = JobManagerCSLib.HostSystemUsage.HostMemoryUsageResultEnum.ERR;
                    ret.Message_Result = string.Format("{0}mb free memory, Result:{1}:<{2}mb", Math.Round(freeRamMB), ret.Status, HostMemoryUsageSettings_Obj_p.MemoryUsageCheckERR);
                }



                string MemoryAvgLast5Min_string;
                MemoryAvgLast5Min_string = ret.MemoryUsageAverage_Last5Min.ToString();
                if (this.JobClientRuntimeDuration < new TimeSpan(0, 5, 0))
                {
                    MemoryAvgLast5Min_string = "~";
                }


                string MemoryAvgLast15Min_string;
                MemoryAvgLast15Min_string = ret.MemoryUsageAverage_Last15Min.ToString();
                if (this.JobClientRuntimeDuration < new TimeSpan(0, 15, 0))
                {
                    MemoryAvgLast15Min_string = "~";
                }


                // A missing window shows as -1; a window longer than the client's runtime shows as
                // "~". For example: "75%(curr) 74%(1m) 73%(5m)  ~%(15m)".
                ret.Message_Usage = string.Format("{0,2}%(curr) {1,2}%(1m) {2,2}%(5m) {3,2}%(15m)", ret.MemoryUsageAverage_Current, ret.MemoryUsageAverage_Last1Min, MemoryAvgLast5Min_string, MemoryAvgLast15Min_string);



                return ret;

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

    }
}
